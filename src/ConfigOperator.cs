using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A config file of "key=value" lines; lines starting with '#' are comments.
/// </summary>
public class ConfigOperator
{
    private Dictionary<string, string> m_values = new Dictionary<string, string>();

    public ConfigOperator(TextAsset asset) : this(asset == null ? string.Empty : asset.text)
    {
    }

    public ConfigOperator(string text)
    {
        foreach (string line in text.Split('\n'))
        {
            int split = line.IndexOf('=');
            if (split > 0 && !line.TrimStart().StartsWith("#"))
            {
                m_values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
        }
    }

    /// <summary>
    /// The value of the key, or an empty string when the file has none.
    /// </summary>
    public string GetStringValue(string key)
    {
        string value;
        return m_values.TryGetValue(key, out value) ? value : string.Empty;
    }

    public int GetIntValue(string key)
    {
        return TypeExtend.ToInt(GetStringValue(key));
    }
}
