using UnityEngine;

/// <summary>
/// A countdown drawn on the 3D map as "hh:mm:ss".
/// </summary>
public class TimeNumber3D : MonoBehaviour
{
    public string text = string.Empty;

    public void SetSecond(int seconds)
    {
        text = StringHelper.GetTimeCountDownString(seconds);
    }
}
