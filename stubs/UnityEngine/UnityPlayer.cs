// Stand-in for the Unity player's own Java class com.unity3d.player.UnityPlayer: the current
// activity (package name, manifest meta-data given by the host, goToMarket) and
// UnitySendMessage, which delivers a plugin's answer on the next frame to the named object's
// method, private methods included.
using System.Collections.Generic;

namespace UnityEngine
{
    [AndroidJavaStandIn("com.unity3d.player.UnityPlayer")]
    public class UnityPlayer
    {
        private static readonly Queue<string[]> s_messages = new Queue<string[]>();

        /// <summary>The application's manifest meta-data, as the host was given it.</summary>
        public static readonly Dictionary<string, string> MetaData = new Dictionary<string, string>();

        public static string PackageName = "com.landetro.game";

        public static Activity currentActivity = new Activity();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            s_messages.Enqueue(new[] { objectName, methodName, message });
        }

        internal static void DeliverMessages()
        {
            int count = s_messages.Count;
            for (int i = 0; i < count; i++)
            {
                string[] message = s_messages.Dequeue();
                GameObject target = GameObject.Find(message[0]);
                if (target == null)
                {
                    Debug.LogWarning("UnitySendMessage: no object named " + message[0]);
                    continue;
                }
                target.SendMessage(message[1], message[2]);
            }
        }

        public class Activity
        {
            public JavaString getPackageName()
            {
                return new JavaString(PackageName);
            }

            public PackageManager getPackageManager()
            {
                return new PackageManager();
            }

            public void goToMarket()
            {
                Debug.Log("UnityPlayer: goToMarket " + PackageName);
            }
        }

        public class JavaString
        {
            private readonly string m_value;

            public JavaString(string value)
            {
                m_value = value;
            }

            public string toString()
            {
                return m_value;
            }
        }

        public class PackageManager
        {
            /// <summary>
            /// Both arguments are ignored, where Android throws for an unknown package and fills
            /// metaData only when the flags ask for GET_META_DATA.
            /// </summary>
            public ApplicationInfo getApplicationInfo(string packageName, int flags)
            {
                return new ApplicationInfo();
            }
        }

        public class ApplicationInfo
        {
            public Bundle metaData = new Bundle();
        }

        public class Bundle
        {
            public string getString(string key)
            {
                string value;
                return MetaData.TryGetValue(key, out value) ? value : null;
            }
        }
    }
}
