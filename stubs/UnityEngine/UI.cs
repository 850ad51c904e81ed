// Stands in for the Unity engine here: UI graphics, the event system's raycast, scene loading and
// the ad service. Nothing is drawn: a graphic is the rectangle of its RectTransform in screen pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
  public class Graphic : MonoBehaviour
  {
    public Color color = new Color(1, 1, 1);
    public bool raycastTarget = true;
  }

  public class Image : Graphic
  {
    public Sprite sprite;
  }

  public class Text : Graphic
  {
    public string text = "";
  }
}

namespace UnityEngine.EventSystems
{
  public class PointerEventData
  {
    public Vector2 position;

    public PointerEventData(EventSystem eventSystem)
    {
    }
  }

  public struct RaycastResult
  {
    public GameObject gameObject;
  }

  public class EventSystem : MonoBehaviour
  {
    public static EventSystem current { get; private set; }

    private void OnEnable()
    {
      current = this;
    }

    // Every live raycast-target graphic whose rectangle holds the point, topmost (later in the
    // hierarchy) first.
    public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
    {
      raycastResults.Clear();

      foreach (GameObject go in Engine.Hierarchy())
      {
        UI.Graphic g = go.GetComponent<UI.Graphic>();
        RectTransform rect = go.transform as RectTransform;

        if (g != null && g.enabled && g.raycastTarget && go.activeInHierarchy && rect != null
          && Math.Abs(eventData.position.x - rect.position.x) < rect.sizeDelta.x / 2
          && Math.Abs(eventData.position.y - rect.position.y) < rect.sizeDelta.y / 2)
        {
          raycastResults.Insert(0, new RaycastResult { gameObject = go });
        }
      }
    }
  }
}

namespace UnityEngine.SceneManagement
{
  public static class SceneManager
  {
    internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    internal static string pending;

    // The host hands in the code that builds a scene, as a scene file would.
    public static void Register(string sceneName, Action build)
    {
      builders[sceneName] = build;
    }

    // Loads at the end of the frame, or at once between frames.
    public static void LoadScene(string sceneName)
    {
      pending = sceneName;

      if (!Engine.inFrame)
      {
        Engine.Load(sceneName);
      }
    }
  }
}

namespace UnityEngine.Advertisements
{
  // Stands in for the ad service: an ad is ready once the service has started, and showing one
  // prints that it shows.
  public static class Advertisement
  {
    internal static bool initialized;
    private static string game;

    public static void Initialize(string gameId)
    {
      game = gameId;
      initialized = true;
    }

    public static bool IsReady()
    {
      return initialized;
    }

    public static void Show()
    {
      Console.WriteLine("  ad: an interstitial shows (game " + game + ")");
    }
  }
}
