/*
 * Builds map quads from a text layout. Parse reads the Data text asset in blocks of 20 rows
 * separated by blank lines and calls CreateMap for each block, one frame apart. CreateMap fills a
 * new quad's first child with pieces chosen by cell code and keeps the quad in mapObj so
 * CreatePrefab can save them all. Moving-rock start and end markers share numbered suffixes so
 * MoveObstacle2 can pair them.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MapTool : MonoBehaviour
{
    [SerializeField] private GameObject baseQuad;

    [SerializeField] private GameObject baseRock1;
    [SerializeField] private GameObject baseRock2;
    [SerializeField] private GameObject baseRock3;

    [SerializeField] private GameObject baseWoodH3;
    [SerializeField] private GameObject baseWoodH4;

    [SerializeField] private GameObject baseWoodV3;
    [SerializeField] private GameObject baseWoodV4;
    
    [SerializeField] private GameObject baseJump;

    [SerializeField] private GameObject moveRockStart;
    [SerializeField] private GameObject moveRockEnd;

    [SerializeField] private List<GameObject> mapObj = new List<GameObject>();

    /// <summary>
    /// Holds the rows of the block being read. CreateMap reads all 20 rows, so each block needs
    /// exactly 20 lines.
    /// </summary>
    private string[] temp = new string[20];

    int index;
    /// <summary>
    /// Counters for the moving-rock start and end markers. They are never reset, so the nth start
    /// and nth end across all maps share a suffix.
    /// </summary>
    int moveRockIndex;
    int moveRockEndIndex;

    private static Dictionary<string, int> bk;

    void Start()
    {
        StartCoroutine(Parse());
    }

    public IEnumerator Parse()
    {
        TextAsset data = Resources.Load("Data") as TextAsset;
        StringReader sr = new StringReader(data.text);
        // The first line is stored before the loop, so the loop's first j++ sends the next line to
        // temp[1].
        string line = sr.ReadLine();
        Array.Clear(temp, 0, 20);
        int j = 0;
        temp[0] = line;
        while (line != null)
        {
            j++;
            // Reading stops when the line just read is E. Only a blank line triggers CreateMap, so
            // a blank line must close each block.
            if (line == "E")
            {
                sr.Close();
                yield break;
            }
            line = sr.ReadLine();
            if (line != null && line != string.Empty)
            {
                temp[j] = line;
            }
            else if (line == string.Empty)
            {
                CreateMap();
                yield return new WaitForEndOfFrame();

                j = -1;
                Array.Clear(temp, 0, 20);
            }
        }
    }

    public void CreateMap()
    {
        index++;
        GameObject quad = Instantiate(baseQuad);


        // Names quads by build order: quads 1–5 become easy1–easy5, 6–17 become normal1–normal12,
        // and from 18 on hard1 upward. For example, the 20th quad is hard3.
        if (index < 6)
        {
            quad.name = "easy" + index.ToString();
        }
        else if (index < 18)
        {
            quad.name = "normal" + (index - 5).ToString();
        }
        else
        {
            quad.name = "hard" + (index - 17).ToString();
        }
        // Quads sit 20 units apart, starting at z 0 for index 1. This matches the map length that
        // GameManager.Continue divides by.
        quad.transform.position = new Vector3(0, -2, -20 + index * 20);


        // Rows are visited from 19 down, but position depends only on i: row i lands at local z
        // 19.5 - i. So the first text line sits at the far end (z 19.5) and the last at z 0.5.
        for (int i = 19; i >= 0; i--)
        {
            string[] columnArray = temp[i].Split(',');
            // Column j lands at x 0.5 + j % 5, giving five lanes from 0.5 to 4.5; a sixth column
            // would wrap onto lane 0.
            for (int j = 0; j < columnArray.Length; j++)
            {
                switch (columnArray[j])
                {
                    
                    case "0":
                        
                        break;
                    case "1":
                        GameObject rock;
                        // Each rock picks one of three prefabs, a random yaw of 0–180 degrees and
                        // a height scale from 1 to 1.81.
                        switch (UnityEngine.Random.Range(0, 3))
                        {
                            case 0:
                                rock = Instantiate(baseRock1, quad.transform.GetChild(0));
                                break;

                            case 1:
                                rock = Instantiate(baseRock2, quad.transform.GetChild(0));
                                break;

                            default:
                                rock = Instantiate(baseRock3, quad.transform.GetChild(0));
                                break;
                        }
                        rock.transform.GetChild(0).eulerAngles = new Vector3(-90, UnityEngine.Random.Range(0, 181), 0);
                        rock.transform.localPosition = new Vector3(0.5f + j % 5, 0.2f, 20f - (0.5f + i));
                        rock.transform.localScale = new Vector3(1, UnityEngine.Random.Range(1f, 1.81f), 1);
                        rock.AddComponent<ObstacleEnter>();
                        break;

                    case "2":
                        rock = Instantiate(baseJump, quad.transform.GetChild(0));
                        rock.transform.localPosition = new Vector3(0.5f + j % 5, 0.25f, 20f - (0.5f + i));
                        rock.transform.eulerAngles = new Vector3(-90, 180, 0);
                        rock.AddComponent<Jump>();
                        rock.AddComponent<MeshCollider>();
                        rock.GetComponent<MeshCollider>().convex = true;
                        break;

                    case "3":
                        rock = Instantiate(baseWoodH3, quad.transform.GetChild(0));
                        rock.transform.localPosition = new Vector3(0.5f + j % 5, 0.25f, 20f - (0.5f + i));                                               
                        rock.AddComponent<ObstacleEnter>();
                        break;

                    case "4":
                        rock = Instantiate(baseWoodV3, quad.transform.GetChild(0));
                        rock.transform.localPosition = new Vector3(0.5f + j % 5, 0.25f, 20f - (0.5f + i));
                        rock.AddComponent<ObstacleEnter>();
                        break;

                    case "5":
                        rock = Instantiate(baseWoodH4, quad.transform.GetChild(0));
                        // Code 5 sits half a cell further along x, and code 6 half a cell lower in
                        // z, than the cell centre used by the other codes.
                        rock.transform.localPosition = new Vector3(0.5f + j % 5 + 0.5f, 0.25f, 20f - (0.5f + i));
                        rock.AddComponent<ObstacleEnter>();
                        break;

                    case "6":
                        rock = Instantiate(baseWoodV4, quad.transform.GetChild(0));
                        rock.transform.localPosition = new Vector3(0.5f + j % 5, 0.25f, 20f - (0.5f + i) - 0.5f);
                        rock.AddComponent<ObstacleEnter>();
                        break;

                    case "7":
                        rock = Instantiate(moveRockStart, quad.transform.GetChild(0));
                        rock.AddComponent<MoveObstacle2>();                                             
                        rock.transform.localPosition = new Vector3(0.5f + j % 5, 0.7f, 20f - (0.5f + i));
                        rock.AddComponent<ObstacleEnter>();
                        // D3 appends a three-digit counter such as 004. MoveObstacle2 reads the
                        // last three characters to find the end marker with the same number.
                        rock.name = rock.name + moveRockIndex.ToString("D3");
                        moveRockIndex++;

                        break;
                    case "8":
                        rock = Instantiate(moveRockEnd, quad.transform.GetChild(0));
                        rock.name = rock.name + moveRockEndIndex.ToString("D3");
                        rock.transform.localPosition = new Vector3(0.5f + j % 5, 0.25f, 20f - (0.5f + i));
                        rock.AddComponent<ObstacleEnter>();
                        moveRockEndIndex++;
                        break;
                }
            }
        }
        mapObj.Add(quad);
    }

    public void CreatePrefab()
    {
        for (int i = 0; i < mapObj.Count; i++)
        {
            // Uses the editor's PrefabUtility to write each quad to Assets/Resources/MapPrefab
            // under its generated name.
            UnityEditor.PrefabUtility.SaveAsPrefabAsset(mapObj[i], "Assets/Resources/MapPrefab/" + mapObj[i].name + ".prefab");
        }
    }

    public void TestRun()
    {
        GameObject.Find("Player").transform.GetComponent<Rigidbody>().useGravity = true;
    }


}
