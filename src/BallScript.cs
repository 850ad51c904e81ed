using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On every ball. While thrown it breaks the targets it touches, bounces off the goalkeeper and
/// collects the star; once it leaves the camera's view the throw ends and the ball is hidden.
/// </summary>
public class BallScript : MonoBehaviour
{
  public bool IsThrowing { get; set; }

  private Rigidbody2D rigid2D;
  private List<GameObject> brokenTargets = new List<GameObject>(); // targets broken this throw

  void Awake()
  {
    rigid2D = GetComponent<Rigidbody2D>();
  }

  void OnEnable()
  {
    GameController.Instance.ballShadow.SetActive(true);
  }

  void OnDisable()
  {
    // a hidden ball waits at the spawn point, still
    IsThrowing = false;
    transform.position = GameController.Instance.positionSpawnBall;
    rigid2D.velocity = Vector2.zero;
    rigid2D.angularVelocity = 0;
  }

  void Update()
  {
    if (IsThrowing)
    {
      Vector3 point = Camera.main.WorldToViewportPoint(transform.position);

      if (point.x < 0 || point.x > 1 || point.y < 0 || point.y > 1)
      {
        BallOut();
      }
    }
  }

  void OnTriggerEnter2D(Collider2D other)
  {
    if (!IsThrowing)
    {
      return;
    }

    TargetScript target = other.GetComponent<TargetScript>();

    if (target != null)
    {
      if (!target.IsCollision)
      {
        BreakTarget(target);
      }
    }
    else if (other.gameObject == GameController.Instance.goalKeeper)
    {
      // the keeper knocks the ball back, so nothing behind him is hit
      SoundManager.Instance.goalkeeper.Play();
      rigid2D.velocity = -rigid2D.velocity;
    }
    else if (other.gameObject == GameController.Instance.star)
    {
      UIManager.Instance.AddMoreStarAmout();
      GameController.Instance.star.SetActive(false);
    }
  }

  private void BreakTarget(TargetScript target)
  {
    target.IsCollision = true;
    target.targetChild.SetActive(false);
    target.brokenTarget.SetActive(true);
    brokenTargets.Add(target.gameObject);

    SoundManager.Instance.targetCracked.Play();
    GameController.Instance.ShowScore(1, target.transform.position);
    GameController.Instance.CanSpawTarget = true;

    // misses and mode 1 stars count only after the first goal
    if (!GameController.Instance.FirstGoal)
    {
      GameController.Instance.FirstGoal = true;
      GameController.Instance.CanMissBall = true;
    }
  }

  // the throw ends when the ball leaves the screen
  private void BallOut()
  {
    IsThrowing = false;
    bool missed = brokenTargets.Count == 0;

    // hidden targets go back to the pool (TargetScript.OnDisable)
    for (int i = brokenTargets.Count - 1; i >= 0; i--)
    {
      brokenTargets[i].SetActive(false);
    }

    brokenTargets.Clear();

    if (GameController.Instance.ModeInGame == 1)
    {
      if (missed)
      {
        GameController.Instance.UpdateMiss();
      }

      if (!GameController.Instance.GameOver)
      {
        GameController.Instance.CanSpawBall = true;
      }
    }

    gameObject.SetActive(false);
  }
}
