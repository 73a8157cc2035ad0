/*
 * Pans the object with mouse movement, inverted and scaled by moveSpeed. With needMouseHold set,
 * it pans only while the left button is held.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld.Demo 
{
	[AddComponentMenu("VacuumShaders/Curved World/Example/Camera Pan")]
	public class CameraPan : MonoBehaviour 
	{
		public bool needMouseHold = false;
		public float moveSpeed = 1;

		void Start () 
		{
		
		}

		void Update () 
		{
			if (needMouseHold == false || (needMouseHold == true && Input.GetMouseButton(0))) 
			{
				// Horizontal panning uses local right, while vertical uses the current up axis in
				// world space.
				transform.Translate(Vector3.right * -Input.GetAxis("Mouse X") * moveSpeed);
				transform.Translate(transform.up * -Input.GetAxis("Mouse Y") * moveSpeed, Space.World);
			}
		}
	}
}
