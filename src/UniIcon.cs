using UnityEngine;

/// <summary>
/// An icon given as "&lt;atlas&gt;:&lt;sprite&gt;", e.g. "UISingle:BoxGold".
/// </summary>
public class UniIcon : MonoBehaviour
{
    public string icon = string.Empty;

    public void SetIcon(string icon, bool makePixelPerfect)
    {
        this.icon = icon;
    }
}
