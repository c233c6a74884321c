// Stand-in for Unity's Animation: keeps its states and which clip plays; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        /// <summary>The clip last played, or empty when stopped.</summary>
        public string playing = string.Empty;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!m_states.TryGetValue(name, out state))
                {
                    state = new AnimationState { name = name };
                    m_states[name] = state;
                }
                return state;
            }
        }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void Stop()
        {
            playing = string.Empty;
        }

        public void Sample()
        {
        }
    }
}
