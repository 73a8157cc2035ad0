/*
 * A trigger that, when the player enters, starts every sibling whose name contains move_r and asks
 * the player to activate the next map.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveTrigger2 : MonoBehaviour
{
    MoveObstacle2 moveObstacle;

    [SerializeField] private List<GameObject> moveRock = new List<GameObject>();

    private void Start() 
    {
        moveObstacle = transform.parent.GetComponent<MoveObstacle2>();
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            // Each collected sibling must carry MoveObstacle2, because OnTriggerEnter calls Move
            // on it without checking.
            if (transform.parent.GetChild(i).name.Contains("move_r")) moveRock.Add(transform.parent.GetChild(i).gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (moveRock.Count != 0)
            {
                for(int i = 0; i < moveRock.Count; i++)
                {
                    moveRock[i].GetComponent<MoveObstacle2>().Move();
                }

            }
            other.transform.GetComponent<Player2>().NextMapActive();
        }
    }



}
