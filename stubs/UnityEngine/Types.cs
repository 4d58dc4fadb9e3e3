// A plain stand-in for Unity's engine, written for the scripts in src/: values, components, input,
// time and quitting, with only the members that the scripts and the host call. No rendering, no
// physics simulation, no sound device: components keep what the scripts set for the host to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public record struct Vector2(float x, float y);

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetTrigger(string name) => values[name] = true;
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;

        internal override Component Clone() => new Animator();
    }

    public class AudioSource : Behaviour
    {
        public int plays;

        public void Play() => plays++;
    }

    public enum ForceMode2D { Impulse }

    /// <summary>
    /// No gravity and no motion: a force only adds to velocity (mass 1).
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collider2D collider;

        /// <summary>
        /// The object that carries the other collider's Rigidbody2D, else the collider's object.
        /// </summary>
        public GameObject gameObject => collider.GetComponentInParent<Rigidbody2D>()?.gameObject ?? collider.gameObject;
    }

    public class SpriteRenderer : Behaviour { }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static string[] keys = { };

        public static bool GetKeyDown(string name) => keys.Contains(name);

        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());

        /// <summary>
        /// Not smoothed: +1 with right or d down, -1 with left or a, else 0.
        /// </summary>
        public static float GetAxis(string axisName) =>
            GetKeyDown("right") || GetKeyDown("d") ? 1 : GetKeyDown("left") || GetKeyDown("a") ? -1 : 0;
    }

    public static class Time
    {
        public static float deltaTime => 1 / 60f;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
