/*
 * Puts the particle renderer on the Player sorting layer at order -1, and sizes particles from
 * engine force.
 */
using UnityEngine;

public class ParticleSortingLayerFix : MonoBehaviour {

	private ParticleSystem system;
	private ParticleSystem particles;

	void Awake () {
		particles = GetComponent<ParticleSystem>();
	}

	void Start() {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Player";
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = -1;
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void changeStartSize(float engineForce)
    {
        // A force of 60 gives size 1, and a force of 30 gives 0.5.
        particles.startSize = engineForce / 60.0f;
    }
}
