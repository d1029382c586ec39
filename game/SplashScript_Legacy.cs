/*
 * Each frame, spawns a splash where any particle's energy exceeds the emitter's maximum, zeroes
 * that particle's energy, and destroys the splash after half a second.
 */
using UnityEngine;

[System.Serializable]
public partial class SplashScript_Legacy : MonoBehaviour {

	public void LateUpdate () {
		var particles = GetComponent<ParticleEmitter>().particles;
		for (var i = 0; i < GetComponent<ParticleEmitter>().particleCount; i++) {
			if (particles[i].energy > GetComponent<ParticleEmitter>().maxEnergy) {
			    Transform splashStamp = (Transform)Instantiate (splash, particles[i].position, Quaternion.identity);
			    particles[i].energy = 0;
			    Destroy (splashStamp.gameObject, 0.5f);
		    }
		}
		// Assigning the edited array back applies the zeroed energies to the emitter.
		GetComponent<ParticleEmitter>().particles = particles;
	}
}
