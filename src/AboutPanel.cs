/*
 * Closes the about panel: Awake binds the return button's click, which plays the touch sound,
 * clears the object pool and destroys the panel.
 */
using UnityEngine;

public class AboutPanel : MonoBehaviour {

    public GameObject returnBtn;

	// Use this for initialization

    void Awake() {
        UIEventListener.Get(returnBtn).onClick = ReturnBtnClick;
    }

    void ReturnBtnClick(GameObject button) {
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
        //清空缓冲池
        ObjectPoolManager.getInstance().clearAll();
        //返回游戏主界面
        Destroy(gameObject);
    }
}
