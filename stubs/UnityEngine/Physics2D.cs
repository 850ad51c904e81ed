// Stands in for the Unity engine here: 2D physics without gravity or collision response. Bodies fly
// on at their velocity, and triggers tell the scripts when colliders start to overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public enum ForceMode2D
  {
    Impulse
  }

  public class Rigidbody2D : Component
  {
    public float mass = 1;
    public float inertia = 1;
    public Vector2 velocity;
    public float angularVelocity; // degrees a second

    public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
    {
      Vector2 arm = position - (Vector2)transform.position;
      velocity += force / mass;
      angularVelocity += (arm.x * force.y - arm.y * force.x) / inertia * Mathf.Rad2Deg;
    }

    public void AddTorque(float torque, ForceMode2D mode)
    {
      angularVelocity += torque / inertia * Mathf.Rad2Deg;
    }
  }

  public class Collider2D : Behaviour
  {
    public bool isTrigger;

    internal virtual float Radius
    {
      get { return 0; }
    }

    internal virtual Vector2 HalfSize
    {
      get { return Vector2.zero; }
    }

    internal bool Live
    {
      get { return enabled && gameObject.activeInHierarchy; }
    }
  }

  public class CircleCollider2D : Collider2D
  {
    public float radius = 0.5f;

    internal override float Radius
    {
      get { return radius; }
    }
  }

  public class BoxCollider2D : Collider2D
  {
    public Vector2 size = new Vector2(1, 1);

    internal override Vector2 HalfSize
    {
      get { return size / 2; }
    }
  }

  public static class Physics2D
  {
    internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    // The first live collider that holds the point.
    public static Collider2D OverlapPoint(Vector2 point)
    {
      foreach (Component c in Engine.components)
      {
        if (c is Collider2D col && col.Live && Overlap(col, point, 0, Vector2.zero))
        {
          return col;
        }
      }

      return null;
    }

    // Moves the bodies, then sends OnTriggerEnter2D to both sides of each pair that starts to
    // overlap where either side is a trigger.
    internal static void Simulate()
    {
      List<Collider2D> live = new List<Collider2D>();

      foreach (Component c in Engine.components)
      {
        if (c is Rigidbody2D body && body.gameObject.activeInHierarchy)
        {
          body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
        }
        else if (c is Collider2D col && col.Live)
        {
          live.Add(col);
        }
      }

      HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
      List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();

      for (int i = 0; i < live.Count; i++)
      {
        for (int j = i + 1; j < live.Count; j++)
        {
          Collider2D a = live[i];
          Collider2D b = live[j];

          if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b.transform.position, b.Radius, b.HalfSize))
          {
            now.Add((a, b));

            if (!touching.Contains((a, b)))
            {
              entered.Add((a, b));
            }
          }
        }
      }

      touching.Clear();
      touching.UnionWith(now);

      foreach ((Collider2D a, Collider2D b) in entered)
      {
        Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
        Engine.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
      }
    }

    // A collider is a box of half size h rounded by radius r (a circle has h zero, a box r zero).
    private static bool Overlap(Collider2D a, Vector2 centre, float radius, Vector2 halfSize)
    {
      Vector2 d = (Vector2)a.transform.position - centre;
      float hx = a.HalfSize.x + halfSize.x;
      float hy = a.HalfSize.y + halfSize.y;
      float r = a.Radius + radius;
      float ex = Math.Max(Math.Abs(d.x) - hx, 0);
      float ey = Math.Max(Math.Abs(d.y) - hy, 0);
      return (Math.Abs(d.x) < hx && Math.Abs(d.y) < hy) || ex * ex + ey * ey < r * r;
    }
  }
}
