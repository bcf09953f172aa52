/*
 * Shows a level's goal banner by picking a title sprite and goal text from the current play mode
 * and level. It also runs four tweens only up to half of their duration each. FixedUpdate counts
 * time and switches each tween off at its midpoint, while a coroutine polls the four flags and
 * fires ShowMiddleDelegate once all have stopped. TweenBackAction later restarts the tweens for
 * another half run and destroys the banner once they stop again.
 */
using UnityEngine;
using System.Collections;

public class BarrTargetScript : MonoBehaviour {
	
	
	
	public TweenAlpha biaotiAlphaTween;
	
	public TweenAlpha dikuangAlphaTween;
	
	public TweenPosition xiabianPosTween;
	
	public TweenPosition shangbianPosTween;
	
	public UILabel targetLabel;
	
	public UISprite titleSprite;
	
	private float biaotiTime;
	
	private float dikuangTime;
	
	private float xiabianTime;
	
	private float shangbianTime;
	
	private float countTime;
	
	private bool biaotiEnable = true;
	
	private bool dikuangEnable = true;
	
	private bool xiakuangEnable = true;
	
	private bool shangbianEnbale = true;
	
	private bool isMiddle = false;
	
	public delegate void ShowTargetMidHandle ();
	
	public ShowTargetMidHandle ShowMiddleDelegate;
	
	// Use this for initialization
	void Start () {
	 
		// Each tween is cut at half its duration, so a duration of 1.0 stops it after about 0.5
		// seconds of fixed steps.
		biaotiTime = biaotiAlphaTween.duration / 2;
		dikuangTime = dikuangAlphaTween.duration / 2;
		xiabianTime = xiabianPosTween.duration / 2;
		shangbianTime = shangbianPosTween.duration / 2;
		
		this.ShowTargetTxt();
		
		StartCoroutine(this.CheckMiddleAction());
	}
	
	private void ShowTargetTxt ()
	{
		
		// Mode checks run in the order boss, time, step, then a fallback, so only the first match
		// sets the sprite.
		if( PlayModelLogic.Instance.IsBossType() )
		{
			titleSprite.spriteName = "bosstype";
		}
		else if( PlayModelLogic.Instance.IsTimeType() )
		{
			titleSprite.spriteName = "timetype";
		}else if( PlayModelLogic.Instance.IsStepType() )
		{
			titleSprite.spriteName = "xin_jishukuangxin_jishukuang";
		}
		else
		{
			titleSprite.spriteName = "lifetype";
		}
		
		int targetIndex = UserInstanse.GetInstance().GetChooseBarrIndex();
		
		ExtraInfo extraInfo = Configuration.GetExtraInfoByBarrIndex(targetIndex);
		
		// With no extra info, the label keeps whatever text it already had.
		if( extraInfo != null )
		{
			targetLabel.text = extraInfo.barrTarget;
		}
		
		// This check comes last, so limit mode overrides both the sprite and the text set above.
		if( LimitManager.Instance.IsLimitModel )
		{
			titleSprite.spriteName = "jixian_biaotou";
			targetLabel.text = "尽你的努力，去获得更高的分数吧";
		}
	}
	
	void FixedUpdate ()
	{
		countTime += Time.fixedDeltaTime;
		
		// Each flag lets its tween be switched off only once per run; TweenBackAction sets all
		// four flags again.
		if( countTime > biaotiTime && biaotiEnable )
		{
			biaotiAlphaTween.enabled = false;
			
			biaotiEnable = false;
		}
		
		if( countTime > dikuangTime && dikuangEnable )
		{
			dikuangAlphaTween.enabled = false;
			
			dikuangEnable = false;
		}
		
		if( countTime > xiabianTime && xiakuangEnable )
		{
			xiabianPosTween.enabled = false;
			
			xiakuangEnable = false;
		}
		
		if( countTime > shangbianTime && shangbianEnbale )
		{
			shangbianPosTween.enabled = false;
			
			shangbianEnbale = false;
		}
		
	}
	
	IEnumerator CheckMiddleAction ()
	{
		while( !isMiddle )
		{
			// The delegate fires only after all four tweens have stopped, and the loop ends right
			// after, so it fires once.
			if( !biaotiEnable && !dikuangEnable
		   	   && !xiakuangEnable && !shangbianEnbale )
			{
				if( ShowMiddleDelegate != null )
				{
					ShowMiddleDelegate();
				}
			
				isMiddle = true;
			}
			
			yield return null;
		}
	}
	
	public void TweenBackAction ()
	{
		biaotiAlphaTween.enabled = true;
			
		dikuangAlphaTween.enabled = true;
			
		xiabianPosTween.enabled = true;
			
		shangbianPosTween.enabled = true;
			
		biaotiEnable = true;
		
		dikuangEnable = true;
		
		xiakuangEnable = true;
		
		shangbianEnbale = true;
		
		// Resetting the counter lets FixedUpdate stop the restarted tweens after another half
		// duration each.
		countTime = 0;
		
		StartCoroutine(this.CountTimeBackTween());
	}
	
	IEnumerator CountTimeBackTween ()
	{
		while( biaotiEnable || dikuangEnable ||
		 	   xiakuangEnable || shangbianEnbale )
		{
			yield return null;
		}
				
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
