using UnityEngine;

public class BaseUIDelegate : MonoBehaviour {
    public DialogManager.NothingReturnParam closeDelegate;

	// Use this for initialization
	void Start () {
	
	}
  
}
