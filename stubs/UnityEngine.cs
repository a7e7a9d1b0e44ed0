// A plain stand-in for the engine, which is the host and is not rebuilt: only the members that the
// scripts in src/, the tests and the example call, each doing just what its callers need.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A destroyed GameObject leaves its scene.
        public static void Destroy(Object obj)
        {
            // The object leaves the scene at once here, while Unity destroys it after the current
            // frame. A component passed in is not removed, unlike in Unity, since only a
            // GameObject is taken out of the list.
            SceneManager.objects.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform = new Transform();

        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            SceneManager.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // The stand-in has no hierarchy, so this is the object's own component.
        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>();
        }

        public static GameObject Find(string name)
        {
            return SceneManager.objects.Find(obj => obj.name == name);
        }

        // Calls the named method, private or not, on each component, with the value if it takes one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform
    {
        const float Rad = MathF.PI / 180f;

        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        /// <summary>
        /// Kept exactly as set or summed, so values can be negative or over 360. Unity reads them
        /// back within 0 to 360.
        /// </summary>
        public Vector3 eulerAngles;

        // The stand-in has no hierarchy, so this is the local scale.
        public Vector3 lossyScale
        {
            get { return localScale; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { eulerAngles = value.eulerAngles; }
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / Rad, MathF.Atan2(d.x, d.z) / Rad, 0f);
        }

        // Rotates about z, then x, then y, as the engine does.
        public Vector3 TransformDirection(Vector3 v)
        {
            float z = eulerAngles.z * Rad, x = eulerAngles.x * Rad, y = eulerAngles.y * Rad;
            v = new Vector3(v.x * MathF.Cos(z) - v.y * MathF.Sin(z), v.x * MathF.Sin(z) + v.y * MathF.Cos(z), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(x) - v.z * MathF.Sin(x), v.y * MathF.Sin(x) + v.z * MathF.Cos(x));
            return new Vector3(v.x * MathF.Cos(y) + v.z * MathF.Sin(y), v.y, v.z * MathF.Cos(y) - v.x * MathF.Sin(y));
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + TransformDirection(new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z));
        }

        // Moves in the object's own space.
        public void Translate(Vector3 translation)
        {
            position = position + TransformDirection(translation);
        }

        /// <summary>
        /// The angles are added here. Unity composes the turn in the object's own space, which
        /// agrees only in simple cases such as a turn about y on an object with no other rotation.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            eulerAngles = eulerAngles + eulers;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 zero = new Vector3(0f, 0f, 0f);
        public static Vector3 up = new Vector3(0f, 1f, 0f);
        public static Vector3 forward = new Vector3(0f, 0f, 1f);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    // Keeps the Euler angles that it was given.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal Vector3 Min
        {
            get { return transform.position + center - size * 0.5f; }
        }

        internal Vector3 Max
        {
            get { return transform.position + center + size * 0.5f; }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
    }

    public static class Physics
    {
        public static bool queriesHitTriggers;

        // The boxes here do not turn, so the orientation is left unused.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default)
        {
            Vector3 min = center - halfExtents, max = center + halfExtents;
            return Boxes().Where(box => min.x < box.Max.x && box.Min.x < max.x && min.y < box.Max.y && box.Min.y < max.y && min.z < box.Max.z && box.Min.z < max.z).ToArray<Collider>();
        }

        // The nearest box, on a layer in the mask, that the ray enters from outside within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Boxes().Where(box => (layerMask & (1 << box.gameObject.layer)) != 0))
            {
                float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
                float[] lo = { box.Min.x, box.Min.y, box.Min.z }, hi = { box.Max.x, box.Max.y, box.Max.z };
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    enter = MathF.Max(enter, MathF.Min(t1, t2));
                    exit = MathF.Min(exit, MathF.Max(t1, t2));
                }
                if (enter >= 0f && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        private static IEnumerable<BoxCollider> Boxes()
        {
            return SceneManager.objects.Select(obj => obj.GetComponent<BoxCollider>()).Where(box => box != null);
        }
    }

    public enum KeyCode
    {
        A,
        D,
        S,
        W,
        Escape
    }

    // Read from the state that the host sets for each frame.
    public static class Input
    {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseButtonsDown.Contains(button);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string streamingAssetsPath = "StreamingAssets";
    }

    public static class Resources
    {
        // Null, as for a path outside a Resources folder.
        public static Object Load(string path)
        {
            return null;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public struct Color32
    {
        public byte a;

        // Only the alpha is read.
        public Color32(byte r, byte g, byte b, byte a)
        {
            this.a = a;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color32 color;

        public Transform rectTransform
        {
            get { return transform; }
        }
    }
}

namespace UnityEngine.Video
{
    // Stands in for a device: it keeps the state of a clip and shows no picture.
    public class VideoPlayer : Component
    {
        public bool playOnAwake;
        public bool isPlaying;
        public bool isPaused;

        private string clipUrl;

        // Setting a url while playOnAwake is on plays it at once.
        public string url
        {
            get { return clipUrl; }
            set
            {
                clipUrl = value;
                if (playOnAwake)
                {
                    Play();
                }
            }
        }

        public bool isPrepared
        {
            get { return isPlaying || isPaused; }
        }

        public void Play()
        {
            if (clipUrl != null)
            {
                isPlaying = true;
                isPaused = false;
            }
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                isPaused = true;
            }
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
        }
    }

    public class VideoClip : Object
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.objects.ToArray();
        }
    }

    public static class SceneManager
    {
        internal static List<GameObject> objects = new List<GameObject>();

        private static int active;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        /// <summary>
        /// The old objects go at once and none come from a scene file, so the caller must build the
        /// new scene itself. Unity loads the scene's own content and finishes the load only in the
        /// next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            objects.Clear();
            active = sceneBuildIndex;
        }
    }
}
