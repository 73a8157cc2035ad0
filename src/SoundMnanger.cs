/*
 * Holds the game's audio sources and exposes one play or stop call per sound. Muting follows the
 * stored sound setting, which is applied in Start and in SetSoundState. UIManager.SetSoundMute
 * calls SetSoundState again after changing the setting.
 */
using UnityEngine;

public class SoundMnanger : MonoBehaviour
{
    [SerializeField] public AudioSource bgm;
    [SerializeField] AudioSource btnSe;
    [SerializeField] AudioSource effecthit;
    [SerializeField] AudioSource effectjump;
    [SerializeField] AudioSource speedupsfx;
    [SerializeField] AudioSource dogCreateSe;
    [SerializeField] AudioSource clear_30;

    // Start is called before the first frame update
    void Start()
    {
        SetSoundState();
    }

    public void SetSoundState()
    {
        // The stored value is a bool string, and GetSoundState writes "False" when it is missing.
        // Sound therefore starts unmuted, and bool.Parse throws on any other string.
        bgm.mute = bool.Parse(UserData.GetSoundState());
        btnSe.mute = bool.Parse(UserData.GetSoundState());
        effecthit.mute = bool.Parse(UserData.GetSoundState());
        effectjump.mute = bool.Parse(UserData.GetSoundState());
        speedupsfx.mute = bool.Parse(UserData.GetSoundState());
        dogCreateSe.mute = bool.Parse(UserData.GetSoundState());
        clear_30.mute = bool.Parse(UserData.GetSoundState());
    }

    //bgm
    public void PlayBGM()
    {
        bgm.Play();
    }

    public void StopBgm()
    {
        bgm.Stop();
    }

    //btnSe
    public void PlayBtnSe()
    {
        btnSe.Play();
    }

    //corgiCrushSe
    public void CorgiCrushSe()
    {
        effecthit.Play();
    }


    //CorgiJumpSe
    public void CorgiJumpSe()
    {
        effectjump.Play();
    }

    //dragSpeedSe
    public void DragSpeedse()
    {
        speedupsfx.Play();
    }

    //dogCreateSe
    public void DogCreatePlay()
    {
        dogCreateSe.Play();
    }

    public void AllClear(){
        clear_30.Play();
    }

  

    //dragPlaying Check

    public bool isPlay()
    {
        // Only the drag sound is checked; Player2 uses this so the drag sound is not restarted
        // while it plays.
        return speedupsfx.isPlaying;
    }
}
