/*
 * Moves a UI marker along a bar to show the player's progress. Each frame the player's z, as a
 * share of the map length, is mapped onto 425 pixels starting at x -230.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGoalDistance : MonoBehaviour
{
    //도착 까지 수치화.
    [SerializeField] Image dog;
    [SerializeField] int mapDis;
    [SerializeField] CreateMap createMap;
    [SerializeField] float pos;
    [SerializeField] GameObject player;

    float temp;

    public void InitDogUI(GameObject m_player)
    {
        // Each tempMap entry counts 20 units, minus 5; ten entries give 195.
        mapDis = createMap.tempMap.Length * 20 - 5;
        player = m_player;
        dog.rectTransform.anchoredPosition = new Vector2(-230f, 10);
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            // Negative z, such as the -50 start, counts as zero progress.
            if (player.transform.position.z > 0)
            {
                temp = (player.transform.position.z / mapDis);
            }
            else
            {
                temp = 0;
            }

            pos = 425f * temp;

            dog.rectTransform.anchoredPosition = new Vector2(-230f + pos, 10);
        }
    }
}
