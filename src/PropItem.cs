/*
 * Shop prop slot shown before a level. On Start it reads an index from its own GameObject name and
 * loads that prop's configured info, then either destroys itself or shows the icon, owned count
 * and lock state. A tap toggles the prop as chosen, reserving or returning one count through
 * UseOrCancleBeforePropNum and reporting the prop type with 1 or 0 upward through
 * ReceiveChooseInfo. With none owned, a tap buys instead. Sprite names ending in 2 mark a slot
 * that cannot be tapped, and ShowPropInfo must run before any tap because it sets isOpneProp and
 * prop_Num.
 */
using UnityEngine;
using System.Collections;

public class PropItem : MonoBehaviour {

    public UILabel prop_Num_Label;
    public UISprite iconSp;
    public GameObject selectMarkObject;
    public GameObject lockMarkObject;
    public GameObject buyButtonObject;
    public GameObject priceObject;

    /// <summary>
    /// Owned count read in ShowPropInfo; PropButtonAction lowers it by one on choose and raises it
    /// again on unchoose.
    /// </summary>
    private int prop_Num;
    /// <summary>
    /// True while the prop is chosen, which lets an unchoose tap through even when prop_Num is 0.
    /// </summary>
    private bool select_Prop;
    /// <summary>
    /// Unlock state from TuitionManager; while false, every tap only shows the cannot-use tip.
    /// </summary>
    private bool isOpneProp;

    private ShopItemInfo itemInfo;

    private GameObject tipObject;

    void Start() {
        selectMarkObject.SetActive(false);
        GetItemInfo();
    }

    //依据名字得到从配置文件里面读取出来的信息
    private void GetItemInfo() {
        // The name must hold a number from its fifth character on, e.g. "xxxx12" gives 12; a
        // non-numeric rest makes int.Parse throw.
        int barrFrontIndex = int.Parse(gameObject.name.Substring(4));
        itemInfo = Configuration.Instance.GetBarrFrontInfoByIndex(barrFrontIndex);
        // A missing entry or an itemShow of 0 removes the slot from the panel.
        if (null == itemInfo || itemInfo.itemShow == 0) {
            //销毁对象 不展示
            Destroy(gameObject);
        }
        else {
            ShowPropInfo();
        }
    }

    //显示道具信息
    private void ShowPropInfo() {

        // Each call starts again from the configured icon, so a refresh after unlocking replaces a
        // gray sprite set earlier.
        iconSp.spriteName = itemInfo.iconString;
        isOpneProp = TuitionManager.Instance.PropIsUnlock(itemInfo.shopPropType);
        prop_Num = UserInstanse.GetInstance().GetKindPropNum(itemInfo.shopPropType);
        prop_Num_Label.text = "x" + prop_Num.ToString();

        // Locked slots get a gray sprite whose name ends in 2, which PropButtonAction reads to
        // block taps; prop types not listed below keep the step-prop gray sprite.
        if (!isOpneProp) {
            //道具的价格
            priceObject.SetActive(false);

            //设置默认图片
            string iconName = "xin_bushu2";
            if (itemInfo.shopPropType == SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE) {
                iconName = "xin_shijian2";
            }
            else if (itemInfo.shopPropType == SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE) {
                iconName = "xin_bushu2";
            }
            else if (itemInfo.shopPropType == SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE) {
                iconName = "xin_jingzhun2";
            }

            iconSp.spriteName = iconName;
            GetComponent<UIButton>().normalSprite = iconName;

            //购买按钮
            buyButtonObject.SetActive(false);
            //被选中成功按钮
            selectMarkObject.SetActive(false);
            //锁住
            lockMarkObject.SetActive(true);
            //点击事件
            GetComponent<UIButtonScale>().enabled = false;

        }
        else {
            lockMarkObject.SetActive(false);
        }

        //如果遇到特殊的添加时间关卡
        int chooseBarrIndex = UserInstanse.GetInstance().GetChooseBarrIndex();
        LevelInfo levelInfo = UserInstanse.GetInstance().LevelData[chooseBarrIndex];

        // In time-mode normal and boss levels the add-time prop is grayed and loses its scale
        // feedback even when unlocked; the add-step prop gets the same treatment in step-mode
        // levels below.
        if (itemInfo.shopPropType == SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE) {
            if (levelInfo.type == (int)(PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE) ||
                levelInfo.type == (int)(PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE)) {
                iconSp.spriteName = "xin_shijian2";
                GetComponent<UIButton>().normalSprite = "xin_shijian2";
                //销毁对象
                Destroy(GetComponent<UIButtonScale>());
            }
        }

        if (itemInfo.shopPropType == SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE) {
            if (levelInfo.type == (int)(PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE) ||
                levelInfo.type == (int)(PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE)) {
                iconSp.spriteName = "xin_bushu2";
                GetComponent<UIButton>().normalSprite = "xin_bushu2";
                //销毁对象
                Destroy(GetComponent<UIButtonScale>());
            }
        }

    }

