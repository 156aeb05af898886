// Stand-in for the Unity engine (not the engine): the frame loop, levels, time, input and the
// application. Engine is the host's part: it registers level builders and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The builder of each level index, as the build settings list the scenes.
        /// </summary>
        public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
        public static bool QuitRequested { get; internal set; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static int frame;
        internal static int? pendingLevel;
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeAt;
        }

        /// <summary>
        /// Starts afresh at the given level: no objects, time 0, no input held.
        /// </summary>
        public static void Boot(int level)
        {
            QuitRequested = false;
            frame = 0;
            Input.Clear();
            Load(level);
        }

        static void Load(int level)
        {
            foreach (GameObject g in objects)
            {
                g.dead = true;
            }
            objects.Clear();
            destroyed.Clear();
            routines.Clear();
            pendingLevel = null;
            Application.loadedLevel = level;
            Levels[level]();
        }

        internal static List<GameObject> Live()
        {
            return objects.FindAll(g => g.activeInHierarchy);
        }

        /// <summary>
        /// One frame: Awake, Start, Update, coroutines, physics, then the destroyed objects go and a
        /// requested level is loaded.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>());
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update", null);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.wakeAt <= Time.time + 0.0001f && !r.owner.gameObject.dead)
                {
                    Step(r);
                }
            }
            Physics2D.Step();
            foreach (GameObject g in destroyed.ToArray())
            {
                Remove(g);
            }
            destroyed.Clear();
            routines.RemoveAll(r => r.owner.gameObject.dead);
            Input.pressed.Clear();
            frame++;
            if (pendingLevel.HasValue)
            {
                Load(pendingLevel.Value);
            }
        }

        static void Remove(GameObject g)
        {
            g.dead = true;
            objects.Remove(g);
            for (int i = 0; i < g.transform.childCount; i++)
            {
                Remove(g.transform.GetChild(i).gameObject);
            }
            g.transform.Attach(null);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine();
            r.owner = owner;
            r.body = body;
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wakeAt = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
        }

        /// <summary>
        /// Calls the script's own method of that name, private ones too, if it has one. An exception is
        /// printed and play goes on, as in the engine's console.
        /// </summary>
        static void Call(MonoBehaviour b, string message, object argument)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(b, argument == null ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Send(GameObject g, string message, object argument)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Call(b, message, argument);
                }
            }
        }
    }

    public static class Time
    {
        public const float deltaTime = 1 / 60f;
        public const float smoothDeltaTime = deltaTime;

        public static float time
        {
            get { return Engine.frame * deltaTime; }
        }
    }

    public enum KeyCode
    {
        Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
        Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5,
    }

    /// <summary>
    /// Sticks and buttons as the host sets them: an axis holds its value, a key press lasts one frame.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void Clear()
        {
            axes.Clear();
            pressed.Clear();
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// The level is loaded at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.pendingLevel = index;
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
