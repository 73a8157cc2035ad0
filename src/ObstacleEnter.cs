/*
 * Kills the player: any collision with an object tagged Player calls its Player2.Die.
 */
using UnityEngine;

public class ObstacleEnter : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            collision.transform.GetComponent<Player2>().Die();
        }
    }
}
