/*
 * Tapping successPanel empties the object pool and then loads LevelScene asynchronously.
 */
using UnityEngine;

public class TipSuccessDlg : MonoBehaviour
{
    public GameObject successPanel;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(successPanel).onClick = CloseDlgButton;
    }

    void CloseDlgButton(GameObject button) {
        // Pooled objects are destroyed before the scene switch, so the pool starts empty in
        // LevelScene.
        ObjectPoolManager.getInstance().clearAll();
        LoadSceneTool.LoadSceneAsync("LevelScene");
    }

}
