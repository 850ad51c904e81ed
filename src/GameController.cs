/*
 * Runs the ball-throwing game for two modes chosen through PlayerPrefs: mode 1 ends after three
 * misses, and mode 2 ends when a countdown runs out, with two targets and a moving goalkeeper.
 * Each frame, Update reads a mouse press on the ball and turns the release or a timeout into an
 * impulse. It then serves the CanSpawBall and CanSpawTarget flags and advances the mode 2 clock.
 * Balls, targets and score popups are pooled arrays, and a replacement is the last inactive entry
 * found scanning from the end. At game over the code sets GameOver and shows the UI, and ResetGame
 * or ReSetMode_2 rebuilds the round a second later.
 */
using UnityEngine;
using System.Collections;


public class GameController : MonoBehaviour
{
  // singleton
  public static GameController Instance = null;

  // Touch info
  private Vector2 firstTouchPos; // start point of swipe
  /// <summary>
  /// Both touch positions are screen pixels from Input.mousePosition, not world units, and only
  /// their normalized difference is used.
  /// </summary>
  private Vector2 secondTouchPos; // end point of swipe
  private Vector2 currentSwipe; // current swipe direction
  /// <summary>
  /// Holding longer than this makes CheckSwipe throw by itself at minForceThrowBall.
  /// </summary>
  public float maxTimeToSwipe = 0.3f; // user must swipe the ball within this time
  private float timeStartSwipe; // when user started touch the ball 
  /// <summary>
  /// Counts 0 to 3; before each increment it is also the index passed to UIManager.InActiveBall.
  /// </summary>
  private int missTime; // number user miss the ball (Mode 1)
  private int totalNumberThrow; // star collect

  // object control
  private bool isSwiping; // control user swipe or not
  /// <summary>
  /// True while the mode 2 countdown runs; while it is false, the next valid throw restarts it
  /// through StartGoalKeeper.
  /// </summary>
  private bool runTimer; // running gametime Mode 2
  public Vector3 positionSpawnBall; // position spawn new ball
  public Vector3 positionTargetShadow; // shadow position

  // manage game object
  public GameObject[] ballsArray;
  public GameObject[] targetArray;
  public TextMesh[] scoreArray; //  animation score reach
  public TextMesh scoreInGame; // text score in game
  public TextMesh secondText;
  public TextMesh milisecondText;
  public float minForceThrowBall;
  public float maxForceThrowBall;
  public float forceTorqueBall;
  public GameObject[] smashWaves; // when ball fly out 3 wave show out
  public GameObject ballShadow;
  public GameObject timer;
  public GameObject goalKeeper;
  public GameObject star;
  public Animation netAnim;
  public SpriteRenderer net;

  // game time
  private float milisecond = 80;
  /// <summary>
  /// milisecond drops 80 units per second and refills to 80 each time second drops by one; from
  /// these start values the round lasts about 19 seconds.
  /// </summary>
  private float second = 19;


  public GameObject CurrentBall { get; set; }

  public GameObject CurrentTarget { get; set; } // Mode 1

  public GameObject CurrentTarget_1 { get; set; } // Mode 2

  public GameObject CurrentTarget_2 { get; set; } // Mode 2

  public Rigidbody2D CurrentBallRigid2D { get; set; }

  public CircleCollider2D CurrentBallCollider { get; set; }

  public Animation CurrentBallAnimation { get; set; }

  public int ModeInGame { get; set; }

  public int ScoreReach { get; set; }

  public bool BallOut { get; set; } // check ball is out or not

  /// <summary>
  /// The next Update consumes this: it clears the flag and calls ReplaceBall.
  /// </summary>
  public bool CanSpawBall { get; set; } // control spawn ball

  public bool CanSpawTarget { get; set; }

  public bool FirstGoal { get; set; }

  /// <summary>
  /// Gates UpdateMiss so that one fall counts once; it goes false on a counted miss and true again
  /// 0.25 s later.
  /// </summary>
  public bool CanMissBall { get; set; }

