// Splash: a particle emitter whose particles past the emitter's energy leave splash stamps.
using UnityEngine;

public static class SplashScene
{
	public static void Build()
	{
		Transform splash = SceneKit.Prefab("Splash", go => go.AddComponent<MeshRenderer>()).transform;
		GameObject emitter = SceneKit.Obj("Emitter");
		ParticleEmitter particles = emitter.AddComponent<ParticleEmitter>();
		particles.maxEnergy = 1;
		// Two particles beyond the emitter's energy, one within it.
		particles.particles = new Particle[] { Drop(new Vector3(-1, 0, 0), 2), Drop(new Vector3(1, 0, 0), 1.5f), Drop(Vector3.zero, 0.5f) };
		emitter.AddComponent<SplashScript_Legacy>().splash = splash;
	}

	static Particle Drop(Vector3 position, float energy)
	{
		Particle p = new Particle();
		p.position = position;
		p.energy = energy;
		return p;
	}
}
