/*
 * Drives the in-level HUD: it keeps the player's running score, the star count and the money
 * label, and fills the progress bar against either the level's three star thresholds or, in limit
 * mode, a gold target from LimitManager. Bubble bursts enter through AddBubbleSelfScoreWhenBust,
 * which adds the score, refreshes the bar and stars, damages the boss and spawns a pooled floating
 * score label. At level start, ShowPreUIEffect slides the top and bottom bars into place and then
 * chains delegates. ShowUIEndDelegate runs, SlidePlayPanel later calls ShowTargetDlg, and the
 * target dialog's midpoint calls back through ShowTargetMidDelegate. DestroyTarget finally enables
 * pause. The static Instance is set in Awake and cleared only by DestroyInstance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayUIScript : MonoBehaviour {

    public delegate void ShowPreUIEndHandle();

    private static PlayUIScript instance = null;
    public static PlayUIScript Instance {
        get {
            return instance;
        }
    }

    /// <summary>
    /// Money granted by AddDiamondToPlayer, added both to the user's money and to LimitManager's
    /// count.
    /// </summary>
    private const int AddMoneyNum = 4;

    public BottomPropItem[] bottomPropItems;

    public UILabel moneyLabel;

    /// <summary>
    /// Star count reached so far; ShowCorrectStar only raises it and only switches star sprites on,
    /// so neither ResetPlayerGold nor a lower score lowers it, though SetStarNum can overwrite it.
    /// </summary>
    private int customNumber;

    private int playerStar;

    /// <summary>
    /// Cumulative score for the level; it also feeds SlidePlayPanel.CurrentGold and the boss damage
    /// call.
    /// </summary>
    private int playerScore;

    public GameObject GrayStar1;

    public GameObject GrayStar2;

    public GameObject GrayStar3;
    public GameObject TargetObject;

    public UISprite star1Sp;

    public UISprite star2Sp;

    public UISprite star3Sp;

    public UISprite scoreSp;

    /// <summary>
    /// Score thresholds for one, two and three stars, copied from the selected level's LevelInfo;
    /// star3Score is also the full-bar value outside limit mode.
    /// </summary>
    private int star1Score;
    private int star2Score;
    private int star3Score;

    #region Boss Fevor
    public GameObject bossBloodBk;

    public UISprite bossBloodHightSp;

    public UIButtonScale pauseButton;
    #endregion

    /// <summary>
    /// Full-bar value in limit mode, replaced in Start by LimitManager's gold target.
    /// </summary>
    public int LimitScore = 1;

    void Awake() {
        // Last instance to wake wins; DestroyInstance is the only place this is cleared.
        instance = this;
    }
    

    // Use this for initialization
    void Start() {
        ShowOriginTopInfo();
        HiddenBossBlood();
        this.pauseButton.enabled = false;
        // Limit mode has no star targets, so the gray stars and target panel are hidden and the
        // bar is measured against the limit gold instead.
        if (LimitManager.Instance.IsLimitModel) {
            this.GrayStar1.SetActive(false);
            this.GrayStar2.SetActive(false);
            this.GrayStar3.SetActive(false);
            this.TargetObject.SetActive(false);
            this.LimitScore = LimitManager.Instance.GetLimitGold();
        }
    }


    private void ShowOriginTopInfo() {
        ShowCorrectMoney();
        // Indexes LevelData with the currently chosen level index, so that index must be valid
        // before Start runs.
        LevelInfo originInfo = UserInstanse.GetInstance().LevelData[UserInstanse.GetInstance().GetChooseBarrIndex()];
        this.star1Score = originInfo.star1;
        this.star2Score = originInfo.star2;
        this.star3Score = originInfo.star3;
        ShowCorrectStar();
    }

    public void ShowCorrectMoney() {
        this.moneyLabel.text = string.Empty + UserInstanse.GetInstance().GetPlayerMoney();
    }

    private void ShowCorrectStar() {
        if (!LimitManager.Instance.IsLimitModel) {
            // Bar fill is score over the three-star score, e.g. 150 of 300 gives 0.5; with
            // thresholds 100/200/300 only the first check passes, enabling star1 and setting
            // playerStar to 1.
            float disPercent = (float)this.playerScore / (float)this.star3Score;
            this.scoreSp.fillAmount = disPercent;
            // The checks are independent and run in order, so a score past star3Score enables all
            // three sprites and leaves playerStar at 3.
            if (this.playerScore >= star1Score) {
                this.star1Sp.enabled = true;
                this.playerStar = 1;
            }
            if (this.playerScore >= star2Score) {
                this.star2Sp.enabled = true;
                this.playerStar = 2;
            }
            if (this.playerScore >= star3Score) {
                this.star3Sp.enabled = true;
                this.playerStar = 3;
            }
        } else {
            float disPercent = (float)this.playerScore / (float)this.LimitScore;
            this.scoreSp.fillAmount = disPercent;
        }
    }

    public int GetPlayerStar() {
        return this.playerStar;
    }

    public void RefreshBottomPropDisplay() {
        if (bottomPropItems == null) {
            return;
        }
        foreach (BottomPropItem oneProp in bottomPropItems) {
            if (oneProp != null) {
                oneProp.RefreshDisplay();
            }
        }
    }

    /// <summary>
    /// Resolves the prop's bottom-bar button by scene path on first use, caches it in the matching
    /// field, and asks its BottomPropItem to apply the use or restore; NULL, any unlisted type or a
    /// button not found in the scene does nothing.
    /// </summary>
    public void ChangePropLabelNum(SHOP_PROP_TYPE propType = SHOP_PROP_TYPE.NULL, bool isuse = true) {

        GameObject thisObject = null;
        switch (propType) {
            case SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE:
                if (this.crossObject == null) {
                    this.crossObject = GameObject.Find("UILayer/BottomSprite/BottomProps/CrossButton");
                }
                thisObject = this.crossObject;
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE:
                if (this.fireObject == null) {
                    this.fireObject = GameObject.Find("UILayer/BottomSprite/BottomProps/FireButton");
                }
                thisObject = this.fireObject;
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE:
                if (this.hammerObject == null) {
                    this.hammerObject = GameObject.Find("UILayer/BottomSprite/BottomProps/HammarButton");
                }
                thisObject = this.hammerObject;
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE:
                if (this.brushObject == null) {
                    this.brushObject = GameObject.Find("UILayer/BottomSprite/BottomProps/BrushButton");
                }
                thisObject = this.brushObject;
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE:
                if (this.lockLineObject == null) {
                    this.lockLineObject = GameObject.Find("UILayer/BottomSprite/BottomProps/LockLineButton");
                }
                thisObject = this.lockLineObject;
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE:
                if (this.shootLineObject == null) {
                    this.shootLineObject = GameObject.Find("UILayer/BottomSprite/BottomProps/ShootButton");
                }
                thisObject = this.shootLineObject;
                break;
            default:
                break;
        }
        if (propType == SHOP_PROP_TYPE.NULL || thisObject == null) {
            return;
        }
        BottomPropItem bottomProp = thisObject.GetComponent<BottomPropItem>();
        bottomProp.UseBubbleProp(propType, isuse);
    }

    public int GetPlayerStarNum() {
        return this.playerStar;
    }

    public void SetStarNum(int number = 3) {
        this.playerStar = number;
    }

    public int GetPlayerScore() {
        return this.playerScore;
    }

    /// <summary>
    /// Zeros the score and bar and pushes 0 to SlidePlayPanel, but leaves playerStar and enabled
    /// star sprites as they are.
    /// </summary>
    public void ResetPlayerGold() {
        playerScore = 0;
        SlidePlayPanel.Instance.CurrentGold = playerScore;
        scoreSp.fillAmount = 0f;
    }

    /// <summary>
    /// Only changes the total; callers must refresh the bar themselves, as
    /// AddBubbleSelfScoreWhenBust does.
    /// </summary>
    public void AddScore(int score) {
        this.playerScore += score;
    }

    /// <summary>
    /// Looks up a live combo popup by its clone name, so at most one exists: the first call
    /// instantiates it under this HUD, later calls while it exists pass the new combo count and
    /// score to the same object.
    /// </summary>
    public void ShowExtraScorePerfab(int comboTimes, int score) {
        GameObject thisObject = GameObject.Find("combosprite(Clone)");
        if (thisObject == null) {
            GameObject comboObject = BubbleGenerate.Instance.ComboExtraScoreObject;
            GameObject extraScore = Object.Instantiate(comboObject) as GameObject;
            ComboScript comboScript = extraScore.GetComponent<ComboScript>();
            comboScript.ShowCorrectExtraScore(comboTimes, score);
            extraScore.transform.parent = this.transform;
            extraScore.transform.localPosition = Vector3.zero;
            extraScore.transform.localScale = Vector3.one;
        } else {
            ComboScript oldScore = thisObject.GetComponent<ComboScript>();
            oldScore.ShowNextExtraScore(comboTimes, score);
        }
    }

    public void LimitAddGold() {
        // Hands the whole current score to LimitManager, so calling it more than once adds the
        // same score again.
        LimitManager.Instance.AddGoldNum(this.playerScore);
    }

    #region Boss Money
    private void HiddenBossBlood() {
        this.bossBloodBk.SetActive(false);
    }

    public void ShowBossBlood() {
        // The boss bar stays hidden unless the current level is a boss level.
        if (PlayModelLogic.Instance.IsBossType()) {
            this.bossBloodBk.SetActive(true);
        }
    }

    public void ShowBossBloodChange(float percent) {
        this.bossBloodHightSp.fillAmount = percent;
    }
    #endregion

    #region EveryOne Oneself Money
    /// <summary>
    /// Takes a label from the pool and, if none is free, asks the pool to load the prefab with a
    /// count of 10 and uses what that returns.
    /// </summary>
    private GameObject GetSelfScoreLabelFromePool(GameObject prefab) {
        GameObject labelObject = ObjectPoolManager.getInstance().getGameObject(prefab);
        if (labelObject == null) {
            labelObject = ObjectPoolManager.getInstance().load(prefab, 10);
        }
        return labelObject;
    }

    public void ShowBubbleSelfScoreLabel(Vector3 worldPos, int score, int currentComboPerformIndex) {
        // Converts world units to this HUD's local units by scaling by 100 and lifting 40, e.g.
        // world (1.5, -2) becomes local (150, -160, 0).
        Vector3 actualPos = new Vector3(worldPos.x * 100f, worldPos.y * 100f + 40f, 0f);
        // The combo index chooses which label prefab is used, so larger combos can show a
        // different style.
        GameObject bubbleScorePanel = BubbleGenerate.Instance.GetBubbleSelfScorePrefab(currentComboPerformIndex);
        GameObject scoreLabelObject = GetSelfScoreLabelFromePool(bubbleScorePanel);
        if (scoreLabelObject == null) {
            Debug.LogError("sb策划，控件都弄不明白。");
            return;
        }
        scoreLabelObject.transform.parent = this.transform;
        scoreLabelObject.transform.localPosition = actualPos;
        scoreLabelObject.transform.localScale = Vector3.one;

        UILabel contentLabel = scoreLabelObject.GetComponentInChildren<UILabel>();
        contentLabel.text = score.ToString();
    }

    /// <summary>
    /// 可以计算气泡打掉的时候掉落的金币数量。
    /// </summary>
    /// <param name="oneBubbleScore">One bubble score.</param>
    /// <param name="worldPos">World position.</param>
    public void AddBubbleSelfScoreWhenBust(int oneBubbleScore, Vector3 worldPos) {
        AddScore(oneBubbleScore);
        // Order matters: the new total goes to SlidePlayPanel and the bar before the boss is hit,
        // and the boss receives the cumulative score, not this bubble's score.
        SlidePlayPanel.Instance.CurrentGold = playerScore;
        ShowCorrectStar();
        if (PlayModelLogic.Instance.IsBossType()) {
            BossController.Instance.CutBossBlood(playerScore);
        }
        // The current burst count is mapped to a combo style index for the floating label.
        int combonum = BubbleGenerate.Instance.GetBurstTimes();
        int comboPerformIndex = BubbleGenerate.Instance.GetComboPerformIndexByComboNum(combonum);
        ShowBubbleSelfScoreLabel(worldPos, oneBubbleScore, comboPerformIndex);
    }

    /// <summary>
    /// 通关时显示钻石表现。
    /// </summary>
    public void ShowCorrectDiamondLabel() {
        StartCoroutine(AddDiamondToPlayer());
    }

    private IEnumerator AddDiamondToPlayer() {
        // The short delay lets the clear animation start before the money label changes.
        yield return new WaitForSeconds(0.2f);
        UserInstanse.GetInstance().AddPlayerMoney(AddMoneyNum);
        LimitManager.Instance.AddMoneyNum(AddMoneyNum);
        ShowCorrectMoney();
    }

    /// <summary>
    /// Buttons the action.
    /// </summary>
    public void PauseButtonAction() {
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
        DialogManager.PopPauseDialog();
    }

    public void TipCurrentBarrType() {
        bool isHelpType = PlayModelLogic.Instance.IsHelpType();
        bool isTimeType = PlayModelLogic.Instance.IsTimeType();
        bool isStepType = PlayModelLogic.Instance.IsStepType();
        // Only help, time and step levels get a tip; the first matching type wins, and each tip
        // flies toward its own HUD element.
        if (isHelpType || isTimeType || isStepType) {
            string path = string.Empty;
            Vector3 tartgetPos = Vector3.zero;
            if (isHelpType) {
                path = "Animal_FunctionDialogue/new_xinshou/keepResourece/helpbarrtipanimation";
                tartgetPos = GameObject.Find("UILayer/TopUIParent/TopUIMoveParent/mubiaokuang/HelpKindSprite").transform.position;
            } else if (isTimeType) {
                path = "Animal_FunctionDialogue/new_xinshou/keepResourece/shijiandonghua";
                tartgetPos = GameObject.Find("UILayer/BottomSprite/SurpNumSprite").transform.position;
            } else if (isStepType) {
                path = "Animal_FunctionDialogue/new_xinshou/keepResourece/bushudonghua";
                tartgetPos = GameObject.Find("UILayer/BottomSprite/SurpNumSprite").transform.position;
            }
            StartCoroutine(CreateTip(path, tartgetPos, Vector3.zero, 1f));
        }
    }

    /// <summary>
    /// Spawns a tip prefab at originPos under this HUD, waits waitTime, shrinks it to 0.4 and
    /// starts a 3-second move toward the target; Destroy fires after 2 seconds, so the clone is
    /// removed before that move completes.
    /// </summary>
    private IEnumerator CreateTip(string path, Vector3 tartgetPos, Vector3 originPos, float waitTime) {
        GameObject originObject = Resources.Load(path) as GameObject;
        GameObject cloneObject = Object.Instantiate(originObject) as GameObject;
        cloneObject.transform.parent = this.transform;
        cloneObject.transform.localScale = Vector3.one;
        cloneObject.transform.localPosition = originPos;
        yield return new WaitForSeconds(waitTime);
        cloneObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
        iTween.MoveTo(cloneObject, tartgetPos, 3f);
        Destroy(cloneObject, 2f);
    }

    /// <summary>
    /// Flies a prop icon from originPos to its bottom-bar button; only the hammer, brush and
    /// lock-line types set a path and target.
    /// </summary>
    public void TipPropRestore(SHOP_PROP_TYPE shopType, Vector3 originPos) {
        string path = string.Empty;
        Vector3 tartgetPos = Vector3.zero;
        if (shopType == SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE) {
            path = "Animal_Perfabs/Animal_PlayScene/Animal_Perfabs_UI/HammerPerfab";
            tartgetPos = GameObject.Find("HammarButton").transform.position;
        } else if (shopType == SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE) {
            path = "Animal_Perfabs/Animal_PlayScene/Animal_Perfabs_UI/BrushPerfab";
            tartgetPos = GameObject.Find("BrushButton").transform.position;
        } else if (shopType == SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE) {
            path = "Animal_Perfabs/Animal_PlayScene/Animal_Perfabs_UI/LockLinePerfab";
            tartgetPos = GameObject.Find("LockLineButton").transform.position;
        }
        StartCoroutine(CreateTip(path, tartgetPos, originPos, 0.1f));
    }
    #endregion

    /// <summary>
    /// Invoked once when the opening slide finishes; ShowTargetMidDelegate is invoked when the
    /// target dialog reports its midpoint.
    /// </summary>
    public ShowPreUIEndHandle ShowUIEndDelegate;
    public ShowPreUIEndHandle ShowTargetMidDelegate;


    public IEnumerator ShowPreUIEffect() {
        GameObject uiMoveParent = GameObject.Find("UILayer/TopUIParent/TopUIMoveParent");
        GameObject downMoveParent = GameObject.Find("UILayer/BottomSprite/BottomProps");
        Transform uiMoveTransform = uiMoveParent.transform;
        Transform downTransform = downMoveParent.transform;
        Vector3 uiMoveOriginPos = uiMoveTransform.localPosition;
        Vector3 downMoveOriginPos = downTransform.localPosition;
        float downSpeed = CollideParam.Instance.uiDownSpeed;
        // The top bar moves down by half its starting local y and the bottom bar moves up by 100;
        // with a start y of 300 the top stops once it has moved 150. A zero or negative start y
        // stops it after the first frame.
        float limitPosY = uiMoveOriginPos.y / 2f;
        float limitDownY = 100f;
        float countUpDis = 0f;
        float countDownDis = 0f;
        bool isContinue = true;
        bool isDownContinue = true;
        // Both bars advance at the same speed each frame, and the loop ends only when both have
        // reached their distance, each possibly overshooting by one frame's step.
        while (isContinue || isDownContinue) {
            if (isContinue) {
                countUpDis += downSpeed * Time.deltaTime;
                uiMoveTransform.localPosition = new Vector3(uiMoveOriginPos.x, uiMoveOriginPos.y - countUpDis, uiMoveOriginPos.z);
                if (countUpDis >= limitPosY) {
                    isContinue = false;
                }
            }
            if (isDownContinue) {
                countDownDis += downSpeed * Time.deltaTime;
                downTransform.localPosition = new Vector3(downMoveOriginPos.x, downMoveOriginPos.y + countDownDis, downMoveOriginPos.z);
                if (countDownDis >= limitDownY) {
                    isDownContinue = false;
                }
            }
            yield return null;
        }

        // ShowTargetDlg is registered with SlidePlayPanel only when an end handler is set, so
        // without one the target dialog is never scheduled from here.
        if (ShowUIEndDelegate != null) {
            ShowUIEndDelegate();
            SlidePlayPanel.Instance.ShowTargetUIDelegate = ShowTargetDlg;
        }
    }

    private void ShowTargetDlg() {
        GameObject targetObject = Resources.Load("Animal_FunctionDialogue/new_mubiaokuang/mubiaokuang") as GameObject;
        GameObject cloneObject = Object.Instantiate(targetObject) as GameObject;
        cloneObject.transform.parent = this.transform;
        cloneObject.transform.localScale = Vector3.one;
        cloneObject.transform.localPosition = Vector3.zero;
        // Stored for DestroyTarget, which calls into it; DestroyTarget must therefore run after
        // this.
        targetScript = cloneObject.GetComponent<BarrTargetScript>();
        if (targetScript != null) {
            targetScript.ShowMiddleDelegate = TargetMiddleHandle;
        }

    }

    private void TargetMiddleHandle() {
        if (ShowTargetMidDelegate != null) {
            ShowTargetMidDelegate();
        }
    }

    private BarrTargetScript targetScript;

    /// <summary>
    /// Closes the target dialog and marks the opening sequence finished, which is when pause
    /// becomes usable and GetShowEndState turns true.
    /// </summary>
    public void DestroyTarget() {
        targetScript.TweenBackAction();
        this.pauseButton.enabled = true;
        isOpenState = true;
    }

    private bool isOpenState = false;

    public bool GetShowEndState() {
        return isOpenState;
    }

    public void AddWarningTip() {
        GameObject pinkObject = Resources.Load("Animal_Effects/jinggaohongbian/jingjiehongbian") as GameObject;
        GameObject cloneObject = Object.Instantiate(pinkObject) as GameObject;
        cloneObject.transform.parent = this.transform;
        cloneObject.transform.localPosition = Vector3.zero;
        cloneObject.transform.localScale = Vector3.one;
    }

    private GameObject iconObject;
    /// <summary>
    /// propIndex 0 shows nothing, 2 clones the lock-line button, and any other value clones the
    /// brush button; the clone has its label component removed and is then shrunk by ScaleObject.
    /// </summary>
    public void ShowPropIconUI(Vector3 position, int propIndex = 0) {
        if (propIndex == 0) {
            return;
        }
        string iconString = "BrushButton";
        if (propIndex == 2) {
            iconString = "LockLineButton";
        }
        GameObject originIconObject = GameObject.Find(iconString);
        iconObject = Object.Instantiate(originIconObject) as GameObject;
        Destroy(iconObject.GetComponentInChildren<UILabel>());
        iconObject.transform.parent = this.transform;
        iconObject.transform.localScale = Vector3.one;
        iconObject.transform.localPosition = position;

        StartCoroutine(ScaleObject());
    }

    private IEnumerator ScaleObject() {
        float countTime = 0f;
        float spendTime = 0.2f;
        // Scale drops at 0.6 per 0.2 seconds, i.e. 3 per second, so after 0.2 s the icon is about
        // 0.4 of its size; the last frame can take it slightly below that.
        float speend = 0.6f / spendTime;
        Transform iconTran = iconObject.transform;
        // Stops early if HiddenPropIconUI has destroyed the icon.
        while (countTime < spendTime && iconObject != null) {
            countTime += Time.deltaTime;
            iconTran.localScale = new Vector3(1f - speend * countTime, 1f - speend * countTime, 1f);
            yield return null;
        }
    }

    public void HiddenPropIconUI() {
        if (iconObject != null) {
            Destroy(iconObject);
        }
    }

    /// <summary>
    /// Lazily filled caches of the bottom-bar prop buttons used by ChangePropLabelNum.
    /// </summary>
    private GameObject fireObject;
    private GameObject crossObject;
    private GameObject brushObject;
    private GameObject hammerObject;
    private GameObject lockLineObject;
    private GameObject shootLineObject;

    public static void DestroyInstance() {
        instance = null;
    }
}
