/*
 * Turns mouse or touch input on this object's collider into cannon aiming, shooting and touch-prop
 * use. Input stays blocked until the first release calls ExeFunctionShowEnd, which asks
 * SlidePlayPanel for a delay; FixedUpdate then counts that delay before isDelayEnd opens input.
 * After that, a press plays the prepare animation, a drag rotates the cannon and draws the aim
 * line, and a release shoots toward the touch point when it lies above the dead line. While a
 * hammer, brush or lock-line prop is active, a release instead raycasts into the board, runs that
 * prop's effect coroutine and consumes the prop, or gives it back when nothing fits.
 */
using UnityEngine;
using System.Collections;

public class TouchManager : MonoBehaviour {

    public DrawLinePoint drawLineScript;
    //控制有那个相机ShowEnd饰演结束才开始触控
    private bool isShowEnd;
    //前2行的触摸延迟判断
    private bool isDelayEnd;

    //本关死亡线的位置
    private Vector3 deadLineVec = Vector3.zero;
    //大炮中心的Transform
    private CannonScript cannonScript;


    //触摸后2行的延迟 解决ShowEnd结束后的BUG
    private float countDelayTime;
    /// <summary>
    /// Delay from ShowEndTouchAction that countDelayTime must exceed before isDelayEnd is set.
    /// </summary>
    private float limitTime;

    //使用道具时的灰色遮罩
    GameObject grayObject;

    //大炮的旋转值
    public Transform cannonTransform;
    //大炮旋转的极限值：现在是左右各60度
    public float MaxCannonAngle = 60;

    //触摸的
    private bool notPause = true;

    //默认值
    private Vector3 defaultVec = Vector3.zero;


	// Use this for initialization
	void Start () {
        // The dead-line marker is looked up once by its full hierarchy path; only its y is used,
        // to reject shots released at or below it.
        deadLineVec = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/old_DieLinePositon").transform.position;
        // The cannon animations come from a CannonScript in the children of cannonTransform.
        cannonScript = cannonTransform.gameObject.GetComponentInChildren<CannonScript>();
    }