  /// <summary>
  /// GoalKeeper and TargetScript read this to stop wandering, and CheckIfPointerOverBall reads it
  /// to block new swipes.
  /// </summary>
  public bool GameOver { get; set; }

  public bool Paused { get; set; } // game is paused

  public bool RunTimer
  {
    get
    {
      return runTimer;
    }
    set
    {
      runTimer = value;
    }
  }


  void Awake()
  {
    if (Instance == null)
    {
      Instance = this;
    }
    else
    {
      if (Instance != null)
      {
        Destroy(gameObject);
      }
    }

    Application.targetFrameRate = 60;
  }

  /// <summary>
  /// Each menu flag is consumed once: Mode keeps the choice for later loads and the flag goes back
  /// to 0. If both flags are set, mode 2 wins because it is checked last.
  /// </summary>
  void Start()
  {
    // choose mode
    if (PlayerPrefs.GetInt("ChooseMode1", 0) == 1) // mode 1
    {
      PlayerPrefs.SetInt("Mode", 1);
      PlayerPrefs.SetInt("ChooseMode1", 0);
      UIManager.Instance.startMenuAnim.gameObject.SetActive(false);
    }

    if (PlayerPrefs.GetInt("ChooseMode2", 0) == 1) // mode 2
    {
      PlayerPrefs.SetInt("Mode", 2);
      PlayerPrefs.SetInt("ChooseMode2", 0);
      UIManager.Instance.startMenuAnim.gameObject.SetActive(false);
    }

    SetUp();
  }

  // choose mode and set up start game
  private void SetUp()
  {
    // Defaults to 1 when nothing is saved; any other value than 1 or 2 skips both mode setups.
    ModeInGame = PlayerPrefs.GetInt("Mode", 1);

    CurrentBall = ballsArray[0]; // default
    SetUpCurrentBall();

    if (ModeInGame == 1)
    {
      SetUpMode_1();
    }
    else if (ModeInGame == 2)
    {
      SetUpMode_2();
    }

    // Hides every target at index ModeInGame or above, leaving one in mode 1 and two in mode 2;
    // for example, with four targets in mode 2 it hides indices 3 and 2.
    for (int i = targetArray.Length - 1; i > ModeInGame - 1; i--)
    {
      if (targetArray[i].activeInHierarchy)
      {
        targetArray[i].SetActive(false);
      }
    }

    for (int i = scoreArray.Length - 1; i >= 0; i--)
    {
      scoreArray[i].GetComponent<Renderer>().sortingLayerName = "Score";
    }

    scoreInGame.GetComponent<Renderer>().sortingLayerName = "Score";
    scoreInGame.text = ScoreReach + "";
  }

  /// <summary>
  /// ReplaceBall also uses this: it activates the ball, caches its components and makes its
  /// collider solid again, undoing the trigger set at the throw.
  /// </summary>
  private void SetUpCurrentBall()
  {
    CurrentBall.SetActive(true);

    CurrentBallRigid2D = CurrentBall.GetComponent<Rigidbody2D>();
    CurrentBallAnimation = CurrentBall.GetComponent<Animation>();
    CurrentBallCollider = CurrentBall.GetComponent<CircleCollider2D>();
    CurrentBallCollider.isTrigger = false;
  }

  /// <summary>
  /// The goalkeeper stays hidden in mode 1 until ShowScore reaches 8 points.
  /// </summary>
  private void SetUpMode_1()
  {
    timer.SetActive(false);

    goalKeeper.SetActive(false);
    UIManager.Instance.ActiveAllBAll();
    missTime = 0;
    FirstGoal = false;

    CurrentTarget = targetArray[0];
  }

