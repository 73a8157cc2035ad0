/*
 * Each frame moves the camera behind and above the player at dist and height, easing its yaw
 * toward the player's with smoothRotate times deltaTime.
 */
using UnityEngine;

public class CameraTracking : MonoBehaviour
{
    [SerializeField]
    float dist = 10.0f;          // 타겟과의 거리
    [SerializeField]
    float height = 5.0f;         // 높이
    [SerializeField]
    float smoothRotate = 5.0f;

    public GameObject player;

    float currYAngle;
    Quaternion rot;

    Vector3 temp;

    public void Init(GameObject m_player)
    {
        player = m_player;
    }

    void Start()
    {

    }

    void Update()
    {
        if (player == null)
        {
            // Nothing moves until Init assigns a player.
            return;
        }
        currYAngle = Mathf.LerpAngle(transform.eulerAngles.y, player.transform.eulerAngles.y, smoothRotate * Time.deltaTime);
        rot = Quaternion.Euler(0, currYAngle, 0);
        // x goes through Mathf.Sin, so the camera's x stays between -1 and 1.
        temp = new Vector3(Mathf.Sin(player.transform.position.x), player.transform.position.y, player.transform.position.z);
        transform.position = temp - rot * Vector3.forward * dist + Vector3.up * height;
    }
}
