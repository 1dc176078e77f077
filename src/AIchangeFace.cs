using UnityEngine;

/// <summary>
/// Sits on each AI prefab's face and holds its five faces, 0 to 4; face 0 is the portrait.
/// </summary>
public class AIchangeFace : MonoBehaviour {
    public Sprite[] otherFace;
}
