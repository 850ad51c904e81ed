using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
/// <summary>
/// Scene-wide UI controller reached through Instance. It reads and writes the PlayerPrefs keys
/// StarAmount, BestMode1/2, Choose*, status*, Music and Sound, and sets GameController's Paused
/// flag together with Time.timeScale.
/// </summary>
public class UIManager : MonoBehaviour
{
    //components
    PointerEventData pointer;// tra ve vi tri 2d cua touch tren man hinh
    List<RaycastResult> raycastResult;
    List<Sprite> allSprite;
    bool canRotate;// kiem tra xem co duoc phep quay cay banh xe hay khong ?
    bool rotateWheel;// banh xe vong quay hay chua
    Vector2 currentSwipe;
    Vector2 firstTouchPos;// vi tri cham dau tien
    bool touchOnWheel;// cham dau tien nam tren banh xe
    Vector2 secondTouchPos;// vi tri move laen
    int[] indexDuplicate;

    public static UIManager Instance = null;
    public GameObject ballAccount;
    public GameObject playInStartMenuBtn;
    public GameObject resetGameBtn;
    public GameObject bestScore;
    public GameObject pauseMenu;
    public GameObject gameModesMenu;
    public GameObject fortuneWheelMenu;
    public GameObject customizeMenu;
    public GameObject tabBalls;
    public GameObject tabKeepers;
    public GameObject tabNets;
    public GameObject[] activeBall;

    public Animation startMenuAnim;
    public Text bestScoreText;
    public Text bestScoreMode1Text;
    public Text bestScoreMode2Text;
    public Text[] starTextArray;// 3 cai diem sao
    public Color[] colorChangeTab;// 2 mau 1 mau hien thi mau do thi
    public Image[] tabsInCustomizeMenu;
    public Image[] ballsInTabBalls;
    public Image[] keepersInTabKeepers;
    public Image[] netsInTabNets;
    public Sprite[] ballsSprite;
    public Sprite[] keepersSprite;
    public Sprite[] keeperObjsSprite;
    public Sprite[] netsSprite;
    public Sprite[] netObjsSprite;
    public Sprite[] questionsSprite;
    public Image[] wheelObjs;
    public Animation wheel;
    public GameObject notify;
    public Text notifyText;
    public Image giftImage;
    public GameObject[] notifyBtns;
    public Image soundBtn;
    public Sprite[] musicAndSound;





    void Awake()
    {
        // tao instance de de dung bien string o script khac
        if (Instance == null)
        {
            // The first UIManager to wake becomes Instance; a later one destroys its own object.
            Instance = this;
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
        }
        //option giup cai dat fps max o device
        Application.targetFrameRate = 60;
        // set up game se co 1000 sao lan dau
        if (PlayerPrefs.GetInt("First") == 0)
        {
            // Runs only while "First" is 0 or absent, so the 1000-star grant happens once per
            // saved data set.
            PlayerPrefs.SetInt("StarAmount", 1000);
            PlayerPrefs.SetInt("First", 1);
        }
    }





    void Start()
    {
        // neu mode 1 (standard) thi bat qua bong
        if (GameController.Instance.ModeInGame == 1)
        {
            // Mode 1 shows ballAccount. Mode 2 hides it and shows the reset button, and other
            // modes change neither.
            ballAccount.SetActive(true);
            // nếu là dual players thì hủy dòng thông qua qua bóng
        }
        else if (GameController.Instance.ModeInGame == 2)
        {
            ballAccount.SetActive(false);
            resetGameBtn.SetActive(true);
        }
        // set up list sprite
        SetUp();
        // nhung dung cu ban banh xe
        pointer = new PointerEventData(EventSystem.current);
        raycastResult = new List<RaycastResult>();
        // Holds the allSprite indices shown on the wheel so ResetWheel and CheckDirection avoid
        // repeats; there is one entry per wheel image.
        indexDuplicate = new int[wheelObjs.Length];
        // Each wheel clip is sped up 100000 times by dividing by 0.00001. During a spin
        // CheckDirection runs time at 0.00001, so 0.00001 × 100000 = 1 plays the clips at normal
        // speed while gameplay stays all but frozen.
        wheel["fortune_wheel_up_1"].speed /= 0.00001f;
        wheel["fortune_wheel_up_2"].speed /= 0.00001f;
        wheel["fortune_wheel_down_2"].speed /= 0.00001f;
        wheel["fortune_wheel_down_1"].speed /= 0.00001f;
    }





