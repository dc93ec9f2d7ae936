/*
 * Keeps the star count in PlayerPrefs under the key Stars, 0 when absent, so it outlives the
 * object and the scene, while MaxStars is a plain setting. GetInstance returns the last instance
 * to awaken.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class StarManager : MonoBehaviour
    {
        static StarManager instance;

        public int MaxStars;

        public int Stars
        {
            get
            {
                return PlayerPrefs.GetInt( "Stars", 0 );
            }
            set
            {
                PlayerPrefs.SetInt( "Stars", value );
            }
        }

        void Awake()
        {
            instance = this;
        }

        static public StarManager GetInstance()
        {
            return instance;
        }
    }
}
