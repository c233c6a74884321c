// Part of the engine stand-in: the player loop. Each frame advances Time, delivers the plugins'
// queued UnitySendMessage calls and calls Awake/Start once and Update on every active
// MonoBehaviour of the scene; Pause delivers OnApplicationPause as the player does when the app
// goes to the background and comes back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 30f;

        public static void RunFrame()
        {
            Time.deltaTime = FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            Time.frameCount++;
            UnityPlayer.DeliverMessages();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.DoAwake();
                    behaviour.DoStartAndUpdate();
                }
            }
        }

        /// <summary>Runs frames for the given number of seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)System.Math.Ceiling(seconds / FrameTime - 0.001f);
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        /// <summary>Sends OnApplicationPause(pause) to every active object of the scene, then runs a frame.</summary>
        public static void Pause(bool pause)
        {
            foreach (GameObject gameObject in Behaviours().Select(b => b.gameObject).Distinct())
            {
                gameObject.SendMessage("OnApplicationPause", pause);
            }
            RunFrame();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in GameObject.Roots)
            {
                Collect(root, behaviours);
            }
            return behaviours;
        }

        private static void Collect(GameObject gameObject, List<MonoBehaviour> behaviours)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            behaviours.AddRange(gameObject.GetComponents<MonoBehaviour>());
            foreach (Transform child in gameObject.transform.Children)
            {
                Collect(child.gameObject, behaviours);
            }
        }
    }
}
