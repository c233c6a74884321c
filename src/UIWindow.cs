using System;
using UnityEngine;

/// <summary>
/// A window made from its prefab "UI/&lt;name&gt;" by UIWindowManager. Showing it activates its
/// object and calls OnShow, then OnShowEffectPlayOver; hiding it calls OnHide and deactivates it.
/// </summary>
public class UIWindow
{
    public GameObject mUIObject;

    public UIWindowManager.Anchor Anchor;

    public Camera CurCamera
    {
        get { return UIWindowManager.Singleton.UICamera; }
    }

    public bool Visible
    {
        get { return mUIObject != null && mUIObject.activeSelf; }
    }

    public virtual UIWindowManager.Anchor GetDefaultAnchor()
    {
        return UIWindowManager.Anchor.Center;
    }

    public virtual void OnCreate()
    {
    }

    public virtual void OnShow()
    {
    }

    public virtual void OnShowEffectPlayOver()
    {
    }

    public virtual void OnHide()
    {
    }

    public virtual void OnUpdate()
    {
    }

    /// <summary>
    /// The T on the first node of the window named name, or null.
    /// </summary>
    public T GetChildComponent<T>(string name) where T : class
    {
        return UIToolkits.FindComponent<T>(mUIObject.transform, name);
    }

    public void AddChildComponentMouseClick(string name, Action callback)
    {
        UIToolkits.AddChildComponentMouseClick(GetChildComponent<Transform>(name).gameObject, callback);
    }

    public void AddButtonClick(string name, Action callback)
    {
        AddChildComponentMouseClick(name, callback);
    }

    public void ShowWindow()
    {
        mUIObject.SetActive(true);
        OnShow();
        OnShowEffectPlayOver();
    }

    public void HideWindow(bool playEffect = true)
    {
        if (!Visible)
        {
            return;
        }
        OnHide();
        mUIObject.SetActive(false);
    }
}
