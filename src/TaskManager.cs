using UnityEngine;

public class TaskManager {

	// Use this for initialization
	public TaskManager () {
	}
	
	void Update () {
	
	}
}
