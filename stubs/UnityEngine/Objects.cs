// Stand-in for Unity's objects, not Unity's code: Object, GameObject, Component, MonoBehaviour,
// Transform and RectTransform, Camera, the sprite and audio components and their blank assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// This marks the object's root as kept, so a child keeps its whole hierarchy. Unity keeps
        /// only root objects, or components on them, and warns for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).Root.kept = true;

        /// <summary>The components of type T on active objects, in the order made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Player.components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        readonly List<Component> parts = new List<Component>();
        internal bool kept;

        /// <summary>With typeof(RectTransform) among the components, the object is made for UI.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Player.Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (component is MonoBehaviour b && activeInHierarchy)
                Player.Wake(b);
            return component;
        }

        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

        void Attach(Component component)
        {
            component.gameObject = this;
            parts.Add(component);
            Player.components.Add(component);
        }
    }

    public class Component : Object
    {
        internal bool destroyed;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>One physics step, for the bodies.</summary>
        internal virtual void Step(float dt) { }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, on, started;

        public void Invoke(string methodName, float time) => Player.Later(this, methodName, time);
        /// <summary>
        /// This starts the routine at once, even on an inactive object, and returns nothing. Unity
        /// logs an error and does not start a coroutine on an inactive object, and it returns a
        /// Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Player.Resume(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        /// <summary>
        /// Position and rotation are plain values, separate from the parent's. In Unity they are
        /// world values that follow the parent when it moves or turns.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Finds a child by name, or by a path of names such as "white/goldNum".</summary>
        public Transform Find(string path)
        {
            var found = this;
            foreach (var part in path.Split('/'))
                if ((found = found?.children.Find(c => c.name == part)) == null)
                    return null;
            return found;
        }

        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    /// <summary>Orthographic; the first camera made is the main one.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        /// <summary>
        /// This takes the first active Camera made, with no tag check. Unity's Camera.main is the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();
        float unit => orthographicSize * 2 / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 pixel) => transform.position +
            new Vector3((pixel.x - Screen.width / 2f) * unit, (pixel.y - Screen.height / 2f) * unit, pixel.z);

        public Vector3 WorldToScreenPoint(Vector3 point) => new Vector3(
            (point.x - transform.position.x) / unit + Screen.width / 2f,
            (point.y - transform.position.y) / unit + Screen.height / 2f, point.z - transform.position.z);
    }

    /// <summary>A named blank placeholder for art.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>A named blank placeholder for sound.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    /// <summary>Keeps its settings and whether it plays; there is no sound device.</summary>
    public class AudioSource : Component
    {
        public float volume = 1, pitch = 1;
        public AudioClip clip;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspectorAttribute : Attribute { }
}
