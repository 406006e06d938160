// Stand-in for Unity's Input System package (UnityEngine.InputSystem): actions bound to a control
// path. The devices are the host's: InputSystem.Press, Release and Set exist only in this stand-in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button }

    public class InputAction
    {
        private object value;

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            this.name = name;
            this.type = type;
            this.binding = binding;
        }

        public string name { get; }
        public InputActionType type { get; }
        public string binding { get; }
        public event Action<CallbackContext> started, performed, canceled;

        public void Enable()
        {
            if (!InputSystem.enabledActions.Contains(this)) InputSystem.enabledActions.Add(this);
        }

        /// <summary>A disabled action hears no device and reads its default value.</summary>
        public void Disable()
        {
            value = null;
            InputSystem.enabledActions.Remove(this);
        }

        public TValue ReadValue<TValue>() where TValue : struct => value is TValue v ? v : default;

        internal void Receive(object newValue, bool press, bool release)
        {
            value = newValue;
            var context = new CallbackContext(this);
            if (press) started?.Invoke(context);
            if (!release) performed?.Invoke(context);
            if (release) canceled?.Invoke(context);
        }

        public struct CallbackContext
        {
            public CallbackContext(InputAction action) { this.action = action; }
            public InputAction action { get; }
        }
    }

    /// <summary>The host's devices: each call reaches the enabled actions bound to that control path.</summary>
    public static class InputSystem
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();

        /// <summary>A button goes down: started, then performed.</summary>
        public static void Press(string path) => Send(path, a => a.Receive(1f, true, false));

        /// <summary>A button comes up: canceled.</summary>
        public static void Release(string path) => Send(path, a => a.Receive(null, false, true));

        /// <summary>A value control moves: the action reads the value, and performed runs.</summary>
        public static void Set(string path, object value) => Send(path, a => a.Receive(value, false, false));

        private static void Send(string path, Action<InputAction> deliver) =>
            enabledActions.Where(a => a.binding == path).ToList().ForEach(deliver);
    }
}
