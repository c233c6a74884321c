using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game time since start-up and delayed calls. A delayed call runs on the first frame at or after
/// its time, in the order the calls were added.
/// </summary>
public class Timer
{
    private static List<KeyValuePair<float, Action>> s_delayFuncs = new List<KeyValuePair<float, Action>>();

    public static float GetSysTimeSinceStartUp()
    {
        return Time.realtimeSinceStartup;
    }

    public static void AddDelayFunc(float delay, Action func)
    {
        s_delayFuncs.Add(new KeyValuePair<float, Action>(GetSysTimeSinceStartUp() + delay, func));
    }

    public static void Init()
    {
        s_delayFuncs.Clear();
    }

    public static void Update()
    {
        float now = GetSysTimeSinceStartUp();
        List<KeyValuePair<float, Action>> due = s_delayFuncs.FindAll(p => p.Key <= now);
        s_delayFuncs.RemoveAll(p => p.Key <= now);
        foreach (KeyValuePair<float, Action> func in due)
        {
            if (func.Value != null)
            {
                func.Value();
            }
        }
    }
}
