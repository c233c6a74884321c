// Stand-in for Unity's Resources. Load(path) reads Resources/<path>.prefab, a view with one line
// per node path followed by the names of the component types on that node (e.g.
// "Wheel/Fan/BG UISprite"; a leading '-' on the path makes the node start inactive), or
// Resources/<path>.txt as a TextAsset. A path with neither gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (s_loaded.TryGetValue(path, out asset))
            {
                return asset;
            }
            string file = Path.Combine(root, path);
            if (File.Exists(file + ".prefab"))
            {
                asset = LoadPrefab(Path.GetFileName(path), File.ReadAllLines(file + ".prefab"));
            }
            else if (File.Exists(file + ".txt"))
            {
                asset = new TextAsset(File.ReadAllText(file + ".txt"));
                asset.name = Path.GetFileName(path);
            }
            s_loaded[path] = asset;
            return asset;
        }

        private static GameObject LoadPrefab(string name, string[] lines)
        {
            GameObject prefab = new GameObject(name, false);
            foreach (string line in lines)
            {
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                bool inactive = words[0].StartsWith("-");
                Transform node = prefab.transform;
                foreach (string part in words[0].TrimStart('-').Split('/'))
                {
                    Transform child = node.Find(part);
                    if (child == null)
                    {
                        child = new GameObject(part, false).transform;
                        child.AttachTo(node);
                    }
                    node = child;
                }
                if (inactive)
                {
                    node.gameObject.SetActiveSilently(false);
                }
                foreach (string typeName in words.Skip(1))
                {
                    node.gameObject.AddComponent(FindType(typeName));
                }
            }
            return prefab;
        }

        /// <summary>
        /// An unknown name throws here, where Unity loads a prefab with a missing script and only
        /// warns.
        /// </summary>
        private static Type FindType(string typeName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName) ?? assembly.GetType("UnityEngine." + typeName);
                if (type != null && typeof(Component).IsAssignableFrom(type))
                {
                    return type;
                }
            }
            throw new InvalidOperationException("Unknown component type in prefab: " + typeName);
        }
    }
}
