/*
 * Shows the selected role's skill icon and charges it as bubbles are counted, then fires the
 * role's skill when pressed while full. Start reads the role's saved skill level to choose how
 * many counted bubbles fill the charge. AccumulateMorale advances the fill and sets the full state
 * with its effects, and SkillButtonAction consumes that state, resets the charge and either emits
 * a special bubble through StrikeManager or calls PlayModelLogic's role-specific function.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 角色的技能图标类。
/// </summary>
public class SkillButton : MonoBehaviour {

    /// <summary>
    /// 图标的图像。
    /// </summary>
    public UISprite skillSprite;

    /// <summary>
    /// 淡出的图片。
    /// </summary>
    public UISprite cullingSprite;

    /// <summary>
    /// Role and skill configuration for the role index chosen in RoleManager, loaded in Start.
    /// </summary>
    private RoleInfo roleInfo;

    private SkillLevelInfo skillLevelInfo;

    /// <summary>
    /// Set by AccumulateMorale when the charge completes and cleared by SkillButtonAction; presses
    /// while false do nothing.
    /// </summary>
    private bool isFull;

    /// <summary>
    /// Counted bubbles needed for a full charge, taken from skillDelays at the saved skill level.
    /// </summary>
    private int accumulateBubble;

    /// <summary>
    /// Bubbles counted since the skill was last used.
    /// </summary>
    private int memberBubble;

    #region 图标的按钮相关
    public UIButton buttonScript;

    public GameObject SkillEffectObject;

    public GameObject skillEnergyFullEffect;

    public GameObject skillReadyEffect;

    public GameObject skillUseHintAnim;
    #endregion

    public const int ChuyinAddTime = 10;

    public const int ChuyinAddStep = 5;

    // Use this for initialization
    void Start() {
        int roleIndex = RoleManager.Instance.RoleIndex;
        roleInfo = Configuration.GetCorrectRoleInfo(roleIndex);
        skillLevelInfo = Configuration.GetCorrectLevelInfo(roleIndex);

        // Builds the saved-level key from role index and skill id, e.g. role 2 and skill 5 give
        // "playrole2level5"; a missing key means level 0.
        string levelkey = "playrole" + roleInfo.roleIndex + "level" + skillLevelInfo.skillID;
        int playerSkillLevel = PlayerPrefs.GetInt(levelkey, 0);
        // Caps the saved level at LevelLimit so it stays within skillDelays; a saved 7 with a
        // limit of 5 reads index 5.
        playerSkillLevel = RoleCellInfo.LevelLimit < playerSkillLevel ? RoleCellInfo.LevelLimit : playerSkillLevel;
        accumulateBubble = skillLevelInfo.skillDelays[playerSkillLevel];

        StartCoroutine(ShowCorrectSkillIcon());
    }

    private IEnumerator ShowCorrectSkillIcon() {
        // Waits one frame before checking the level type in PlayModelLogic.
        yield return null;
        string iconString = roleInfo.roleSkillIcon;
        // A role's time-mode icon is used in time levels and its step-mode icon in step levels,
        // each only if defined; otherwise the default skill icon is used.
        if (!string.IsNullOrEmpty(roleInfo.timeSkillIcon) && PlayModelLogic.Instance.IsTimeType()) {
            iconString = roleInfo.timeSkillIcon;
        } else if (!string.IsNullOrEmpty(roleInfo.stepSkillIcon) && PlayModelLogic.Instance.IsStepType()) {
            iconString = roleInfo.stepSkillIcon;
        }
        skillSprite.spriteName = iconString;
        buttonScript.normalSprite = iconString;
        buttonScript.hoverSprite = iconString;
        buttonScript.pressedSprite = iconString;
    }

    public void SkillButtonAction() {
        if (isFull) {
            if (SkillEffectObject != null) {
                SkillEffectObject.SetActive(false);
            }
            if (this.skillEnergyFullEffect != null) {
                this.skillEnergyFullEffect.SetActive(false);
            }
            if (this.skillUseHintAnim != null) {
                this.skillUseHintAnim.SetActive(false);
            }
            if (this.skillReadyEffect != null) {
                this.skillReadyEffect.SetActive(true);
            }
            isFull = false;
            memberBubble = 0;
            cullingSprite.fillAmount = 0f;
            // Skill id 0 emits a color bubble, 2 fire, 3 lock-line and 4 cross; any other id
            // except 1 emits the empty type.
            PubbleColorType emitPubbleType = PubbleColorType.PUBBLE_EMPTY_TYPE;
            if (roleInfo.roleSkillID == 0) {
                emitPubbleType = PubbleColorType.PUBBLE_COLOR_TYPE;
            } else if (roleInfo.roleSkillID == 1) {
                // 处理btn.
                ChuyinSkillButton();
                // Returns before the StrikeManager calls, so this skill emits no bubble and does
                // not set IsSkillProp.
                return;
            } else if (roleInfo.roleSkillID == 2) {
                emitPubbleType = PubbleColorType.PUBBLE_FIRE_TYPE;
            } else if (roleInfo.roleSkillID == 3) {
                emitPubbleType = PubbleColorType.PUBBLE_LOCK_LINE_TYPE;
            } else if (roleInfo.roleSkillID == 4) {
                emitPubbleType = PubbleColorType.PUBBLE_CROSS_TYPE;
            }

            StrikeManager.Instance.ExecuteEmissionPropPubble(emitPubbleType);
            StrikeManager.Instance.IsSkillProp = true;
        }
    }

    private void ChuyinSkillButton() {
        PlayModelLogic.Instance.ExFunctionChuyinSkill();
    }

    public void AccumulateMorale() {
        // With a threshold of 20, the 10th bubble fills 0.5 and the 20th marks the skill full;
        // counting continues while full, and a threshold of 0 or less fills on the first bubble.
        memberBubble++;
        if (memberBubble < accumulateBubble) {
            float disPercent = (float)memberBubble / (float)accumulateBubble;
            disPercent = disPercent > 1f ? 1f : disPercent;
            cullingSprite.fillAmount = disPercent;
        } else {
            isFull = true;
            this.cullingSprite.fillAmount = 1f;
            if (SkillEffectObject != null) {
                SkillEffectObject.SetActive(true);
            }
            if (this.skillEnergyFullEffect != null) {
                this.skillEnergyFullEffect.SetActive(true);
            }
            if (this.skillUseHintAnim != null) {
                this.skillUseHintAnim.SetActive(true);
            }
        }
    }
}
