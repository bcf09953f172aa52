using UnityEngine;

public class Descripte_PlayGround : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
}
