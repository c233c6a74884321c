using UnityEngine;

public static class UI_Extensions
{
    public static void LocalPositionY(this Transform t, float y)
    {
        Vector3 position = t.localPosition;
        position.y = y;
        t.localPosition = position;
    }

    /// <summary>
    /// The T on the node at the '/' path under t, or null when there is no such node or it has no
    /// T.
    /// </summary>
    public static T FindChild<T>(this Transform t, string path) where T : class
    {
        Transform child = t.Find(path);
        return child == null ? null : child.GetComponent<T>();
    }

    public static T FindComponent<T>(this Transform t, string name) where T : class
    {
        return UIToolkits.FindComponent<T>(t, name);
    }
}
