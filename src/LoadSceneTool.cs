using UnityEngine;
using System.Collections;

public class LoadSceneTool : MonoBehaviour
{
    private static LoadSceneTool instance = new LoadSceneTool();

    public static void LoadSceneAsync(string name) {
        instance.StartCoroutine(instance.loadScene(name));
     }
    IEnumerator loadScene(string name) {
        AsyncOperation async = Application.LoadLevelAsync(name);
        async.allowSceneActivation = false;
        yield return async;
    }
}
