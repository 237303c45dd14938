// Stand-in for the game engine (UnityEngine): objects, components and the parts the scripts call.
// Plain stand-ins: there is no physics world, renderer or sound here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Destroys a GameObject and its children at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        /// <summary>
        /// The components of type T on active objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Active<T>();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool IsUnder(GameObject ancestor)
        {
            return this == ancestor || (transform.parent != null && transform.parent.gameObject.IsUnder(ancestor));
        }

        /// <summary>
        /// Activating calls OnEnable on this object's behaviours; deactivating stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (value)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Call(behaviour, "OnEnable");
                }
            }
            else
            {
                Engine.Forget();
            }
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Adds a component; a behaviour gets Awake, and OnEnable when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Call(behaviour, "Awake");
                if (activeInHierarchy)
                {
                    Engine.Call(behaviour, "OnEnable");
                }
            }
            return component;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        /// <summary>
        /// Calls the method on every behaviour of an active object; the host delivers trigger
        /// messages this way.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        /// <summary>
        /// The first active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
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

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Runs the coroutine to its first yield now, and on from there in the frames that follow.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.Start(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Repeat(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Position and rotation relative to the parent; scale is not modelled.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Moves along this transform's own axes.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
    }

    public class Animator : Component
    {
        /// <summary>The last trigger set.</summary>
        public string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>The last clip played with PlayOneShot.</summary>
        public AudioClip lastOneShot { get; private set; }
        /// <summary>How many times Play started the clip from its beginning.</summary>
        public int plays { get; private set; }

        public void Play()
        {
            plays++;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
            isPlaying = true;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public struct RaycastHit
    {
        public float distance;
    }

    /// <summary>
    /// There is no physics world in this stand-in: nothing is ever hit.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
