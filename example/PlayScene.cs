/*
 * Builds the Play scene object by object when SceneManager loads "Play", wiring each script's
 * public fields to the objects and components it uses. Build creates the camera and the managers
 * first, then the UIManager canvas with the wheel's clips, and then hands off to BuildField for
 * the world objects and BuildMenus for the UI. Make, MakeUI and Place create and position every
 * object; MakeImage, MakeText, Label, Items and WheelPart add components on top, and Clip
 * describes a clip with an optional end event and final active flag. Objects built inactive stay
 * hidden until game code enables them.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the Play scene in code, as the scene file does in Unity: every object and field that the
/// scripts read. World units: the camera shows 5.625 x 10 around the origin, 128 pixels a unit.
/// UI objects stand at screen pixels.
/// </summary>
public static class PlayScene
{
  public static void Build()
  {
    GameObject camera = Make("Main Camera", null, 0, 0);
    // Camera.main finds the camera by this tag, and BallScript uses it to tell when a thrown ball
    // has left the view.
    camera.tag = "MainCamera";
    camera.AddComponent<Camera>().orthographicSize = 5;

    // managers first: their Awake and Start come before the others'
    GameController gc = Make("GameController", null, 0, 0).AddComponent<GameController>();
    GameObject sound = Make("SoundManager", null, 0, 0);
    SoundManager sm = sound.AddComponent<SoundManager>();

    // Each public AudioSource field of SoundManager gets its own child object named after the
    // field, so a playing sound prints that field's name, such as "kick" or "goalkeeper".
    foreach (FieldInfo field in typeof(SoundManager).GetFields())
    {
      if (field.FieldType == typeof(AudioSource))
      {
        field.SetValue(sm, Make(field.Name, sound, 0, 0).AddComponent<AudioSource>());
      }
    }

    Make("GameCenter", null, 0, 0).AddComponent<GameCenter>().leaderboardId = "free_kick_best";
    Make("AdsControl", null, 0, 0).AddComponent<AdsControl>().gameId = "free_kick";
    Make("EventSystem", null, 0, 0).AddComponent<EventSystem>();

    // UIManager and the wheel's Animation share one always-active object, so that the end event of
    // a wheel clip reaches PrepareToCheckGift.
    GameObject canvas = MakeUI("UIManager", null, 0, 0, 0, 0);
    UIManager ui = canvas.AddComponent<UIManager>();
    ui.wheel = canvas.AddComponent<Animation>();

    foreach (string clip in new[] { "fortune_wheel_up_1", "fortune_wheel_up_2", "fortune_wheel_down_1", "fortune_wheel_down_2" })
    {
      // Clips whose names end in "1" last 3 s and the others 3.5 s. Each fires PrepareToCheckGift
      // on the frame its time reaches its length.
      ui.wheel.AddClip(Clip(clip.EndsWith("1") ? 3 : 3.5f, null, "PrepareToCheckGift"), clip);
    }

    BuildField(gc);
    BuildMenus(ui, canvas);
  }

  private static void BuildField(GameController gc)
  {
    gc.minForceThrowBall = 10;
    gc.maxForceThrowBall = 15;
    gc.forceTorqueBall = 5;
    // The spawn point matches the y of -3.5 at which the balls are built, and BallScript.OnDisable
    // returns a hidden ball here.
    gc.positionSpawnBall = new Vector3(0, -3.5f, 0);
    gc.ballShadow = Make("BallShadow", null, 0, -3.8f, false);
    gc.ballsArray = new GameObject[3];

    for (int i = 0; i < gc.ballsArray.Length; i++)
    {
      // Three pooled balls, all built inactive; enabling one shows the shadow through
      // BallScript.OnEnable.
      GameObject ball = Make("Ball", null, 0, -3.5f, false);
      ball.tag = "Ball";
      ball.AddComponent<SpriteRenderer>();
      ball.AddComponent<Rigidbody2D>();
      ball.AddComponent<CircleCollider2D>().radius = 0.35f;
      ball.AddComponent<Animation>().AddClip(Clip(1), "ball");
      ball.AddComponent<BallScript>();
      gc.ballsArray[i] = ball;
    }

    // the goal at x 0, so that mode 2's targets stand at -1.45 and 1.45
    GameObject goal = Make("Goal", null, 0, 3);
    gc.net = Make("Net", goal, 0, 0).AddComponent<SpriteRenderer>();
    gc.targetArray = new GameObject[4];

    for (int i = 0; i < gc.targetArray.Length; i++)
    {
      // Four targets, each with its Whole child showing and its Broken child hidden.
      // BallScript.BreakTarget swaps the two, and Host.Screen reports "broken" from the second.
      GameObject target = Make("Target", goal, 0, 0);
      target.AddComponent<CircleCollider2D>().radius = 0.45f;
      TargetScript script = target.AddComponent<TargetScript>();
      script.targetChild = Make("Whole", target, 0, 0);
      script.brokenTarget = Make("Broken", target, 0, 0, false);
      // The shadow has no parent, so it is a separate world object at y 2.4, not a child of the
      // target.
      script.shadow = Make("TargetShadow", null, 0, 2.4f);
      script.minXPos = -1.8f;
      script.maxXPos = 1.8f;
      script.minYPos = -0.4f;
      script.maxYPos = 0.4f;
      gc.targetArray[i] = target;
    }

    // the keeper stands between the ball and the goal
    gc.goalKeeper = Make("GoalKeeper", null, 0, 2);
    gc.goalKeeper.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("HD/goalkeeperObjects/goalkeeperObject0");
    gc.goalKeeper.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.6f);
    gc.goalKeeper.AddComponent<Animation>().AddClip(Clip(0.5f), "goalkeeper_appear");
    GoalKeeper keeper = gc.goalKeeper.AddComponent<GoalKeeper>();
    keeper.minXPos = -1.5f;
    keeper.maxXPos = 1.5f;

    // The star starts hidden; BallScript hides it again when a thrown ball collects it.
    gc.star = Make("Star", null, 0, 0.5f, false);
    gc.star.AddComponent<CircleCollider2D>().radius = 0.3f;

    gc.scoreArray = new TextMesh[3];

    for (int i = 0; i < gc.scoreArray.Length; i++)
    {
      GameObject popup = Make("ScorePopup", null, 0, 0, false);
      Animation anim = popup.AddComponent<Animation>();
      // Assigning the clip to anim.clip makes the Animation play it whenever the popup is enabled.
      // Its false end flag hides the popup again 0.6 s later.
      anim.AddClip(anim.clip = Clip(0.6f, false), "score_popup");
      gc.scoreArray[i] = Label("ScoreText", popup);
    }

    gc.scoreInGame = Label("Score", null);
    gc.timer = Make("Timer", null, 0, 4.5f);
    gc.secondText = Label("Seconds", gc.timer);
    // The clock starts out showing 20:00.
    gc.secondText.text = "20";
    gc.milisecondText = Label("Milliseconds", gc.timer);
    gc.milisecondText.text = "00";
  }

  private static void BuildMenus(UIManager ui, GameObject canvas)
  {
    ui.starTextArray = new Text[3];
    ui.musicAndSound = new[] { Art("HD/sound/MusicOnSoundOn"), Art("HD/sound/MusicOffSoundOn"), Art("HD/sound/MusicOnSoundOff"), Art("HD/sound/MusicOffSoundOff") };
    ui.soundBtn = MakeImage("SoundButton", canvas, "HD/sound/MusicOnSoundOn");

    GameObject startMenu = MakeUI("StartMenu", canvas, 0, 0, 0, 0);
    ui.startMenuAnim = startMenu.AddComponent<Animation>();
    // Fading out ends with the start menu inactive, while fading in leaves the active flag as it
    // is.
    ui.startMenuAnim.AddClip(Clip(0.5f, false), "start_menu_fade_out");
    ui.startMenuAnim.AddClip(Clip(0.5f), "start_menu_fade_in");
    ui.playInStartMenuBtn = MakeImage("PlayButton", startMenu, "HD/ui/Play").gameObject;
    ui.bestScore = MakeUI("BestScore", startMenu, 0, 0, 0, 0, false);
    ui.bestScoreText = MakeText("BestScoreText", ui.bestScore);
    // Three star counters, in the start, customize and wheel menus; Host.Screen prints only index
    // 0.
    ui.starTextArray[0] = MakeText("Stars", startMenu);

    ui.ballAccount = MakeUI("BallAccount", canvas, 0, 0, 0, 0);
    ui.activeBall = new GameObject[3];

    for (int i = 0; i < ui.activeBall.Length; i++)
    {
      ui.activeBall[i] = MakeImage("Life", ui.ballAccount, "HD/ui/Life").gameObject;
    }

    ui.resetGameBtn = MakeImage("ResetButton", canvas, "HD/ui/Reset").gameObject;
    // MakeImage always builds active objects, so a button that starts hidden is switched off
    // afterwards.
    ui.resetGameBtn.SetActive(false);
    ui.pauseMenu = MakeUI("PauseMenu", canvas, 0, 0, 0, 0, false);
    ui.gameModesMenu = MakeUI("GameModesMenu", canvas, 0, 0, 0, 0, false);
    ui.bestScoreMode1Text = MakeText("BestMode1", ui.gameModesMenu);
    ui.bestScoreMode2Text = MakeText("BestMode2", ui.gameModesMenu);

    ui.customizeMenu = MakeUI("CustomizeMenu", canvas, 0, 0, 0, 0, false);
    ui.starTextArray[1] = MakeText("Stars", ui.customizeMenu);
    ui.colorChangeTab = new[] { new Color(1, 0.3f, 0.3f), new Color(0.3f, 0.6f, 1) };
    ui.tabsInCustomizeMenu = new[] { MakeImage("TabBalls", ui.customizeMenu, null), MakeImage("TabKeepers", ui.customizeMenu, null), MakeImage("TabNets", ui.customizeMenu, null) };
    ui.tabBalls = MakeUI("Balls", ui.customizeMenu, 0, 0, 0, 0);
    ui.tabKeepers = MakeUI("Keepers", ui.customizeMenu, 0, 0, 0, 0, false);
    ui.tabNets = MakeUI("Nets", ui.customizeMenu, 0, 0, 0, 0, false);
    // Balls and nets show their own art on item 1 and a lock on the rest. Keepers pass null, so
    // all 12 of them show the lock.
    ui.ballsInTabBalls = Items(ui.tabBalls, 39, "HD/balls/Ball0");
    ui.keepersInTabKeepers = Items(ui.tabKeepers, 12, null);
    ui.netsInTabNets = Items(ui.tabNets, 6, "HD/net/Net0");

    // The wheel: slot 0 ends each spin at the screen centre, under the middle piece.
    ui.fortuneWheelMenu = MakeUI("FortuneWheelMenu", canvas, 0, 0, 0, 0, false);
    ui.starTextArray[2] = MakeText("Stars", ui.fortuneWheelMenu);
    ui.questionsSprite = new[] { Art("HD/wheel/Question0"), Art("HD/wheel/Question1"), Art("HD/wheel/Question2") };
    WheelPart("WheelBase", ui.fortuneWheelMenu, 360, 640, 600);
    ui.wheelObjs = new Image[5];

    for (int i = 0; i < ui.wheelObjs.Length; i++)
    {
      // Slot 0 sits at the centre (360, 640), and the others 180 px off: slot 1 at (180, 460), 2
      // at (540, 460), 3 at (180, 820) and 4 at (540, 820).
      float x = i == 0 ? 360 : 360 + (i % 2 == 0 ? 180 : -180);
      float y = i == 0 ? 640 : 640 + (i > 2 ? 180 : -180);
      ui.wheelObjs[i] = WheelPart("WheelSlot", ui.fortuneWheelMenu, x, y, 150).GetComponent<Image>();
    }

    // Built after the slots, on the same centre as the base.
    WheelPart("WheelMiddle", ui.fortuneWheelMenu, 360, 640, 80);

    // The notify panel is a child of the wheel menu, so it is hidden whenever the wheel menu is.
    ui.notify = MakeUI("Notify", ui.fortuneWheelMenu, 0, 0, 0, 0, false);
    ui.notifyText = MakeText("NotifyText", ui.notify);
    ui.giftImage = MakeImage("Gift", ui.notify, null);
    ui.notifyBtns = new[] { MakeImage("PlayNow", ui.notify, "HD/ui/PlayNow").gameObject, MakeImage("Exit", ui.notify, "HD/ui/Exit").gameObject };
  }

  // A tab's items, named "1".., each with its check mark as child 0; locked ones show a lock.
  private static Image[] Items(GameObject tab, int count, string firstArt)
  {
    Image[] items = new Image[count];

    for (int i = 0; i < count; i++)
    {
      // Items are named "1" to count; for count 6 that is "1" to "6".
      items[i] = MakeImage((i + 1) + "", tab, i == 0 && firstArt != null ? firstArt : "HD/ui/Locked");
      MakeImage("Check", items[i].gameObject, "HD/ui/Check").gameObject.SetActive(false);
    }

    return items;
  }

  private static GameObject WheelPart(string name, GameObject parent, float x, float y, float size)
  {
    GameObject part = MakeUI(name, parent, x, y, size, size);
    part.tag = "Wheel";
    part.AddComponent<Image>();
    return part;
  }

  private static AnimationClip Clip(float length, bool? activeAtEnd = null, string endEvent = null)
  {
    // A null activeAtEnd leaves the object's active flag untouched when the clip ends.
    AnimationClip clip = new AnimationClip { length = length, activeAtEnd = activeAtEnd };

    if (endEvent != null)
    {
      clip.events = new[] { new AnimationEvent { time = length, functionName = endEvent } };
    }

    return clip;
  }

  private static Sprite Art(string path)
  {
    // A null path gives no sprite, which Host.Screen prints as "-".
    return path == null ? null : Resources.Load<Sprite>(path);
  }

  private static GameObject Make(string name, GameObject parent, float x, float y, bool active = true)
  {
    GameObject go = new GameObject(name);
    Place(go, parent, x, y, active);
    return go;
  }

  private static GameObject MakeUI(string name, GameObject parent, float x, float y, float width, float height, bool active = true)
  {
    GameObject go = new GameObject(name, typeof(RectTransform));
    Place(go, parent, x, y, active);
    ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
    return go;
  }

  private static void Place(GameObject go, GameObject parent, float x, float y, bool active)
  {
    // The parent is set before localPosition, so x and y are relative to the parent, or world
    // coordinates for a root object.
    go.transform.parent = parent == null ? null : parent.transform;
    go.transform.localPosition = new Vector3(x, y, 0);
    go.SetActive(active);
  }

  private static Image MakeImage(string name, GameObject parent, string art)
  {
    Image image = MakeUI(name, parent, 0, 0, 0, 0).AddComponent<Image>();
    image.sprite = Art(art);
    return image;
  }

  private static Text MakeText(string name, GameObject parent)
  {
    return MakeUI(name, parent, 0, 0, 0, 0).AddComponent<Text>();
  }

  private static TextMesh Label(string name, GameObject parent)
  {
    GameObject go = Make(name, parent, 0, 0);
    go.AddComponent<Renderer>();
    return go.AddComponent<TextMesh>();
  }
}
