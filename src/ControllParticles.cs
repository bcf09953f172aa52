/*
 * Destroys its own GameObject once the ParticleSystem on it reports stopped, which it checks every
 * frame.
 */
using UnityEngine;

public class ControllParticles : MonoBehaviour {
    private ParticleSystem particleObject;
	void Start () {
        particleObject = gameObject.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
        if (particleObject.isStopped)
        {
            Destroy(gameObject);
        }
	}
}
