// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and
// scene loading (UnityEngine.SceneManagement): data holders with the behaviour the scripts read back.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() => listeners.ToList().ForEach(call => call());

        /// <summary>A copy for a cloned object: a listener's target is passed through <paramref name="retarget"/>,
        /// so one inside the cloned hierarchy calls the clone's component.</summary>
        internal UnityEvent Copy(Func<object, object> retarget)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.listeners = listeners.Select(call => call.Target == null ? call
                : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), retarget(call.Target), call.Method)).ToList();
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>A pointer event as the host's input module hands it to a clicked object.</summary>
    public class PointerEventData { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        /// <summary>A host click: only an active, interactable button invokes onClick.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Behaviour
    {
        private float _value;

        public float value
        {
            get => _value;
            set => _value = Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's build list: the builder of each scene index.</summary>
        public static readonly List<Action> buildList = new List<Action>();

        /// <summary>At the end of the frame the current scene's objects are destroyed and the
        /// builder of that index runs.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
