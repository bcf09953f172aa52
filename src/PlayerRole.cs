/*
 * Drives the role's Animator through one integer parameter. Public request methods only store a
 * wanted state in nextType, and Update applies it on the next frame when it differs from the last
 * applied state. Win and lose requests also hide the first bubble through StrikeManager during
 * normal play. When the win or lose animation finishes, the role either hands off to the
 * unlock-prop check or the lose dialog and parks in the no-action state, or, when isShowRole is
 * set, returns to the show pose. After RememberWarningState, shoot and finish requests choose the
 * confused variants.
 */
using UnityEngine;

public class PlayerRole : MonoBehaviour
{
		private Animator myAnimator;
		/// <summary>
		/// Animator values written by Update: members 0 to 5 write their own number, START_SHOW
		/// writes 10, and NO_ACTION writes nothing, so the parameter keeps its last value.
		/// </summary>
		private
				enum ROLE_ACTION_TYPE {
						ROLE_IDL_ACTION_TYPE = 0,
						ROLE_CONFUSE_IDL_TYPE = 1,
						ROLE_EXCHANGE_ACTION_TYPE = 2,
						ROLE_CONFUSE_EX_ACTION_TYPE = 3,
						ROLE_LOSE_ACTION_TYPE = 4,
						ROLE_WIN_ACTION_TYPE = 5,
						ROLE_START_SHOW_TYPE = 6,
						ROLE_NO_ACTION_TYPE = 7
				}
				;
		
		/// <summary>
		/// currentType is the state Update last applied and nextType is the pending request. Both
		/// start at idle, so nothing is written until a different state is requested.
		/// </summary>
		private ROLE_ACTION_TYPE currentType = ROLE_ACTION_TYPE.ROLE_IDL_ACTION_TYPE;
		private ROLE_ACTION_TYPE nextType = ROLE_ACTION_TYPE.ROLE_IDL_ACTION_TYPE;
		/// <summary>
		/// Set only by RememberWarningState and never cleared in this class.
		/// </summary>
		private bool isWarningState = false;
		private readonly string actionKeyStr = "Girl_Idl_State";
		public bool isShowRole = false;

		void Awake ()
		{
				// Update, ChangeRole and the Show*Role methods use this without a null check, so
				// an Animator must exist somewhere in the children.
				myAnimator = transform.GetComponentInChildren<Animator> ();
		}

		void Start ()
		{
		}
		// Update is called once per frame
		void Update ()
		{
				// Only the latest request survives a frame. If a shoot and then an idle request
				// arrive before Update runs, only idle is applied.
				if (currentType != nextType) {
						currentType = nextType;
						switch (currentType) {
						case ROLE_ACTION_TYPE.ROLE_IDL_ACTION_TYPE:
								// Reading first skips redundant writes. After ChangeRole has
								// written 0, applying idle leaves the parameter alone.
								if (myAnimator.GetInteger (actionKeyStr) != 0) {
										myAnimator.SetInteger (actionKeyStr, 0);
								}
								break;
						case ROLE_ACTION_TYPE.ROLE_CONFUSE_IDL_TYPE:
								if (myAnimator.GetInteger (actionKeyStr) != 1) {
										myAnimator.SetInteger (actionKeyStr, 1);
								}
								break;
						case ROLE_ACTION_TYPE.ROLE_EXCHANGE_ACTION_TYPE:
								if (myAnimator.GetInteger (actionKeyStr) != 2) {
										myAnimator.SetInteger (actionKeyStr, 2);
								}
								break;
						case ROLE_ACTION_TYPE.ROLE_CONFUSE_EX_ACTION_TYPE:
								if (myAnimator.GetInteger (actionKeyStr) != 3) {
										myAnimator.SetInteger (actionKeyStr, 3);
								}
								break;
						case ROLE_ACTION_TYPE.ROLE_LOSE_ACTION_TYPE:
								if (myAnimator.GetInteger (actionKeyStr) != 4) {
										myAnimator.SetInteger (actionKeyStr, 4);
								}
								break;
						case ROLE_ACTION_TYPE.ROLE_WIN_ACTION_TYPE:
								if (myAnimator.GetInteger (actionKeyStr) != 5) {
										myAnimator.SetInteger (actionKeyStr, 5);
								}
								break;
						case ROLE_ACTION_TYPE.ROLE_START_SHOW_TYPE:
								if (myAnimator.GetInteger (actionKeyStr) != 10) {
										myAnimator.SetInteger (actionKeyStr, 10);
								}
								break;
						default:
								break;
						}
				}
		}

