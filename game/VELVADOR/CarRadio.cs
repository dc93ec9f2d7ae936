/*
 * Keeps one music player alive across scene loads. The first instance becomes the static instance
 * and later ones destroy their object. Start plays music only when the stored MusicState is 1, and
 * SwitchMusicState then toggles sound by volume instead of stopping playback.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class CarRadio : MonoBehaviour
    {
        static CarRadio instance;

        public bool LoopSong = true;
        public float Volume = 0.6f;
        bool isEnabled;
        AudioSource audio;

        public bool MusicState
        {
            get
            {
                return PlayerPrefs.GetInt("MusicState", 0)==1?true:false;
            }
        }

        // Use this for initialization
        void Awake ()
        {
            if( instance == null )
            {
                instance = this;
                // Destroy is deferred, so a duplicate still finishes this Awake before it goes.
                DontDestroyOnLoad( this );
            }
            else
            {
                Destroy( gameObject );
            }

            if ( audio == null )
            {
                // Reuses an existing AudioSource and adds one only when none exists.
                audio = gameObject.GetComponent<AudioSource>();

                if ( audio == null )
                    audio = gameObject.AddComponent<AudioSource>();
            }
        }

        void Start()
        {
            // With music off, loop and volume are left unset and nothing plays; isEnabled false
            // also makes PlaySong do nothing.
            if( !MusicState )
            {
                isEnabled = false;
                return;
            }

            SetupAudioSource();
            isEnabled = true;
            PlaySong();
        }

        void SetupAudioSource()
        {
            if ( audio == null )
                return;

            audio.loop = LoopSong;
            audio.volume = Volume;
        }

        public void SwitchMusicState()
        {
            isEnabled = !isEnabled;

            // Muting sets the volume to 0, so the song keeps its position while silent.
            audio.volume = isEnabled ? Volume : 0;
        }

        public void PlaySong()
        {
            if( isEnabled )
                audio.Play();
        }

        static public CarRadio GetInstance()
        {
            return instance;
        }
    }
}
