/*
 * Checks the main menu's store, special offer, radio and cross-promo banner, mostly through the
 * captured console log, where purchase requests, URL opens and errors show up. Asked counts the
 * log lines that start with the purchase prefix for an id, so the tests can count requests per
 * product. The banner tests run once with WWW_PROXY at the ad server from SceneTest and once at a
 * closed port.
 */
namespace Tests
{
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using UnityEngine;
    using UnityEngine.UI;
    using VELVADOR;
    using Xunit;

    public class MenuServicesTests : SceneTest
    {
        /// <summary>
        /// Matches by prefix, so Asked("offer.") counts a purchase of any id beginning with offer.;
        /// the whole log is split on newlines and each line counts once.
        /// </summary>
        int Asked(string id) { return Log.ToString().Split('\n').Count(l => l.StartsWith("Unibiller: purchase of " + id)); }

        [Fact]
        public void The_store_grows_in_asks_once_open_is_answered_unpaid_and_closes()
        {
            Load("MainMenu");
            Tap("StoreBtn");
            var store = GameObject.Find("Store");
            // Tap has run one second, so the store is still scaling up and its x scale lies
            // strictly between 0.1 and 0.99.
            Assert.InRange(store.transform.localScale.x, 0.1f, 0.99f);
            Tap("StarsSmallBtn");
            // A tap while the store is still growing asks for no purchase.
            Assert.Equal(0, Asked("stars.small"));
            Engine.Run(1);
            // One more second finishes the grow-in to full scale.
            Assert.True(store.transform.localScale == Vector3.one);

            // Two taps with no frame between them give one request, so an unanswered purchase
            // blocks another for the same button.
            Example.Host.Tap("StarsSmallBtn");
            Example.Host.Tap("StarsSmallBtn");
            Assert.Equal(1, Asked("stars.small"));
            // The frame delivers the answer, logged with success False.
            Engine.Frame();
            Assert.Contains("Purchase with id: stars.small is succes: False", Log.ToString());
            // Once the answer has come, a different product can be asked for.
            Tap("StarsLargeBtn");
            Assert.Equal(1, Asked("stars.large"));

            Tap("DismissBtn");
            // Six seconds let the shrink finish; the store then ends inactive at zero scale.
            Engine.Run(6);
            Assert.False(store.activeSelf);
            Assert.True(store.transform.localScale == Vector3.zero);
        }

        [Fact]
        public void A_car_buy_shows_an_offer_that_asks_a_purchase_and_rearms_on_the_answer()
        {
            PlayerPrefs.SetInt("Stars", 5);
            Load("MainMenu");
            Tap("NextBtn");
            Assert.Null(GameObject.Find("OfferBtn0") ?? GameObject.Find("OfferBtn1"));
            Tap("BuyBtn");
            // Which of the two offer buttons appears is not fixed, so both names are looked up.
            var offer = GameObject.Find("OfferBtn0") ?? GameObject.Find("OfferBtn1");
            Example.Host.Tap(offer.name);
            Assert.False(offer.activeSelf);
            // BtnHandler is called twice with a frame between; each call adds one offer purchase,
            // so the handler is armed again once the first answer arrives.
            SpecialOffer.GetInstance().BtnHandler();
            Assert.Equal(1, Asked("offer."));
            Engine.Frame();
            SpecialOffer.GetInstance().BtnHandler();
            Assert.Equal(2, Asked("offer."));
        }

        [Fact]
        public void The_radio_plays_by_the_music_pref_switches_and_stays_one_across_loads()
        {
            Load("MainMenu");
            var radio = CarRadio.GetInstance().GetComponent<AudioSource>();
            Assert.False(radio.isPlaying);
            Tap("MusicBtn");
            Assert.True(radio.isPlaying);
            Assert.Equal(0.6f, radio.volume);

            Engine.Reset();
            // The pref is set after the reset and before the load, so this time the radio starts
            // playing and looping.
            PlayerPrefs.SetInt("MusicState", 1);
            Load("MainMenu");
            radio = CarRadio.GetInstance().GetComponent<AudioSource>();
            Assert.True(radio.isPlaying && radio.loop);
            Tap("MusicBtn");
            Assert.Equal(0, radio.volume);
            Back();
            Back();
            // After two back presses exactly one CarRadio is active, and the AudioSource taken
            // earlier still responds to MusicBtn.
            Assert.Single(Engine.Active<CarRadio>());
            Tap("MusicBtn");
            Assert.Equal(0.6f, radio.volume);
        }

        [Fact]
        public void The_banner_loads_from_the_ad_server_and_a_click_opens_its_link()
        {
            Load("MainMenu");
            var banner = Find<RawImage>("CrossPromo");
            Assert.Contains("loadbanner", Log.ToString());
            Assert.True(banner.enabled);
            Assert.Equal(300, banner.texture.width);
            Tap("PromoBtn");
            // The click is seen only through the logged OpenURL line.
            Assert.Contains("OpenURL: http://ads.example/app.php?s=YOUR_BANNER_ID", Log.ToString());
        }

        [Fact]
        public void Without_the_ad_server_the_banner_stays_hidden_and_the_menu_goes_on()
        {
            // Binding port 0 picks a free loopback port; stopping the listener at once leaves
            // nothing listening there, so the proxy cannot be reached.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            System.Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
            closed.Stop();
            Load("MainMenu");
            Assert.False(Find<RawImage>("CrossPromo").enabled);
            // The failed banner load is logged as an IndexOutOfRangeException, and the menu still
            // fills in the car name.
            Assert.Contains("IndexOutOfRangeException", Log.ToString());
            Assert.Equal("Falcon", TextOf("CarNameText"));
        }
    }
}