		public void ShootFinishAction ()
		{
				// Checks the applied state, so once win or lose has reached the Animator, a
				// finishing shot does not pull the role back to idle.
				if (currentType != ROLE_ACTION_TYPE.ROLE_WIN_ACTION_TYPE && currentType != ROLE_ACTION_TYPE.ROLE_LOSE_ACTION_TYPE) {
						if (isWarningState) {
								nextType = ROLE_ACTION_TYPE.ROLE_CONFUSE_IDL_TYPE;
						} else {
								nextType = ROLE_ACTION_TYPE.ROLE_IDL_ACTION_TYPE;
						}
				}
				// Runs in every case, including after win or lose.
				StrikeManager.Instance.ShowInitFirstBubbleAction ();
		}

		public void ShootMiddeleAction ()
		{
		}

		public void WinFinishAction ()
		{
				// In normal play the result flow takes over and the role stops reacting. In show
				// mode the role returns to its show pose.
				if (!isShowRole) {
						SlidePlayPanel.Instance.CheckUnLockProp ();
			nextType = ROLE_ACTION_TYPE.ROLE_NO_ACTION_TYPE;
				} else {
						nextType = ROLE_ACTION_TYPE.ROLE_START_SHOW_TYPE;
				}
		}

		public void FailFinishAction ()
		{
				if (!isShowRole) {
						DialogManager.PopLoseTipDialog ();
			nextType = ROLE_ACTION_TYPE.ROLE_NO_ACTION_TYPE;
				} else {
						nextType = ROLE_ACTION_TYPE.ROLE_START_SHOW_TYPE;
				}
		}

		public void ReliveAction ()
		{
				if (isWarningState) {
						nextType = ROLE_ACTION_TYPE.ROLE_CONFUSE_IDL_TYPE;
				} else {
						nextType = ROLE_ACTION_TYPE.ROLE_IDL_ACTION_TYPE;
				}
		}
		public void PlayWinAnimation ()
		{
				ChangeEmitterState (ROLE_ACTION_TYPE.ROLE_WIN_ACTION_TYPE);
				
				DataEyeManager.CountDataEyeEvent(Data_Count_Type.BARR_PLAY_WIN);
		}
		
		public void PlayFailAnimation ()
		{
				ChangeEmitterState (ROLE_ACTION_TYPE.ROLE_LOSE_ACTION_TYPE);
				
				DataEyeManager.CountDataEyeEvent(Data_Count_Type.BARR_PLAY_FAIL);
		}
		
		public void PlayShootAnimation ()
		{
				if (currentType != ROLE_ACTION_TYPE.ROLE_NO_ACTION_TYPE) {
						
						if (isWarningState) {
								ChangeEmitterState (ROLE_ACTION_TYPE.ROLE_CONFUSE_EX_ACTION_TYPE);
						} else {
								ChangeEmitterState (ROLE_ACTION_TYPE.ROLE_EXCHANGE_ACTION_TYPE);
						}
				} else {
						if (isWarningState) {
								ChangeEmitterState (ROLE_ACTION_TYPE.ROLE_CONFUSE_EX_ACTION_TYPE);
						} else {
								ChangeEmitterState (ROLE_ACTION_TYPE.ROLE_EXCHANGE_ACTION_TYPE);
						}
				}
		}
		private void ChangeEmitterState (ROLE_ACTION_TYPE type)
		{
				// Hiding the first bubble happens when the request is made, not when Update
				// applies it.
				if (type == ROLE_ACTION_TYPE.ROLE_LOSE_ACTION_TYPE || type == ROLE_ACTION_TYPE.ROLE_WIN_ACTION_TYPE) {
						if (!isShowRole) {
								StrikeManager.Instance.HiddenFirstBubble ();
						}
				}
				nextType = type;
		}
		public void RememberWarningState ()
		{
				isWarningState = true;
		}

		/// <summary>
		/// This and the three methods below write the parameter directly and leave currentType
		/// unchanged. For example, after ShowWinLoopRole writes 9 while currentType is WIN, a new
		/// WIN request is ignored by Update.
		/// </summary>
		public void ChangeRole ()
		{
				myAnimator.SetInteger (actionKeyStr, 0);
		}

		public void ShowRoleIdlAction ()
		{
				// Only this direct writer tolerates a missing Animator.
				if (myAnimator != null) {
						myAnimator.SetInteger (actionKeyStr, 10);
				}
		}
		public void ShowWinLoopRole ()
		{
				myAnimator.SetInteger (actionKeyStr, 9);
		}

		public void ShowFialLoopRole ()
		{
				myAnimator.SetInteger (actionKeyStr, 8);
		}
}
