/*
 * Drives a boss Animator through the integer parameter BossAnimState. Callers set a wanted
 * animation type, and Update applies it only when it differs from the last applied one. Pausing
 * stores the current speed and sets the speed to zero; continuing restores the stored speed. The
 * shoot-finish event returns the boss to idle and calls into BossController.
 */
using UnityEngine;

public class Boss_Anim_Script : MonoBehaviour {
	
	public enum BOSS_ANIM_TYPE
	{
	
		BOSS_ANIM_NO,
		
		BOSS_ANIM_IDL,
	
		BOSS_ANIM_SHOOT,
	}
	
	private BOSS_ANIM_TYPE actionType = BOSS_ANIM_TYPE.BOSS_ANIM_NO;
	
	private BOSS_ANIM_TYPE currentType = BOSS_ANIM_TYPE.BOSS_ANIM_NO;
	
	private Animator bossAnimator;
	
	private float countAnimSpeed = 0;
	
	public void ChangeAnimType (BOSS_ANIM_TYPE animtype)
	{
		this.actionType = animtype;
	}
	
	public void PauseAnimation ()
	{
		// Speed is saved only when nothing is stored yet, so a second pause keeps the first saved
		// speed rather than zero.
		if( this.countAnimSpeed <= 0 )
		{
			this.countAnimSpeed = this.bossAnimator.speed;
		}
		
		this.bossAnimator.speed = 0;
	}
	
	public void ContinueAnimation ()
	{
		this.bossAnimator.speed = this.countAnimSpeed;
	}
	
	public void FinishShootEvent ()
	{
		ChangeAnimType(BOSS_ANIM_TYPE.BOSS_ANIM_IDL);
		
		BossController.Instance.ExBossesFunction();
	}
	
	// Use this for initialization
	void Start () {
	
		this.bossAnimator = this.gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if( this.actionType != this.currentType )
		{
			this.currentType = this.actionType;
			
			switch( this.actionType )
			{
				// No parameter is set for this type, so the Animator stays in its present state.
				case BOSS_ANIM_TYPE.BOSS_ANIM_NO:
					
					break;
				
				case BOSS_ANIM_TYPE.BOSS_ANIM_IDL:
				
					this.bossAnimator.SetInteger("BossAnimState", 1);
					
					break;
				
				case BOSS_ANIM_TYPE.BOSS_ANIM_SHOOT:
				
					this.bossAnimator.SetInteger("BossAnimState", 2);
				
					break;
			}
		}
	}
}
