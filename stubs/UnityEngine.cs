// Stand-in for the Unity engine: only the members that src/ calls, plus the host's side that
// example/ uses to build the scenes and step the frames. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

    public class SerializeField : Attribute { }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }

        public Vector3 normalized {
            get {
                float length = (float)Math.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? this * (1f / length) : new Vector3();
            }
        }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    }

    // Holds the Euler angles, in degrees.
    public struct Quaternion {
        public Vector3 eulerAngles;
    }

    public struct Color {
        readonly string name;
        Color(string name) { this.name = name; }
        public static Color green { get { return new Color("green"); } }
        public static Color red { get { return new Color("red"); } }
        public static Color yellow { get { return new Color("yellow"); } }
        public override string ToString() { return name; }
    }

    public class Object {
        public string name;

        // Host's side: the components of that type on the active objects, for the screen.
        public static T[] FindObjectsOfType<T>() {
            return SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public override string ToString() { return name; }
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class GUIStyle { }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        internal bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { name = name, gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public static GameObject Find(string name) {
            // A name containing slashes is matched whole in this stub, whereas Unity's
            // GameObject.Find reads it as a path through the hierarchy.
            return SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation;
        internal Transform parent;
        readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Angles are summed here and never wrapped, so a tilt can read below zero; Unity composes
        /// the rotation and reports eulerAngles between 0 and 360.
        /// </summary>
        public void Rotate(Vector3 eulers) { rotation.eulerAngles = rotation.eulerAngles + eulers; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public Transform GetChild(int index) { return children[index]; }

        // Host's side.
        public void SetParent(Transform parent) {
            this.parent = parent;
            parent.children.Add(this);
        }
    }

    public class Renderer : Component {
        public Material material;
    }

    public class AudioSource : Component {
        public float volume;
    }

    public class BoxCollider : Component {
        public Vector3 size;
    }

    public class Rigidbody : Component {
        public bool useGravity;
        public Vector3 velocity;
        public bool freezeRotation;

        // Moves by the velocity; on a box's top it rests and slides down the box's z tilt.
        internal void Move(float dt) {
            // In this stub bodies only fall and rest on box tops, moved once per stepped frame,
            // instead of Unity's physics engine with its fixed timestep and full collisions.
            if (useGravity) {
                velocity.y -= 9.81f * dt;
            }
            transform.position = transform.position + velocity * dt;
            foreach (BoxCollider box in FindObjectsOfType<BoxCollider>()) {
                double angle = box.transform.rotation.eulerAngles.z * Math.PI / 180;
                float dx = transform.position.x - box.transform.position.x;
                float top = box.transform.position.y + box.size.y / 2 + dx * (float)Math.Tan(angle);
                if (Math.Abs(dx) <= box.size.x / 2 * Math.Cos(angle) && transform.position.y <= top && transform.position.y > top - box.size.y) {
                    transform.position.y = top;
                    velocity.y = 0f;
                    velocity.x -= 9.81f * (float)Math.Sin(angle) * dt;
                }
            }
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;
        internal static readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

        // The scripts' Awake, Start and Update are private, so they are found by reflection.
        internal void Call(string method) {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        public void StartCoroutine(IEnumerator routine) { Resume(routine); }

        internal static void Resume(IEnumerator routine) {
            if (routine.MoveNext()) {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0f : wait.seconds)));
            }
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float time;
    }

    public static class Input {
        public static Vector3 acceleration;
        internal static bool tapped;

        /// <summary>
        /// True for the whole frame after Tap and only for button 0; in Unity it reflects real
        /// mouse or touch input.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }

        // Host's side: a touch, seen in the next frame.
        public static void Tap() { tapped = true; }
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug {
        /// <summary>
        /// Writes to the console here, where tests read it; Unity's Debug.Log goes to the editor or
        /// player log.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

        /// <summary>
        /// Unity's persistentDataPath has no setter; here tests set it, and the getter creates the
        /// folder first.
        /// </summary>
        public static string persistentDataPath {
            get { Directory.CreateDirectory(path); return path; }
            set { path = value; }
        }
    }

    public static class Social {
        public static ISocialPlatform Active;
        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms {

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        public string text;
        public Color color;
    }

    public class Image : MonoBehaviour {
        public Sprite sprite;
        public float alpha = 1f;
        float target = 1f, speed;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
            target = alpha;
            speed = Math.Abs(alpha - this.alpha) / duration;
        }

        void Update() {
            float step = speed * Time.deltaTime;
            alpha = alpha < target ? Math.Min(target, alpha + step) : Math.Max(target, alpha - step);
        }
    }
}

namespace UnityEngine.EventSystems {

    public class EventSystem {
        public static readonly EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static int next = -1;

        // Host's side: the build's scenes in order, each with the code that builds it.
        public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        public static string activeScene { get; private set; }

        public static void LoadScene(int index) { next = index; }
        public static void LoadScene(string name) { next = scenes.FindIndex(s => s.Key == name); }

        // Destroys every object and coroutine of the old scene and builds the new one.
        public static void Load(int index) {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started)) {
                behaviour.Call("OnDestroy");
            }
            objects.Clear();
            MonoBehaviour.routines.Clear();
            next = -1;
            activeScene = scenes[index].Key;
            scenes[index].Value();
        }

        // One frame: Start and Update, the coroutines that are due, the bodies, then a scene load.
        public static void Step(float deltaTime) {
            Time.deltaTime = deltaTime;
            // Unscaled time always equals scaled time here, as this stub has no time scale.
            Time.unscaledDeltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy)) {
                behaviour.Call("Update");
            }
            foreach (KeyValuePair<IEnumerator, float> routine in MonoBehaviour.routines.ToList()) {
                if (routine.Value < Time.time && MonoBehaviour.routines.Remove(routine)) {
                    MonoBehaviour.Resume(routine.Key);
                }
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
                body.Move(deltaTime);
            }
            Input.tapped = false;
            if (next >= 0) {
                Load(next);
            }
        }
    }
}
