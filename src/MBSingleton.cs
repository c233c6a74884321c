using UnityEngine;

/// <summary>
/// A MonoBehaviour with one instance, made on first use on a new object named after the type, so
/// that plugin messages sent to that name reach it.
/// </summary>
public class MBSingleton<T> : MonoBehaviour where T : MBSingleton<T>
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return s_instance;
        }
    }
}
