/*
 * Lines up ten track segments 41.28493 units apart and recycles them: each RenNextMap call moves
 * the segment at mapIndex % 10 to the far end.
 */
using UnityEngine;

public class Map : MonoBehaviour
{
    public GameObject[] map = new GameObject[10];
    [HideInInspector] public int mapIndex;

    void Start()
    {
        for (int i = 0; i < map.Length; i++)
        {
            map[i].transform.localPosition = new Vector3(0, 0, 41.28493f * i);
            mapIndex++;
        }
    }

    public void RenNextMap() // 맨 앞 맵을 맨 마지막으로 변경
    {
        // For example, after Start mapIndex is 10, so the first call moves map[0] to z 412.8493.
        map[mapIndex % 10].transform.localPosition = new Vector3(0, 0, 41.28493f * mapIndex);
        mapIndex++;

    }
}
