/*
 * Keeps this object at the curved-world position of a parent, copying only the chosen axes, also
 * in edit mode.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld.Demo
{
	[ExecuteInEditMode]
	[AddComponentMenu("VacuumShaders/Curved World/Example/Follow")]
	public class Follow : MonoBehaviour
	{
		public Transform parent;

		public bool followX;
		public bool followY;
		public bool followZ;
		
		void Start () 
		{
			if (parent == null) 
			{
				// Without an assigned parent, the transform's own parent is followed.
				parent = transform.parent;
			}
		}
		
		void Update () 
		{
			UpdatePosition ();
		}
		
		void LateUpdate () 
		{
			UpdatePosition ();
		}
		
		void UpdatePosition () 
		{
			// Runs in both Update and LateUpdate to pick up parent moves from other scripts, and
			// does nothing until a controller exists.
			if (parent != null && CurvedWorld_Controller.get != null) 
			{
				Vector3 pos = CurvedWorld_Controller.get.TransformPoint(parent.position);

				if(!followX) pos.x = transform.position.x;
				if(!followY) pos.y = transform.position.y;
				if(!followZ) pos.z = transform.position.z;


				transform.position = pos;
			}
		}
	}
	
}
