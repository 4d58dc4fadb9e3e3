// A plain stand-in for Unity's engine, written for the scripts in src/: objects, components and
// the transform, with only the members that the scripts and the host call. No rendering, no
// physics simulation, no sound device.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj, float seconds = 0)
        {
            obj.leaveAt = System.Math.Min(obj.leaveAt, Engine.time + seconds);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = original.Copy(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal double leaveAt = double.MaxValue;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(string copyName)
        {
            var copy = new GameObject(copyName) { tag = tag };
            copy.transform.offset = transform.offset;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip(1))
            {
                copy.Add(component.Clone());
            }
            foreach (var child in transform.children)
            {
                var childCopy = child.gameObject.Copy(child.gameObject.name);
                childCopy.transform.parent = copy.transform;
            }
            return copy;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.scene.FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.tag == tag).ToArray();

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>
    /// Keeps a child's offset from its parent, so that moving the parent moves the child.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 offset;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? offset : parentTransform.position + offset;
            // Only the parent's position counts here, while Unity also applies the parent's
            // rotation and scale.
            set => offset = parentTransform == null ? value : value + parentTransform.position * -1;
        }

        /// <summary>
        /// Setting null throws here, because value.children is read, and a child is never removed
        /// from its former parent's list; Unity accepts null to detach a transform.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform = value;
                value.children.Add(this);
            }
        }
    }
}
