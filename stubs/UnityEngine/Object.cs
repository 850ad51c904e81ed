// Stands in for the Unity engine here: objects, components, the transform tree and the life cycle
// messages that they send.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Object
  {
    internal bool destroyed;

    public virtual string name { get; set; }

    // Destroyed at the end of the frame, as Unity does.
    public static void Destroy(Object obj)
    {
      Engine.toDestroy.Add(obj);
    }

    // A destroyed object equals null, as in Unity.
    public static bool operator ==(Object a, Object b)
    {
      bool aNull = (object)a == null || a.destroyed;
      bool bNull = (object)b == null || b.destroyed;
      return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
      return !(a == b);
    }

    public override bool Equals(object other)
    {
      return base.Equals(other);
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
  }

  public class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    internal bool awake; // Awake has been sent

    public string tag = "Untagged";

    public bool activeSelf { get; private set; } = true;

    public Transform transform { get; }

    // Naming typeof(RectTransform) gives the object a RectTransform in place of its Transform.
    public GameObject(string name, params Type[] components)
    {
      // Only RectTransform among the listed types has an effect in this stub; Unity adds each
      // listed type as a component.
      this.name = name;
      Engine.objects.Add(this);
      transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
      Attach(transform);
    }

    public bool activeInHierarchy
    {
      get
      {
        return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
      }
    }

    public void SetActive(bool value)
    {
      if (value == activeSelf)
      {
        return;
      }

      List<GameObject> tree = new List<GameObject>();
      transform.Collect(tree);
      List<bool> before = tree.ConvertAll(go => go.activeInHierarchy);
      activeSelf = value;

      for (int i = 0; i < tree.Count; i++)
      {
        if (tree[i].activeInHierarchy && !before[i])
        {
          Engine.Enable(tree[i]);
        }
        else if (!tree[i].activeInHierarchy && before[i])
        {
          Engine.Disable(tree[i]);
        }
      }
    }

    public T GetComponent<T>()
    {
      foreach (Component c in components)
      {
        if (c is T found)
        {
          return found;
        }
      }

      return default;
    }

    public T AddComponent<T>() where T : Component, new()
    {
      T component = new T();
      Attach(component);

      if (awake && activeInHierarchy)
      {
        Engine.Send(component, "Awake");
        Engine.Send(component, "OnEnable");
      }

      return component;
    }

    private void Attach(Component component)
    {
      component.gameObject = this;
      components.Add(component);
      Engine.components.Add(component);
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }

    public Transform transform
    {
      get { return gameObject.transform; }
    }

    public string tag
    {
      get { return gameObject.tag; }
      set { gameObject.tag = value; }
    }

    public override string name
    {
      get { return gameObject.name; }
      set { gameObject.name = value; }
    }

    public T GetComponent<T>()
    {
      return gameObject.GetComponent<T>();
    }
  }

  public class Behaviour : Component
  {
    private bool isEnabled = true;

    public bool enabled
    {
      get
      {
        return isEnabled;
      }
      set
      {
        if (value != isEnabled)
        {
          isEnabled = value;

          if (gameObject.awake && gameObject.activeInHierarchy)
          {
            Engine.Send(this, value ? "OnEnable" : "OnDisable");
          }
        }
      }
    }
  }

  public class MonoBehaviour : Behaviour
  {
    public Coroutine StartCoroutine(IEnumerator routine)
    {
      return Engine.StartCoroutine(this, routine);
    }
  }

  public class Transform : Component
  {
    private Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;

    public Vector3 position
    {
      // Adds the parent's position alone, ignoring parent rotation and scale, which Unity's world
      // position takes into account.
      get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
      set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    // Keeps the world position, as Unity's parent setter does.
    public Transform parent
    {
      get
      {
        return parentTransform;
      }
      set
      {
        Vector3 world = position;
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
        position = world;
      }
    }

    public Vector3 right
    {
      get { return rotation * Vector3.right; }
    }

    public Transform GetChild(int index)
    {
      return children[index];
    }

    // This object and all below it, parents before children, siblings in order.
    internal void Collect(List<GameObject> into)
    {
      into.Add(gameObject);

      foreach (Transform child in children)
      {
        child.Collect(into);
      }
    }
  }

  public class RectTransform : Transform
  {
    public Vector2 sizeDelta;
  }
}
