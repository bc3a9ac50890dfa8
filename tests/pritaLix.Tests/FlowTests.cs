using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace pritaLix.Tests
{
    /// <summary>
    /// The game flow: the real FlowProcessor, Game and GameEngine driven from the program's start
    /// by taps, keys and frames.
    /// </summary>
    [Collection("program")]
    public class FlowTests
    {
        // the Play screen's buttons: Revolution, Classic, Time Attack
        private static readonly int[] MODE_Y = { 70, 166, 262 };

        private readonly ProgramFixture fixture;

        public FlowTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Waits until a box is up on the menu screen shown (the pause menu's, a confirmation) and takes taps.
        /// </summary>
        private void WaitDialog()
        {
            Assert.True(fixture.Until(() => ProgramFixture.MenuScreen.ModalItem != null, 300));
            fixture.WaitMenu();
        }

        /// <summary>
        /// Waits until the computer screen, in the given mode, shows its text.
        /// </summary>
        private void WaitComputer(int computerMode)
        {
            fixture.WaitComputer();
            Assert.Equal(computerMode, ProgramFixture.Get<int>(fixture.Computer, "mComputerMode"));
        }

        /// <summary>
        /// Main menu: Play, a mode; the computer screen's start text; tap: the game.
        /// </summary>
        private void StartNewGame(int mode)
        {
            // no run in progress (an earlier test may have left one): the menus then start a new game at once
            GameEngine.sm_classicModeScore = 0;
            GameEngine.sm_ultimateModeScore = 0;
            fixture.WaitMenu();
            fixture.Tap(240, 90);
            fixture.WaitMenu();
            // MODE_Y is indexed from 0 and modes from 1.
            fixture.Tap(240, MODE_Y[mode - 1]);
            WaitComputer(ComputerScreenMenu.COMPUTER_MODE_START_GAME);
            Assert.Equal(mode, GameEngine.sm_currentGameMode);
            // The tap on the start text is what moves on to the game.
            fixture.Tap(240, 160);
            EnterGame();
        }

        /// <summary>
        /// Waits for the game state and its first frame, then until the first tutorials (once a profile) are
        /// closed and no text box is up.
        /// </summary>
        private void EnterGame()
        {
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_GAME, 300));
            fixture.Frames(1);
            Assert.True(Play(() => GameEngine.smTutorialDone[2] && GameEngine.smTextBox.State == MenusTextbox.STATE_INACTIVE, 600));
        }

        /// <summary>
        /// Runs frames, closing the tutorials with fire, until the condition holds.
        /// </summary>
        private bool Play(Func<bool> condition, int maxFrames)
        {
            return fixture.Until(() =>
            {
                // Fire is pressed only while a tutorial is up, and once per frame, so each
                // tutorial is closed as it appears.
                if (GameEngine.CurrentTutorial >= 0)
                    fixture.Press(Buttons.A);
                return condition();
            }, maxFrames);
        }

        private void LoseLastPaddle()
        {
            // With one life left the kill is the last one, and the game must leave STATE_GAME
            // within 1000 frames.
            GameEngine.smLives = 1;
            GameEngine.smTime = 0;
            GameEngine.handlePlayerKill();
            Assert.True(Play(() => fixture.State != MenuIDs_Fields.STATE_GAME, 1000));
        }

        [Fact]
        public void TheProgramStartsOnTheSplashAndGoesOnToTheMainMenu()
        {
            // Disposes the running program and deletes the save, so the new instance begins as on
            // a first launch.
            fixture.Program.Dispose();
            ProgramFixture.DeleteSave();
            fixture.Program = new pritaLix();
            List<int> states = new List<int>();
            Assert.True(fixture.Until(() =>
            {
                // Records a state only when it differs from the last one recorded, so the list
                // holds the sequence of distinct states and not one entry per frame.
                if (states.Count == 0 || states[states.Count - 1] != fixture.State)
                    states.Add(fixture.State);
                // Count > 1 makes the wait run past a first sight of the menus, so at least one
                // earlier state has to come before them.
                return states.Count > 1 && fixture.State == MenuIDs_Fields.STATE_GAME_MENUS;
            }, 2000));
            // Only the last two entries are checked: the splash must be what hands over to the
            // menus, whatever came before it.
            Assert.Equal(new[] { MenuIDs_Fields.STATE_SPLASH, MenuIDs_Fields.STATE_GAME_MENUS }, states.GetRange(states.Count - 2, 2));
        }

        [Theory]
        [InlineData(GameEngine.GAMEMODE_ULTIMATE)]
        [InlineData(GameEngine.GAMEMODE_CLASSIC)]
        [InlineData(GameEngine.GAMEMODE_TIME_ATTACK)]
        public void AGameOfEachModeEndsOnTheComputerScreenWithItsHighScore(int mode)
        {
            fixture.Start(true);
            // All three are zeroed so the modes not played must stay at 0 in the expected array.
            GameEngine.smRevolutionHighScore = GameEngine.smClassicHighScore = GameEngine.smTimeAttackHighScore = 0;
            // A copy taken before the achievements are changed; the finally block writes it back
            // even when an assert fails, so later tests in the shared collection see the original
            // state.
            int[] achievements = (int[])Achievements.smAchievementState.Clone();
            try
            {
                // time attack opens after three achievements
                for (int i = 0; i < 3; i++)
                    Achievements.smAchievementState[i] = Achievements.ACHIEVEMENT_STATE_COMPLETE;
                StartNewGame(mode);
                GameEngine.smPoints = 4321;
                // 42000 is read as milliseconds: 42000 / 1000 gives the 42 seconds that the lower
                // bound at 139 expects.
                GameEngine.sm_timeAttackTimer = 42000;
                LoseLastPaddle();
            }
            finally
            {
                achievements.CopyTo(Achievements.smAchievementState, 0);
            }
            WaitComputer(ComputerScreenMenu.COMPUTER_MODE_GAME_OVER);
            int[] highScores = { GameEngine.smRevolutionHighScore, GameEngine.smClassicHighScore, GameEngine.smTimeAttackHighScore };
            int[] expected = { 0, 0, 0 };
            // time attack scores the seconds played: the 42 set and the few of the game-over animation
            expected[mode - 1] = mode == GameEngine.GAMEMODE_TIME_ATTACK ? GameEngine.sm_timeAttackTimer / 1000 : 4321;
            Assert.Equal(expected, highScores);
            // Time attack scores at least the 42 seconds set; the other modes score exactly 4321.
            Assert.InRange(highScores[mode - 1], 42, 4321);
            // the trial's game over offers "Get premium" and "Menu"
            fixture.Tap(370, 285);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_GAME_MENUS, 300));
        }

        [Fact]
        public void TimeAttackStartsEasyWhateverDifficultyTheLastGameLeft()
        {
            fixture.Start(true);
            int[] achievements = (int[])Achievements.smAchievementState.Clone();
            try
            {
                for (int i = 0; i < 3; i++)
                    Achievements.smAchievementState[i] = Achievements.ACHIEVEMENT_STATE_COMPLETE;
                // as a revolution played at the top rating leaves it
                GameEngine.sm_difficulty = GameEngine.DIFFICULTY_INSANE;
                StartNewGame(GameEngine.GAMEMODE_TIME_ATTACK);
            }
            finally
            {
                achievements.CopyTo(Achievements.smAchievementState, 0);
            }
            Assert.Equal(GameEngine.DIFFICULTY_EASY, GameEngine.sm_difficulty);
            // seconds x 4: 400 easy, 560 hard, 600 insane
            Assert.InRange(GameEngine.smTime, 300, 400);
        }

        [Fact]
        public void AClearedClassicLevelMovesOnAndTheLastLevelsGoThroughTheComputerScreen()
        {
            fixture.Start(true);
            StartNewGame(GameEngine.GAMEMODE_CLASSIC);
            GameEngine.smClassicHighScore = 0;
            GameEngine.smPoints = 2000;
            GameEngine.smMinigameState = 8;
            Assert.True(Play(() => GameEngine.sm_currentLevel == 1 && GameEngine.smMinigameState == GameEngine.MINIGAME_STATE_PLAYING, 300));
            Assert.Equal(MenuIDs_Fields.STATE_GAME, fixture.State);
            // The 2000 points set before the level ends become 3000, and the same value reaches
            // the classic run score and the high score.
            Assert.Equal(new[] { 3000, 3000, 3000 }, new[] { GameEngine.smPoints, GameEngine.sm_classicModeScore, GameEngine.smClassicHighScore });

            // the trial ends before the boss level
            GameEngine.sm_currentLevel = GameEngine.NUM_OF_CLASSIC_MODE_LEVELS - 2;
            GameEngine.smMinigameState = 8;
            WaitComputer(ComputerScreenMenu.COMPUTER_MODE_GAME_OVER);

            // paid: the computer warns of the boss, the boss level follows, and beating it wins
            int[] achievements = (int[])Achievements.smAchievementState.Clone();
            // Paid is set only inside the try, and the finally block turns it off again for the
            // tests that follow.
            ProgramFixture.SetPaid(true);
            try
            {
                // Taps "Menu" on the trial's game over to get back to the main menu.
                fixture.Tap(370, 285);
                // a new run, not the one the trial ended
                StartNewGame(GameEngine.GAMEMODE_CLASSIC);
                GameEngine.sm_currentLevel = GameEngine.NUM_OF_CLASSIC_MODE_LEVELS - 2;
                GameEngine.smMinigameState = 8;
                WaitComputer(ComputerScreenMenu.COMPUTER_MODE_CLASSIC_BEFORE_BOSS);
                fixture.Tap(240, 160);
                EnterGame();
                Assert.Equal(GameEngine.NUM_OF_CLASSIC_MODE_LEVELS - 1, GameEngine.sm_currentLevel);
                Assert.Equal(GameEngine.BOSS_PLAYFIELD, GameEngine.smPlayfieldType);
                GameEngine.smMinigameState = 8;
                WaitComputer(ComputerScreenMenu.COMPUTER_MODE_CLASSIC_WON);
                fixture.Tap(240, 160);
                Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_GAME_MENUS, 300));
            }
            finally
            {
                achievements.CopyTo(Achievements.smAchievementState, 0);
                ProgramFixture.SetPaid(false);
            }
        }

        [Fact]
        public void BackInAGamePausesItResumeGoesOnAndQuitLeadsToTheMenu()
        {
            fixture.Start(true);
            StartNewGame(GameEngine.GAMEMODE_ULTIMATE);
            fixture.Press(Buttons.Back);
            Assert.True(fixture.Until(MenusWindowsManager.isPauseMenuActive, 40));
            int playTime = GameEngine.sm_playTime;
            WaitDialog();
            // Play time must not move while the pause box is up.
            Assert.Equal(playTime, GameEngine.sm_playTime);
            Assert.Equal(MenuIDs_Fields.STATE_GAME, fixture.State);

            // resume: a count-down, then the game goes on
            fixture.Tap(172, 205);
            Assert.True(fixture.Until(() => !MenusWindowsManager.isPauseMenuActive(), 60));
            // The resume count-down must start within 2 frames of the pause menu closing.
            Assert.True(fixture.Until(() => GameEngine.smMenuPauseTimer > 0, 2));
            Assert.True(Play(() => GameEngine.sm_playTime > playTime, 400));

            // the application sent to the background and back pauses too; quit, confirmed, ends in the main menu
            fixture.Midlet.pauseApp();
            fixture.Midlet.startApp();
            Assert.True(fixture.Until(MenusWindowsManager.isPauseMenuActive, 40));
            WaitDialog();
            fixture.Tap(307, 205);
            WaitDialog();
            fixture.Tap(172, 205);
            Assert.True(fixture.Until(() => fixture.State == MenuIDs_Fields.STATE_GAME_MENUS, 300));
        }

        [Fact]
        public void HighScoresAndAchievementsSurviveARestart()
        {
            fixture.Start(true);
            int[] achievements = (int[])Achievements.smAchievementState.Clone();
            try
            {
                Array.Clear(Achievements.smAchievementState);
                // Only this one entry is complete, so the count after the reload must be 1.
                Achievements.smAchievementState[17] = Achievements.ACHIEVEMENT_STATE_COMPLETE;
                GameEngine.smClassicHighScore = 0;
                StartNewGame(GameEngine.GAMEMODE_CLASSIC);
                GameEngine.smPoints = 6543;
                LoseLastPaddle();
                WaitComputer(ComputerScreenMenu.COMPUTER_MODE_GAME_OVER);

                // only the record store can give them back
                GameEngine.smClassicHighScore = 0;
                Array.Clear(Achievements.smAchievementState);
                // Start(false) loads what is on disk, unlike Start(true), which the next test
                // shows starting at zeros even though a save exists.
                fixture.Start(false);
                Assert.Equal(6543, GameEngine.smClassicHighScore);
                Assert.Equal(Achievements.ACHIEVEMENT_STATE_COMPLETE, Achievements.smAchievementState[17]);
                Assert.Equal(1, Achievements.numOfAccomplishedAchievements());
            }
            finally
            {
                achievements.CopyTo(Achievements.smAchievementState, 0);
            }
        }

        [Fact]
        public void AFreshProfileStartsWithZerosAndDefaultSound()
        {
            // an old profile with a high score and the music off is on disk; a new process has nothing loaded yet
            GameEngine.smClassicHighScore = 777;
            Toolkit.MusicVolume = 0;
            global::Game.saveGame();
            // Cleared in memory, so any high score other than 0 shown later could only have come
            // from the save on disk.
            GameEngine.smRevolutionHighScore = GameEngine.smClassicHighScore = GameEngine.smTimeAttackHighScore = 0;

            fixture.Start(true);
            Assert.Equal(Toolkit.SOUND_INGAME_VOLUME_DEFAULT, Toolkit.MusicVolume);
            fixture.WaitMenu();
            fixture.Tap(240, 90);
            fixture.WaitMenu();
            MenusButtonWithHighscoreTextUnderIt[] modes = ProgramFixture.Static<MenusButtonWithHighscoreTextUnderIt[]>(typeof(MenusWindowsManager), "smModeButtons");
            // A fresh profile shows "0" under each mode button, not the 777 in the save.
            Assert.Equal(new[] { "0", "0", "0" }, Array.ConvertAll(modes, b => b.HighscoreText));
        }
    }
}
