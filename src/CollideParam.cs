/*
 * Holds tuning numbers for collision shake, movement and falling as serialized public fields. They
 * are reached through a static instance set in Awake. No code here reads them.
 */
using UnityEngine;

public class CollideParam : MonoBehaviour {
	private static CollideParam mInstance = null;
	public static CollideParam Instance{
		get{ return mInstance; }
	}
	
	public float amplitudeScale = 1.0f/14.0f;
	public int cycleTimes = 2;
	
	public float moveTime = 0.15f;
	public float perTime = 0.01f;
	
	public float delayedTime = 0.04f;
	public float speedCut = 0.2f;
	public float originSpeed = 3f;  
	public float limitSpeed = 1.5f;
	public float originHeight = 6.8f;
	
	public float uiDownSpeed = 300f; 	
	
	public float originDownSpeed = 10f;
	public float originDownStopY = 2f;
	public float oldModelStopY = 2f;
	public float newModelStopY;
	public float delayTime = 1f;
	
	void Awake() {
		mInstance = this;
	}
	
	// Use this for initialization
	void Start () {
		
	}
}
