// Stand-in for the Google Play ad plugin under its package com.landetro.yunbuindia (see GPPluginBridge).
using UnityEngine;

[AndroidJavaStandIn("com.landetro.yunbuindia.GPPluginBridge")]
public class YunbuIndiaGPPluginBridge : GPPluginBridge
{
    private YunbuIndiaGPPluginBridge() : base("com.landetro.yunbuindia")
    {
    }

    public static new GPPluginBridge getInstance()
    {
        return new YunbuIndiaGPPluginBridge();
    }
}
