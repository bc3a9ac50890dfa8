/*
 * Drives GameEngine through its own entry points in fixed 20 ms updates, and checks the rules that
 * the classic, revolution and time-attack modes keep: scoring, lives, level advance, tower layout,
 * bosses, bonus level, rating, clock, power-ups and paddle control. Every test starts a game
 * through StartGame and then calls Tick, either directly or through Run, which ticks until a
 * condition holds or a time budget runs out. The tests do not play. They write the ball's position
 * and speed straight into the engine's arrays with Aim, and they thin a playfield down to chosen
 * tiles with Keep, so that a hit or a miss happens within a few seconds of game time. The engine's
 * fields are static and shared with the started program, so each test sets them again through
 * StartGame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evdelix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace pritaLix.Tests
{
    /// <summary>
    /// GameEngine driven through its own entry points (as Game drives it) inside the started program, which stays in
    /// its main menu. Time passes in steps of 20 ms; the ball is steered where a hit or a miss is needed.
    /// </summary>
    [Collection("program")]
    public class GameEngineTests
    {
        /// <summary>
        /// Game time per update in milliseconds. Run counts its budget in these steps, so a budget
        /// of 1000 ms allows 50 updates.
        /// </summary>
        private const int Dt = 20;
        /// <summary>
        /// Key code sent both to launch the ball and to close tutorial boxes.
        /// </summary>
        private const int Fire = 53;
        private readonly ProgramFixture fixture;
        /// <summary>
        /// Holds what the last logicUpdate returned. It is 0 while play goes on and
        /// NEXT_ACTION_GAME_OVER once a game has ended.
        /// </summary>
        private int action;

        public GameEngineTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Starts a game as Game does on entering its game state; setUp chooses the mode's level or tower.
        /// </summary>
        private void StartGame(int mode, Action setUp)
        {
            // setUp runs after fixture.Start and resetGame, so the mode, level or tower it writes
            // is already set when reset and startGame run.
            fixture.Start(true);
            GameEngine.sm_currentGameMode = mode;
            GameEngine.resetGame();
            setUp();
            GameEngine.reset(Toolkit.ScreenWidth, Toolkit.ScreenHeight);
            GameEngine.smNextAction = 0;
            GameEngine.startGame();
            Tick();
        }

        private void StartClassic(int level)
        {
            StartGame(GameEngine.GAMEMODE_CLASSIC, () =>
            {
                GameEngine.sm_currentLevel = level;
                // Continues are refilled for every classic game started. The lost-balls test
                // expects one fewer than this after the last life.
                Game.sm_numOfContinues = Tuner.NUM_OF_CONTINUES;
                GameEngine.setupClassicModeLevel(level);
            });
        }

        private void StartRevolution(int boss)
        {
            StartGame(GameEngine.GAMEMODE_ULTIMATE, () =>
            {
                GameEngine.resetRevolution();
                GameEngine.smUpcomingBoss = boss;
            });
        }

        /// <summary>
        /// One engine update; a tutorial box in the way is closed with the fire key first.
        /// </summary>
        private void Tick()
        {
            // Only tutorial values 0 to 5 get a fire key press, and it comes before the update, so
            // play is not held by an open box.
            if (GameEngine.CurrentTutorial >= 0 && GameEngine.CurrentTutorial < 6)
            {
                GameEngine.keyEventOccurred(Fire, 0);
            }
            action = GameEngine.logicUpdate(Dt);
        }

        private bool Run(Func<bool> until, int ms)
        {
            // Stops early once until holds. The budget is counted in game time, so 3000 ms means
            // at most 150 updates.
            for (int t = 0; t < ms && !until(); t += Dt)
            {
                Tick();
            }
            // until is checked once more, so a condition met by the very last update still counts
            // as success.
            return until();
        }

        private void Launch()
        {
            // Firing is sent only once no tutorial is showing, the minigame state is 4 and field 1
            // of the first ball reads 18. After the press and one update, that field must read 16.
            Assert.True(Run(() => GameEngine.CurrentTutorial < 0 && GameEngine.smMinigameState == 4 && GameEngine.smBalls[0][1] == 18, 3000));
            GameEngine.keyEventOccurred(Fire, 0);
            Tick();
            Assert.Equal(16, GameEngine.smBalls[0][1]);
        }

        /// <summary>
        /// Sends the ball straight up or down from (x, y).
        /// </summary>
        private static void Aim(int x, int y, bool up)
        {
            int[] ball = GameEngine.smBalls[0];
            // Fields 4 and 5 take the position, and fields 6 and 7 take the speed. An up shot gets
            // a negative speed in field 7, so y grows downwards.
            ball[4] = x;
            ball[5] = y;
            ball[6] = 0;
            ball[7] = up ? -5400 : 5400;
        }

        private static void AimAt(Tile tile)
        {
            // The ball starts 180 to the right of the tile's left edge and 1000 below its lower
            // edge, moving up, so it meets the tile from below.
            Aim(tile.TileSimplexXPos + 180, tile.TileSimplexYPos + tile.TileSimplexHeight + 1000, true);
        }

        /// <summary>
        /// The living tiles of a playfield.
        /// </summary>
        private static IEnumerable<Tile> Tiles(int playfield)
        {
            int first = GameEngine.smLayersMetadata[playfield][GameEngine.LAYER_METADATA_FIRST_TILE_INDEX];
            int count = GameEngine.smLayersMetadata[playfield][GameEngine.LAYER_METADATA_NUM_OF_TILES];
            // The tiles of all playfields sit in one vector. Each playfield owns a run of it,
            // given by its first index and count, and dead tiles within that run are skipped.
            return GameEngine.smTileVector.Skip(first).Take(count).Where(t => t.isTileSimplexAlive());
        }

        /// <summary>
        /// Removes all other tiles of the current playfield.
        /// </summary>
        private static void Keep(ICollection<Tile> kept)
        {
            foreach (Tile tile in Tiles(GameEngine.smSOI).Except(kept))
            {
                tile.killTileSimplex();
            }
            // Worth is set to the number kept, so it again equals the count of living tiles, as on
            // a fresh level. Classic level 0 starts at 48 and 48, and both drop to 47 after one
            // hit.
            GameEngine.smLayersMetadata[GameEngine.smSOI][GameEngine.LAYER_METADATA_WORTH] = kept.Count;
        }

        /// <summary>
        /// Leaves one tile of the type in the current playfield and sends the ball at it.
        /// </summary>
        private static void HitLast(int type)
        {
            // First throws if the playfield has no living tile of that type, which fails the test
            // at that point.
            Tile last = Tiles(GameEngine.smSOI).First(t => t.TileSimplexType == type);
            Keep(new[] { last });
            AimAt(last);
        }

        [Fact]
        public void AClassicLevelLoadsAndTheBallBreaksBricksAndScores()
        {
            StartClassic(0);
            Assert.Equal(48, Tiles(0).Count(t => t.TileSimplexType == GameEngine.PLAY_AREA_CELL_BREAKABLE));
            Assert.Equal(48, GameEngine.smLayersMetadata[0][GameEngine.LAYER_METADATA_WORTH]);
            Assert.Equal(0, GameEngine.smPoints);

            Launch();
            Assert.True(Run(() => GameEngine.smPoints > 0, 3000));
            Assert.Equal(47, Tiles(0).Count());
            Assert.Equal(47, GameEngine.smLayersMetadata[0][GameEngine.LAYER_METADATA_WORTH]);
            // One brick gives 100 points, and the program itself stays in its menu state while the
            // engine runs.
            Assert.Equal(100, GameEngine.smPoints);
            Assert.Equal(MenuIDs_Fields.STATE_GAME_MENUS, fixture.State);
        }

        [Fact]
        public void LosingTheBallCostsALifeAndTheLastOneEndsTheGameWithNextAction5()
        {
            StartClassic(0);
            // Each of the five passes launches the ball, sends it down from y 8800 and waits until
            // a life is gone. It also checks that no action is returned while lives remain.
            for (int lives = 5; lives > 0; lives--)
            {
                Assert.Equal(lives, GameEngine.smLives);
                Launch();
                Aim(600, 8800, false);
                Assert.True(Run(() => GameEngine.smLives < lives, 1000));
                Assert.Equal(0, action);
            }
            // Game over is reported by a later update, within 3 s, and it uses one of the
            // continues that StartClassic refilled.
            Assert.True(Run(() => action != 0, 3000));
            Assert.Equal(GameEngine.NEXT_ACTION_GAME_OVER, action);
            Assert.True(GameEngine.smIsGameOver);
            Assert.Equal(Tuner.NUM_OF_CONTINUES - 1, Game.sm_numOfContinues);
        }

        private void ClearLevel(int level)
        {
            Launch();
            HitLast(GameEngine.PLAY_AREA_CELL_BREAKABLE);
            // Clearing is seen as sm_currentLevel stepping to the next index within 5 s.
            Assert.True(Run(() => GameEngine.sm_currentLevel == level + 1, 5000));
        }

        [Fact]
        public void ClearingAClassicLevelAdvancesToTheNextUntilTheTrialsLastLevel()
        {
            StartClassic(0);
            ClearLevel(0);
            Assert.Equal(0, action);
            Assert.True(Run(() => GameEngine.smMinigameState == 4, 1000));
            // Level 1 starts with a worth of 36 and the ball back at 18, as before a launch. The
            // points are 100 for the brick plus 1000 more for clearing the level, and the classic
            // score is kept equal to them.
            Assert.Equal(36, GameEngine.smLayersMetadata[0][GameEngine.LAYER_METADATA_WORTH]);
            Assert.Equal(18, GameEngine.smBalls[0][1]);
            Assert.Equal(100 + 1000, GameEngine.smPoints);
            Assert.Equal(GameEngine.smPoints, GameEngine.sm_classicModeScore);

            // the trial ends after level 15 (index 14) with the game-over action, no boss and no continue
            StartClassic(14);
            ClearLevel(14);
            Assert.True(Run(() => action != 0, 1000));
            Assert.Equal(GameEngine.NEXT_ACTION_GAME_OVER, action);
            // No continue is left here, unlike the game over from losing balls, which leaves one
            // fewer than the tuner's number.
            Assert.Equal(0, Game.sm_numOfContinues);
        }

        [Fact]
        public void RevolutionBuildsATowerOfFourPlayfieldsWithAKeyAndOneBonusBrickUnderAnyBoss()
        {
            // Every boss type must get the same tower. Playfields 0 to 3 are of type 0, each with
            // exactly one half brick and some breakables, and there is one portal among all four.
            // The boss sits in playfield 4 with at least one weak spot, and playfield 5 is a bonus
            // playfield with tiles.
            for (int boss = 0; boss < Boss.NUMBER_OF_BOSS_TYPES; boss++)
            {
                StartRevolution(boss);
                Assert.Equal(5, GameEngine.smNumOfPlayfields);
                Assert.Equal(0, GameEngine.smSOI);
                for (int playfield = 0; playfield < 4; playfield++)
                {
                    Assert.Equal(0, GameEngine.smLayersMetadata[playfield][0]);
                    Assert.Single(Tiles(playfield), t => t.TileSimplexType == GameEngine.PLAY_AREA_CELL_HALF);
                    Assert.Contains(Tiles(playfield), t => t.TileSimplexType == GameEngine.PLAY_AREA_CELL_BREAKABLE);
                }
                Assert.Single(Enumerable.Range(0, 4).SelectMany(Tiles), t => t.TileSimplexType == GameEngine.PLAY_AREA_CELL_PLAYFIELD_PORTAL);
                Assert.Equal(GameEngine.BOSS_PLAYFIELD, GameEngine.smLayersMetadata[4][0]);
                Assert.Equal(boss, Boss.smBossType);
                Assert.Contains(Tiles(4), t => t.TileSimplexColor == Boss.WEAK_SPOT_COLOR);
                Assert.Equal(GameEngine.BONUS_PLAYFIELD, GameEngine.smLayersMetadata[5][0]);
                Assert.NotEmpty(Tiles(5));
            }
        }

        /// <summary>
        /// Breaks the key brick, which opens the way up, and sends the ball out at the top into the next playfield.
        /// </summary>
        private void Climb()
        {
            int next = GameEngine.smSOI + 1;
            HitLast(GameEngine.PLAY_AREA_CELL_HALF);
            // Breaking the key brick puts the playfield into its growing state. The ball is then
            // sent up from (900, 3000), and smSOI must step to the next playfield.
            Assert.True(Run(() => GameEngine.smPlayfieldState == GameEngine.PLAYFIELD_GROWING && GameEngine.smMinigameState == 4, 5000));
            Aim(900, 3000, true);
            Assert.True(Run(() => GameEngine.smSOI == next && GameEngine.smMinigameState == 4, 3000));
        }

        [Fact]
        public void ARevolutionSegmentIsClimbedToItsBossWhoseDefeatEndsTheTrialRun()
        {
            StartRevolution(Boss.BOSS_TYPE_WALL);
            Launch();
            // Each Climb raises smSOI by one, so four climbs lead from playfield 0 to the boss in
            // playfield 4.
            while (GameEngine.smSOI < 4)
            {
                Climb();
            }
            Assert.Equal(GameEngine.BOSS_PLAYFIELD, GameEngine.smPlayfieldType);
            // Only the weak spots remain. ToList gives Keep the fixed collection it needs for the
            // count it writes as worth.
            Keep(Tiles(4).Where(t => t.TileSimplexColor == Boss.WEAK_SPOT_COLOR).ToList());
            // Each pass aims at one remaining weak spot and waits until the count falls. The loop
            // ends when every weak spot is gone, or a wait fails the test.
            while (Tiles(4).Any())
            {
                int left = Tiles(4).Count();
                AimAt(Tiles(4).First());
                Assert.True(Run(() => Tiles(4).Count() < left, 5000));
            }
            Assert.True(Boss.LevelCleared);
            Assert.True(Run(() => action != 0, 5000));
            // Beating the boss ends a trial run with the game-over action, and the segment is not
            // marked completed.
            Assert.Equal(GameEngine.NEXT_ACTION_GAME_OVER, action);
            Assert.True(GameEngine.smIsGameOver);
            Assert.False(GameEngine.sm_segmentCompleted);
        }

        [Fact]
        public void TheBonusBrickLeadsToTheBonusLevelWhoseClearingGivesALifeAndLeadsBack()
        {
            StartRevolution(Boss.BOSS_TYPE_BRAINARD);
            Launch();
            // The playfield holding the single portal is looked up first, and the ball climbs
            // until it reaches that playfield.
            int portal = Enumerable.Range(0, 4).First(p => Tiles(p).Any(t => t.TileSimplexType == GameEngine.PLAY_AREA_CELL_PLAYFIELD_PORTAL));
            while (GameEngine.smSOI < portal)
            {
                Climb();
            }
            HitLast(GameEngine.PLAY_AREA_CELL_PLAYFIELD_PORTAL);
            // Hitting the portal moves play to playfield 5, which must be of the bonus type.
            Assert.True(Run(() => GameEngine.smSOI == 5 && GameEngine.smMinigameState == 4, 5000));
            Assert.Equal(GameEngine.BONUS_PLAYFIELD, GameEngine.smPlayfieldType);

            int lives = GameEngine.smLives;
            int points = GameEngine.smPoints;
            Launch();
            HitLast(GameEngine.PLAY_AREA_CELL_BREAKABLE);
            // Clearing the bonus level brings play back to the portal's playfield and adds one
            // life. The points rise by at least 7500 and by at most two easy basic scores more.
            Assert.True(Run(() => GameEngine.smSOI == portal && GameEngine.smMinigameState == 4, 8000));
            Assert.Equal(lives + 1, GameEngine.smLives);
            Assert.InRange(GameEngine.smPoints - points, 7500, 7500 + 2 * Tuner.SCORE_BASIC_EASY);
        }

        [Fact]
        public void ARevolutionIsPlayedAtTheDifficultyOfThePlayersRatingWhichALostBallLowersDownToZero()
        {
            // Pairs of rating and expected difficulty: ratings 1 and 99 give 1, 100 gives 2, 160
            // gives 3 and 250 gives 4.
            int[][] ratingAndDifficulty = { new[] { 1, 1 }, new[] { 99, 1 }, new[] { 100, 2 }, new[] { 160, 3 }, new[] { 250, 4 } };
            foreach (int[] pair in ratingAndDifficulty)
            {
                // a tower continued from the computer screen keeps the rating it was saved with
                StartGame(GameEngine.GAMEMODE_ULTIMATE, () => GameEngine.smPlayerRating = pair[0]);
                Assert.Equal(pair[1], GameEngine.sm_difficulty);
                Launch();
                Aim(600, 8800, false);
                Assert.True(Run(() => GameEngine.smLives < 5, 1000));
                // A lost ball lowers the rating by 2 but not below 0, so 1 becomes 0 and 250
                // becomes 248.
                Assert.Equal(Math.Max(0, pair[0] - 2), GameEngine.smPlayerRating);
            }
        }

        [Fact]
        public void TimeAttacksClockRunsWhileTheBallIsInPlayLosesTimeForALostBallAndEndsTheGameAtZero()
        {
            StartGame(GameEngine.GAMEMODE_TIME_ATTACK, () =>
            {
                GameEngine.sm_difficulty = GameEngine.DIFFICULTY_EASY;
                GameEngine.sm_timeAttackTimer = 0;
            });
            Assert.Equal(5, GameEngine.smNumOfPlayfields);
            // In time attack, none of the first five playfields is a boss playfield.
            Assert.DoesNotContain(GameEngine.BOSS_PLAYFIELD, GameEngine.smLayersMetadata.Take(5).Select(p => p[0]));
            Assert.Equal(400, GameEngine.smTime);
            // Before launch, the clock holds at 400 through a full second of updates.
            Run(() => false, 1000);
            Assert.Equal(400, GameEngine.smTime);

            // a lost ball costs 15 s (60 ticks of 250 ms), not a life
            Launch();
            Aim(600, 9000, false);
            Assert.True(Run(() => GameEngine.smMinigameState == 7, 1000));
            // 400 less the 60 for the lost ball is 340. The range also allows 339, for one more
            // clock step passing before the check.
            Assert.InRange(GameEngine.smTime, 400 - 60 - 1, 400 - 60);
            Assert.Equal(5, GameEngine.smLives);

            Launch();
            // With the clock set to 4, it reaches 0 within 3 s and the game ends with the
            // game-over action.
            GameEngine.smTime = 4;
            Assert.True(Run(() => action != 0, 3000));
            Assert.Equal(GameEngine.NEXT_ACTION_GAME_OVER, action);
            Assert.Equal(0, GameEngine.smTime);
            Assert.True(GameEngine.smIsGameOver);
        }

        [Fact]
        public void ATimeAttackFloorGivesTimeTheFirstTimeItIsReachedOnly()
        {
            StartGame(GameEngine.GAMEMODE_TIME_ATTACK, () => GameEngine.sm_difficulty = GameEngine.DIFFICULTY_EASY);
            Launch();
            // Climb reaches floor 1. The loop then goes up to floor 2 and back down to floor 1,
            // sending the ball up from y 3000 or down from y 8000 once the key brick breaks.
            Climb();
            // from the second playfield up, the floors move down under the ball
            foreach (bool up in new[] { true, false })
            {
                HitLast(GameEngine.PLAY_AREA_CELL_HALF);
                Assert.True(Run(() => GameEngine.smPlayfieldState == GameEngine.PLAYFIELD_GROWING && GameEngine.smMinigameState == 4, 5000));
                Aim(900, up ? 3000 : 8000, up);
                int floor = up ? 2 : 1;
                Assert.True(Run(() => GameEngine.smCurrentTimeAttackPlayfield == floor && GameEngine.smMinigameState == 4, 3000));
            }
            // Reaching floor 2 a second time must leave smTimeGained as it was after the first
            // visit.
            int gained = GameEngine.smTimeGained;
            Aim(900, 3000, true);
            Assert.True(Run(() => GameEngine.smCurrentTimeAttackPlayfield == 2 && GameEngine.smMinigameState == 4, 3000));
            Assert.Equal(gained, GameEngine.smTimeGained);
        }

        [Fact]
        public void APowerUpBoxCaughtByThePaddleIsStoredAndFiredFromItsSlot()
        {
            StartClassic(0);
            // after 8 s without a brick broken a laser box falls from the top; one the paddle misses is lost
            GameEngine.smPaddle[0][4] = 0;
            GameEngine.smIdlePowerUpTimer = 8000;
            Tick();
            Assert.Equal(GameEngine.OBJ_TYPE_POWER_UP_LASER, GameEngine.smBoxes[0][GameEngine.POWERUP_BOX_TYPE]);
            Assert.True(Run(() => GameEngine.smBoxes[0][1] == 0, 8000));
            Assert.Equal(-1, GameEngine.smPowerupsForActivation[0]);

            // At x 2775 the paddle catches the box. The laser lands in the first slot, but its
            // time stays 0 until the laser is fired.
            GameEngine.smPaddle[0][4] = 2775;
            GameEngine.smIdlePowerUpTimer = 8000;
            Tick();
            Assert.True(Run(() => GameEngine.smBoxes[0][1] == 0, 8000));
            Assert.Equal(GameEngine.OBJ_TYPE_POWER_UP_LASER, GameEngine.smPowerupsForActivation[0]);
            Assert.Equal(0, GameEngine.smLaserPowerUpTime);

            Launch();
            // A tap 28 pixels into the slot's drawn position fires it. The slot goes back to -1, a
            // laser is started and the laser time becomes positive.
            GameEngine.pointerEventOccurred(VisualEngine.ACTIVATED_POWER_UP_POSITIONS[0] + 28, VisualEngine.ACTIVATED_POWER_UP_POSITIONS[1] + 28, 0);
            Tick();
            Assert.Equal(-1, GameEngine.smPowerupsForActivation[0]);
            Assert.Equal(1, GameEngine.smLasers[0][0]);
            Assert.True(GameEngine.smLaserPowerUpTime > 0);

            // a box's sprite drawn at half alpha over white lets half the white through (in the game's 3D view, which
            // modulates); its image slot is loaded again, as texture ids outlive the test's restarts of the program
            GraphicsDevice device = fixture.Program.GraphicsDevice;
            RenderTarget2D target = new RenderTarget2D(device, 480, 320);
            device.SetRenderTarget(target);
            Engine3D.CYLENIXSceneManager.enter2DMode();
            OpenGL.glDisable(OpenGL.GL_CULL_FACE);
            OpenGL.glTexEnvi(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_MODULATE);
            OpenGL.glColor4f(1, 1, 1, 1);
            OpenGL.glClear(0x4000);
            iWrapper.freePackedImage(1);
            iWrapper.loadPackedImage(1);
            foreach (int x in new[] { 0, 200 })
            {
                Engine3D.CYLENIXTransform transform = new Engine3D.CYLENIXTransform();
                transform.postTranslate(x, 100, 0);
                // Each sprite is drawn over a 100 by 100 square, at x 0 and at x 200, once with
                // SCALE_BASE and once with half of it.
                transform.postRotate(0.25f, 1, 0, 0);
                transform.postScale(100, 1, 100);
                VisualEngine.getSpriteForPowerup(GameEngine.OBJ_TYPE_POWER_UP_LASER).drawSpriteOnRectangle(null, transform, -13, -6, 26, 14,
                    x == 0 ? VisualEngine.SCALE_BASE : VisualEngine.SCALE_BASE / 2);
            }
            device.SetRenderTarget(null);
            Color[] pixels = new Color[480 * 320];
            target.GetData(pixels);
            // Both samples are taken on the same row, inside each square. The half sample lies
            // near the midpoint of the full colour and white: (60+255)/2 is about 157, and
            // (180+255)/2 is about 217.
            Color full = pixels[270 * 480 + 50], half = pixels[270 * 480 + 250];
            Assert.Equal(new Color(60, 110, 180), full);
            Assert.InRange(half.R, 155, 159);
            Assert.InRange(half.B, 215, 219);
        }

        [Fact]
        public void ABigPaddleGrowsBothPaddlesAboutTheirCentresAndAMultiballSetsOffFromThePaddlesCentre()
        {
            StartClassic(0);
            // A paddle's centre is its x plus half its width, which is field 14.
            int[] centres = GameEngine.smPaddle.Select(p => p[4] + p[14] / 2).ToArray();
            foreach (int powerUp in new[] { 17, 17, 2 })
            {
                GameEngine.smIdlePowerUpTimer = 8000;
                Tick();
                // The box type is overwritten before the box falls, so the three types arrive in
                // turn: two of 17, then one of 2.
                GameEngine.smBoxes[0][GameEngine.POWERUP_BOX_TYPE] = powerUp;
                Assert.True(Run(() => GameEngine.smBoxes[0][1] == 0, 8000));
            }
            // The two boxes of type 17 widen the first paddle by 660 in all, while every centre
            // stays where it was. The new ball, at 16, starts within 200 of the first centre.
            Assert.Equal(GameEngine.PADDLE_WIDTH + 660, GameEngine.smPaddle[0][14]);
            Assert.Equal(centres, GameEngine.smPaddle.Select(p => p[4] + p[14] / 2));
            Assert.Equal(16, GameEngine.smBalls[1][1]);
            Assert.InRange(GameEngine.smBalls[1][4] - centres[0], -200, 200);
        }

        [Fact]
        public void ThePaddleFollowsTheArrowKeysAndADragAlongTheBottomStrip()
        {
            StartClassic(0);
            int[] paddle = GameEngine.smPaddle[0];
            int start = paddle[4];
            // Key 52, held for 300 ms between its events with 0 and 1, moves the paddle left by
            // more than 1000. Key 54 does the same to the right.
            GameEngine.keyEventOccurred(52, 0);
            Run(() => false, 300);
            GameEngine.keyEventOccurred(52, 1);
            Assert.True(paddle[4] < start - 1000);
            Run(() => false, 300);
            int stopped = paddle[4];
            Run(() => false, 300);
            Assert.Equal(stopped, paddle[4]);
            // After release the paddle stays where it is, and the unlaunched ball follows it at
            // the paddle's x plus 720.
            Assert.Equal(stopped + 720, GameEngine.smBalls[0][4]);
            GameEngine.keyEventOccurred(54, 0);
            Run(() => false, 300);
            GameEngine.keyEventOccurred(54, 1);
            Assert.True(paddle[4] > stopped + 1000);

            // a touch on the strip below the field (as Toolkit passes it on: pointer state, then the event) pulls the
            // paddle under the finger
            foreach (int x in new[] { 400, 50 })
            {
                iWrapper.pointerPressed(x, 300, null);
                GameEngine.pointerEventOccurred(x, 300, 0);
                Run(() => false, 200);
                iWrapper.pointerReleased(x, 300, null);
                // A touch at x 400, right of 240, puts the paddle's centre right of 3600, and a
                // touch at x 50 puts it left of 3600.
                Assert.Equal(x > 240, paddle[4] + paddle[14] / 2 > 3600);
            }
        }
    }
}
