// Stand-in for Unity's ParticleSystem: holds the particles scripts hand it; nothing is emitted or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
        }

        readonly List<Particle> particles = new List<Particle>();

        public int particleCount { get { return particles.Count; } }

        /// <summary>Copies the live particles into the array; returns how many it copied.</summary>
        public int GetParticles(Particle[] buffer)
        {
            int n = System.Math.Min(buffer.Length, particles.Count);
            particles.CopyTo(0, buffer, 0, n);
            return n;
        }

        /// <summary>Replaces the particles with the first size of the array; those with no life left are gone.</summary>
        public void SetParticles(Particle[] buffer, int size)
        {
            particles.Clear();
            for (int i = 0; i < size && i < buffer.Length; i++)
                if (buffer[i].remainingLifetime > 0f) particles.Add(buffer[i]);
        }

        public bool IsAlive() { return particles.Count > 0; }
    }
}
