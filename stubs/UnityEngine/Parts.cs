// A plain stand-in for the Unity engine, not Unity: input, logging and the plain parts (animation, audio, rendering, cursor, gizmos) that the scripts touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new();
        internal static readonly HashSet<string> pressed = new();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetKeyDown(string name) => pressed.Contains(name);
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        /// <summary>Stand-in only: holds an axis at a value until it is set again or released.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Stand-in only: a key or button pressed for the next frame.</summary>
        public static void Press(string name) => pressed.Add(name);

        /// <summary>Stand-in only: lets go of every axis and press.</summary>
        public static void Release()
        {
            axes.Clear();
            pressed.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        internal override Component Clone()
        {
            var clone = (Animator)base.Clone();
            clone.bools = new(bools);
            return clone;
        }
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    /// <summary>The editor's drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination at speed; velocity shows that motion.</summary>
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        Vector3? destination;

        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Step()
        {
            if (destination == null) return;
            var d = destination.Value - transform.position;
            velocity = d.magnitude > speed * Time.deltaTime ? d.normalized * speed : d / Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}
