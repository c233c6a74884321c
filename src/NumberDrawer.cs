using UnityEngine;

/// <summary>
/// A number drawn with sprites in the UI.
/// </summary>
public class NumberDrawer : MonoBehaviour
{
}