  /// <summary>
  /// Places the two targets at local x -1.45 and 1.45 with shadows at world y 2.4, and centres the
  /// goalkeeper on x.
  /// </summary>
  private void SetUpMode_2()
  {
    second = 19;
    milisecond = 80;
    timer.SetActive(true);

    CurrentTarget_1 = targetArray[0];
    CurrentTarget_1.transform.localPosition = new Vector3(-1.45f, 0, 0);
    CurrentTarget_1.GetComponent<TargetScript>().shadow.transform.position = new Vector3(-1.45f, 2.4f, 0);

    CurrentTarget_2 = targetArray[1];
    CurrentTarget_2.transform.localPosition = new Vector3(1.45f, 0, 0);
    CurrentTarget_2.GetComponent<TargetScript>().shadow.transform.position = new Vector3(1.45f, 2.4f, 0);

    goalKeeper.transform.position = new Vector3(0, goalKeeper.transform.position.y, 0);
    goalKeeper.SetActive(true);
  }

  void Update()
  {
    // Input runs first, then the ball and target respawns, then the clock, so a mode 2 throw gets
    // its next ball in the same frame.
    ThrowTheBall();

    // spawn new ball if needed
    if (CanSpawBall)
    {
      CanSpawBall = false;
      ReplaceBall();
    }

    // spawn new target if need
    if (CanSpawTarget)
    {
      CanSpawTarget = false;
      ReplaceTarget();
    }

    RunTime();
  }

  // throw the ball
  private void ThrowTheBall()
  {
    if (!Paused)
    {
      // user press the ball
      if (Input.GetMouseButtonDown(0))
      {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 touchPoint = new Vector2(point.x, point.y);
        CheckIfPointerOverBall(ref touchPoint);
      }

      // user released press
      if (Input.GetMouseButtonUp(0))
      {
        if (isSwiping)
        {
          isSwiping = false;
          // Force grows with hold time as hold × 5.5 × minForceThrowBall, clamped to the min and
          // max. For example, with min 10 and max 20, a 0.1 s hold gives 5.5, raised to 10, and a
          // 0.25 s hold gives 13.75.
          CheckDirection(Mathf.Clamp((Time.time - timeStartSwipe) * 5.5f * minForceThrowBall, minForceThrowBall, maxForceThrowBall));
        }
      }

      // check swipe
      if (isSwiping)
      {
        CheckSwipe();
      }
    }
  }

  // check if user press the ball then true isSwipe
  private void CheckIfPointerOverBall(ref Vector2 touchPoint)
  {
    // get collision point
    Collider2D collider2D = Physics2D.OverlapPoint(touchPoint);

    // The hit test uses the world point, while firstTouchPos keeps the screen position.
    if (collider2D != null && !GameOver)
    {
      // The collider hit may belong to a child of the ball, so the parent's tag is also checked
      // when there is a parent.
      if (collider2D.tag == "Ball" || (collider2D.transform.parent != null && collider2D.transform.parent.tag == "Ball"))
      {
        isSwiping = true;
        timeStartSwipe = Time.time;
        firstTouchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
      }
    }
  }

  private void CheckSwipe()
  {
    // part is the share of maxTimeToSwipe used; at 1 the swipe is cut off and thrown from wherever
    // the pointer is now. With 0.3 s, this happens 0.3 s after the press.
    float part = (Time.time - timeStartSwipe) / maxTimeToSwipe;

    if (part >= 1)
    {
      isSwiping = false;
      CheckDirection(minForceThrowBall);
    }
  }

