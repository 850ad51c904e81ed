/*
 * Drives one pooled target. On enable it resets its visuals and, from 9 points on, starts sliding
 * to its min or max x. Each slide is a 0.3 s lerp with the shadow following on x, then a 1 s pause
 * and a new random edge, until GameController reports game over. On disable it jumps to a random
 * spot for its next use and clears IsCollision, which GameController reads in mode 2.
 */
using UnityEngine;
using System.Collections;

public class TargetScript : MonoBehaviour {
  public float TimeStartLerp { get; set; }

  public bool IsCollision { get; set; }

  private Vector3 currentPos;
  private Vector3 newPos;

  public GameObject targetChild;
  public GameObject brokenTarget;
  public GameObject shadow;

  public float minXPos;
  public float maxXPos;
  public float minYPos;
  public float maxYPos;

  public float maxTimeToLerp = 0.3f;
  private bool isLerping;
  private bool canMove;

  void OnEnable()
  {
    // After the first second, a mode 1 target enabled during game over goes back to its local
    // origin; ResetGame enables it before clearing GameOver.
    if (Time.time >= 1 && GameController.Instance.GameOver && GameController.Instance.ModeInGame == 1)
    {
      transform.localPosition = Vector3.zero;
      shadow.transform.position = new Vector3(transform.position.x, shadow.transform.position.y, 0);
    }

    targetChild.SetActive(true);
    brokenTarget.SetActive(false);

    shadow.SetActive(true);

    if (Time.time >= 1 && GameController.Instance.ScoreReach >= 9)
    {
      currentPos = transform.position;

      // The min or max x edge is picked with equal odds; below 9 points the target stays put.
      if (Random.value <= 0.5f)
      {
        newPos = new Vector3(minXPos, transform.position.y, 0);
      }
      else
      {
        newPos = new Vector3(maxXPos, transform.position.y, 0);
      }

      TimeStartLerp = Time.time;
      canMove = true;
    }
    else
    {
      canMove = false;
      isLerping = false;
    }
  }

  void OnDisable() 
  {
    // The random spot chosen here is where the target appears on its next enable, unless OnEnable
    // recentres it.
    transform.localPosition = new Vector3(Random.Range(minXPos, maxXPos), Random.Range(minYPos, maxYPos), 0);

    shadow.transform.position = new Vector3(transform.position.x, shadow.transform.position.y, 0);
    shadow.SetActive(false);

    IsCollision = false;
  }

  void Update()
  {
    if (canMove)
    {
      canMove = false;
      isLerping = true;
    }

    if (isLerping)
    {
      float part = (Time.time - TimeStartLerp) / maxTimeToLerp;

      transform.position = Vector3.Lerp(currentPos, newPos, part);
      shadow.transform.position = new Vector3(transform.position.x, shadow.transform.position.y, 0);

      if (part >= 1)
      {
        isLerping = false;

        if (!GameController.Instance.GameOver)
        {
          currentPos = transform.position;

          if (Random.value <= 0.5f)
          {
            newPos = new Vector3(minXPos, transform.position.y, 0);
          }
          else
          {
            newPos = new Vector3(maxXPos, transform.position.y, 0);
          }

          StartCoroutine(Wait());
        }
      }
    }
  }

  IEnumerator Wait()
  {
    yield return new WaitForSeconds(1f);

    TimeStartLerp = Time.time;
    canMove = true;
  }
}
