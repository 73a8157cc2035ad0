/*
 * Moves a rock back and forth between its own x and a paired marker's x, spinning as it goes.
 * Start finds the partner by a shared name suffix, and Move starts the looping tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveObstacle2 : MonoBehaviour
{
    GameObject targetPointObj;

    IEnumerator Start()
    {
        transform.localRotation = Quaternion.Euler(0, -90, 0);
        // After one physics step, it takes the three-digit suffix, for example 004. The last other
        // sibling whose name contains that suffix becomes the target.
        yield return new WaitForFixedUpdate();
        string tempname = transform.name.Substring(transform.name.Length - 3, 3);
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i).name.Contains(tempname))
            {
                if (transform.parent.GetChild(i).gameObject != this.gameObject)
                {
                    targetPointObj = transform.parent.GetChild(i).gameObject;
                }
            }
        }
    }

    public void Move()
    {
        if(targetPointObj != null)
        {
            // Does nothing without a partner or while a tween is already running, so repeated
            // triggers don't stack tweens. The spin direction depends on which side the partner is
            // on.
            if (!LeanTween.isTweening(this.gameObject))
            {
                if (targetPointObj.transform.localPosition.x < transform.localPosition.x)
                {
                    LeanTween.moveX(this.gameObject, targetPointObj.transform.position.x, 2).setLoopType(LeanTweenType.pingPong);
                    LeanTween.rotateAround(this.gameObject, Vector3.forward, 720, 2).setLoopType(LeanTweenType.pingPong);
                }
                else
                {
                    LeanTween.moveX(this.gameObject, targetPointObj.transform.position.x, 2).setLoopType(LeanTweenType.pingPong);
                    LeanTween.rotateAround(this.gameObject, Vector3.back, 720, 2).setLoopType(LeanTweenType.pingPong);
                }
            }          
        }
     
    }



}
