using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Empty component, so adding it to an object has no effect.
    /// </summary>
    public class ImageProxy : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }
    }

}
