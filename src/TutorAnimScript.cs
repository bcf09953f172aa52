using UnityEngine;
using System.Collections;


/// <summary>
/// A walker that paces between the LeftBorder and RightBorder objects. A coroutine started in Start
/// moves it every frame while isTutorMove is set and turns it around near each border. StopTutor
/// pauses it with the flinch animation until five seconds of shoot-ready time have passed.
/// KillTutor removes its collider and speeds it up until it walks past a border and is destroyed.
/// </summary>
public class TutorAnimScript : MonoBehaviour
{
	
	
	private Animator tutorAnimator;
	
	private float perStopTime = 5f;
	private float countStopTime = 0;
	
	private float tutorSpeed = 0.2f;
	
	private bool isTutorMove = true;
	
	private bool isDirLeft = true;
	
	private float headMargin;
	
	private float leftMargin;
	
	private float rightMargin;
	
	private float betweenMargin = 0.2f;
	
	private bool isNeedKill = false;
	
	void Awake ()
	{
		tutorAnimator = GetComponentInChildren<Animator> ();
		
		leftMargin = GameObject.Find ("LeftBorder").transform.position.x;
		
		rightMargin = GameObject.Find ("RightBorder").transform.position.x;
		
	}
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (MoveTutor ());
		
		// With int bounds the upper bound is excluded, so dirNum is 1 or 2. A 2 starts the walker
		// facing right.
		int dirNum = Random.Range (1, 3);
		
		if (dirNum != 1) {
			isDirLeft = false;
			gameObject.transform.localRotation = new Quaternion (0, 180, 0, 0);
			
		}
		
	}
	
	public void StopTutor ()
	{
		
		// The burst count is reset on every call, even while the walker is already stopped.
		BubbleGenerate.Instance.ResetBurstCount ();
		
		// Only the first call while moving starts a pause; further calls during the pause neither
		// restart nor extend it.
		if (isTutorMove)
		{
			isTutorMove = false;
			PlayBackHeadAction ();
			StartCoroutine (CheckTutorHeadTime ());
		}
	}
	
	public void SetTutorMoveSpeed (float speed){
		tutorSpeed  = speed;
	}
	
	IEnumerator MoveTutor ()
	{
		
		while (true) {
			
			if (isTutorMove) {
				
				float dis = tutorSpeed * Time.deltaTime;
				
				if (isDirLeft) {
					
					dis = -dis;
				}
				
				Vector3 myPos = transform.position;
				
				Vector3 newPos = new Vector3 (myPos.x + dis, myPos.y, myPos.z);
				
				
				if (!isNeedKill) {
					// A step that would land within 0.5 of a border is not taken, and that frame
					// only turns around. With LeftBorder at x -3, a left step to -2.6 flips
					// direction and the walker stays put.
					if (!JudgeRotateHead (newPos)) {
						transform.position = newPos;
					}
				} else {
					CheckKillTutor(newPos);
				}
			}
			yield return null;
		}
	}
	
	private bool JudgeRotateHead (Vector3 pos)
	{
		
		if (isDirLeft && pos.x < leftMargin + 0.5f) {
			gameObject.transform.localRotation = new Quaternion (0, 180, 0, 0);
			isDirLeft = false;
			return true;
		}
		
		if (!isDirLeft && pos.x > rightMargin - 0.5f) {
			gameObject.transform.localRotation = new Quaternion (0, 0, 0, 1);
			isDirLeft = true;
			return true;
		}
		
		return false;
	}
	
	IEnumerator CheckTutorHeadTime ()
	{
		// Time counts only while SlidePlayPanel says shooting is allowed, so the five-second pause
		// stretches over other states.
		while (countStopTime < perStopTime) {
			
			if (SlidePlayPanel.Instance.IsCanShootBubbleState ()) {
				countStopTime += Time.deltaTime;
			}
			
			yield return null;
		}
		
		countStopTime = 0;
		isTutorMove = true;
		
		
		PlayMoveAction ();
	}
	
	private void CheckKillTutor (Vector3 newPos)
	{
		
		transform.position = newPos;
		
		// During the kill run there is no turning, and the walker is destroyed only 1.5 past the
		// border in its current direction.
		if (isDirLeft && newPos.x < leftMargin - 1.5f) {
			Destroy (gameObject);
		} else if (!isDirLeft && newPos.x > rightMargin + 1.5f)
		{
			Destroy (gameObject);
		}
		
		
	}
	
	private void PlayMoveAction ()
	{
		tutorAnimator.SetBool ("TutorFlinch", false);
	}
	
	private void PlayBackHeadAction ()
	{
		tutorAnimator.SetBool ("TutorFlinch", true);
	}
	
	public void KillTutor ()
	{
		
		Destroy (gameObject.GetComponent<BoxCollider> ());
		
		// Raising the speed from its default of 0.2 to 2 makes the exit ten times faster.
		tutorSpeed = 2f;
		
		isNeedKill = true;
	}
	
	public void StopTutorAction ()
	
	{
		// StopTutorAction and ContinueMoveTutor only toggle movement, with no animation or timer.
		// ContinueMoveTutor during a StopTutor pause resumes walking while that timer keeps
		// running.
		isTutorMove = false;
	}
	
	public void ContinueMoveTutor ()
	{
		isTutorMove = true;
		
	}
	
}
