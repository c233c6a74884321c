using System.Collections.Generic;

/// <summary>
/// A state of the application. It keeps its pop-up windows in the order they were opened; the
/// last one still visible is the topmost.
/// </summary>
public class GameState
{
    protected List<UIWindow> m_popUpWindows = new List<UIWindow>();

    public virtual void OnEnter()
    {
    }

    /// <summary>
    /// Closes the open pop-ups and shows the window alone.
    /// </summary>
    public void PopUpWindow(UIWindow window)
    {
        while (GetPopUpWindow() != null)
        {
            ClosePopUpWindow(true, false);
        }
        PopUpSubWindow(window);
    }

    /// <summary>
    /// Shows the window over the topmost pop-up, or alone when none is open.
    /// </summary>
    public void PopUpSubWindow(UIWindow window)
    {
        m_popUpWindows.Remove(window);
        m_popUpWindows.Add(window);
        window.ShowWindow();
    }

    public UIWindow GetPopUpWindow()
    {
        m_popUpWindows.RemoveAll(w => !w.Visible);
        return m_popUpWindows.Count > 0 ? m_popUpWindows[m_popUpWindows.Count - 1] : null;
    }

    /// <summary>
    /// Hides the topmost pop-up, if any.
    /// </summary>
    public void ClosePopUpWindow(bool playEffect, bool b)
    {
        UIWindow window = GetPopUpWindow();
        if (window != null)
        {
            m_popUpWindows.Remove(window);
            window.HideWindow(playEffect);
        }
    }
}
