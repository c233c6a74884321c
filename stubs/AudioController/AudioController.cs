// Stand-in for the audio plugin's AudioController: logs the sound it is asked to play.
using UnityEngine;

public static class AudioController
{
    public static void Play(string name)
    {
        Debug.Log("Sound " + name);
    }
}
