/*
 * On enable runs two LeanTween value tweens over timer seconds: one counts 3.9 down to 1 and the
 * other drains the image from 1 to 0 while showing the count. At zero it opens nextSetObj unless
 * GameManager.isContinue is set, then hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueTimer : MonoBehaviour
{
    [SerializeField]
    float timer;

    [SerializeField]
    GameObject nextSetObj;
    [SerializeField]
    Image image;
    [SerializeField]
    Text text;

    int tempTimer;

    void OnEnable()
    {
        image.fillAmount = 1;

        LeanTween.value(this.gameObject, TimeCount, 3.9f, 1, timer).callOnCompletes();
        LeanTween.value(this.gameObject, RemoveImage, 1, 0, timer).callOnCompletes();
    }

    void TimeCount(float value, float ratio)
    {
        // Truncation turns 3.9 to 3.0 into 3, so the text shows 3, 2, 1.
        tempTimer = (int)value;
    }

    void RemoveImage(float value, float ratio)
    {
        image.fillAmount = value;
        text.text = string.Format("{0}", tempTimer);

        // Relies on the tween's last value being exactly 0.
        if(value == 0)
        {
            if (GameManager.isContinue == false)
            {
                nextSetObj.SetActive(true);
            }

            this.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Cancels both tweens so a re-enable starts them fresh.
        LeanTween.cancel(this.gameObject);
    }
}
