/*
 * Calls GameManager.ClearStage when an object tagged Player enters this trigger or collides with
 * it.
 */
using UnityEngine;

public class StageClearTrigger : MonoBehaviour
{
    [SerializeField] GameManager gameManager;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player"){
            gameManager.ClearStage();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            gameManager.ClearStage();
        }
    }

}