    /// <summary>
    /// Order matters: sprite arrays load before the tabs and GetAllSprite read them, and the
    /// default unlocks are written before the tabs check status keys.
    /// </summary>
    void SetUp()
    {
        // đặt 2 ô default chọn bóng và quả bóng đã mở, nếu trường hợp người chơi xóa data đều có cái mở
        PlayerPrefs.SetInt("statusBall0", 1);
        // Ball 0 and net 0 are re-unlocked on every start, matching the default ChooseBall and
        // ChooseNet of 1 (type 1 = index 0). No keeper is unlocked here.
        PlayerPrefs.SetInt("statusNet0", 1);
        // setup coin
        SetUpStarAmout();
        // 39 tam hinh qua bong
        SetUpSprites(ref ballsSprite, 39, "HD/balls/Ball");
        // load tam hinh thu mon
        SetUpSprites(ref keepersSprite, 12, "HD/goalkeepers/Keeper");
        // keepers trong tap khung thu mon
        SetUpSprites(ref keeperObjsSprite, 12, "HD/goalkeeperObjects/goalkeeperObject");
        // load tam hinh snet
        SetUpSprites(ref netsSprite, 6, "HD/net/Net");
        // set tam hinh trong tap khung goal
        SetUpSprites(ref netObjsSprite, 6, "HD/netObjects/net");
        // set chuc nang tabs (tren man hinh thay dổi ball keeper net)
        SetUpTabBalls();
        SetUpTabKeepers();
        SetUpTabNets();
        // set up ban get duoc
        bestScoreMode1Text.text = PlayerPrefs.GetInt("BestMode1", 0) + "";
        // Best scores show 0 when nothing is saved.
        bestScoreMode2Text.text = PlayerPrefs.GetInt("BestMode2", 0) + "";
        // lay hinh sprite
        GetAllSprite();
        // set up am thanh
        SetUpSound();
    }





    /// <summary>
    /// Maps the saved flags (default 1) to the button sprite: [0] both on, [1] music off, [2] sound
    /// off, [3] both off. SoundBtn_Onclick relies on the same order. Values other than 0 or 1 match
    /// no branch.
    /// </summary>
    void SetUpSound()
    {
        if (PlayerPrefs.GetInt("Music", 1) == 1 && PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            soundBtn.sprite = musicAndSound[0];
            SoundManager.Instance.SetUpMusicAndSound(true, true);
        }
        else if (PlayerPrefs.GetInt("Music", 1) == 0 && PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            soundBtn.sprite = musicAndSound[1];
            SoundManager.Instance.SetUpMusicAndSound(false, true);
        }
        if (PlayerPrefs.GetInt("Music", 1) == 1 && PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            soundBtn.sprite = musicAndSound[2];
            SoundManager.Instance.SetUpMusicAndSound(true, false);
        }
        if (PlayerPrefs.GetInt("Music", 1) == 0 && PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            soundBtn.sprite = musicAndSound[3];
            SoundManager.Instance.SetUpMusicAndSound(false, false);
        }
    }






    // phần set up hiển thị số sao
    public void SetUpStarAmout()
    {
        int amout = PlayerPrefs.GetInt("StarAmount", 0);
        // Every label in starTextArray shows the same balance.
        for (int i = starTextArray.Length - 1; i >= 0; i--)
        {
            starTextArray[i].text = "x " + amout;
        }
    }




    // add them 20 ngôi sao
    public void AddMoreStarAmout()
    {

        int amout = PlayerPrefs.GetInt("StarAmount", 0);
        amout += 20;
        for (int i = starTextArray.Length - 1; i >= 0; i--)
        {
            starTextArray[i].text = "x " + amout;
        }
        // Labels update before the new total is saved, and 20 is added per call with no cap.
        PlayerPrefs.SetInt("StarAmount", amout);
    }




    // setup hinh
    void SetUpSprites(ref Sprite[] spriteArray, int length, string path)
    {
        // Replaces the passed array. length must match the tab image arrays, since the tabs index
        // these by position. For example, path "HD/balls/Ball" with i = 5 loads "HD/balls/Ball5";
        // a missing asset leaves that entry null.
        spriteArray = new Sprite[length];
        for (int i = 0; i < length; i++)
        {
            string fullPath = path + i;
            spriteArray[i] = Resources.Load<Sprite>(fullPath);
        }
    }




