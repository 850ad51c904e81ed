// Stands in for the Unity engine here: camera, renderers, placeholder art, audio, legacy animation
// and Game Center. Nothing is drawn or heard: a sound that plays prints its source's name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  // An orthographic camera over the whole screen.
  public class Camera : Behaviour
  {
    public float orthographicSize = 5;

    // The first live camera tagged MainCamera.
    public static Camera main
    {
      get
      {
        foreach (Component c in Engine.components)
        {
          if (c is Camera cam && cam.tag == "MainCamera" && cam.enabled && cam.gameObject.activeInHierarchy)
          {
            return cam;
          }
        }

        return null;
      }
    }

    private Vector2 HalfView
    {
      get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); }
    }

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
      Vector3 c = transform.position;
      return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * HalfView.x, c.y + (position.y / Screen.height * 2 - 1) * HalfView.y, c.z + position.z);
    }

    // 0..1 across the view, origin bottom left.
    public Vector3 WorldToViewportPoint(Vector3 position)
    {
      Vector3 c = transform.position;
      return new Vector3((position.x - c.x) / HalfView.x / 2 + 0.5f, (position.y - c.y) / HalfView.y / 2 + 0.5f, position.z - c.z);
    }
  }

  public class Renderer : Component
  {
    public string sortingLayerName = "Default";
  }

  public class SpriteRenderer : Renderer
  {
    public Sprite sprite;
  }

  public class TextMesh : Component
  {
    public string text = "";
  }

  public class Sprite : Object
  {
  }

  public static class Resources
  {
    private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

    // The art is missing here: every path gives one blank placeholder sprite, named after the
    // path's last part.
    public static T Load<T>(string path) where T : Object
    {
      if (!loaded.TryGetValue(path, out Object asset))
      {
        asset = new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) };
        loaded[path] = asset;
      }

      return asset as T;
    }
  }

  public class AudioSource : Behaviour
  {
    public bool mute;

    public void Play()
    {
      Console.WriteLine("  sound: " + name + (mute ? " (muted)" : ""));
    }
  }

  public class AnimationEvent
  {
    public float time;
    public string functionName;
  }

  public class AnimationClip : Object
  {
    public float length;
    public AnimationEvent[] events = new AnimationEvent[0];
    // The clip's curve on its object's active flag: the value it ends on, when it has one.
    public bool? activeAtEnd;
  }

  public class AnimationState
  {
    public float speed = 1;
    public float time;
    internal AnimationClip clip;
  }

  // Legacy animation: clips run in scaled time x speed and fire their events on the object's
  // scripts, as SendMessage does.
  public class Animation : Behaviour
  {
    private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
    private AnimationState playing;

    public AnimationClip clip; // played when the object is enabled
    public bool playAutomatically = true;

    public AnimationState this[string name]
    {
      get { return states.TryGetValue(name, out AnimationState state) ? state : null; }
    }

    public void AddClip(AnimationClip clip, string newName)
    {
      clip.name = newName;
      states[newName] = new AnimationState { clip = clip };
    }

    public bool Play(string animation)
    {
      if (!states.TryGetValue(animation, out AnimationState state))
      {
        return false;
      }

      playing = state;
      state.time = 0;
      return true;
    }

    private void OnEnable()
    {
      if (playAutomatically && clip != null)
      {
        Play(clip.name);
      }
    }

    private void OnDisable()
    {
      playing = null;
    }

    internal void Advance()
    {
      AnimationState state = playing;

      if (state == null)
      {
        return;
      }

      float from = state.time;
      state.time += Time.deltaTime * state.speed;

      foreach (AnimationEvent e in state.clip.events)
      {
        if (e.time > from && e.time <= state.time)
        {
          Engine.SendToObject(gameObject, e.functionName);
        }
      }

      if (state.time >= state.clip.length && playing == state)
      {
        playing = null;

        if (state.clip.activeAtEnd.HasValue)
        {
          gameObject.SetActive(state.clip.activeAtEnd.Value);
        }
      }
    }
  }

  // Stands in for Game Center: a local player signs in, and each leaderboard keeps its best score.
  public static class Social
  {
    internal static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

    public static LocalUser localUser { get; } = new LocalUser();

    public static void ReportScore(long score, string board, Action<bool> callback)
    {
      if (!localUser.authenticated)
      {
        callback(false);
        return;
      }

      if (!boards.TryGetValue(board, out long best) || score > best)
      {
        boards[board] = score;
      }

      Console.WriteLine("  Game Center: " + board + " best " + boards[board]);
      callback(true);
    }
  }

  public class LocalUser
  {
    public bool authenticated { get; internal set; }

    public void Authenticate(Action<bool> callback)
    {
      authenticated = true;
      Console.WriteLine("  Game Center: local player signed in");
      callback(true);
    }
  }
}
