using UnityEngine;

/// <summary>
/// A sprite drawn on the 3D map from the map's atlas.
/// </summary>
public class MeshAtlas : MonoBehaviour
{
    public string spriteName = string.Empty;
}
