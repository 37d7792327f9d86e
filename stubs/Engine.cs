// Stand-in for the Unity engine: scene objects, components and the frame loop; no renderer, no editor.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes here: Engine.Frame still runs the Start, Update and coroutines of
        /// an inactive object's scripts, which Unity would not.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        const float degrees = System.MathF.PI / 180;

        public Vector3 position;
        Quaternion rotation = Quaternion.Identity;

        /// <summary>
        /// Set-only here, unlike Unity, where localEulerAngles can also be read.
        /// </summary>
        public Vector3 localEulerAngles { set => rotation = Euler(value); }
        public Vector3 forward => Turn(new Vector3(0, 0, 1));

        public void Rotate(Vector3 eulers) => rotation *= Euler(eulers);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void Translate(Vector3 translation) => position += Turn(translation);

        static Quaternion Euler(Vector3 e) => Quaternion.CreateFromYawPitchRoll(e.y * degrees, e.x * degrees, e.z * degrees);

        internal Vector3 Turn(Vector3 v)
        {
            Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), rotation);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal readonly List<IEnumerator> coroutines = new();

        // Runs the routine at once up to its first yield; the frame loop moves it on from there.
        public void StartCoroutine(IEnumerator routine)
        {
            // Whatever the routine yields is ignored, and each frame moves it on by one step,
            // unlike Unity, which waits out a yielded WaitForSeconds.
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }

        public void StopAllCoroutines() => coroutines.Clear();

        internal void Call(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : System.Attribute { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    // The host's part: plays the scene one frame at a time.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();

        internal static IEnumerable<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>();

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            List<MonoBehaviour> behaviours = All<MonoBehaviour>().ToList();
            var running = behaviours.SelectMany(b => b.coroutines.Select(c => (b, c))).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Call("Update");
            }
            foreach (var (behaviour, routine) in running)
            {
                if (behaviour.coroutines.Contains(routine) && !routine.MoveNext())
                {
                    behaviour.coroutines.Remove(routine);
                }
            }
            Input.mouseButtonsDown.Clear();
            Input.axes.Clear();
            Time.time += dt;
        }

        public static void Clear()
        {
            objects.Clear();
            Time.time = 0;
        }
    }
}
