/*
 * Records the id of the checkpoint passed most recently, -1 before any, and GetInstance returns
 * the last instance to awaken.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class CheckPointManager : MonoBehaviour
    {
        static CheckPointManager instance;

        public int LastPassedCheckpoint = -1;

        void Awake()
        {
            instance = this;
        }

        public void PassedCheckpoint(int id)
        {
            LastPassedCheckpoint = id;
        }

        static public CheckPointManager GetInstance()
        {
            return instance;
        }
    }
}
