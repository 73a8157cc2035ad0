/*
 * Drives the legacy Animation on the first child: Start and Init place the object by its sibling
 * index and play one of three random idle clips, and BabyMove plays a run cycle, then switches to
 * eating 1.6 seconds later.
 */
using UnityEngine;

public class BabyState : MonoBehaviour
{
    [SerializeField]
    GameManager gameManager;
    Animation ani;

    void Start()
    {
        ani = transform.GetChild(0).GetComponent<Animation>();
        Init();
    }

    public void Init()
    {
        int temp = 0;
        if (ani.isPlaying)
        {
            ani.Stop();
        }
        temp = transform.GetSiblingIndex();
        // Sibling index 0 gives x = -1.5 and index 3 gives 1.5, one unit apart.
        transform.localPosition = new Vector3(-1.5f + temp, 0, 0);
        // The integer overload excludes 3, so the result is 0, 1 or 2.
        temp = Random.Range(0, 3);

        switch (temp)
        {
            case 0:
                ani.clip = ani.GetClip("Little_charms_00");
                break;
            case 1:
                ani.clip = ani.GetClip("Little_charms_01");
                break;
            case 2:
                ani.clip = ani.GetClip("Little_charms_02");
                break;
        }
        if (ani.clip != null)
        {
            ani.Play();
        }
    }

    public void BabyMove()
    {
        if (ani.isPlaying)
        {
            ani.Stop();
        }
        ani.clip = ani.GetClip("Run_00_cycle");
        ani.Play();

        Invoke("Eat", 1.6f);
    }

    void Eat()
    {
        if (ani.isPlaying)
        {
            ani.Stop();
        }
        // Throws if the Animation holds no state with this name.
        ani["Little_eat_cycle"].speed = 1;
        ani.clip = ani.GetClip("Little_eat_00");
        ani.Play();
    }
}
