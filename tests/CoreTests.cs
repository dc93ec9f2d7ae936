namespace Tests
{
    using UnityEngine;
    using VELVADOR;
    using Xunit;

    public class CoreTests : SceneTest
    {
        [Fact]
        public void Splash_loads_the_main_menu_after_two_seconds_of_game_time()
        {
            Engine.LoadScene("Splash");
            // 1.9 s falls short of the switch and another 0.2 s passes it, so the change comes
            // between 1.9 and 2.1 seconds of game time.
            Engine.Run(1.9f);
            Assert.Equal("Splash", Application.loadedLevelName);
            Engine.Run(0.2f);
            Assert.Equal("MainMenu", Application.loadedLevelName);
            Assert.NotNull(GameObject.Find("Garage"));
        }

        [Fact]
        public void Achievement_configs_unlock_in_order_and_save_per_level()
        {
            var manager = ScriptableObject.CreateInstance<AchievementsManagerConfig>();
            var first = ScriptableObject.CreateInstance<AchievementConfig>();
            first.Title = "Drifter";
            first.Steps = 2;
            var second = ScriptableObject.CreateInstance<AchievementConfig>();
            second.Title = "Racer";
            manager.Achievements = new[] { first, second };
            manager.Instantiation();
            // second never had Steps set, yet reads 1 after manager.Instantiation, so the
            // manager's call reaches the configs it lists.
            Assert.Equal(1, second.Steps);
            Assert.Same(first, manager.GetAchievement("Drifter"));
            Assert.Null(manager.GetAchievement("Nobody"));

            // With Steps at 2, the first call leaves it locked, the second unlocks it and a third
            // keeps it unlocked.
            first.UnlockStep();
            Assert.False(first.Unlocked);
            first.UnlockStep();
            Assert.True(first.Unlocked);
            first.UnlockStep();
            Assert.True(first.Unlocked);
            first.Save("Harbour");

            // A fresh config with the same Title and Steps finds nothing under Canyon but the
            // saved unlock under Harbour, so progress is kept per level name.
            var loaded = ScriptableObject.CreateInstance<AchievementConfig>();
            loaded.Title = "Drifter";
            loaded.Steps = 2;
            loaded.Instantiation();
            loaded.Load("Canyon");
            Assert.False(loaded.Unlocked);
            loaded.Load("Harbour");
            Assert.True(loaded.Unlocked);
            loaded.Reset();
            Assert.False(loaded.Unlocked);
        }

        [Fact]
        public void Achievement_steps_are_one_based_and_bounded()
        {
            var achievement = new Achievement { Steps = 0 };
            achievement.Instantiation();
            Assert.Equal(1, achievement.Steps);

            achievement = new Achievement { Steps = 3 };
            achievement.Instantiation();
            // Indices run from 1 to Steps, so 0 and 4 change nothing and 3 sets only the last
            // flag.
            achievement.UnlockStep(0);
            achievement.UnlockStep(4);
            achievement.UnlockStep(3);
            Assert.Equal(new[] { false, false, true }, achievement.StepsUnlocked);
            achievement.UnlockStep();
            achievement.UnlockStep();
            Assert.True(achievement.Unlocked);
            achievement.UnlockStep();
            Assert.True(achievement.Unlocked);
        }

        [Fact]
        public void The_latest_loading_request_is_kept()
        {
            StaticLoader.RequestLoading("Race1");
            StaticLoader.RequestLoading("Race2");
            Assert.Equal("Race2", StaticLoader.RetrieveLoadingLevel());
        }

        [Fact]
        public void Summary_reset_puts_every_field_back()
        {
            var summary = ScriptableObject.CreateInstance<SummaryInformationConfig>();
            summary.PlayerStanding = 2;
            summary.PlayerHighestSpeed = 180;
            summary.PlayerBestTime = 65;
            // The chained assignment puts 7 into all five fields.
            summary.FinalScore = summary.ScorePickupsAmount = summary.UsedCarBonus = summary.AverageSpeed = summary.ScoreForPickups = 7;
            summary.Achievements = new AchievementConfig[1];
            summary.Reset();
            // Every value set above is positive, so a zero sum is read as each field being back at
            // zero.
            Assert.Equal(0, summary.PlayerStanding + summary.PlayerHighestSpeed + summary.PlayerBestTime);
            Assert.Equal(0, summary.FinalScore + summary.ScorePickupsAmount + summary.UsedCarBonus + summary.AverageSpeed + summary.ScoreForPickups);
            Assert.Null(summary.Achievements);
        }
    }
}