  /// <summary>
  /// Downward swipes and angles outside 30 to 150 degrees do nothing, and since isSwiping is
  /// already false, the ball waits for a new press.
  /// </summary>
  private void CheckDirection(float force)
  {
    // get second mouse point after swipe
    secondTouchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

    // calculate current swipe
    currentSwipe = new Vector2(secondTouchPos.x - firstTouchPos.x, secondTouchPos.y - firstTouchPos.y);
    currentSwipe.Normalize();

    if (currentSwipe.y > 0) // swipe up
    {
      // The angle runs from 0 to 180 and is measured from the negative of this object's right
      // axis; with no rotation, 90 is straight up and an up-right swipe (0.71, 0.71) gives 135.
      float angle = Vector2.Angle(currentSwipe, transform.right * -1);

      if (angle >= 30 && angle <= 150) // constant the throw angle
      {
        // Diagonal swipes get a fixed maxForceThrowBall + 2, and only those between 70 and 110
        // degrees use the hold-time force.
        if ((angle >= 30 && angle <= 70) || (angle >= 110 && angle <= 150))
        {
          CurrentBallRigid2D.AddForceAtPosition(currentSwipe * (maxForceThrowBall + 2), CurrentBall.transform.position, ForceMode2D.Impulse);
        }
        else
        {
          CurrentBallRigid2D.AddForceAtPosition(currentSwipe * force, CurrentBall.transform.position, ForceMode2D.Impulse);
        }

        float torque = forceTorqueBall;

        // A rightward or vertical swipe gets negative torque, which is clockwise in 2D; a leftward
        // swipe gets positive torque.
        if (currentSwipe.x >= 0) // check user swipe right or left
        {
          torque *= -1;
        }

        CurrentBallRigid2D.AddTorque(torque, ForceMode2D.Impulse);

        // play the rotation ball effect
        CurrentBallAnimation.Play("ball");

        CurrentBall.GetComponent<BallScript>().IsThrowing = true;

        SoundManager.Instance.kick.Play();

        ballShadow.SetActive(false);

        CurrentBallCollider.isTrigger = true;

        // Mode 2 queues the next ball at once, and Update serves it later in this same frame.
        if (ModeInGame == 2)
        {
          CanSpawBall = true;
        }

        // The first throw while the start menu shows fades it out, reveals the score and starts
        // the mode 2 clock and goalkeeper. Later throws restart them only while runTimer is false,
        // that is, after a reset.
        if (UIManager.Instance.startMenuAnim.gameObject.activeInHierarchy)
        {
          UIManager.Instance.startMenuAnim.Play("start_menu_fade_out");
          scoreInGame.text = ScoreReach + "";
          scoreInGame.gameObject.SetActive(true);
          StartGoalKeeper();
        }
        else
        {
          if (!runTimer)
          {
            StartGoalKeeper();
          }
        }

        if (ModeInGame == 1)
        {
          // In mode 1, throws count toward the star only once FirstGoal is set.
          if (FirstGoal)
          {
            ++totalNumberThrow;

            if (totalNumberThrow == 5)// every 5th, will reach a star
            {
              totalNumberThrow = 0;
              star.SetActive(true);
              SoundManager.Instance.star.Play();
            }
          }
        }
        else if (ModeInGame == 2)
        {
          ++totalNumberThrow;

          if (totalNumberThrow == 7) // every 7th, will reach a star
          {
            totalNumberThrow = 0;
            star.SetActive(true);
            SoundManager.Instance.star.Play();
          }
        }
      }
    }
  }

  /// <summary>
  /// Acts only in mode 2: it starts the countdown and, if a GoalKeeper component exists, sends the
  /// keeper from its current position to a random x in its range. GoalKeeper.Update picks up
  /// CanMove on its next frame.
  /// </summary>
  private void StartGoalKeeper()
  {
    if (ModeInGame == 2)
    {
      runTimer = true;

      GoalKeeper gk = goalKeeper.GetComponent<GoalKeeper>();

      if (gk != null)
      {
        gk.CurrentPos = goalKeeper.transform.position;
        gk.NewPos = new Vector3(Random.Range(gk.minXPos, gk.maxXPos), goalKeeper.transform.position.y, 0);
        gk.TimeStartLerp = Time.time;
        gk.CanMove = true;
        gk.enabled = true;
      }
    }
  }

  // get new ball
  private void ReplaceBall()
  {
    // get the new non-active ball in array that can spawn new ball if it ready
    for (int i = ballsArray.Length - 1; i >= 0; i--)
    {
      // Takes the last inactive ball; if every ball is active, CurrentBall stays as it was.
      if (!ballsArray[i].activeInHierarchy)
      {
        CurrentBall = ballsArray[i];
        SetUpCurrentBall();
        break;
      }
    }
  }

