/*
 * Drives the main menu's level select and checks the level data behind it, with each test starting
 * from the fresh engine and empty prefs that SceneTest sets up. The menu tests tap through
 * MainMenu and read the level name, mode and direction texts and the Lock object. The star and
 * reset tests call LevelManager and RaceInformationConfig directly.
 */
namespace Tests
{
    using RacingGameKit;
    using UnityEngine;
    using VELVADOR;
    using Xunit;

    public class LevelTests : SceneTest
    {
        [Fact]
        public void Level_select_shows_the_first_level_open_and_plays_it()
        {
            Load("MainMenu");
            Tap("PlayBtn");
            Assert.Equal("Harbour Sprint", TextOf("LevelNameText"));
            Assert.Equal("Race", TextOf("GameModeText"));
            Assert.Equal("Forward", TextOf("DirectionText"));
            // With empty prefs the first level is open, so GameObject.Find, which finds only
            // active objects, returns null for Lock.
            Assert.Null(GameObject.Find("Lock"));
            // The first PlayBtn tap opened level select; this second one, on the level screen,
            // loads the race scene.
            Tap("PlayBtn");
            Assert.Equal("Race1", Application.loadedLevelName);
        }

        [Fact]
        public void A_locked_current_level_shows_the_lock_and_no_play_button()
        {
            // The current-level pref is set before the menu loads, so level select opens on the
            // second level, which the test expects to be locked.
            PlayerPrefs.SetInt("CURRENTLEVELPREFIX", 1);
            Load("MainMenu");
            Tap("PlayBtn");
            Assert.Equal("Canyon Loop", TextOf("LevelNameText"));
            Assert.NotNull(GameObject.Find("Lock"));
            // Host.Tap is called directly because Tap would fail its own assertion when no active
            // button is found.
            Assert.False(Example.Host.Tap("PlayBtn"));
        }

        [Fact]
        public void Each_star_of_a_level_unlocks_and_reads_back()
        {
            Load("MainMenu");
            var manager = LevelManager.GetInstance();
            var level = manager.GetCurrentLevel();
            // The loop runs to MaxStars inclusive, so MaxStars + 1 star indexes are unlocked and
            // read back; the index past that must still read as locked after UnlockStar.
            for (int i = 0; i <= manager.MaxStars; i++)
            {
                Assert.False(level.CheckForUnlockStar(i));
                level.UnlockStar(i);
                Assert.True(level.CheckForUnlockStar(i));
            }
            level.UnlockStar(manager.MaxStars + 1);
            Assert.False(level.CheckForUnlockStar(manager.MaxStars + 1));
        }

        [Fact]
        public void Reset_information_puts_the_race_back_to_its_defaults()
        {
            var information = ScriptableObject.CreateInstance<RaceInformationConfig>();
            information.Direction = RaceDirection.Reverse;
            information.Mode = GameMode.TimeAttack;
            information.QuickRace = true;
            information.ResetInformation();
            Assert.Equal(RaceDirection.Forward, information.Direction);
            Assert.Equal(GameMode.Race, information.Mode);
            Assert.False(information.QuickRace);
        }
    }
}
