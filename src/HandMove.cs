/*
 * Animates a hint hand briefly each time the object is enabled. After one physics step the hand
 * ping-pongs between x -100 and 100 every 0.5 seconds, and the object switches itself off after
 * 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandMove : MonoBehaviour
{
    [SerializeField] Image hand;

    private void OnEnable()
    {
        hand.rectTransform.anchoredPosition = new Vector2(-100, hand.rectTransform.anchoredPosition.y);
        StartCoroutine(Temp());
        Invoke("OffObject", 1.5f);
        
    }

    private IEnumerator Temp()
    {
        yield return new WaitForFixedUpdate();
        LeanTween.move(hand.rectTransform, new Vector2(100, hand.rectTransform.anchoredPosition.y), 0.5f).setLoopPingPong();

    }

    void OffObject()
    {
        LeanTween.cancel(hand.gameObject);
        hand.rectTransform.anchoredPosition = new Vector2(-100, hand.rectTransform.anchoredPosition.y);
        this.gameObject.SetActive(false);

    }

    private void OnDisable()
    {
        // Cancelling and resetting here as well means a re-enable always starts from the left,
        // even if the object was disabled early.
        LeanTween.cancel(hand.gameObject);
        hand.rectTransform.anchoredPosition = new Vector2(-100, hand.rectTransform.anchoredPosition.y);
    }


}
