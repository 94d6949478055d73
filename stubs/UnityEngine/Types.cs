// A plain stand-in for the Unity engine, not the engine: its values, services and components,
// with only the members that src/ and player/ call. Sprites are named blanks; no sound plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public static implicit operator Vector2(Vector3 Value) => new Vector2 { x = Value.x, y = Value.y };
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float X, float Y, float Z)
        {
            x = X;
            y = Y;
            z = Z;
        }

        public static Vector3 operator +(Vector3 A, Vector3 B) => new Vector3(A.x + B.x, A.y + B.y, A.z + B.z);
        public static Vector3 operator -(Vector3 A, Vector3 B) => new Vector3(A.x - B.x, A.y - B.y, A.z - B.z);
        public static Vector3 operator *(Vector3 A, float B) => new Vector3(A.x * B, A.y * B, A.z * B);
    }

    // Holds Euler angles in degrees.
    public struct Quaternion
    {
        internal Vector3 Euler;
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float R, float G, float B, float A)
        {
            r = R;
            g = G;
            b = B;
            a = A;
        }

        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class ColorUtility
    {
        // Reads "#RRGGBB"; anything else leaves the colour default and returns false.
        public static bool TryParseHtmlString(string Html, out Color Colour)
        {
            Colour = default;
            // Unity also reads #RGB, #RGBA, #RRGGBBAA and colour names such as red; here only
            // #RRGGBB succeeds.
            if (Html.Length != 7 || Html[0] != '#' || !int.TryParse(Html.Substring(1), NumberStyles.AllowHexSpecifier, null, out int Rgb))
            {
                return false;
            }
            Colour = new Color((Rgb >> 16) / 255f, (Rgb >> 8 & 255) / 255f, (Rgb & 255) / 255f, 1);
            return true;
        }
    }

    public static class Random
    {
        static System.Random Source = new System.Random();

        public static int Range(int Min, int Max) => Source.Next(Min, Max);
        public static float Range(float Min, float Max) => Min + (float)Source.NextDouble() * (Max - Min);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here at 0.02 s a frame; Unity measures the real time between frames.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Input
    {
        internal static bool Held, Down;
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int Button) => Button == 0 && Held;
        public static bool GetMouseButtonDown(int Button) => Button == 0 && Down;
    }

    // Kept as key=value lines in Engine.PrefsPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> Load()
        {
            return File.Exists(Engine.PrefsPath)
                ? File.ReadAllLines(Engine.PrefsPath).Select(Line => Line.Split('=')).ToDictionary(Pair => Pair[0], Pair => int.Parse(Pair[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string Key, int Default = 0)
        {
            return Load().TryGetValue(Key, out int Value) ? Value : Default;
        }

        public static void SetInt(string Key, int Value)
        {
            // Each change is written to the file at once; Unity keeps it in memory until
            // PlayerPrefs.Save or quitting.
            Dictionary<string, int> Prefs = Load();
            Prefs[Key] = Value;
            File.WriteAllLines(Engine.PrefsPath, Prefs.Select(Pair => Pair.Key + "=" + Pair.Value));
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only raises a flag here; Unity closes the player.
            Engine.QuitAsked = true;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Any active camera serves here; Unity takes the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        // Pixel (0, 0) is the bottom left of the view; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 Point)
        {
            float HalfWidth = orthographicSize * Screen.width / Screen.height;
            return transform.position + new Vector3((Point.x / Screen.width * 2 - 1) * HalfWidth, (Point.y / Screen.height * 2 - 1) * orthographicSize, Point.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    // Enabling it is what plays it.
    public class AudioSource : Behaviour
    {
    }

    public class Rigidbody : Component
    {
    }

    public abstract class Collider : Behaviour
    {
        internal bool HasBody()
        {
            for (Transform Part = transform; Part != null; Part = Part.parent)
            {
                if (Part.GetComponent<Rigidbody>() != null)
                {
                    return true;
                }
            }
            return false;
        }

        internal abstract bool Overlaps(Collider Other);
    }

    // The unit cube at its object's position, scaled by its object's and its parents' scales.
    public class BoxCollider : Collider
    {
        Vector3 HalfSize()
        {
            var Size = new Vector3(0.5f, 0.5f, 0.5f);
            for (Transform Part = transform; Part != null; Part = Part.parent)
            {
                Size = new Vector3(Size.x * Math.Abs(Part.localScale.x), Size.y * Math.Abs(Part.localScale.y), Size.z * Math.Abs(Part.localScale.z));
            }
            return Size;
        }

        internal override bool Overlaps(Collider Other)
        {
            if (!(Other is BoxCollider Box))
            {
                return false;
            }
            Vector3 Gap = transform.position - Box.transform.position;
            Vector3 Reach = HalfSize() + Box.HalfSize();
            return Math.Abs(Gap.x) < Reach.x && Math.Abs(Gap.y) < Reach.y && Math.Abs(Gap.z) < Reach.z;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
    }
}
