/*
 * Failure dialog that offers one rescue prop, chosen by the play mode: a crush shot, extra steps
 * or extra time. Start picks shopType, and ShowCorrectInfo sets the matching sprites and shows the
 * price only when none are owned. SureButtonAction either uses an owned prop, restoring play and
 * destroying the dialog, or buys one with in-game money and calls itself again to use it. Closing,
 * or a successful cross-level purchase, plays the close effect, after which PlayCloseEffectEnd
 * opens the lose or win dialog and destroys this one.
 */
using UnityEngine;

/// <summary>
/// 失败弹窗逻辑
/// </summary>
public class FailTipDlg : UIDlgEffectScript
{
    public UISprite tipLabel;
    /// <summary>
    /// The switch's default case leaves this unchanged.
    /// </summary>
    private SHOP_PROP_TYPE shopType;
    public UISprite propSprite;
    public UILabel moneyLabel;
    private bool isBuyCrossBarr = false;
    private bool isPlaySound = true;
    // Use this for initialization
    void Start()
    {
        switch (PlayModelLogic.Instance.playModeType) {
            case PlayModelStyle.PLAY_NORMAL_STYLE:
            case PlayModelStyle.PLAY_LIMIT_STYLE:
                shopType = SHOP_PROP_TYPE.SHOP_CRUSH_TYPE;
                break;

            case PlayModelStyle.PLAY_CHANLLENGE_STYLE:
                // In challenge mode the crush prop is offered when isExitSurpStep is true,
                // otherwise extra steps.
                if (PlayModelLogic.Instance.isExitSurpStep()) {
                    shopType = SHOP_PROP_TYPE.SHOP_CRUSH_TYPE;
                }
                else {
                    shopType = SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE;
                }
                break;
            case PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE:

            case PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE:

            case PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE:
                shopType = SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE;
                break;

            case PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE:

            case PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE:

            case PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE:
                shopType = SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE;
                break;

            default:
                break;
        }
        //限时关卡比较特殊
        if (LimitManager.Instance.IsLimitModel) {
            // This runs after the switch, so limit mode always gets the crush prop whatever the
            // play mode.
            shopType = SHOP_PROP_TYPE.SHOP_CRUSH_TYPE;
        }
        ShowCorrectInfo();
    }


    private void ShowCorrectInfo()
    {
        // The count is read once here, and the price label shows only at zero or fewer: 0 owned
        // shows the price, 2 owned hides it.
        int propNum = UserInstanse.GetInstance().GetKindPropNum(shopType);
        switch (shopType) {
            case SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE:
                tipLabel.spriteName = "wenzi_zengjiangbushu";
                propSprite.spriteName = "shop_bushu";
                break;
            case SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE:
                tipLabel.spriteName = "wenzi_zengjiashijian";
                propSprite.spriteName = "shop_shijian";
                break;
            case SHOP_PROP_TYPE.SHOP_CRUSH_TYPE:
                tipLabel.spriteName = "wenzi_chongjibo";
                propSprite.spriteName = "shop_chongji";
                break;
            default:
                break;
        }
      
        if (propNum <= 0) {
            moneyLabel.gameObject.SetActive(true);
        }
        else {
            moneyLabel.gameObject.SetActive(false);
        }
    }


    public void CloseTipDialog() {
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
        PlayUICloseEffect();
    }

    public void PlayCloseEffectEnd() {
        if (isBuyCrossBarr) {
            PopWinDlg();
        }
        else {
            DialogManager.PopLoseDialog();
        }
        Destroy(this.gameObject);
    }

    public void SureButtonAction() {
        // SureButtonAction calls itself after a purchase, and this flag keeps the touch sound to
        // one play across both calls.
        if (isPlaySound) {
            SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
            isPlaySound = false;
        }
        if (UserInstanse.GetInstance().GetKindPropNum(shopType) > 0) {
            TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_USE_PROP_GOODS_TYPE);
            UserInstanse.GetInstance().UseOrCancleBeforePropNum(shopType, true);
            
            if (shopType == SHOP_PROP_TYPE.SHOP_CRUSH_TYPE) {
                StrikeManager.Instance.ExecuteEmissionPropPubble(PubbleColorType.PUBBLE_CRUSH_PROP_TYPE);
            }
            else if (shopType == SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE || shopType == SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE) {
                Debug.Log("重新显示泡泡炮");
                PlayModelLogic.Instance.PrepareUseInfo();
                SlidePlayPanel.Instance.RestartSlide();
                StrikeManager.Instance.ClearPrevShootState();
                StrikeManager.Instance.CreateShootBubbleAfterGenerate();
                StrikeManager.Instance.ShootReady();
            }
            else {
                PlayModelLogic.Instance.PrepareUseInfo();
                SlidePlayPanel.Instance.RestartSlide();
                StrikeManager.Instance.ShowFirstBubble();
            }
           
            // Every use path revives the player role.
            SlidePlayPanel.Instance.myPlayerRole.ReliveAction();
            DataEyeManager.CountGoodsEvent(shopType, Data_GOODS_STATE.DATA_GOODS_USE);
            // The use path destroys the dialog directly, skipping the close effect and the lose
            // dialog.
            Destroy(this.gameObject);
        }
        else {
            UILabel label = moneyLabel.GetComponent<UILabel>();
            // The price comes from the label's text, so it must parse as an int or this throws.
            // Example: 100 coins and a price of 30 leave 70, one prop is added, and the repeated
            // call then finds it and uses it.
            int moneyNumber = int.Parse(label.text);
            if (UserInstanse.GetInstance().GetPlayerMoney() >= moneyNumber) {
                TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE);
                UserInstanse.GetInstance().UsePlayerMoney(moneyNumber);
                UserInstanse.GetInstance().AddKindPropNum(shopType, 1);
                SureButtonAction();
                // This is logged after the repeated call has already recorded the use and queued
                // the destroy; Unity destroys at the end of the frame, so it still runs.
                DataEyeManager.CountGoodsEvent(shopType, Data_GOODS_STATE.DATA_GOODS_BUY_FIN);
            }
            else {
                // Without enough money the money shop opens and this dialog stays open.
                DialogManager.PopBuyMoneyShopDialog(null);
            }
        }
    }

    /// <summary>
    /// 购买跨关道具
    /// </summary>
    public void BuyCrossBarrProp() {
        RechargeInstanse.GetInstance().RechargeFunc(SHOP_PROP_TYPE.SHOP_CROSS_BARR_TYPE, BuyCrossBarrSuccessFunc, null);
    }

    public void BuyCrossBarrSuccessFunc() {
        // Set before closing so that PlayCloseEffectEnd opens the win dialog instead of the lose
        // dialog.
        isBuyCrossBarr = true;
        CloseTipDialog();
    }
    private void PopWinDlg() {
        // Three stars are shown before the win dialog opens.
        PlayUIScript.Instance.SetStarNum(3);
        DialogManager.PopWinTipDialog();
    }
}
