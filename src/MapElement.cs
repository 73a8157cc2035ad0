/*
 * Records where a map's moving children start so they can be put back after a continue. It also
 * hides the map once the player is more than 70 units past it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapElement : MonoBehaviour
{
    [SerializeField]
    List<Vector3> childPosition;

    private GameObject player;
    
    
    IEnumerator Start()
    {
        childPosition = new List<Vector3>();

        // Until this recording happens, the list is empty and ReSetPosition does nothing. The
        // player is looked up by name half a second later.
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            childPosition.Add(transform.GetChild(0).GetChild(i).localPosition);
        }

        yield return new WaitForSeconds(0.5f);
        player = GameObject.Find("Player");
    }

    public void ReSetPosition()
    {
        for (int i = 0; i < childPosition.Count; i++)
        {
            if(LeanTween.isTweening(transform.GetChild(0).GetChild(i).gameObject))
            {
                LeanTween.cancel(transform.GetChild(0).GetChild(i).gameObject);
            }
            transform.GetChild(0).GetChild(i).localPosition = childPosition[i];
            
        }
    }

    private void Update()
    {
        if(player != null)
        {
            // For example, a map at z 40 is hidden once the player passes z 110.
            if(player.transform.position.z - 70 > transform.position.z)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
