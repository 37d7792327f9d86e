// Stand-in for Unity's rendering, camera, UGUI and TextMeshPro, with no renderer: colours and text
// are kept, and Debug and Gizmos write what they would draw to the console.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field here; in Unity, reading material gives the renderer its own copy of the
        /// shared material.
        /// </summary>
        public Material material = new();
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Color startColor, endColor;
        public float startWidth, endWidth;
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public static class Screen
    {
        /// <summary>
        /// Always 800 here, unlike Unity, where width is the current screen or window width in
        /// pixels.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    public class Camera : Component
    {
        public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();

        // A perspective view of 60 degrees vertically, pixel (0, 0) at the bottom left.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float half = MathF.Tan(MathF.PI / 6);
            Vector3 view = new Vector3((2 * pos.x / Screen.width - 1) * half * Screen.width / Screen.height, (2 * pos.y / Screen.height - 1) * half, 1);
            return new Ray(transform.position, transform.Turn(view));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) => Console.WriteLine($"DrawRay {start} {dir} {color} {duration}s");
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"DrawWireSphere {center} {radius} {color}");
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text;
    }
}
