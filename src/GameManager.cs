/*
 * Runs the stage loop. Awake loads saved progress, and SetGame spawns a fresh player and resets
 * the camera, map, world bend and UI. While the static isPlay flag is set, Update counts play time
 * and bends the track every few seconds. Death chooses a continue or retry button from ad
 * readiness and isContinue, and Continue moves the player back to an earlier map segment and
 * resets moving obstacles. ClearStage saves progress, reveals newly earned baby corgis and shows
 * the next button after a delay. ResetStage and NextStageSet destroy the map children and the
 * player, wait a frame, then run SetGame again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it. Update only advances timers and bends the map while it
    /// is true, and StageClear and Death clear it.
    /// </summary>
    public static bool isPlay = false;

    public static bool pause = false;

    public static bool isContinue = false;
    /// <summary>
    /// Counts deaths across attempts. SetGame shows an interstitial once it reaches 3 and then
    /// zeroes it, and each continue takes 2 off.
    /// </summary>
    public static int isDeathCount;
    public static int clearStage;

    public float gameSpeed;                       // 게임 속도

    /// <summary>
    /// The stage being played, capped at 30 on load. It selects the meat prop and decides whether
    /// the ending star and button 3 appear.
    /// </summary>
    public int stage;   
    public float playTimer;  
    public float statePlayTime;
    [SerializeField] private UIManager uIManager;
    [SerializeField] private AdsManager adsManager;
    public SoundMnanger soundMnanger;

    [HideInInspector]
    public GameObject player;                     // 플레이어 오브젝트

 
    [SerializeField] private GameObject currentMap;



    [SerializeField] private CurvedWorld_Controller world_Controller;
    private float curvedTimer;
    [SerializeField] private float curvedX;
    [SerializeField] private float curvedY;
    private bool isCurved = false;

    [SerializeField] private GameObject playerOrigin;
    /// <summary>
    /// Babies are revealed in array order. SetGame and ClearStage enable the first N entries, and N
    /// grows by one every three cleared stages.
    /// </summary>
    [SerializeField] private GameObject[] babyCorgi = new GameObject[10];
    [SerializeField] private CreateMap createMap;
    [SerializeField] private CameraTracking cameraTracking;     
    [SerializeField] private ShowGoalDistance goalDistance;
    [SerializeField] private GameObject babyMeat;
    [SerializeField] private float babyAniTime;

    [SerializeField] private GameObject[] meatType = new GameObject[4];
    [SerializeField] private GameObject end_Star;
    private int mapGenIndex;

    private void Awake()
    {
        // Renders at half the native resolution, rounded down; for example, 1080x2340 becomes
        // 540x1170.
        Screen.SetResolution(Mathf.FloorToInt(Screen.width * 0.5f), Mathf.FloorToInt(Screen.height * 0.5f), false);
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Input.multiTouchEnabled = false;

        clearStage = UserData.GetClearStageIndex();
        stage = UserData.GetClearStageIndex();
        // Saved progress can pass the last stage. For example, a saved index of 31 gives stage 30
        // while clearStage keeps 31.
        if (stage > 30)
        {
            stage = 30;
        }
    }

    private void OnEnable()
    {
        StartCoroutine(SetGame());
    }

    public IEnumerator SetGame()
    {
        end_Star.SetActive(false);

        // Hides all four meat props, then shows one by stage band: 30 shows index 3, 23–29 index
        // 2, 15–22 index 1 and 6–14 index 0, while 5 or less shows none. For example, stage 17
        // falls into the stage > 14 branch and shows meatType[1].
        if (stage > 29)
        {
            for (int i = 0; i < meatType.Length; i++)
            {
                meatType[i].SetActive(false);
            }
            meatType[3].SetActive(true);
        }
        else if (stage > 22)
        {
            for (int i = 0; i < meatType.Length; i++)
            {
                meatType[i].SetActive(false);
            }
            meatType[2].SetActive(true);
        }
        else if (stage > 14)
        {
            for (int i = 0; i < meatType.Length; i++)
            {
                meatType[i].SetActive(false);
            }
            meatType[1].SetActive(true);
        }
        else if (stage > 5)
        {
            for (int i = 0; i < meatType.Length; i++)
            {
                meatType[i].SetActive(false);
            }
            meatType[0].SetActive(true);
        }
        else
        {
            for (int i = 0; i < meatType.Length; i++)
            {
                meatType[i].SetActive(false);
            }
        }

        // Starting at 4 cleared stages, one more baby is enabled per three stages. With ten
        // entries, 4 gives 1 baby, 16 gives 5 (Length - 5) and 31 gives all 10. Below 4 none are
        // enabled here, and this code never hides babies that are already shown.
        if (clearStage >= 31)
        {
            for (int i = 0; i < babyCorgi.Length; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage >= 28)
        {
            for (int i = 0; i < babyCorgi.Length - 1; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage >= 25)
        {
            for (int i = 0; i < babyCorgi.Length - 2; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage >= 22)
        {
            for (int i = 0; i < babyCorgi.Length - 3; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage >= 19)
        {
            for (int i = 0; i < babyCorgi.Length - 4; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage >= 16)
        {
            for (int i = 0; i < babyCorgi.Length - 5; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage >= 13)
        {
            for (int i = 0; i < babyCorgi.Length - 6; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage >= 10)
        {
            for (int i = 0; i < babyCorgi.Length - 7; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage >= 7)
        {
            for (int i = 0; i < babyCorgi.Length - 8; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage >= 4)
        {
            for (int i = 0; i < babyCorgi.Length - 9; i++)
            {
                babyCorgi[i].SetActive(true);
            }
        }



        mapGenIndex = 4;

        isContinue = false;
    
        yield return new WaitForFixedUpdate();

        // For example, the third death counted across retries triggers the ad call at the next
        // setup and resets the count.
        if (isDeathCount >= 3)
        {
            adsManager.ShowInad();
            isDeathCount = 0;
        }

        // A new player is cloned at every setup, and ResetStage and NextStageSet destroy the old
        // one. The name matters because MapElement and MapTool look the player up with
        // GameObject.Find("Player").
        player = Instantiate(playerOrigin);
        player.name = "Player";

        cameraTracking.Init(player);
        player.GetComponent<Player2>().InitPlayer();
        createMap.InitMap();
        ClearCurvedMap();

        world_Controller.pivotPoint = player.transform;
        babyMeat.SetActive(false);

        goalDistance.InitDogUI(player);

        uIManager.SetStageText();
        uIManager.OnScreenTouch();
        uIManager.ShowFade(1f, false);
    }
   
    private IEnumerator MapCurved()
    {
        int randValue = Random.Range(0, 2);
        isCurved = true;
        // Random.Range with ints excludes the upper bound, so curvedX is one of -6..-1 and curvedY
        // one of -5..5. Halving gives -3..-0.5 and -2.5..2.5 in 0.5 steps; for example, a draw of
        // 3 bends Y to 1.5.
        curvedX = Random.Range(-6, 0);
        curvedY = Random.Range(-5, 6);
        curvedX *= 0.5f;
        curvedY *= 0.5f;
        LeanTween.value(this.gameObject, X_Curved, world_Controller._V_CW_Bend_Y, curvedY, 3f).callOnCompletes();
        // ResetCurved runs when the 3-second tween ends, so the 5-second countdown restarts only
        // after a bend finishes. This gives roughly one new bend every 8 seconds of play.
        Invoke("ResetCurved", 3f);
        yield break;
    }

    private void X_Curved(float value, float ratio)
    {
        world_Controller._V_CW_Bend_Y = value;
    }

    private void ResetCurved()
    {
        curvedTimer = 0;
        isCurved = false;
        return;
    }

    // 한판 시간 및 곡선 타이머
    private void Update()
    {
        if (isPlay)
        {
            if(!soundMnanger.bgm.isPlaying) soundMnanger.PlayBGM();

            playTimer += Time.deltaTime;
            curvedTimer += Time.deltaTime;
            // 곡선
            if (curvedTimer > 5 && !isCurved)
            {
                StartCoroutine(MapCurved());
            }
        }
    }

    private void ClearCurvedMap()
    {
        isCurved = false;
        curvedTimer = 0;
        world_Controller._V_CW_Bend_Y = 0;
    }

    // 스테이지 리셋
    public void StageClear()
    {
        ClearCurvedMap();
        // Destroy is deferred to the end of the frame, so childCount and the child indices stay
        // stable while this loop walks the children.
        for (int i = 0; i < createMap.mapP.childCount; i++)
        {
            Destroy(createMap.mapP.GetChild(i).gameObject);
        }
        isPlay = false;
    }
   
    // 사망
    public void Death()
    {
        isPlay = false;
        isDeathCount++;
        // Button 1 is offered only when either ad source is ready and no continue has been used in
        // this attempt; otherwise button 2 is shown. For example, a second death after a continue
        // shows button 2 even when an ad is ready.
        if (AdsManager.IsReady() || adsManager.IsAdMobReady())
        {
            if (!isContinue)
            {
                uIManager.ShowButton(1);
            } 
            else
            {
                uIManager.ShowButton(2);
            }
        } 
        else
        {
            uIManager.ShowButton(2);
        }
       

        
    }

    public IEnumerator ResetStage()
    {
        uIManager.ShowFade(1f, true);
        yield return new WaitForSeconds(1);
        
        playTimer = 0;
        StageClear();
        Destroy(player);
        // Waiting for the end of the frame lets the deferred Destroy calls finish before SetGame
        // spawns a new object named Player.
        yield return new WaitForEndOfFrame();

        StartCoroutine(SetGame());
    }


    public void ClearStage()
    {

        float delay = 1;
        if(stage == 30)
        {
            end_Star.SetActive(true);
        }
        player.GetComponent<Player2>().ClearStage();
        // Places the meat 3 units ahead of the player, on the same x and at a fixed height of
        // -1.9.
        babyMeat.transform.localPosition = new Vector3(player.transform.position.x, -1.9f, player.transform.position.z + 3);
        babyMeat.SetActive(true);
        // Only babies that were already shown before this clear get BabyMove. Babies unlocked
        // below are activated after this loop.
        for (int i = 0; i < babyCorgi.Length; i++)
        {
            if (babyCorgi[i].activeSelf)
            {
                babyCorgi[i].GetComponent<BabyState>().BabyMove();
            }
        }

        // Progress advances only when this is the furthest uncleared stage. With clearStage 7,
        // clearing stage 7 saves 8, while replaying stage 3 saves nothing.
        if(stage >= clearStage)
        {
            clearStage++;
            UserData.SetClearStageIndex(clearStage);
        }
      

        // Uses the same thresholds as SetGame (clearStage > 3 means at least 4), applied to the
        // new value. Each baby that was hidden plays the creation sound and stretches the delay
        // from 1 to 3 seconds. For example, clearStage rising from 15 to 16 enables a fifth baby,
        // so one sound plays and the button waits 3 seconds.
        if (clearStage > 30)
        {
            for (int i = 0; i < babyCorgi.Length; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();
                }
                babyCorgi[i].SetActive(true);
            }
            soundMnanger.AllClear();
        }
        else if (clearStage > 27)
        {
            for (int i = 0; i < babyCorgi.Length -1; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();
                } 
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage > 24)
        {
            for (int i = 0; i < babyCorgi.Length - 2; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();
                } 
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage > 21)
        {
            for (int i = 0; i < babyCorgi.Length - 3; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();
                }
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage > 18)
        {
            for (int i = 0; i < babyCorgi.Length - 4; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();
                }
                babyCorgi[i].SetActive(true);
            }
        }

        else if (clearStage > 15)
        {
            for (int i = 0; i < babyCorgi.Length - 5; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();
                }
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage > 12)
        {
            for (int i = 0; i < babyCorgi.Length - 6; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();
                }
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage > 9)
        {
            for (int i = 0; i < babyCorgi.Length - 7; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();

                }
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage > 6)
        {
            for (int i = 0; i < babyCorgi.Length - 8; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();

                }
                babyCorgi[i].SetActive(true);
            }
        }
        else if (clearStage > 3)
        {
            for (int i = 0; i < babyCorgi.Length - 9; i++)
            {
                if (!babyCorgi[i].activeSelf)
                {
                    delay = 3;
                    soundMnanger.DogCreatePlay();
                }
                babyCorgi[i].SetActive(true);
            }
        }
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Stage Clear", "Max Stage", clearStage);
        Invoke("ClearDelay", delay);

    }

    private void ClearDelay()
    {
        if (stage != 30)
        {
            uIManager.ShowButton(0);
        }
        else
        {
            uIManager.ShowButton(3);
        }
    }

    public IEnumerator NextStageSet()
    {
        playTimer = 0;

        StageClear();

        Destroy(player);
        stage++;
        if (stage == 30) stage = 30;
        yield return new WaitForEndOfFrame();
        StartCoroutine(SetGame());
    }


    // 광고 후 이어하기
    public void Continue()
    {
        float goalZ;
        // MapTool lays map quads out 20 units apart, so z counts map lengths travelled.
        float z = player.transform.position.z / 20;
        // 목표 맵 인덱스
        if (z < 2)
        {
            goalZ = 0;
        }
        else
        {
            createMap.tempMap[Mathf.FloorToInt(z - 2)].transform.GetChild(0).gameObject.SetActive(false);
            goalZ = createMap.tempMap[Mathf.FloorToInt(z - 2)].transform.position.z + 10;

        }

        // 목표 맵부터 뒤에 있는 맵 끄기
        if (Mathf.FloorToInt(z - 1) > 1)
        {
            for (int i = Mathf.FloorToInt(z - 1); i < createMap.tempMap.Length; i++)
            {
                createMap.tempMap[i].GetComponent<MapElement>().ReSetPosition();
            }
        }

        // Gravity and the collider are turned off for the move. BackMovePlayer has no wait before
        // its yield break, so it restores both within this same StartCoroutine call.
        player.GetComponent<Rigidbody>().useGravity = false;
        player.GetComponent<BoxCollider>().enabled = false;
        isContinue = true;
        StartCoroutine(BackMovePlayer(goalZ));

    }

    private IEnumerator BackMovePlayer(float goalZ)
    {
        player.transform.position = new Vector3(0, player.transform.position.y, goalZ);
        player.GetComponent<Rigidbody>().useGravity = true;
        player.GetComponent<BoxCollider>().enabled = true;
        player.GetComponent<Player2>().SetIdleMotion();

        uIManager.EndContinueAni();
        // Undoes the death counted in Death plus one more: a count of 2 becomes 3 on dying and 1
        // after continuing.
        isDeathCount -= 2;
        yield break;


    }



    public void Pause(bool state)
    {
        if (state == true)
        {
            // A timeScale of 0 makes Time.deltaTime 0, which freezes playTimer, curvedTimer and
            // the WaitForSeconds and Invoke delays used here.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        pause = state;
    }

    public void NextMapGen()
    {
        // Past the end of tempMap nothing is activated, but the index keeps counting.
        if (createMap.tempMap.Length > mapGenIndex)
        {
            createMap.tempMap[mapGenIndex].SetActive(true);
        }
        mapGenIndex++;
    }
}
