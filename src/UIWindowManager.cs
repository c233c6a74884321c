/*
 * Windows are built from prefabs under Resources "UI/<name>" and start inactive, and each gets
 * OnCreate before it is returned. m_allWindows records every window made, while m_windows holds
 * only those reached through GetUIWindow, which is all IsVisible consults. The owner must call
 * OnUpdate each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the windows from their prefabs and updates the visible ones each frame. GetUIWindow
/// keeps one window of each type; CreateWindow makes a new one every call.
/// </summary>
public class UIWindowManager
{
    public enum Anchor
    {
        Center,
        Top,
        Bottom,
    }

    public static UIWindowManager Singleton;

    public Camera UICamera;

    private Dictionary<Type, UIWindow> m_windows = new Dictionary<Type, UIWindow>();
    private List<UIWindow> m_allWindows = new List<UIWindow>();

    public UIWindowManager()
    {
        UICamera = new GameObject("UICamera").AddComponent<Camera>();
    }

    public T GetUIWindow<T>() where T : UIWindow, new()
    {
        UIWindow window;
        if (!m_windows.TryGetValue(typeof(T), out window))
        {
            window = CreateWindow<T>();
            m_windows[typeof(T)] = window;
        }
        return (T)window;
    }

    public T CreateWindow<T>() where T : UIWindow, new()
    {
        // A throwaway T is built only to read its default anchor; it gets no object and no
        // OnCreate.
        return CreateWindow<T>(typeof(T).Name, new T().GetDefaultAnchor(), false, false);
    }

    public T CreateWindow<T>(string name, Anchor anchor, bool b1, bool b2) where T : UIWindow, new()
    {
        GameObject prefab = Resources.Load("UI/" + name) as GameObject;
        if (prefab == null)
        {
            // A missing prefab throws before any window is constructed or recorded.
            throw new InvalidOperationException("No window prefab UI/" + name);
        }
        T window = new T();
        window.Anchor = anchor;
        window.mUIObject = GameObject.Instantiate(prefab);
        window.mUIObject.name = name;
        // OnCreate below can still find children of the inactive object.
        window.mUIObject.SetActive(false);
        m_allWindows.Add(window);
        window.OnCreate();
        return window;
    }

    public bool IsVisible<T>() where T : UIWindow
    {
        UIWindow window;
        // A window made only through CreateWindow is never in m_windows, so this returns false for
        // it even while shown.
        return m_windows.TryGetValue(typeof(T), out window) && window.Visible;
    }

    public void OnUpdate()
    {
        // Iterating a copy lets an OnUpdate create windows without changing the list mid-loop.
        foreach (UIWindow window in m_allWindows.ToArray())
        {
            if (window.Visible)
            {
                window.OnUpdate();
            }
        }
    }
}
