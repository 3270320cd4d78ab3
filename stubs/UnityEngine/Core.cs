// Stand-in for the Unity engine (UnityEngine): the plain types, attributes and services that the
// game's scripts call. Nothing is drawn; Debug writes to the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Unity's deltaTime is read-only and measured each frame. Here it is a fixed step that
        /// Host.Frame adds to time.
        /// </summary>
        public static float deltaTime = 0.05f;
        public static float time;
    }

    public static class Random
    {
        static readonly System.Random Generator = new System.Random();

        public static int Range(int min, int max)
        {
            return Generator.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int Max(int a, int b)
        {
            return a > b ? a : b;
        }

        public static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public override string ToString()
        {
            // Unity formats each part with a fixed number of decimals, while this uses the default
            // float format.
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green
        {
            get { return new Color(0f, 1f, 0f); }
        }

        public static Color cyan
        {
            get { return new Color(0f, 1f, 1f); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR " + message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    /// <summary>Plays nothing: records the triggers it is given.</summary>
    public class Animator : Behaviour
    {
        /// <summary>
        /// Unity's Animator has no such list of the triggers that were set.
        /// </summary>
        public readonly List<string> Triggers = new List<string>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }
    }
}
