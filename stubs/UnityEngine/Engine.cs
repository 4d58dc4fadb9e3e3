// A plain stand-in for the Unity host's part, written for the scripts in src/: the scene, the
// frame loop, what physics would report, prefabs. No rendering, no physics simulation, no sound.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static double time;
        public static bool quit;

        /// <summary>
        /// One frame with these keys down: Start where due, then Update on each enabled script in
        /// scene and component order; then objects destroyed or due leave, and time advances.
        /// </summary>
        public static void Frame(params string[] keys)
        {
            Input.keys = keys;
            foreach (var script in StartScripts().Where(s => s.enabled))
            {
                Send(script, "Update");
            }
            foreach (var obj in scene.Where(o => o.leaveAt <= time).ToList())
            {
                Leave(obj);
            }
            time += Time.deltaTime;
        }

        public static void Touch(GameObject a, GameObject b) => Report(a, b, "OnCollisionEnter2D");

        public static void Part(GameObject a, GameObject b) => Report(a, b, "OnCollisionExit2D");

        /// <summary>
        /// Takes an object and its children out of the scene, to be copied by Instantiate.
        /// </summary>
        public static void Prefab(GameObject obj) => Leave(obj);

        public static void Clear()
        {
            scene.Clear();
            time = 0;
            quit = false;
        }

        /// <summary>
        /// Calls Start on the enabled scripts in the scene that have not started, and returns all
        /// the scripts in the scene as they are now.
        /// </summary>
        static List<MonoBehaviour> StartScripts()
        {
            var scripts = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => s.enabled && !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            return scripts;
        }

        /// <summary>
        /// Only objects with a Collider2D touch; each side's scripts hear of the other's collider.
        /// </summary>
        static void Report(GameObject a, GameObject b, string message)
        {
            if (a.GetComponent<Collider2D>() == null || b.GetComponent<Collider2D>() == null)
            {
                return;
            }
            StartScripts();
            Tell(a, b, message);
            Tell(b, a, message);
        }

        static void Tell(GameObject obj, GameObject other, string message)
        {
            foreach (var script in obj.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, new Collision2D { collider = other.GetComponent<Collider2D>() });
            }
        }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            script.GetType().GetMethod(message, flags)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Leave(GameObject obj)
        {
            scene.Remove(obj);
            foreach (var child in obj.transform.children)
            {
                Leave(child.gameObject);
            }
        }
    }
}
