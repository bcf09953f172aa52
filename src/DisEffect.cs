using UnityEngine;

public class DisEffect : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	
	public void FinishAction ()
	{
		Destroy (gameObject.transform.parent.gameObject);
	}
}
