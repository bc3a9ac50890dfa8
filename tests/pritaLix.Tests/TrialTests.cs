/*
 * Checks that trial limits on continues, classic levels and boss achievements hold until the paid
 * flag is set, that the leaderboards screen shows a failed read for all three modes with no
 * signed-in gamer, and that a trial game over offers the premium button, after which the menus
 * drop the upsell button. Each test starts the program through the shared collection fixture, and
 * the paid state and static game state are restored in finally blocks so later tests still see a
 * trial.
 */
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace pritaLix.Tests
{
    /// <summary>
    /// The trial (the store stand-in answers unpaid unless a test says otherwise) and the Live services without a
    /// signed-in gamer.
    /// </summary>
    [Collection("program")]
    public class TrialTests
    {
        /// <summary>
        /// Shared by every test in the "program" collection, so static game state persists between
        /// tests.
        /// </summary>
        private readonly ProgramFixture fixture;

        public TrialTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TrialLimitsHoldUntilTheStoreSaysPaid()
        {
            fixture.Start(true);
            // Empty achievement states and a single destroyed boss leave index 6 as the only
            // bosses achievement within reach.
            System.Array.Clear(Achievements.smAchievementState);
            GameEngine.sm_currentGameMode = GameEngine.GAME_MODE_REVOLUTION;
            GameEngine.sm_bossesDestroyed = 1;
            try
            {
                Assert.Equal(0, Tuner.NUM_OF_CONTINUES);
                Assert.Equal(15, Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS);
                // While unpaid, no achievement is awarded even though the boss count qualifies.
                Assert.Equal(-1, Achievements.checkAchievementsPerType(Achievements.ACHIEVENT_TYPE_BOSSES));
                Assert.Equal(Achievements.ACHIEVEMENT_STATE_INCOMPLETE, Achievements.smAchievementState[6]);

                ProgramFixture.SetPaid(true);
                // The same members now return paid values, so they are read on each access rather
                // than fixed at start.
                Assert.Equal(10, Tuner.NUM_OF_CONTINUES);
                Assert.Equal(99, Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS);
                // "boss breaker jr." (1 boss) is earned, once
                Assert.Equal(6, Achievements.checkAchievementsPerType(Achievements.ACHIEVENT_TYPE_BOSSES));
                Assert.Equal(Achievements.ACHIEVEMENT_STATE_COMPLETE, Achievements.smAchievementState[6]);
                // A second check finds index 6 already complete and returns -1.
                Assert.Equal(-1, Achievements.checkAchievementsPerType(Achievements.ACHIEVENT_TYPE_BOSSES));
            }
            finally
            {
                // Restores the trial and clears counters for the tests that follow.
                ProgramFixture.SetPaid(false);
                GameEngine.sm_bossesDestroyed = 0;
                System.Array.Clear(Achievements.smAchievementState);
            }
        }

        [Fact]
        public void LeaderboardsScreenShowsTheReadFailedWithNoTable()
        {
            fixture.Start(true);
            fixture.Press(Microsoft.Xna.Framework.Input.Buttons.DPadDown);
            fixture.Press(Microsoft.Xna.Framework.Input.Buttons.DPadDown);
            fixture.Press(Microsoft.Xna.Framework.Input.Buttons.A);
            fixture.WaitMenu();

            LiveFeature live = LiveFeature.getInstance();
            MenusTextField[] texts = ProgramFixture.Static<MenusTextField[]>(typeof(MenusWindowsManager), "smLeaderboardTexts");
            // Modes 0 to 2 each show a failed read, no score table, and a label ending with text
            // 401.
            for (int mode = 0; mode < 3; mode++)
            {
                Assert.Equal(LiveFeature.LBStatus.ReadFail, live.getLeaderBoardStatus(mode));
                Assert.Null(live.getHiScores(mode));
                Assert.EndsWith(Toolkit.getText(401), texts[mode].Text);
            }
        }

        [Fact]
        public void TrialGameOverOffersPremiumAndTheMenuReadsTheLicenceAgain()
        {
            GameEngine.sm_classicModeScore = 0;
            fixture.Start(true);
            fixture.Tap(240, 70);
            fixture.WaitMenu();
            fixture.Tap(240, 146);
            fixture.WaitComputer();
            fixture.Tap(240, 160);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_GAME, 200));
            // The trial grants no continues, matching the zero checked in the first test.
            Assert.Equal(0, Game.sm_numOfContinues);

            // With one life left, the kill ends the game and brings up the computer screen.
            GameEngine.smLives = 1;
            GameEngine.handlePlayerKill();
            fixture.WaitComputer();
            MenusButton premium = ProgramFixture.Static<MenusButton>(typeof(ComputerScreenMenu), "smContinueButton");
            // In a trial the continue button carries text 144 instead.
            Assert.Equal(Toolkit.getText(144), ProgramFixture.Get<string>(premium, "mText"));
            try
            {
                // bought in the store the button opens; the game has not read the licence yet
                Guide.SimulateTrialMode = false;
                // The flag still reads free until the menus read the licence again.
                Assert.True(Statics.FREE_IPHONE_VERSION);
                fixture.Tap(100, 285);
                Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_GAME_MENUS, 200));
                // Returning to the menus has cleared the free flag.
                Assert.False(Statics.FREE_IPHONE_VERSION);
                MenusButtonScrollingGroup main = ProgramFixture.Static<MenusButtonScrollingGroup[]>(typeof(MenusWindowsManager), "smScreens")[0];
                // The main screen no longer lists the upsell button among its components.
                Assert.False(ProgramFixture.Get<evdelix.java.util.Vector>(main, "mComponents").contains(ProgramFixture.Static<MenusButton>(typeof(MenusWindowsManager), "smUpsellButton")));
            }
            finally
            {
                ProgramFixture.SetPaid(false);
            }
        }
    }
}
