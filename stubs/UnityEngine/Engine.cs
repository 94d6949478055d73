// A plain stand-in for the Unity engine, not the engine: the host's side, which runs frames,
// delivers triggers and invokes, and takes the user's input. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invoked
        {
            public MonoBehaviour Target;
            public string Method;
            public float Due;
            public float Rate;
        }

        internal static List<Component> Components = new List<Component>();
        internal static List<GameObject> Destroyed = new List<GameObject>();
        internal static List<Invoked> Invokes = new List<Invoked>();
        static HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();
        static int Frames;

        // Where PlayerPrefs are kept.
        public static string PrefsPath = "playerprefs.txt";
        public static bool QuitAsked;

        public static void Clear()
        {
            Components.Clear();
            Destroyed.Clear();
            Invokes.Clear();
            Touching.Clear();
            Frames = 0;
            Time.time = 0;
            Input.mousePosition = new Vector3(0, 0, 0);
            Input.Held = Input.Down = QuitAsked = false;
        }

        public static void Press(float X, float Y)
        {
            Move(X, Y);
            Input.Held = Input.Down = true;
        }

        public static void Move(float X, float Y)
        {
            Input.mousePosition = new Vector3(X, Y, 0);
        }

        public static void Release()
        {
            Input.Held = false;
        }

        static IEnumerable<T> Running<T>() where T : Behaviour
        {
            return Components.OfType<T>().ToList().Where(Part => Part.enabled && Part.gameObject.activeInHierarchy && !Part.gameObject.Destroyed);
        }

        public static void Frame()
        {
            // New scripts all wake before any starts. The engine promises no order between scripts,
            // and this one takes the last made first.
            List<MonoBehaviour> Starting = Running<MonoBehaviour>().Where(Script => !Script.Started).Reverse().ToList();
            // Awake waits here for the script to be enabled; Unity calls it on an active object
            // even when the script is disabled.
            foreach (MonoBehaviour Script in Starting)
            {
                Script.Call("Awake");
            }
            foreach (MonoBehaviour Script in Starting)
            {
                Script.Started = true;
                Script.Call("Start");
            }
            // FixedUpdate runs exactly once a frame here; Unity runs it zero or more times a frame
            // to keep a fixed step.
            foreach (MonoBehaviour Script in Running<MonoBehaviour>().Where(Script => Script.Started))
            {
                Script.Call("FixedUpdate");
            }
            Triggers();
            foreach (MonoBehaviour Script in Running<MonoBehaviour>().Where(Script => Script.Started))
            {
                Script.Call("Update");
            }
            foreach (Invoked Call in Invokes.ToList())
            {
                // A small margin keeps float sums of 0.02 s frames on time.
                if (Invokes.Contains(Call) && Call.Due <= Time.time + 0.001f)
                {
                    if (Call.Rate > 0)
                    {
                        Call.Due += Call.Rate;
                    }
                    else
                    {
                        Invokes.Remove(Call);
                    }
                    Call.Target.Call(Call.Method);
                }
            }
            if (Destroyed.Count > 0)
            {
                foreach (GameObject Object in Destroyed)
                {
                    Object.transform.parent?.Children.Remove(Object.transform);
                }
                Components.RemoveAll(Part => Part.gameObject.Destroyed);
                Invokes.RemoveAll(Call => Call.Target.gameObject.Destroyed);
                Destroyed.Clear();
            }
            Input.Down = false;
            Frames++;
            Time.time = Frames * Time.deltaTime;
        }

        // OnTriggerEnter on both sides once an overlap starts, where either side has a Rigidbody.
        static void Triggers()
        {
            List<Collider> Colliders = Running<Collider>().ToList();
            var Now = new HashSet<(Collider, Collider)>();
            var Entered = new List<(Collider, Collider)>();
            for (int i = 0; i < Colliders.Count; i++)
            {
                for (int j = i + 1; j < Colliders.Count; j++)
                {
                    (Collider, Collider) Pair = (Colliders[i], Colliders[j]);
                    // No collider must be a trigger here; Unity sends OnTriggerEnter only when one
                    // of the pair is marked as a trigger.
                    if ((Colliders[i].HasBody() || Colliders[j].HasBody()) && Colliders[i].Overlaps(Colliders[j]))
                    {
                        Now.Add(Pair);
                        if (!Touching.Contains(Pair))
                        {
                            Entered.Add(Pair);
                        }
                    }
                }
            }
            Touching = Now;
            foreach ((Collider A, Collider B) in Entered)
            {
                foreach (MonoBehaviour Script in A.gameObject.Components.OfType<MonoBehaviour>().ToList())
                {
                    Script.Call("OnTriggerEnter", B);
                }
                foreach (MonoBehaviour Script in B.gameObject.Components.OfType<MonoBehaviour>().ToList())
                {
                    Script.Call("OnTriggerEnter", A);
                }
            }
        }
    }
}
