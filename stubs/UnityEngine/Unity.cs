// Stand-in for the Unity engine: the few members of UnityEngine that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        public Transform transform;
        private List<Component> m_Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
        }

        /// <summary>Adds the component and runs its Awake at once, as the engine does.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            m_Components.Add(component);
            Invoke(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Calls the named method, private or not, on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Unlike Unity, whose SendMessage by default logs an error when no component has the
            // method, this version skips silently.
            foreach (Component component in m_Components.ToList())
            {
                Invoke(component, methodName, value);
            }
        }

        private static void Invoke(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Transform : Component
    {
        private List<Transform> m_Children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            // Unlike Unity, the child is not removed from an earlier parent's children, so
            // reparenting leaves it under both.
            parent.m_Children.Add(this);
        }

        public Transform FindChild(string childName)
        {
            // Only a direct child whose name matches exactly is found; Unity also accepts a
            // slash-separated path.
            return m_Children.FirstOrDefault(child => child.name == childName);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public static List<BoxCollider> All = new List<BoxCollider>();
        public Vector3 center;
        public Vector3 size;

        void Awake()
        {
            All.Add(this);
        }
    }

    /// <summary>An orthographic camera looking down z: a screen point is the ray's origin.</summary>
    public class Camera : Component
    {
        public static Camera main;

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = position };
        }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest box whose x/y extent holds the ray's origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            Vector3 p = ray.origin;
            BoxCollider box = BoxCollider.All
                .Where(b => Math.Abs(p.x - b.center.x) <= b.size.x / 2 && Math.Abs(p.y - b.center.y) <= b.size.y / 2)
                .OrderBy(b => b.center.z - b.size.z / 2)
                .FirstOrDefault();
            hit = new RaycastHit { collider = box };
            return box != null;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Texture2D : Object
    {
    }

    public static class Application
    {
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    /// <summary>A bundle here is a text file naming one asset a line.</summary>
    public class AssetBundle
    {
        private string[] m_Names;

        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle { m_Names = File.ReadAllLines(path) };
        }

        public T LoadAsset<T>(string assetName) where T : Object, new()
        {
            return m_Names.Contains(assetName) ? new T { name = assetName } : null;
        }
    }
}
