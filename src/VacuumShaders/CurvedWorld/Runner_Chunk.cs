/*
 * Scrolls a chunk along the scene's move vector at scene speed, and hands it to the manager once z
 * drops below -100.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

namespace VacuumShaders.CurvedWorld
{
	[AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Move Element")]
	public class Runner_Chunk : MonoBehaviour 
	{
		void Update () 
		{
			// Translate moves in local space.
			transform.Translate(Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime);
		}
		void FixedUpdate () 
		{
			if(transform.position.z < -100)
			{
				Runner_SceneManager.get.DestroyChunk(this);
			}
		}
	}
	
}
