/*
 * When an object tagged "Player" collides while not already jumping, this marks it as jumping and
 * calls its jump animation after a delay that shrinks as the player's speed grows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jump : MonoBehaviour
{
    private Player2 player;
    // Start is called before the first frame update
    private IEnumerator Start()
    {
        
        yield return new WaitForSeconds(0.2f);
        player = GameObject.Find("Player").GetComponent<Player2>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Player"  && !collision.transform.GetComponent<Player2>().jumpState)
        {
            // Set before the coroutine starts, so further collisions during the delay fail the
            // check and start no second jump.
            collision.transform.GetComponent<Player2>().jumpState = true;
            StartCoroutine(StartJump(collision));
            
            
           
        }
        
    }

    private IEnumerator StartJump(Collision collision)
    {
        
        // Delay is 0.5 / speed seconds, e.g. speed 2 gives 0.25 s.
        yield return new WaitForSeconds(1f /player.speed*0.5f);
        collision.transform.GetComponent<Player2>().JumpAni();

    }
}
