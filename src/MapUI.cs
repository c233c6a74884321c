using System;

public class MapUI
{
    public virtual void CheckPopUpWindow(MapController.MoveFlow moveToType) { throw new NotImplementedException("Map and map pop-ups"); }
    public void CheckPopUpWindow() { throw new NotImplementedException("Map and map pop-ups"); }
}
