// A plain stand-in for the Unity engine, not the engine: its objects, components and transforms,
// with only the members that src/ and player/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Marks the object and its children; they leave the scene at the end of the frame.
        public static void Destroy(Object Target)
        {
            // Only a GameObject is handled; given a component this does nothing, where Unity
            // removes that component.
            if (Target is GameObject Object && !Object.Destroyed)
            {
                Object.Destroyed = true;
                Engine.Destroyed.Add(Object);
                foreach (Transform Child in Object.transform.Children)
                {
                    Destroy(Child.gameObject);
                }
            }
        }

        // Copies the whole hierarchy; fields pointing inside the original point at the copy's counterpart.
        public static GameObject Instantiate(GameObject Original, Vector3 Position, Quaternion Rotation)
        {
            var Copies = new Dictionary<object, object>();
            GameObject Copy = Clone(Original, null, Copies);
            foreach (Component Part in Copies.Values.OfType<Component>())
            {
                for (Type Kind = Part.GetType(); Kind != typeof(Component); Kind = Kind.BaseType)
                {
                    foreach (FieldInfo Field in Kind.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object Value = Field.GetValue(Part);
                        if (Value != null && Copies.TryGetValue(Value, out object Counterpart))
                        {
                            Field.SetValue(Part, Counterpart);
                        }
                    }
                }
            }
            // The copy is always made active; Unity keeps the original's active state, so an
            // inactive template gives an inactive copy there.
            Copy.SetActive(true);
            Copy.transform.position = Position;
            Copy.transform.rotation = Rotation;
            return Copy;
        }

        static GameObject Clone(GameObject Original, Transform Parent, Dictionary<object, object> Copies)
        {
            var Copy = new GameObject(Original.name);
            Copy.activeSelf = Original.activeSelf;
            Copy.transform.parent = Parent;
            Copy.transform.LocalPosition = Original.transform.LocalPosition;
            Copy.transform.localScale = Original.transform.localScale;
            Copy.transform.rotation = Original.transform.rotation;
            Copies[Original] = Copy;
            Copies[Original.transform] = Copy.transform;
            foreach (Component Part in Original.Components.Skip(1))
            {
                var PartCopy = (Component)Part.MemberwiseClone();
                PartCopy.gameObject = Copy;
                PartCopy.Started = false;
                Copy.Join(PartCopy);
                Copies[Part] = PartCopy;
            }
            foreach (Transform Child in Original.transform.Children.ToList())
            {
                Clone(Child.gameObject, Copy.transform, Copies);
            }
            return Copy;
        }

        // Components of objects active in the hierarchy, as of the call.
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.Components.Where(Part => Part.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> Components = new List<Component>();
        internal bool Destroyed;
        public Transform transform;
        public bool activeSelf = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string Name)
        {
            name = Name;
            transform = new Transform { gameObject = this };
            Join(transform);
        }

        internal void Join(Component Part)
        {
            Components.Add(Part);
            Engine.Components.Add(Part);
        }

        public void SetActive(bool Value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            activeSelf = Value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Engine.Frame; Unity calls it during AddComponent when the
            // object is active.
            var Part = new T { gameObject = this };
            Join(Part);
            return Part;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool Started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        // Calls a script's message, private or not, when it has one.
        internal void Call(string Method, params object[] Arguments)
        {
            if (!Methods.TryGetValue((GetType(), Method), out MethodInfo Found))
            {
                Found = GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                Methods[(GetType(), Method)] = Found;
            }
            Found?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, Arguments, null);
        }

        public void Invoke(string Method, float Delay)
        {
            InvokeRepeating(Method, Delay, 0);
        }

        public void InvokeRepeating(string Method, float Delay, float Rate)
        {
            Engine.Invokes.Add(new Engine.Invoked { Target = this, Method = Method, Due = Time.time + Delay, Rate = Rate });
        }

        public void CancelInvoke(string Method)
        {
            Engine.Invokes.RemoveAll(Call => Call.Target == this && Call.Method == Method);
        }
    }

    // Translation follows the parent; scale and rotation are the object's own.
    public class Transform : Component
    {
        internal List<Transform> Children = new List<Transform>();
        internal Vector3 LocalPosition;
        Transform Parent;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Unity also rotates and scales the local offset by the parent; here it is only added.
            get => Parent == null ? LocalPosition : Parent.position + LocalPosition;
            set => LocalPosition = Parent == null ? value : value - Parent.position;
        }

        public Transform parent
        {
            get => Parent;
            set
            {
                Vector3 Position = position;
                Parent?.Children.Remove(this);
                Parent = value;
                Parent?.Children.Add(this);
                position = Position;
            }
        }

        public void Rotate(Vector3 Angles)
        {
            rotation.Euler += Angles;
        }
    }
}
