// Stand-in for the Unity engine's objects, components and transforms: only the members that the
// game's scripts and its host call, behaving as the engine does. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Copies an object with its children and components, field values included, into the scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            clone.SendOnEnable();
            return clone;
        }

        public static void Destroy(GameObject gameObject)
        {
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            foreach (GameObject o in gameObject.Tree().ToList()) Engine.scene.Remove(o);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Finds an active object of the scene by its name, or null.
        /// </summary>
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was == activeInHierarchy) return;
            // Activation enables the behaviours below; deactivation ends their coroutines.
            if (value) SendOnEnable();
            else
                foreach (MonoBehaviour m in Tree().SelectMany(o => o.components.OfType<MonoBehaviour>())) m.coroutines.Clear();
        }

        /// <summary>
        /// OnEnable for the enabled behaviours of the active objects from here down.
        /// </summary>
        internal void SendOnEnable()
        {
            foreach (GameObject o in Tree())
                foreach (Behaviour b in o.components.OfType<Behaviour>())
                    if (b.enabled && o.activeInHierarchy) b.Send("OnEnable");
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is Behaviour && activeInHierarchy) component.Send("OnEnable");
            return component;
        }

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, active = active };
            clone.transform.parent = parent;
            parent?.children.Add(clone.transform);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localAngle = transform.localAngle;
            foreach (Component component in components) clone.components.Add(component.CloneFor(clone));
            foreach (Transform child in transform.children) child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Calls the engine message of this name, private in the scripts, if the script has it.
        /// </summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour m)
            {
                m.coroutines = new List<IEnumerator>();
                m.started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool wasDisabled = !isEnabled;
                isEnabled = value;
                if (value && wasDisabled && gameObject.activeInHierarchy) Send("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<IEnumerator> coroutines = new List<IEnumerator>();
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield; Engine.Frame runs one step a frame after the
        /// Updates.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        internal void StepCoroutines(IEnumerator[] routines)
        {
            foreach (IEnumerator routine in routines)
                if (coroutines.Contains(routine) && !routine.MoveNext()) coroutines.Remove(routine);
        }
    }

    /// <summary>
    /// A 2D trigger: a circle of this radius around the object's world position.
    /// </summary>
    public class Collider2D : Component
    {
        public float radius;
    }

    /// <summary>
    /// Position and turn about z, relative to the parent, so that children turn and move with it.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal float localAngle;

        float angle => parent == null ? localAngle : parent.angle + localAngle;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.angle);
            set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.angle);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, (angle % 360 + 360) % 360);
            set => localAngle = value.z - (parent == null ? 0 : parent.angle);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Keeps the world position and turn. A parent below this transform would make a cycle and is
        /// refused.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            for (Transform t = newParent; t != null; t = t.parent)
                if (t == this) return;
            Vector3 worldPosition = position;
            float worldAngle = angle;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            eulerAngles = new Vector3(0, 0, worldAngle);
        }

        public void Rotate(Vector3 eulers) => localAngle += eulers.z;

        /// <summary>
        /// Moves in the object's own space, as the engine does by default.
        /// </summary>
        public void Translate(Vector3 translation) => position = position + Turn(translation, angle);

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double radians = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
