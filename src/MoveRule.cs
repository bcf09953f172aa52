/*
 * Shakes a bubble along a given direction in a damped sine wave after a delay based on distance,
 * then asks the parent bubble script to reset its move state. StartMoveThread scales the
 * amplitude, stops any running shake (snapping the object back to selfLocalPos) and starts the
 * StartMove coroutine by name. StopMoveCoroutine must use that same name to halt it.
 */
using UnityEngine;
using System.Collections;

[SerializeField]
public class MoveRule : MonoBehaviour {
	
	private Transform moveTransform;	
	private Animator myAnimator;		
	private Vector3 collidPos = Vector3.zero;
	private Vector3 selfWorldPos = Vector3.zero;
	private Vector3 selfLocalPos = Vector3.zero;
	private Vector3 moveDir = Vector3.zero;
	
	private float amplitude = 0.1f;
	private bool isContinue = true;
	
	void Awake(){
		moveTransform = this.transform;
	}

	void Start () {
		myAnimator = GetComponentInParent<Animator>();
	}
	
	
	/// <summary>
	/// 启动移动的线程
	/// tmpMoveDir 物体移动方向
	/// tmpamplitude 单个物体移动幅度为0.1 ；	
	/// </summary>
	public void StartMoveThread(Vector3 tmpMoveDir,float tmpamplitude = 0.1f)
	{
		// Unity cannot start coroutines on an inactive GameObject, so nothing happens then.
		if(gameObject.activeSelf)
		{

			amplitude = tmpamplitude * CollideParam.Instance.amplitudeScale;
			moveDir = tmpMoveDir;
		
			// Stopping first keeps only one shake running and returns the object to rest before
			// the new one starts.
			StopMoveCoroutine();
			
			StartCoroutine("StartMove");
		}		
	}
	
	
	public void StopMoveCoroutine()
	{
		StopCoroutine("StartMove");
		
		//移动结束，需要回归原位
		RestoreMyPos();
		
		isContinue = false;
	}
	
	void RestoreMyPos()
	{
		moveTransform.localPosition = selfLocalPos;
	}

	IEnumerator StartMove()
	{
		//等待子弹发射出的时间
		Vector3 targetPos = BubbleGenerate.Instance.targetPosition;
		
		float distance = Vector3.Distance(this.transform.position,targetPos);
		// Whole bubble widths to the target set the delay: a distance of 3.5 widths gives 3 delay
		// steps, so farther bubbles start later.
		int times = (int)(distance / BubbleGenerate.bubble_width);
		
		yield return new WaitForSeconds(times * CollideParam.Instance.delayedTime);
		
		
		//时间参数
		float moveTime = CollideParam.Instance.moveTime;	
		float perTime = CollideParam.Instance.perTime;
		//移动的幅度
		float countRadian = 0;
		
		// The phase advances so that cycleTimes half-periods of the sine fit into moveTime.
		float addRadian = Mathf.PI * CollideParam.Instance.cycleTimes / moveTime ; 
		
		float perCutAmp = amplitude / moveTime;
		
		float coutTime = 0;
		
		isContinue = true;		
		
		while(isContinue)
		{
			//这个判断是 物体摧毁做个缓冲。
			if(moveTransform != null)
			{				
				// The amplitude falls linearly to zero at moveTime: with moveTime 1 and perTime
				// 0.25, the factor runs 1, 0.75, 0.5, 0.25, 0.
				Vector3 addVec = moveDir * Mathf.Sin(countRadian) * (amplitude - coutTime * perCutAmp);
				//每隔perTime的时间进行移动。
				moveTransform.localPosition = selfLocalPos + addVec;
				
				countRadian += addRadian * perTime;
				
				coutTime += perTime;
			
				if(coutTime > moveTime)
				{
					isContinue = false;	
				}

				yield return new WaitForSeconds(perTime);
				
				
			}
			else
			{
				isContinue = false;
			}			
		}

		
		//恢复父物体的默认值。
		RestoreParentInfo();
	}


	//恢复父物体的默认值。
	void RestoreParentInfo()
	{	 
		BubbleBaseScript script = GetComponentInParent<BubbleBaseScript>();
		if(script != null)
		{
			script.ResetMoveState();
		}			
	}

	//缩放动画效果
	IEnumerator PlayScaleEffect()
	{		
		if(myAnimator != null)
		{
			myAnimator.enabled = false;
		}
		
		iTween.PunchScale(gameObject, new Vector3(0.4f,0.4f,1), 0.8f);
		
		yield return new WaitForSeconds(0.8f);
		
		if(myAnimator != null)
		{
			myAnimator.enabled = true;			
		}
	}

}
