/*
 * Static helpers that load dialog, tip and effect prefabs with Resources.Load and instantiate
 * them, choosing the prefab path from flags on RechargeInstanse and from LimitManager's mode. Most
 * popups are created unparented, while tips are parented under the object tagged UIRoot or under
 * LevelSceneUI and reset to local origin and unit scale. When the loaded level is PlayScene, many
 * dialogs get their world x set to -10 while y and z are kept, a check shared through
 * IsCurrentPlayScene. The shop dialog is tracked in a static set so only the newest one stays
 * alive. In limit mode, the lose and win paths both end in a summary that stores the best score in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogManager : MonoBehaviour {

    private static DialogManager mInstance = null;
    /// <summary>
    /// Lazily creates one instance on first access and returns the same one afterwards; every
    /// helper below is static and can be called without it.
    /// </summary>
    public static DialogManager Instance
    {
        get
        {
            if((object)mInstance == null)
            {
                mInstance = new DialogManager();
            }
            return mInstance;
        }
    }
    public DialogManager()
    {
        
    }
	
    /// <summary>
    /// Private static flag that only the two accessors below read or write; no method in this class
    /// acts on its value.
    /// </summary>
    private static bool needCheckLoginAward = false;
    public static bool NeedCheckLoginAward()
    {
        return needCheckLoginAward;
    }
    public static void SetNeedCheckLoginAward(bool value)
    {
        needCheckLoginAward = value;
    }


    /// <summary>
    /// Opens the unlock prompt only when GetBuyPopOpenLockType returns 1; any other value returns
    /// before anything is loaded. The lock key and the area script are handed to the new dialog's
    /// BuyUnlockStarsScript right after it is instantiated.
    /// </summary>
    public static void  PopOpenLockByMoney(string lockKey,BarrAreaScript barrAreaScript)
    {
        int allowPop = RechargeInstanse.GetBuyPopOpenLockType();
        string path = null;
        if (allowPop == 1)
        {
            path = "Animal_FunctionDialogue/new_tankuang/keepResourece/tishikuang_jiesuo";
        }
        else
        {
            return;
        }
        GameObject prefab = Resources.Load(path) as GameObject;
        GameObject unlockDialog = (GameObject)GameObject.Instantiate(prefab);
        //here we need to set buystar script
        BuyUnlockStarsScript buyUnlockStarsScript = unlockDialog.GetComponent<BuyUnlockStarsScript>();
        buyUnlockStarsScript.SetLockKey(lockKey);

        buyUnlockStarsScript.SetBarrAreaScript(barrAreaScript);
    }

    /// <summary>
    /// Holds the shop dialogs created by PopBuyMoneyDialog; after each call it contains only the
    /// newest one.
    /// </summary>
    private static HashSet<GameObject> shopUISet = new HashSet<GameObject>();
    

    /// <summary>
    /// Plays the get-goods sound first, then delivers the text through SendMessage to a
    /// SetTipTitles handler on the object tagged Manager.
    /// </summary>
    public static void ShowGoodTips(string contents)
    {
        //play effect sound
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.GET_GOODS_TYPE);

        GameObject mana = GameObject.FindGameObjectWithTag("Manager");
        mana.SendMessage("SetTipTitles",contents);
    }

    /// <summary>
    /// Parents the goods tip under the object tagged UIRoot and resets its local position and scale
    /// so it sits at the root's origin, then sends the text to StepTipContext on the new object.
    /// </summary>
    public static void ShowAwardGood(string content)
    {
        GameObject prefab = Resources.Load("Prefabs/Tip/GoodsTipPrefab") as GameObject;
        GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
        GameObject goodsTip = (GameObject)GameObject.Instantiate(prefab);
        goodsTip.transform.parent = uiRoot.transform;
        goodsTip.transform.localPosition = Vector3.zero;
        goodsTip.transform.localScale = Vector3.one;
        goodsTip.SendMessage("StepTipContext",content);
    }

    /// <summary>
    /// Creates a fresh loading panel on every call and gives it the target scene name; unlike
    /// LoadBlockDlg, it does not look for an existing panel first.
    /// </summary>
    public static void LoadNextScene(string sceneName)
    {
        GameObject prefab = Resources.Load("LoadingScene/LoadPanel", typeof(GameObject)) as GameObject;
        GameObject loadPanel = GameObject.Instantiate(prefab) as GameObject;
        loadPanel.GetComponent<LoadingScene>().LoadingNextScene(sceneName);

        //In Case PlaySCene,we need hide the LevelSceneUI
        if (IsCurrentPlayScene())
        {
            Vector3 tempPos = loadPanel.gameObject.transform.position;
            loadPanel.gameObject.transform.position = new Vector3(-10.0f, tempPos.y, tempPos.z);
        }
    }
    /// <summary>
    /// Reuses an object named LoadPanel(Clone), the name Unity gives an instance of the LoadPanel
    /// prefab, so repeated calls leave at most one panel from this method. It starts no scene load,
    /// and HiddenBlockDlg removes the panel by the same name.
    /// </summary>
    public static void LoadBlockDlg()
    {
        //if have old one,not create.
        GameObject old = GameObject.Find("LoadPanel(Clone)");
        if(old == null)
        {
            GameObject prefab = Resources.Load("LoadingScene/LoadPanel", typeof(GameObject)) as GameObject;
            old = GameObject.Instantiate(prefab) as GameObject;
        }
        //In Case PlaySCene,we need hide the LevelSceneUI
        if (IsCurrentPlayScene())
        {
            Vector3 tempPos = old.transform.position;
            old.transform.position = new Vector3(-10.0f, tempPos.y, tempPos.z);
        }
    }

    /// <summary>
    /// Starts a background thread that runs CountTest, which only writes a debug log line.
    /// </summary>
    public static void CountTime()
    {
        System.Threading.Thread thread = new System.Threading.Thread(CountTest);
        thread.Start();
    }

    private static void CountTest()
    {
        Debug.Log("AAAAA");
    }

    /// <summary>
    /// DestroyImmediate removes the panel within the same frame. A LoadBlockDlg call made right
    /// afterwards therefore builds a new panel instead of finding the old one.
    /// </summary>
    public static void HiddenBlockDlg()
    {
        GameObject old = GameObject.Find("LoadPanel(Clone)");
        if (old != null)
        {
            GameObject.DestroyImmediate(old);
        }
    }
    /// <summary>
    /// Callback with no parameters and no result; the shop stores it as its close-button handler.
    /// </summary>
    public delegate void NothingReturnParam();
    /// <summary>
    /// These two wrappers differ only in the flag they pass on: true for the prop shop, false for
    /// the money shop. The flag reaches ShopPanel.PopPropList.
    /// </summary>
    public static void PopBuyPropShopDialog(NothingReturnParam func = null)
    {
        PopBuyMoneyDialog(true,func);
    }

    public static void PopBuyMoneyShopDialog(NothingReturnParam func = null)
    {
        PopBuyMoneyDialog(false,func);
    }

    /// <summary>
    /// Builds the shop, moves it to x -10 in PlayScene, passes popProp to PopPropList and sets func
    /// as the close delegate. A small gift dialog is added only when noGift is false, a
    /// LevelSceneUI object exists and NoPopGiftOnShop is false. Every previously tracked shop is
    /// then destroyed and the set is reset to hold just the new one, so two quick calls end with a
    /// single shop; the gift dialog is not tracked.
    /// </summary>
    public static void PopBuyMoneyDialog(bool popProp,NothingReturnParam func = null,bool noGift = false)
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_shangdian/keepResourece/ShopPerfab", typeof(GameObject)) as GameObject;
        GameObject shopDialog = (GameObject)GameObject.Instantiate(prefab);

        if (IsCurrentPlayScene())
        {
            Vector3 tempPos = shopDialog.gameObject.transform.position;
            shopDialog.gameObject.transform.position = new Vector3(-10.0f, tempPos.y, tempPos.z);
        }


		ShopPanel shopPanel = shopDialog.GetComponent<ShopPanel>();
		shopPanel.PopPropList(popProp);
        shopPanel.CloseButtonDelegate = func;

        //We Shouldn't preset a large of money dialog..Trigger when shop dlg showing
        if (!noGift && GameObject.Find("LevelSceneUI") != null && !RechargeInstanse.NoPopGiftOnShop)
        {
            PopSmallGiftDialog();
        }
            

        //Destroy Old one
        foreach (GameObject other in shopUISet)
        {
            if (other != null)
                GameObject.Destroy(other);
        }

        //remove all old one
        shopUISet.Clear();
        shopUISet.Add(shopDialog);
    }

    /// <summary>
    /// Chooses one of three start-panel prefabs; IsShowSameRole is tested first, so it wins when
    /// both flags are true.
    /// </summary>
    public static void PopStartPanelDialog()
    {
        GameObject prefab;
        if (RechargeInstanse.IsShowSameRole)
        {
            prefab = Resources.Load("Animal_FunctionDialogue/new_guankaxuanze/keepResourece/StartPanel_MM", typeof(GameObject)) as GameObject;
        }
        else if (RechargeInstanse.IsShowXiaoWoStartPanel)
        {
            prefab = Resources.Load("Animal_FunctionDialogue/new_guankaxuanze/keepResourece/StartPanel_xiaowo", typeof(GameObject)) as GameObject;
        }
        else
        {
            prefab = Resources.Load("Animal_FunctionDialogue/new_guankaxuanze/keepResourece/StartPanel", typeof(GameObject)) as GameObject;
        }
        
        GameObject.Instantiate(prefab);
    }

    /// <summary>
    /// Enters limit mode before choosing the prefab. StartControllLimitModel sets IsLimitModel and
    /// resets the stage index to 0, so later lose, win and restart calls take their limit-mode
    /// branches. The prefab choice follows the same flag order as PopStartPanelDialog.
    /// </summary>
    public static void PopLimitStartPanelDialog()
    {
        LimitManager.Instance.StartControllLimitModel();
        GameObject prefab;
        if (RechargeInstanse.IsShowSameRole)
        {
            prefab = Resources.Load("Animal_FunctionDialogue/new_guankaxuanze/keepResourece/StartPanel_Limit_MM", typeof(GameObject)) as GameObject;
        }
        else if (RechargeInstanse.IsShowXiaoWoStartPanel)
        {
            prefab = Resources.Load("Animal_FunctionDialogue/new_guankaxuanze/keepResourece/StartPanel_Limit_xiaowo", typeof(GameObject)) as GameObject;
        }
        else
        {
            prefab = Resources.Load("Animal_FunctionDialogue/new_guankaxuanze/keepResourece/StartPanel_Limit", typeof(GameObject)) as GameObject;
        }
        GameObject.Instantiate(prefab);
    }

    public static void PopLoginAwardDialog()
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/LoginAwardDialog/keepResource/LoginAwardDialog", typeof(GameObject)) as GameObject;
        GameObject loginAwardDialog = (GameObject)GameObject.Instantiate(prefab);
    }

    public static void PopExplainDialog()
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_shuoming/keepResource/shuoming", typeof(GameObject)) as GameObject;
        GameObject explainDialog = (GameObject)GameObject.Instantiate(prefab);
    }

    /// <summary>
    /// Compares the active scene name from Application.loadedLevelName with PlayScene; every x -10
    /// placement in this class depends on this result.
    /// </summary>
    public static bool IsCurrentPlayScene()
    {
        return Application.loadedLevelName == "PlayScene";
    }

    /// <summary>
    /// In PlayScene, refreshes the money on the PlayUIScript under UILayer; elsewhere, it refreshes
    /// the LevelUI under LevelSceneUI. The power refresh below runs only outside PlayScene.
    /// </summary>
    public static void ShowCorrectPlayerMoney()
    {
        if (IsCurrentPlayScene())
        {
            PlayUIScript ui = GameObject.Find("UILayer").GetComponent<PlayUIScript>();
            ui.ShowCorrectMoney();
        }
        else
        {
            LevelUI ui = GameObject.Find("LevelSceneUI").GetComponent<LevelUI>();
            ui.ShowCorrectMoney();
        }
    }
    public static void ShowCorrectPlayerPower()
    {
        if (!IsCurrentPlayScene())
        {
            LevelUI ui = GameObject.Find("LevelSceneUI").GetComponent<LevelUI>();
            ui.ShowCorrectPower();
        }
    }
    /// <summary>
    /// Returns the new effect instance without parenting or positioning it, so the caller must
    /// place it.
    /// </summary>
    public static GameObject GetUpGradeEffect()
    {
        GameObject prefab = Resources.Load("Animal_Effects/shengji_guangEffect/shengli_guang", typeof(GameObject)) as GameObject;

        return GameObject.Instantiate(prefab) as GameObject;
    }

    /// <summary>
    /// Starts a power purchase through RechargeInstanse with BuyPowerSuccess as the success
    /// callback. That callback adds powerConstant to the player's power and then refreshes the
    /// power label.
    /// </summary>
    public static void PopBuyPowerDialog()
    {
        RechargeInstanse.GetInstance().RechargeFunc(SHOP_PROP_TYPE.SHOP_POWER_TYPE,
            BuyPowerSuccess);
    }

    public static void BuyPowerSuccess()
    {
        UserInstanse.GetInstance().AddPlayerPower(UserInstanse.GetInstance().powerConstant);
        ShowCorrectPlayerPower();
    }

    //When power not enough.Nomal
    public static void PopBuyPowerDlg(NothingReturnParam func = null)
    {
        NotificationManager.HiddenRoleAction();
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_tankuang/keepResourece/tishikuang_tili", typeof(GameObject)) as GameObject;
        GameObject buyPower = (GameObject)GameObject.Instantiate(prefab);
        if(func != null)
        {
            BuyPowerTipScript buyPowerTipScript = buyPower.GetComponent<BuyPowerTipScript>();
        }
    }
    /// <summary>
    /// Destroys any word tip found under its clone name before creating the new one. It then shows
    /// the title and returns the new object to the caller.
    /// </summary>
    public static GameObject PopTipWordDlg(string title)
    {
        GameObject oldOne = GameObject.Find("WordTipDlg(Clone)");
        GameObject.Destroy(oldOne);

        GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_tankuang/keepResourece/WordTipDlg", typeof(GameObject)) as GameObject;
        oldOne = (GameObject)GameObject.Instantiate(prefab);
        WordTipDlg wordTipDlg = oldOne.GetComponent<WordTipDlg>();
        wordTipDlg.ShowTipWord(title);
        return oldOne;
    }


    /// <summary>
    /// Restores the volume and plays the touch sound. It then calls ReStartGameOpenPanel with
    /// whether limit mode is on, resets the prop state and loads LevelScene behind a loading panel.
    /// </summary>
    public static void StartPlayBarrByPower()
    {
        //droped out on power limit by poping shop
        SoundManager.Instance.BlowUpVolume();
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
        UserInstanse.GetInstance().ReStartGameOpenPanel(LimitManager.Instance.IsLimitModel);
        UserInstanse.GetInstance().ResetBeforePropState();
        LoadNextScene("LevelScene");
    }
    /// <summary>
    /// Uses the separate limit prefab when IsLimitModel is true. Unlike the shop and settings
    /// dialogs, the fail, pause, lose and win dialogs are moved to x -10 whatever the scene.
    /// </summary>
    public static void PopLoseTipDialog()
    {
        string prefabPath = "Animal_FunctionDialogue/new_failTip/keepResourece/FailTipPerfab";
        if(LimitManager.Instance.IsLimitModel)
        {
            prefabPath = "Animal_FunctionDialogue/new_failTip/keepResourece/FailTipPerfab_jixian"; 
        }
        GameObject prefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
        GameObject failDialog = (GameObject)GameObject.Instantiate(prefab);
        Vector3 tempPos = failDialog.gameObject.transform.position;
        failDialog.gameObject.transform.position = new Vector3(-10.0f, tempPos.y, tempPos.z);
    }
    /// <summary>
    /// Does nothing unless SlidePlayPanel reports it can shoot a bubble, so a pause request in any
    /// other state is ignored. Otherwise the slide is stopped before the pause dialog appears.
    /// </summary>
    public static void PopPauseDialog()
    {
        if (SlidePlayPanel.Instance.IsCanShootBubbleState())
        {
            SlidePlayPanel.Instance.StopSlide();
            GameObject prefab = null;
            if (RechargeInstanse.IsShowMMPause)
            {
                prefab = Resources.Load("Animal_FunctionDialogue/new_pause/keepResource/GamePausePerfab_MM", typeof(GameObject)) as GameObject;
            }
            else
            {
                prefab = Resources.Load("Animal_FunctionDialogue/new_pause/keepResource/GamePausePerfab", typeof(GameObject)) as GameObject;
            }
            GameObject pauseDialog = (GameObject)GameObject.Instantiate(prefab);
            Vector3 tempPos = pauseDialog.gameObject.transform.position;
            pauseDialog.gameObject.transform.position = new Vector3(-10.0f, tempPos.y, tempPos.z);
        }

    }

    /// <summary>
    /// In limit mode both losing and winning end in PopLimitSummaryDlg, which uses the same fail
    /// prefab as a normal loss.
    /// </summary>
    public static void PopLoseDialog()
    {
        //when limit mode,pop a fail dlg when the gold not achieved
        if (LimitManager.Instance.IsLimitModel)
        {
            PopLimitSummaryDlg();
        }
        else
        {
            GameObject prefab = Resources.Load("Animal_FunctionDialogue/FailDlg/FailKeep/FailDlg", typeof(GameObject)) as GameObject;
            GameObject failDialog = (GameObject)GameObject.Instantiate(prefab);
            Vector3 tempPos = failDialog.gameObject.transform.position;
            failDialog.gameObject.transform.position = new Vector3(-10.0f, tempPos.y, tempPos.z);
        }
    }

    /// <summary>
    /// Shows the fail dialog, then saves the PlayUIScript score under limitBarrGoalKey only when it
    /// beats the stored value: a score of 1200 over a stored 900 is saved, while 800 is not. A
    /// missing key reads as 0. This key is separate from the gold key LimitManager keeps.
    /// </summary>
    public static void PopLimitSummaryDlg()
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/FailDlg/FailKeep/FailDlg", typeof(GameObject)) as GameObject;
        GameObject failDialog = (GameObject)GameObject.Instantiate(prefab);
        Vector3 tempPos = failDialog.gameObject.transform.position;
        failDialog.gameObject.transform.position = new Vector3(-10.0f, tempPos.y, tempPos.z);

        int currentScore = PlayUIScript.Instance.GetPlayerScore();
        int oldScore = PlayerPrefs.GetInt("limitBarrGoalKey",0);
        if(currentScore >  oldScore)
        {
            PlayerPrefs.SetInt("limitBarrGoalKey",currentScore);
        }
    }

    public static void PopWinTipDialog()
    {
        if (!LimitManager.Instance.IsLimitModel)
        {
            GameObject prefab = Resources.Load("Animal_FunctionDialogue/WinDlg/WinDlg", typeof(GameObject)) as GameObject;
            GameObject winDialog = (GameObject)GameObject.Instantiate(prefab);
            Vector3 tempPos = winDialog.gameObject.transform.position;
            winDialog.gameObject.transform.position = new Vector3(-10.0f, tempPos.y, tempPos.z);
        }
        else
        {
            PopLimitSummaryDlg();
        }
    }

    /// <summary>
    /// Moves the settings dialog to x -10 only in PlayScene; the help and about dialogs below are
    /// never moved.
    /// </summary>
    public static void PopSettingDialog()
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_shezhi/keepResourece/SettingDialog", typeof(GameObject)) as GameObject;
        GameObject settingDialog = (GameObject)GameObject.Instantiate(prefab);

        if (IsCurrentPlayScene())
        {
            Vector3 tempPos = settingDialog.gameObject.transform.position;
            settingDialog.gameObject.transform.position = new Vector3(-10.0f, tempPos.y, tempPos.z);
        }
    }

    public static void PopHelpDialog()
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_bangzhuguanyu/bangzhu", typeof(GameObject)) as GameObject;
        GameObject helpDialog = (GameObject)GameObject.Instantiate(prefab);
    }

    public static void PopAboutDialog()
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_bangzhuguanyu/guanyu", typeof(GameObject)) as GameObject;
        GameObject aboutDialog = (GameObject)GameObject.Instantiate(prefab);
    }


    /// <summary>
    /// Returns false without creating anything when CheckBigGiftBought reports the gift as bought,
    /// and true otherwise. The prefab switches on IsShowEGameGoods. In PlayScene the whole position
    /// is set to (-10, 0, 0), not just x. A non-null myfun becomes the GiftScript close delegate.
    /// </summary>
    public static bool PopBigGiftDialog(NotificationManager.NoParamFunc myfun = null)
    {
        if(CheckBigGiftBought.CheckBigGiftIsBought())
        {
            return false;
        }

        string bigGiftStr = "Animal_FunctionDialogue/new_libao/keepResourece/BigGiftPanelMM";
        if (RechargeInstanse.IsShowEGameGoods)
        {
            bigGiftStr = "Animal_FunctionDialogue/new_libao/keepResourece/BigGiftPaneldianxin";
        }
        GameObject prefab = Resources.Load(bigGiftStr, typeof(GameObject)) as GameObject;
        GameObject bigGiftDialog = (GameObject)GameObject.Instantiate(prefab);
        if (IsCurrentPlayScene())
            bigGiftDialog.transform.position = new Vector3(-10.0f, 0.0f, 0.0f);

        if(myfun != null)
        {
            GiftScript giftScript = bigGiftDialog.GetComponent<GiftScript>();
            giftScript.AssignCloseDelegate(myfun);
        }
        return true;
    }

    /// <summary>
    /// The instance has no parent here, so setting its localPosition with x = localX also sets its
    /// world position.
    /// </summary>
    public static void PopSmallGiftDialog(float localX = 0)
    {
        string smallGiftStr = "Animal_FunctionDialogue/new_libao/keepResourece/SmallGiftPanelMM";
        if (RechargeInstanse.IsShowEGameGoods)
        {
            smallGiftStr = "Animal_FunctionDialogue/new_libao/keepResourece/SmallGiftPaneldianxin";
        }
        GameObject prefab = Resources.Load(smallGiftStr, typeof(GameObject)) as GameObject;
        GameObject smallGiftDialog = (GameObject)GameObject.Instantiate(prefab);

        smallGiftDialog.transform.localPosition = new Vector3(localX, 0.0f, 0.0f);
        
    }

    //when in play ,only pop this
    public static void PopOneGiftDialog()
    {
        NotificationManager.HiddenRoleAction();

        string oneGiftStr = "Animal_FunctionDialogue/new_libao/keepResourece/OneGiftPanelMM";
        GameObject prefab = Resources.Load(oneGiftStr, typeof(GameObject)) as GameObject;
        GameObject oneGiftDialog = (GameObject)GameObject.Instantiate(prefab);
        
    }

    public static void PopTaskDialog()
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_meirirenwu/meirirenwu", typeof(GameObject)) as GameObject;
        GameObject taskDialog = (GameObject)GameObject.Instantiate(prefab);
    }

    /// <summary>
    /// Creates the chest dialog under LevelSceneUI only when that object exists, so the call does
    /// nothing outside the level scene. The info and the touched object are then passed to
    /// PassBarrDlg.ShowCorrectInfo.
    /// </summary>
    public static void PopPassBarrDlg(StarGiftInfo info, GameObject touchObject)
    {
        GameObject uiRoot = GameObject.Find("LevelSceneUI");
        if (uiRoot != null)
        {
            GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_baoxiangUI/baoxiang_UI", typeof(GameObject)) as GameObject;
            GameObject baoxiangDlg = (GameObject)GameObject.Instantiate(prefab);
            baoxiangDlg.transform.parent = uiRoot.transform;
            baoxiangDlg.transform.localPosition = Vector3.zero;
            baoxiangDlg.transform.localScale = Vector3.one;
            PassBarrDlg passBarrDlg = baoxiangDlg.GetComponent<PassBarrDlg>();
            passBarrDlg.ShowCorrectInfo(info, touchObject);
        }
    }

    /// <summary>
    /// The step warning, time warning and red warning edge share one pattern: they do nothing when
    /// no object is tagged UIRoot. Otherwise the prefab is parented there at local origin with unit
    /// scale.
    /// </summary>
    public static void TipStepWarning()
    {
        GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
        if (uiRoot != null)
        {
            GameObject prefab = Resources.Load("Animal_FunctionDialogue/shengyutishi/bushushengyu", typeof(GameObject)) as GameObject;
            GameObject stepWarning = (GameObject)GameObject.Instantiate(prefab);
            stepWarning.transform.parent = uiRoot.transform;
            stepWarning.transform.localPosition = Vector3.zero;
            stepWarning.transform.localScale = Vector3.one;
        }
    }

    public static void TipTimeWarning()
    {
        GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
        if (uiRoot != null)
        {
            GameObject prefab = Resources.Load("Animal_FunctionDialogue/shengyutishi/shijianshengyu", typeof(GameObject)) as GameObject;
            GameObject timeWarning = (GameObject)GameObject.Instantiate(prefab);
            timeWarning.transform.parent = uiRoot.transform;
            timeWarning.transform.localPosition = Vector3.zero;
            timeWarning.transform.localScale = Vector3.one;
        }
    }

    public static void ShowWarningRed()
    {
        GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
        if (uiRoot != null)
        {
            GameObject prefab = Resources.Load("Animal_Effects/jinggaohongbian/jingjiehongbian") as GameObject;
            GameObject warningRed = (GameObject)GameObject.Instantiate(prefab);
            warningRed.transform.parent = uiRoot.transform;
            warningRed.transform.localPosition = Vector3.zero;
            warningRed.transform.localScale = Vector3.one;
        }
    }
    /// <summary>
    /// The dialog is unparented, so a local position of zero puts it at the world origin.
    /// </summary>
    public static void PopRegisterUserDlg()
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/New_paihang/RegisterUserDlg") as GameObject;
        GameObject registerDlg = (GameObject)GameObject.Instantiate(prefab);
        registerDlg.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Passes the rank list unchanged to ShowRankList.ShowAllInfo on the new dialog.
    /// </summary>
    public static void PopRankListDlg(ShowRankList.PlayerRankCellList list)
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/New_paihang/paihang")as GameObject;
        GameObject paihangDlg = (GameObject)GameObject.Instantiate(prefab);
        paihangDlg.transform.localPosition = Vector3.zero;

        ShowRankList showRankList = paihangDlg.GetComponent<ShowRankList>();
        showRankList.ShowAllInfo(list);
    }

    //when a shop prop is selected,the tip pops up to confirm
    public delegate void BuyItemSuccessFunc();
    public delegate void ReShowBuyItemFunc();
    public delegate void BuyItemEndFunc();

    /// <summary>
    /// Forwards the item type and the three optional callbacks to ShopTipScript.InitByItemType; any
    /// of the callbacks may be null.
    /// </summary>
    public static void ShowBuyItemConfirm(SHOP_PROP_TYPE itemType, BuyItemSuccessFunc succesFunc = null, BuyItemEndFunc endFunc = null, ReShowBuyItemFunc reshowFunc = null)
    {
        GameObject prefab = Resources.Load("Animal_FunctionDialogue/new_shangdian/keepResourece/ShopTipPerfab") as GameObject;
        GameObject shopTip = (GameObject)GameObject.Instantiate(prefab);

        ShopTipScript shopTipScript = shopTip.GetComponent<ShopTipScript>();
        shopTipScript.InitByItemType(itemType,succesFunc,endFunc,reshowFunc);
    }


    /// <summary>
    /// The panel is created unparented at its prefab position, and no reference to it is kept.
    /// </summary>
    public static void PopGiftExchangePanel()
    {
        string prefabPath = "Animal_FunctionDialogue/new_libao/keepResourece/duihuan";
        GameObject prefab = Resources.Load(prefabPath) as GameObject;
        GameObject exchangePanel = (GameObject)GameObject.Instantiate(prefab);
    }
}
