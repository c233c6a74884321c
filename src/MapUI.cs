/// <summary>
/// The map's UI. The start makes one on entering the map; the map reaches it as Instance.
/// </summary>
public class MapUI
{
    public static MapUI Instance;

    public MapUI()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows what the map shows on this move: here the map HUD items.
    /// </summary>
    public virtual void CheckPopUpWindow(MapController.MoveFlow moveToType)
    {
        CheckPopUpWindow();
    }

    /// <summary>
    /// Shows the map HUD items.
    /// </summary>
    public void CheckPopUpWindow()
    {
        HudManager.Instance.ShowMapItems();
    }
}
