/// <summary>
/// Its prefab loads from UI/UIInGameNotice, the type name, through CreateWindow.
/// </summary>
public class UIInGameNotice : UIWindow
{
}
