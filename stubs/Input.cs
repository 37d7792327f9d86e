// Stand-in for Unity's input and its Input System package: the host sets what the devices give.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        // Set by the host for the current frame; the frame loop empties them after it.
        public static readonly HashSet<int> mouseButtonsDown = new();
        public static readonly Dictionary<string, float> axes = new();

        public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }
}

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        public readonly Dictionary<string, InputAction> actions = new();
    }

    public class InputAction
    {
        public object value;

        public TValue ReadValue<TValue>() where TValue : struct => value is TValue read ? read : default;
    }
}
