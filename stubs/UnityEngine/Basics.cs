// Stands in for the Unity engine here: time, input, screen, saved data and the math types that the
// scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public static class Time
  {
    internal static double now;
    internal static double realtime;

    public static float timeScale = 1;

    public static float time
    {
      get { return (float)now; }
    }

    public static float deltaTime { get; private set; }

    public static int frameCount { get; private set; }

    // Scaled time advances 1/60 s x timeScale a frame; real time always 1/60 s.
    internal static void Advance()
    {
      // Unlike Unity, where deltaTime follows the real time each frame took, every frame here
      // lasts a fixed sixtieth of a second times timeScale.
      deltaTime = timeScale / 60f;
      now += deltaTime;
      realtime += 1 / 60.0;
      frameCount++;
    }

    internal static void Reset()
    {
      now = 0;
      realtime = 0;
      deltaTime = 0;
      frameCount = 0;
      timeScale = 1;
    }
  }

  public static class Application
  {
    /// <summary>
    /// Setting this changes nothing in this stub, whose frame length is fixed in Time.Advance; in
    /// Unity it requests a frame rate.
    /// </summary>
    public static int targetFrameRate;
  }

  public static class Screen
  {
    /// <summary>
    /// A fixed 720 x 1280 screen, unlike Unity, which reports the size of the real window or
    /// display.
    /// </summary>
    public static int width
    {
      get { return 720; }
    }

    public static int height
    {
      get { return 1280; }
    }
  }

  public static class Input
  {
    private static bool held;
    private static bool down;
    private static bool up;

    // Screen pixels, origin bottom left.
    public static Vector3 mousePosition { get; private set; }

    // True only in the frame of the press.
    public static bool GetMouseButtonDown(int button)
    {
      // Only button 0 is tracked, so buttons 1 and 2 always give false here, unlike Unity.
      return button == 0 && down;
    }

    // True only in the frame of the release.
    public static bool GetMouseButtonUp(int button)
    {
      return button == 0 && up;
    }

    internal static void Feed(Vector2 position, bool pressed)
    {
      down = pressed && !held;
      up = !pressed && held;
      held = pressed;
      mousePosition = position;
    }
  }

  // Kept in memory for as long as the player runs, across scene loads.
  public static class PlayerPrefs
  {
    /// <summary>
    /// Only ints, with no file behind them; Unity's PlayerPrefs also writes values to disk so that
    /// they survive a restart.
    /// </summary>
    private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue = 0)
    {
      return ints.TryGetValue(key, out int value) ? value : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
      ints[key] = value;
    }

    public static void DeleteAll()
    {
      ints.Clear();
    }
  }

  public static class Mathf
  {
    public const float Rad2Deg = 57.29578f;

    public static float Clamp(float value, float min, float max)
    {
      return value < min ? min : value > max ? max : value;
    }

    public static float Round(float f)
    {
      return (float)Math.Round(f);
    }

    public static int RoundToInt(float f)
    {
      return (int)Math.Round(f);
    }
  }

  public static class Random
  {
    private static System.Random generator = new System.Random(0); // a run repeats until InitState

    public static float value
    {
      get { return (float)generator.NextDouble(); }
    }

    public static void InitState(int seed)
    {
      generator = new System.Random(seed);
    }

    public static float Range(float min, float max)
    {
      return min + (max - min) * value;
    }
  }

  public struct Vector2
  {
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }

    public static Vector2 zero
    {
      get { return new Vector2(0, 0); }
    }

    public float magnitude
    {
      get { return (float)Math.Sqrt(x * x + y * y); }
    }

    public void Normalize()
    {
      float m = magnitude;
      this = m > 1e-5f ? this / m : zero;
    }

    // Degrees between the two directions, 0 to 180.
    public static float Angle(Vector2 from, Vector2 to)
    {
      float m = from.magnitude * to.magnitude;

      if (m < 1e-15f)
      {
        return 0;
      }

      double cos = Math.Clamp((from.x * to.x + from.y * to.y) / m, -1, 1);
      return (float)Math.Acos(cos) * Mathf.Rad2Deg;
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

    public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);

    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
  }

  public struct Vector3
  {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero
    {
      get { return new Vector3(0, 0, 0); }
    }

    public static Vector3 right
    {
      get { return new Vector3(1, 0, 0); }
    }

    // t is clamped to 0..1.
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
      t = Mathf.Clamp(t, 0, 1);
      return a + (b - a) * t;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
  }

  public struct Quaternion
  {
    public float x;
    public float y;
    public float z;
    public float w;

    public static Quaternion identity
    {
      get { return new Quaternion { w = 1 }; }
    }

    // Rotates the vector: q v q*.
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
      Vector3 u = new Vector3(q.x, q.y, q.z);
      Vector3 t = Cross(u, v) * 2;
      return v + t * q.w + Cross(u, t);
    }

    private static Vector3 Cross(Vector3 a, Vector3 b)
    {
      return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
  }

  public struct Color
  {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }
  }
}
