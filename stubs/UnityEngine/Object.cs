// Stand-in for the Unity engine: objects, components and behaviours, written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only public fields are copied here, and the children keep their own rotation, unlike
        /// Unity, which also copies [SerializeField] private fields and turns the children with the
        /// root.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clones = new Dictionary<object, object>();
            GameObject clone = original.Clone(clones);
            // Public fields are copied, pointed at the clones where they point inside the cloned hierarchy.
            foreach (Component component in clones.Keys.OfType<Component>())
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(component);
                    field.SetValue(clones[component], value != null && clones.TryGetValue(value, out object inside) ? inside : value);
                }
            foreach (Transform moved in clones.Values.OfType<Transform>())
                moved.position += position - original.transform.position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        /// <summary>
        /// Only a GameObject can be destroyed in this stub, and no OnDestroy is sent, unlike Unity,
        /// which also destroys components.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Host.Later(t, 1, () => ((GameObject)obj).Unlive());
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> Components = new List<Component>();
        internal bool Live = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Objects.Add(this);
        }

        public Transform transform { get; }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            return own != null ? own : transform.Children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Awake is not sent here, unlike Unity, which calls it as the component is added.
        /// </summary>
        Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Host.Objects.FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Objects.Where(o => o.tag == tag).ToArray();
        }

        internal GameObject Clone(Dictionary<object, object> clones)
        {
            var clone = new GameObject(name) { tag = tag };
            clones[this] = clone;
            foreach (Component component in Components)
                clones[component] = component is Transform ? clone.transform : clone.AddComponent(component.GetType());
            foreach (Transform child in transform.Children)
                child.gameObject.Clone(clones).transform.parent = clone.transform;
            return clone;
        }

        internal void Unlive()
        {
            Live = false;
            Host.Objects.Remove(this);
            foreach (Transform child in transform.Children)
                child.gameObject.Unlive();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        public void Invoke(string methodName, float time)
        {
            Host.Later(time, 0, () =>
            {
                if (gameObject.Live)
                    Host.Send(this, methodName);
            });
        }
    }
}
