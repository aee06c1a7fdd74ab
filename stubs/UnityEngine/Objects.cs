// Stand-in for Unity's object model and player loop (UnityEngine), which can't be had here:
// GameObject, Component, Transform, MonoBehaviour, Instantiate and Destroy, and the lifecycle the
// game's scripts rely on (Awake, OnEnable, Start, Update). PlayerLoop is this stand-in's own: the
// example drives the frames through it, as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        public override string ToString() => name;

        /// <summary>
        /// Copies the whole hierarchy of the original (a GameObject or one of its components) into the
        /// scene at that world position and rotation; returns the copy of the original.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.ToList())
                if (pair.Value is Component component && !(component is Transform))
                    CopyFields((Component)pair.Key, component, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            SceneManager.roots.Add(copy);
            PlayerLoop.Activate(copy);
            return copies[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name, false);
            copy.activeSelf = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
                copy.transform.SetParent(parent, false);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                var added = (Component)Activator.CreateInstance(component.GetType());
                added.gameObject = copy;
                copy.components.Add(added);
                copies[component] = added;
            }
            foreach (Transform child in source.transform)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
        {
            const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(declared))
                    field.SetValue(copy, Remap(field.GetValue(source), copies));
        }

        /// <summary>
        /// What points inside the copied hierarchy points into the copy; arrays and lists are the
        /// copy's own; anything else is shared.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object target && copies.TryGetValue(target, out Object copy))
                return copy;
            if (value is Array array)
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                    copied.SetValue(Remap(array.GetValue(i), copies), i);
                return copied;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copied = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copied.Add(Remap(item, copies));
                return copied;
            }
            return value;
        }

        /// <summary>
        /// The object leaves the scene, with its children, at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                PlayerLoop.destroyed.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        /// <summary>
        /// A new object joins the current scene at its root.
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
                SceneManager.roots.Add(this);
        }

        internal bool activeInHierarchy => activeSelf
            && (transform.parent == null ? SceneManager.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            activeSelf = value;
            if (value)
                PlayerLoop.Activate(this);
            else
                PlayerLoop.Deactivate(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Looks on this object first, then on its ancestors.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool enabledNow;
        internal bool started;
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// The children in the order they were added, as they are when the loop starts.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        /// <summary>
        /// The game only keeps the local values (worldPositionStays false); a null parent moves the
        /// object to the scene's root.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Detach();
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else
                SceneManager.roots.Add(gameObject);
        }

        internal void Detach()
        {
            if (parent != null)
                parent.children.Remove(this);
            else
                SceneManager.roots.Remove(gameObject);
        }

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Matrix4x4 localToWorldMatrix => (parent == null ? Matrix4x4.identity : parent.localToWorldMatrix)
            * Matrix4x4.TRS(localPosition, localRotation, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.localToWorldMatrix.MultiplyPoint(localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                Vector3 scale = parent.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
    }

    /// <summary>
    /// The frames, as the Unity player runs them. This stand-in's own: the example calls Boot at each
    /// launch and RunFrame for each frame.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static bool building;

        /// <summary>
        /// The player's start: scene 0 is built at once, in place of anything loaded before.
        /// </summary>
        public static void Boot()
        {
            destroyed.Clear();
            Input.released.Clear();
            SceneManager.Load(0);
        }

        /// <summary>
        /// Runs the pending Starts, then the Updates; at the end of the frame the destroyed objects go
        /// and a scene that was asked for is built. Returns whether a scene was built.
        /// </summary>
        public static bool RunFrame()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour behaviour in waiting)
                    if (behaviour.enabledNow && !behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.enabledNow)
                    Call(behaviour, "Update");
            foreach (GameObject gone in destroyed.OfType<GameObject>())
                gone.transform.Detach();
            destroyed.Clear();
            Input.released.Clear();
            if (SceneManager.pending == null)
                return false;
            SceneManager.Load(SceneManager.pending.Value);
            return true;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var found = new List<MonoBehaviour>();
            void Walk(GameObject gameObject)
            {
                if (!gameObject.activeSelf)
                    return;
                found.AddRange(gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabledNow));
                foreach (Transform child in gameObject.transform)
                    Walk(child.gameObject);
            }
            foreach (GameObject root in SceneManager.roots.ToList())
                Walk(root);
            return found;
        }

        /// <summary>
        /// Awake (once) and OnEnable for each component of an object that is now active in the scene,
        /// then for its active children.
        /// </summary>
        internal static void Activate(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
                if (!behaviour.enabledNow && gameObject.activeInHierarchy)
                {
                    behaviour.enabledNow = true;
                    Call(behaviour, "OnEnable");
                }
            }
            foreach (Transform child in gameObject.transform)
                Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
                behaviour.enabledNow = false;
            foreach (Transform child in gameObject.transform)
                Deactivate(child.gameObject);
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType()
                .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
