// Stand-in for the game server's flags: the "Flags" of its data; a flag not set is empty.
public class ServerFlag
{
    public static ServerFlag Instance = new ServerFlag();

    public string GetStringFlag(string key)
    {
        string value;
        return CloudStore.Instance.Flags.TryGetValue(key, out value) ? value : string.Empty;
    }
}
