// Stand-in for the Unity engine (a host that is not rebuilt): its objects, components and the messages that
// scripts receive, as far as the game's scripts and the host call them.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return (bool)a || (bool)b ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here, because a component passed in fails this cast;
            // Unity instead clones the component's object and returns the copied component.
            var copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            Engine.Refresh(copy);
            return copy;
        }

        // Both act on the whole object, whether given it or one of its components.
        public static void Destroy(Object o) { Engine.Destroy(ObjectOf(o)); }

        public static void DontDestroyOnLoad(Object o) { ObjectOf(o).dontDestroy = true; }

        static GameObject ObjectOf(Object o) { return (o as GameObject) ?? ((Component)o).gameObject; }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (c is MonoBehaviour mb) Engine.Wake(mb, activeInHierarchy);
            return c;
        }

        void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        // Calls the method on every script of this object, with the argument if the method takes one.
        public void SendMessage(string method, object value = null)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(mb, method, value);
        }

        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
        /// <summary>
        /// A tag that no object carries gives null in this stub, unlike Unity, which throws when
        /// the tag is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1)) copy.Attach(c.Copy());
            foreach (var child in transform.children.ToArray()) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }

        /// <summary>
        /// MemberwiseClone is shallow, so a copied component keeps pointing at any object the
        /// original referred to, including ones inside the copied hierarchy; Unity's Instantiate
        /// remaps such references to the clones.
        /// </summary>
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) Engine.Wake(mb, gameObject.activeInHierarchy);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.live = copy.started = false;
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public void Invoke(string method, float delay) { Engine.Invoke(this, method, delay); }
        public static void print(object message) { Debug.Log(message); }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world position and rotation, as Unity does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // Parent scale is ignored here, whereas Unity scales localPosition by each parent's
            // scale before rotating and offsetting it.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

        public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : rotation * translation; }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs in this stub; Unity's CreateInstance also calls Awake and
        /// OnEnable on the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat { RGB24 }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
    }

    public sealed class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;
        public Texture mainTexture;

        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { float v; floats.TryGetValue(property, out v); return v; }
    }

    // Nothing renders here: an active object with a Renderer counts as visible.
    public sealed class Renderer : Component
    {
        public Material material = new Material();
        public bool isVisible { get; internal set; }
    }

    public sealed class Camera : Behaviour
    {
        public bool hdr;
        public static Camera current;
    }

    // The stand-in's speaker: it says in the log what it plays and how loud.
    public sealed class AudioSource : Behaviour
    {
        float level = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public float volume { get { return level; } set { level = value; Report(); } }

        /// <summary>
        /// isPlaying stays true after Play because nothing in this stub ends playback; in Unity it
        /// turns false when a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; Report(); }

        void Report() { if (isPlaying) Debug.Log(name + " audio: playing, volume " + level); }
    }

    // Clip lengths by name; a clip plays until its length of game time has passed.
    public sealed class Animation : Behaviour
    {
        public Dictionary<string, float> clips = new Dictionary<string, float>();
        float playingUntil = -1;

        public bool isPlaying { get { return Time.time < playingUntil; } }

        public bool Play(string clip)
        {
            float length;
            if (!clips.TryGetValue(clip, out length)) return false;
            playingUntil = Time.time + length;
            return true;
        }
    }

    // The host stands in for physics: colliders meet within the sum of their radii.
    public sealed class Collider : Component
    {
        public bool isTrigger;
        public float radius = 1;
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
    }
}
