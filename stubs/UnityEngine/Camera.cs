// Stand-in for Unity's Camera: screen positions are the world x and y.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }
}
