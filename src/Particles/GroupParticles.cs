/*
 * Emits one particle from every child particle system at a shared position and keeps the
 * per-system indices together as one group, so the whole group can later be killed through a
 * single handle. Awake fills the system list from the children. Emit returns the group's position
 * in the outer list. Kill walks the systems in the same order, pairing each one with the index
 * stored for it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

namespace Particles
{
    [RequireComponent(typeof(ParticlePlayground.PlaygroundParticlesC))]
    [ExecuteInEditMode]
    public class GroupParticles : MonoBehaviour
    {
        public List<ParticlePlayground.PlaygroundParticlesC> m_ParticlesC = new List<ParticlePlayground.PlaygroundParticlesC>();

        public List<List<int>> m_ParticlesIndexes = new List<List<int>>();
        void Awake()
        {
            m_ParticlesC = GetComponentsInChildren<ParticlePlayground.PlaygroundParticlesC>().ToList();
        }
        void Update()
        {
        }

        /// <summary>
        /// 發射粒子
        /// </summary>
        /// <param name="Position"></param>
        /// <returns></returns>
        public int Emit(Vector3 Position)
        {
            //index of each particles
            List<int> lstIndex = new List<int>();

            foreach (var p in m_ParticlesC)
            {
                lstIndex.Add(p.Emit(Position));
            }

            m_ParticlesIndexes.Add(lstIndex);


            // The handle is the new group's position in m_ParticlesIndexes. Kill never removes
            // entries, so earlier handles keep pointing at their groups.
            return m_ParticlesIndexes.Count - 1;
        }

        public void Kill(int Index)
        {
            if (Index >= m_ParticlesIndexes.Count)
                return;

            int i = 0;
            foreach (var p in m_ParticlesC)
            {
                // Entry i of a group was emitted by the i-th system, so this pairing relies on
                // m_ParticlesC keeping the order it had at Emit time.
                p.Kill(m_ParticlesIndexes[Index][i]);
                i++;
            }

        }
    }
}
