using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen image whose cover follows the cutout range.
/// </summary>
[RequireComponent(typeof(Image))]
public class FadeImage : MonoBehaviour, IFade
{
    public float Range
    {
        get { return GetComponent<Image>().fillAmount; }
    }

    public void UpdateMaskCutout(float range)
    {
        GetComponent<Image>().fillAmount = range;
    }
}
