/*
 * Slides the goalkeeper along x with a timed lerp, pauses for a random 0.3 to 1.1 s, then heads to
 * a new random x between minXPos and maxXPos, until GameController reports game over.
 */
using UnityEngine;
using System.Collections;

public class GoalKeeper : MonoBehaviour {

  public float minXPos;
  public float maxXPos;

  public float TimeStartLerp { get; set; }

  public bool CanMove { get; set; }

  public Vector3 CurrentPos { get; set; }

  public Vector3 NewPos { get; set; }

  public float maxTimeToLerp = 0.3f;
  private bool isLerping;

  void Update()
  {
    if (CanMove)
    {
      CanMove = false;
      isLerping = true;
    }

    if (isLerping)
    {
      float part = (Time.time - TimeStartLerp) / maxTimeToLerp;

      // Vector3.Lerp clamps part to 1, so late frames land exactly on NewPos. At game over the
      // component disables itself until GameController sets enabled again.
      transform.position = Vector3.Lerp(CurrentPos, NewPos, part);

      if (part >= 1)
      {
        isLerping = false;

        if (!GameController.Instance.GameOver)
        {
          CurrentPos = transform.position;
          NewPos = new Vector3(Random.Range(minXPos, maxXPos), transform.position.y, 0);

          StartCoroutine(Wait());
        }
        else
        {
          enabled = false;
        }
      }
    }
  }

  IEnumerator Wait()
  {
    yield return new WaitForSeconds(Random.Range(0.3f, 1.1f));

    TimeStartLerp = Time.time;
    CanMove = true;
  }

}
