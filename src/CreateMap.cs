/*
 * Builds a level's track from prefabs in Resources. Start loads the easyN, normalN and hardN
 * prefabs into arrays. InitMap turns gameManager.stage into segment counts, and CreateMapObject
 * instantiates twice those counts of random segments under mapP and shuffles them. It then lays
 * the segments 20 units apart along z and places endMap one step past the last one. Only the first
 * four segments stay active.
 */
using UnityEngine;

public class CreateMap : MonoBehaviour
{
    [SerializeField]
    GameManager gameManager;
    [SerializeField]
    int easyMapLength;
    [SerializeField]
    int normalMapLength;
    [SerializeField]
    int hardMapLength;

    [SerializeField]
    GameObject baseMap;
    [SerializeField]
    GameObject[] easyMap;
    [SerializeField]
    GameObject[] normalMapMap;
    [SerializeField]
    GameObject[] hardMap;

    public Transform mapP;

    public GameObject[] tempMap;
    public GameObject[] map = new GameObject[10];
    [SerializeField]
    GameObject endMap;

    [HideInInspector]
    public int mapIndex;

    void Start()
    {
        // These replace any arrays set in the Inspector, sized from the length fields.
        easyMap = new GameObject[easyMapLength];
        normalMapMap = new GameObject[normalMapLength];
        hardMap = new GameObject[hardMapLength];

        for (int i = 1; i <= easyMapLength; i++)
        {
            // Names are 1-based: easy1 lands at index 0. A missing resource leaves null in that
            // slot.
            easyMap[i - 1] = Resources.Load("MapPrefab/easy" + i) as GameObject;
        }
        for (int i = 1; i <= normalMapLength; i++)
        {
            normalMapMap[i - 1] = Resources.Load("MapPrefab/normal" + i) as GameObject;
        }
        for (int i = 1; i <= hardMapLength; i++)
        {
            hardMap[i - 1] = Resources.Load("MapPrefab/hard" + i) as GameObject;
        }
    }

    public void InitMap()
    {
        // Stages 1 to 4 use 5 easy, 5 to 9 add 1 to 5 normal, and 10 to 16 use 6 to 12 normal
        // only. From 17 to 30 hard climbs to 14 as normal falls. Stage 7 gives (5, 3, 0), doubled
        // to 10 easy and 6 normal, so 16 segments. A stage outside 1 to 30 matches no case and
        // builds nothing.
        switch (gameManager.stage)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                CreateMapObject(5, 0, 0);
                break;
            case 5://5
                CreateMapObject(5, 1, 0);
                break;
            case 6://6
                CreateMapObject(5, 2, 0);
                break;
            case 7://7
                CreateMapObject(5, 3, 0);
                break;
            case 8://8
                CreateMapObject(5, 4, 0);
                break;
            case 9://9
                CreateMapObject(5, 5, 0);
                break;
            case 10://10
                CreateMapObject(0, 6, 0);
                break;
            case 11://11
                CreateMapObject(0, 7, 0);
                break;
            case 12://12
                CreateMapObject(0, 8, 0);
                break;
            case 13://13
                CreateMapObject(0, 9, 0);
                break;
            case 14://14
                CreateMapObject(0, 10, 0);
                break;
            case 15://15
                CreateMapObject(0, 11, 0);
                break;
            case 16://16
                CreateMapObject(0, 12, 0);
                break;
            case 17://17
                CreateMapObject(0, 12, 1);
                break;
            case 18://18
                CreateMapObject(0, 12, 2);
                break;
            case 19://19
                CreateMapObject(0, 11, 3);
                break;
            case 20://20
                CreateMapObject(0, 10, 4);
                break;
            case 21://21
                CreateMapObject(0, 9, 5);
                break;
            case 22://22
                CreateMapObject(0, 8, 6);
                break;
            case 23://23
                CreateMapObject(0, 7, 7);
                break;
            case 24://24
                CreateMapObject(0, 6, 8);
                break;
            case 25://25
                CreateMapObject(0, 5, 9);
                break;
            case 26://26
                CreateMapObject(0, 4, 10);
                break;
            case 27://27
                CreateMapObject(0, 3, 11);
                break;
            case 28://28
                CreateMapObject(0, 2, 12);
                break;
            case 29://29
                CreateMapObject(0, 1, 13);
                break;
            case 30://30
                CreateMapObject(0, 0, 14);
                break;

        }
    }
    public void CreateMapObject(int easyCount, int normalCount, int hardCount)
    {
        // Each count is doubled, so (5, 3, 0) yields 16 segments.
        easyCount *= 2;
        normalCount *= 2;
        hardCount *= 2;

        int allCount = easyCount + normalCount + hardCount;

        GameObject[] Map = new GameObject[allCount];
        tempMap = new GameObject[allCount];

        // The base piece sits at z 0, at the same height of -2 as the segments.
        baseMap.transform.position = new Vector3(0, -2, 0);
        // Fills all easy segments first, then normal, then hard; the shuffle mixes them
        // afterwards.
        for (int i = 0; i < allCount; i++)
        {
            if (easyCount != 0)
            {
                // The integer Range excludes its maximum, so any loaded prefab index can be
                // picked.
                Map[i] = Instantiate(easyMap[UnityEngine.Random.Range(0, easyMapLength)], mapP);
                easyCount--;
                continue;
            }
            else if (normalCount != 0)
            {
                Map[i] = Instantiate(normalMapMap[UnityEngine.Random.Range(0, normalMapLength)], mapP);
                normalCount--;
                continue;
            }
            else if (hardCount != 0)
            {
                Map[i] = Instantiate(hardMap[UnityEngine.Random.Range(0, hardMapLength)], mapP);
                hardCount--;
                continue;
            }
        }

        // reshuffle works in place and returns the same array, so tempMap and Map both hold the
        // shuffled order.
        tempMap = reshuffle(Map);
        for (int i = 0; i < Map.Length; i++)
        {
            // Segment i goes to z = 20 + 20i: with 16 segments, z runs from 20 to 320.
            tempMap[i].transform.position = new Vector3(0, -2, 20 + 20 * i);
        }
        // For 16 segments this is z = 340, one step past the last.
        endMap.transform.position = new Vector3(0, 0, Map.Length * 20 + 20);

        // Indices 0 to 3 stay active. With four or fewer segments, none are hidden.
        for (int i = 4; i < tempMap.Length; i++)
        {
            tempMap[i].SetActive(false);
        }
    }

    private GameObject[] reshuffle(GameObject[] map)
    {
        // Knuth shuffle algorithm :: courtesy of Wikipedia :)
        for (int t = 0; t < map.Length; t++)
        {
            GameObject tmp = map[t];
            // r ranges from t to Length - 1 and may equal t, which lets an element stay in place.
            int r = UnityEngine.Random.Range(t, map.Length);
            map[t] = map[r];
            map[r] = tmp;
        }

        return map;
    }
}
