/*
 * Moves this object, the bubble panel, up and down once per frame as a state machine whose state
 * is the SlideType held in type_CurrentSlideType. Awake reads zone and die-line heights from scene
 * marker objects and creates the player role. The intro runs from SlidePanelShowAllPubble through
 * the UI callbacks into MovePreBubble. ShowEndTouchAction then starts DelyExeFunction, which,
 * unless a tutorial takes over, calls StarBarrExeNormalThing to pick a start state and launch the
 * ManageSlideAction loop. Each frame that loop moves the panel for the current state, then
 * re-picks the state from the bottom bubble height and checks for failure and victory. Props,
 * effects and tutorials switch to temporary states and keep the interrupted one in
 * type_LastSlideType so it can be restored later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton component. Other managers reach it through Instance to push temporary states such as
/// crush, snow or stop, and to ask whether shooting or the timer is currently allowed.
/// </summary>
public class SlidePlayPanel : MonoBehaviour {
    // Event method
    public delegate void VoidMethodDelegate();
    /// <summary>
    /// Assigned in Awake, so the most recently woken panel wins. DestroyInstance does not clear it.
    /// </summary>
    private static SlidePlayPanel m_Instance = null;
    
    public static SlidePlayPanel Instance{
        get{
            return m_Instance;
        }
    }

    /// <summary>
    /// World-space heights read from marker objects in Awake. Only their y components are compared,
    /// against the lowest bubble's y, to choose a speed zone or to detect failure.
    /// </summary>
    private Vector3 old_ShowStopPosition = new Vector3();
    private Vector3 old_FastestPosition = new Vector3();          //最快速移动位置
    private Vector3 old_ConstantPosition = new Vector3();         //常速度移动位置
    private Vector3 old_SlowldPositon = new Vector3();            //缓慢位置
    private Vector3 old_DieLinePositon = new Vector3();           //填写游戏失败
    private Vector3 new_HeightPositon= new Vector3();
    private Vector3 new_LowPositon= new Vector3();

    /// <summary>
    /// All speeds are in world units per second, because every use multiplies them by
    /// Time.deltaTime. At 0.1 and 60 fps the constant state moves about 0.0017 units per frame.
    /// </summary>
    private float old_FastestSpeed = 1f;
    private float old_QuickSpeed = 1f;
    private float old_ConstantSpeed = 0.1f;
    private float old_SlowlySpeed = 0.05f;
    private float new_QuickUpSpeed = 1f;
    private float new_QuickDownSpeed = 1f;
    /// <summary>
    /// ExeCrushFunction sets the crush rise distance to 4.38. At 3 units per second the rise takes
    /// about 1.46 seconds.
    /// </summary>
    private float prop_CrushBackSpeed = 3f;
    private float prop_CrushBackDis = 0f;
    private float prop_CrushCountDis = 0f;
    /// <summary>
    /// ExeFunctionGoOnEffect resets the effect distance to 0.365. At 0.4 units per second the rise
    /// lasts about 0.91 seconds.
    /// </summary>
    private float effect_DisappearSpeed = 0.4f;
    private float effect_DisappearDis = 0.4f;
    private float effect_CountDisappearDis = 0f;
    /// <summary>
    /// Public, so it can be tuned in the Inspector. It drives the top-panel rise that
    /// SlideTopPanelUpType starts.
    /// </summary>
    public float limit_PanelUpSpeed = 3f;
    private float limit_PanelUpDis = 0f;
    private float limit_CountUpDis = 0f;
    /// <summary>
    /// The per-frame step is recomputed from the speed every frame in SlidePanelMoveType, so the
    /// value set when the state is entered only lasts until the first moving frame.
    /// </summary>
    private float limit_PerMoveDis = 0f;
    private float boss2_DownSpeed = 1f;
    private float boss2_DownDis = 0f;
    private float boss2_countDownDis = 0f;
    private float boss2_PerMowDis = 0f;

    private Transform myTransform;
    /// <summary>
    /// Holds the state to return to after a temporary state. StopSlide, snow, effect, top-panel,
    /// boss and tutorial entry all write it. Crush does not, and picks a fixed state when it ends.
    /// </summary>
    private SlideType type_LastSlideType = SlideType.SLIDE_NONE_TYPE;
    private SlideType type_CurrentSlideType = SlideType.SLIDE_NONE_TYPE;
    [HideInInspector]
    public PlayerRole myPlayerRole;

    /// <summary>
    /// Set once, when the intro drop passes its stop height. It gates ShowEndTouchAction together
    /// with isTargetShowMiddle, and no code here resets it.
    /// </summary>
    private bool isMoveShowEnd = false;
    public bool isTargetShowMiddle =false;
    /// <summary>
    /// Both delegates are optional. Each is checked for null before it is invoked.
    /// </summary>
    public VoidMethodDelegate ShowTargetUIDelegate = null;  //表示，气泡掉落结束后掉落UI吗
    public VoidMethodDelegate crushFinishDelegate = null;   //表示粉碎道具时候，完成时会发送此事件

    /// <summary>
    /// Copied from PlayModelLogic when ManageSlideAction starts. The fail, win and bonus logic all
    /// switch on this copy, not on a live value.
    /// </summary>
    private PlayModelStyle playModelType = PlayModelStyle.PLAY_NORMAL_STYLE;
    /// <summary>
    /// Limit-mode descent speeds. The middle speed is multiplied by LimitManager's speed scale once
    /// in PrepareLimitInfo and again at every infinite-mode level advance, so the factors compound.
    /// </summary>
    private float limit_QuickDownSpeed = 2f;
    private float limit_ConstDownSpeed = 0.2f;
    private float limit_SlowlyDownSpeed = 0.05f;
    /// <summary>
    /// Limit-mode gold target and progress. Infinite limit mode counts as won once currentGold
    /// reaches limitGold.
    /// </summary>
    private int limitGold = 0;
    private int currentGold = 0;
	
    /// <summary>
    /// Runs before Start. The marker positions must therefore be cached here, because
    /// PrepareLimitInfo in Start shifts old_FastestPosition. Each path must exist in the scene,
    /// otherwise the .transform access throws.
    /// </summary>
    void Awake()
    {
        // Set first so that anything reached during the rest of Awake can already see the
        // singleton.
        m_Instance = this;
        //初始化 Slide panel position
        old_ShowStopPosition = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/old_ShowStopPosition").transform.position;
        old_FastestPosition = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/old_FastestPosition").transform.position;
        old_ConstantPosition = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/old_ConstantPosition").transform.position;
        old_SlowldPositon = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/old_SlowldPositon").transform.position;
       
        old_DieLinePositon = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/old_DieLinePositon").transform.position;
        old_DieLinePositon = new Vector3(old_DieLinePositon.x,old_DieLinePositon.y-0.4f,old_DieLinePositon.z);

        new_HeightPositon = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/new_HeightPositon").transform.position;
        new_LowPositon = GameObject.Find("PlayLayer/LogicParent/OtherContainer/PositionParent/new_LowPositon").transform.position;

        myTransform = this.transform;

        //初始化创建部分对象
        GameObject playRole = RoleManager.Instance.CreateCorrectRole();
        // The role is activated and parented under the emitter before localPosition is set, so
        // RoleManager's offset is applied relative to the emitter.
        playRole.SetActive(true);
        myPlayerRole = playRole.GetComponent<PlayerRole>();
        GameObject emitterPanl = GameObject.Find("PlayLayer/LogicParent/OtherContainer/EmitterParent");
        playRole.transform.parent = emitterPanl.transform;
        playRole.transform.localPosition = RoleManager.Instance.GetRoleOffset();
    }
	// Use this for initialization
	void Start () {
        // Limit-mode tuning happens in Start, after Awake has cached the markers that
        // PrepareLimitInfo adjusts.
        if (LimitManager.Instance.IsLimitModel)
            PrepareLimitInfo();
	}

    /// <summary>
    /// Entry point of the intro sequence, also used by RestartSlide when no state has ever been
    /// set. It waits one frame before starting the pre-game UI effect.
    /// </summary>
    public IEnumerator SlidePanelShowAllPubble()
    {
        yield return null;
        PlayPreUIEffect();
    }

    /// <summary>
    /// The callbacks are registered before ShowPreUIEffect starts, so the UI coroutine can call
    /// back when the target reaches the middle and when the UI ends.
    /// </summary>
    private void PlayPreUIEffect(){
        PlayUIScript.Instance.ShowUIEndDelegate = ShowUIEndHanldeMoveBubble;
        PlayUIScript.Instance.ShowTargetMidDelegate = ShowTargetMiddle;
        StartCoroutine(PlayUIScript.Instance.ShowPreUIEffect());
    }

    private void ShowUIEndHanldeMoveBubble(){
        StartCoroutine(MovePreBubble());
    }

    private void ShowTargetMiddle()
    {
        isTargetShowMiddle =true;
    }

    /// <summary>
    /// Drops the panel at originDownSpeed until its y falls below the stop height for the current
    /// model. On the frame that crosses it, the shooter bubble is created and the loop ends. The
    /// panel can overshoot by up to one frame's step.
    /// </summary>
    private IEnumerator MovePreBubble()
    {
        float limitStopY = CollideParam.Instance.newModelStopY;
        if(PlayModelLogic.Instance.CurrentModelIsOld()){
            limitStopY = CollideParam.Instance.oldModelStopY;
        }
        float showSpeed = CollideParam.Instance.originDownSpeed;

        while (!isMoveShowEnd)
        {
            Vector3 myPos= myTransform.position;
            Vector3 newPos = new Vector3(myPos.x,myPos.y - showSpeed*Time.deltaTime,myPos.z);
            myTransform.position = newPos;
            if(newPos.y < limitStopY){
                isMoveShowEnd = true;
                StrikeManager.Instance.CreateShootBubbleAfterGenerate();
            }
            yield return null;
        }//end while

        if(ShowTargetUIDelegate != null){
            ShowTargetUIDelegate();
        }
        yield return null;
    }

    /// <summary>
    /// 返回此函数后多少时间可以处理点击事件
    /// 这里一般是气泡掉落结束瞬间后可以执行的事件
    /// </summary>
    /// <returns>The end touch action.</returns>
    public float ShowEndTouchAction(){
        // Returns how long the caller should wait before handling touches. The wait starts from
        // the configured delay, plus 1.5 for a boss level and 0.6 when the end-of-show tutorial
        // will play; for example a delay of 1 gives 3.1 with both. It returns 0 and starts nothing
        // until both the drop and the target display have finished.
        float delayTime = CollideParam.Instance.delayTime;
        if(isMoveShowEnd && isTargetShowMiddle) {
            PlayUIScript.Instance.DestroyTarget();
            if(PlayModelLogic.Instance.IsBossType()){
                delayTime += 1.5f;
            }
            if(TuitionManager.Instance.CheckPlayShowEndTuition()){
                delayTime +=0.6f;
            }
            StartCoroutine(DelyExeFunction());
        } else{
            delayTime = 0f;
        }
        return delayTime;
    }

    /// <summary>
    /// Dely the exe function.
    /// </summary>
    /// <returns>The exe function.</returns>
    private IEnumerator DelyExeFunction()
    {
        // The waits mirror the extra time added in ShowEndTouchAction. A boss level slides the
        // boss out first; then either the tutorial UI takes over or normal play begins.
        yield return new WaitForSeconds(CollideParam.Instance.delayTime);
        if(PlayModelLogic.Instance.IsBossType()){ 	
            BossController.Instance.SlideOutBoss();
            yield return new WaitForSeconds(1.5f);
        }
        if(TuitionManager.Instance.CheckPlayShowEndTuition()){
            yield return new WaitForSeconds(0.5f);
            TuitionManager.Instance.ShowBeginTuitionUI();
        }else{
            StarBarrExeNormalThing();
        }
    }

    /// <summary>
    /// 开始进行气泡掉落后的一些常规逻辑操作
    /// </summary>
    public void StarBarrExeNormalThing()
    {
        //开启呼吸效果，开启碰撞，执行管理气泡滑落动作方法，计时模式下，那么倒计时的管理方法
        StartCoroutine(BubbleGenerate.Instance.CheckBreathe());
        // New model starts in the mid-stop state and old model in constant descent. The limit
        // check comes last, so limit mode overrides both.
        SlideType startSlideType = SlideType.SLIDE_NEW_MID_STOP_TYPE;
        if(PlayModelLogic.Instance.CurrentModelIsOld()){
            startSlideType = SlideType.SLIDE_OLD_CONSTANT_TYPE;
        }
        if(LimitManager.Instance.IsLimitModel){
            startSlideType = SlideType.SLIDE_LIMIT_MIDDLE_DOWN_TYPE;
        }
        type_CurrentSlideType = startSlideType;
        // Collisions are opened before the slide loop starts, so shots can land from the first
        // frame of motion.
        StrikeManager.Instance.OpenCollide();
        StartCoroutine(ManageSlideAction());
        if(PlayModelLogic.Instance.IsTimeType()){
            // Timed modes get their countdown by calling PlayModelInterface on the components of
            // this GameObject through SendMessage.
            this.gameObject.SendMessage("PlayModelInterface");
        }
    }

    /// <summary>
    /// Manages the slide action.
    /// </summary>
    /// <returns>The slide action.</returns>
    public IEnumerator ManageSlideAction()
    {
        // The loop never clears isContinue. It runs every frame until the coroutine is stopped or
        // the object is destroyed or deactivated.
        playModelType = PlayModelLogic.Instance.playModeType;
        bool isContinue = true;
        while (isContinue)
        {
            // bottomBubbleY stays 0 when no ManageBottomBubble exists. The same sampled value
            // feeds both the movement step and the checks for this frame.
            ManageBottomBubble bottomManage = ManageBottomBubble.Instance;
            float bottomBubbleY = 0f;
            if (bottomManage != null)
            {
                bottomBubbleY = bottomManage.getMinBubblePosition(true);
            }
            // States with empty or missing cases (show-all, snow, stop, tutorial, none) leave the
            // panel where it is. The per-frame checks still run except when stopped.
            switch (type_CurrentSlideType)
            {
                case SlideType.SLIDE_SHOW_ALL_TYPE:
                	
                break;
                case SlideType.SLIDE_OLD_FASTEST_TYPE:
                    SlideFastestType();
                break;
                case SlideType.SLIDE_OLD_QUICK_TYPE:
                    SlideQuickType();
                break;
                case SlideType.SLIDE_OLD_CONSTANT_TYPE:
                    SlideConstantType();
                break;
                case SlideType.SLIDE_OLD_SLOWLY_TYPE:
                    SlideSlowlySpeedType();
                break;
                case SlideType.SLIDE_NEW_MID_STOP_TYPE:
                    SlideNewStopType(bottomBubbleY);
                break;
                case SlideType.SLIDE_NEW_QUICK_UP_TYPE:
                    SlideNewQuickUpType(bottomBubbleY);
                break;
                case SlideType.SLIDE_NEW_QUICK_DOWN_TYPE:
                    SlideNewQuickDownType(bottomBubbleY);
                break;
                case SlideType.SLIDE_PROP_CRUSH_TYPE:
                    SlidePropCrushType();
                break;
                case SlideType.SLIDE_PROP_SNOW_TYPE:
                    //道具下雪，不管
                break;
                case SlideType.SLIDE_EFFECT_DISAPPEAR_TYPE:
                    SlideEffectDisappearType();
                break;
                case SlideType.SLIDE_LIMIT_TOPPANEL_UP_TYPE:
                    SlidePanelMoveType();
                break;
                case SlideType.SLIDE_BOSS2_DOWN_SLIDE_TYPE:
                    SlideBoss2DwonSlideType();
                break;
                case SlideType.SLIDE_STOP_SLIDE_TYPE:
                    SlideStopSlideType();
                break;
                case SlideType.SLIDE_LIMIT_QUICK_DOWN_TYPE:
                    LimitQuickDwonMove(bottomBubbleY);
                break;
                case SlideType.SLIDE_LIMIT_MIDDLE_DOWN_TYPE:
                    LimitMiddleDownMove();
                break;
                case SlideType.SLIDE_LIMIT_SLOWLY_DOWN_TYPE:
                    LimitSlowlyDownMove();
                break;
            }
            // Runs after the move, so the state chosen here takes effect on the next frame.
            ManageAnyTimeToCheck(bottomBubbleY);
            yield return null;
        }//end true
        yield return null;
    } //end method

    /// <summary>
    /// The four old-model states differ only in their speed: fastest and quick use 1, constant 0.1
    /// and slowly 0.05 units per second, always downward.
    /// </summary>
    private void SlideFastestType()
    {
        Vector3 myPosition = myTransform.position;
        Vector3 newPosition = new Vector3(myPosition.x, myPosition.y - old_FastestSpeed * Time.deltaTime, myPosition.z);
        myTransform.position = newPosition;
    }

    private void SlideQuickType()
    {
        Vector3 myPosition = myTransform.position;
        Vector3 newPosition = new Vector3(myPosition.x, myPosition.y - old_QuickSpeed * Time.deltaTime, myPosition.z);
        myTransform.position = newPosition;
    }

    private void SlideConstantType()
    {
        Vector3 myPosition = myTransform.position;
        Vector3 newPosition = new Vector3(myPosition.x, myPosition.y - old_ConstantSpeed * Time.deltaTime, myPosition.z);
        myTransform.position = newPosition;
    }

    private void SlideSlowlySpeedType()
    {
        Vector3 myPosition = myTransform.position;
        Vector3 newPosition = new Vector3(myPosition.x, myPosition.y - old_SlowlySpeed * Time.deltaTime, myPosition.z);
        myTransform.position = newPosition;
    }

    /// <summary>
    /// Does not move the panel itself. It switches to a move state only when the bottom is more
    /// than 0.2 outside the low/high band. With a low line of -2, a bottom of -2.1 stays put while
    /// -2.3 starts a quick rise.
    /// </summary>
    private void SlideNewStopType(float bottomY)
    {
        //新模式要求到达底部时不去上升，直到气泡下落（碰撞事件会去改变状态）
        if (bottomY < new_LowPositon.y)
        {
            float countDistance = Mathf.Abs(bottomY - new_LowPositon.y);
            if (countDistance > 0.2f)
            {
                type_CurrentSlideType = SlideType.SLIDE_NEW_QUICK_UP_TYPE;
            }
        }
        else if (bottomY > new_HeightPositon.y)
        {
            float countDistance = Mathf.Abs(bottomY - new_HeightPositon.y);
            if (countDistance > 0.2f)
            {
                type_CurrentSlideType = SlideType.SLIDE_NEW_QUICK_DOWN_TYPE;
            }
        }
    }

    /// <summary>
    /// Uses the bottom height sampled before this frame's move. It returns to mid-stop once the
    /// bottom is above the low line, so the lag is at most one step.
    /// </summary>
    private void SlideNewQuickUpType(float bottmY)
    {
        Vector3 myPosition = myTransform.position;
        Vector3 newPosition = new Vector3(myPosition.x, myPosition.y + new_QuickUpSpeed * Time.deltaTime, myPosition.z);
        myTransform.position = newPosition;
        if (bottmY > new_LowPositon.y)
        {
            type_CurrentSlideType = SlideType.SLIDE_NEW_MID_STOP_TYPE;
        }
    }

    /// <summary>
    /// Descends until the bottom drops below the low line, not the high one. Mid-stop then only
    /// rises again if it is more than 0.2 below, so the panel settles within 0.2 under the low
    /// line.
    /// </summary>
    private void SlideNewQuickDownType(float bottomY)
    {
        Vector3 myPosition = myTransform.position;
        Vector3 newPosition = new Vector3(myPosition.x, myPosition.y - new_QuickDownSpeed * Time.deltaTime, myPosition.z);
        myTransform.position = newPosition;
        if (bottomY < new_LowPositon.y)            
        {
            type_CurrentSlideType = SlideType.SLIDE_NEW_MID_STOP_TYPE;
        }
    }

    /// <summary>
    /// Raises the panel by the crush distance. The state that follows is chosen by model, old to
    /// constant and new to quick down, not taken from type_LastSlideType, and crushFinishDelegate
    /// fires on that frame.
    /// </summary>
    private void SlidePropCrushType()
    {
        //猛砸返回
        Vector3 myPosition = myTransform.position;
        float backDis = prop_CrushBackSpeed*Time.deltaTime;
        Vector3 nextPosition = new Vector3(myPosition.x,myPosition.y+backDis,myPosition.z);
        myTransform.position = nextPosition;
        prop_CrushCountDis += backDis;
        if(prop_CrushCountDis > prop_CrushBackDis){
            if(PlayModelLogic.Instance.CurrentModelIsOld()){
                type_CurrentSlideType = SlideType.SLIDE_OLD_CONSTANT_TYPE;
            }else{
                type_CurrentSlideType = SlideType.SLIDE_NEW_QUICK_DOWN_TYPE;
            }
            if(crushFinishDelegate != null){
                crushFinishDelegate();
            }
        }
    } 

    /// <summary>
    /// The counter must be reset here, otherwise the next crush would end immediately after a
    /// previous one.
    /// </summary>
    public void ExeCrushFunction(){
        prop_CrushCountDis = 0f;
        prop_CrushBackDis = 4.38f;
        type_CurrentSlideType = SlideType.SLIDE_PROP_CRUSH_TYPE;
    } 

    /// <summary>
    /// Exposes the rise speed so callers can match their own timing to the crush duration.
    /// </summary>
    public float GetCrushSpeed()
    {
        return prop_CrushBackSpeed;
    }

    /// <summary>
    /// The snow state has an empty movement case, so the panel freezes. Shooting stays allowed, but
    /// IsCanCountTime reports false while it lasts.
    /// </summary>
    public void ExeSnowFunction(){
        type_LastSlideType = type_CurrentSlideType;
        type_CurrentSlideType = SlideType.SLIDE_PROP_SNOW_TYPE;
    }

    /// <summary>
    /// Restores whatever type_LastSlideType holds at this moment. A stop or other push during the
    /// snow would have overwritten it.
    /// </summary>
    public void FinishSnowFunction(){
        //下雪后返回之前状态
        type_CurrentSlideType = type_LastSlideType;
    }

    /// <summary>
    /// 可以有一个效果结束后继续第二个效果(主要是魔法棒配合火霹雳打上去然后老模式继续)
    /// </summary>
    public void ExeFunctionGoOnEffect(){
        // Applies only in the old model and only from an ordinary moving state, so it never
        // interrupts another temporary state. It restarts the effect counter with a 0.365
        // distance.
        if(PlayModelLogic.Instance.CurrentModelIsOld() && 
           type_CurrentSlideType != SlideType.SLIDE_NONE_TYPE && 
           type_CurrentSlideType != SlideType.SLIDE_PROP_SNOW_TYPE && 
           type_CurrentSlideType != SlideType.SLIDE_PROP_CRUSH_TYPE &&
           type_CurrentSlideType != SlideType.SLIDE_EFFECT_DISAPPEAR_TYPE &&
           type_CurrentSlideType != SlideType.SLIDE_LIMIT_TOPPANEL_UP_TYPE &&
           type_CurrentSlideType != SlideType.SLIDE_BOSS2_DOWN_SLIDE_TYPE &&
           type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE &&
           type_CurrentSlideType != SlideType.SLIDE_STOP_TUITION_TYPE)
        {
            if(type_CurrentSlideType != SlideType.SLIDE_EFFECT_DISAPPEAR_TYPE){
                type_LastSlideType = type_CurrentSlideType;
            }
            type_CurrentSlideType = SlideType.SLIDE_EFFECT_DISAPPEAR_TYPE;
            effect_DisappearDis = 0.365f;
            effect_CountDisappearDis = 0f;
        }
    }

    /// <summary>
    /// Lifts the panel at 0.4 units per second until the counted distance exceeds the target, then
    /// restores the saved state. If the saved state is itself the effect, it falls back by model to
    /// avoid looping in this state.
    /// </summary>
    private void SlideEffectDisappearType()
    {
        Vector3 myPosition = myTransform.position;
        float actionDeltaDis = effect_DisappearSpeed*Time.deltaTime;
        effect_CountDisappearDis += actionDeltaDis;
        Vector3 deltaPosition = new Vector3(myPosition.x, myPosition.y  + actionDeltaDis, myPosition.z);
        myTransform.position = deltaPosition;
        if (effect_CountDisappearDis > effect_DisappearDis)
        {
            if (type_LastSlideType != SlideType.SLIDE_EFFECT_DISAPPEAR_TYPE)
            {
                type_CurrentSlideType = type_LastSlideType;
            }else{
                //异常处理，默认返回
                if(PlayModelLogic.Instance.CurrentModelIsOld()){
                    type_CurrentSlideType = SlideType.SLIDE_OLD_SLOWLY_TYPE;
                }else{
                    type_CurrentSlideType = SlideType.SLIDE_NEW_MID_STOP_TYPE;
                }
            }
        }
    }

    /// <summary>
    /// This state moves the top panel through BubbleGenerate by twice markMoveUnit and leaves this
    /// transform alone. The interrupted state is saved and restored when the rise completes.
    /// </summary>
    public void SlideTopPanelUpType(){
        //除非特殊说明外将会是一定会返回前一个状态
        type_LastSlideType = type_CurrentSlideType;
        type_CurrentSlideType = SlideType.SLIDE_LIMIT_TOPPANEL_UP_TYPE;
        limit_PanelUpDis = BubbleGenerate.Instance.markMoveUnit*2;
        limit_PerMoveDis = limit_PanelUpSpeed*Time.deltaTime;
        limit_CountUpDis = 0f;
    }

    /// <summary>
    /// Each frame adds one step and moves only while the running total is below the target. The
    /// frame that reaches the target applies no move and ends the state. With a target of 1.0 and
    /// steps of 0.3, moves happen at 0.3, 0.6 and 0.9.
    /// </summary>
    private void SlidePanelMoveType(){
        limit_PerMoveDis = limit_PanelUpSpeed*Time.deltaTime;
        limit_CountUpDis += limit_PerMoveDis;
        if(limit_CountUpDis < limit_PanelUpDis){
          
            BubbleGenerate.Instance.SetTopPanelPositon(limit_PerMoveDis);
        }else{   
            type_CurrentSlideType = type_LastSlideType;
            BubbleGenerate.Instance.SetTopPanelCollideActive();
        }
    }

    /// <summary>
    /// Lowers both this panel and the top panel by one markMoveUnit at 1 unit per second, then
    /// restores the interrupted state.
    /// </summary>
    public void SlideBoss2SlideType(){
        type_LastSlideType = type_CurrentSlideType;
        type_CurrentSlideType = SlideType.SLIDE_BOSS2_DOWN_SLIDE_TYPE;
        boss2_DownDis = BubbleGenerate.Instance.markMoveUnit;
        boss2_PerMowDis = boss2_DownSpeed*Time.deltaTime;
        boss2_countDownDis = 0f;
    }

    /// <summary>
    /// Uses the same counting rule as the top-panel rise: the frame that reaches the distance ends
    /// the state without moving.
    /// </summary>
    private void SlideBoss2DwonSlideType(){
        boss2_PerMowDis = boss2_DownSpeed*Time.deltaTime;
        boss2_countDownDis += boss2_PerMowDis;
        if(boss2_countDownDis < boss2_DownDis){
            Vector3 mypos = myTransform.position;
            Vector3 newpos = new Vector3(mypos.x,mypos.y-boss2_PerMowDis,mypos.z);
            myTransform.position = newpos;
            BubbleGenerate.Instance.SetTopPanelPositon(boss2_PerMowDis);
        }else{
            type_CurrentSlideType = type_LastSlideType;
            BubbleGenerate.Instance.SetTopPanelCollideActive();
        }
    }

    private void SlideStopSlideType(){

    }
    
    /// <summary>
    /// Everything is skipped while stopped. Because StopSlide is called on fail and on win, each
    /// outcome is handled only once until something changes the state again.
    /// </summary>
    private void ManageAnyTimeToCheck(float bottomY){
        if (type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE)
        {
            ManageWarningSound();
            CheckAnyTimeSlideType();
            CheckGameFail(bottomY);
            CheckGameWin();
        }
    }

    /// <summary>
    /// Manages the warning sound.声音是否响
    /// </summary>
    private void ManageWarningSound(){
       
    }

    /// <summary>
    /// 检查所有时刻的滑动类型
    /// 当出行下雪道具效应，猛砸道具效应，这两种变量好时候都不会改变，直到所有的飘雪或者猛砸事件结束人可以
    /// 对当前的碰撞类型进行下一次的查看
    /// </summary>
    private void CheckAnyTimeSlideType()
    {
        // Re-zones only from ordinary moving states, so temporary states are never overridden
        // mid-effect. It reads a fresh bottom height rather than the frame's sampled one.
        if (type_CurrentSlideType != SlideType.SLIDE_NONE_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_PROP_SNOW_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_PROP_CRUSH_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_EFFECT_DISAPPEAR_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_LIMIT_TOPPANEL_UP_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_BOSS2_DOWN_SLIDE_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_STOP_TUITION_TYPE)
        {
            // The zones are tested from the lowest marker up. With slow at -1, constant at 1 and
            // fastest at 3, a bottom of 2 gives quick and 4 gives fastest. A bottom exactly at the
            // fastest height changes nothing.
            if (PlayModelLogic.Instance.CurrentModelIsOld())
            {
                float currentBubbleY = ManageBottomBubble.Instance.getMinBubblePosition(true);          
                if (currentBubbleY < old_SlowldPositon.y)
                { 
                     type_CurrentSlideType = SlideType.SLIDE_OLD_SLOWLY_TYPE;
                   
                }
                else if (currentBubbleY < old_ConstantPosition.y)
                { 
                     type_CurrentSlideType = SlideType.SLIDE_OLD_CONSTANT_TYPE;
                   
                }
                else if (currentBubbleY < old_FastestPosition.y)
                {
                    type_CurrentSlideType = SlideType.SLIDE_OLD_QUICK_TYPE;
                }
                else if (currentBubbleY > old_FastestPosition.y)
                {
                    type_CurrentSlideType = SlideType.SLIDE_OLD_FASTEST_TYPE;
                }
            }else if(LimitManager.Instance.IsLimitModel){
                float currentBubbleY = ManageBottomBubble.Instance.getMinBubblePosition(true);
                if (currentBubbleY < old_SlowldPositon.y)
                {
                    type_CurrentSlideType = SlideType.SLIDE_LIMIT_SLOWLY_DOWN_TYPE;
                }else if(currentBubbleY < old_FastestPosition.y){
                    type_CurrentSlideType = SlideType.SLIDE_LIMIT_MIDDLE_DOWN_TYPE;
                }else if(currentBubbleY > old_FastestPosition.y){
                    type_CurrentSlideType = SlideType.SLIDE_LIMIT_QUICK_DOWN_TYPE;
                }
            }
            else//NEW model
            {
                //不用检查碰撞，碰撞系统会检查碰撞
            }
        }
    }

    /// <summary>
    /// 滑动面板上升到此高度时候，游戏失败！此方法需要每帧判断
    /// </summary>
    private void CheckGameFail(float bottomY)
    {
        // No failure is checked during crush, top-panel, boss, stop, tutorial or none states, or
        // once no bubbles remain. Snow and the effect rise still allow failure.
        if (!IsCanShootBubbleState()){
            return;
        }
        // Normal, challenge, limit and infinite limit share the same die-line test. The new step,
        // time, help and boss modes leave failure to other code.
        switch (playModelType)
        {
            case PlayModelStyle.PLAY_NORMAL_STYLE:
                // StopSlide is called before the role plays its fail animation, so the next frame
                // skips every check and the failure cannot fire twice.
                if (bottomY < old_DieLinePositon.y
                    && type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE)
                {
                    UnityEngine.Debug.Log("检查失败，失败了！yinwei : " + bottomY + " < " + old_DieLinePositon.y);
                    ManageBottomBubble.Instance.getMinBubblePosition(true);
                    StopSlide();
                    myPlayerRole.PlayFailAnimation();
                    if (LimitManager.Instance.IsLimitModel)
                    {
                        PlayUIScript.Instance.LimitAddGold();
                    }
                }
            break;
            case PlayModelStyle.PLAY_CHANLLENGE_STYLE:
                if (bottomY < old_DieLinePositon.y
                   && type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE)
                {
                    UnityEngine.Debug.Log("检查失败，失败了！yinwei : " + bottomY + " < " + old_DieLinePositon.y);
                    ManageBottomBubble.Instance.getMinBubblePosition(true);
                    StopSlide();
                    myPlayerRole.PlayFailAnimation();
                    if (LimitManager.Instance.IsLimitModel)
                    {
                        PlayUIScript.Instance.LimitAddGold();
                    }
                }
                break;
            case PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE:
                //新模式不用检查是否失败，直接上升，不行的话砸，然后进行砸方法里面设置失败界面
            break;
            case PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE:
                //计时模式也不用检查，会有一个方法来进行时间终了来检测
            break;
            case PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE:

            break;
            case PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE:
            
            break;
            case PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE:
            
            break;
            case PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE:
            
            break;
            case PlayModelStyle.PLAY_LIMIT_STYLE:
                if (bottomY < old_DieLinePositon.y
                   && type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE)
                {
                    UnityEngine.Debug.Log("检查失败，失败了！yinwei : " + bottomY + " < " + old_DieLinePositon.y);
                    ManageBottomBubble.Instance.getMinBubblePosition(true);
                    StopSlide();
                    myPlayerRole.PlayFailAnimation();
                    if (LimitManager.Instance.IsLimitModel)
                    {
                        PlayUIScript.Instance.LimitAddGold();
                    }
                }
                break;
            case PlayModelStyle.PLAY_LIMIT_INFINITE_STYLE:
                if (bottomY < old_DieLinePositon.y
                  && type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE)
                {
                    UnityEngine.Debug.Log("检查失败，失败了！yinwei : " + bottomY + " < " + old_DieLinePositon.y);
                    ManageBottomBubble.Instance.getMinBubblePosition(true);
                    StopSlide();
                    myPlayerRole.PlayFailAnimation();
                    if (LimitManager.Instance.IsLimitModel)
                    {
                        PlayUIScript.Instance.LimitAddGold();
                    }
                }
                break;
            default:
             break;
        }
    }

    /// <summary>
    /// 此方法监听所有气泡消除完成阶段
    /// </summary>
    private void CheckGameWin()
    {
        // Runs every unstopped frame, regardless of the shooting gate. Normal and timed modes win
        // when BubbleGenerate reports no bubbles left, help modes when HelpController is finished,
        // and boss and limit modes also when the boss is no longer alive.
        switch (playModelType)
        {
            case PlayModelStyle.PLAY_NORMAL_STYLE:
                if (BubbleGenerate.Instance.IsNullOfScriptArr())
                {
                    StopSlide();
                    PlayWinAnimation();
                }
            break;
            case PlayModelStyle.PLAY_CHANLLENGE_STYLE:
                if (BubbleGenerate.Instance.IsNullOfScriptArr())
                {
                    StopSlide();
                    PlayWinAnimation();
                }
                break;
            case PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE:
                if (BubbleGenerate.Instance.IsNullOfScriptArr())
                {
                    StopSlide();
                    //播放赢得动画 并且弹出下次挑战界面
                    PlayWinAnimation();
                }
            break;
            case PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE:      	
                if (BubbleGenerate.Instance.IsNullOfScriptArr())
                {
                    StopSlide();
                    //播放赢得动画
                    PlayWinAnimation();
                } 
            break;
            case PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE:
                if (HelpController.Instance.IsFinishHelp())
                {
                    StopSlide();
                    //播放赢得动画 并且弹出下次挑战界面
                    PlayWinAnimation();
                }
            break;
            case PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE:
                if (HelpController.Instance.IsFinishHelp())
                {
                    StopSlide();
                    //播放赢得动画
                    PlayWinAnimation();
                }
            break;
            case PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE:
                if (BubbleGenerate.Instance.IsNullOfScriptArr() || !BossController.Instance.isBossLiveState())
                {
                    StopSlide();
                    //播放赢得动画 并且弹出下次挑战界面
                    PlayWinAnimation();
                }
            break;
            case PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE:
                if (BubbleGenerate.Instance.IsNullOfScriptArr() || !BossController.Instance.isBossLiveState())
                {
                    StopSlide();
                    //播放赢得动画
                    PlayWinAnimation();
                }
            break;
            case PlayModelStyle.PLAY_LIMIT_STYLE:
                if (BubbleGenerate.Instance.IsNullOfScriptArr() || !BossController.Instance.isBossLiveState())
                {
                    StopSlide();
                    //播放赢得动画 并且弹出下次挑战界面
                    PlayWinAnimation();
                }
            break;
            case PlayModelStyle.PLAY_LIMIT_INFINITE_STYLE:
                // If limitGold is still 0, this test holds at once. Below the last level, the game
                // advances in place and parks in the stop state without saving the previous one;
                // ChangeLimitShowWait can later set the middle state directly.
                if (currentGold >= limitGold)
                {
                    if (!LimitManager.Instance.CheckIsWin())
                    {
                        UnityEngine.Debug.Log("下一关" + LimitManager.Instance.getCurrentBarrIndex());
                        LimitManager.Instance.HandleNextLimitBarr();
                        // Compounds the middle speed on each level. With a scale of 1.2, 0.2
                        // becomes 0.24 and then 0.288.
                        limit_ConstDownSpeed *= LimitManager.Instance.GetSpeedScale();
                        PlayUIScript.Instance.LimitAddGold();
                        PlayUIScript.Instance.ResetPlayerGold() ;
                        BubbleGenerate.Instance.ResetBurstCount();
                        BubbleGenerate.Instance.OrderBurstLimitBubble();
                        type_CurrentSlideType = SlideType.SLIDE_STOP_SLIDE_TYPE;
                    }
                    else
                    {
                        StopSlide();
                        PlayUIScript.Instance.LimitAddGold();
                        //播放赢得动画
                        PlayWinAnimation();
                    }
                }

            break;
            default:
            break;
       }

    }

    /// <summary>
    /// Plaies the win animation.
    /// </summary>
    public void PlayWinAnimation()
    {
        // Runs as a coroutine so the score tally can wait before the role animation plays.
        StartCoroutine(CountWinScore());
    }

    /// <summary>
    /// Outside limit mode, remaining bubbles burst one frame later. The bonus count is the steps
    /// left in step and challenge modes, the time left in timed modes, and 0 otherwise, and the 3.5
    /// second tally wait happens only when it is positive. Limit mode goes straight to the role
    /// animation.
    /// </summary>
    private IEnumerator CountWinScore(){
        if(!LimitManager.Instance.IsLimitModel) {
            yield return null;
            BubbleGenerate.Instance.BurstAllSurpBubble();
            int stepNumber = 10;
            if(playModelType == PlayModelStyle.PLAY_NEW_STEP_NORMAL_STYLE || 
               playModelType == PlayModelStyle.PLAY_NEW_STEP_HELP_STYLE ||
               playModelType == PlayModelStyle.PLAY_NEW_STEP_BOSS_STYLE ||
               playModelType == PlayModelStyle.PLAY_CHANLLENGE_STYLE
               ){
                stepNumber = PlayModelLogic.Instance.GetSurpStep();   
            }else if( playModelType == PlayModelStyle.PLAY_NEW_TIME_BOSS_STYLE ||
               playModelType == PlayModelStyle.PLAY_NEW_TIME_HELP_STYLE ||
               playModelType == PlayModelStyle.PLAY_NEW_TIME_NORMAL_STYPE){
                stepNumber = PlayModelLogic.Instance.GetSurpTime();   
            }else{
                stepNumber = 0;
            }
            
            if(stepNumber > 0){
                StrikeManager.Instance.ShowCountWinScore(stepNumber);
                yield return new WaitForSeconds(3.5f);
            }
        }
        myPlayerRole.PlayWinAnimation();
    }
    /// <summary>
    /// Checks the unlock prop.
    /// 检查是否解锁道具
    /// </summary>
    public void CheckUnLockProp(){
        // The win tip dialog is skipped when the end-of-win tutorial reports it will show.
        if(!TuitionManager.Instance.CheckWinShowEndTuition()){
            DialogManager.PopWinTipDialog();
        }
	}

    /// <summary>
    /// The guard keeps a second stop from overwriting the saved state with STOP, which would leave
    /// RestartSlide nothing to return to.
    /// </summary>
    public void StopSlide()
    { 
        if (type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE){
            type_LastSlideType = type_CurrentSlideType;
            type_CurrentSlideType = SlideType.SLIDE_STOP_SLIDE_TYPE;
        }
    }

    /// <summary>
    /// 重新开启滑动
    /// 一般用于道具停止滑动后还原滑动方法
    /// 如果是初始化（none类型)就初始化滑行模式
    /// 否则按照原类型继续滑行
    /// </summary>
    public void RestartSlide()
    {
        //use laster state to contine running.
        type_CurrentSlideType = type_LastSlideType;
        // A never-started panel replays the intro. A saved STOP falls back to the model's default
        // moving state.
        if (type_CurrentSlideType == SlideType.SLIDE_NONE_TYPE)
        {
            StartCoroutine(SlidePanelShowAllPubble());
        }
        else if (type_CurrentSlideType == SlideType.SLIDE_STOP_SLIDE_TYPE)
        {   //异常处理把以前重新设置为默认可以执行的状态
            if (PlayModelLogic.Instance.CurrentModelIsOld())
            {
                type_CurrentSlideType = SlideType.SLIDE_OLD_CONSTANT_TYPE;
            }
            else
            {
                type_CurrentSlideType = SlideType.SLIDE_NEW_MID_STOP_TYPE;
            }
        }
    }

    /// <summary>
    /// Shooting is blocked during crush, top-panel, boss, stop, tutorial and none states, and once
    /// no bubbles remain. Snow and the effect rise still allow it.
    /// </summary>
    public bool IsCanShootBubbleState(){
        bool isEnable = false;
        if (type_CurrentSlideType != SlideType.SLIDE_NONE_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_PROP_CRUSH_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_LIMIT_TOPPANEL_UP_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_BOSS2_DOWN_SLIDE_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE
            && type_CurrentSlideType != SlideType.SLIDE_STOP_TUITION_TYPE
            && !BubbleGenerate.Instance.IsNullOfScriptArr())
        {
            isEnable = true;
        }

        return isEnable;
    }

    /// <summary>
    /// Same gate as shooting, but the timer also pauses during snow.
    /// </summary>
    public bool IsCanCountTime(){
        return IsCanShootBubbleState() && type_CurrentSlideType != SlideType.SLIDE_PROP_SNOW_TYPE;
    }

	/// <summary>
	/// Returns the fail line already lowered 0.4 in Awake.
	/// </summary>
	public Vector3 GetDeadLinePos(){
		return old_DieLinePositon;
	}

    /// <summary>
    /// The saved state is kept when stopped, for the same reason as in StopSlide. The tutorial
    /// object is found by its clone name and paused only if it exists.
    /// </summary>
    public void StopTuitionSlide()
    {
        if (type_CurrentSlideType != SlideType.SLIDE_STOP_SLIDE_TYPE)
        {
            type_LastSlideType = type_CurrentSlideType;
        }
        type_CurrentSlideType = SlideType.SLIDE_STOP_TUITION_TYPE;
        GameObject tuitor = GameObject.Find("TutoriPerfab(Clone)");
        if (tuitor != null)
        {
            TutorAnimScript tutorScript = tuitor.GetComponent<TutorAnimScript>();
            tutorScript.StopTutorAction();
        }

    }

    /// <summary>
    /// Starts normal play from its initial state (breathing, collisions, start state and slide
    /// loop) rather than restoring type_LastSlideType, then resumes the tutorial animation if
    /// found.
    /// </summary>
    public void EndTuitionRestartSlide()
    {
        StarBarrExeNormalThing();
        GameObject tuitor = GameObject.Find("TutoriPerfab(Clone)");
        if (tuitor != null)
        {
            TutorAnimScript tutorScript = tuitor.GetComponent<TutorAnimScript>();
            tutorScript.ContinueMoveTutor();
        }
    }

    public bool IsCurrentTuitonSlideType(){
        bool isTutio = false;
        if (type_CurrentSlideType == SlideType.SLIDE_STOP_TUITION_TYPE){
            isTutio = true;  
        }
        return isTutio;
    }

    /// <summary>
    /// A value set here before Start survives, because PrepareLimitInfo only fills limitGold when
    /// it is 0.
    /// </summary>
    public int LimitGold
    {
        get{
            return this.limitGold;
        }
        set{
            this.limitGold = value;
        }
    }

    public int CurrentGold
    {
        get{
            return this.currentGold;
        }
        set{
            this.currentGold = value;
        }
    }

    /// <summary>
    /// Lowering the fastest marker by 1.5 widens the limit middle band, so quick descent starts
    /// only when the bottom sits higher.
    /// </summary>
    private void PrepareLimitInfo()
    {
        if (limitGold == 0)
        {
            limitGold = LimitManager.Instance.GetLimitGold();
        }
        limit_ConstDownSpeed *= LimitManager.Instance.GetSpeedScale();
        old_FastestPosition = new Vector3(old_FastestPosition.x,old_FastestPosition.y-1.5f,old_FastestPosition.z);
    }

    /// <summary>
    /// A bottom above 15 first shifts the panel down by the excess. A bottom at 17 moves the panel
    /// 2 lower before the normal step, so the bottom is held near 15.
    /// </summary>
    private void LimitQuickDwonMove(float bottomY)
    {       
        Vector3 pos = myTransform.position;
        if(bottomY >  15.0f){
            pos.y += (15-bottomY);
        }
        Vector3 newpos = new Vector3(pos.x,pos.y-limit_QuickDownSpeed*Time.deltaTime,pos.z);
        myTransform.position = newpos;
    }
    private void LimitMiddleDownMove()
    {
        Vector3 pos = myTransform.position;
        Vector3 newpos = new Vector3(pos.x, pos.y - limit_ConstDownSpeed * Time.deltaTime, pos.z);
        myTransform.position = newpos;
    }
    private void LimitSlowlyDownMove()
    {
        Vector3 pos = myTransform.position;
        Vector3 newpos = new Vector3(pos.x, pos.y - limit_SlowlyDownSpeed * Time.deltaTime, pos.z);
        myTransform.position = newpos;
    }

    /// <summary>
    /// Sets the limit middle state directly without touching the saved state. Motion and per-frame
    /// checks resume next frame.
    /// </summary>
    public void ChangeLimitShowWait(){
        type_CurrentSlideType = SlideType.SLIDE_LIMIT_MIDDLE_DOWN_TYPE;
    }

    /// <summary>
    /// Only drops the role reference. The singleton and the slide loop are left as they are.
    /// </summary>
    public void DestroyInstance(){
        myPlayerRole = null;
    }
}
