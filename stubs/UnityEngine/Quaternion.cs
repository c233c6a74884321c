// Stand-in for Unity's Quaternion: it keeps the Euler angles it was made from, which is all the
// game reads back.
namespace UnityEngine
{
    public struct Quaternion
    {
        private Vector3 m_euler;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return Euler(new Vector3(x, y, z));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            Quaternion q = new Quaternion();
            q.m_euler = new Vector3(Normalize(euler.x), Normalize(euler.y), Normalize(euler.z));
            return q;
        }

        public Vector3 eulerAngles
        {
            get { return m_euler; }
        }

        private static float Normalize(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }

        public override string ToString()
        {
            return m_euler.ToString();
        }
    }
}
