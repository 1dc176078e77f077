/*
 * Forwards an int to its own transform's SetSiblingIndex, exposing that reordering as a component
 * method.
 */
using UnityEngine;

namespace Utility
{
    public class TransformProxy : MonoBehaviour
    {
        public void SetSiblingIndex(int index)
        {
            transform.SetSiblingIndex(index);
        }
    }
}