    //得到鼠标点击的世界坐标系下的位置
    private Vector3 GetTouchInputWorldPosition() {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    //点击屏幕播放动画
    private void OnMouseDown() {
        // Press and drag are ignored until StrikeManager has finished initializing and while it
        // reports a strike in progress.
        if (!StrikeManager.Instance.isInitFinish || StrikeManager.Instance.GetStrikeState()) {
            return;
        }
        if (isShowEnd && isDelayEnd) {
            //播放大炮自定义动画
            cannonScript.PlayPrepareAnimation();
        }
    }

    //拖拽屏幕时播放动画
    private void OnMouseDrag() {
        if (!StrikeManager.Instance.isInitFinish || StrikeManager.Instance.GetStrikeState()) {
            return;
        }
        // A drag rotates the cannon whenever input is open and not paused, but it draws the aim
        // line only when no touch prop is active and the panel allows shooting or a tutorial
        // slide.
        if (isShowEnd && isDelayEnd && notPause) {
            //如果没有道具 RotateCannonObject
            RotateCannonObject();
            if (!UserInstanse.GetInstance().IsUseTouchProp()) {
                if (SlidePlayPanel.Instance.IsCanShootBubbleState() || SlidePlayPanel.Instance.IsCurrentTuitonSlideType()) {
                    drawLineScript.DrawLinePoints(GetTouchInputWorldPosition());
                }
            }
        }
    }

    //暂停与继续游戏
    public void Pause() {
        //如果在滑动游戏中进入了暂停按钮面板，则让玩家无法滑动游戏
        notPause = false;

    }

    public void Continue() {
        notPause = true;
    }


    //鼠标放开向前射击气泡
    private void OnMouseUp() {
        // Before the delay has passed, a release only tries to start it; once input is open, a
        // release either shoots or applies the active touch prop.
        if (isShowEnd && isDelayEnd) {
            if (!UserInstanse.GetInstance().IsUseTouchProp()) {
                //足够资料后向前方发射物体
                cannonScript.PlayShootAnimation();
                //隐藏虚线 遮罩 道具图片
                drawLineScript.HiddenAllLinePoints();
                // The shoot animation plays and the line is hidden even while paused; the actual
                // shot also needs notPause, a touch above the dead line and a shooting state.
                if (notPause) {
                    //拖走动物事件
                    if (GetTouchInputWorldPosition().y > deadLineVec.y) {
                        if (SlidePlayPanel.Instance.IsCanShootBubbleState() || SlidePlayPanel.Instance.IsCurrentTuitonSlideType()) {
                            StrikeManager.Instance.ShootPubble(GetTouchInputWorldPosition());
                        }

                    }
                }
            }
            else {
                //有道具执行道具的 方法
                if (UserInstanse.GetInstance().IsUsedKindProp(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE)) {
                    // Only the first active prop in the order hammer, brush, lock line is applied.
                    TouchPropAction(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE);
                }
                else if (UserInstanse.GetInstance().IsUsedKindProp(SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE)) {
                    //刷子道具
                    TouchPropAction(SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE);
                }
                else if (UserInstanse.GetInstance().IsUsedKindProp(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE)) {
                    //指示道具
                    TouchPropAction(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE);
                }
            }
        }
        else {
            //进行延迟
            if (!isShowEnd) {
                ExeFunctionShowEnd();

            }
        }
    }

    //进行开始延迟-执行设定好道具和球球的方法
    private void ExeFunctionShowEnd() {
        // A returned value of 0 or less leaves isShowEnd false, so the next release calls this
        // again.
        limitTime = SlidePlayPanel.Instance.ShowEndTouchAction();
        if (limitTime > 0) {
            //防止卡膜
            transform.localScale = new Vector3(7.68f, 9f, 0.2f);
            isShowEnd = true;
        }
    }

    private void FixedUpdate() {
        if (isShowEnd && !isDelayEnd) {
            // Adds each fixed step until the total exceeds limitTime; e.g. with limitTime 0.5 and
            // 0.02-second steps, isDelayEnd turns true after about 25 steps.
            countDelayTime += Time.fixedDeltaTime;
            if (countDelayTime > limitTime) {
                isDelayEnd = true;
            }
        }
    }

    //拿起玩家然后拖动到某个bubble上使得bubble解锁
    private void TouchPropAction(SHOP_PROP_TYPE propType) {
        Vector3 worldVec = GetTouchInputWorldPosition();
        // A touch that fails CheckIsLowerOrEqualRiband gives the prop back at once.
        if (!BubbleGenerate.Instance.CheckIsLowerOrEqualRiband(worldVec)) {
            RestoreKindTouchProp();
            return;
        }

        Vector3 rayVec3 = new Vector3(0, 0, 1);
        float rayDis = 20f;

        // Casts 20 units along +z from the touch point and checks every hit collider in turn.
        RaycastHit[] results = Physics.RaycastAll(worldVec, rayVec3, rayDis);

        for (int i = 0; i < results.Length; i++) {
            RaycastHit hit = results[i];
            GameObject hitObject = hit.collider.gameObject;
            // The hammer skips hits with other tags and keeps looking; the brush and lock line
            // stop at the first Play Object they cannot affect, which gives the prop back.
            if (propType == SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE) {
                //锤子道具
                if (hitObject.tag == "TutoriPerfabTag") {
                    //教学动物的破坏
                    StartCoroutine(PlayHammerTutorFunction(hitObject));
                    // The prop is consumed at once while its effect coroutine finishes over the
                    // following frames.
                    UseFinishProp(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE);
                    return;
                }
                else if (hitObject.tag == "Play Object") {
                    //必须是气泡对象才行
                    StartCoroutine(PlayHammerNormalBubbleFunction(hitObject));

                    UseFinishProp(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE);
                    return;
                }
            }
            else if (propType == SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE) {
                if (hitObject.tag == "Play Object") {
                    if (!PlayBrushPropEffect(hitObject)) {
                        break;
                    }
                    UseFinishProp(SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE);
                    return;
                }
            }
            else if (propType == SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE) {
                if (hitObject.tag == "Play Object") {
                    if (!PlayLockLineEffect(hitObject)) {
                        break;
                    }
                    UseFinishProp(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE);
                    return;
                }
            }
        }

        RestoreKindTouchProp();
    }

    //得到释放道具的具体射线球球后后的处理
    private IEnumerator PlayHammerTutorFunction(GameObject hitObject) {
        PlayHammerEffect(hitObject);
        yield return new WaitForSeconds(0.2f);

        //教学动物的方法
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.KILL_TYPE);
        // The tutorial animal's script is found in the hit object's parents; after the 0.2-second
        // hammer effect it is killed and then told to keep moving.
        TutorAnimScript tutorScript = hitObject.GetComponentInParent<TutorAnimScript>();
        tutorScript.KillTutor();
        tutorScript.ContinueMoveTutor();
    }


