using System;
using UnityEngine;

public class UIToolkits
{
    /// <summary>
    /// The first descendant of parent, searched depth first, that is named name and has a T; null
    /// when there is none.
    /// </summary>
    public static T FindComponent<T>(Transform parent, string name) where T : class
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                T component = child.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            T found = FindComponent<T>(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds the callback to the clicks of the object's button, giving the object a button when it
    /// has none.
    /// </summary>
    public static void AddChildComponentMouseClick(GameObject go, Action callback)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button == null)
        {
            button = go.AddComponent<UIButton>();
        }
        button.onClick.Add(callback);
    }

    public static Vector2 GetUIObjectScreenPos(Transform t, Camera cam)
    {
        return cam == null ? (Vector2)t.position : (Vector2)cam.WorldToScreenPoint(t.position);
    }
}
