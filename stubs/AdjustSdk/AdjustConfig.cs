// Stand-in for the Adjust SDK's Java class com.adjust.sdk.AdjustConfig: keeps the app token, the
// environment (production or sandbox) and the log level it is given.
using UnityEngine;

[AndroidJavaStandIn("com.adjust.sdk.AdjustConfig")]
public class AdjustConfig
{
    private readonly string m_appToken;
    private readonly string m_environment;
    private LogLevel m_logLevel;

    public AdjustConfig(object context, string appToken, string environment, bool allowSuppressLogLevel)
    {
        m_appToken = appToken;
        m_environment = environment;
    }

    public void setLogLevel(LogLevel logLevel)
    {
        m_logLevel = logLevel;
    }

    public override string ToString()
    {
        return "app token " + m_appToken + ", environment " + m_environment + ", log level " + m_logLevel;
    }
}