    //得到正常的球球时 的使用道具方法
    private IEnumerator PlayHammerNormalBubbleFunction(GameObject hitObject) {
        PlayHammerEffect(hitObject);

        // The gray overlay stays for 0.5 seconds while the hammer effect plays, and only then is
        // the bubble hit.
        ShowGrayGround();

        yield return new WaitForSeconds(0.5f);
        HiddeGrayGround();

        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.KILL_TYPE);
        PlayHammerEffectBubble(hitObject);
    }

    private void PlayHammerEffect(GameObject bubbleObject) {
        //播放一个快速的道具动画
        GameObject hammerPerfab = Resources.Load("Animal_Effects/chuiziEffect/ChuiziEffectPerfab") as GameObject;
        //对象克隆 eggperfab 无法改变属性
        GameObject cloneObject = Object.Instantiate(hammerPerfab) as GameObject;
        //添加父子节点关系 相对于父节点的
        cloneObject.transform.parent = bubbleObject.transform.parent;
        // Setting the position after parenting puts the effect at the bubble's world x and y, with
        // z fixed at -5.
        cloneObject.transform.position = new Vector3(bubbleObject.transform.position.x, bubbleObject.transform.position.y, -5);
    }


    //使用锤子道具碰到气泡达到的效果
    private bool PlayHammerEffectBubble(GameObject bubbleObject) {
        BubbleBaseScript bubbleScript = bubbleObject.GetComponent<BubbleBaseScript>();

        // Thunder and drop-fire bubbles run their drop effect instead of bursting.
        if (bubbleScript.baseBubbleType == PubbleColorType.PUBBLE_THUNDER_TYPE || bubbleScript.baseBubbleType == PubbleColorType.PUBBLE_DROP_FIRE_TYPE) {
            //锤子碰到口红球球和颜料球
            bubbleObject.GetComponent<BubbleDropScript>().ExefunctionDropProp();
            return true;
        }
        else {
            //其余的颜色销毁
            bubbleScript.isMarkBurst = true;
            // The bubble is marked and removed from BubbleGenerate before it bursts, then the
            // board is checked for bubbles that must drop.
            BubbleGenerate.Instance.RemoveScript(bubbleScript);
            bubbleScript.BurstBubble();
            BubbleGenerate.Instance.CheckAllNeedDropBubble();
            return true;

        }
    }


    //刷子道具的使用方法 只能刷颜色球
    private bool PlayBrushPropEffect(GameObject bubbleObject) {
        BubbleBaseScript bubbleScript = bubbleObject.GetComponent<BubbleBaseScript>();

        // Help bubbles and the rotate wheel cannot be brushed; any other hit bubble starts the row
        // recolor, with its own type as the target.
        if (bubbleScript.baseBubbleType == PubbleColorType.PUBBLE_HELP_1_TYPE || bubbleScript.baseBubbleType == PubbleColorType.PUBBLE_HELP_2_TYPE || bubbleScript.baseBubbleType == PubbleColorType.PUBBLE_HELP_3_TYPE || bubbleScript.baseBubbleType == PubbleColorType.PUBBLE_ROTATE_WHEEL_TYPE) {
            return false;
        }
        else {
            StartCoroutine(ChangeLineBubble(bubbleObject, bubbleScript.baseBubbleType));
            return true;
        }
    }

    //发射一条正常的效果光波
    private IEnumerator ChangeLineBubble(GameObject bubbleObject, PubbleColorType targetColor) {
        Vector3 oririnPos = bubbleObject.transform.position;

        // propIndex 1 shows the brush icon at the bubble's position scaled by 100.
        ShowGrayGround(1, oririnPos);
        yield return new WaitForSeconds(0.2f);
        HiddeGrayGround();
        GameObject guangObject = Resources.Load("Animal_Effects/shuaziEffect/wenjian/BrushEffectPerfab") as GameObject;
        //对象克隆 eggperfab 无法改变属性
        GameObject cloneObject = Object.Instantiate(guangObject) as GameObject;
        //添加父子节点关系 相对于父节点的
        cloneObject.transform.parent = bubbleObject.transform.parent;
        cloneObject.transform.position = new Vector3(oririnPos.x, oririnPos.y, -2);

        //发射左右发射射线2个方向
        Vector3 leftDirection = new Vector3(-1, 0, 0);
        Vector3 rightDirection = new Vector3(1, 0, 0);

        //射线长度
        float rayDis = 10f;
        //得到序列变化物体种类
        RaycastHit[] leftOldResults = Physics.RaycastAll(oririnPos, leftDirection, rayDis, 1 << LayerMask.NameToLayer("PlayObject"));

        // Both rays start at the brushed bubble, run 10 units and only hit the PlayObject layer.
        RaycastHit[] RightResults = Physics.RaycastAll(oririnPos, rightDirection, rayDis, 1 << LayerMask.NameToLayer("PlayObject"));

        //前面要后面
        RaycastHit[] leftNewRes = null;
        // The left hits are copied in reverse order before the sweep.
        if (leftOldResults.Length > 0) {
            leftNewRes = new RaycastHit[leftOldResults.Length];

            for (int i = 0; i < leftOldResults.Length; i++) {
                leftNewRes[i] = leftOldResults[leftOldResults.Length - i - 1];
            }
        }
        else {
            leftNewRes = new RaycastHit[0];
        }




        // Both sides advance one index per 0.1 seconds; e.g. 3 left hits and 1 right hit give 3
        // steps, with the right side changed only in the first, so the sweep takes 0.3 seconds.
        int maxLenght = Mathf.Max(leftNewRes.Length, RightResults.Length);


        for (int i = 0; i < maxLenght; i++) {
            if (leftNewRes.Length > i) {
                GameObject hitGameObj = leftNewRes[i].collider.gameObject;
                BubbleBaseScript baseScript = hitGameObj.GetComponent<BubbleBaseScript>();
                // Hits without a BubbleBaseScript, help bubbles and the rotate wheel keep their
                // type; the rest change to the target type.
                if (null != baseScript && (baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_1_TYPE &&
                                               baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_2_TYPE &&
                                               baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_3_TYPE &&
                                               baseScript.baseBubbleType != PubbleColorType.PUBBLE_ROTATE_WHEEL_TYPE)) {

                    baseScript.ChangeBubbleToMarkBubble(targetColor, true);
                }
            }
            if (RightResults.Length > i) {
                GameObject hitGameObj = RightResults[i].collider.gameObject;
                BubbleBaseScript baseScript = hitGameObj.GetComponent<BubbleBaseScript>();
                if (null != baseScript && (baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_1_TYPE &&
                                               baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_2_TYPE &&
                                               baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_3_TYPE &&
                                               baseScript.baseBubbleType != PubbleColorType.PUBBLE_ROTATE_WHEEL_TYPE)) {

                    baseScript.ChangeBubbleToMarkBubble(targetColor, true);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }


    //钥匙道具的使用方法
    private bool PlayLockLineEffect(GameObject bubbleObject) {
        BubbleBaseScript bubbleScript = bubbleObject.GetComponent<BubbleBaseScript>();
        // Accepts only types whose enum values lie above PUBBLE_NULL_TYPE up to and including
        // PUBBLE_RED_TYPE; any other type makes TouchPropAction give the prop back.
        if (bubbleScript.baseBubbleType > PubbleColorType.PUBBLE_NULL_TYPE && bubbleScript.baseBubbleType <= PubbleColorType.PUBBLE_RED_TYPE) {
            StartCoroutine(ShowLockLineOderEffect(bubbleScript));
            return true;
        }
        else {
            return false;
        }
    }

    //显示金钥匙效果
    private IEnumerator ShowLockLineOderEffect(BubbleBaseScript baseScript) {
        ShowGrayGround(2, baseScript.transform.position);
        yield return new WaitForSeconds(0.2f);
        HiddeGrayGround();

        //将bubblegenerate里面的对象转换到最后去。则就会被摧毁
        BubbleGenerate.Instance.allBubbleScriptsArr.Remove(baseScript);
        BubbleGenerate.Instance.allBubbleScriptsArr.Add(baseScript);

        //设置具体的辅助消除
        BubbleGenerate.Instance.GetScreenColorBubbleArr(baseScript.baseBubbleType, true);

        //执行消除
        BubbleGenerate.Instance.CheckAllBubbleFallOrBurst();
    }



    //使用道具成功后的方法
    private void UseFinishProp(SHOP_PROP_TYPE shopType) {
        // Counts the daily use-prop task and updates the prop label before UserInstanse finishes
        // the touch prop.
        TaskDayInstance.Instance.CountTaskNum(TASK_TYPE.TASK_USE_PROP_GOODS_TYPE);
        //设置 页面显示- 必须先消除提示页面
        PlayUIScript.Instance.ChangePropLabelNum(shopType, true);
        UserInstanse.GetInstance().UseFinishTouchProp(shopType);
    }


    //恢复道具
    private void RestoreKindTouchProp() {
        Vector3 worldVec = GetTouchInputWorldPosition();

        // Touch position with x and y scaled by 100 and z at 0, for the restore tip.
        Vector3 uiPos = new Vector3(worldVec.x * 100, worldVec.y * 100);

        // Each of the three props is checked on its own; any that is marked active gets its
        // reserved count returned and a restore tip shown.
        if (UserInstanse.GetInstance().IsUsedKindProp(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE)) {
            UserInstanse.GetInstance().UseOrCancleBeforePropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE, false);
            PlayUIScript.Instance.TipPropRestore(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE, uiPos);
        }

        if (UserInstanse.GetInstance().IsUsedKindProp(SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE)) {
            UserInstanse.GetInstance().UseOrCancleBeforePropNum(SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE, false);
            PlayUIScript.Instance.TipPropRestore(SHOP_PROP_TYPE.SHOP_PROP_BRUSH_TYPE, uiPos);
        }
        if (UserInstanse.GetInstance().IsUsedKindProp(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE)) {
            UserInstanse.GetInstance().UseOrCancleBeforePropNum(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE, false);
            PlayUIScript.Instance.TipPropRestore(SHOP_PROP_TYPE.SHOP_PROP_LOCKLINE_TYPE, uiPos);
        }


    }

    //显示灰色的背景area
    //propIndex: 默认0为锤子道具，1：刷子道具，2：金钥匙；
    private void ShowGrayGround(int propIndex = 0, Vector3 bubblePos = default(Vector3)) {
        // The overlay is created from its prefab once and reused; later calls only reactivate it.
        if (null == grayObject) {
            GameObject grayPerfab = Resources.Load("Animal_Effects/liansuoEffect/PlayGrayPerfab") as GameObject;
            grayObject = Instantiate(grayPerfab) as GameObject;
        }
        //避免实例化  gameObject.active 报错
        grayObject.SetActive(true);
        //显示道具ui
        Vector3 uiPos = new Vector3(bubblePos.x * 100, bubblePos.y * 100, 0);
        // With the default bubblePos, which the hammer uses, the icon is placed at UI position (0,
        // 0).
        PlayUIScript.Instance.ShowPropIconUI(uiPos, propIndex);
    }


    //隐藏灰色背景
    private void HiddeGrayGround() {
        // Does nothing if the overlay was never created.
        if (null != grayObject) {
            grayObject.SetActive(false);
            //隐藏道具ui
            PlayUIScript.Instance.HiddenPropIconUI();
        }
    }

    //大炮旋转的角度
    private void RotateCannonObject() {
        Vector3 worldVec = GetTouchInputWorldPosition();
        Vector3 currentWorldVec = cannonTransform.position;

        // Direction from the cannon to the touch point, with z dropped so that only the xy plane
        // counts.
        Vector3 endVec = (worldVec - currentWorldVec).normalized;
        endVec = new Vector3(endVec.x, endVec.y, 0);
        // Vector3.Angle is unsigned, so the sign comes from x and a touch to the right turns
        // negative. E.g. direction (0.71, 0.71) gives 45 and then -45, while a shallow (0.98, 0.2)
        // gives about 78, which is clamped to -60. Touches at or below the cannon's height (angle
        // 90 or more) leave the rotation unchanged.
        float angle = Vector3.Angle(Vector3.up, endVec);
        if (angle < 90) {
            if (endVec.x > 0) {
                angle = -angle;
            }
            if (angle < -MaxCannonAngle) {
                angle = -MaxCannonAngle;
            }
            else if (angle > MaxCannonAngle) {
                angle = MaxCannonAngle;
            }

            cannonTransform.eulerAngles = new Vector3(0, 0, angle);
        }
    }

    //大炮时钟旋转方法
    void RatateFunction() {


    }

}
