/// <summary>
/// The window shown while the store handles a purchase.
/// </summary>
public class UIWait : UIWindow
{
    public void EndWait()
    {
        HideWindow(false);
    }
}
