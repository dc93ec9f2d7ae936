/*
 * Fetches a cross-promotion banner when the object starts. The first reply is split on "-vg-": its
 * second field is kept as the click URL and its third is downloaded as the image, which is shown
 * on the RawImage and on tempmat. Click requests the click URL with a give-link flag and opens the
 * returned text as a web address. The started flag makes StartAds load only once for each life of
 * the component.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine.UI;

    #endregion

    public class CrossPromo : MonoBehaviour
    {
        const string bannerId = "YOUR_BANNER_ID";// ad server banner id
        const string firstPartLink = "http://ads.example/md.request.php?s=";
        const string secondPartLink = "&o=YOUR_OWNER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid";
        const string url = firstPartLink + bannerId + secondPartLink;

        public int bwidth = 200;
        public int bheight = 166;
        public float bxp = 0.75f;
        public float byp = 0.40f;

        string bannerUrl;
        Texture2D bannerImg;

        public Material tempmat;
        bool loadedinfo;
        float ratioscale;

        float imgWidth;
        float imgHeight;
        bool started = false;

        public int timer;
        public bool destroyads;

        UnityEngine.UI.RawImage image;

        void Awake()
        {
            image = gameObject.GetComponent<UnityEngine.UI.RawImage>();
            // The image stays hidden until a banner texture has loaded.
            image.enabled = false;
        }

        // Use this for initialization
        void Start()
        {
            StartAds();
        }

        public void StartAds()
        {
            if( started == false )
            {
                started = true;
                StartCoroutine( LoadBanner() );
            }
        }

        IEnumerator LoadBanner()
        {
            WWW www = new WWW( url );
            yield return www;
            // Field 1 is kept for clicks and field 2 is fetched as the image; field 0 is not used.
            string[] arr = www.text.Split( new string[1] { "-vg-" }, System.StringSplitOptions.None );
            bannerUrl = arr[1];
            www = new WWW( arr[2] );

            // The texture starts at 300 by 250, but LoadImageIntoTexture replaces its size and
            // format with the downloaded image's.
            bannerImg = new Texture2D( 300, 250, TextureFormat.RGB24, false );
            yield return www;
            www.LoadImageIntoTexture( bannerImg );

            loadedinfo = true;

            print( "loadbanner" );
            Debug.Log( bannerImg );
            tempmat.mainTexture = bannerImg;
            image.texture = bannerImg;
            image.enabled = true;
        }

        public void Click()
        {
            StartCoroutine( HandleClick() );
        }

        IEnumerator HandleClick()
        {
            WWW www = new WWW( bannerUrl + "&givelink=1" );
            yield return www;
            Debug.Log( "Click: " + www.text );
            // The response body itself is the address that gets opened.
            Application.OpenURL( www.text );
        } 

        void OnDestroy()
        {
            started = false;
        }
    }
}
