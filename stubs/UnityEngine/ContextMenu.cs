// Stand-in for Unity's ContextMenu attribute.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
