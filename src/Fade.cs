using UnityEngine;

/// <summary>
/// Drives the IFade on its own object: FadeIn covers the screen (range 0 to 1) and FadeOut
/// uncovers it (1 to 0), then hides the fade object.
/// </summary>
public class Fade : MonoBehaviour
{
    IFade fade;

    public float cutoutRange
    {
        get { return fade.Range; }
        set { fade.UpdateMaskCutout(value); }
    }

    void Awake()
    {
        fade = GetComponent<IFade>();
    }

    public void FadeIn(float time)
    {
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, SetRange, 0, 1, time);
    }

    public void FadeOut(float time)
    {
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, SetRangeAndHide, 1, 0, time);
    }

    void SetRange(float value, float ratio)
    {
        cutoutRange = value;
    }

    void SetRangeAndHide(float value, float ratio)
    {
        cutoutRange = value;
        if (ratio >= 1)
        {
            gameObject.SetActive(false);
        }
    }
}
