/*
 * Start screen. Awake creates the user singleton. Start caches the tutorial validation text,
 * creates the manager prefab when no Manager-tagged object exists, shows or hides the about and
 * more-games buttons from RechargeInstanse flags, and asks for the login-award check. Button
 * handlers hand off to DialogManager or RechargeInstanse. With isShowDebugButton set, OnGUI draws
 * buttons that reset saved progress in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 开始页面面板逻辑
/// </summary>
public class StartPanel : MonoBehaviour
{
    public bool isShowDebugButton;
    public GameObject aboutButton;
    public GameObject moveGameButton;
    private string debugInfo;
    public GameObject managerObject;//管理器对象
    public SpriteRenderer myTest;

    void Awake() {
        // Called only for its side effect, so the user instance exists before Start and the button
        // handlers run.
        UserInstanse.GetInstance();
    }
    // Use this for initialization
    void Start() {
        // Stored for the debug label drawn in OnGUI.
        debugInfo = TuitionManager.Instance.Validate();
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        // The manager is created only when none tagged Manager is found and a prefab is assigned,
        // so the scene ends up with one manager.
        if (manager == null && managerObject != null) {
            GameObject.Instantiate(managerObject);
        }
        // Either button may be unassigned; a null reference is skipped rather than toggled.
        if (aboutButton != null) {
            if (RechargeInstanse.IsShowAboutButton) {
                aboutButton.SetActive(true);
            }
            else {
                aboutButton.SetActive(false);
            }
        }
        if (moveGameButton != null) {
            if (RechargeInstanse.IsShowMoreGame) {
                moveGameButton.SetActive(true);
            }
            else {
                moveGameButton.SetActive(false);
            }
        }
        DialogManager.SetNeedCheckLoginAward(true);
    }

    public void StartBtnClick(GameObject button) {
        Debug.Log("点击开始：加载LevelScene");
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
        DialogManager.LoadNextScene("LevelScene");
    }

    IEnumerator TestTwoIe() {
        Debug.Log("AAAAAAAAAAAAA");

        yield return StartCoroutine(TestSecondIe());

        Debug.Log("BBBBBBBBBB");
    }

    IEnumerator TestSecondIe() {
        Debug.Log("CCCCCCCCCCCC");
        yield return new WaitForSeconds(5);
        Debug.Log("DDDDDDDDDDDDDDD");
    }
    IEnumerator GetURL() {
        WWW www = new WWW("http://www.baidu.com/");
        yield return www;

        Debug.Log("AAAAAAAAAAAAA" + www.text);
    }

    IEnumerator PostURL() {
        string data = "nimei;haoma;";
        byte[] bytesData = System.Text.Encoding.UTF8.GetBytes(data);
        WWW www = new WWW("http://www.baidu.com/", bytesData);
        yield return www;
        Debug.Log("AAAAAAAAAAAAA" + www.text);
    }

    IEnumerator GetImgae() {
        WWW www = new WWW("http://img.taopic.com/uploads/allimg/110812/1820-110Q20K24526.jpg");
        yield return www;

        if (www.error == null) {
            Texture2D texture = www.texture;

            byte[] bytes = texture.EncodeToJPG();
            System.IO.File.WriteAllBytes(Application.dataPath + "/test.jpg", bytes);
            Debug.Log("path:" + Application.dataPath + "/test.jpg");

            LoadFromeFile();
        }

        Debug.Log("ERORR:" + www.error);

    }

    private void LoadFromeFile() {
        byte[] bytes = System.IO.File.ReadAllBytes(Application.dataPath + "/assimbubble.png");
        Texture2D tex = new Texture2D(80, 80);
        tex.LoadImage(bytes);
        Sprite mySprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
        myTest.sprite = mySprite;
    }

    public void SetButtonAction()
    {
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
        DialogManager.PopSettingDialog();
    }

    /// <summary>
    /// 显示更多游戏
    /// </summary>
    public void MoreGameButton() {
        RechargeInstanse.GetInstance().MoreGame();
    }
    private void CheckShowMoreGameButton() {
        GameObject moreObj = GameObject.Find("moreGame");
        if (moreObj != null) {
            moreObj.SetActive(false);
        }
    }

    /// <summary>
    /// 关于按钮
    /// </summary>
    public void AboutButtonAction() {
        DialogManager.PopAboutDialog();
    }
    void OnGUI()
    {
        if (RechargeInstanse.IsDebug) {
            GUIStyle style = new GUIStyle();
            style.alignment = TextAnchor.MiddleCenter;
            style.fontSize = 30;
            style.fontStyle = FontStyle.BoldAndItalic;
        }

        // The debug buttons below draw only when isShowDebugButton is ticked. They sit in 140x40
        // cells, with columns at x 0 and 150 and rows 50 pixels apart.
        if (!isShowDebugButton) {
            return;
        }
        // GUI.Button returns true only on the frame it is clicked, so each reset runs once per
        // click.
        if (GUI.Button(new Rect(0, 0, 140, 40), "重置玩家注册信息")) {
            ResetPlayerRegisterInfo();
        }

        if (GUI.Button(new Rect(150, 0, 140, 40), "重置登陆奖励")) {
            LoginInstance.Instance().ResetLoginReward();
        }

        if (GUI.Button(new Rect(0, 50, 140, 40), "重置玩家新手引导")) {
            ResetPlayerTuitionInfo();
        }

        if (GUI.Button(new Rect(150, 50, 140, 40), "重置道具数量")) {
            UserInstanse.GetInstance().ResetItemNum();
        }

        if (GUI.Button(new Rect(0, 100, 140, 40), "重置玩家七日登录")) {
            ResetPlayerLoginAward();
        }

        if (GUI.Button(new Rect(0, 150, 140, 40), "重置玩家宝箱奖励")) {
            ResetPlayerBoxAwardInfo();
        }

        if (GUI.Button(new Rect(0, 200, 140, 40), "重置关卡开启")) {
            ResetBarrOpen();
        }
        if (GUI.Button(new Rect(0, 250, 140, 40), "重置角色开启")) {
            ResetRoleState();
        }
        if (GUI.Button(new Rect(0, 300, 140, 40), "重置礼包们")) {
            // Both gift flags are set to 0 rather than deleted.
            PlayerPrefs.SetInt("GigGiftBought", 0);
            PlayerPrefs.SetInt("OneGift", 0);
        }
        // OnGUI redraws every frame, so the button at y 350 reads "turn off" or "turn on" billing
        // debug from the current IsDebug value and flips it when clicked.
        if (RechargeInstanse.IsDebug) {
            if (GUI.Button(new Rect(0, 350, 140, 40), "关闭计费调试")) {
                RechargeInstanse.IsDebug = false;
            }
        }
        else {
            if (GUI.Button(new Rect(0, 350, 140, 40), "开启计费调试")) {
                RechargeInstanse.IsDebug = true;
            }
        }
        // Shows the validation text cached in Start; it is not refreshed while the panel is open.
        GUI.Label(new Rect(0, 350, 400, 400), debugInfo);
    }
    private void ResetPlayerRegisterInfo() {
        // Deletes the three registration keys so they read as unset on the next lookup.
        PlayerPrefs.DeleteKey("usrname");
        PlayerPrefs.DeleteKey("uid");
        PlayerPrefs.DeleteKey("allGoal");
    }

    private void ResetPlayerTuitionInfo()
    {
        PlayerPrefs.DeleteKey("tuitionIndex");
        // Prop types 1 to 9 are locked first, then add-step and add-time are unlocked. Those two
        // calls come last, so they win if the loop covered them.
        for (int i = 1; i <= 9; i++) {
            TuitionManager.Instance.UnLockProp((SHOP_PROP_TYPE)i, false);
        }
        TuitionManager.Instance.UnLockProp(SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE, true);
        TuitionManager.Instance.UnLockProp(SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE, true);
    }

    private void ResetPlayerLoginAward()
    {
    }

    private void ResetPlayerBoxAwardInfo()
    {
        int keyNumbe = int.Parse("-100");
        Debug.Log(" Number :" + keyNumbe);
    }

    private void ResetBarrOpen()
    {
        // Deletes BarrOpenKey0 to BarrOpenKey3.
        for (int i = 0; i < 4; i++) {
            string key = "BarrOpenKey" + i;
            PlayerPrefs.DeleteKey(key);
        }
    }
    private void ResetRoleState()
    {
        for (int i = 0; i < 5; i++) {
            // For each role 0 to 4 this writes 0 to two keys, such as playrole2 and playrole2show,
            // instead of deleting them.
            PlayerPrefs.SetInt("playrole" + i, 0);
            string key = "playrole" + i + "show";
            PlayerPrefs.SetInt(key, 0);
        }
    }
}
