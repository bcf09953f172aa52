/*
 * Applies the special effect of a dropped item bubble, chosen by its own bubble type.
 * ExefunctionDropProp is the single entry point: it plays a visual effect, then runs the type's
 * behaviour, either at once or as a coroutine. Most branches mark or recolour bubbles reached
 * through raycasts along the x axis or through adjacentPlayObjects, then hand off to
 * BubbleGenerate.CheckAllBubbleFallOrBurst. The thunder and snow routines also hide this object,
 * return it to ObjectPoolManager and remove it from ManageBottomBubble. The isExitFunction flag
 * keeps each bubble's effect from starting twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Welrovo.Util;
using Welrovo.RPC;
using GameLoader.Utils;
using System;
using GameLoader.Utils.Timer;
using LitJson;

//球球下落增加道具相关
public class BubbleDropScript : BubbleBaseScript
{
	/// <summary>
	/// Set at the start of every effect path, so a second call to ExefunctionDropProp for the same
	/// bubble does nothing; GetDropFireState reads it back.
	/// </summary>
	private bool isExitFunction;				    //是否执行相应功能
	/// <summary>
	/// Ray length in world units, shared by the thunder scan and the dye and assimilation scans.
	/// </summary>
	private float rayDis = 7.68f;					//射线检测距离
	private GameObject loadThunderObject;			//读取雷电对象
	/// <summary>
	/// Seconds of snow time so far. It only grows while shooting is allowed, so the 6 second limit
	/// counts active play time.
	/// </summary>
	private float countSnowTime;					//统计雪花持续时间
	
	/// <summary>
	/// Set by DyeLeftChange and DyeRightChange when they finish; ExeDyeFunction and
	/// ExeAssimFunction wait for both.
	/// </summary>
	private bool isLeftFinish;						//左方向射线检测完成
	private bool isRightFinish;						//右方向射线检测完成
	

	//判断砸落球球类型并执行相应函数
	public void ExefunctionDropProp()
	{
		// The ice type and any unlisted type fall through without any effect and without setting
		// isExitFunction.
		switch (baseBubbleType)
		{
		     case PubbleColorType.PUBBLE_THUNDER_TYPE:		//雷电球
			 if(!isExitFunction)
			 {
			   SoundManager.Instance.PlayKindAudio(AUDIO_TYPE.THUNDER_TYPE);
			   ExecuteThunderPubbleFunction();
			 }
			 break;
			 
			 case PubbleColorType.PUBBLE_SNOW_TYPE:			//雪花球
			 if(!isExitFunction)
			 {
			   PlaySnowEffect();
			   // The snow coroutine keeps running for several seconds, and this object stays alive
			   // until the coroutine frees it.
			   StartCoroutine(ExecuteBubbleFunction());
			 }
			  break;
			  
		     case PubbleColorType.PUBBLE_DROP_ICE_TYPE:		//冰球
		      break;
		      
		     case PubbleColorType.PUBBLE_DROP_BREED_TYPE:	//彩虹球
			  if(!isExitFunction)
			  {
			   PlayBreedEffect();
			   ExefuctionBreedAction();
			  }
		      break;
		      
		     case PubbleColorType.PUBBLE_DROP_DYE_TYPE:		//染色球
			  if(!isExitFunction)
			  {
			    PlayDyeEffect();
			    StartCoroutine(ExeDyeFunction());
			  }
		      break;
		      
		     case PubbleColorType.PUBBLE_DROP_ASSIM_TYPE:	//同化球
			  if(!isExitFunction)
			  {
			   PlayAssimEffect();
			   StartCoroutine(ExeAssimFunction());
			  }
		      break;
		      
		     case PubbleColorType.PUBBLE_DROP_FIRE_TYPE:	//爆炸球
			  if(!isExitFunction)
			  {
			    PlayDropBumbEffect();
			    ExeDropBumbFunction();
			  }
		      break;
		      
		      default:
		      break;
		}
	}



    #region

    //发射雷电球
	private void ExecuteThunderPubbleFunction()
	{
	  isExitFunction = true;
	
	  Vector3 rightDirection = new Vector3(1,0,0);
	  Vector3 leftDirection = new Vector3(-1,0,0);
	  // RaycastAll returns every collider on the layer mask within rayDis, not just the first, so
	  // the whole row on each side can be marked.
	  RaycastHit[] rightResults = Physics.RaycastAll(transform.position,rightDirection,rayDis,(int)pubbleLayerMask);
	  RaycastHit[] leftResults = Physics.RaycastAll(transform.position,leftDirection,rayDis,(int)pubbleLayerMask);
	  
	  // Loaded once here, then instantiated twice by PlayThunderEffect, once for each direction.
	  loadThunderObject = Resources.Load("Animal_Effects/ShayuEffect/ThunderEffect") as GameObject;
	  PlayThunderEffect(true);
	  for(int i=0; i<rightResults.Length; i++)
      {
	    GameObject resultGameObj = rightResults[i].collider.gameObject;
		// Only hits tagged "Play Object" are marked; other colliders on the ray are ignored.
		if(resultGameObj.tag == "Play Object")
		{
	      resultGameObj.GetComponent<BubbleBaseScript>().isMarkBurst = true;
		}
	  }		
	  
	  PlayThunderEffect(false);
	  for(int i=0; i<leftResults.Length; i++)
      {
	    GameObject resultGameObj = leftResults[i].collider.gameObject;
		if(resultGameObj.tag == "Play Object")
		{
	      resultGameObj.GetComponent<BubbleBaseScript>().isMarkBurst = true;
		  BubbleGenerate.Instance.markBurstAccount = 10;
		}
	  }		
	  
	  // The marks must already be set when CheckAllBubbleFallOrBurst runs, so it can see them.
	  // Only after that check is this object returned to the pool and removed from the bottom
	  // list.
	  HiddenMe();
	  BubbleGenerate.Instance.CheckAllBubbleFallOrBurst();
	  ObjectPoolManager.getInstance().freeGameObject(gameObject);
	  ManageBottomBubble.Instance.remove(this);
    }
	
	//特效播放
	private void PlayThunderEffect(bool isRight)
	{
	  // The effect shares this bubble's parent and sits at z -3 at the bubble's x and y.
	  GameObject thunderEffect = Instantiate(loadThunderObject) as GameObject;
	  if(thunderEffect != null)
      {
	    if(isRight)thunderEffect.transform.localRotation = new Quaternion(0,180,0,0);
		Vector3 tempPosition = transform.position;
		thunderEffect.transform.parent = transform.parent;
		thunderEffect.transform.position = new Vector3(tempPosition.x,tempPosition.y,-3);
	  }
	  
	  ThunderControll control = thunderEffect.GetComponent<ThunderControll>();
	  // The flag is inverted: the right-hand call, with isRight true, passes false to MoveThunder.
	  control.MoveThunder(!isRight);
	}
	
	
	//彩虹特效
	private void PlayRainBowEffect()
	{
	  GameObject loadGameObj = Resources.Load("Animal_Effects/RainEffect/RainbowEffect") as GameObject;
	  GameObject effectObj = Instantiate(loadGameObj) as GameObject;
	  if(effectObj != null)
      {
	    Vector3 tempPosition = transform.position;
	    effectObj.transform.parent = transform.parent;
		effectObj.transform.position = new Vector3(tempPosition.x,tempPosition.y,-3);
	  }
	}
	
	//彩虹效果
	private IEnumerator ExecuteRainbowFunction()
	{
	  // Recolouring waits 0.4 seconds before it starts.
	  yield return new WaitForSeconds(0.4f);
	  
	  PubbleColorType markType = BubbleGenerate.Instance.markShootType;
	  for(int i=0; i<adjacentPlayObjects.Length; i++)
      {
	    if(adjacentPlayObjects[i] != null)
	    {
		  BubbleBaseScript bubbleScript = adjacentPlayObjects[i];
		  bubbleScript.ChangeBubbleToMarkBubble(markType, true);
        }
	  }
	  
	  ChangeBubbleToMarkBubble(markType ,true);
	  
	  // Finds the spawned effect by its clone name to destroy it.
	  GameObject rainbowEffect = GameObject.Find("RainbowEffect(Clone)");
	  if(rainbowEffect != null)Destroy(rainbowEffect);
	}

	#endregion

	#region

	//雪花准备
	private void PrepareSnowProp()
	{
		
	} 
	
	//雪花特效
	private void PlaySnowEffect()
	{
	  isExitFunction = true;
	  	
	  GameObject loadGameObj = Resources.Load("Animal_Effects/biaopanEffect/biaopan") as GameObject;
	  GameObject effectObj = Instantiate(loadGameObj) as GameObject;
	}
	
	//雪花效果
	private IEnumerator ExecuteBubbleFunction()
	{
	  HiddenMe();
	  BubbleGenerate.Instance.CheckAllBubbleFallOrBurst();
	  // While snow is active, SlidePlayPanel handles the snow behaviour; this coroutine only
	  // counts time and ends it.
	  SlidePlayPanel.Instance.ExeSnowFunction();
	  
	  int vaildTime = 6;	//雪花有效时间
	  // Example: if shooting is blocked for 2 seconds partway through, the loop runs about 8
	  // seconds of real time.
	  while(countSnowTime < vaildTime)
	  {
		if(SlidePlayPanel.Instance.IsCanShootBubbleState()) countSnowTime += Time.deltaTime;
		yield return null;
	  }
	  
	  // Once the limit is reached, the snow is finished first, then this object is freed to the
	  // pool.
	  SlidePlayPanel.Instance.FinishSnowFunction();
	  ObjectPoolManager.getInstance().freeGameObject(gameObject);
	  ManageBottomBubble.Instance.remove(this);
	}

	#endregion

	#region
	
	//产卵特效
	private void PlayBreedEffect()
	{
	  isExitFunction = true;
	  
	  GameObject loadGameObj = Resources.Load("Animal_Effects/RainEffect/RainbowEffect") as GameObject;
	  GameObject effect = Instantiate(loadGameObj) as GameObject;
	  if(effect != null)
	  {
	    Vector3 tempPosition = transform.position;
	    effect.transform.parent = transform.parent;
		effect.transform.position = new Vector3(tempPosition.x,tempPosition.y,-3);
	  }
	}

	//产卵效果
	private void ExefuctionBreedAction()
	{
	  // Fills each empty neighbour slot, a null entry among the first six, with a new bubble of
	  // the current marked shot type. After that, the bubble turns into that type itself.
	  PubbleColorType markType = BubbleGenerate.Instance.markShootType;
	  Vector3 tempPosition = myTransform.localPosition;
	  
	  for(int i=0; i<6; i++)
	  {
		if(adjacentPlayObjects[i] == null)
	    {
		  // Near the horizontal edges, based on localPosition x, some slots are skipped. Below
		  // -3.2, slots 2, 3 and 4 are skipped. From -3.2 to -3, slot 3 is skipped. Above 3.2,
		  // slots 0, 1 and 5 are skipped. From 3 to 3.2, slot 0 is skipped. Example: at x = -3.1
		  // the second branch applies, so every empty slot except 3 gets a bubble.
		  if(tempPosition.x < -3.2f)
		  {
		    if(i!=2 && i!=3 && i!=4)BubbleGenerate.Instance.CreateOneBubble(markType,tempPosition,i);
	      }
		  else if(tempPosition.x < -3f)
		  {
		    if(i!=3)BubbleGenerate.Instance.CreateOneBubble(markType,tempPosition,i);
	      }
		  else if(tempPosition.x > 3.2f)
		  {
		    if(i!=0 && i!=1 && i!=5)BubbleGenerate.Instance.CreateOneBubble(markType,tempPosition,i);
	      }
		  else if(tempPosition.x > 3f)
		  {
		    if(i!=0)BubbleGenerate.Instance.CreateOneBubble(markType,tempPosition,i);
	      }
		  else
		  {
		    BubbleGenerate.Instance.CreateOneBubble(markType,tempPosition,i);
	      }
	    }
	  }
	  
	  ChangeBubbleToMarkBubble(markType, true);
	}

	#endregion

	#region 染色

	//染色球播放特效
	private void PlayDyeEffect()
	{
	  isExitFunction = true;
	  GameObject loadGameObj = Resources.Load("Animal_Effects/shuaziEffect/wenjian/BrushEffectPerfab") as GameObject;
	  GameObject effectObj = Instantiate(loadGameObj) as GameObject;
	  effectObj.transform.parent = transform.parent;
	  effectObj.transform.position = new Vector3(transform.position.x, transform.position.y, -2);
	}

	//执行染色球功能
	private IEnumerator ExeDyeFunction()
	{
	  // The target colour comes from the inherited dyeColorIndex, cast to the colour enum.
	  PubbleColorType dyeColorType = (PubbleColorType)dyeColorIndex;
	  StartCoroutine(DyeLeftChange(dyeColorType));
	  StartCoroutine(DyeRightChange(dyeColorType));
	  // Checks every frame until both directional coroutines have set their finish flags.
	  while(!isLeftFinish || !isRightFinish)
	  {
		yield return null;
	  }
	  // This bubble is recoloured last, and with false as the second argument, unlike the bubbles
	  // along the row.
	  ChangeBubbleToMarkBubble(dyeColorType, false);
	}
	
	//染色球左方向检测
	private IEnumerator DyeLeftChange(PubbleColorType dyeColorType)
	{
	  Vector3 backDirection = new Vector3(-1,0,0);
	  RaycastHit[] leftResults = Physics.RaycastAll(transform.position, backDirection, rayDis, (int)pubbleLayerMask);	
	  // Hits are handled in the order RaycastAll returns them, which Unity does not guarantee to
	  // be nearest first. The 0.1 second pause after each recoloured bubble makes the colour
	  // spread step by step.
	  foreach (RaycastHit hit in leftResults) 
	  {
		if(hit.collider != null)
	    {
		  GameObject hitGameObj = hit.collider.gameObject;
		  BubbleBaseScript baseScript = hitGameObj.GetComponent<BubbleBaseScript>();
		  // Skips hits that have no BubbleBaseScript and bubbles of any of the three HELP types.
		  if(baseScript !=null && baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_1_TYPE 
				 && baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_2_TYPE 
				 && baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_3_TYPE)
	      {
		    baseScript.ChangeBubbleToMarkBubble(dyeColorType, true);
		    yield return new WaitForSeconds(0.1f);
	      }
	    }
	  }  
	  isLeftFinish = true;
	  yield return null;
	}

	//染色球右边射线检测
	private IEnumerator DyeRightChange(PubbleColorType dyeColorType)
	{
	  Vector3 forwardDirection = new Vector3(1,0,0);
      // Same as DyeLeftChange, but along +x.
      RaycastHit[] rightResults = Physics.RaycastAll(transform.position,forwardDirection,rayDis,(int)pubbleLayerMask);
	  foreach (RaycastHit hit in rightResults) 
	  {
		if(hit.collider != null)
	    {
		  GameObject hitGameObj = hit.collider.gameObject;
		  BubbleBaseScript baseScript = hitGameObj.GetComponent<BubbleBaseScript>();
		  if(baseScript !=null && baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_1_TYPE 
				 && baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_2_TYPE 
				 && baseScript.baseBubbleType != PubbleColorType.PUBBLE_HELP_3_TYPE)
	      {
		    baseScript.ChangeBubbleToMarkBubble(dyeColorType, true);
		    yield return new WaitForSeconds(0.1f);
	      }
	    }
      }	
	  isRightFinish = true;
	  yield return null;
	}

	#endregion

	#region 同化效果

	//同化球播放特效
	private void PlayAssimEffect()
	{
	  isExitFunction = true;
	  // Reuses the dye brush effect; only the target colour differs between the two balls.
	  PlayDyeEffect();
	}

	//执行同化球功能
	private IEnumerator ExeAssimFunction()
	{
	  // Assimilation takes its colour from markShootType instead of dyeColorIndex; otherwise it
	  // follows the same flow as ExeDyeFunction.
	  PubbleColorType correctColorType = BubbleGenerate.Instance.markShootType;
	  StartCoroutine(DyeLeftChange(correctColorType));
	  StartCoroutine(DyeRightChange(correctColorType));
	  while(!isLeftFinish || !isRightFinish)
	  {
		yield return null;
	  }
	  ChangeBubbleToMarkBubble(correctColorType, false);
	}
	
	#endregion

	#region 爆炸球相关

	//爆炸球特效播放
	private void PlayDropBumbEffect()
	{
	  isExitFunction = true;
	  GameObject loadGameObj = Resources.Load("Animal_Effects/paopaozhandaEffcet/paopaozhadan") as GameObject;
	  GameObject effectObj = Instantiate(loadGameObj) as GameObject;
	  if(effectObj != null)
      {
		effectObj.transform.parent = transform.parent;
		Vector3 tempPosition = transform.position;
		effectObj.transform.position = new Vector3(tempPosition.x,tempPosition.y,-3);
	  }
	}
	
	//爆炸球执行效果
	private void ExeDropBumbFunction()
	{
	  // Marks every existing neighbour for bursting, then this bubble too.
	  foreach(BubbleBaseScript bubble in adjacentPlayObjects)
      {
	    if(bubble != null)
	    {
		   bubble.isMarkBurst = true;
	    }
      } 
	  isMarkBurst = true;
	  // This bubble's type becomes yellow before CheckAllBubbleFallOrBurst runs, so the check
	  // handles it as a normal coloured bubble.
	  baseBubbleType = PubbleColorType.PUBBLE_YELLOW_TYPE;
	  BubbleGenerate.Instance.markBurstAccount = 10;
	  BubbleGenerate.Instance.CheckAllBubbleFallOrBurst();
	}

	#endregion
	
	//返回是否执行过球球功能
	public bool GetDropFireState()
	{
	  // True once any effect branch has started for this bubble.
	  return isExitFunction;
	}
}
