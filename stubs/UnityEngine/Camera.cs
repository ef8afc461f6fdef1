// Stand-in for Unity's engine API: orthographic cameras and the screen size.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public Color backgroundColor;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => Host.Scene().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is object && c.enabled);

        // An orthographic ray from the near plane (0.3) along the camera's forward.
        public Ray ScreenPointToRay(Vector3 position)
        {
            var t = transform;
            float x = (position.x / Screen.width * 2 - 1) * orthographicSize * aspect, y = (position.y / Screen.height * 2 - 1) * orthographicSize;
            return new Ray(t.position + t.right * x + t.up * y + t.forward * 0.3f, t.forward);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }
}
