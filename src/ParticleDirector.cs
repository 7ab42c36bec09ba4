/*
 * Steers particles toward a target late in their life and kills them when they reach it, in edit
 * mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleDirector : MonoBehaviour {

	public ParticleSystem ps;

	public ParticleSystem.Particle[] particles;

	public Transform target;

	public float startAtRemainingLifeTime = 0;

	public float annihilationThreshold = 0.5f;

	void LateUpdate()
	{
		ps.UpdateParticles ((ParticleSystem.Particle particles) => 
		{
			if(target) {
				// When the remaining fraction of life falls below startAtRemainingLifeTime, the
				// particle is lerped toward the target by its elapsed fraction. With a threshold
				// of 0.5 and 70% of life used, the factor is 0.7 each frame.
				if(particles.remainingLifetime/particles.startLifetime < startAtRemainingLifeTime) {
					particles.position = Vector3.Lerp(particles.position, target.position, (particles.startLifetime-particles.remainingLifetime)/particles.startLifetime);
				}

				// Setting remaining life to 0 removes the particle on the next system update.
				if(Vector3.Distance(particles.position, target.position) <= annihilationThreshold) {
					particles.remainingLifetime = 0;
				}
			}

			return particles;
		});

	}

}
