/*
 * Drives one grid bubble in a hex-packed bubble shooter: it snaps a shot bubble into a grid slot
 * beside whatever it hit (or under the top wall), finds its six neighbours by raycasting at 60°
 * steps and links them both ways, then runs a type-specific effect. A hit also starts a push wave
 * that spreads outward through the neighbour arrays and loses speed with each hop. Matching,
 * connection tracing and burst marking all recurse over adjacentPlayObjects, and flags such as
 * isMarkBurst, isTrancingConnecte and isOrderMove keep each bubble to one visit per pass. Bubbles
 * come from and return to an object pool, so resetObject restores the per-use state. Removal paths
 * take the bubble out of ManageBottomBubble, and most also take it out of BubbleGenerate's script
 * array.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Base component for pooled grid bubbles; the effect for baseBubbleType is run by sibling scripts
/// (BubbleNomalScript, BubblePropScript, BubbleDropScript, BubbleHelpScript) fetched by type from
/// the same object.
/// </summary>
public class BubbleBaseScript : ResetableBubbleScript
{
    /// <summary>
    /// Returned by getPoolObjectType as this instance's pool key.
    /// </summary>
    public string bubblePoolType = string.Empty;

    /// <summary>
    /// Slot count of adjacentPlayObjects; slots 0..5 follow adjacentObjectsAngles, and slot i faces
    /// slot i+3 (mod 6) on the neighbour.
    /// </summary>
    private const int adjacentObjectsNumber = 6;

    /// <summary>
    /// Reach of the neighbour raycasts; PlayScale also uses it as the punch amount.
    /// </summary>
    private const float maxDistance = 0.6f;

    /// <summary>
    /// Taken from lossyScale in Awake and written back as localScale on reset, which undoes the
    /// iTween swell applied on burst.
    /// </summary>
    private Vector3 originalScale;

    public PubbleColorType baseBubbleType;

    protected PubbleColorType originalBaseBubbleType;//默认的类型，在reset时调用，有些类型修改了颜色类型需要恢复用

    /// <summary>
    /// Set by BecomeFrozenBubble; while it is true, PlayCollideEffect thaws the bubble instead of
    /// marking it for burst.
    /// </summary>
    private bool isFrozenBubble = false;//boss1雪粘住的状态

    [HideInInspector]
    public Transform myTransform;

    /// <summary>
    /// Level data for this bubble; RibandSilkDestroy reads its dyeColorIndex. It is cleared on
    /// reset.
    /// </summary>
    private PubbleInfo bubbleInfo;

    /// <summary>
    /// Slot directions in degrees with y up: 0 right, 60 up-right, 120 up-left, 180 left, 240
    /// down-left, 300 down-right.
    /// </summary>
    protected float[] adjacentObjectsAngles = new float[]
    {
        0, 60, 120, 180, 240, 300
    };

    private Animator myAnimator;

    /// <summary>
    /// Neighbour per direction slot, or null. CalculateAdjacentObjects fills it and also writes
    /// this bubble into each neighbour's opposite slot, so links stay two-way.
    /// </summary>
    public BubbleBaseScript[] adjacentPlayObjects;

    /// <summary>
    /// Layers that the neighbour raycasts can hit.
    /// </summary>
    public LayerMask pubbleLayerMask;

    /// <summary>
    /// Centre-to-centre step along a row, copied in Start from BubbleGenerate;
    /// AdjustMyObjectPosition uses half of it for diagonal slots.
    /// </summary>
    protected float bubble_width;

    protected float bubble_margin;

    /// <summary>
    /// Vertical step between rows, read in Start from BubbleGenerate.markMoveUnit.
    /// </summary>
    protected float bubble_unit;

    /// <summary>
    /// Horizontal limits that a snapped bubble centre may not pass; Start sets them to -3.6 and
    /// 3.6.
    /// </summary>
    protected float left_margin;

    protected float right_margin;

    /// <summary>
    /// Optional child MoveRule that plays the push motion for OrderMoveBubble.
    /// </summary>
    private MoveRule ruleScript = null;

    /// <summary>
    /// Set once this bubble has joined the current push wave, so OrderMoveBubble cannot re-enter it
    /// through the cyclic neighbour graph; ResetMoveState clears it.
    /// </summary>
    private bool isOrderMove = false;

    /// <summary>
    /// Lets PlayCollideEffect run once per bubble until ResetBubbleState clears it.
    /// </summary>
    private bool isPlayingScaleAnimation = false;

    private bool hasBreath = false;

    public bool isMarkBurst = false;//只对普通泡泡用，表示已经被打标签

    public bool isConnected = false;//表示这个泡泡与可见泡泡连接

    /// <summary>
    /// Only ResetBubbleState clears this, so it has to be called before each new
    /// TracePubbleIsConnection pass or the walk stops at once.
    /// </summary>
    private bool isTrancingConnecte = false;//判断是否被遍历过

    public bool isDropping = false;//当前泡泡在掉落中

    [HideInInspector]
    public int bubbleBottomMgr_Row = -1;

    /// <summary>
    /// ExtraDrop sets this so that PlayBurstEffect uses the win burst and skips the trail effect.
    /// </summary>
    private bool isPopMark = false;//如果是弹出，则视觉效果不同

    private GameObject bossSnowBubble = null;//boss一开始的雪泡泡对象

    private float animSpeed = 0;//雪泡泡的动画速度 用于保存和恢复

    private PubbleColorType lastType;//记录泡泡最后的类型，用与从雪泡中恢复时使用

    [HideInInspector]
    public bool isCheckSpecialBubble = false;

    private GameObject cloudOb; //boss3创建的云

    public int dyeColorIndex = 0;

    public override string getPoolObjectType()
    {
        return(bubblePoolType);
    }

    /// <summary>
    /// Returns a pooled bubble to its placed state: colliders and sprite back on, tweens stopped,
    /// scale and type restored, bookkeeping flags and neighbours cleared. The rigidbody is left
    /// non-kinematic without gravity but frozen on every axis, which undoes the changes made by
    /// DropBubble and ExtraDrop.
    /// </summary>
    public override void resetObject()
    {
        SphereCollider bubbleColider = GetComponent<SphereCollider>();
        if(null != bubbleColider)
        {
            bubbleColider.enabled = true;
        }else
        {
           Debug.LogError("泡泡没碰撞起了！");
        }
        
        Rigidbody myBody = GetComponent<Rigidbody>();
        if(null != myBody)
        {
            myBody.isKinematic = false;
            myBody.useGravity = false;
        }else
        {
            Debug.LogError("泡泡刚体没了!");
        }
        
        SpriteRenderer bright = GetComponentInChildren<SpriteRenderer>();
        if (null != bright)
        {
            bright.enabled = true;
            // Puts the sprite back on BubbleGenerate's default material.
            bright.material = BubbleGenerate.Instance.DefalutSpriteMaterial;
        }
        
        // Stops any scale or fade tween left from a burst or drop before the scale is reset, so
        // the tween cannot overwrite the reset value.
        iTween.Stop(gameObject);

        gameObject.transform.localScale = originalScale;

        bubbleBottomMgr_Row = -1;

        // Drops this bubble from the bottom tracker before reuse; the burst and drop paths call
        // remove as well.
        ManageBottomBubble.Instance.remove(this);

        isMarkBurst = false;

        isConnected = false;

        isDropping = false;

        // Undoes the type override made by Boss1SnowAction or Boss3Action.
        baseBubbleType = originalBaseBubbleType;

        adjacentPlayObjects = null;

        myAnimator = GetComponent<Animator>();

        isPopMark = false;

        bubbleInfo = null;

        isFrozenBubble = false;

        myTransform = gameObject.transform;

        // Starts with no neighbours; links are built again by CalculateAdjacentObjects once the
        // bubble is placed.
        adjacentPlayObjects = new BubbleBaseScript[adjacentObjectsNumber];

        // A placed bubble is pinned on every position and rotation axis; DropBubble and ExtraDrop
        // loosen this to let it fall.
        rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY
            | RigidbodyConstraints.FreezePositionZ
            | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY
            | RigidbodyConstraints.FreezeRotationZ;

        // Wheel bubbles have child box colliders that DropBubble turns off; they are turned back
        // on here.
        if(baseBubbleType == PubbleColorType.PUBBLE_ROTATE_WHEEL_TYPE)
        {
            BoxCollider[] boxObjs = GetComponentsInChildren<BoxCollider>(); 
            foreach(BoxCollider box in boxObjs)
            {
                box.enabled = true;
            }
        }
    }

    /// <summary>
    /// Frees gObj to the pool after delay seconds. The coroutine runs on this component even when
    /// gObj is another object, and Unity cannot start a coroutine on an inactive object, so an
    /// inactive bubble is left untouched.
    /// </summary>
    public void DestroyBubbleWithPool(GameObject gObj,float delay = 0)
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(DelayHiddenBubble(gObj,delay));
        }
    }

    /// <summary>
    /// Removes gObj from the bottom tracker at once and frees it only after the wait. If this
    /// object is deactivated during the wait, Unity stops the coroutine before the free.
    /// </summary>
    IEnumerator DelayHiddenBubble(GameObject gObj, float time)
    {
        ManageBottomBubble.Instance.remove(gObj.GetComponent<BubbleBaseScript>());
        yield return new WaitForSeconds(time);
        ObjectPoolManager.getInstance().freeGameObject(gObj);

    }

    public PubbleInfo BubbleInfo
    {
        set
        {
            bubbleInfo = value;
        }

        get
        {
            return bubbleInfo;
        }
    }

    /// <summary>
    /// Caches components and baseline values once per instance. Pooled reuse goes through
    /// resetObject, which reads some of them again. originalBaseBubbleType is taken here so it
    /// keeps the prefab's type.
    /// </summary>
    void Awake()
    {
        myAnimator = GetComponent<Animator>();

        myTransform = transform;

        adjacentPlayObjects = new BubbleBaseScript[adjacentObjectsNumber];
        ruleScript = GetComponentInChildren<MoveRule>();

        originalScale = gameObject.transform.lossyScale;
        originalBaseBubbleType = baseBubbleType;
    }

    /// <summary>
    /// Reads grid spacing from BubbleGenerate in Start, not Awake; the side margins are fixed at
    /// ±3.6.
    /// </summary>
    void Start()
    {
        bubble_width = BubbleGenerate.bubble_width; 
        bubble_unit = BubbleGenerate.Instance.markMoveUnit;
        left_margin = -3.6f;
        right_margin = 3.6f;
    }

    /// <summary>
    /// 计算邻近的泡泡
    /// </summary>
    public void CalculateAdjacentObjects()
    {
        // Raycasts in each of the six directions, stores the hit and writes this bubble into the
        // neighbour's opposite slot (i+3 for i<3, i-3 otherwise). Example: a neighbour found in
        // slot 1 (60°) gets this bubble in its slot 4 (240°).
        for (int i = 0; i < adjacentObjectsNumber; i++)
        {
            //将数组置空
            adjacentPlayObjects[i] = null;

            BubbleBaseScript neighbourObject = GetObjectInTheDirection(adjacentObjectsAngles[i]);

            adjacentPlayObjects[i] = neighbourObject;
            if (neighbourObject)
            {
                if (i < 3)
                {
                    neighbourObject.adjacentPlayObjects[i + 3] = this;
                }
                else
                {
                    neighbourObject.adjacentPlayObjects[i - 3] = this;
                }
            }
        }
    }

    /// <summary>
    /// 获得某个角度方向的，并返回与我相邻的泡泡脚本
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    BubbleBaseScript GetObjectInTheDirection(float angle)
    {
        // Casts a ray of length maxDistance from this centre in the XY plane and returns the first
        // hit on pubbleLayerMask if it is tagged "Play Object". A hit with any other tag prints
        // its name and returns null. The ray starts inside this bubble's own collider, which
        // Physics.Raycast does not report.
        RaycastHit hit;

        float radianAngle = angle * Mathf.Deg2Rad;

        // Unit direction for the angle: 0° gives (1,0,0) and 120° gives about (-0.5,0.866,0).
        Vector3 dir = new Vector3(Mathf.Cos(radianAngle), Mathf.Sin(radianAngle), 0);

        if (Physics.Raycast(transform.position, dir, out hit, maxDistance, pubbleLayerMask))
        {
            if (hit.collider.gameObject.tag == "Play Object")
            {
                return hit.collider.gameObject.GetComponent<BubbleBaseScript>();
            }
            else
            {
                print(hit.collider.gameObject.name);
            }
        }

        return null;
    }

    /// <summary>
    /// 告诉相邻的泡泡，把我从相邻数组中移除
    /// </summary>
    public void RemoveMeFromNeighbourAdjacentObjects()
    {
        // Clears this bubble from each neighbour's opposite slot, with the same i±3 pairing that
        // CalculateAdjacentObjects uses; this bubble's own array is left as it is. Guards against
        // a null or shorter array before indexing.
        for (int i = 0; i < adjacentObjectsNumber; i++)
        {
            if (adjacentPlayObjects != null && i < adjacentPlayObjects.Length)
            {
                if (adjacentPlayObjects[i])
                {
                    if (i < 3)
                    {
                        adjacentPlayObjects[i].adjacentPlayObjects[i + 3] = null;
                    }
                    else
                    {
                        adjacentPlayObjects[i].adjacentPlayObjects[i - 3] = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when this is a plain colour bubble (at or below PUBBLE_RED_TYPE in enum order) and some
    /// neighbour has exactly the same type; special types always return false.
    /// </summary>
    public bool IsExitSameColor()
    {
        if(baseBubbleType <= PubbleColorType.PUBBLE_RED_TYPE )
        {
            foreach (BubbleBaseScript script in adjacentPlayObjects)
            {
                if (null != script && (script.baseBubbleType == baseBubbleType))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 与飞行泡泡碰撞后的事件处理
    /// </summary>
    /// <param name="otherBubble"></param>
    /// <param name="moveDir"></param>
    /// <param name="collidePos"></param>
    public void ICollideOtherBubble(GameObject otherBubble, Vector3 moveDir, Vector3 collidePos)
    {
        // Landing sequence for a shot that hit a bubble. The order matters: the bubble is
        // registered, then snapped to its slot, and only then are neighbours found, because the
        // raycasts start from the snapped position. The push wave, counting, effects and flashes
        // then read those neighbours.
        BubbleGenerate.Instance.AddToArrScript(this);

        //调整位置
        AdjustMyObjectPosition(otherBubble, collidePos);

        //计算相邻泡泡
        CalculateAdjacentObjects();

        //与我碰到的泡泡传递速度信息，产生反弹
        FirstCollideOtherObject(otherBubble, moveDir, collidePos);

        //播放与泡泡碰撞后的动画
        CountCollidedBubbleType(otherBubble);

        //执行碰撞后的效果
        ExecuteShootBubbleEffect(otherBubble);

        //检查为boss对象
        CheckBoss3Bubble();
        
        //检查是否为中央转轮对象
        BubbleGenerate.Instance.RotateWheelInScene();

        //掉标签的逻辑
        StartCoroutine(ShowLightAnimation(otherBubble));

        // A bubble that the effect above has already marked for burst is not added to the bottom
        // tracker.
        if(isMarkBurst == false)
        {
            ManageBottomBubble.Instance.insert(this);
        }
    }

    /// <summary>
    /// 碰到上方墙壁
    /// </summary>
    public void ICollideTopMargin()
    {
        // Same landing order as a bubble hit, but snapping into the top row. There is no push
        // wave, no count of the hit type and no light flash.
        BubbleGenerate.Instance.AddToArrScript(this);

        AdjustPositionCollideTop();

        CalculateAdjacentObjects();

        ExecuteBubbleEffectCollideTop();
        CheckBoss3Bubble();
        return;
    }

    void CheckBoss3Bubble()
    {
        // In the boss-3 fight, each neighbour under a cloud has its cloud removed and its real
        // type restored.
        if (PlayModelLogic.Instance.GetBossType() == 3)
        {
            foreach(BubbleBaseScript script in adjacentPlayObjects)
            {
                if(script != null && script.baseBubbleType == PubbleColorType.PUBBLE_BOSS3_CLOD_TYPE)
                {
                    script.BurstBoss3Bubble();
                }
            }
        }
    }

    /// <summary>
    /// 调整自己的位置
    /// </summary>
    /// <param name="collidedObt"></param>
    /// <param name="collidePos"></param>
    protected void AdjustMyObjectPosition(GameObject collidedObt, Vector3 collidePos)
    {
        // A hit on a rotating wheel's line box is placed by the wheel's BubbleRollScript.
        // Otherwise the slot is chosen from where this bubble sits relative to the bubble it hit.
        if (collidedObt.tag == "WheelLineBox")
        {
            BubbleRollScript rollScrpit = collidedObt.GetComponentInParent<BubbleRollScript>();
            if (rollScrpit != null)
            {
                rollScrpit.AdjustShootBubblePosition(collidedObt, myTransform.gameObject, collidePos);
            }
        }
        else
        {
            Vector3 collidedObtPos = collidedObt.transform.position;
            Vector3 myObtPos = myTransform.position;
            float xObtPos;
            float yObtPos;

            // Shot on the left of the hit bubble. The y gap picks the case: more than a third of
            // bubble_width above gives up-left (half a step left, one row up), within a third
            // gives the same row one full step left, and anything else gives down-left. Example
            // with bubble_width 0.6 and bubble_margin taken as 0: hit at (0,0), shot at
            // (-0.5,0.1), |0.1| < 0.2, so the slot is (-0.6,0).
            if (myObtPos.x < collidedObtPos.x)
            {
                if (myObtPos.y - collidedObtPos.y > bubble_width / 3)
                {
                    xObtPos = collidedObtPos.x - bubble_width / 2 - bubble_margin / 2;
                    yObtPos = collidedObtPos.y + bubble_unit;
                }
                else if (Mathf.Abs(myObtPos.y - collidedObtPos.y) < bubble_width / 3)
                {
                    xObtPos = collidedObtPos.x - bubble_width - bubble_margin;
                    yObtPos = collidedObtPos.y;

                    // A same-row slot past the left edge, or one where the hit bubble already has
                    // a left neighbour (slot 3), falls back to down-left.
                    if (xObtPos < left_margin || collidedObt.GetComponent<BubbleBaseScript>().adjacentPlayObjects[3] != null)
                    {
                        xObtPos = collidedObtPos.x - bubble_width / 2 - bubble_margin / 2;
                        yObtPos = collidedObtPos.y - bubble_unit;
                    }
                }
                else
                {
                    xObtPos = collidedObtPos.x - bubble_width / 2 - bubble_margin / 2;
                    yObtPos = collidedObtPos.y - bubble_unit;

                    // A down-left slot past the left edge is mirrored to down-right when the hit
                    // bubble has no neighbour in slot 5 (down-right).
                    if (xObtPos < left_margin && collidedObt.GetComponent<BubbleBaseScript>().adjacentPlayObjects[5] == null)
                    {
                        xObtPos = collidedObtPos.x + bubble_width / 2 + bubble_margin / 2;
                    }
                }
            }
            else
            {
                // Mirror of the left-side cases for a shot on or to the right of the hit bubble.
                if (myObtPos.y - collidedObtPos.y > bubble_width / 3)
                {
                    xObtPos = collidedObtPos.x + bubble_width / 2 + bubble_margin / 2;
                    yObtPos = collidedObtPos.y + bubble_unit;
                }
                else if (Mathf.Abs(myObtPos.y - collidedObtPos.y) < bubble_width / 3)
                {
                    xObtPos = collidedObtPos.x + bubble_width + bubble_margin;
                    yObtPos = collidedObtPos.y;
                    // A same-row slot past the right edge, or one where slot 0 of the hit bubble
                    // is taken, falls back to down-right.
                    if (xObtPos > right_margin || collidedObt.GetComponent<BubbleBaseScript>().adjacentPlayObjects[0] != null)
                    {
                        xObtPos = collidedObtPos.x + bubble_width / 2 + bubble_margin / 2;
                        yObtPos = collidedObtPos.y - bubble_unit;
                    }
                }
                else
                {
                    xObtPos = collidedObtPos.x + bubble_width / 2 + bubble_margin / 2;
                    yObtPos = collidedObtPos.y - bubble_unit;

                    // A down-right slot past the right edge is mirrored to down-left when slot 4
                    // (down-left) of the hit bubble is empty.
                    if (xObtPos > right_margin && collidedObt.GetComponent<BubbleBaseScript>().adjacentPlayObjects[4] == null)
                    {
                        xObtPos = collidedObtPos.x - bubble_width / 2 - bubble_margin / 2;
                    }
                }
            }

            // Uses the parent's z so all placed bubbles share one depth and the XY neighbour
            // raycasts can reach them.
            Vector3 parentPos = myTransform.parent.position;
            Vector3 resultPos = new Vector3(xObtPos, yObtPos, parentPos.z);
            myTransform.position = resultPos;
        }
    }

    void AdjustPositionCollideTop()
    {
        // Snaps to the first top-row slot whose x lies within 0.365 of this bubble's local x, and
        // clamps to the end slots when x is beyond either one. The values from GetCorrectPosition
        // are compared with and written to localPosition, so they act as parent-local positions.
        float flyBall_xPos = gameObject.transform.localPosition.x;

        Vector3 corrVector3 = Vector3.zero;
        for (int i = 0; i < BubbleGenerate.rowPubbleNum; i++)
        {
            Vector3 worldPos = BubbleGenerate.Instance.GetCorrectPosition(i);
            
            if (Mathf.Abs(flyBall_xPos - worldPos.x) < 0.365f)
            {
                corrVector3 = worldPos;
                break;
            }
        }
        if(flyBall_xPos > BubbleGenerate.Instance.GetCorrectPosition(BubbleGenerate.rowPubbleNum - 1).x)
        {
            corrVector3 = BubbleGenerate.Instance.GetCorrectPosition(BubbleGenerate.rowPubbleNum - 1);
        }else if (flyBall_xPos < BubbleGenerate.Instance.GetCorrectPosition(0).x)
        {
            corrVector3 = BubbleGenerate.Instance.GetCorrectPosition(0);
        }

        gameObject.transform.localPosition = corrVector3;
    }

    /// <summary>
    /// 判定类型就是执行相应的效果
    /// </summary>
    /// <param name="otherBubble"></param>
    private bool ExecuteShootBubbleEffect(GameObject otherBubble)
    {
        // Dispatches on this shot bubble's type. Plain colours run the normal match logic and,
        // when the hit bubble is a drop prop (thunder, snow, breed, dye, assimilate, fire), also
        // fire that prop. Cross, fire and crush props run their own effect, while colour and
        // lock-line props act on the hit bubble. Other types do nothing, and the method always
        // returns true.
        bool result = true;

        switch (baseBubbleType)
        {
            case PubbleColorType.PUBBLE_YELLOW_TYPE:
            case PubbleColorType.PUBBLE_ORANGE_TYPE:
            case PubbleColorType.PUBBLE_CYAN_TYPE:
            case PubbleColorType.PUBBLE_PURPLE_TYPE:
            case PubbleColorType.PUBBLE_BLUE_TYPE:
            case PubbleColorType.PUBBLE_GREEN_TYPE:
            case PubbleColorType.PUBBLE_RED_TYPE:
                {
                    // Expects otherBubble to carry BubbleBaseScript, and a drop-prop bubble to
                    // also carry BubbleDropScript.
                    BubbleBaseScript colldScprint = otherBubble.GetComponent<BubbleBaseScript>();

                    if ((PubbleColorType.PUBBLE_THUNDER_TYPE == colldScprint.baseBubbleType) ||
                        (PubbleColorType.PUBBLE_SNOW_TYPE == colldScprint.baseBubbleType) ||
                        (PubbleColorType.PUBBLE_DROP_BREED_TYPE == colldScprint.baseBubbleType) ||
                        ((PubbleColorType.PUBBLE_DROP_DYE_TYPE == colldScprint.baseBubbleType)) ||
                        ((PubbleColorType.PUBBLE_DROP_ASSIM_TYPE == colldScprint.baseBubbleType)) ||
                        (PubbleColorType.PUBBLE_DROP_FIRE_TYPE == colldScprint.baseBubbleType))

                    {
                        BubbleNomalScript normalScript = gameObject.GetComponent<BubbleNomalScript>();
                        normalScript.NormalPubbleCollideOther();

                        BubbleDropScript dropScript = otherBubble.GetComponent<BubbleDropScript>();
                        dropScript.ExefunctionDropProp();

                    }
                    else
                    {
                        BubbleNomalScript normalScript = gameObject.GetComponent<BubbleNomalScript>();
                        normalScript.NormalPubbleCollideOther();
                    }
                }
                break;
            case PubbleColorType.PUBBLE_CROSS_TYPE:
            case PubbleColorType.PUBBLE_FIRE_TYPE:
            case PubbleColorType.PUBBLE_CRUSH_PROP_TYPE:
                {
                    BubblePropScript propScript = gameObject.GetComponent<BubblePropScript>();
                    propScript.PropExecuteFunction();
                }
                break;
            case PubbleColorType.PUBBLE_COLOR_TYPE:
                {
                    BubblePropScript propScript = gameObject.GetComponent<BubblePropScript>();
                    propScript.ExeColorFunction(otherBubble);
                }
                break;
            case PubbleColorType.PUBBLE_LOCK_LINE_TYPE:
                {
                    BubblePropScript propScript = gameObject.GetComponent<BubblePropScript>();
                    propScript.ExfunLockLine(otherBubble);
                }
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// 碰到上墙壁的效果
    /// </summary>
    private void ExecuteBubbleEffectCollideTop()
    {
        // Top-wall counterpart of ExecuteShootBubbleEffect: with no hit bubble, the colour prop
        // uses ExeFunctionCollideTop and the crush prop is not handled.
        switch (baseBubbleType)
        {
            case PubbleColorType.PUBBLE_YELLOW_TYPE:
            case PubbleColorType.PUBBLE_ORANGE_TYPE:
            case PubbleColorType.PUBBLE_CYAN_TYPE:
            case PubbleColorType.PUBBLE_PURPLE_TYPE:
            case PubbleColorType.PUBBLE_BLUE_TYPE:
            case PubbleColorType.PUBBLE_GREEN_TYPE:
            case PubbleColorType.PUBBLE_RED_TYPE:
                {
                    BubbleNomalScript normalScript = gameObject.GetComponent<BubbleNomalScript>();
                    normalScript.NormalPubbleCollideOther();
                }
                break;
            case PubbleColorType.PUBBLE_CROSS_TYPE:
            case PubbleColorType.PUBBLE_FIRE_TYPE:
                {
                    BubblePropScript propScript = gameObject.GetComponent<BubblePropScript>();
                    propScript.PropExecuteFunction();
                }
                break;
            case PubbleColorType.PUBBLE_COLOR_TYPE:
                {
                    BubblePropScript propScript = gameObject.GetComponent<BubblePropScript>();
                    propScript.ExeFunctionCollideTop();
                }
                break;
                //撞墙后 音符自动消失
            case PubbleColorType.PUBBLE_LOCK_LINE_TYPE:
                {
                    // Frees the lock-line bubble to the pool with no delay and takes it off the
                    // bottom tracker.
                    DestroyBubbleWithPool(gameObject, 0);
                    ManageBottomBubble.Instance.remove(this);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 相应碰撞类型加类型数量
    /// </summary>
    /// <param name="otherBubble"></param>
    private void CountCollidedBubbleType(GameObject otherBubble)
    {
        // Reports the hit bubble's type to BubbleGenerate.
        BubbleBaseScript collidedScript = otherBubble.GetComponent<BubbleBaseScript>();

        BubbleGenerate.Instance.CheckCollidedBubble(collidedScript.baseBubbleType);
    }

    /// <summary>
    /// 泡泡与泡泡碰撞后的反弹处理
    /// </summary>
    /// <param name="otherObject"></param>
    /// <param name="shootDir"></param>
    /// <param name="cantractPos"></param>
    private void FirstCollideOtherObject(GameObject otherObject, Vector3 shootDir, Vector3 cantractPos)
    {
        // Records the landing point, clears every bubble's move flag so the new wave can visit
        // them, then starts the wave from this bubble at CollideParam.originSpeed along the shot
        // direction.
        BubbleGenerate.Instance.targetPosition = myTransform.position;
        
        RestoreAllBubbleMoveState();

        OrderMoveBubble(CollideParam.Instance.originSpeed, shootDir);
    }

    /// <summary>
    /// Spreads a push outward. This bubble plays its move, then the speed drops by speedCut; if it
    /// is still at least limitSpeed, it passes on to up to three neighbours around the push
    /// direction. Each neighbour gets the speed scaled by the cosine of the angle between the push
    /// and the line to that neighbour, and that line becomes its new direction. isOrderMove lets
    /// each bubble move once per wave and ends the recursion.
    /// </summary>
    public void OrderMoveBubble(float tmpMySpeed, Vector3 tmpMyDir)
    {
        if (isOrderMove)
        {
            return;
        }
        isOrderMove = true;
        if (ruleScript != null && gameObject.activeSelf) {

            ruleScript.StartMoveThread(tmpMyDir, tmpMySpeed);
        }
        // Example with originSpeed 10, speedCut 3 and limitSpeed 2: the first bubble moves at 10,
        // the next ring at up to 7 and the ring after at up to 4. That last ring passes nothing
        // on, since 4-3=1 is below 2.
        tmpMySpeed -= CollideParam.Instance.speedCut;
        if (tmpMySpeed < CollideParam.Instance.limitSpeed)
        {
            return;
        }

        tmpMyDir = new Vector3(tmpMyDir.x, tmpMyDir.y, 0);
        // Turns the direction into a 0–360° heading from +x. Vector3.Angle only gives 0–180, so a
        // downward direction uses the angle from -x plus 180. Example: (0,-1) gives 90+180=270,
        // and (1,-1) gives 135+180=315.
        float angle = Vector3.Angle(Vector3.right, tmpMyDir);
        if (tmpMyDir.y < 0)
        {
            angle = Vector3.Angle(Vector3.left, tmpMyDir) + 180;
        }

        // Each 60° sector of heading maps to a fixed triple of neighbour slots. Example: 315°
        // falls in (270,330], so slots 4, 5 and 0 are pushed.
        int[] adjacentIndexes = new int[3];
        if (angle <= 30 || angle > 330)
        {
            adjacentIndexes[0] = 5;
            adjacentIndexes[1] = 0;
            adjacentIndexes[2] = 1;
        }
        else if (angle > 30 && angle <= 90)
        {
            adjacentIndexes[0] = 0;
            adjacentIndexes[1] = 1;
            adjacentIndexes[2] = 2;
        }
        else if (angle > 90 && angle <= 150)
        {
            adjacentIndexes[0] = 1;
            adjacentIndexes[1] = 2;
            adjacentIndexes[2] = 3;
        }
        else if (angle > 150 && angle <= 210)
        {
            adjacentIndexes[0] = 2;
            adjacentIndexes[1] = 3;
            adjacentIndexes[2] = 4;
        }
        else if (angle > 210 && angle <= 270)
        {
            adjacentIndexes[0] = 3;
            adjacentIndexes[1] = 4;
            adjacentIndexes[2] = 5;
        }
        else if (angle > 270 && angle <= 330)
        {
            adjacentIndexes[0] = 4;
            adjacentIndexes[1] = 5;
            adjacentIndexes[2] = 0;
        }

        for (int i = 0; i < adjacentIndexes.Length; i++)
        {
            int index = adjacentIndexes[i];
            if (adjacentPlayObjects[index] != null)
            {
                BubbleBaseScript script = adjacentPlayObjects[index];
                // Unit vector from this bubble to the neighbour; it becomes the neighbour's push
                // direction.
                Vector3 dirInter = (script.GetPosition() - myTransform.position).normalized;

                // The angle is converted to radians for Mathf.Cos. Example: pushing along 0° with
                // a neighbour in slot 1 (60°) gives cos 60° = 0.5, so that neighbour gets half the
                // speed.
                float angleDir = Vector3.Angle(dirInter, tmpMyDir) / 180 * Mathf.PI;
                float powerAngleDir = Mathf.Cos(angleDir);
                float mySpeed = tmpMySpeed * powerAngleDir;

                script.OrderMoveBubble(Mathf.Abs(mySpeed), dirInter);
            }
        }
    }

    /// <summary>
    /// Stops the child mover only if this bubble moved in the last wave, then frees it to join the
    /// next one.
    /// </summary>
    public void ResetMoveState()
    {
        if (ruleScript != null && isOrderMove)
        {
            ruleScript.StopMoveCoroutine();
        }
        isOrderMove = false;
    }

    private void RestoreAllBubbleMoveState()
    {
        // Visits every registered script and skips null entries.
        foreach (BubbleBaseScript script in BubbleGenerate.Instance.allBubbleScriptsArr)
        {
            if (null != script)
            {
                script.ResetMoveState();
            }
        }
    }

    /// <summary>
    /// 通知自己播放爆炸效果
    /// </summary>
    public void PlayCollideEffect()
    {
        // Recursively spreads a hit through a same-colour cluster. This bubble is marked for burst
        // (or, if frozen, only thawed and left unmarked) and counted. Each neighbour that matches
        // the shot type repeats the process, and other neighbours only get the scale animation.
        // isPlayingScaleAnimation is set before the recursion, so back-links through the neighbour
        // graph stop at bubbles already handled.
        if (isPlayingScaleAnimation == false)
        {
            if (isFrozenBubble == false)
            {
                isMarkBurst = true;
            }
            else
            {
                BecomeNormalBubble();
            }
            PlayScaleAnimation();
            isPlayingScaleAnimation = true;
            //被打中的泡泡数量加 1
            BubbleGenerate.Instance.AddBurstCount();
            for (int i = 0; i < adjacentObjectsNumber; i++)
            {
                BubbleBaseScript script = adjacentPlayObjects[i];
                if (null != script)
                {
                    if (script.baseBubbleType == BubbleGenerate.Instance.GetShootBubbleType())
                    {
                        script.PlayCollideEffect();
                    }
                    else
                    {
                        script.PlayScaleAnimation();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 将遍历过的，相通的泡泡做标记
    /// </summary>
    public void IterationSameBubble(PubbleColorType colorType)
    {
        // Flood fill over neighbours of colorType that sets isMarkBurst and adds to the burst
        // count once per bubble. The flag is set before recursing, so cycles end. Starting on an
        // already marked bubble does nothing, and the starting bubble is counted whatever its own
        // type is.
        if (!isMarkBurst)
        {
            isMarkBurst = true;
            BubbleGenerate.Instance.AddBurstCount();
            for (int i = 0; i < adjacentObjectsNumber; i++)
            {
                BubbleBaseScript script = adjacentPlayObjects[i];
                if (null != script)
                {
                    if (script.baseBubbleType == colorType)
                    {
                        script.IterationSameBubble(colorType);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    void PlayScaleAnimation()
    {
    }

    IEnumerator PlayScale()
    {
        if (myAnimator != null)
        {
            myAnimator.enabled = false;
        }

        iTween.PunchScale(gameObject, new Vector3(maxDistance, -maxDistance, 0.2f), 0.8f);

        yield return new WaitForSeconds(0.8f);

        if (myAnimator != null)
        {
            myAnimator.enabled = true;
        }
    }


    public void ShowBreathe()
    {
        // Turns on the idle animator once, and only when the bubble is below world y 6.4; a bubble
        // higher up stays off until a later call finds it lower.
        if (hasBreath == false && myAnimator != null)
        {
            float playY = myTransform.position.y;
            if (playY < 6.4f)
            {
                hasBreath = true;
                myAnimator.enabled = true;
            }
        }

    }

    public bool GetBurstState()
    {
        return isMarkBurst;
    }

    //放置普通泡泡的爆炸
    public void SimpleBurst()
    {
        // Immediate burst with no delay or swell: counts the shot, fires the ribbon effect when
        // due, plays the burst effect, frees the object to the pool and takes it off the bottom
        // tracker.
        StrikeManager.Instance.CountShootNum();
        RibandSilkDestroy();
        PlayBurstEffect();
        DestroyBubbleWithPool(gameObject, 0f);
        ManageBottomBubble.Instance.remove(this);
    }



    public void BurstBubble()
    {
        // Refuses to run on an inactive object or a disabled component, because the delayed free
        // below needs a coroutine on this object.
        if (gameObject.activeSelf == false)
        {
            Debug.LogError("BurstBubble after it's disabled！");
            return;
        }

        if (enabled == false)
        {
            Debug.LogError("BurstBubble after it's disabled！");
            return;
        }

        //当前打掉泡泡数+1
        StrikeManager.Instance.CountShootNum();


        RibandSilkDestroy();

        // Fire-drop bubble: if its prop has not fired yet, it is unregistered, bursts and fires
        // the prop. In every case it adds a trail and returns to the pool.
        if (baseBubbleType == PubbleColorType.PUBBLE_DROP_FIRE_TYPE)
        {
           
            BubbleDropScript script = GetComponent<BubbleDropScript>();

            if (script.GetDropFireState() == false)
            {
                BubbleGenerate.Instance.RemoveScript(this);
                PlayBurstEffect();
                script.ExefunctionDropProp();
            }
            DragTailEffect();
            DestroyBubbleWithPool(gameObject,0f);
            ManageBottomBubble.Instance.remove(this);
        }
        else if (baseBubbleType == PubbleColorType.PUBBLE_THUNDER_TYPE)
        {
            
            // Thunder bubble: fires its prop once in the same way, but this branch only adds the
            // trail and does not free the object itself.
            BubbleDropScript dropScript = GetComponent<BubbleDropScript>();
            if(dropScript.GetDropFireState() == false)
            {
                BubbleGenerate.Instance.RemoveScript(this);
                PlayBurstEffect();
                dropScript.ExefunctionDropProp();
            }
            DragTailEffect();
        }
        else if (baseBubbleType >= PubbleColorType.PUBBLE_HEART_TYPE && baseBubbleType <= PubbleColorType.PUBBLE_TIME_TYPE)
        {
            // Help bubbles (types from HEART through TIME in enum order) hand the burst to
            // BubbleHelpScript.
            BubbleHelpScript script = GetComponent<BubbleHelpScript>();
            script.BurstHelpBubble();

        }
        else
        {
            // Ordinary bubbles are unregistered at once, then swell by (1.15,1.25) over 0.18 s
            // starting at 0.09 s. The burst effect plays and the object goes back to the pool,
            // both after 0.18 s. resetObject later undoes the swell through originalScale.
            float delayTime = 0.18f;
            BubbleGenerate.Instance.RemoveScript(this);

            StartCoroutine(DelayPlayBurstEffect(delayTime));

            Hashtable ht = new Hashtable();
            ht.Add("amount", new Vector3(1.15f, 1.25f, 0));
            ht.Add("time", delayTime);
            ht.Add("delay", delayTime/2f);
            iTween.ScaleBy(gameObject, ht);

            // Money bubbles show the coin effect in place of the trail.
            if (baseBubbleType == PubbleColorType.PUBBLE_MONEY_TYPE)
            {
                PlayMoneyEffect();
            }
            else
            {
                DragTailEffect();
            }

            if (myTransform != null)
            {
                DestroyBubbleWithPool(gameObject, delayTime);
            }
            ManageBottomBubble.Instance.remove(this);
        }
    }
    IEnumerator DelayPlayBurstEffect(float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayBurstEffect();
    }
    /// <summary>
    /// 生成爆炸效果
    /// </summary>
    public void PlayBurstEffect()
    {
        // Places a burst object at this bubble's xy with z -5. Popped bubbles (isPopMark) use the
        // win burst; others use the normal burst plus a pooled trail effect that is loaded into
        // the pool when none is available.
        GameObject bursth = null;
        if (isPopMark)
        {
            bursth = ManagerPool.Instance.GetWinBurstObject();
        }
        else
        {
            bursth = ManagerPool.Instance.GetBurstObject();
            //生成拖尾的碰撞效果
            GameObject baoturuoEffect = ObjectPoolManager.getInstance().getGameObject("tuowei_effect");
            if (null == baoturuoEffect)
            {
                baoturuoEffect = ObjectPoolManager.getInstance().load("Animal_Effects/SlideEffect/tuowei", 10);
            }
            baoturuoEffect.transform.position = transform.position;
            SkillEnergyMove script = baoturuoEffect.GetComponent<SkillEnergyMove>();
            script.startMove();
        }
        if (null != bursth && null != myTransform)
        {
            Vector3 oldVector = transform.position;
            bursth.transform.position = new Vector3(oldVector.x, oldVector.y, -5f);
        }


    }

    public void SwitchCrySprite()
    {
    }

    private void RibandSilkDestroy()
    {
        // A plain colour bubble whose level data has dyeColorIndex equal to 1 triggers
        // BubbleGenerate's ribbon effect when it leaves the board; a bubble with no BubbleInfo
        // never does.
        if (null != bubbleInfo)
        {
            if (baseBubbleType <= PubbleColorType.PUBBLE_RED_TYPE)
            {
                if (bubbleInfo.dyeColorIndex == 1)
                {
                    BubbleGenerate.Instance.ExFunctionRabindEffect();
                }
            }
        }
    }

    public void BurstLimitBubble()
    {
        // Immediate burst that also unregisters from BubbleGenerate; unlike BurstBubble and
        // SimpleBurst, it does not count a shot.
        RibandSilkDestroy();

        BubbleGenerate.Instance.RemoveScript(this);
        PlayBurstEffect();
        DestroyBubbleWithPool(gameObject, 0f);
        ManageBottomBubble.Instance.remove(this);
    }


    public void SetConnectedState(bool state)
    {
        isConnected = state;
    }

    public bool GetConnectedState()
    {
        return isConnected;
    }

    /// <summary>
    /// 遍历找出连通泡泡
    /// </summary>
    public void TracePubbleIsConnection()
    {
        // Depth-first walk that sets isConnected on every reachable bubble not marked for burst.
        // Marked bubbles stop the walk, so they split a cluster. isTrancingConnecte keeps each
        // bubble to one visit until ResetBubbleState clears it.
        if (isTrancingConnecte || isMarkBurst)
        {
            return;
        }

        isTrancingConnecte = true;
        isConnected = true;
        for (int i = 0; i < adjacentObjectsNumber; i++)
        {
            if (adjacentPlayObjects[i])
            {
                adjacentPlayObjects[i].TracePubbleIsConnection();
            }
        }
    }

    /// <summary>
    /// 掉落泡泡
    /// </summary>
    public void DropBubble()
    {
        // Turns a placed bubble into a falling body. It unregisters the bubble and disables its
        // colliders so it falls through the others. It then turns on gravity, adds an upward
        // velocity of 3–5 (VelocityChange ignores mass) and frees x and y movement. Help bubbles
        // hand off to BubbleHelpScript. Money bubbles show the coin effect and are freed at once;
        // the rest go back to the pool after 2 s and fade over 1 s, unless they carry the boss-3
        // cloud type.
        StrikeManager.Instance.CountShootNum();
        isDropping = true;
        BubbleGenerate.Instance.RemoveScript(this);
        GetComponent<SphereCollider>().enabled = false;
        if (baseBubbleType == PubbleColorType.PUBBLE_ROTATE_WHEEL_TYPE)
        {
            BoxCollider[] boxObjs = GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider box in boxObjs)
            {
                box.enabled = false;
            }
        }
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        rigidbody.AddForce(new Vector3(0, Random.Range(3.0f, 5.0f), 0), ForceMode.VelocityChange);
        rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY
                | RigidbodyConstraints.FreezeRotationZ;

        if (baseBubbleType >= PubbleColorType.PUBBLE_HEART_TYPE && baseBubbleType <= PubbleColorType.PUBBLE_TIME_TYPE)
        {
            BubbleHelpScript script = GetComponent<BubbleHelpScript>();
            script.DropHelpBubble();
            SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.HELP_TYPE);
        }
        else
        {
            DestroyBubbleWithPool(gameObject, 2f);
            ManageBottomBubble.Instance.remove(this);
            if (baseBubbleType == PubbleColorType.PUBBLE_MONEY_TYPE)
            {
                PlayMoneyEffect();
                DestroyBubbleWithPool(gameObject, 0f);
                ManageBottomBubble.Instance.remove(this);
            }
            else
            {
                DragTailEffect();
                if (baseBubbleType != PubbleColorType.PUBBLE_BOSS3_CLOD_TYPE)
                {
                    iTween.FadeTo(gameObject, 0, 1);
                }
            }
        }
    }

    /// <summary>
    /// boss3掉下的云雾泡直接随机掉落
    /// </summary>
    /// <returns></returns>
    public IEnumerator ExtraDrop()
    {
        // Coroutine for a boss-3 cloud bubble thrown off the board. The start position is saved
        // first for the score popup. The bubble is launched with a random sideways (±3) and upward
        // (8.5–10.5) velocity, and after 1–1.5 s it bursts with the win effect and adds its score
        // at the saved point.
        Vector3 worldPos = gameObject.transform.position;
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        GetComponent<SphereCollider>().enabled = false;
        rigidbody.AddForce(new Vector3(Random.Range(-3f, 3f), Random.Range(8.5f, 10.5f), 0), ForceMode.VelocityChange);
        rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY
                | RigidbodyConstraints.FreezeRotationZ;
        float delayTime = Random.Range(1.0f, 1.5f);
        yield return new WaitForSeconds(delayTime);
        isPopMark = true;
        BurstBubble();

        PlayUIScript.Instance.AddBubbleSelfScoreWhenBust(BubbleGenerate.Instance.SurpBubbleScore, worldPos);
    }

    /// <summary>
    /// 消除逻辑只处理隐藏的情况，泡泡逻辑统一处理
    /// </summary>
    public void HiddenMe()
    {
        // Hides and unregisters the bubble; the object stays active and is not returned to the
        // pool here.
        GetComponent<SphereCollider>().enabled = false;
        GetComponentInChildren<SpriteRenderer>().enabled = false;
        BubbleGenerate.Instance.RemoveScript(this);
    }

    /// <summary>
    /// boss3云雾弹掉落
    /// </summary>
    public void BurstCollideEvent()
    {
        // Only disables the sphere collider and unregisters the bubble; the visuals are left
        // unchanged.
        GetComponent<SphereCollider>().enabled = false;
        BubbleGenerate.Instance.RemoveScript(this);
    }

    /// <summary>
    /// 变为标记泡
    /// </summary>
    /// <param name="markType"></param>
    public void ChangeBubbleToMarkBubble(PubbleColorType markType, bool showEffect = true)
    {
        // Replaces this bubble with a new pooled bubble of markType at the same local position.
        // The new bubble is tracked, takes this one's place in BubbleGenerate and links to its
        // neighbours by raycast. The old object leaves its layer before those raycasts run, then
        // loses its collider and goes back to the pool.
        if (isMarkBurst)
        {
            if (BubbleGenerate.Instance.markBurstAccount > 2)
            {
                //在该泡泡被标记时候，且标记计数已经达到3，此时无法再扩展新的标记泡泡，只能保留当前被标记泡泡的颜色为目标颜色继续传递
                return;
            }
        }

        if (showEffect)
        {
            ChangeBubbleEffect();
        }
        // The prefab index is the enum value minus one, so pubbleKindPrefabs has to follow
        // PubbleColorType order starting at value 1.
        GameObject prefeb = BubbleGenerate.Instance.pubbleKindPrefabs[(int)markType - 1];
        GameObject target = BubbleGenerate.createBubbleWithPool(prefeb);
        target.transform.parent = transform.parent;
        target.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
        BubbleBaseScript newBubbleScript = target.GetComponent<BubbleBaseScript>();
        ManageBottomBubble.Instance.insert(newBubbleScript);
        BubbleGenerate.Instance.ReplaceBaseScript(this, newBubbleScript);
        gameObject.layer = LayerMask.NameToLayer("Default");

        newBubbleScript.CalculateAdjacentObjects();
        GetComponent<SphereCollider>().enabled = false;
        DestroyBubbleWithPool(gameObject, 0f);
        ManageBottomBubble.Instance.remove(this);
    }

    private void ChangeBubbleEffect()
    {
        // Instantiates the switch effect from Resources at this bubble, at z -3 in front of it,
        // under the same parent.
        Object obj = Resources.Load("Animal_Effects/qiehuanEffect/qihuanxiaoguo");
        GameObject objEffect = Instantiate(obj) as GameObject;
        if (null != objEffect)
        {
            objEffect.transform.parent = transform.parent;
            Vector3 bubblePos = transform.position;
            objEffect.transform.position = new Vector3(bubblePos.x, bubblePos.y, -3f);
        }
    }

    public void ResetBubbleState()
    {
        // Clears the per-pass flags used by burst marking, connection tracing and
        // PlayCollideEffect, so the next pass can visit every bubble again.
        isMarkBurst = false;
        isConnected = false;
        isTrancingConnecte = false;
        isPlayingScaleAnimation = false;
    }

    public Vector3 GetPosition()
    {
        return myTransform.position;
    }

    /// <summary>
    /// 判断泡泡是否被销毁，处理实际存在但是游戏数组信息为null的情况
    /// </summary>
    /// <returns></returns>
    public bool IsValid()
    {
        return BubbleGenerate.Instance.CheckIsInTheArr(this);
    }

    /// <summary>
    /// 金币特效
    /// </summary>
    private void PlayMoneyEffect()
    {
        // Plays the coin sound and spawns the coin effect at this position with z -3.
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.MONEY_TYPE);
        Object obj = Resources.Load("Animal_Effects/jinbiEffcet/MoneyEffect");
        GameObject go = Instantiate(obj) as GameObject;
        go.transform.position = new Vector3(transform.position.x, transform.position.y, -3f);

    }

    /// <summary>
    /// 拖尾效果
    /// </summary>
    void DragTailEffect()
    {
        // Does nothing when myTransform is null.
        if (null != myTransform)
        {
            BubbleGenerate.Instance.GenerateDragTailEffect(myTransform.position);
        }
    }

    /// <summary>
    /// boss一开始的冰冻状态
    /// </summary>
    public void Boss1SnowAction()
    {
        // Covers the bubble with a snow overlay whose animator is paused, with the speed saved in
        // animSpeed. The real type is saved in lastType and the type reads as BOSS1_SNOW, so
        // colour matching no longer equals it until BurstBoss1SnowBubble restores both.
        Object obj = Resources.Load("Animal_Effects/BingdongEffect/BingdongPerfab");
        bossSnowBubble = Instantiate(obj) as GameObject;
        bossSnowBubble.transform.parent = gameObject.transform;
        bossSnowBubble.transform.localPosition = new Vector3(0, 0, -1.0f);

        Animator anim = bossSnowBubble.GetComponent<Animator>();
        animSpeed = anim.speed;
        anim.speed = 0f;
        lastType = baseBubbleType;
        baseBubbleType = PubbleColorType.PUBBLE_BOSS1_SNOW_TYPE;
    }

    //Boss1 -- 1 雪花 的爆炸
    public void BurstBoss1SnowBubble()
    {
        // Resumes the overlay animation and restores the type saved by Boss1SnowAction; it relies
        // on bossSnowBubble having been created.
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.ICE_TYPE);
        Animator anim = bossSnowBubble.GetComponent<Animator>();
        anim.speed = animSpeed;
        baseBubbleType = lastType;
    }

    /// <summary>
    /// 检测相邻的特殊泡泡
    /// </summary>
    public void CheckAdjactSpecialBubbles()
    {
        // For each neighbour that is not marked and not falling, a boss-1 snow bubble is thawed
        // and an ice bubble is thawed once into this bubble's colour. Nothing is thawed when this
        // bubble is itself a fire drop.
        foreach (BubbleBaseScript script in adjacentPlayObjects)
        {
            if (null != script && !script.isMarkBurst && !script.isDropping && baseBubbleType != PubbleColorType.PUBBLE_DROP_FIRE_TYPE)
            {
                if (script.baseBubbleType == PubbleColorType.PUBBLE_BOSS1_SNOW_TYPE)
                {
                    script.BurstBoss1SnowBubble();
                }
                else if (script.baseBubbleType == PubbleColorType.PUBBLE_DROP_ICE_TYPE && !script.isCheckSpecialBubble)
                {
                    script.isCheckSpecialBubble = true;
                    script.UnfreezeIceBubble(baseBubbleType);
                }
            }
        }
    }

    public void Boss3Action()
    {
        // Parents a cloud effect to the bubble and masks its type as BOSS3_CLOD, saving the real
        // type; CheckBoss3Bubble removes the cloud when a shot lands next to it.
        Object obj = Resources.Load("Animal_Effects/SlideEffect/BOSS3jineng_lizi");
        cloudOb = Instantiate(obj) as GameObject;
        cloudOb.transform.parent = transform;
        cloudOb.transform.localPosition = Vector3.zero;
        lastType = baseBubbleType;
        baseBubbleType = PubbleColorType.PUBBLE_BOSS3_CLOD_TYPE;
    }

    public void BurstBoss3Bubble()
    {
        // Destroys the cloud effect and restores the type saved by Boss3Action.
        Destroy(cloudOb);
        cloudOb = null;
        baseBubbleType = lastType;
    }

    /// <summary>
    /// 冰冻解除
    /// </summary>
    public void UnfreezeIceBubble(PubbleColorType burstType)
    {
        // Chooses a plain colour for the thawed bubble. It uses burstType if it lies in
        // YELLOW..RED, otherwise BubbleGenerate.markShootType if that is plain, otherwise a random
        // entry from GetRemainObjectPerfabs. Example: a neighbouring prop bubble passes a
        // non-colour type, so the current mark shoot type is used.
        if(burstType < PubbleColorType.PUBBLE_YELLOW_TYPE || burstType > PubbleColorType.PUBBLE_RED_TYPE)
        {
            burstType = BubbleGenerate.Instance.markShootType;
        }

        if (burstType < PubbleColorType.PUBBLE_YELLOW_TYPE || burstType > PubbleColorType.PUBBLE_RED_TYPE)
        {
            ArrayList freePubbleKind = BubbleGenerate.Instance.GetRemainObjectPerfabs();
            int randIndex = Random.Range(0, freePubbleKind.Count);
            // Each list entry is cast directly to PubbleColorType.
            burstType = (PubbleColorType)freePubbleKind[randIndex];
        }
         
        Object obj = Resources.Load("Animal_Effects/bingposuiEffect/bingdongxiaoguo");
        GameObject objEffect = Instantiate(obj) as GameObject;
        objEffect.transform.parent = myTransform.parent;
        objEffect.transform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, -1);
        // Replaces the ice bubble with the chosen colour and skips the switch effect, because the
        // shatter effect above is shown instead.
        ChangeBubbleToMarkBubble(burstType,false);
    }

    public void BecomeNormalBubble()
    {
        // Resumes the freeze overlay's animation and clears isFrozenBubble; it needs
        // bossSnowBubble from BecomeFrozenBubble.
        SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.ICE_TYPE);
        Animator anim = bossSnowBubble.GetComponent<Animator>();
        anim.speed = animSpeed;
        isFrozenBubble = false;
    }

    public void BecomeFrozenBubble()
    {
        // Works like Boss1SnowAction but keeps the real type and sets isFrozenBubble, so the
        // bubble still matches by colour and PlayCollideEffect thaws it instead of bursting it.
        Object obj = Resources.Load("Animal_Effects/BingdongEffect/BingdongPerfab");
        bossSnowBubble = Instantiate(obj) as GameObject;
        bossSnowBubble.transform.parent = gameObject.transform;
        bossSnowBubble.transform.localPosition = new Vector3(0, 0, -1.0f);

        Animator anim = bossSnowBubble.GetComponent<Animator>();
        animSpeed = anim.speed;
        anim.speed = 0f;
        isFrozenBubble = true;
    }

    public void ChangeMySelfColor(PubbleColorType color)
    {
        // Hides this bubble's sprite and parents a new pooled bubble of the given colour on top of
        // it at z -3, adding it to the bottom tracker; this bubble stays underneath.
        GameObject prefeb = BubbleGenerate.Instance.pubbleKindPrefabs[(int)color - 1];
        GameObject obj = BubbleGenerate.createBubbleWithPool(prefeb);
        if (null != obj)
        {
            GetComponentInChildren<SpriteRenderer>().enabled = false;
            Transform objTransform = obj.transform;
            Transform playTransform = gameObject.transform;
            objTransform.parent = playTransform;
            Vector3 worldPos = playTransform.position;
            objTransform.position = new Vector3(worldPos.x, worldPos.y, -3f);
            ManageBottomBubble.Instance.insert(obj.GetComponent<BubbleBaseScript>());
        }
    }

    IEnumerator ShowLightAnimation(GameObject otherObject)
    {
        // Waits one frame so the landing effects have run. Then, if flashes are on and this is a
        // plain colour bubble that did not hit a fire-drop or thunder bubble, it spawns a flicker
        // on each neighbour and on itself. The null check covers the hit object being destroyed
        // during that frame.
        yield return null;
        if (otherObject != null)
        {
            if (BubbleGenerate.Instance.IsNeedShowLight && (baseBubbleType <= PubbleColorType.PUBBLE_RED_TYPE))
            {
                BubbleBaseScript script = otherObject.GetComponent<BubbleBaseScript>();
                if (script.baseBubbleType != PubbleColorType.PUBBLE_DROP_FIRE_TYPE && script.baseBubbleType != PubbleColorType.PUBBLE_THUNDER_TYPE)
                {
                    foreach (BubbleBaseScript adScript in adjacentPlayObjects)
                    {
                        if (adScript != null)
                        {
                            var cloneObject = Instantiate(BubbleGenerate.Instance.FlickerGameObject) as GameObject;
                            cloneObject.transform.parent = adScript.transform.parent;
                            cloneObject.transform.position = adScript.transform.position;
                        }
                    }
                    var lightObject = Instantiate(BubbleGenerate.Instance.FlickerGameObject) as GameObject;
                    lightObject.transform.parent = myTransform.parent;
                    lightObject.transform.position = myTransform.transform.position;
                }
            }
        }
    }
}
