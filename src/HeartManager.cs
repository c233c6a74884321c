/// <summary>
/// The player's hearts, saved; a full cap of hearts by default. A purchase can raise the cap.
/// </summary>
public class HeartManager
{
    public const int DefaultMaxHeartCount = 5;

    public static int MaxHeartCount
    {
        get { return DB.GetInt("MaxHeartCount", DefaultMaxHeartCount); }
        set { DB.SetInt("MaxHeartCount", value); }
    }

    public static int HeartCount
    {
        get { return DB.GetInt("HeartCount", MaxHeartCount); }
        set { DB.SetInt("HeartCount", value); }
    }
}
