/*
 * Keeps three fixed pools of 40 pre-instantiated effect objects (drag trail, burst, win burst),
 * each loaded from Resources, parented under this object and hidden. Awake publishes the instance
 * and Start builds the pools, so the getters must not run before this component's Start. Each
 * getter hands out its pool in round-robin order and activates the object. After 40 calls the
 * first object comes back whether or not it has finished, and nothing here deactivates objects
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagerPool : MonoBehaviour
{
	private static ManagerPool mInstance = null;
	public static ManagerPool Instance{
		get{
			return mInstance;
		}
	}

	void Awake()
	{
		mInstance = this;
	}
	
	void  Start ()
	{
		myTransform = transform;
		LoadDragParticalObject ();
		LoadBurstEffectObject ();
		LoadWinBurstEffectObject ();
	}

	private int listCount = 40 ;
	
	private List<GameObject> dragParticalList ;

	private int dragIndex = 0;

	private Transform myTransform;

	private void LoadDragParticalObject()
	{
		// The null check makes a repeated call a no-op, so the pool is built once per component.
		if(dragParticalList == null)
		{
			dragParticalList = new List<GameObject>(listCount);
			GameObject dItemPerfab = Resources.Load("Animal_Effects/SlideEffect/huadongxiaoguo") as GameObject;
			
			for(int i=0 ; i<listCount ; ++i)
			{
				GameObject canItem = (GameObject) GameObject.Instantiate(dItemPerfab);
				canItem.transform.parent = myTransform;
				canItem.SetActive(false);

				dragParticalList.Add(canItem);
			}		
		}
	}

	public GameObject GetDragParticalObject(Vector3 originPos)
	{
		GameObject objectGd = null ;

		// Wraps before reading, so the index stays within 0..listCount-1; with 40 slots the 41st
		// call returns slot 0 again.
		if(dragIndex >= listCount)
		{
			dragIndex = 0 ;
		}

		objectGd = dragParticalList[dragIndex];

		// A destroyed Unity object compares equal to null; in that case null is returned and the
		// index is not advanced.
		if(objectGd != null)
		{
			++ dragIndex ;
			objectGd.transform.position = originPos ;
			objectGd.SetActive(true);
		}

		return objectGd ;
	}
	/**********************BurstEffectPerfab********************************************************/

	private List<GameObject> burstEffectList ;

	private int burstIndex = 0 ;

	private int burstListCount = 40 ;

	private void LoadBurstEffectObject()
	{
		if(burstEffectList == null)
		{
			burstEffectList = new List<GameObject>(burstListCount);
			GameObject dItemPerfab = Resources.Load("Animal_Effects/airEffect/Air_Effect") as GameObject;
			
			for(int i=0 ; i<burstListCount ; ++i)
			{
				GameObject canItem = (GameObject) GameObject.Instantiate(dItemPerfab);
				canItem.transform.parent = myTransform;
				canItem.SetActive(false);
				
				burstEffectList.Add(canItem);
			}		
		}
	}

	public GameObject GetBurstObject()
	{
		GameObject objectGd = null ;
		
		// Same wrap as the drag pool, but this getter sets no position, so the object stays
		// wherever it was last placed.
		if(burstIndex >= burstListCount)
		{
			burstIndex = 0 ;
		}
		
		objectGd = burstEffectList[burstIndex];

		++ burstIndex ;
		objectGd.SetActive(true);

		return objectGd ;
	}
	/**********************WinBusrtEffectObject********************************************************/
	
	private List<GameObject> winBurstEffectList ;
	
	private int winBurstIndex = 0 ;
	
	private int winBrustCount = 40 ;
	
	private void LoadWinBurstEffectObject()
	{
		if(winBurstEffectList == null)
		{
			winBurstEffectList = new List<GameObject>(winBrustCount);
			GameObject dItemPerfab = Resources.Load("Animal_Effects/guangquanEffect/WinBurstEffectPerfab") as GameObject;
			
			for(int i=0 ; i<winBrustCount ; ++i)
			{
				GameObject canItem = (GameObject) GameObject.Instantiate(dItemPerfab);
				canItem.transform.parent = myTransform;
				canItem.SetActive(false);
				
				winBurstEffectList.Add(canItem);
			}		
		}
	}
	
	public GameObject GetWinBurstObject()
	{
		GameObject objectGd = null ;
		
		// Same wrap-then-advance cycle over winBrustCount objects, again without setting a
		// position.
		if(winBurstIndex >= winBrustCount)
		{
			winBurstIndex = 0 ;
		}
		
		objectGd = winBurstEffectList[winBurstIndex];
		
		++ winBurstIndex ;
		objectGd.SetActive(true);
		
		return objectGd ;
	}
}
