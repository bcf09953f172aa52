/*
 * Test panel that draws four IMGUI buttons for trying ways to free a test object and to leave for
 * StartScene, by a direct load or by LoadSceneAsync; Awake publishes the panel as the static
 * instance.
 */
using UnityEngine;

public class HelpPanel : MonoBehaviour {

    private static HelpPanel instance = null;

    public static HelpPanel Instance {
        get {
            return instance;
        }
    }

    public GameObject testObject;
    public UISprite testNGUIScript;

    void Awake() {
        instance = this;
    }

    public void SimpleJumpScene() {
        // Removes the sprite component and the test object and empties the pool before the
        // synchronous load; the static instance stays set.
        Destroy(testNGUIScript);
        Destroy(testObject);
        ObjectPoolManager.getInstance().clearAll();
        Application.LoadLevel("StartScene");
    }

    public void JumpNextScene() {
        // Clears the static instance before the asynchronous load.
        instance = null;
        ObjectPoolManager.getInstance().clearAll();

        LoadSceneTool.LoadSceneAsync("StartScene");
    }

	void OnGUI() {
        if (GUI.Button(new Rect(0, 0, 200, 50), "释放")) {
            //试图释放掉对象 对象释放 
            DestroyImmediate(testObject);
            testObject = null;

            Resources.UnloadUnusedAssets();
            System.GC.Collect();//内存已经清空
        }

        if (GUI.Button(new Rect(0, 60, 200, 50), "非Collect释放")) {
            //清空物体
            DestroyImmediate(testObject);
            testObject = null;
            //释放所有资源
            Resources.UnloadUnusedAssets();
        }

        if (GUI.Button(new Rect(0, 120, 200, 50), "简单进入场景")) {
            //清除UI
            SimpleJumpScene();
        }

        if (GUI.Button(new Rect(0, 180, 200, 50), "Intance进入场景")) {

            //清除UI
            JumpNextScene();
        }

    }
	
}
