// Stand-in for the Unity engine: UnityEvent, SceneManager, UI Button/Text/Image and the EventSystem raycast.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => calls.Add(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void Invoke(T0 arg) { foreach (var c in calls.ToArray()) c(arg); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Host: the builder creates the scene's objects when the scene is loaded.
        public static void Register(string name, Action builder) => builders[name] = builder;
        public static Scene GetActiveScene() => active;

        // Destroys every object not kept by DontDestroyOnLoad, builds the registered scene, raises sceneLoaded.
        public static void LoadScene(string name)
        {
            Host.Flush();
            foreach (var g in Host.all.Where(g => g.transform.parent == null && !g.keep && !g.asset).ToList()) Host.Kill(g);
            active = new Scene { name = name };
            builders[name]();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset() { builders.Clear(); sceneLoaded = null; active = default; }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : Behaviour
    {
        static EventSystem cur;
        // The scene's event system; one is made when the scene has none.
        public static EventSystem current
        {
            get => cur ? cur : (cur = new GameObject("EventSystem").AddComponent<EventSystem>());
            set => cur = value;
        }
        protected void OnEnable() => cur = this;

        // Hits the active, interactable Buttons whose ScreenRect holds the point.
        public void RaycastAll(PointerEventData data, List<RaycastResult> results)
        {
            foreach (var b in Host.All<UI.Button>())
                if (b.isActiveAndEnabled && b.ScreenRect.Contains(data.position))
                    results.Add(new RaycastResult { gameObject = b.gameObject });
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }
    public class Text : Graphic
    {
        public string text = "";
    }
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
        // Where the button lies on the screen, in pixels (set by the host); empty by default.
        public Rect ScreenRect;
        // Host: a click, as the UI would deliver it to an interactable button.
        public void Click() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }
}
