// Stand-in for Unity's Application. The host sets the platform and the data folders.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static string dataPath = AppContext.BaseDirectory;

        public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "data");

        public static bool isQuitting { get; private set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            isQuitting = true;
        }
    }
}
