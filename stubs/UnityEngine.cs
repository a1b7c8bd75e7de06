// A stand-in for the Unity engine, which is not rebuilt here: only the members that src/ and
// example/ call, doing what the engine does with them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        //A destroyed object counts as null
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The object is destroyed here at once: it is detached and counts as null as soon as the
        /// call returns. Unity waits until the end of the current frame instead.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) {
                Component[] all = go.transform.GetComponentsInChildren<Component>(true);
                go.SetActive(false);
                foreach (Component c in all) {
                    Send(c, "OnDestroy"); //Still a child of its parent here
                }
                go.transform.SetParent(null);
                foreach (Component c in all) {
                    c.destroyed = c.gameObject.destroyed = true;
                }
            } else if (obj) { //Removes this component alone
                Component c = (Component)obj;
                Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        //Copies the object, its children and their components; references inside the original point at their copies
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, copies);
            foreach (Object o in copies.Values) {
                for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (f.GetValue(o) is Object v && copies.TryGetValue(v, out Object c)) {
                            f.SetValue(o, c);
                        }
                    }
                }
            }
            copy.transform.SetParent(parent);
            foreach (Component c in copy.transform.GetComponentsInChildren<Component>()) {
                Send(c, "Awake");
            }
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copies[original] = copy;
            copy.components = new List<Component>();
            foreach (Component c in original.components) {
                var cc = (Component)c.MemberwiseClone();
                copies[c] = cc;
                copy.components.Add(cc);
            }
            copy.transform.children = original.transform.children.Select(t => Clone(t.gameObject, copies).transform).ToList();
            return copy;
        }

        //Calls a private message such as Awake by name; what it throws goes to the console
        internal static void Send(Component c, string message)
        {
            try {
                c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject()
        {
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub. Unity's SetActive also runs OnEnable or
            // OnDisable, and Awake on first activation.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform && components.Count > 0) { //A RectTransform takes the place of the Transform
                components[0] = c;
            } else {
                components.Add(c);
            }
            if (activeSelf) {
                Send(c, "Awake");
            }
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        //Depth first in hierarchy order
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(gameObject.transform, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found, bool includeInactive)
        {
            if (includeInactive || t.gameObject.activeSelf) {
                found.AddRange(t.gameObject.components.OfType<T>());
                foreach (Transform child in t.children) {
                    Collect(child, found, includeInactive);
                }
            }
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public int childCount => children.Count;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Debug
    {
        //Type and message, as the console shows them
        public static void LogException(Exception exception) => Console.WriteLine($"{exception.GetType().Name}: {exception.Message}");
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}

namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// Setting isOn here fires no onValueChanged, unlike Unity's Toggle.
        /// </summary>
        public bool isOn;
    }
}

namespace TMPro
{
    public class TMP_InputField : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Setting text here fires no onValueChanged or other event, unlike TextMeshPro's input
        /// field.
        /// </summary>
        public string text = "";
    }
}