    // setup phan hien thi ball trong tap balk
    void SetUpTabBalls()
    {
        // ChooseBall holds a 1-based type, and the tab image whose name equals that number gets
        // the check mark. The default of 1 pairs with statusBall0, which SetUp forces on.
        string ballName = PlayerPrefs.GetInt("ChooseBall", 1) + "";
        for (int i = ballsInTabBalls.Length - 1; i >= 0; i--)
        {
            // khong co tam hinh 0
            if (i != 0)
            {
                // Slot 0 is always unlocked and keeps the sprite it has in the scene. Other slots
                // change sprite only once their status is 1, and are never switched back here.
                string status = "statusBall" + i;
                if (PlayerPrefs.GetInt(status, 0) == 1)
                {
                    ballsInTabBalls[i].sprite = ballsSprite[i];
                }
            }
            // set check mark nho luc Play
            if (ballsInTabBalls[i].name != ballName)
            {
                ballsInTabBalls[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                ballsInTabBalls[i].transform.GetChild(0).gameObject.SetActive(true);
                // The chosen ball sprite goes on every ball in GameController.ballsArray.
                for (int j = GameController.Instance.ballsArray.Length - 1; j >= 0; j--)
                {
                    GameController.Instance.ballsArray[j].GetComponent<SpriteRenderer>().sprite = ballsSprite[i];
                }
            }
        }
    }



    // setup phan hien thi ball trong tap keeper
    void SetUpTabKeepers()
    {
        // With the default ChooseKeeper of 0, only a keeper image named "0" gets the check mark.
        string keeperName = PlayerPrefs.GetInt("ChooseKeeper", 0) + "";
        for (int i = keepersInTabKeepers.Length - 1; i >= 0; i--)
        {
            string status = "statusKeeper" + i;
            if (PlayerPrefs.GetInt(status, 0) == 1)
            {
                keepersInTabKeepers[i].sprite = keepersSprite[i];
            }
            // set check mark nho luc Play
            if (keepersInTabKeepers[i].name != keeperName)
            {
                keepersInTabKeepers[i].transform.GetChild(0).gameObject.SetActive(false);
            } else
            {
                keepersInTabKeepers[i].transform.GetChild(0).gameObject.SetActive(true);
                // The in-game goalkeeper takes keeperObjsSprite, while the tab shows
                // keepersSprite.
                GameController.Instance.goalKeeper.GetComponent<SpriteRenderer>().sprite = keeperObjsSprite[i];
            }
        }
    }


    
    // setup net
    void SetUpTabNets()
    {
        string netName = PlayerPrefs.GetInt("ChooseNet", 1) + "";
        for (int i = netsInTabNets.Length - 1; i >= 0; i--)
        {
            // khong co tam hinh 0
            if (i != 0)
            {
                string status = "statusNet" + i;
                if (PlayerPrefs.GetInt(status, 0) == 1)
                {
                    netsInTabNets[i].sprite = netsSprite[i];
                }
            }
            // set check mark nho luc Play
            if (netsInTabNets[i].name != netName)
            {
                netsInTabNets[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                netsInTabNets[i].transform.GetChild(0).gameObject.SetActive(true);
                // The in-game net takes netObjsSprite, while the tab shows netsSprite.
                GameController.Instance.net.sprite = netObjsSprite[i];
            }
        }
    }



    // get het tat ca cac tam hinh cua cac bóng niệu
    void GetAllSprite()
    {
        // Filled from the highest index down. With the counts in SetUp, allSprite holds 39 + 12 +
        // 6 = 57 sprites: [0] is ballsSprite[38], [38] ballsSprite[0], [39..50] keepers and
        // [51..56] nets. It must run after the sprite arrays are loaded.
        allSprite = new List<Sprite>();

        for (int i = ballsSprite.Length - 1; i >= 0; i--)
        {
            allSprite.Add(ballsSprite[i]);
        }

        for (int i = keepersSprite.Length - 1; i >= 0; i--)
        {
            allSprite.Add(keepersSprite[i]);
        }

        for (int i = netsSprite.Length - 1; i >= 0; i--)
        {
            allSprite.Add(netsSprite[i]);
        }
    }






    // tat bong tai vi tri index
    public void InActiveBall(int index)
    {
        activeBall[index].SetActive(false);
    }
    // bat lai tat ca cac bong
    public void ActiveAllBAll()
    {
        for (int i = activeBall.Length - 1; i >= 0; i--)
        {
            activeBall[i].SetActive(true);
        }
    }
    // goi ham khi game ket thuc
    public void GameOverShow()
    {
        // hien men before play
        startMenuAnim.gameObject.SetActive(true);
        // an nut play o tren man hinh before play
        playInStartMenuBtn.SetActive(false);
        // goi ham show quang cao (interstitail ads)
        AdsControl.Instance.showAds();
        // lay set diem muc cao tu seta player o mode standard
        if (GameController.Instance.ModeInGame == 1)
        {                                                       
            bestScoreText.text = PlayerPrefs.GetInt("BestMode1", 0) + "";
        }
        // lay set diem muc cao tu seta player o mode timechallenge
        else if (GameController.Instance.ModeInGame == 2)
        {                                                       
            bestScoreText.text = PlayerPrefs.GetInt("BestMode2", 0) + "";
        }
        // bat diem muc cao
        bestScore.SetActive(true);
        // play animation before play
        startMenuAnim.Play("start_menu_fade_in");
    }

    // Update is called once per frame
    void Update()
    {
        // neu menu fortuneWheelMenu active, banh xe duoc phep quay, le so luong sao lon hon 100
        if (fortuneWheelMenu.activeInHierarchy && canRotate && PlayerPrefs.GetInt("StarAmount", 0) >= 100)
        {
            // detect user dau tien cham vao man hinh
            if (Input.GetMouseButtonDown(0))
            {
                touchOnWheel = false;
                // lay vi tri 2d cua chuot
                pointer.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                // RaycastAll tu vi tri eventsystem
                EventSystem.current.RaycastAll(pointer, raycastResult);
                // RaycastAll clears and refills the shared list, sorted so [0] is the topmost UI
                // hit. The swipe start is recorded only when that hit has the Wheel tag, and only
                // such a press spins the wheel on release.
                if (raycastResult.Count != 0)
                {
                    // set vi tri cham dau tien (ma mui ten swipe xac dinh banh xe quay len, xuong
                    if (raycastResult[0].gameObject.tag == "Wheel")
                    {
                        firstTouchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                        touchOnWheel = true;
                    }
                }
            }
            // Mouse button 0 also reports single touches on mobile by default. The 100-star gate
            // above matches what DecreaseStar takes.
            if (Input.GetMouseButtonUp(0) && touchOnWheel)
            {
                touchOnWheel = false;
                CheckDirection();
            }
        }
    }
    // set them thoi gian (wwaite for seconds) de tao dieu kien cho selectedSlice duoc thay doi (ca 2 deu thuoc meothod ben duoi)
    public void PrepareToCheckGift()
    {
        // The wait in WaiteforeCheckGift is realtime because timeScale is 0.00001 during a spin. A
        // scaled 0.5 s wait would take 0.5 / 0.00001 = 50000 s.
        StartCoroutine(WaiteforeCheckGift());
    }
    // set them thoi gian de tao dieu kien cho selectedSlice duoc thay doi
    public IEnumerator WaiteforeCheckGift()
    {
        // tao delay 0.5s
        yield return new WaitForSecondsRealtime(0.5f);
        //bat dua vao
        CheckGift();
    }
    /// <summary>
    /// Stars are charged before the hit test, so 100 are taken whatever the centre raycast finds,
    /// even when the item is already owned.
    /// </summary>
    public void CheckGift()
    {
        // goi ham giam sao
        DecreaseStar();
        // set up star text
        SetUpStarAmout();
        // raycast tu giua man hinh
        pointer.position = new Vector2(Screen.width / 2, Screen.height / 2);
        // raycast tat ca
        EventSystem.current.RaycastAll(pointer, raycastResult);
        // The prize is raycastResult[1], the second hit at screen centre; the first is taken as
        // the wheel's middle piece. A hit named Slice holds the prize image as child 1; any other
        // hit is taken to be the image itself.
        if (raycastResult.Count != 0)
        {
            // lan dau tien cham vao thi raycast cham vao o giua banh xe
            // tim toi slice cua fortune wheel
            if (raycastResult[1].gameObject.name == "Slice")
            {
                // string status vai tro nhu key trong get key-value trong playerpref (status + ten hinh anh)
                string status = "status" + raycastResult[1].gameObject.transform.GetChild(1).GetComponent<Image>().sprite.name;
                // set hinh chien thang
                giftImage.sprite = raycastResult[1].gameObject.transform.GetChild(1).GetComponent<Image>().sprite;
                // co status neu = 0 (chua mo) thi ghi vao playerpref key status, state =-= 1 (mo khoa)
                if (PlayerPrefs.GetInt(status, 0) == 0)
                {
                    // The key is "status" plus the sprite name. For example, Ball5 gives
                    // statusBall5, the same key SetUpTabBalls reads for slot 5 and
                    // BallBtn_Onclick(6) checks.
                    PlayerPrefs.SetInt(status, 1);
                    // noti
                    SetNotify("NEW!", true, true, true);
                    // am tthanh
                    SoundManager.Instance.gift.Play();
                }
                else
                {
                    SetNotify("OWNED!", false, false, true);
                    // am tthanh
                    SoundManager.Instance.noGift.Play();
                }
            }
            // costraint group muc dich raycast cai khac ngoai slice ra
            else
            {
                // do khac slice nen phai getComponent<image> get luon sprite
                string status = "status" + raycastResult[1].gameObject.GetComponent<Image>().sprite.name;
                // set hinh chien thang
                giftImage.sprite = raycastResult[1].gameObject.GetComponent<Image>().sprite;
                // co status neu = 0 (chua mo) thi ghi vao playerpref key status, state =-= 1 (mo khoa)
                if (PlayerPrefs.GetInt(status, 0) == 0)
                {
                    PlayerPrefs.SetInt(status, 1);
                    // noti (don gian dong mo popup)
                    SetNotify("NEW!", true, true, true);
                    // am tthanh
                    SoundManager.Instance.gift.Play();
                }
                else
                {
                    SetNotify("OWNED!", false, false, true);
                    // am tthanh
                    SoundManager.Instance.noGift.Play();
                }
            }
        }
    }
    // giam 100 sao khi quay banh xe
    void DecreaseStar()
    {
        // No floor is applied here; Update allows a swipe only with at least 100 stars.
        int amout = PlayerPrefs.GetInt("StarAmount", 0);
        amout -= 100;
        PlayerPrefs.SetInt("StarAmount", amout);
    }
    // thiet lap popup trung thuong
    void SetNotify(string text, bool showFirstBtn, bool showSecondBtn, bool showNotify)
    {
        // An OWNED result hides both buttons.
        notifyText.text = text;
        notifyBtns[0].SetActive(showFirstBtn);
        notifyBtns[1].SetActive(showSecondBtn);
        notify.SetActive(showNotify);
    }
    /// <summary>
    /// Called on release. Only the sign of the normalized swipe's y matters: up plays one of the
    /// two up clips and down one of the two down clips, each picked 50/50. A swipe with y exactly 0
    /// starts no spin and leaves canRotate true.
    /// </summary>
    void CheckDirection()
    {
        // set vector2 di chuyển
        //vector2 di chuyen = vector cham dau tien - vector m up
        // mousepos chinh la Unity Input.MousePosition
        secondTouchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        // tinh do lon cua vector swipe
        currentSwipe = new Vector2(secondTouchPos.x - firstTouchPos.x, secondTouchPos.y - firstTouchPos.y);
        // A timeScale of 0, set when the wheel menu opened, is raised to 0.00001 next so the
        // legacy clips can advance.
        currentSwipe.Normalize();
        //neu thời gian ko chuyển đông thì
        if (Time.timeScale == 0)
        {
            // ko cho animation ko bị kẹt lại...chạy vô hạn
            Time.timeScale = 0.00001f;
        }
        //neu vuot hop le (y>0)
        if (currentSwipe.y > 0)
        {
            //khong cho bóng chạy vào wheel
            rotateWheel = true;
            // canRotate blocks further swipes until ExitBtn_Onclick re-enables it after 0.5 s.
            // rotateWheel blocks BackBtn3_Onclick until the popup is closed.
            canRotate = false;
            // quay len random animation
            if (Random.value >= 0.5f)
            {
                wheel.Play("fortune_wheel_up_1");
            }
            else
            {
                wheel.Play("fortune_wheel_up_2");
            }
        }
        //neu vuot hop le (y>0) nguoc lai
        else if (currentSwipe.y < 0)
        {
            rotateWheel = true;
            canRotate = false;
            // quay xuong random animation
            if (Random.value >= 0.5f)
            {
                wheel.Play("fortune_wheel_down_2");
            }
            else
            {
                wheel.Play("fortune_wheel_down_1");
            }
        }
        //for random balkkk
        bool duplicate = false;
        int index;
        // Re-rolls until the index is not one already recorded for slots 1 and up. allSprite must
        // hold more entries than indexDuplicate can rule out, or this loop never ends.
        do
        {
            // The float range is rounded to an index. With 57 sprites, 0..56 come out, but 0 and
            // 56 each get half the chance of the others, since only [0, 0.5) rounds to 0.
            duplicate = false;
            // random vuot biên index
            index = Mathf.RoundToInt(Random.Range(0f, allSprite.Count - 1));
            for (int i = indexDuplicate.Length - 1; i >= 0; i--)
            {
                if (indexDuplicate[i] == index)
                {
                    duplicate = true;
                    break;
                }
            }
        } while (duplicate);
        // Slot 0 swaps its question-mark sprite for the new pick; this index is not added to
        // indexDuplicate.
        wheelObjs[0].sprite = allSprite[index];
    }
    // khi nhan vao popup play now
    public void PLayBtnInPopup_Onclick()
    {
        string giftImageSpriteName = giftImage.sprite.name;
        // Splits the prize sprite name into letters and digits, e.g. "Keeper3" gives "Keeper" and
        // "3". The +1 below turns index 3 into type 4, which KeeperBtn_Onclick checks as
        // statusKeeper3, the key CheckGift just set.
        string nSpriteName = Regex.Replace(giftImageSpriteName, "[^a-zA-Z]", string.Empty);
        string indexSprite = Regex.Replace(giftImageSpriteName, "[^0-9]", string.Empty);
        if (nSpriteName == "Ball")
        {
            BallBtn_Onclick(int.Parse(indexSprite) + 1);
        }
        else if (nSpriteName == "Keeper")
        {
            KeeperBtn_Onclick(int.Parse(indexSprite) + 1);
        }
        else if (nSpriteName == "Net")
        {
            NetBtn_Onclick(int.Parse(indexSprite) + 1);
        }
        // dong thong bao
        notify.SetActive(false);
        // dong popup get item
        fortuneWheelMenu.SetActive(false);
        // Leaving through the popup closes the wheel, unpauses the game and restores normal time.
        rotateWheel = false;
        canRotate = false;
        GameController.Instance.Paused = false;
        Time.timeScale = 1f;
    }
    // nhan nut exit
    public void ExitBtn_Onclick()
    {
        SoundManager.Instance.click.Play();
        notify.SetActive(false);
        // The wheel is refilled and the tabs redrawn so a new unlock shows at once. timeScale is
        // left as it is, so the game stays paused.
        ResetWheel();
        rotateWheel = false;
        // set tabs ball, keeper, net sau khi ket thuc allow (lay gia tri)
        SetUpTabBalls();
        SetUpTabKeepers();
        SetUpTabNets();
        // allow banh xe quay sau 0.5s - giup cac animation ( quay, to nho) deu kets thuc
        StartCoroutine(WaitBeforeRotateWheel());
    }
    public void PlayBtn_Onclick()
    {
        // am thanh click nut
        SoundManager.Instance.click.Play();
        // doi len animation fade in
        startMenuAnim.Play("start_menu_fade_out");
        // hien so lan thu goal (xanh, do)
        GameController.Instance.scoreInGame.gameObject.SetActive(true);
    }
    // reset tai mode dual
    public void ResetBtn_Onclick()
    {
        // Ignored unless the mode-2 timer is running.
        if (GameController.Instance.RunTimer)
        {
            SoundManager.Instance.click.Play();
            StartCoroutine(GameController.Instance.ReSetMode_2());
        }
    }
    // khi nhan nut pause
    public void PauseBtn_Onclick()
    {
        // No pausing after game over. Paused and timeScale 0 are set together, and BackBtn_Onclick
        // clears both.
        if (!GameController.Instance.GameOver)
        {
            // am thanh khi nhan nut
            SoundManager.Instance.click.Play();
            GameController.Instance.Paused = true;
            Time.timeScale = 0f;
            pauseMenu.SetActive(true);
        }
    }
    public void BackBtn_Onclick()
    {
        SoundManager.Instance.click.Play();
        pauseMenu.SetActive(false);
        Time.timeScale = 1f;
        GameController.Instance.Paused = false;
    }
    public void CustomizeBtn_Onclick()
    {
        SoundManager.Instance.click.Play();
        pauseMenu.SetActive(false);
        customizeMenu.SetActive(true);
    }
    public void GameModesBtn_Onclick()
    {
        SoundManager.Instance.click.Play();
        pauseMenu.SetActive(false);
        gameModesMenu.SetActive(true);
    }
    public void BackBtn2_Onlick()
    {
        SoundManager.Instance.click.Play();
        gameModesMenu.SetActive(false);
        pauseMenu.SetActive(true);
    }
    public void FreeKickBtn_Onclick()
    {
        SoundManager.Instance.click.Play();
        // Already in mode 1, it just closes the menus and resumes. Otherwise it flags ChooseMode1
        // and reloads Play, resetting timeScale first because it is global and survives a scene
        // load.
        if (GameController.Instance.ModeInGame == 1)
        {
            Time.timeScale = 1f;
            GameController.Instance.Paused = false;
            gameModesMenu.SetActive(false);
            pauseMenu.SetActive(false);
            if (startMenuAnim.gameObject.activeInHierarchy)
            {
                startMenuAnim.gameObject.SetActive(false);
            }
            if (!GameController.Instance.scoreInGame.gameObject.activeInHierarchy)
            {
                GameController.Instance.scoreInGame.gameObject.SetActive(true);
            }
        }
        else if (GameController.Instance.ModeInGame == 2)
        {
            PlayerPrefs.SetInt("ChooseMode1", 1);
            Time.timeScale = 1f;
            SceneManager.LoadScene("Play");
        }
    }
    public void TimeChallengeBtn_Onclick()
    {
        SoundManager.Instance.click.Play();
        // Mirror of FreeKickBtn_Onclick for mode 2 and the ChooseMode2 flag.
        if (GameController.Instance.ModeInGame == 2)
        {
            Time.timeScale = 1f;
            GameController.Instance.Paused = false;
            gameModesMenu.SetActive(false);
            pauseMenu.SetActive(false);
            if (startMenuAnim.gameObject.activeInHierarchy)
            {
                startMenuAnim.gameObject.SetActive(false);
            }
            if (!GameController.Instance.scoreInGame.gameObject.activeInHierarchy)
            {
                GameController.Instance.scoreInGame.gameObject.SetActive(true);
            }
        }
        else if (GameController.Instance.ModeInGame == 1)
        {
            PlayerPrefs.SetInt("ChooseMode2", 1);
            Time.timeScale = 1f;
            SceneManager.LoadScene("Play");
        }
    }
    public void GameModesBtn2_Onclick()
    {
        // Pauses first; GameModesBtn_Onclick itself only swaps menus.
        GameController.Instance.Paused = true;
        Time.timeScale = 0f;
        GameModesBtn_Onclick();
    }
    public void GetItemsBtn_Onclick()
    {
        SoundManager.Instance.click.Play();
        // Opening the wheel pauses the game; a spin later lifts timeScale to 0.00001.
        GameController.Instance.Paused = true;
        Time.timeScale = 0f;

        ResetWheel();
        fortuneWheelMenu.SetActive(true);
        // allow banh xe quay sau 0.5s - giup cac animation ( quay, to nho) deu kets thuc
        StartCoroutine(WaitBeforeRotateWheel());
    }
    public void GetItemsBtn2_Onclick()
    {
        // Unlike GetItemsBtn_Onclick, this neither pauses nor changes timeScale.
        SoundManager.Instance.click.Play();
        ResetWheel();
        fortuneWheelMenu.SetActive(true);
        customizeMenu.SetActive(false);
        // allow banh xe quay sau 0.5s - giup cac animation ( quay, to nho) deu kets thuc
        StartCoroutine(WaitBeforeRotateWheel());
    }
    // ket thuc animation
    IEnumerator WaitBeforeRotateWheel()
    {
        // Realtime wait, since time is 0 or 0.00001 while the wheel menu is open.
        yield return new WaitForSecondsRealtime(0.5f);
        canRotate = true;
    }
    /// <summary>
    /// Resets rotation, puts questionsSprite[2] on slot 0 and fills slots 1..n-1 with distinct
    /// random sprites from allSprite. It needs allSprite and indexDuplicate, which are built in
    /// Start.
    /// </summary>
    void ResetWheel()
    {
        // reset rotate thanh ve 0
        wheel.gameObject.transform.rotation = Quaternion.identity;
        // tam hinh default khi mo runtime
        wheelObjs[0].sprite = questionsSprite[2];
        bool duplicate = false;
        // xoa cac index da chon de tranh trung hinh tren banh xe
        // -1 marks a free entry, so index 0 can still be picked.
        System.Array.Fill(indexDuplicate, -1);
        // slot counts up while i counts down. With 5 wheel images, slots 4..1 record their picks
        // in indexDuplicate[0..3].
        int slot = 0;
        //for neu chi den 4 tắm hình default thì không rolated
        for (int i = wheelObjs.Length - 1; i >= 1; i--)
        {
            // for random balkkk
            int index;
            do
            {
                duplicate = false;
                // random vuot biên index
                index = Mathf.RoundToInt(Random.Range(0f, allSprite.Count - 1));
                for (int j = indexDuplicate.Length - 1; j >= 0; j--)
                {
                    if (indexDuplicate[j] == index)
                    {
                        duplicate = true;
                        break;
                    }
                }
            } while (duplicate);
            wheelObjs[i].sprite = allSprite[index];
            indexDuplicate[slot] = index;
            slot++;
        }
    }
    // back don shinh banh xe cos sao
    public void BackBtn3_Onclick()
    {
        // Ignored while a spin is pending. The 0.00001 spin timeScale drops back to 0 on the way
        // to the customize menu.
        if (!rotateWheel)
        {
            // am thanh button
            SoundManager.Instance.click.Play();
            if (Time.timeScale != 0)
            {
                Time.timeScale = 0f;
            }
            // khong quay nua
            canRotate = false;
            fortuneWheelMenu.SetActive(false);
            customizeMenu.SetActive(true);
        }
    }
    // back mamin customize (dong tu banh xe co sao)
    public void BackBtn4_Onclick()
    {
        SoundManager.Instance.click.Play();
        customizeMenu.SetActive(false);
        // Closing customize resumes the game.
        Time.timeScale = 1;
        GameController.Instance.Paused = false;
    }
    /// <summary>
    /// colorChangeTab[0] marks the selected tab and [1] the others; each tab handler sets all
    /// three.
    /// </summary>
    public void TabBalls_Onclick()
    {
        SoundManager.Instance.click.Play();
        // ban dau hien thi tap balls(co mau do) 
        tabsInCustomizeMenu[0].color = colorChangeTab[0];
        // mau xanh (colorchange 1)
        tabsInCustomizeMenu[1].color = colorChangeTab[1];
        tabsInCustomizeMenu[2].color = colorChangeTab[1];
        SetTabs(true, false, false);
    }
    public void TabKeepers_Onclick()
    {
        SoundManager.Instance.click.Play();
        tabsInCustomizeMenu[1].color = colorChangeTab[0];
        tabsInCustomizeMenu[0].color = colorChangeTab[1];
        tabsInCustomizeMenu[2].color = colorChangeTab[1];
        SetTabs(false, true, false);
    }
    public void TabNets_Onclick()
    {
        SoundManager.Instance.click.Play();
        tabsInCustomizeMenu[2].color = colorChangeTab[0];
        tabsInCustomizeMenu[0].color = colorChangeTab[1];
        tabsInCustomizeMenu[1].color = colorChangeTab[1];
        SetTabs(false, false, true);
    }
    void SetTabs(bool showBalls, bool showKeepers, bool showNets)
    {
        tabBalls.SetActive(showBalls);
        tabKeepers.SetActive(showKeepers);
        tabNets.SetActive(showNets);
    }
    /// <summary>
    /// type is 1-based: NetBtn_Onclick(3) checks statusNet2, and the ball and keeper handlers do
    /// the same. Locked items are ignored; a valid pick is saved and the tab redrawn.
    /// </summary>
    public void NetBtn_Onclick(int type)
    {
        SoundManager.Instance.click.Play();
        string net = "statusNet" + (type - 1);
        if (PlayerPrefs.GetInt(net, 0) == 1)
        {
            // luu thiet lap da chon net ball(co dang status = 1, chọn currently bat)
            PlayerPrefs.SetInt("ChooseNet", type);
            // set up giao dien
            SetUpTabNets();
        }
    }
    public void BallBtn_Onclick(int type)
    {
        SoundManager.Instance.click.Play();
        string ball = "statusBall" + (type - 1);
        if (PlayerPrefs.GetInt(ball, 0) == 1)
        {
            // luu thiet lap da chon net ball(co dang status = 1, chọn currently bat)
            PlayerPrefs.SetInt("ChooseBall", type);
            // set up giao dien
            SetUpTabBalls();
        }
    }
    public void KeeperBtn_Onclick(int type)
    {
        SoundManager.Instance.click.Play();
        string keeper = "statusKeeper" + (type - 1);
        if (PlayerPrefs.GetInt(keeper, 0) == 1)
        {
            // luu thiet lap da chon net ball(co dang status = 1, chọn currently bat)
            PlayerPrefs.SetInt("ChooseKeeper", type);
            // set up giao dien
            SetUpTabKeepers();
        }
    }
    //khi click button sond(on, on) chuyen sang nut (on off), chuyen sang nut (off on) ...
    public void SoundBtn_Onclick()
    {
        SoundManager.Instance.click.Play();
        // The current sprite is the only state read. It cycles 0 → 1 → 2 → 3 → 0, saving the
        // matching flags, and any other sprite leaves everything unchanged.
        if (soundBtn.sprite == musicAndSound[0])
        {
            soundBtn.sprite = musicAndSound[1];
            PlayerPrefs.SetInt("Music", 0);
            PlayerPrefs.SetInt("Sound", 1);
            // tat am nhac
            SoundManager.Instance.SetUpMusicAndSound(false, true);
        }
        else if (soundBtn.sprite == musicAndSound[1])
        {
            soundBtn.sprite = musicAndSound[2];
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("Sound", 0);
            // tat sound
            SoundManager.Instance.SetUpMusicAndSound(true, false);
        }
        else if (soundBtn.sprite == musicAndSound[2])
        {
            soundBtn.sprite = musicAndSound[3];
            PlayerPrefs.SetInt("Music", 0);
            PlayerPrefs.SetInt("Sound", 0);
            // tat tien va tieng
            SoundManager.Instance.SetUpMusicAndSound(false, false);
        }
        else if (soundBtn.sprite == musicAndSound[3])
        {
            soundBtn.sprite = musicAndSound[0];
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("Sound", 1);
            // bat tien va tieng
            SoundManager.Instance.SetUpMusicAndSound(true, true);
        }
    }
}
