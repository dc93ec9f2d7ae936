/*
 * After it is given a list of transforms and a target, it recomputes each transform's world
 * distance to the target every frame and stores it in that transform's DistanceObject. Until
 * SetDistanceObjects is called, Update does nothing.
 */
namespace VELVADOR
{
    using UnityEngine;

    [System.Serializable]
    public class DistanceObject
    {
        public Transform ObjectTransform;
        public float Distance;
    }

    public class DistanceChecker : MonoBehaviour
    {
        DistanceObject[] ObjectsToCheck;
        Transform Target;
        bool isEnabled = false;
        
        void SetEnabled(bool b)
        {
            isEnabled = b;
        }

        public void SetDistanceObjects(Transform[] objects, Transform target)
        {
            // Only a null array is turned away here; an empty array turns checking on with nothing
            // to measure.
            if( objects == null || objects.Length < 0 ) return;
            
            Target = target;

            // Each call replaces the previous list and target, and all distances start at 0.
            ObjectsToCheck = new DistanceObject[objects.Length];
            for( int i = 0; i < objects.Length; i++ )
            {
                ObjectsToCheck[i] = new DistanceObject();
                ObjectsToCheck[i].ObjectTransform = objects[i];
            }

            SetEnabled( true );
        }

        void Update()
        {
            if( !isEnabled ) 
                return;

            for( int i = 0; i < ObjectsToCheck.Length; i++ )
                ObjectsToCheck[i].Distance = Vector3.Distance( ObjectsToCheck[i].ObjectTransform.position, Target.position );

        }
    }
}
