// Stands in for the Unity engine here: the frame loop that the host calls, script messages,
// coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public class Coroutine
  {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal int startFrame;
    internal object wait;
    internal double resumeAt;
  }

  public class WaitForSeconds
  {
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
      this.seconds = seconds;
    }
  }

  public class WaitForSecondsRealtime
  {
    internal readonly float seconds;

    public WaitForSecondsRealtime(float time)
    {
      seconds = time;
    }
  }

  public static class Engine
  {
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Component> components = new List<Component>();
    internal static readonly List<Object> toDestroy = new List<Object>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    private static readonly HashSet<Component> started = new HashSet<Component>();
    private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    private static bool loading;
    internal static bool inFrame;

    // A fresh start of the player: no objects, no saved data, time and input at zero.
    public static void Reset()
    {
      Unload();
      PlayerPrefs.DeleteAll();
      Time.Reset();
      Input.Feed(Vector2.zero, false);
      Physics2D.touching.Clear();
      Social.localUser.authenticated = false;
      Social.boards.Clear();
      Advertisement.initialized = false;
    }

    // One frame of 1/60 s with the pointer at mouse (screen pixels), pressed or not.
    public static void Frame(Vector2 mouse, bool pressed)
    {
      inFrame = true;
      Time.Advance();
      Input.Feed(mouse, pressed);
      Physics2D.Simulate();

      Component[] all = components.ToArray();

      foreach (Component c in all)
      {
        if (c is MonoBehaviour && Runs(c) && started.Add(c))
        {
          Send(c, "Start");
        }
      }

      foreach (Component c in all)
      {
        if (c is MonoBehaviour && Runs(c) && started.Contains(c))
        {
          Send(c, "Update");
        }
      }

      foreach (Coroutine co in coroutines.ToArray())
      {
        if (coroutines.Contains(co) && Time.frameCount > co.startFrame && co.resumeAt <= (co.wait is WaitForSecondsRealtime ? Time.realtime : Time.now))
        {
          Step(co);
        }
      }

      foreach (Component c in components.ToArray())
      {
        if (c is Animation anim && Runs(c))
        {
          anim.Advance();
        }
      }

      foreach (Object obj in toDestroy.ToArray())
      {
        DestroyNow(obj);
      }

      toDestroy.Clear();
      inFrame = false;

      if (SceneManager.pending != null)
      {
        Load(SceneManager.pending);
      }
    }

    // Builds the scene with its objects inactive in all but their flags, then wakes them in
    // creation order, as a scene load does.
    internal static void Load(string sceneName)
    {
      SceneManager.pending = null;
      Unload();
      loading = true;
      SceneManager.builders[sceneName]();
      loading = false;

      foreach (GameObject go in objects.ToArray())
      {
        if (!go.awake && go.activeInHierarchy)
        {
          Enable(go);
        }
      }
    }

    private static void Unload()
    {
      foreach (GameObject go in objects.ToArray())
      {
        DestroyNow(go);
      }

      coroutines.Clear();
      started.Clear();
      toDestroy.Clear();
    }

    private static bool Runs(Component c)
    {
      return ((Behaviour)c).enabled && c.gameObject.awake && c.gameObject.activeInHierarchy;
    }

    internal static void Enable(GameObject go)
    {
      if (loading)
      {
        return;
      }

      bool first = !go.awake;
      go.awake = true;

      foreach (Component c in go.components.ToArray())
      {
        if (first)
        {
          Send(c, "Awake");
        }

        if (c is Behaviour b && b.enabled)
        {
          Send(c, "OnEnable");
        }
      }
    }

    internal static void Disable(GameObject go)
    {
      if (!go.awake)
      {
        return;
      }

      foreach (Component c in go.components.ToArray())
      {
        if (c is Behaviour b && b.enabled)
        {
          Send(c, "OnDisable");
        }
      }

      coroutines.RemoveAll(co => co.owner.gameObject == go);
    }

    /// <summary>
    /// Destroying here only marks and unlinks: no OnDisable or OnDestroy reaches the destroyed
    /// scripts, unlike Unity, which sends both.
    /// </summary>
    private static void DestroyNow(Object obj)
    {
      GameObject go = obj as GameObject;

      if (go == null)
      {
        obj.destroyed = true;
        // A destroyed component stays in its GameObject's own list in this stub, so GetComponent
        // can still return it (equal to null by the == operator), whereas Unity no longer returns
        // it.
        components.Remove(obj as Component);
        return;
      }

      List<GameObject> tree = new List<GameObject>();
      go.transform.Collect(tree);
      go.transform.parent = null;

      foreach (GameObject dead in tree)
      {
        dead.destroyed = true;
        objects.Remove(dead);
        coroutines.RemoveAll(co => co.owner.gameObject == dead);

        foreach (Component c in dead.components)
        {
          c.destroyed = true;
          components.Remove(c);
        }
      }
    }

    // Calls a script's message by name, as Unity does; an exception in it is printed and the
    // frame goes on.
    internal static void Send(Component target, string message, params object[] args)
    {
      if (target.destroyed)
      {
        return;
      }

      (Type, string) key = (target.GetType(), message);

      if (!methods.TryGetValue(key, out MethodInfo method))
      {
        method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        methods[key] = method;
      }

      if (method == null)
      {
        return;
      }

      try
      {
        method.Invoke(target, method.GetParameters().Length == args.Length ? args : new object[0]);
      }
      catch (TargetInvocationException e)
      {
        Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (in " + key.Item1.Name + "." + message + ")");
      }
    }

    // A message to every script of the object, as SendMessage does.
    internal static void SendToObject(GameObject go, string message, params object[] args)
    {
      foreach (Component c in go.components.ToArray())
      {
        Send(c, message, args);
      }
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
      Coroutine co = new Coroutine { owner = owner, routine = routine };
      coroutines.Add(co);
      Step(co);
      return co;
    }

    // Runs the routine to its next yield and notes when it may go on.
    private static void Step(Coroutine co)
    {
      bool more = false;

      try
      {
        more = co.routine.MoveNext();
      }
      catch (Exception e)
      {
        Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in a coroutine of " + co.owner.GetType().Name + ")");
      }

      if (!more)
      {
        coroutines.Remove(co);
        return;
      }

      co.wait = co.routine.Current;
      co.startFrame = Time.frameCount;
      // Only WaitForSeconds and WaitForSecondsRealtime delay a step; any other yielded value, a
      // Coroutine included, resumes on the next frame here, while Unity waits for a yielded
      // Coroutine to finish.
      co.resumeAt = co.wait is WaitForSeconds w ? Time.now + w.seconds
        : co.wait is WaitForSecondsRealtime r ? Time.realtime + r.seconds : 0;
    }

    // Every object, parents before children and siblings in order: the scene's hierarchy.
    internal static List<GameObject> Hierarchy()
    {
      List<GameObject> list = new List<GameObject>();

      foreach (GameObject go in objects)
      {
        if (go.transform.parent == null)
        {
          go.transform.Collect(list);
        }
      }

      return list;
    }
  }
}
