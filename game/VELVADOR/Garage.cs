/*
 * Runs the car-selection screen. On Start it spawns each configured car's selection prefab as a
 * hidden child, marks FirstCar entries unlocked, drives in the selected car and fills the labels.
 * Next and Prev change the selection through CarManager, then a coroutine drives the old car out
 * and the new one in while the arrow buttons are hidden. BuyCar spends stars from StarManager to
 * unlock the current car. The scene field records whether the garage or the level picker is
 * showing, and that decides what Back does.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;
    using System.Collections;
    using RacingGameKit;
    using UnityEngine.UI;

    #endregion

    public class Garage : MonoBehaviour
    {
        public Animation[] CarAnims;

        bool carUnlocked = false;

        public GameManager GameManager;
        public CarManager CarManager;
        public StarManager StarManager;
        public CarDetailConfig CurrentCar;

        public GameObject[] CarsPrefabs;
        
        public Text CurrentStarsText;
        public Text NeededStarsText;
        public Text CarNameText;
        public Button PlayBtn;
        public Button BuyBtn;
        public Button NextBtn;
        public Button PrevBtn;
        public string DriveInAnimName; 
        public string DriveOutAnimName; 
        public GameObject GarageGO;
        public GameObject SelectLevelGO;

        int scene;

        void Start()
        {
            Instantiation();
        }

        void Instantiation()
        {
            CarManager = VELVADOR.CarManager.GetInstance();
            StarManager = VELVADOR.StarManager.GetInstance();
            CurrentCar = CarManager.CurrentSelectedCar;

            // CarsPrefabs and CarAnims run parallel to CarManager.Cars, so SelectedCar indexes all
            // three.
            CarsPrefabs = new GameObject[CarManager.Cars.Length];
            CarAnims = new Animation[CarManager.Cars.Length];

            for( int i = 0; i < CarManager.Cars.Length; i++ )
            {
                // Each spawned car is parented under the garage and kept inactive until it drives
                // in.
                CarsPrefabs[i] = (GameObject)Instantiate( CarManager.Cars[i].CarSelectionPrefab );
                CarsPrefabs[i].transform.parent = transform;
                CarAnims[i] = CarsPrefabs[i].GetComponent<Animation>();
                CarsPrefabs[i].SetActive(false);

                // FirstCar entries are written as unlocked every time the garage opens.
                if( CarManager.Cars[i].FirstCar )
                    CarManager.Cars[i].CarUnlocked = true;
            }

            // Scene 1 is the garage view and scene 2 the level picker.
            scene = 1;

            // The first car drives in without the coroutine, so the arrow buttons keep whatever
            // state they already had.
            PlayDriveIn( CarManager.SelectedCar );

            UpdateGUI();
        }

        void LateUpdate()
        {
            if(Input.GetKeyUp (KeyCode.Escape))
                BackButton();

        }

        public void BackButton()
        {
            // Back from the garage leaves to the main menu, and back from the level picker returns
            // to the garage. Any other value does nothing.
            switch( scene )
            {
                case 1:
                    //escape main garage
                    GameManager.ReturnToMainMenu();
                    break;
                case 2:
                    //escape race settings
                    SwitchScene(1);
                    break;
            }
        }

        public void SwitchScene(int i)
        {
            scene = i;

            // A value other than 1 or 2 is stored, but both panels are left as they were.
            switch(scene)
            {
                case 1:
                    GarageGO.SetActive(true);
                    SelectLevelGO.SetActive(false);
                    break;
                case 2:
                    GarageGO.SetActive(false);
                    SelectLevelGO.SetActive(true);
                    break;
            };
        }

        public void NextCar()
        {
            // lastID must be read before NextCar changes the selection, so the right car drives
            // out.
            int lastID = CarManager.SelectedCar;
            CarManager.NextCar();
            CurrentCar = CarManager.CurrentSelectedCar;

            // Stops any swap still running before the new one starts.
            StopAllCoroutines();
            StartCoroutine( Animate( lastID, CarManager.SelectedCar ) );

            UpdateGUI();
        }

        public void PrevCar()
        {
            int lastID = CarManager.SelectedCar;
            CarManager.PrevCar();
            CurrentCar = CarManager.CurrentSelectedCar;

            StopAllCoroutines();
            StartCoroutine( Animate( lastID, CarManager.SelectedCar ) );

            UpdateGUI();
        }

        bool CheckIfAnimIsPlaying(int i)
        {
            if( CarAnims[i].isPlaying )
                return true;

            return false;
        }

        IEnumerator Animate(int last, int cur)
        {
            // The arrows stay hidden for the whole swap and come back only when DriveIn ends,
            // which blocks new swaps until then.
            SwitchPrevBtnState(false);
            SwitchNextBtnState(false);

            // Waits for the drive-out animation to end before the next car appears.
            yield return StartCoroutine( DriveOut( last ) );
            yield return StartCoroutine( DriveIn( cur ) );
        }

        IEnumerator DriveIn(int i)
        {
            CarsPrefabs[i].SetActive(true);
            CarAnims[i].Play(DriveInAnimName);
      
            // Checks once a frame until the animation stops.
            while( CarAnims[i].isPlaying )
                yield return null;

            SwitchPrevBtnState(true);
            SwitchNextBtnState(true);
        }

        IEnumerator DriveOut(int i)
        {
            CarAnims[i].Play(DriveOutAnimName);

            while( CarAnims[i].isPlaying )
                yield return null;

            // The car is hidden only after its exit animation completes.
            CarsPrefabs[i].SetActive(false);
        }
        
        bool CheckIfCarIsUnlocked()
        {
            return CarManager.Cars[CarManager.SelectedCar].CarUnlocked;
        }

        void PlayDriveIn(int i)
        {
            CarsPrefabs[i].SetActive( true );
            CarAnims[i].Play( DriveInAnimName );
        }

        void PlayDriveOut(int i)
        {
            CarAnims[i].Play( DriveOutAnimName );
        }

        public void BuyCar()
        {
            // CurrentCar and Cars[SelectedCar] must be the same car here: the check reads the
            // first, and the unlock and the payment use the second.
            if( StarManager.Stars >= CurrentCar.StarsNeedForUnlock )
            {
                CarManager.Cars[CarManager.SelectedCar].CarUnlocked = true;
                // Example: with 12 stars and a cost of 10, the car unlocks and 2 stars remain.
                StarManager.Stars -= CarManager.Cars[CarManager.SelectedCar].StarsNeedForUnlock;
                SpecialOffer.GetInstance().OfferTrigger( SpecialOffer.OfferTriggerType.CURRENCY );
                UpdateGUI();
            }
        }

        void UpdateGUI()
        {
            // Refreshes the labels, then shows Play for an unlocked car, or shows Buy only when
            // the stars cover its cost.
            NeededStarsText.text = "You need " +CurrentCar.StarsNeedForUnlock.ToString() + " stars to unlock this car";
            CarNameText.text = CurrentCar.CarName;
            CurrentStarsText.text = StarManager.Stars.ToString()+" / "+StarManager.MaxStars.ToString();

            if ( CheckIfCarIsUnlocked() )
            {
                SwitchPlayBtnState( true );
                SwitchBuyBtnState( false );
                NeededStarsText.enabled = false;
            }
            else
            {
                SwitchPlayBtnState( false );
                // Example: 8 stars against a cost of 10 hide both Play and Buy and show the
                // needed-stars text.
                if( StarManager.Stars >= CurrentCar.StarsNeedForUnlock )
                    SwitchBuyBtnState( true );
                else
                    SwitchBuyBtnState( false );
                NeededStarsText.enabled = true;
            }
        }

        void SwitchNextBtnState(bool b)
        {
            // Each toggle both disables the Button component and hides its object.
            NextBtn.enabled = b;
            NextBtn.gameObject.SetActive( b );
        }

        void SwitchPrevBtnState(bool b)
        {
            PrevBtn.enabled = b;
            PrevBtn.gameObject.SetActive( b );
        }

        void SwitchPlayBtnState(bool b)
        {
            PlayBtn.enabled = b;
            PlayBtn.gameObject.SetActive( b );
        }

        void SwitchBuyBtnState(bool b)
        {
            BuyBtn.enabled = b;
            BuyBtn.gameObject.SetActive( b );
        }
    }
}
