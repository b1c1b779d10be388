// Stand-in for the Unity engine, which is not on these machines: objects, components and the
// parts the scripts set, each keeping its state so that a run can read it back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class Object
    {
        /// <summary>A destroyed component leaves its object.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component) component.gameObject.Remove(component);
            if (obj is MonoBehaviour behaviour) Engine.Remove(behaviour);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public string name;
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>Looks at this object, then up through Transform.parent.</summary>
        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform part = transform; part != null; part = part.parent)
            {
                T found = part.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.Add(behaviour);
            return component;
        }

        /// <summary>Calls the method, private ones included, on each behaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(behaviour, methodName, value);
        }

        internal void Remove(Component component) => components.Remove(component);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the coroutine to its first yield at once; the engine resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class Transform : Component
    {
        Vector3 eulerAngles;
        public Transform parent;
        public Vector3 position;
        public Quaternion rotation;

        /// <summary>Each component is kept in 0..360, as the engine reports it.</summary>
        public Vector3 localEulerAngles
        {
            get => eulerAngles;
            set => eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Behaviour
    {
        public string trigger { get; private set; }

        public void SetTrigger(string name) => trigger = name;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }
}
