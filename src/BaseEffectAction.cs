/*
 * Destroys this effect's parent object, and this child goes with it.
 */
using UnityEngine;

public class BaseEffectAction : MonoBehaviour {

	// Use this for initialization
    void Start() { 
            
	}

    public void DestroyGameObject() {
        Destroy(gameObject.transform.parent.gameObject);
    }
}
