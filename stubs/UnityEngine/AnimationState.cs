// Stand-in for Unity's AnimationState.
namespace UnityEngine
{
    public class AnimationState
    {
        public string name;
        public float time;
    }
}
