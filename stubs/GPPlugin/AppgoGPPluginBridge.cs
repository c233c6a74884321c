// Stand-in for the Google Play ad plugin under its package com.landetro.appgobinder (see GPPluginBridge).
using UnityEngine;

[AndroidJavaStandIn("com.landetro.appgobinder.GPPluginBridge")]
public class AppgoGPPluginBridge : GPPluginBridge
{
    private AppgoGPPluginBridge() : base("com.landetro.appgobinder")
    {
    }

    public static new GPPluginBridge getInstance()
    {
        return new AppgoGPPluginBridge();
    }
}
