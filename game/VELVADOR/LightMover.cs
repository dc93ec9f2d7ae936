/*
 * Swings the object about Y between 0 and 90 degrees while it is enabled. At the default speed of
 * 50, one sweep across takes 1.8 seconds.
 */
namespace VELVADOR
{
    using UnityEngine;

    public class LightMover : MonoBehaviour
    {
        public float RotationSpeed = 50f;
        bool isEnabled = false;

        Vector3 offset;

        // Use this for initialization
        void Start()
        {

        }

        void OnEnable()
        {
            isEnabled = true;
        }

        void OnDisable()
        {
            isEnabled = false;
        }
     
        void Update()
        {
            if( !isEnabled ) return;

            // Sets an absolute rotation each frame, so any X or Z rotation is overwritten with
            // zero.
            transform.rotation = Quaternion.Euler( 0, Mathf.PingPong( Time.time * RotationSpeed, 90 ), 0 );
        }

    }
}
