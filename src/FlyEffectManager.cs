using System;
using UnityEngine;

/// <summary>
/// Plays the UI's tweens and flying icons. Nothing is drawn; each effect lasts its time on the
/// Timer and then calls back.
/// </summary>
public class FlyEffectManager
{
    public const float TweenTime = 0.5f;
    public const float FlyTime = 0.8f;

    public static FlyEffectManager Singleton;

    public static void CheckInit()
    {
        if (Singleton == null)
        {
            Singleton = new FlyEffectManager();
        }
    }

    public void AddTweenerAnim(string name, Transform target, Action onDone)
    {
        Debug.Log("Effect " + name + " on " + target.name);
        Timer.AddDelayFunc(TweenTime, onDone);
    }

    /// <summary>
    /// Flies the sprite img from one screen point to another after the delay; returns the time
    /// until it lands.
    /// </summary>
    public float AddFlyEffect(EffectSprite es, string img, string name, Vector2 from, Vector2 to, float delay, float arc, Action onDone)
    {
        Debug.Log("Effect " + name + " " + img + " from " + from + " to " + to);
        Timer.AddDelayFunc(delay + FlyTime, onDone);
        return delay + FlyTime;
    }
}
