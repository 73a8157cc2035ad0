/*
 * Drives the runner character. While GameManager.isPlay is set and not paused, each frame moves it
 * forward along z at speed and sideways by the touch drag scaled by sen. Sideways position is held
 * within x -2.2 to 2.2. InitPlayer must run before play, because it finds the camera and
 * GameManager that later calls use. SetPlayerState then sets the speed for the stage. hamzziState
 * gates everything: Die sets Death, which stops movement and blocks jump and run animation changes
 * until ClearStage or SetPlayerState resets it. While tempRun is set, TempMove keeps play forced
 * on and loops the character over a short stretch of z.
 */
using UnityEngine;

public class Player2 : MonoBehaviour
{
    #region Enum
    /// <summary>
    /// None is promoted to Run on the first playing frame. Death stops movement and makes JumpAni,
    /// SetRunAni and Die do nothing.
    /// </summary>
    [HideInInspector]
    public enum HamzziState
    {
        None,
        Run,
        Jump,
        Death
    };

    enum MouseState
    {
        None,
        Down,
        Up
    };

    #endregion

    [SerializeField] Camera positioncam;
    [SerializeField] float di;
    public bool jumpState;
    Transform m;
    Animation ani;

    #region PosCamSet
    /// <summary>
    /// Drag tracking in world space through positioncam. startPos is the last sampled touch point
    /// and endPos the newest one. targetPos is the displacement for this frame, and it is zeroed
    /// after use.
    /// </summary>
    Vector3 startPos = Vector3.zero;
    Vector3 endPos = Vector3.zero;
    Vector3 targetPos = Vector3.zero;
    #endregion

    [SerializeField] GameManager gameManager;
    /// <summary>
    /// Forward speed in units per second. SetPlayerState sets it per stage, and Die and ClearStage
    /// set it to zero.
    /// </summary>
    public float speed = 7.5f;
    [SerializeField] GameObject meat;
    /// <summary>
    /// Multiplier on sideways drag, loaded from UserData and changed live by
    /// UIManager.SetSensitivity.
    /// </summary>
    public float sen;
    [HideInInspector] public HamzziState hamzziState;

    /// <summary>
    /// While true, Update calls TempMove every frame. InitPlayer sets it and SetPlayerState clears
    /// it.
    /// </summary>
    public bool tempRun;

    Touch tempTouchs;
    MouseState mouseState;

    // Start is called before the first frame update
    void Start()
    {
        m = transform;

        // The Animation comes from the first child; Update and every animation method use it.
        ani = transform.GetChild(0).GetComponent<Animation>();
    }

    public void InitPlayer()
    {
        // An Inspector-assigned camera is kept, and the lookup by name runs only when none is set.
        if (positioncam == null)
        {
            positioncam = GameObject.Find("posCamera").GetComponent<Camera>();
        }

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // Start z of -50 is the same point TempMove wraps back to.
        transform.localPosition = new Vector3(0, -1.5f, -50f);
        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sen = UserData.GetSen();
        tempRun = true;
    }

    public void SetPlayerState()
    {
        // Ends the TempMove loop so the stage run proper can begin.
        tempRun = false;
        hamzziState = HamzziState.None;
        // Speed grows 0.5 per stage above 1: stage 1 gives 7.5, stage 5 gives 9.5, and from stage
        // 16 it is capped at 15.
        speed = 7.5f + ((gameManager.stage - 1) * 0.5f);
        if (speed > 15)
        {
            speed = 15;
        }

        jumpState = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (tempRun)
        {
            TempMove();
        }

        if (GameManager.isPlay && !GameManager.pause)
        {
            // Leaving None here is what starts a fresh run after StartGame or ClearStage.
            if (hamzziState == HamzziState.None)
            {
                hamzziState = HamzziState.Run;
            }

            if (hamzziState != HamzziState.Death)
            {
                // Restarts the run cycle whenever no clip is playing, for example after ClearStage
                // stopped it.
                if (!ani.isPlaying)
                {
                    SetRunAni();
                }

                MoveHamzzi();
            }
        }
    }

