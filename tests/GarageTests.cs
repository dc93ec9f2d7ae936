/*
 * Drives the main menu's garage by tapping buttons and reading texts. It covers stepping through
 * cars with wrap-around, buying a locked car with stars and what lasts past Engine.Reset, and the
 * back key leaving level select and then reloading the menu.
 */
namespace Tests
{
    using UnityEngine;
    using VELVADOR;
    using Xunit;

    public class GarageTests : SceneTest
    {
        /// <summary>
        /// Find returns only objects active in the hierarchy, so not shown means missing or
        /// deactivated.
        /// </summary>
        static bool Shown(string name) { return GameObject.Find(name) != null; }

        [Fact]
        public void Car_choice_moves_through_the_cars_and_wraps()
        {
            Load("MainMenu");
            Assert.Equal("Falcon", TextOf("CarNameText"));
            Assert.Equal("0 / 15", TextOf("CurrentStarsText"));
            Assert.True(Shown("PlayBtn"));

            Tap("NextBtn");
            Assert.Equal("Stingray", TextOf("CarNameText"));
            // Straight after a tap both arrows are hidden and return within one second of game
            // time, hence the Engine.Run(1) before each further tap.
            Assert.False(Shown("NextBtn") || Shown("PrevBtn"));
            Assert.Equal("You need 3 stars to unlock this car", TextOf("NeededStarsText"));
            Assert.False(Shown("PlayBtn"));
            Engine.Run(1);
            Assert.True(Shown("NextBtn") && Shown("PrevBtn"));

            Tap("PrevBtn");
            Engine.Run(1);
            Tap("PrevBtn");
            Assert.Equal("Thunderbolt", TextOf("CarNameText"));
            Assert.Same(CarManager.GetInstance().Cars[2], CarManager.GetInstance().CurrentSelectedCar);
        }

        [Fact]
        public void Buying_takes_the_stars_and_is_kept_only_with_enough_stars()
        {
            // Five stars minus the Stingray's price of 3 leaves the 2 shown as "2 / 15" after
            // buying.
            PlayerPrefs.SetInt("Stars", 5);
            Load("MainMenu");
            Tap("NextBtn");
            Assert.True(Shown("BuyBtn"));
            Engine.Run(1);
            Tap("NextBtn");
            Assert.False(Shown("BuyBtn"));
            Find<Garage>("Garage").BuyCar();
            Assert.Equal(5, PlayerPrefs.GetInt("Stars"));

            Engine.Run(1);
            Tap("PrevBtn");
            Tap("BuyBtn");
            Assert.Equal("2 / 15", TextOf("CurrentStarsText"));
            Assert.True(Shown("PlayBtn") && !Shown("BuyBtn"));

            // After Engine.Reset the Stingray purchase and the 2 stars remain, but Cars[2] is
            // still locked.
            Engine.Reset();
            Load("MainMenu");
            Tap("NextBtn");
            Assert.True(Shown("PlayBtn"));
            Assert.Equal("2 / 15", TextOf("CurrentStarsText"));
            Assert.False(CarManager.GetInstance().Cars[2].CarUnlocked);
        }

        [Fact]
        public void The_back_key_leaves_level_select_then_reloads_the_menu()
        {
            Load("MainMenu");
            Tap("PlayBtn");
            Assert.True(Shown("SelectLevelGO") && !Shown("GarageGO"));
            Back();
            Assert.True(Shown("GarageGO") && !Shown("SelectLevelGO"));
            var garage = Find<Garage>("Garage");
            Back();
            Assert.Equal("MainMenu", Application.loadedLevelName);
            // The garage found before the reload was destroyed with the old scene, so it tests
            // false.
            Assert.False(garage);
            Assert.True(Shown("GarageGO"));
        }
    }
}
