/// <summary>
/// Its prefab loads from UI/UIFTUE, the type name, through CreateWindow.
/// </summary>
public class UIFTUE : UIWindow
{
}