    //使用或者点击道具
    public void PropButtonAction() {
        if (!isOpneProp) {
            DialogManager.PopTipWordDlg("本关无法使用");
            return;
        }

        // Reads the last character of the sprite name as a digit; the gray sprites set in
        // ShowPropInfo end in 2. A name that does not end in a digit makes int.Parse throw.
        string tempStr = iconSp.spriteName;
        int tempNum = int.Parse(tempStr.Substring(tempStr.Length - 1));

        if (tempNum == 2) {
            //道具不可点
            return;
        }


        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.TOUCH_TYPE);
        //对于选中状态的、数量为0
        //灰掉的

        if (prop_Num > 0 || select_Prop) {
            //极限选中反馈
            select_Prop = !select_Prop;


            //发送数值 成功没发送
            int sendNum = 0;
            // Example: with prop_Num 1 and not chosen, a tap chooses it, prop_Num becomes 0 and
            // [type, 1] is sent; the next tap passes because select_Prop is true, unchooses it,
            // sets prop_Num back to 1 and sends [type, 0].
            if (select_Prop) {
                sendNum = 1;
                //数量减少
                prop_Num--;
                UseCanclePropNum(true);
                selectMarkObject.SetActive(true);
            }
            else {
                //反方向了
                sendNum = 0;
                prop_Num++;
                UseCanclePropNum(false);
                selectMarkObject.SetActive(false);
                //修改更行数量
            }

            // SendMessageUpwards calls ReceiveChooseInfo on this object and on each of its
            // ancestors.
            int[] tempArr = new int[2] { (int)(itemInfo.shopPropType), sendNum };
            //将数值传递给StartPanel
            SendMessageUpwards("ReceiveChooseInfo", tempArr);
        }
        else {
            //购买道具
            BuyPropGoods();
        }
    }

    //购买道具的方法
    private void BuyPropGoods(bool isUse = true) {
        // With the confirm flag off, the purchase happens here at once; with it on, a dialog does
        // the buying and calls back.
        if (!RechargeInstanse.PopPropItemConfirm) {
            if (UserInstanse.GetInstance().GetPlayerMoney() >= itemInfo.itemPrice) {
                TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_BUY_PROP_GOODS_TYPE);
                //可以购买道具 扣除金币
                UserInstanse.GetInstance().UsePlayerMoney(itemInfo.itemPrice);
                //增加道具
                UserInstanse.GetInstance().AddKindPropNum(itemInfo.shopPropType, itemInfo.itemNumber);
                // The refresh re-reads the owned count, so with isUse the repeated
                // PropButtonAction finds prop_Num above 0 and chooses the prop instead of buying
                // again.
                ShowPropInfo();
                if (isUse) {
                    //继续使用道具
                    PropButtonAction();
                }
            }
            else {
                //有可购买道具  但是没钱  弹出
                //安置隐藏说明页面 关掉任务提示
                NotificationManager.HiddenRoleAction();

                DialogManager.PopBuyMoneyShopDialog();
            }
        }
        else {
            //弹出确认购买提示
            ///安置隐藏说明页面 关掉任务提示
            NotificationManager.HiddenRoleAction();
            // The end callback shows the role again that was hidden just above.
            DialogManager.ShowBuyItemConfirm(itemInfo.shopPropType, BuyItemSuccessCallback, BuyItemEndCallback);
        }
    }
    
    //购买道具消失后 角色返回
    public void BuyItemEndCallback() {
        NotificationManager.ShowRoleAction();
    }

    //购买成功后的回调
    public void BuyItemSuccessCallback() {
        ShowPropInfo();
    }

    //这里需要区分对象是选中状态、或者是道具为0的时候购买状态 对道具数量的处理
    private void UseCanclePropNum(bool isUse) {
        UserInstanse.GetInstance().UseOrCancleBeforePropNum(itemInfo.shopPropType, isUse);
    }

    //购买道具
    public void BuyButtonAction() {
        // Buys without choosing the prop afterwards.
        BuyPropGoods(false);
    }

    //是否可以使用道具
    private bool IsCanUseProp() {
        // Allows every prop when the level has no extra info. Otherwise add-time props need a
        // time-mode level (normal, help or boss) and add-step props need a challenge or step-mode
        // level, while other prop types are allowed.
        int levelIndex = UserInstanse.GetInstance().GetChooseBarrIndex();
        ExtraInfo extraInfo = Configuration.GetExtraInfoByBarrIndex(levelIndex);
        LevelInfo levelInfo = UserInstanse.GetInstance().LevelData[levelIndex];
        PlayModelStyle playModelType = (PlayModelStyle)(levelInfo.type);
        bool isTuitorLevel = (null != extraInfo && extraInfo.tutorNum > 0);

        if (null != extraInfo) {
            if (itemInfo.shopPropType == SHOP_PROP_TYPE.SHOP_PROP_ADD_TIME_TYPE) {
                if (playModelType != PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE && playModelType != PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE && playModelType != PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE) {
                    return false;
                }
            }
            else if (itemInfo.shopPropType == SHOP_PROP_TYPE.SHOP_PROP_ADD_STEP_TYPE) {
                if (playModelType != PlayModelStyle.PLAY_CHANLLENGE_STYLE && playModelType != PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE && playModelType != PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE && playModelType != PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE) {
                    return false;
                }
            }
        }

        return true;
    }

    //提示玩家无法使用道具
    private void TipPlayerNotUseProp() {
        // Shows the shared tip and stops the hide coroutine on every PropItem under the same
        // parent, this one included, so an earlier two-second timer cannot hide the new tip too
        // soon. The coroutine is started by name so that StopCoroutine by name can stop it.
        tipObject = GameObject.Find("TipGroundTexture");
        if (null != tipObject) {
            tipObject.GetComponent<UITexture>().enabled = true;
            tipObject.GetComponentInChildren<UILabel>().enabled = true;
            //显示提示
            PropItem[] tempArr = transform.parent.gameObject.GetComponentsInChildren<PropItem>();
            for (int i = 0; i < tempArr.Length; i++) {
                tempArr[i].StopHiddenTip();
            }
            StartCoroutine("HiddenTip");
        }
    }

    //隐藏提示
    private IEnumerator HiddenTip() {
        // Uses the tipObject found in TipPlayerNotUseProp, so it only works after that call.
        yield return new WaitForSeconds(2);
        tipObject.GetComponent<UITexture>().enabled = false;
        tipObject.GetComponentInChildren<UILabel>().enabled = false;
    }

    //关掉协程
    public void StopHiddenTip() {
        StopCoroutine("HiddenTip");
    }
}
