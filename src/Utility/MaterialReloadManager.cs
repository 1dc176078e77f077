/*
 * Lazy singleton that loads the two sprite materials from Resources once, on first access, and
 * hands out the same instances afterward.
 */
using UnityEngine;

namespace Utility
{
    public class MaterialReloadManager
    {
        private static MaterialReloadManager m_Instance;
        private Material m_DefaultMaterial;
        private Material m_DiffuseMaterial;
        public static MaterialReloadManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new MaterialReloadManager();
                    m_Instance.LoadMaterial();
                }
                return m_Instance;
            }
        }

        public Material DefaultMaterial
        {
            get { return m_DefaultMaterial; }
        }

        public Material DiffuseMaterial
        {
            get { return m_DiffuseMaterial; }
        }

        private void LoadMaterial()
        {
            // The as-cast yields null if an asset is missing or is not a Material.
            m_DefaultMaterial = Resources.Load("Materials/SpriteDefault") as Material;
            m_DiffuseMaterial = Resources.Load("Materials/SpriteDiffuse") as Material;
        }
    }

}
