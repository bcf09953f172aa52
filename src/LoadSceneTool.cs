/*
 * Lets static code start an async scene load by creating a host GameObject on first use, because a
 * coroutine needs a MonoBehaviour to run on.
 */
using UnityEngine;
using System.Collections;

public class LoadSceneTool : MonoBehaviour
{
    private static LoadSceneTool instance;

    public static void LoadSceneAsync(string name) {
        if (instance == null) instance = new GameObject("LoadSceneTool").AddComponent<LoadSceneTool>();
        instance.StartCoroutine(instance.loadScene(name));
     }
    IEnumerator loadScene(string name) {
        AsyncOperation async = Application.LoadLevelAsync(name);
        async.allowSceneActivation = true;
        yield return async;
    }
}
