/// <summary>
/// Places in the app's flow: the map and the riddle screen.
/// </summary>
public enum TAppFlow
{
    Map,
    RiddleScreen,
}
