// Stand-in for the Curved World asset's runtime (VacuumShaders.CurvedWorld): the controller that
// bends the world and the runner example's scene manager. No shader: the bend is only computed,
//   x' = x + _V_CW_Bend_Y * 0.001 * (z - pivotPoint.z)^2
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public static CurvedWorld_Controller get;
        public Transform pivotPoint;
        public float _V_CW_Bend_Y;

        void OnEnable()
        {
            get = this;
        }

        void OnDisable()
        {
            if (get == this)
            {
                get = null;
            }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            float dz = point.z - (pivotPoint == null ? 0 : pivotPoint.position.z);
            point.x += _V_CW_Bend_Y * 0.001f * dz * dz;
            return point;
        }
    }

    /// <summary>Everything moves along moveVector (back, -z) at speed.</summary>
    public class Runner_SceneManager : MonoBehaviour
    {
        public static Runner_SceneManager get;
        public static Vector3 moveVector = Vector3.back;
        public float speed = 10;

        void OnEnable()
        {
            get = this;
        }

        void OnDisable()
        {
            if (get == this)
            {
                get = null;
            }
        }

        public void DestroyCar(MonoBehaviour car)
        {
            Destroy(car.gameObject);
        }

        public void DestroyChunk(MonoBehaviour chunk)
        {
            Destroy(chunk.gameObject);
        }
    }
}
