/*
 * Switches the game's menus and HUD, and forwards actions to GameManager, Player2, SoundMnanger
 * and UserData. Play state is shared through GameManager's static isPlay and pause flags, which
 * Player2 reads every frame. buttonSet holds the result buttons: NextStage hides entry 0, the
 * continue paths hide entry 1, and CancelAD swaps entry 1 for entry 2. Home returns to the title
 * menu after a one-second delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    [SerializeField] GameManager gameManager;
    [SerializeField] SoundMnanger soundMnanger;
    [SerializeField] GameObject titleMenuGameobject;
    [SerializeField] GameObject stageMenuGameobject;
    public Fade fade;
    [SerializeField] GameObject screenTouchObject;
    [SerializeField] GameObject playUI;
    [SerializeField] GameObject dogUI;
    [SerializeField] GameObject handObj;
    [SerializeField] GameObject pauseMenu;
    [SerializeField] GameObject pauseBut;
    [SerializeField] Button soundBtn;
    [SerializeField] Image soundImage;
    [SerializeField] Button resetBut;
    [SerializeField] Button countinueBut;
    [SerializeField] Button nextStageBut;
    [SerializeField] GameObject[] buttonSet;
    [SerializeField] Sprite[] soundSprite = new Sprite[2];
    [SerializeField] Slider slider;
    [SerializeField] Text testText;
    [SerializeField] Text stageText;

    /// <summary>
    /// Mirrors the stored mute flag, so true means muted.
    /// </summary>
    bool soundState;

    // Start is called before the first frame update
    void Start()
    {
        soundState = bool.Parse(UserData.GetSoundState());
        slider.value = UserData.GetSen();

        // Sprite 1 is shown while muted and sprite 0 while sound is on.
        if (soundState)
        {
            soundImage.sprite = soundSprite[1];
        }
        else
        {
            soundImage.sprite = soundSprite[0];
        }

    }

    void OnApplicationFocus(bool focus)
    {
        // Losing focus pauses only a real stage run, not the TempMove loop.
        if (!focus && GameManager.isPlay && !gameManager.player.GetComponent<Player2>().tempRun)
        {
            Pause();
        }
    }

    public void Home()
    {
        // Time scale is reset first because the Invoke below counts scaled time.
        Time.timeScale = 1;
        GameManager.isPlay = false;
        // Pending Death and ClearDelay calls are cancelled so they cannot fire after returning
        // home.
        if (gameManager.IsInvoking("Death"))
        {
            gameManager.CancelInvoke("Death");

        }

        if (gameManager.IsInvoking("ClearDelay"))
        {
            gameManager.CancelInvoke("ClearDelay");
        }

        for (int i = 0; i < buttonSet.Length; i++)
        {
            buttonSet[i].SetActive(false);
        }

        gameManager.player.GetComponent<Player2>().SetIdleMotion();
        ReSetStage();

        pauseMenu.SetActive(false);
        playUI.SetActive(false);
        dogUI.SetActive(false);

        // GameManager.pause is cleared only when the title reappears.
        Invoke("WaitDelayTitle", 1);
    }

    void WaitDelayTitle()
    {
        GameManager.pause = false;
        titleMenuGameobject.SetActive(true);
    }


    public void StageMenu()
    {
        stageMenuGameobject.SetActive(true);
    }

    public void Setting()
    {

    }

    public void ShowButton(int buttonSetIndex)
    {
        buttonSet[buttonSetIndex].SetActive(true);
    }

    public void StartGame()
    {
        for (int i = 0; i < buttonSet.Length; i++)
        {
            buttonSet[i].SetActive(false);
        }
        
        titleMenuGameobject.SetActive(false);     
        screenTouchObject.SetActive(false);
        stageMenuGameobject.SetActive(false);

        // Before a player exists this is skipped, and SetPlayerState would set the stage speed.
        if (gameManager.player != null)
        {
            gameManager.player.GetComponent<Player2>().SetPlayerState();
        }

        playUI.SetActive(true);
        dogUI.SetActive(true);
        handObj.SetActive(true);
        pauseBut.SetActive(true);

        // The flags are set last; on Player2's next Update its state goes from None to Run.
        GameManager.pause = false;
        GameManager.isPlay = true;    
    }

    public void ReSetStage()
    {
        if (stageMenuGameobject.activeSelf)
        {
            stageMenuGameobject.SetActive(false);
        }

        for (int i = 0; i < buttonSet.Length; i++)
        {
            buttonSet[i].SetActive(false);
        }

        // The coroutine runs on this component, so disabling this object stops the reset.
        StartCoroutine(gameManager.ResetStage());
    }

    public void Continue()
    {
        // AdsManager.isReward decides: continue through GameManager, or fall back to CancelAD.
        if (AdsManager.isReward)
        {
            gameManager.Continue();
        }
        else
        {
            CancelAD();
        }
    }

    public void EndContinueAni()
    {
        buttonSet[1].SetActive(false);
        screenTouchObject.SetActive(true);
    }

    public void NextStage()
    {
        buttonSet[0].gameObject.SetActive(false);
        StartCoroutine(gameManager.NextStageSet());
    }

    //reset 함수
    public void OnScreenTouch()
    {
        screenTouchObject.SetActive(true);
    }

    //Stage 세팅 함수 
    public void SelectStageIndex(int index)
    {
        titleMenuGameobject.SetActive(false);
        // The stage is stored before ReSetStage starts the reset, and Player2.SetPlayerState later
        // reads it for speed.
        gameManager.stage = index;
        ReSetStage();
    }

    public void CloseStageMenu()
    {
        stageMenuGameobject.SetActive(false);
    }

    public void Pause()
    {
        pauseBut.SetActive(false);
        gameManager.Pause(true);
        pauseMenu.SetActive(true);
        handObj.SetActive(false);
    }

    public void  ClosePause()
    {
        pauseBut.SetActive(true);
        gameManager.Pause(false);
        pauseMenu.SetActive(false);
    }

    public void SetSoundMute()
    {
        if (soundState)
        {
            soundImage.sprite = soundSprite[0];
            UserData.SetSound(bool.FalseString);
            soundState = !soundState;
        }
        else
        {
            soundImage.sprite = soundSprite[1];
            UserData.SetSound(bool.TrueString);
            soundState = !soundState;
        }

        // The mute flag has just been saved, so the sources are re-muted from it.
        soundMnanger.SetSoundState();
    }

    public void OpenStore(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.corgirun");
    }

    public void SetSensitivity()
    {
        if (gameManager.player != null)
        {
            // The slider value applies at once to the live player and is saved for the next
            // InitPlayer.
            gameManager.player.GetComponent<Player2>().sen = slider.value;
        }

        UserData.SetSen(slider.value);
    }

    public void SetStageText()
    {
        stageText.text = string.Format("Stage {0}",gameManager.stage);
    }

    public void ShowFade(float time,bool state)
    {
        fade.gameObject.SetActive(true);

        // false fades out and true fades in; the fade object is activated first in both cases.
        if(!state)
        {
            fade.FadeOut(time);
        }
        else
        {
            fade.FadeIn(time);
        }
    }

    void Fade(float value, float ratio)
    {
        fade.cutoutRange = value;
    }

    public void CancelAD()
    {
        buttonSet[1].SetActive(false);
        ShowButton(2);
    }
}
