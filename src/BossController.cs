/*
 * Spawns one boss prefab chosen by a type number, slides it up into the play area, tracks its
 * health, and runs one of three type-specific skills. CreateBoss has to run before SlideOutBoss,
 * because the slide moves the object that CreateBoss instantiates. The renderers used by the tint
 * and fade effects are only collected once the slide has finished. Update starts the boss's shoot
 * animation on a timer, but only while the boss is alive and has arrived. Skills 1 and 3 send
 * projectiles at random bubbles chosen by GetVaildArr.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class BossController : MonoBehaviour
{

    /// <summary>
    /// bossType starts as BOSS_ZERO_TYPE, the first member. CreateBoss never assigns it, so a type
    /// number outside 1 to 3 leaves the previous value in place, and no prefab or skill is matched.
    /// </summary>
    private enum BOSS_TYPE {       //BOSS的类型
        BOSS_ZERO_TYPE,
        BOSS_ONE_TYPE,
        BOSS_TWO_TYPE,
        BOSS_THR_TYPE,
    }

    /// <summary>
    /// The slide speed is derived from this duration. For example, moving from y -1 to y 4.6 covers
    /// 5.6 units, and 5.6 / 1.5 gives about 3.73 units per second.
    /// </summary>
    public const float bossSlideTime = 1.5f;        //BOOS滑动时间
    private BOSS_TYPE bossType ;    //boss类型
    private int mBloodAmount;       //boss血量
    private GameObject correctBoss; //正确的Boss对象
    private Boss_Anim_Script bossScript;          //Boss上的脚本
    private Vector3 bossTargetPos = new Vector3(0, 4.6f, 0);    //boss的目标位置
    /// <summary>
    /// Seconds between shoot triggers in Update. Start may overwrite this value and shootCount with
    /// per-level values.
    /// </summary>
    private int perTime = 10;           //释放技能的周期
    /// <summary>
    /// Also the number of distinct target bubbles GetVaildArr picks, and the number of projectiles
    /// each of skills 1 and 3 fires.
    /// </summary>
    private int shootCount = 2;         //发射子弹的数目
    /// <summary>
    /// Set once the slide passes its target. Update checks it, so the shoot timer cannot run during
    /// the entrance.
    /// </summary>
    private bool bossEndSlide = false;  //boss是否冲入了
    /// <summary>
    /// Seconds accumulated since the last shoot trigger. Update resets it to 0 on each trigger.
    /// </summary>
    private float countTime = 0;
    private bool isBossLive = true;     //boss是否活的
    private float heartTime = 0.2f;     //变色的时间
    private Color heartColor = new Color(0.87f, 0.56f, 0.56f);//新的变色
    private SpriteRenderer[] bossRenders;       //boss上进行变色的SpriteRender对象
    private float bossDisTime = 2.0f;           //boss消失的时间

    /// <summary>
    /// Assigned in Awake and cleared by DestroyInstance.
    /// </summary>
    private static BossController m_Instance = null;
    public static BossController Instance {
        get { return m_Instance; }
    }

    private void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        ExtraInfo eInfo = Configuration.GetExtraInfoByBarrIndex(UserInstanse.GetInstance().GetChooseBarrIndex());
        // When the current level has no extra info, the defaults stay in place: a 10 second period
        // and 2 shots.
        if (eInfo != null)
        {
            perTime = eInfo.bossShootTime;
            shootCount = eInfo.bossShootNum;
        }
    }

    //创建Boss
    public void CreateBoss(int bosstype, int blood) {

        switch (bosstype)
        {
            case 1:
                bossType = BOSS_TYPE.BOSS_ONE_TYPE;
                break;
            case 2:
                bossType = BOSS_TYPE.BOSS_TWO_TYPE;
                break;
            case 3:
                bossType = BOSS_TYPE.BOSS_THR_TYPE;
                break;
            default:
                break;
        }

        // mBloodAmount keeps this starting value for good. CutBossBlood subtracts its argument
        // from it, so that argument acts as the total damage taken so far.
        mBloodAmount = blood;

        CreateCorrectBoss();
       
    }

    //创建Boss
    private void CreateCorrectBoss() {
        GameObject perObj = null ;

        // The boss starts below the play area at y -1. Type 1 shifts both its start and target x
        // to 0.4, type 3 lowers the target to y 2.6, and type 2 keeps the field's default target
        // of (0, 4.6, 0).
        Vector3 originPos = new Vector3(0, -1, 0);

        switch (bossType)
        {
            case BOSS_TYPE.BOSS_ONE_TYPE:
                perObj = (Resources.Load("Animal_PlayScene/Animal_Boss/Boss1_Animation/GameObject") as GameObject);
                bossTargetPos = new Vector3(0.4f, 4.6f, 0);
                originPos = new Vector3(0.4f, -1, 0);
               
                break;
            case BOSS_TYPE.BOSS_TWO_TYPE:
                perObj = (Resources.Load("Animal_PlayScene/Animal_Boss/Boss2_Animation/BOSS2GameObject") as GameObject);
                break;
            case BOSS_TYPE.BOSS_THR_TYPE:
                perObj = (Resources.Load("Animal_PlayScene/Animal_Boss/Boss3_Animation/Boss3Object") as GameObject);
                bossTargetPos = new Vector3(0, 2.6f, 0);
                break;
            default:
                break;
        }

        correctBoss = Instantiate(perObj) as GameObject;
        // The boss becomes a sibling of this object, so the local positions set below are relative
        // to that shared parent.
        correctBoss.transform.parent = this.gameObject.transform.parent;
        correctBoss.transform.localPosition = originPos;

        // The animation script can sit on the prefab root or on a child, so the root is checked
        // first.
        bossScript = correctBoss.GetComponent<Boss_Anim_Script>();

        if (bossScript == null)
        {
            bossScript = correctBoss.GetComponentInChildren<Boss_Anim_Script>();
        }

    }

    //Boss进行滑动到游戏区上
    public void SlideOutBoss() {
        StartCoroutine(BossSlideOut());
    } 

    //Boss滑动进场
    private IEnumerator BossSlideOut() {

        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.BOSS_APPEAR_TYPE);

        Vector3 originPos = correctBoss.transform.localPosition;

        // The speed is computed once from the starting distance, and each frame then adds speed
        // times Time.deltaTime.
        float slideSpeed = (bossTargetPos.y - correctBoss.transform.localPosition.y) / bossSlideTime;
        //变化的Y轴值
        float originPosY = originPos.y;
        //一帧走的距离
        float perDis = slideSpeed * Time.deltaTime;

        // The position is not clamped, so the last frame can carry the boss past bossTargetPos.y
        // by up to one frame's step.
        while (!bossEndSlide)
        {
            perDis = slideSpeed * Time.deltaTime;
            originPosY += perDis;
            correctBoss.transform.localPosition = new Vector3(originPos.x, originPosY, 0);
            if (originPosY > bossTargetPos.y)
            {
                bossEndSlide = true;
            }

            yield return null;
        }

        //boss到达位置，显示血量
        PlayUIScript.Instance.ShowBossBlood();

        //获取所有的SpriteRender
        bossRenders = correctBoss.GetComponentsInChildren<SpriteRenderer>();

    }

    //boss血量减少
    public void CutBossBlood(int blood) {
        // Once the boss is dead, any further damage calls are ignored.
        if (isBossLive)
        {
            int leftBlood = mBloodAmount - blood;
            if (leftBlood < 0)
                leftBlood = 0;
            if (leftBlood == 0)
            {
                isBossLive = false;
                StartCoroutine(DisAppearBoss());
            }
            // This is the health fraction sent to the UI. For example, with 100 starting blood and
            // an argument of 30, it is 0.7. Any result below 0 is clamped to 0, which also starts
            // the fade.
            float perLen = (float)leftBlood / (float)mBloodAmount;

            PlayUIScript.Instance.ShowBossBloodChange(perLen);
        }
    } 

    //Boss消失，播放消失动画
    private IEnumerator DisAppearBoss() {

        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.BOSS_DEAD_TYPE);

        // The alpha drops by 1 / 2.0 = 0.5 per second, so it reaches about 0 after bossDisTime
        // seconds. Each renderer is set to white at that alpha, which overrides any active tint.
        float countDisTime = 0.0f;
        //每秒消失的alpha值
        float perAlpha = 1.0f / bossDisTime;

        //current Alpha
        float currentAlpha = 1.0f; 

        while (countDisTime < bossDisTime)
        {
            countDisTime += Time.deltaTime;
            currentAlpha -= perAlpha * Time.deltaTime;

            for (int i = 0; i < bossRenders.Length; i++) {
                bossRenders[i].color = new Color(1.0f, 1.0f, 1.0f, currentAlpha);
            }

            yield return null;

        }

        // The boss object is destroyed only after the fade. Because isBossLive is already false,
        // the Update timer has stopped by then.
        Destroy(correctBoss);
    } 

    //Boss是会变色的
    public void ShowBossHeartEffect() {
        // Tints the boss only in boss play mode and only while the boss object exists.
        if (PlayModelLogic.Instance.IsBossType() && correctBoss != null)
        {
            StartCoroutine(OrderShowHeartColor());
        }
    } 

    //变色的动画
    private IEnumerator OrderShowHeartColor() {

        // The renderers are tinted, then reset to plain white after heartTime, which is 0.2
        // seconds.
        for (int i = 0; i < bossRenders.Length; i++)
        {
            bossRenders[i].color = heartColor;
        }

        yield return new WaitForSeconds(heartTime);

        for (int i = 0; i < bossRenders.Length; i++)
        {
            bossRenders[i].color = Color.white;
        }
        
    } 

    //boss是否活着
    public bool isBossLiveState() {
        // Returns whether the boss is still alive.
        if (isBossLive == false)
            return false;
        return isBossLive;
    }

    void Update()
    {
        // The timer only advances while the boss is alive, has finished sliding, and the panel
        // allows shooting.
        if (isBossLive && bossEndSlide && SlidePlayPanel.Instance.IsCanShootBubbleState())
        {
            countTime += Time.deltaTime;

            int countNum = Mathf.FloorToInt(countTime);

            // With perTime 10, the check passes when the whole-second count reaches 10, since 10 %
            // 10 == 0 and 10 > 5. The "> perTime / 2" part stops a count of 0 from triggering at
            // once.
            if (countNum % perTime == 0 && countNum > (perTime / 2))
            {
                countTime = 0;
                bossScript.ChangeAnimType(Boss_Anim_Script.BOSS_ANIM_TYPE.BOSS_ANIM_SHOOT);

            }
        }
    }



    //BOSS技能
    public void ExBossesFunction() {
        // Skill 1 runs immediately, while skills 2 and 3 run as coroutines.
        switch (bossType)
        {
            case BOSS_TYPE.BOSS_ONE_TYPE:
                Boss1Function();
                break;
            case BOSS_TYPE.BOSS_TWO_TYPE:
                StartCoroutine(Boss2Function());
                break;
            case BOSS_TYPE.BOSS_THR_TYPE:
                StartCoroutine(Boss3Function());
                break;
            default:
                break;
        }
    }

    //boss1的技能，射击泡泡，进行冰冻
    private void Boss1Function()
    {
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.BOSS1_ATTACK_TYPE);
        // When too few bubbles qualify, GetVaildArr returns null. In that case no projectiles are
        // fired, although the attack sound has already played.
        BubbleBaseScript[] targetBubbles = GetVaildArr();

        if (targetBubbles != null)
        {
            Vector3 startPos1 = Vector3.zero;
            Vector3 startPos2 = Vector3.zero;

            // Launch points come from scene objects named "07" and "08". If an object is missing,
            // its launch point falls back to (0, -2), with z fixed at -1.2.
            GameObject startObj1 = GameObject.Find("07");
            if (startObj1 != null)
            {
                startPos1 = startObj1.transform.position;
                startPos1 = new Vector3(startPos1.x, startPos1.y, -1.2f);
            }
            else
                startPos1 = new Vector3(0, -2f, -1.2f);


            GameObject startObj2 = GameObject.Find("08");
            if (startObj2 != null)
            {
                startPos2 = startObj2.transform.position;
                startPos2 = new Vector3(startPos2.x, startPos2.y, -1.2f);
            }
            else
                startPos2 = new Vector3(0, -2f, -1.2f);

            GameObject perEffect = (Resources.Load("Animal_Effects/SlideEffect/BOSS1_jineng") as GameObject);

            for (int i = 0; i < shootCount; i++)
            {
                Vector3 originPos = startPos1;
                // The first projectile launches from startPos2 and every later one from startPos1.
                if (i == 0)
                {
                    originPos = startPos2;
                }
  
                //游戏区中的泡泡
                BubbleBaseScript baseScript = targetBubbles[i];
                Vector3 targetPos = baseScript.GetPosition();
                // The target z is set to -3 so the projectile's end point sits at that depth.
                targetPos = new Vector3(targetPos.x, targetPos.y, -3);


                //两边到目标泡泡
                float dis = Vector3.Distance(originPos, targetPos);
                
                GameObject cloneObj = Instantiate(perEffect) as GameObject;
                cloneObj.transform.position = originPos;
                cloneObj.transform.parent = this.gameObject.transform;

                // The same 1 second is used for the iTween move and for the coroutine's delay, so
                // the bubble changes as the projectile arrives.
                float spendTime = 1.0f;

                iTween.MoveTo(cloneObj, targetPos, spendTime);
                StartCoroutine(ExChangeTargetBubble(baseScript, spendTime, cloneObj));

            }

        }

    } 

    //变成雪花球
    private IEnumerator ExChangeTargetBubble(BubbleBaseScript script, float time, GameObject obj) {
        // The bubble may have been removed while the projectile was in flight, so it is
        // null-checked before it turns to snow. The projectile is destroyed either way.
        yield return new WaitForSeconds(time);

        if (script != null)
        {
            script.Boss1SnowAction();
        }

        Destroy(obj);
    }

    //Boss2功能
    private IEnumerator Boss2Function() {

        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.BOSS2_ATTACK_TYPE);

        GameObject bossEffect = (Resources.Load("Animal_Effects/BOSS2jinengEffect/Boss2Effect") as GameObject);
        GameObject cloneEffect = Instantiate(bossEffect) as GameObject;

        //  位置添加到此处
        Vector3 effectPosition = GameObject.Find("Boss2EffectPosition").transform.position;
        cloneEffect.transform.position = new Vector3(effectPosition.x, effectPosition.y, -3);

        yield return new WaitForSeconds(0.8f);
        Destroy(cloneEffect);

        PubbleRowInfo rowInfo = UserInstanse.GetRandomBubbleRowInfo();
        BubbleGenerate.Instance.Boss2GenerateOneRowBubble(rowInfo);
    } 

    //Boss3技能，震的效果
    private IEnumerator Boss3Function() {
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.BOSS3_ATTACK_TYPE);

        GameObject bossEffect = (Resources.Load("Animal_PlayScene/Animal_Boss/Boss3_Animation/BOSS3_jn_gx") as GameObject);
        GameObject cloneEffect = Instantiate(bossEffect) as GameObject;
        // The shock effect appears at the scene object named "MousePosition" and is removed after
        // 0.8 seconds, whether or not any targets were found.
        cloneEffect.transform.position = GameObject.Find("MousePosition").transform.position;

        BubbleBaseScript[] targetBubbles = GetVaildArr();

        if (targetBubbles != null) {

            Vector3 leftPos = Vector3.zero;
            Vector3 rightPos = Vector3.zero;


            //获取左边位置
            GameObject leftObj = GameObject.Find("LeftPosition");
            if (leftObj != null)
            {
                leftPos = leftObj.transform.position;
                leftPos = new Vector3(leftPos.x, leftPos.y, -1.2f);
            }
            else
                leftPos = new Vector3(0, -2f, -1.2f);


            //获取右边位置
            GameObject rightObj = GameObject.Find("RightPosition");
            if (rightObj != null)
            {
                rightPos = rightObj.transform.position;
                rightPos = new Vector3(rightPos.x, rightPos.y, -1.2f);
            }
            else
                rightPos = new Vector3(0, -2f, -1.2f);
            //创建两边得技能对象
            GameObject slideObj = (Resources.Load("Animal_Effects/SlideEffect/w1") as GameObject);


            for (int i = 0; i < shootCount; i++)
            {
                Vector3 originPos = leftPos;
                // Projectiles alternate by index parity: even indices launch from the left, odd
                // indices from the right.
                if (i % 2 == 1)
                {
                    originPos = rightPos;
                }
                //游戏区中的泡泡
                BubbleBaseScript baseScript = targetBubbles[i];
                Vector3 targetPos = baseScript.GetPosition();
                targetPos = new Vector3(targetPos.x, targetPos.y, -3);


                //两边到目标泡泡
                float dis = Vector3.Distance(originPos, targetPos);
                
                GameObject cloneObj = Instantiate(slideObj) as GameObject;
                cloneObj.transform.position = originPos;
                cloneObj.transform.parent = this.gameObject.transform;

                float spendTime = 1.0f;

                iTween.MoveTo(cloneObj, targetPos, spendTime);
                StartCoroutine(ExChangeBoss3TargetBubble(baseScript,spendTime,cloneObj));


            }
        }

        yield return new WaitForSeconds(0.8f);
        Destroy(cloneEffect);

    } 

    //Boss3结果
    private IEnumerator ExChangeBoss3TargetBubble(BubbleBaseScript script, float time, GameObject obj) {
        // The bubble's Boss3Action fires halfway through the 1 second flight, and the projectile
        // is destroyed at the end.
        yield return new WaitForSeconds(time / 2);

        if (script != null)
        {
            script.Boss3Action();
        }
        yield return new WaitForSeconds(time / 2);

        Destroy(obj);
    } 

    //随机返回shootCount个不重复的合法泡泡
    private BubbleBaseScript[] GetVaildArr() {

        ArrayList allBubs = BubbleGenerate.Instance.allBubbleScriptsArr;

        ArrayList validBubbles = new ArrayList();

        foreach (BubbleBaseScript script in allBubs)
        {
            // A bubble qualifies only if its color type is strictly above PUBBLE_NULL_TYPE, at
            // most PUBBLE_RED_TYPE, and its y position is below 5.4.
            if (script.baseBubbleType > PubbleColorType.PUBBLE_NULL_TYPE && script.baseBubbleType <= PubbleColorType.PUBBLE_RED_TYPE)
            {
                Vector3 perPos = script.GetPosition();
                if (perPos.y < 5.4f)
                {
                    validBubbles.Add(script);
                }
            }
        }

        // At least five times shootCount candidates are required, which is 10 with the default of
        // 2. Otherwise null is returned and the skill fires nothing.
        if (validBubbles.Count < shootCount * 5) {
            return null;
        }

        BubbleBaseScript[] targetBubbles = new BubbleBaseScript[shootCount];


        for (int i = 0; i < shootCount; i++)
        {
            bool loopState = false;
            // Rejection sampling: a random candidate is drawn again until it differs from every
            // entry already in targetBubbles. Unfilled slots are null, so they never match a
            // candidate.
            while (!loopState)
            {
                int randomIndex = UnityEngine.Random.Range(0, validBubbles.Count);

                //去重
                bool isRepeat = false;
                BubbleBaseScript perCorrect = validBubbles[randomIndex] as BubbleBaseScript;

                foreach (BubbleBaseScript script in targetBubbles) {
                    if (script == perCorrect) {
                        isRepeat = true;
                    }
                }

                if (!isRepeat)
                {
                    targetBubbles[i] = perCorrect;
                    loopState = true;
                }
            }
        }

        return targetBubbles;
    }

    //静态变量置空
    public static void DestroyInstance() {
        m_Instance = null;
    }
}
