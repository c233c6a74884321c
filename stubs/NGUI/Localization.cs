// Stand-in for NGUI's Localization: the texts of Resources/Localization.txt, one "key=value" line
// each; a missing key gives the key itself.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    private static Dictionary<string, string> s_texts;

    public static string Get(string key)
    {
        if (s_texts == null)
        {
            s_texts = new Dictionary<string, string>();
            TextAsset asset = Resources.Load("Localization") as TextAsset;
            if (asset != null)
            {
                foreach (string line in asset.text.Split('\n'))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        s_texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                    }
                }
            }
        }
        string text;
        return s_texts.TryGetValue(key, out text) ? text : key;
    }
}