  // get new target
  private void ReplaceTarget()
  {
    if (ModeInGame == 1)
    {
      // get the new non-active target in array that can spawn new target if it ready
      for (int i = targetArray.Length - 1; i >= 0; i--)
      {
        if (!targetArray[i].activeInHierarchy)
        {
          CurrentTarget = targetArray[i];
          CurrentTarget.SetActive(true);
          break;
        }
      }
    }
    else if (ModeInGame == 2)
    {
      // In mode 2, only a target whose IsCollision is set gets replaced. TargetScript.OnDisable
      // clears that flag, so a reused target starts clean.
      if (CurrentTarget_1.GetComponent<TargetScript>().IsCollision)
      {
        for (int i = targetArray.Length - 1; i >= 0; i--)
        {
          if (!targetArray[i].activeInHierarchy)
          {
            CurrentTarget_1 = targetArray[i];
            CurrentTarget_1.SetActive(true);
            break;
          }
        }
      }

      // If both targets were hit, this scan skips the target just activated above and takes
      // another.
      if (CurrentTarget_2.GetComponent<TargetScript>().IsCollision)
      {
        for (int i = targetArray.Length - 1; i >= 0; i--)
        {
          if (!targetArray[i].activeInHierarchy)
          {
            CurrentTarget_2 = targetArray[i];
            CurrentTarget_2.SetActive(true);
            break;
          }
        }
      }
    }
  }

  private void RunTime()
  {
    if (runTimer)
    {
      // The refill comes before the zero check, so the frame that uses up the last refill ends the
      // round.
      if (milisecond <= 0)
      {
        milisecond = 80f;
        --second;
      }

      if (second == 0)
      {
        secondText.text = "00";
        milisecondText.text = "00";
        runTimer = false;
        GameOver = true;

        CurrentBall.SetActive(false);
        ballShadow.SetActive(false);
        CurrentTarget_1.SetActive(false);
        CurrentTarget_2.SetActive(false);

        GoalKeeper gk = goalKeeper.GetComponent<GoalKeeper>();

        if (gk != null)
        {
          gk.CurrentPos = goalKeeper.transform.position;
          gk.NewPos = new Vector3(0, goalKeeper.transform.position.y, 0);
          gk.TimeStartLerp = Time.time;
          gk.CanMove = true;
          gk.enabled = true;
        }

        // The mode 2 best score lives in the PlayerPrefs key BestMode2 and is written only when
        // beaten.
        if (ScoreReach > PlayerPrefs.GetInt("BestMode2", 0))
        {
          PlayerPrefs.SetInt("BestMode2", ScoreReach);
          UIManager.Instance.bestScoreMode2Text.text = PlayerPrefs.GetInt("BestMode2", 0) + "";
        }

        UIManager.Instance.GameOverShow();

        StartCoroutine(ResetGame());

        return;
      }

      // Scaling by 80 makes milisecond count eightieths of a second, so each refill of 80 lasts one
      // second, independent of the frame rate. A frame may take it below 0; that shows as 00.
      milisecond -= Time.deltaTime * 80;
      // Clamped to 0 to 80 and rounded for display; 6.6 shows as "07" and 45.2 as "45".
      float roundedMilisecond = Mathf.Round(Mathf.Clamp(milisecond, 0, 80));

      secondText.text = second + "";
      milisecondText.text = roundedMilisecond >= 10 ? roundedMilisecond + "" : "0" + roundedMilisecond;
    }
  }

