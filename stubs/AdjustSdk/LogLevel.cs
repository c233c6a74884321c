// Stand-in for the Adjust SDK's Java enum com.adjust.sdk.LogLevel: the level used, by name.
using UnityEngine;

[AndroidJavaStandIn("com.adjust.sdk.LogLevel")]
public class LogLevel
{
    public static readonly LogLevel VERBOSE = new LogLevel("VERBOSE");

    private readonly string m_name;

    private LogLevel(string name)
    {
        m_name = name;
    }

    public override string ToString()
    {
        return m_name;
    }
}
