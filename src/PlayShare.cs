using UnityEngine;

/// <summary>
/// On each car prefab: the materials that take the car's paint.
/// </summary>
public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;
    public Material spoilerMaterial;
}
