// Stand-in for the Unity engine, its UI and networking: only what src/ and example/ call. One machine,
// nothing is drawn or sent, a sound is a console line, and the floor is the plane y = 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Engine {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();

        public static void NewScene () {
            objects.Clear();
            coroutines.Clear();
            Input.axes.Clear();
            Time.time = 0f;
        }

        public static void Frame (float seconds) {
            Time.deltaTime = seconds;
            Time.time += seconds;
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject o in objects) {
                foreach (Component component in o.components) {
                    if (o.activeSelf && component is MonoBehaviour behaviour && behaviour.enabled) {
                        running.Add(behaviour);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in running) {
                if (!behaviour.started) {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in running) {
                if (behaviour.enabled && behaviour.gameObject.activeSelf) {
                    Call(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray()) {
                // Unity stops an object's coroutines when the object is deactivated; here a
                // coroutine waits while its object is inactive and resumes once the object is
                // active again.
                if (coroutine.until <= Time.time && coroutine.owner.gameObject.activeSelf) {
                    coroutines.Remove(coroutine);
                    coroutine.owner.StartCoroutine(coroutine.routine);
                }
            }
        }

        // The scripts' Awake, Start, Update, OnDisable and OnTriggerEnter are private.
        public static void Call (object target, string method, params object[] args) {
            MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null) {
                found.Invoke(target, args);
            }
        }
    }

    public class Object {
        public string name;
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T> () {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public void StartCoroutine (IEnumerator routine) {
            if (routine.MoveNext()) {
                // Only WaitForSeconds yields work here: a null yield, which Unity treats as
                // waiting one frame, throws NullReferenceException.
                Engine.coroutines.Add(new Coroutine { owner = this, routine = routine, until = Time.time + ((WaitForSeconds)routine.Current).seconds });
            }
        }
    }

    public class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float until;
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds (float seconds) {
            this.seconds = seconds;
        }
    }

    public class GameObject : Object {
        public Transform transform = new Transform();
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject (string name) {
            this.name = name;
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public T AddComponent<T> () where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Unity also calls OnEnable at this point and again on SetActive(true); this stub
            // never calls OnEnable.
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T> () {
            foreach (Component component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return default(T);
        }

        public void SetActive (bool value) {
            foreach (Component component in components) {
                if (activeSelf && !value && component is Behaviour behaviour && behaviour.enabled) {
                    Engine.Call(behaviour, "OnDisable");
                }
            }
            activeSelf = value;
        }

        public static GameObject Find (string name) {
            return Engine.objects.Find(o => o.activeSelf && o.name == name);
        }

        public void SendMessage (string methodName, object value) {
            foreach (Component component in components) {
                Engine.Call(component, methodName, value);
            }
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localEulerAngles;

        public void Rotate (float xAngle, float yAngle, float zAngle) {
            // Angles are summed without wrapping, so a yaw of 410 stays 410. Unity rotates through
            // a quaternion and reports localEulerAngles between 0 and 360.
            localEulerAngles = localEulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }

        // Players turn only about y.
        public Vector3 TransformDirection (Vector3 direction) {
            float yaw = localEulerAngles.y * MathF.PI / 180f;
            return new Vector3(direction.x * MathF.Cos(yaw) + direction.z * MathF.Sin(yaw), direction.y, direction.z * MathF.Cos(yaw) - direction.x * MathF.Sin(yaw));
        }
    }

    public struct Vector3 {
        public static readonly Vector3 zero;
        public float x;
        public float y;
        public float z;

        public Vector3 (float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator + (Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator * (Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString () {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public class Input {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis (string axisName) {
            // An axis that was never set reads 0 here, whereas Unity throws for an axis that is
            // not defined in its input settings.
            return axes.GetValueOrDefault(axisName);
        }

        public static bool GetButton (string buttonName) {
            return GetAxis(buttonName) != 0f;
        }
    }

    public class Time {
        public static float deltaTime;
        public static float time;
    }

    public class Random {
        static System.Random source = new System.Random();

        public static int Range (int min, int max) {
            return source.Next(min, max);
        }
    }

    public class Mathf {
        public static float Clamp (float value, float min, float max) {
            return Math.Clamp(value, min, max);
        }
    }

    public class Camera : Behaviour {
        public static Camera main {
            get {
                GameObject found = Engine.objects.Find(o => o.activeSelf && o.tag == "MainCamera");
                return found == null ? null : found.GetComponent<Camera>();
            }
        }
    }

    public class Renderer : Component {
        public Material material;
    }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public void PlayOneShot (AudioClip clip, float volumeScale) {
            Console.WriteLine("sound: " + clip.name + ", volume " + volumeScale);
        }
    }

    public class Collider : Component { }

    public class CharacterController : Collider {
        public bool isGrounded;

        // A move that reaches the floor from above stops on it.
        public void Move (Vector3 motion) {
            Vector3 next = transform.position + motion;
            isGrounded = transform.position.y >= 0f && next.y <= 0f;
            if (isGrounded) {
                next.y = 0f;
            }
            transform.position = next;
        }
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }
}

namespace UnityEngine.Networking {
    public class SyncVarAttribute : Attribute { }

    public class NetworkServer {
        public static bool active;
    }

    public class NetworkBehaviour : MonoBehaviour {
        public bool isServer { get { return NetworkServer.active; } }
        /// <summary>
        /// This is a plain settable field, whereas Unity's isLocalPlayer is read-only and set by
        /// the networking layer.
        /// </summary>
        public bool isLocalPlayer;
    }

    public class NetworkManager : MonoBehaviour {
        public static NetworkManager singleton;
        List<Transform> startPositions = new List<Transform>();

        void Awake () {
            singleton = this;
        }

        public static void RegisterStartPosition (Transform start) {
            singleton.startPositions.Add(start);
        }

        public Transform GetStartPosition () {
            return startPositions[Random.Range(0, startPositions.Count)];
        }
    }
}
