using UnityEngine;

/// <summary>
/// A fraction drawn on the 3D map as "a/b".
/// </summary>
public class FractionNumber3D : MonoBehaviour
{
    public string text = string.Empty;

    public void SetNumber(int numerator, int denominator)
    {
        text = numerator + "/" + denominator;
    }
}
