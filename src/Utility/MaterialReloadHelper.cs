/*
 * Runs in edit mode too, so Awake swaps materials in the editor as well as in play. On objects
 * with a RectTransform it targets the UI Image; otherwise it targets the SpriteRenderer. Default
 * and Diffuse come from the shared MaterialReloadManager, while Origin restores the material the
 * component had.
 */
using UnityEngine;

namespace Utility
{
    [ExecuteInEditMode]
    public class MaterialReloadHelper : MonoBehaviour
    {
        public enum MaterialTypeConfig
        {
            Diffuse,
            Default,
            Origin
        }

        public MaterialTypeConfig MaterialType = MaterialTypeConfig.Default;
        public Material OriginMaterial;
        void Awake()
        {
            // The component's own material is captured only when none is assigned, so an assigned
            // OriginMaterial survives repeated Awake calls.
            if (OriginMaterial == null)
            {
                if (transform is RectTransform)
                {
                    OriginMaterial = GetComponent<UnityEngine.UI.Image>().material;
                }
                else
                {
                    OriginMaterial = GetComponent<SpriteRenderer>().sharedMaterial;
                }
            }

            Material materialToSet = null;
            if (MaterialType == MaterialTypeConfig.Default)
            {
                materialToSet = MaterialReloadManager.Instance.DefaultMaterial;
            }
            else if (MaterialType == MaterialTypeConfig.Diffuse)
            {
                materialToSet = MaterialReloadManager.Instance.DiffuseMaterial;
            }
            else
            {
                materialToSet = OriginMaterial;
            }

            if (transform is RectTransform)
            {
                GetComponent<UnityEngine.UI.Image>().material = materialToSet;
            }
            else
            {


                // Uses sharedMaterial so the renderer uses the asset directly instead of making a
                // per-renderer copy.
                GetComponent<SpriteRenderer>().sharedMaterial = materialToSet;
            }
        }

    }
}
