/*
 * Lays out the first 70 children along z, 10 units apart at y -2. It then merges every child mesh
 * into its own MeshFilter and deactivates the children.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class temp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 70; i++)
        {
            // GetChild throws unless at least 70 children exist.
            transform.GetChild(i).position = new Vector3(0, -2, i * 10);
        }

        Merge();
            
    }

    public void Merge(){
        
        // The list includes this object's own MeshFilter, so its current mesh is merged too.
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();

        CombineInstance[] combine = new CombineInstance[meshFilters.Length];

        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform =
                meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.SetActive(false);
        }

        transform.GetComponent<MeshFilter>().mesh.Clear();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
        // The loop also deactivated this object through its own MeshFilter, so it is turned back
        // on here.
        gameObject.SetActive(true);
    }

}
