// A plain stand-in for the Unity engine, not Unity itself: only what the game's scripts call, and
// the frame loop (Engine) that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is removed here, and at once, so passing a component does nothing;
            // Unity's Object.Destroy also destroys components and delays destruction until the end
            // of the frame.
            Engine.objects.Remove(obj as GameObject);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject;
        public bool enabled = true;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(routine);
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

    public enum KeyCode
    {
        Alpha1 = '1',
        Alpha2,
        Alpha3
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.pressed == key;
        }
    }

    public static class Random
    {
        // Leaves out the upper bound, as Unity's int overload does.
        public static int Range(int min, int max)
        {
            return System.Random.Shared.Next(min, max);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    /// <summary>
    /// The engine's frame loop: the example and the tests load a scene, press keys and run frames.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects;
        public static bool quit;
        internal static KeyCode? pressed;
        private static double time;
        private static HashSet<MonoBehaviour> started;
        private static List<(IEnumerator routine, double at)> waiting;

        public static void LoadScene()
        {
            objects = new List<GameObject>();
            started = new HashSet<MonoBehaviour>();
            waiting = new List<(IEnumerator, double)>();
            time = 0;
            quit = false;
            pressed = null;
        }

        /// <summary>
        /// Input.GetKeyDown gives true for this key in the next frame only.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed = key;
        }

        /// <summary>
        /// Runs one frame that lasts the given seconds; after Application.Quit, none runs.
        /// </summary>
        public static void Frame(float seconds)
        {
            if (quit)
            {
                return;
            }
            time += seconds;
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (started.Add(script))
                {
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                // Update is called on every script of every object, enabled or not, whereas Unity
                // skips Update on disabled behaviours.
                Call(script, "Update");
            }
            foreach ((IEnumerator routine, double at) wait in waiting.ToList())
            {
                if (wait.at <= time)
                {
                    waiting.Remove(wait);
                    Run(wait.routine);
                }
            }
            pressed = null;
        }

        internal static void Run(IEnumerator routine)
        {
            // The routine runs at once up to its first yield and must yield a WaitForSeconds, or
            // the cast throws; Unity also accepts null and other yield instructions.
            if (routine.MoveNext())
            {
                waiting.Add((routine, time + ((WaitForSeconds)routine.Current).seconds));
            }
        }

        private static void Call(MonoBehaviour script, string method)
        {
            try
            {
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public int fontSize;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
    }
}
