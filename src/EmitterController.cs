/*
 * Drives a character Animator from a requested action. The public Play methods and the finish
 * callbacks only write currentType, and Update copies it into the "Girl_Idl_State" integer
 * parameter when it differs from the last value applied. When a warning object is present, the
 * second idle and second shoot variants are used. Win and lose also hide the first bubble through
 * StrikeManager. Their finish callbacks then hand off to SlidePlayPanel or DialogManager and set a
 * no-action state. The single instance is exposed statically from Awake until DestroyInstance
 * clears it.
 */
using UnityEngine;

public class EmitterController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared only by DestroyInstance, so Instance is null before the component
    /// wakes and after that call.
    /// </summary>
    private static EmitterController m_Instance = null;

    public static EmitterController Instance
    {
        get
        {
            return m_Instance;
        }
    }

    private Animator myAnimator;
    /// <summary>
    /// Last action applied to the Animator; Update compares it with currentType every frame so the
    /// parameter is set only when the action changes.
    /// </summary>
    private GIRL_ACTION_TYPE actionType;
    private GIRL_ACTION_TYPE currentType;

    public GameObject IdlObject;
    public GameObject ShootObject;
    public GameObject WinObject;
    public GameObject LoseObject;

    void Awake()
    {
        m_Instance = this;
    }

	void Start () {
        myAnimator = GetComponent<Animator>();

	}
	
	// Update is called once per frame
	void Update () {
        // Both fields start at the enum's default value, so nothing is pushed until currentType
        // first changes.
        if (actionType != currentType)
        {
            actionType = currentType;
            switch (actionType)
            {
                case GIRL_ACTION_TYPE.GIRL_IDL1_ACTION_TYPE:
                    myAnimator.SetInteger("Girl_Idl_State",0);
                    break;
                case GIRL_ACTION_TYPE.GIRL_IDL2_ACTION_TYPE:
                    myAnimator.SetInteger("Girl_Idl_State", 1);
                    break;
                case GIRL_ACTION_TYPE.GIRL_SHOOT_ACTION_TYPE:
                    myAnimator.SetInteger("Girl_Idl_State", 2);
                    break;
                case GIRL_ACTION_TYPE.GIRL_WIN_ACTION_TYPE:
                    myAnimator.SetInteger("Girl_Idl_State", 3);
                    break;
                case GIRL_ACTION_TYPE.GIRL_LOSE_ACTION_TYPE:
                    myAnimator.SetInteger("Girl_Idl_State", 4);
                    break;
                case GIRL_ACTION_TYPE.GIRL_SHOOT_TWO_ACTION_TYPE:
                    myAnimator.SetInteger("Girl_Idl_State", 5);
                    break;
                // GIRL_NO_ACTION_TYPE ends up here and leaves the Animator parameter at its last
                // value; for example, after a win it stays at 3.
                default:
                    break;
            }
        }

	}


    public void ShootFinishAction()
    {
        // A shoot that finishes after a win or lose was requested must not pull the character back
        // to idle.
        if(currentType != GIRL_ACTION_TYPE.GIRL_WIN_ACTION_TYPE &&
            currentType != GIRL_ACTION_TYPE.GIRL_LOSE_ACTION_TYPE)
        {
            if(IsWarningState())
            {
                currentType = GIRL_ACTION_TYPE.GIRL_IDL2_ACTION_TYPE;
            }else
            {
                currentType = GIRL_ACTION_TYPE.GIRL_IDL1_ACTION_TYPE;
            }
        }
    }

    public void Idl1FinishAction()
    {

    }

    public void Idl2FinishAction()
    { }

    public void WinFinishAction()
    {
        SlidePlayPanel.Instance.CheckUnLockProp();
        // Setting the no-action state makes any later request count as a change, so it gets
        // applied.
        currentType = GIRL_ACTION_TYPE.GIRL_NO_ACTION_TYPE;
    }

    public void FailFinishAction()
    {
        DialogManager.PopLoseTipDialog();
        currentType = GIRL_ACTION_TYPE.GIRL_NO_ACTION_TYPE;
    }

    public void ReliveAction()
    {
        if(IsWarningState())
        {
            currentType = GIRL_ACTION_TYPE.GIRL_IDL2_ACTION_TYPE;
        }else
        {
            currentType = GIRL_ACTION_TYPE.GIRL_IDL1_ACTION_TYPE;
        }
    }

    public void PlayWinAnimation()
    {
        ChangeEmitterState(GIRL_ACTION_TYPE.GIRL_WIN_ACTION_TYPE);
        DataEyeManager.CountDataEyeEvent(Data_Count_Type.BARR_PLAY_WIN);
    }

    public void PlayFailAnimation()
    {
        ChangeEmitterState(GIRL_ACTION_TYPE.GIRL_LOSE_ACTION_TYPE);
        DataEyeManager.CountDataEyeEvent(Data_Count_Type.BARR_PLAY_FAIL);
    }

    public void PlayShootAnimation()
    {
        // The warning state selects the second shoot variant, matching the idle choice in
        // ShootFinishAction and ReliveAction.
        if (IsWarningState())
        {
            ChangeEmitterState(GIRL_ACTION_TYPE.GIRL_SHOOT_TWO_ACTION_TYPE);
        }else
        {
            ChangeEmitterState(GIRL_ACTION_TYPE.GIRL_SHOOT_ACTION_TYPE);
        }
        
    }

    private bool IsWarningState()
    {
        // The warning counts as on only while an active object with this exact name exists,
        // because GameObject.Find skips inactive objects.
        GameObject warning = GameObject.Find("jingjiehongbian(Clone)");
        if(warning != null)
        {
            return true;
        }
        return false;
    }

    private void ChangeEmitterState(GIRL_ACTION_TYPE type)
    {
        // Ending the round also hides StrikeManager's first bubble before the new action is
        // recorded.
        if(type == GIRL_ACTION_TYPE.GIRL_LOSE_ACTION_TYPE || type == GIRL_ACTION_TYPE.GIRL_WIN_ACTION_TYPE)
        {
            StrikeManager.Instance.HiddenFirstBubble();
        }
        currentType = type;
    }

    public static void DestroyInstance()
    {
        m_Instance = null;
    }


}
