/*
 * Reports this checkpoint's Id to the shared CheckPointManager when a collider whose grandparent's
 * tag contains "Player" enters the trigger. Every enter and exit is logged.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class CheckPointBehaviour : MonoBehaviour {

        CheckPointManager Manager;

        public int Id;

        void Start()
        {
            Manager = CheckPointManager.GetInstance();
        }

        void OnTriggerEnter(Collider other)
        {
            Debug.Log("Checkpoint: " + gameObject.name + " entered!");


            // The tag is tested on the collider's grandparent, so the trigger collider must sit
            // two levels below the tagged car root.
            if (other.transform.parent.parent.tag.Contains("Player"))
            {
                Manager.PassedCheckpoint(Id);
            }
        }

        void OnTriggerExit()
        {
            Debug.Log("Checkpoint: "+gameObject.name+" exit!");
        }
    }
}
