/*
 * Drives the real program's menus through the shared fixture by taps and key presses, then checks
 * the flow state, static game fields and private menu fields read by reflection. Each test
 * restarts the program, on a fresh profile or on the saved one, so that what survives a restart
 * can be checked. Every tap or press first waits for the shown screen, and any dialog, to open.
 * Tests that change shared statics such as achievement states or the language put them back in
 * finally blocks, because later tests in the collection run on the same process.
 */
using System;
using evdelix.java.util;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace pritaLix.Tests
{
    /// <summary>
    /// The menus, driven from the program's start by taps and keys: main menu buttons at
    /// x 140-340, y 70 + 48 i; Play screen modes at y 50, 146, 242; setting/info/language rows at
    /// y 40 + 46 i (x 90-390); dialog buttons (110-235 | 245-370, 185-225); Back/Exit at (5-125, 275-315).
    /// </summary>
    [Collection("program")]
    public class MenuTests
    {
        /// <summary>
        /// Indexes into the menu manager's smScreens array, compared with its smScreen field.
        /// </summary>
        private const int MAIN = 0, PLAY = 1, ACHIEVEMENTS = 2, LEADERBOARDS = 3, SETTINGS = 4, INFO = 5, INFO_TEXT = 6, LANGUAGE = 7;

        private readonly ProgramFixture fixture;

        public MenuTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RevolutionByTouchAndClassicByKeysReachTheComputerScreen()
        {
            // Zero scores, so choosing the mode goes straight to the computer screen instead of
            // raising the continue dialog that the next test exercises.
            GameEngine.sm_ultimateModeScore = 0;
            GameEngine.sm_classicModeScore = 0;
            fixture.Start(true);
            // y 90 hits main menu button 0 (70 + 48 * 0), which opens the Play screen; y 70 then
            // hits the first mode row at 50.
            Tap(240, 90);
            Assert.Equal(PLAY, WaitForScreen());
            Tap(240, 70);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_COMPUTER, 200));
            Assert.Equal(Game.GAME_MODE_ULTIMATE, GameEngine.sm_currentGameMode);

            // The same start by keys: A on the focused first button, then one step down selects
            // the second mode, Classic.
            fixture.Start(true);
            Press(Buttons.A);
            Assert.Equal(PLAY, WaitForScreen());
            Press(Buttons.DPadDown);
            Press(Buttons.A);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_COMPUTER, 200));
            Assert.Equal(Game.GAME_MODE_CLASSIC, GameEngine.sm_currentGameMode);
        }

        [Fact]
        public void ARevolutionInProgressAsksToContinueOrStartAfresh()
        {
            // A nonzero score and lives make the first mode ask whether to continue.
            GameEngine.sm_ultimateModeScore = 500;
            GameEngine.sm_ultimateModeLives = 3;
            fixture.Start(true);
            Tap(240, 90);
            WaitForScreen();
            // A selects the first mode; the second A answers the dialog, and the score and mode
            // show it continued.
            Press(Buttons.A);
            fixture.WaitMenu();
            Press(Buttons.A);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_COMPUTER, 200));
            Assert.Equal(500, GameEngine.sm_ultimateModeScore);
            Assert.Equal(ComputerScreenMenu.COMPUTER_MODE_CONTINUE_FROM_MENU, ProgramFixture.Get<int>(fixture.Computer, "mComputerMode"));

            fixture.Start(true);
            Tap(240, 90);
            WaitForScreen();
            Tap(240, 70);
            // x 300 is the right dialog button (245-370), which starts afresh and resets the
            // score.
            Tap(300, 205);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_COMPUTER, 200));
            Assert.Equal(0, GameEngine.sm_ultimateModeScore);
            Assert.Equal(ComputerScreenMenu.COMPUTER_MODE_START_GAME, ProgramFixture.Get<int>(fixture.Computer, "mComputerMode"));
        }

        [Fact]
        public void TimeAttackRefusesWhileLockedAndStartsWithThreeAchievements()
        {
            // Sets every achievement state to zero so Time Attack is locked.
            Array.Clear(Achievements.smAchievementState);
            try
            {
                fixture.Start(true);
                Tap(240, 90);
                WaitForScreen();
                // y 262 hits the third mode row at 242.
                Tap(240, 262);
                Assert.Equal(Toolkit.getText(284), DialogText());
                // Sixty frames later the program must still be in the menus, so the refusal did
                // not start a game.
                fixture.Frames(60);
                Assert.Equal(MenuIDs_Fields.STATE_GAME_MENUS, fixture.State);
                Press(Buttons.Back);
                Assert.True(fixture.Until(() => ProgramFixture.MenuScreen.ModalItem == null, 200));

                // Completing the first ACHIEVEMENTS_TO_UNLOCK_TIME_ATTACK achievements unlocks the
                // mode; two steps down reach the third row from the first.
                for (int i = 0; i < Tuner.ACHIEVEMENTS_TO_UNLOCK_TIME_ATTACK; i++)
                    Achievements.smAchievementState[i] = Achievements.ACHIEVEMENT_STATE_COMPLETE;
                Press(Buttons.DPadDown);
                Press(Buttons.DPadDown);
                Press(Buttons.A);
                Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_COMPUTER, 200));
                Assert.Equal(Game.GAME_MODE_TIME_ATTACK, GameEngine.sm_currentGameMode);
            }
            finally
            {
                Array.Clear(Achievements.smAchievementState);
            }
        }

        [Fact]
        public void MusicOffStopsTheMusicStaysOffAfterARestartAndOnPlaysItAgain()
        {
            fixture.Start(true);
            Assert.NotNull(CurrentMusic);
            Tap(240, 234);
            Assert.Equal(SETTINGS, WaitForScreen());
            // y 60 hits settings row 0 (40 + 46 * 0), the music toggle; off means volume 0 and no
            // current music.
            Tap(240, 60);
            Assert.Equal(0, Toolkit.MusicVolume);
            Assert.Null(CurrentMusic);
            Assert.Equal("Music: Off", Text(ButtonsOf(SETTINGS)[0]));

            // Restarting on the kept profile shows the volume was saved; three steps down reach
            // Settings, button 3, and A toggles music back to full volume.
            fixture.Start(false);
            Assert.Equal(0, Toolkit.MusicVolume);
            Assert.Null(CurrentMusic);
            Press(Buttons.DPadDown);
            Press(Buttons.DPadDown);
            Press(Buttons.DPadDown);
            Press(Buttons.A);
            Assert.Equal(SETTINGS, WaitForScreen());
            Press(Buttons.A);
            Assert.Equal(Toolkit.SOUND_VOLUME_MAX, Toolkit.MusicVolume);
            Assert.NotNull(CurrentMusic);
        }

        [Fact]
        public void ChoosingALanguageSwitchesTheTexts()
        {
            try
            {
                fixture.Start(true);
                Press(Buttons.DPadDown);
                Press(Buttons.DPadDown);
                Press(Buttons.DPadDown);
                Press(Buttons.A);
                Assert.Equal(SETTINGS, WaitForScreen());
                // Two steps down reach settings row 2, which opens the language list; y 106 hits
                // its row 1 (86), the French texts.
                Press(Buttons.DPadDown);
                Press(Buttons.DPadDown);
                Press(Buttons.A);
                Assert.Equal(LANGUAGE, WaitForScreen());
                Tap(240, 106);
                Assert.Equal(SETTINGS, WaitForScreen());
                Assert.Equal("Options", Title(SETTINGS));
                Assert.Equal("Musique: Oui", Text(ButtonsOf(SETTINGS)[0]));
                Press(Buttons.Back);
                Assert.Equal(MAIN, WaitForScreen());
                Assert.Equal("Jouer", Text(ButtonsOf(MAIN)[0]));

                // Setting the static back to English and restarting on the kept profile must still
                // show French, so the language is read from the saved profile.
                Toolkit.SelectedLanguage = 0;
                fixture.Start(false);
                Assert.Equal("Jouer", Text(ButtonsOf(MAIN)[0]));
            }
            finally
            {
                // Puts the language back so later tests that compare English texts hold.
                fixture.Midlet.Language = 0;
            }
        }

        [Fact]
        public void ResetAsksFirstThenClearsTheSavedProgress()
        {
            fixture.Start(true);
            // Values set after the fresh start, which the reset must clear.
            GameEngine.smClassicHighScore = 1234;
            Achievements.smAchievementState[0] = Achievements.ACHIEVEMENT_STATE_COMPLETE;
            GameEngine.sm_bossesDestroyed = 5;
            Tap(240, 234);
            WaitForScreen();
            // y 198 hits settings row 3 (178), which raises the reset dialog; Back cancels and
            // leaves the score alone.
            Tap(240, 198);
            Assert.Equal(Toolkit.getText(333), DialogText());
            Press(Buttons.Back);
            Assert.True(fixture.Until(() => ProgramFixture.MenuScreen.ModalItem == null, 200));
            Assert.Equal(1234, GameEngine.smClassicHighScore);

            Tap(240, 198);
            // x 170 is the left dialog button (110-235), which confirms the reset.
            Tap(170, 205);
            Assert.True(fixture.Until(() => ProgramFixture.MenuScreen.ModalItem == null, 200));
            Assert.Equal(0, GameEngine.smClassicHighScore);
            Assert.Equal(0, Achievements.numOfAccomplishedAchievements());
            Assert.Equal(0, GameEngine.sm_bossesDestroyed);

            // Setting the values again and restarting on the kept profile shows the cleared state
            // was saved and overwrites them on load.
            GameEngine.smClassicHighScore = 1234;
            Achievements.smAchievementState[0] = Achievements.ACHIEVEMENT_STATE_COMPLETE;
            fixture.Start(false);
            Assert.Equal(0, GameEngine.smClassicHighScore);
            Assert.Equal(0, Achievements.numOfAccomplishedAchievements());
        }

        [Fact]
        public void TheAchievementsScreenShowsACompletedAchievementAsCompleted()
        {
            int last = Achievements.smAchievements.Length - 1;
            Array.Clear(Achievements.smAchievementState);
            // Only the last achievement is complete, so its box and the first one must use
            // different animations, and the title shows a count of 1 out of the box count.
            Achievements.smAchievementState[last] = Achievements.ACHIEVEMENT_STATE_COMPLETE;
            try
            {
                fixture.Start(true);
                Tap(240, 138);
                Assert.Equal(ACHIEVEMENTS, WaitForScreen());
                MenusAchievementTextbox[] boxes = Static<MenusAchievementTextbox[]>("smAchievementBoxes");
                Assert.Same(ResourceManager.getAnimation(19), boxes[last].Sprite);
                Assert.Same(ResourceManager.getAnimation(18), boxes[0].Sprite);
                Assert.StartsWith(Achievements.getAchievementName(last), Static<MenusTextField[]>("smAchievementTexts")[last].Text);
                Assert.Contains(" 1/" + boxes.Length + " ", Title(ACHIEVEMENTS));
                // the list scrolls down to the last one, and no further
                for (int i = 0; i < 50; i++)
                    Press(Buttons.DPadDown);
                // The last box lies between the top and 48 pixels above the bottom; the first box
                // has moved up, but by no more than 72 pixels per box.
                Assert.InRange(boxes[last].Y, 0, Toolkit.ScreenHeight - 48);
                Assert.InRange(boxes[0].Y, -boxes.Length * 72, 0);
            }
            finally
            {
                Array.Clear(Achievements.smAchievementState);
            }
        }

        [Fact]
        public void InfoAndLeaderboardScreensShowTheirTexts()
        {
            fixture.Start(true);
            Tap(240, 282);
            Assert.Equal(INFO, WaitForScreen());
            // y 106 hits info row 1 (86), whose text screen shows text 323; (65, 295) is the Back
            // button.
            Tap(240, 106);
            Assert.Equal(INFO_TEXT, WaitForScreen());
            Assert.Equal(Toolkit.getText(323), Static<MenusTextField>("smInfoText").Text);
            Press(Buttons.Back);
            Assert.Equal(INFO, WaitForScreen());
            Tap(65, 295);
            Assert.Equal(MAIN, WaitForScreen());

            // Two steps down reach main menu button 2, Leaderboards, whose first text starts with
            // text 294 and ends with text 401.
            Press(Buttons.DPadDown);
            Press(Buttons.DPadDown);
            Press(Buttons.A);
            Assert.Equal(LEADERBOARDS, WaitForScreen());
            Assert.StartsWith(Toolkit.getText(294), Static<MenusTextField[]>("smLeaderboardTexts")[0].Text);
            Assert.EndsWith(Toolkit.getText(401), Static<MenusTextField[]>("smLeaderboardTexts")[0].Text);
        }

        [Fact]
        public void ExitAsksFirstThenEndsTheMidlet()
        {
            try
            {
                fixture.Start(true);
                // Back on the main menu raises the exit dialog; its right button dismisses it, and
                // ten more frames show no exit was requested.
                Press(Buttons.Back);
                Assert.Equal(Toolkit.getText(326), DialogText());
                Tap(300, 205);
                Assert.True(fixture.Until(() => ProgramFixture.MenuScreen.ModalItem == null, 200));
                fixture.Frames(10);
                Assert.False(Exiting);

                // The Back button raises the dialog again, and A confirms: the midlet first flags
                // the exit, then starts being destroyed.
                Tap(65, 295);
                Press(Buttons.A);
                Assert.True(fixture.Until(() => Exiting, 200));
                Assert.True(fixture.Until(() => ProgramFixture.Get<bool>(fixture.Midlet, "m_beingDestroyed"), 200));
            }
            finally
            {
                // The midlet was ended, so later tests need a running program again.
                fixture.Start(true);
            }
        }

        [Fact]
        public void ThePauseMenuQuitsToTheMainMenuOnlyOnceConfirmed()
        {
            GameEngine.sm_classicModeScore = 0;
            fixture.Start(true);
            Tap(240, 90);
            WaitForScreen();
            // y 166 hits the second mode row at 146, Classic, with the score at zero so no dialog
            // comes.
            Tap(240, 166);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_COMPUTER, 200));
            // The computer screen needs repeated taps before the game runs; fixture.Tap is used
            // because the menu wait would fail outside the menus.
            Assert.True(fixture.Until(() =>
            {
                fixture.Tap(240, 160);
                return fixture.State == MenuIDs_Fields.STATE_GAME;
            }, 300));
            // Back in the game opens the pause menu; its right button at y 205 asks a first
            // question (text 203).
            fixture.Press(Buttons.Back);
            Assert.True(MenusWindowsManager.isPauseMenuActive());
            Tap(300, 205);
            Assert.Equal(Toolkit.getText(203), DialogText());
            // Back from that dialog leaves a second dialog (text 318) and the game still running,
            // so nothing has quit yet.
            Press(Buttons.Back);
            Assert.Equal(Toolkit.getText(318), DialogText());
            Assert.Equal(MenuIDs_Fields.STATE_GAME, fixture.State);
            // Right again, then the left button confirms, and the flow returns to the main menu.
            Tap(300, 205);
            Tap(170, 205);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_GAME_MENUS, 200));
            Assert.Equal(MAIN, WaitForScreen());
        }

        private bool Exiting
        {
            // Reads the midlet's private m_exitApplication flag.
            get { return ProgramFixture.Get<bool>(fixture.Midlet, "m_exitApplication"); }
        }

        private static T Static<T>(string field)
        {
            return ProgramFixture.Static<T>(typeof(MenusWindowsManager), field);
        }

        private static object CurrentMusic
        {
            get { return ProgramFixture.Static<object>(typeof(Toolkit), "sm_currentMusic"); }
        }

        private static MenusButton[] ButtonsOf(int screen)
        {
            // Keeps only the MenusButton components, in screen order, so index 0 is the first
            // button even if other components come before it.
            Vector components = ProgramFixture.Get<Vector>(Static<MenusButtonScrollingGroup[]>("smScreens")[screen], "mComponents");
            System.Collections.Generic.List<MenusButton> buttons = new System.Collections.Generic.List<MenusButton>();
            for (int i = 0; i < components.size(); i++)
                if (components.elementAt(i) is MenusButton)
                    buttons.Add((MenusButton)components.elementAt(i));
            return buttons.ToArray();
        }

        private static string Text(MenusButton button)
        {
            return ProgramFixture.Get<string>(button, "mText");
        }

        private static string Title(int screen)
        {
            return Static<MenusTextField[]>("smTitles")[screen].Text;
        }

        /// <summary>
        /// The question of the dialog that is up, once it has opened.
        /// </summary>
        private string DialogText()
        {
            Assert.True(fixture.Until(() => ProgramFixture.MenuScreen.ModalItem != null, 200), "no dialog came");
            fixture.WaitMenu();
            // The question is the modal item's first component, read only after the dialog has
            // opened.
            return ((MenusTextField)ProgramFixture.Get<Vector>(ProgramFixture.MenuScreen.ModalItem, "mComponents").elementAt(0)).Text;
        }

        private int WaitForScreen()
        {
            fixture.WaitMenu();
            // Returns the shown screen's index once it has opened, to compare with the constants
            // above.
            return Static<int>("smScreen");
        }

        private void Tap(int x, int y)
        {
            // Waits for the shown screen and any dialog to open so the tap reaches a screen that
            // takes input.
            fixture.WaitMenu();
            fixture.Tap(x, y);
        }

        private void Press(Buttons button)
        {
            fixture.WaitMenu();
            fixture.Press(button);
        }
    }
}