  // show score text animation
  public void ShowScore(int number, Vector3 position)
  {
    ScoreReach += number;
    scoreInGame.text = ScoreReach + "";

    // A popup shows only if a pooled one is free, which is judged by its parent being inactive.
    for (int i = scoreArray.Length - 1; i >= 0; i--)
    {
      if (!scoreArray[i].transform.parent.gameObject.activeInHierarchy)
      {
        scoreArray[i].text = "+" + number;
        scoreArray[i].transform.parent.gameObject.transform.position = position;
        scoreArray[i].transform.parent.gameObject.SetActive(true);
        break;
      }
    }

    if (ModeInGame == 1)
    {
      // The active check keeps the appear animation from replaying on later scores.
      if (ScoreReach >= 8 && !goalKeeper.activeInHierarchy)
      {
        goalKeeper.SetActive(true);
        goalKeeper.GetComponent<Animation>().Play("goalkeeper_appear");
      }
    }
  }

  // when falling ball out screen (Mode 1)
  public void UpdateMiss()
  {
    // Counts only after FirstGoal and outside the 0.25 s lockout; the life icons are hidden in
    // order 0, 1, then 2.
    if (FirstGoal && CanMissBall)
    {
      CanMissBall = false;

      UIManager.Instance.InActiveBall(missTime);
      ++missTime;

      if (missTime >= 3) // force to end game
      {
        SoundManager.Instance.miss.Play();

        GameOver = true;
        CurrentTarget.SetActive(false);

        // A new mode 1 best is saved under BestMode1 and reported to GameCenter.
        if (ScoreReach > PlayerPrefs.GetInt("BestMode1", 0))
        {
          PlayerPrefs.SetInt("BestMode1", ScoreReach);
          UIManager.Instance.bestScoreMode1Text.text = PlayerPrefs.GetInt("BestMode1", 0) + "";

          GameCenter.Instance.ReportScore(ScoreReach);
        }

        UIManager.Instance.GameOverShow();

        StartCoroutine(ResetGame());
      }

      // Also runs after the third miss, reopening CanMissBall 0.25 s later.
      StartCoroutine(WaitForNextMiss());
    }
  }

  // wait to reset game
  IEnumerator ResetGame()
  {
    yield return new WaitForSeconds(1);

    // The score is zeroed before targets come back, so TargetScript.OnEnable does not set them
    // moving.
    ScoreReach = 0;

    ReplaceBall();

    if (ModeInGame == 1)
    {
      SetUpMode_1();
      // This target is enabled while GameOver is still true, so TargetScript.OnEnable recentres
      // it.
      CurrentTarget.SetActive(true);
    }
    else if (ModeInGame == 2)
    {
      // Shows 20 while waiting for the first throw; RunTime rewrites it once runTimer is set.
      secondText.text = "20";
      milisecondText.text = "00";

      SetUpMode_2();

      CurrentTarget_1.SetActive(true);
      CurrentTarget_2.SetActive(true);
    }

    GameOver = false;
  }

  IEnumerator WaitForNextMiss()
  {
    yield return new WaitForSeconds(0.25f);
    CanMissBall = true;
  }

  /// <summary>
  /// Ends a mode 2 round at once, clearing state, score and the clock text and centring the
  /// goalkeeper. After 1 s it restores play with a fresh ball and two targets, and since runTimer
  /// stays false, the next throw restarts the clock.
  /// </summary>
  public IEnumerator ReSetMode_2()
  {
    runTimer = false;
    GameOver = true;

    CurrentBall.SetActive(false);
    ballShadow.SetActive(false);
    CurrentTarget_1.SetActive(false);
    CurrentTarget_2.SetActive(false);

    ScoreReach = 0;
    scoreInGame.text = "0";
    secondText.text = "20";
    milisecondText.text = "00";

    GoalKeeper gk = goalKeeper.GetComponent<GoalKeeper>();

    if (gk != null)
    {
      gk.CurrentPos = goalKeeper.transform.position;
      gk.NewPos = new Vector3(0, goalKeeper.transform.position.y, 0);
      gk.TimeStartLerp = Time.time;
      gk.CanMove = true;
      gk.enabled = true;
    }

    yield return new WaitForSeconds(1);

    GameOver = false;

    ReplaceBall();
    SetUpMode_2();

    CurrentTarget_1.SetActive(true);
    CurrentTarget_2.SetActive(true);
  }
}