    void TempMove()
    {
        // Forcing isPlay on makes Update also call MoveHamzzi, which does the actual forward
        // movement during the loop.
        GameManager.isPlay = true;
        speed = 7.5f;

        targetPos = new Vector3(0, 0, speed * Time.smoothDeltaTime);

        // Once z passes -30 the character snaps back to -50, so it keeps running the same 20-unit
        // stretch.
        if(gameObject.transform.position.z > -30)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,-50);
        }


    }

    void MoveHamzzi()
    {

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                tempTouchs = Input.GetTouch(i);

                if (tempTouchs.phase == TouchPhase.Began)
                {
                    // A depth of 10 places the screen point 10 units in front of positioncam
                    // before converting it to world space.
                    startPos = positioncam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
                }
                else if (tempTouchs.phase == TouchPhase.Moved)
                {
                    endPos = positioncam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));

                    // A jump of more than 0.5 world units on x in one sample plays the drag sound,
                    // unless that sound is still playing.
                    if ((endPos.x > startPos.x + 0.5f || startPos.x - 0.5f > endPos.x))
                    {
                        if (!gameManager.soundMnanger.isPlay())
                        {
                            gameManager.soundMnanger.DragSpeedse();
                        }
                    }

                    // Only the movement since the last sample is taken, and advancing startPos
                    // keeps each frame from re-adding old drag.
                    targetPos = endPos - startPos;
                    startPos = endPos;
                }
                else if (tempTouchs.phase == TouchPhase.Ended && Input.touchCount == 1)
                {
                    targetPos = Vector3.zero;

                    di = 0;

                    endPos = Vector3.zero;
                    startPos = Vector3.zero;
                    targetPos = Vector3.zero;
                }
            }
        }
        else
        {
            di = 0;
        }

        // Example: a 0.2 drag with sen 1.5 gives 0.3 sideways, and at speed 7.5 with a 0.016 s
        // frame it gives 0.12 forward.
        targetPos = new Vector3(targetPos.x * sen, 0, speed * Time.smoothDeltaTime);

        transform.position += targetPos;
        // Zeroing here means a frame with no new Moved touch adds no sideways shift.
        targetPos = Vector3.zero;

        //맵을 넘지 못하도록 조정.

        if (transform.position.x > 2.2f)
        {
            // For example, an x of 2.5 becomes 2.2, and y and z are kept.
            transform.position = new Vector3(2.2f, transform.position.y, transform.position.z);
        }
        else if (transform.position.x < -2.2f)
        {
            transform.position = new Vector3(-2.2f, transform.position.y, transform.position.z);
        }
    }

    #region Ani
    // 점프 모션 
    public void JumpAni()
    {
        if (hamzziState != HamzziState.Death)
        {
            gameManager.soundMnanger.CorgiJumpSe();
            jumpState = true;
            ani.Stop();
            ani.clip = ani.GetClip("jump");
            ani.Play();
            ani["jump"].speed = 3;
            // At speed 3 the jump clip plays in a third of its length, so switching back at 0.3 of
            // the length cuts it just before the end. For a 1 s clip, run resumes after 0.3 s.
            Invoke("SetRunAni", ani.GetClip("jump").length * 0.3f);
        }
    }

    // 달리기 모션 
    public void SetRunAni()
    {
        if (hamzziState != HamzziState.Death)
        {
            ani.Stop();
            jumpState = false;

            // The run clip's speed is restored to 1 in case something changed it.
            if (ani["Run_00_cycle"].speed != 1)
            {
                ani["Run_00_cycle"].speed = 1;
            }

            ani.clip = ani.GetClip("Run_00_cycle");
            ani.Play();
        }
    }

    // 캐릭터 사망 
    public void Die()
    {
        // The guard keeps repeated hits from replaying the crash sound or scheduling
        // GameManager.Death again.
        if (hamzziState != HamzziState.Death)
        {
            gameManager.soundMnanger.CorgiCrushSe();
            hamzziState = HamzziState.Death;
            jumpState = false;

            ani.Stop();
            ani.clip = ani.GetClip("Die_00");

            ani.Play();

            //광고 및 메뉴로 
            CallDeath();

            // Clearing isPlay stops Update from moving the character.
            GameManager.isPlay = false;
            gameManager.soundMnanger.StopBgm();
            speed = 0;
        }
    }

    public void SetIdleMotion()
    {
        jumpState = false;
        ani.Stop();
        // Unlike the other motions this ignores hamzziState, so it plays even after Die;
        // UIManager.Home relies on this.
        ani["Idle_00"].speed = 5;
        ani.clip = ani.GetClip("Idle_00");
        ani.Play();
    }

    void CallDeath()
    {
        AdsManager.IsReady();
        // GameManager.Death runs one second later, and UIManager.Home cancels it if it is still
        // pending.
        gameManager.Invoke("Death", 1f);
    }

    public void ClearStage()
    {
        meat.SetActive(false);
        GameManager.isPlay = false;
        ani.Stop();
        // Resetting to None lets the next play frame switch back to Run.
        hamzziState = HamzziState.None;
        speed = 0;
    }

    public void ClearPlayer()
    {
        Destroy(gameObject);
    }

    public void NextMapActive()
    {
        gameManager.NextMapGen();
    }

    #endregion
}
