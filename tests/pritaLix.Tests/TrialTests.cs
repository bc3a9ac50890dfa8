using System.Reflection;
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
        private readonly ProgramFixture fixture;

        public TrialTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A fresh start, waiting for the new program's main menu (the fixture's Start reads the old MIDlet's
        /// state until the new one's first frame).
        /// </summary>
        private void Restart()
        {
            fixture.Start(true);
            fixture.Frames(1);
            Assert.True(fixture.Until(() => Ready(MenuIDs_Fields.STATE_GAME_MENUS), 2000));
        }

        /// <summary>
        /// In the flow state, with its screen open for input: the menu screen opened or the computer talking.
        /// </summary>
        private bool Ready(int state)
        {
            if (fixture.State != state)
                return false;
            if (state == MenuIDs_Fields.STATE_GAME_MENUS)
                return ProgramFixture.Get<int>(Static<MenusButtonScrollingGroup[]>(typeof(MenusWindowsManager), "smScreens")[Static<int>(typeof(MenusWindowsManager), "smScreen")], "mState") == 1;
            Game game = (Game)ProgramFixture.Get<FlowHandler>(fixture.Midlet.mGameFlowProcessor, "mFlowHandler");
            return ProgramFixture.Get<int>(ProgramFixture.Get<ComputerScreenMenu>(game, "mComputerScreen"), "mState") == ComputerScreenMenu.STATE_SHOWING_TEXT;
        }

        private static void SetPaid(bool paid)
        {
            Guide.SimulateTrialMode = !paid;
            XBOXLive.isTrial(true);
        }

        private static T Static<T>(System.Type type, string field)
        {
            return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void TrialLimitsHoldUntilTheStoreSaysPaid()
        {
            Restart();
            System.Array.Clear(Achievements.smAchievementState);
            GameEngine.sm_currentGameMode = GameEngine.GAME_MODE_REVOLUTION;
            GameEngine.sm_bossesDestroyed = 1;
            try
            {
                Assert.Equal(0, Tuner.NUM_OF_CONTINUES);
                Assert.Equal(15, Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS);
                Assert.Equal(-1, Achievements.checkAchievementsPerType(Achievements.ACHIEVENT_TYPE_BOSSES));
                Assert.Equal(Achievements.ACHIEVEMENT_STATE_INCOMPLETE, Achievements.smAchievementState[6]);

                SetPaid(true);
                Assert.Equal(10, Tuner.NUM_OF_CONTINUES);
                Assert.Equal(99, Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS);
                // "boss breaker jr." (1 boss) is earned, once
                Assert.Equal(6, Achievements.checkAchievementsPerType(Achievements.ACHIEVENT_TYPE_BOSSES));
                Assert.Equal(Achievements.ACHIEVEMENT_STATE_COMPLETE, Achievements.smAchievementState[6]);
                Assert.Equal(-1, Achievements.checkAchievementsPerType(Achievements.ACHIEVENT_TYPE_BOSSES));
            }
            finally
            {
                SetPaid(false);
                GameEngine.sm_bossesDestroyed = 0;
                System.Array.Clear(Achievements.smAchievementState);
            }
        }

        [Fact]
        public void LeaderboardsScreenShowsTheReadFailedWithNoTable()
        {
            Restart();
            fixture.Press(Microsoft.Xna.Framework.Input.Buttons.DPadDown);
            fixture.Press(Microsoft.Xna.Framework.Input.Buttons.DPadDown);
            fixture.Press(Microsoft.Xna.Framework.Input.Buttons.A);
            Assert.True(fixture.Until(() => Ready(MenuIDs_Fields.STATE_GAME_MENUS), 200));

            LiveFeature live = LiveFeature.getInstance();
            MenusTextField[] texts = Static<MenusTextField[]>(typeof(MenusWindowsManager), "smLeaderboardTexts");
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
            Restart();
            fixture.Tap(240, 70);
            Assert.True(fixture.Until(() => Ready(MenuIDs_Fields.STATE_GAME_MENUS), 200));
            fixture.Tap(240, 146);
            Assert.True(fixture.Until(() => Ready(MenuIDs_Fields.STATE_COMPUTER), 400));
            fixture.Tap(240, 160);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_GAME, 200));
            Assert.Equal(0, Game.sm_numOfContinues);

            GameEngine.smLives = 1;
            GameEngine.handlePlayerKill();
            Assert.True(fixture.Until(() => Ready(MenuIDs_Fields.STATE_COMPUTER), 600));
            MenusButton premium = Static<MenusButton>(typeof(ComputerScreenMenu), "smContinueButton");
            Assert.Equal(Toolkit.getText(144), ProgramFixture.Get<string>(premium, "mText"));
            try
            {
                // bought in the store the button opens; the game has not read the licence yet
                Guide.SimulateTrialMode = false;
                Assert.True(Statics.FREE_IPHONE_VERSION);
                fixture.Tap(100, 285);
                Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_GAME_MENUS, 200));
                Assert.False(Statics.FREE_IPHONE_VERSION);
                MenusButtonScrollingGroup main = Static<MenusButtonScrollingGroup[]>(typeof(MenusWindowsManager), "smScreens")[0];
                Assert.False(ProgramFixture.Get<evdelix.java.util.Vector>(main, "mComponents").contains(Static<MenusButton>(typeof(MenusWindowsManager), "smUpsellButton")));
            }
            finally
            {
                SetPaid(false);
            }
        }
    }
}
