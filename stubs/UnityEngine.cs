// Stand-in for the Unity engine: only the members that src/ calls, no rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine keeps; a destroyed object equals null
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies the hierarchy with its components, their public fields, lists and arrays into new ones
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Copy(original);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component added = copy.Add((Component)Activator.CreateInstance(component.GetType()));
                // Only public fields are copied, and any reference keeps pointing at the
                // original's objects. Unity also copies private serialized fields, and it points
                // references inside the copied hierarchy at the copy's own objects.
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(component);
                    if (value is Array array)
                    {
                        value = array.Clone();
                    }
                    else if (value is IList)
                    {
                        value = Activator.CreateInstance(field.FieldType, value);
                    }
                    field.SetValue(added, value);
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject).transform.parent = copy.transform;
            }
            return copy;
        }

        /// <summary>
        /// Destroys the object at once; a GameObject leaves its parent with its components
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            // Only this object and its own components are marked destroyed, and child GameObjects
            // stay untouched. Unity destroys the whole hierarchy below a destroyed GameObject.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                gameObject.components.ForEach(component => component.destroyed = true);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(new Transform());
        }

        public Transform transform { get; }

        public T GetComponent<T>() where T : class
        {
            return components.Find(component => component is T) as T;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Quaternion rotation = Quaternion.EulerAngles(0, 0, 0);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            this.parent = parent;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class WheelCollider : Component
    {
        public float mass;
        public float suspensionDistance;
    }

    public class MeshCollider : Component
    {
        public bool convex;
    }

    public class MeshFilter : Component
    {
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        /// <summary>
        /// Rotation from Euler angles in radians, applied about z, then x, then y
        /// </summary>
        public static Quaternion EulerAngles(float x, float y, float z)
        {
            double cx = Math.Cos(x / 2), sx = Math.Sin(x / 2);
            double cy = Math.Cos(y / 2), sy = Math.Sin(y / 2);
            double cz = Math.Cos(z / 2), sz = Math.Sin(z / 2);
            return new Quaternion
            {
                x = (float)(cx * sy * sz + sx * cy * cz),
                y = (float)(cx * sy * cz - sx * cy * sz),
                z = (float)(cx * cy * sz - sx * sy * cz),
                w = (float)(cx * cy * cz + sx * sy * sz)
            };
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            // Errors are written to the console like plain messages in this stub. Unity logs them
            // with an error type.
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static float LerpUnclamped(float a, float b, float t)
        {
            return a + (b - a) * t;
        }
    }

    /// <summary>
    /// Loads Resources/name.json beside the program once, as the asset of that name
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                // The asset is read as JSON from a Resources folder beside the program. Unity
                // instead loads serialized assets built into the player. A missing file gives null
                // and is not cached, so a later call looks for the file again.
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file))
                {
                    return null;
                }
                asset = JsonSerializer.Deserialize<T>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
                loaded[path] = asset;
            }
            return asset as T;
        }
    }
}
