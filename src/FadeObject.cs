/*
 * On enable resets the Text to opaque light grey and ping-pongs its alpha to 0 and back every
 * timer seconds; disabling cancels the tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeObject : MonoBehaviour
{
    [SerializeField]
    float timer;

    void OnEnable()
    {
        GetComponent<Text>().color = new Color(0.831f, 0.831f, 0.831f);

        LeanTween.alphaText(this.gameObject.GetComponent<RectTransform>(), 0f, timer).setLoopPingPong();
    }

    void OnDisable()
    {
        LeanTween.cancel(this.gameObject);
    }
}
