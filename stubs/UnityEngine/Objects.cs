// Stand-in for the Unity engine: the scene's objects and components, as far as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        // Copies the object with its components; a copy's reference to the original or to one of its components points at its own.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy here always starts active, even from an inactive original, whereas Unity
            // gives the clone the original's active state; so Awake on each copied script runs at
            // once below.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (var component in original.components)
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var clone in copy.components)
                for (var type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(clone) == original) field.SetValue(clone, copy);
                        else if (field.GetValue(clone) is Component own && own.gameObject == original)
                            field.SetValue(clone, copy.components[original.components.IndexOf(own)]);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var behaviour in copy.components.OfType<MonoBehaviour>()) behaviour.Wake();
            return copy;
        }

        public static void Destroy(GameObject obj) => obj.destroyed = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool destroyed;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public void SetActive(bool value)
        {
            // Only Awake is called here, once per behaviour on its first activation; Unity's
            // SetActive also calls OnEnable and OnDisable, which this stub does not call.
            activeSelf = value;
            foreach (var behaviour in components.OfType<MonoBehaviour>()) behaviour.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Wake();
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var receivers = components.OfType<MonoBehaviour>().Where(b => b.GetType().GetMethod(methodName, MonoBehaviour.Messages) != null).ToList();
            foreach (var receiver in receivers) receiver.Call(methodName, value);
            if (receivers.Count == 0 && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(methodName, value, options);

        // No object here has a parent, so the message goes to this object alone.
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(methodName, value, options);

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal const BindingFlags Messages = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public void StartCoroutine(IEnumerator routine) => Engine.Schedule(this, routine);

        internal void Wake()
        {
            if (gameObject.activeSelf && Engine.awoken.Add(this)) Call("Awake");
        }

        // Calls a message method by name, the value converted to its parameter's type.
        internal object Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, Messages);
            var arguments = method?.GetParameters() is [var parameter] ? new[] { Convert.ChangeType(value, parameter.ParameterType) } : null;
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new();
        public float speed = 1;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        public void Stop() => speed = 0;

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.bools = new(bools);
            return copy;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// A disabled camera counts here, whereas Unity's Camera.main takes the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 pixel)
        {
            var height = MathF.Tan(fieldOfView * MathF.PI / 360);
            var width = height * Screen.width / Screen.height;
            var view = new Vector3((2 * pixel.x / Screen.width - 1) * width, (2 * pixel.y / Screen.height - 1) * height, 1);
            return new Ray(transform.position, transform.rotation * view);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) => new(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }
}
