/*
 * Moves a car through its Rigidbody along the scene's move vector, at scene speed times its own
 * random factor. It hands itself to the manager after falling below y -10.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

namespace VacuumShaders.CurvedWorld
{
	[AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Car")]
	public class Runner_Car : MonoBehaviour 
	{
		Rigidbody rigidBody;

		public float speed = 1f;
		
		
		void Start () 
		{
			rigidBody = GetComponent<Rigidbody>();
			// z uses the int overload, so it is a whole number from 140 to 239; the speed factor
			// lies between 2 and 6.
			transform.position = new Vector3(Random.Range(-3.5f, 3.5f), 1f, Random.Range(140, 240));
			speed = Random.Range(2f,6f);
		}
		
		void FixedUpdate ()
		{
			rigidBody.MovePosition(transform.position + Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime * speed);

			if(transform.position.y < -10f)
			{
				Runner_SceneManager.get.DestroyCar(this);
			}
		}
	}
}
