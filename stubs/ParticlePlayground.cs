// Stand-in for the Particle Playground asset (ParticlePlayground.PlaygroundParticlesC): a plain
// replacement that keeps its settings and a list of emitted particles; it draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace ParticlePlayground
{
    public class PlaygroundParticlesC : MonoBehaviour
    {
        readonly List<bool> alive = new List<bool>();

        public Gradient lifetimeColor = new Gradient();

        public float particleTimescale = 1f;

        public bool loop;

        /// <summary>Emits one particle and returns its index.</summary>
        public int Emit(Vector3 position)
        {
            alive.Add(true);
            return alive.Count - 1;
        }

        public void Kill(int index) { alive[index] = false; }

        public bool IsAlive(int index) { return alive[index]; }
    }
}
