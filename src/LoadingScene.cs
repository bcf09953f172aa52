/*
 * Clears every pooled object, then starts an asynchronous scene load whose operation is kept in a
 * static field so the static ChangeScene can permit its activation later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScene : MonoBehaviour {

	private static AsyncOperation async = null;

	void Start () {
	}

	public void LoadingNextScene(string levelStr)
	{
		StartCoroutine(AsyncLoadingNextScene(levelStr));
	}


	IEnumerator AsyncLoadingNextScene(string scenename)
	{
		ObjectPoolManager.getInstance ().clearAll ();
		async = Application.LoadLevelAsync (scenename);
        yield return async;
	}

	public static void ChangeScene()
	{
		if( async != null )
		{
			async.allowSceneActivation = true;
		}		
	}
}
