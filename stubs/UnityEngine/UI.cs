// Stand-in for Unity's UI and event system (part of a host that is not rebuilt): what the game's scripts and the
// host's scenes use of them.
namespace UnityEngine.Events
{
    using System.Collections.Generic;

    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    // What a scene wires to a pointer going down on and coming up from an object.
    public class EventTrigger : MonoBehaviour
    {
        public UnityEvent PointerDown = new UnityEvent(), PointerUp = new UnityEvent();
    }
}
