/*
 * Extension helpers that copy a particle system's particles into an array and write them back.
 * UpdateParticles runs a delegate on each live particle in between.
 */
using System.Linq;
using UnityEngine;

public static class ParticleSystemExtensions
{
    /// <summary>
    /// Particle is a struct, so the delegate must return the changed copy for it to be written
    /// back.
    /// </summary>
    public delegate ParticleSystem.Particle UpdateParticleDelegate (ParticleSystem.Particle particle);

    public static ParticleSystem.Particle[] GetParticles(this ParticleSystem particleSystem)
    {
        var particles = new ParticleSystem.Particle[particleSystem.particleCount];
        particleSystem.GetParticles(particles);
        return particles;
    }

    public static void SetParticles(this ParticleSystem particleSystem, ParticleSystem.Particle[] particles)
    {
        particleSystem.SetParticles(particles, particles.Count());
    }

	public static void UpdateParticles(this ParticleSystem particleSystem, UpdateParticleDelegate func)
	{
        // The array is sized to the current count, and only the number GetParticles actually
        // filled is passed to the delegate and written back.
        var particles = new ParticleSystem.Particle[particleSystem.particleCount];
        int numLiveParticles = particleSystem.GetParticles (particles);
        for (int i = 0; i < numLiveParticles; i++)
            particles[i] = func (particles[i]);
        particleSystem.SetParticles (particles, numLiveParticles);
	}
}
