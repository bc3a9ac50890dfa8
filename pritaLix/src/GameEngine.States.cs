/*
 * Runs the per-state logic and collision outcomes of a brick-breaking game, all through static
 * fields shared across this partial class. Timed handlers compare smStateTime with smStateDuration
 * and, on the exact tick they match, move smMinigameState to the next or deferred state. Ball,
 * laser, mine, rocket, grenade and smart-bomb hits all reach handleTileRemoval, which destroys or
 * damages a tile, scores it with the color multiplier, may drop a power-up box and detects cleared
 * playfields, boss wins, portal tiles and half tiles. goToNextLevel, goToPreviousLevel,
 * goToBonusLevel and bonusLevelGameOver only choose smPlayfieldScrollingState and a timed state;
 * handleStateChangePlayfield then applies that choice to smSOI, the active playfield index, and
 * repositions the paddles.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;

    public partial class GameEngine
    {
        /// <summary>
        /// Update the state from state Playfield Scrolling
        /// </summary>
        /// <param name="a_deltaTime"> Elapsed time since the last update</param>
        private static void handleStateChangePlayfield(int a_deltaTime)
        {
            // Applies whichever scroll direction was chosen earlier by goToNextLevel,
            // goToPreviousLevel, goToBonusLevel or bonusLevelGameOver; any other value changes no
            // index but still runs the common steps below.
            switch (smPlayfieldScrollingState)
            {
                case STATE_PLAYFIELD_SCROLLING_ADD_BOOST:
                    // Moving up wraps modulo the playfield count, so with 5 playfields index 4
                    // becomes 0.
                    smSOI = (smSOI + 1) % smNumOfPlayfields;
                    Achievements.checkAndAddAchievement(Achievements.WORKING_ON_IT);
                    Achievements.checkAndAddAchievement(Achievements.ON_A_ROLL);

                    // Time attack keeps two counters: the current playfield and the highest one
                    // reached, so time is only granted for new height.
                    if (sm_currentGameMode == GAMEMODE_TIME_ATTACK)
                    {
                        smCurrentTimeAttackPlayfield++;
                        // Extension is granted only past the previous best: reached 3, drop to 2,
                        // climb back to 3 gives 3 > 3 false and no second extension.
                        if (smCurrentTimeAttackPlayfield > smPlayfieldReachedInTimeAttack)
                        {
                            smPlayfieldReachedInTimeAttack = smCurrentTimeAttackPlayfield;
                            // The same amount is added to the running time delta and to the total
                            // gained, so both the clock and the gained-time tally grow together.
                            smTimeDelta += smTimeExtensionForGoingUp;

                            smTimeGained += smTimeExtensionForGoingUp;

                            // The event is stamped with the current state duration and carries the
                            // extension amount as its second value.
                            addEvent(EVENT_TIME_EXTENDED_BACKGROUND, smStateDuration, smTimeExtensionForGoingUp);
                        }
                    }
                    break;

                case STATE_PLAYFIELD_SCROLLING_SUBTRACT_BOOST:
                    // The time attack counter is never decremented below zero, even when the
                    // player drops from the lowest playfield.
                    if (sm_currentGameMode == GAMEMODE_TIME_ATTACK && smCurrentTimeAttackPlayfield > 0)
                    {
                        smCurrentTimeAttackPlayfield--;

                    }
                    smSOI = (smSOI - 1) % smNumOfPlayfields;
                    break;

                case STATE_PLAYFIELD_SCROLLING_GO_TO_BONUS:
                    // The level playfield is saved in smCurrentPlayfield so GO_TO_LEVEL can return
                    // to it; the bonus playfield sits at index smNumOfPlayfields, one past the
                    // last level playfield.
                    smCurrentPlayfield = smSOI;
                    smSOI = smNumOfPlayfields;
                    // Objects are initialised for the newly selected playfield index, here the
                    // bonus index.
                    initObjects(smSOI, true);
                    break;

                case STATE_PLAYFIELD_SCROLLING_GO_TO_LEVEL:
                    // Returns to the level playfield saved when the bonus was entered.
                    smSOI = smCurrentPlayfield;
                    initObjects(smSOI, true);
                    break;

                default:
                    break;
            }

            // The second argument is true only when coming back from the bonus playfield to a
            // level.
            setPlayfield(smSOI, (smPlayfieldScrollingState == STATE_PLAYFIELD_SCROLLING_GO_TO_LEVEL));

            // On-screen power-ups are cleared on every scroll, while collected inventory is kept
            // because the third argument is false.
            handlePowerUpClear(false, smPlayfieldType == BOSS_PLAYFIELD, false);

            if (sm_currentGameMode != GAMEMODE_CLASSIC)
            {
                if (smPlayfieldScrollingState == STATE_PLAYFIELD_SCROLLING_ADD_BOOST ||
                smPlayfieldScrollingState == STATE_PLAYFIELD_SCROLLING_SUBTRACT_BOOST)
                {
                    // Ultimate mode records the tallest tower height seen, computed as base height
                    // plus playfield index: base 10 and smSOI 3 store 13 if the record is lower.
                    if (sm_currentGameMode == GAMEMODE_ULTIMATE)
                    {
                        int height;
                        height = smTowerBaseHeight + smSOI;

                        if (sm_highestTowerLevel < height)
                        {
                            sm_highestTowerLevel = height;
                        }
                    }
                }
            }

            // Slot 5 of paddle A is set from the new layer's paddle Y metadata plus
            // PADDLE0_INIT_YPOS, so the paddle follows the layer it now plays on.
            smPaddle[PADDLE_A][5] = smLayersMetadata[smSOI][LAYER_METADATA_PADDLE_Y_POS] + PADDLE0_INIT_YPOS;
            // The second paddle survives a scroll only while the playfield is GROWING, the state a
            // destroyed half tile sets.
            if (smPlayfieldState != PLAYFIELD_GROWING)
            {
               smPaddle[PADDLE_B][PADDLE_IN_PLAY_STATE] = OBJ_DEAD;
            }
            // Play resumes with a duration of 1 and time 0, so timed handlers comparing time with
            // duration see a fresh state.
            smMinigameState = MINIGAME_STATE_PLAYING;
            smStateDuration = 1;
            smStateTime = 0;

        }

        /// <summary>
        /// Update the state when the playfield it's cleared
        /// </summary>
        private static void handleStatePlayfieldCleared()
        {
            // Both conditions must hold on the same call: the timer has reached its duration and
            // the text box is removing; either alone leaves the state unchanged.
            if ((smStateTime == smStateDuration) && (smTextBox.State == TEXT_BOX_STATE_REMOVING))
            {
                // The deferred state and duration, set by whoever cleared the playfield, become
                // current.
                smMinigameState = smMinigameStateDeferred;
                smStateDuration = smStateDurationDeferred;
                smStateTime = 0;

                // Deferred values fall back to plain playing with zero duration, so a later clear
                // that sets no deferral simply resumes play.
                smMinigameStateDeferred = MINIGAME_STATE_PLAYING;
                smStateDurationDeferred = 0;
                // Applies any pending game-state change only after the minigame state has moved
                // on.
                updateGameState();
            }
        }

        /// <summary>
        /// Updates the state and level if needed for current mode when transition between levels finalizes
        /// </summary>
        private static void updateGameState()
        {
            // A pending value of GAME_STATE_NONE returns at once, leaving smGameState and the game
            // timer untouched.
            switch (smNextGameState)
            {
                case GAME_STATE_NONE:
                    return;
                // Only a transition in classic mode does extra work; every other pending value
                // falls through to the plain assignment below.
                case GAME_STATE_TRANSITION:
                    if (sm_currentGameMode == GAMEMODE_CLASSIC)
                    {
                        // The classic high score is raised before the level is set up again, so
                        // the finished level's points count.
                        if (smPoints > smClassicHighScore)
                        {
                            smClassicHighScore = smPoints;
                        }

                        setupClassicModeLevel(sm_currentLevel); 
                        // Just to set the map correctly.
                        
                        reset(Toolkit.ScreenWidth, Toolkit.ScreenHeight);
                        // Classic lives and score are copied into their saved fields right before
                        // Game.saveGame, so the saved snapshot matches the reset level.
                        sm_classicModeLives = smLives;
                        sm_classicModeScore = smPoints;
                        Game.saveGame();
                    }
                    break;
            }

            // The pending state becomes current and is cleared to NONE, so repeated calls do
            // nothing until a new state is queued.
            smGameState = smNextGameState;
            smNextGameState = GAME_STATE_NONE;
            resetGameTimer();
        }

        /// <summary>
        /// Update the state when the tower segment is Accomplished
        /// </summary>
        private static void handleStateTowerSegmentAccomplished()
        {
            // Every branch below fires only on the exact tick the timer equals the duration.
            if (smStateTime == smStateDuration)
            {
                if (sm_currentGameMode != GAMEMODE_CLASSIC)
                {
                    if (sm_currentGameMode == GAMEMODE_ULTIMATE)
                    {
                        // Ultimate ends the minigame at once instead of scrolling.
                        smMinigameState = MINIGAME_STATE_COMPLETED;
                    }
                    else if (sm_currentGameMode == GAMEMODE_TIME_ATTACK)
                    {
                        // Time attack enters state 2 for 1000 without touching
                        // smPlayfieldScrollingState, so the scroll direction already set stays in
                        // effect.
                        smMinigameState = 2;
                        smStateDuration = 1000;
                        smStateTime = 0;
                    }
                    else
                    {
                        // Other non-classic modes force an upward scroll before entering state 2
                        // for 1000.
                        smPlayfieldScrollingState = STATE_PLAYFIELD_SCROLLING_ADD_BOOST;
                        smMinigameState = 2;
                        smStateDuration = 1000;
                        smStateTime = 0;
                    }

                    // The flag is raised in every non-classic branch as well as in the classic
                    // branch below.
                    smIsTowerSegmentAccomplished = true;
                }
                else
                {
                    smMinigameState = MINIGAME_STATE_COMPLETED;
                    smIsTowerSegmentAccomplished = true;
                }
                // Music is refreshed after the state change in every branch.
                setCurrentMusic();
            }
        }

        /// <summary>
        /// Update the state when the last paddle is lost.
        /// </summary>
        private static void handleStatePaddleLost()
        {
            // On the first tick of this state, on-screen power-ups and collected inventory are
            // both cleared.
            if (smStateTimeZero)
            {
                handlePowerUpClear(true, false, true);
            }

            // After the full duration the player returns to the ready state to launch again.
            if (smStateTime == smStateDuration)
            {
                smMinigameState = MINIGAME_STATE_PLAYING_READY;
            }
        }

        /// <summary>
        /// Update the state when the game ends
        /// </summary>
        private static void handleStateGameOver()
        {
            // On the final tick the minigame completes and the game-over flag and next action are
            // both set, so callers can read either.
            if (smStateTime == smStateDuration)
            {
                smMinigameState = MINIGAME_STATE_COMPLETED;
                smIsGameOver = true;
                smNextAction = NEXT_ACTION_GAME_OVER;
            }
        }

        /// <summary>
        /// Handles the state when a paddle collides with a ball
        /// </summary>
        /// <param name="a_ball">Ball's index that collide</param>
        /// <param name="a_paddle">Paddle's index that collide</param>
        private static void handleBallPaddle(int a_ball, int a_paddle)
        {
            // The event records which ball hit which paddle; the hit sound plays on every
            // collision.
            addEvent(EVENT_BALL_PADDLE_COLLISION, a_ball, a_paddle);
            playSoundFx(ResourceIDs_Fields.RID_SND_PADDLE_HIT);
        }

        /// <summary>
        /// Handles the state when a powerup object is hit by the paddle.
        /// </summary>
        /// <param name="a_powerUp">Index of the reated powerUp object</param>
        /// <param name="a_PowerUpIndex">PowerUp</param>
        private static void handlePowerUpCollision(int a_powerUp, int a_PowerUpIndex)
        {
            // a_powerUp selects the object type, and a_PowerUpIndex picks the entry in that type's
            // own list.
            switch (a_powerUp)
            {
                case OBJ_TYPE_POWER_UP_LASER:
                    // A laser acts on the first collision point only, and the tile is
                    // force-removed with laser cause only when the laser status update returns
                    // true.
                    if (updateLaserStatusAfterCollision(a_PowerUpIndex, smPhysicsColPoints[0]) == true)
                    {
                        handleTileRemoval(getTypeFromCollisionId(smPhysicsColPoints[0][COLLISION_INDEX_TILE]), getReferenceFromCollisionId(smPhysicsColPoints[0][COLLISION_INDEX_TILE]), BRICK_TRIGGERED_BY_LASER, true);
                    }

                    break;
                case OBJ_TYPE_POWER_UP_MINE:


                    {
                        // A mine stores the index of the tile that triggered it; indices that are
                        // negative or past the end of the tile vector skip the explosion, effect
                        // and sound entirely.
                        int pos = smMines[a_PowerUpIndex][BOMBS_TRIGGER_REF];

                        if ((pos < smTileVector.Length) && (pos >= 0))
                        {
                            // Radius 2 around the tile's grid position, removed instantly; see
                            // handleExplosionAndFreeze for which cells are removed and which
                            // shrink.
                            handleExplosionAndFreeze(OBJ_TYPE_POWER_UP_MINE, a_PowerUpIndex,
                            smTileVector[pos].TileSimplexGridXPos, smTileVector[pos].TileSimplexGridYPos, 2, true);

                            // The particle effect position is read from the smMines entry at
                            // BOMBS_LIST_INIT_CONST and converted to 3D world X and Z, with Y
                            // passed as 0.
                            float screenPos = VisualEngine.getWorldXIn3D(smMines[BOMBS_LIST_INIT_CONST][POWERUP_MINE_POS_X]);
                            float screenPos1 = VisualEngine.getWorldZIn3D(smMines[BOMBS_LIST_INIT_CONST][POWERUP_MINE_POS_Y]);
                            VisualEngine.startParticleEffect(VisualEngine.PARTICLE_EFFECT_EXPLOSION, (int)screenPos, 0, (int)screenPos1, 10, 1);
                            playSoundFx(ResourceIDs_Fields.RID_SND_MINE);
                        }
                    }

                    break;
                case OBJ_TYPE_POWER_UP_ROCKET:

                    {
                        // Only the upper bound of the rocket's destination tile index is checked;
                        // an index past the end leaves the case with no explosion.
                        int pos = smRockets[a_PowerUpIndex][ROCKET_PRIMARY_DESTINATION_INDEX];

                        if (pos >= smTileVector.Length)
                        {
                            break;
                        }

                        // Unlike the mine, the rocket passes the tile's position fields rather
                        // than its grid position, since handleRocketExplosion scans by position.
                        handleRocketExplosion(a_PowerUpIndex, smTileVector[pos].TileSimplexXPos, smTileVector[pos].TileSimplexYPos);
                        // Camera shake and screen flash both run for 500.
                        VisualEngine.smShakeTimer = 500;
                        VisualEngine.flashScreen(500);

                        // The explosion effect position comes from the smRockets entry at
                        // BOMBS_LIST_INIT_CONST, converted to 3D X and Z.
                        float screenPos = VisualEngine.getWorldXIn3D(smRockets[BOMBS_LIST_INIT_CONST][ROCKET_POS_X]);
                        float screenPos1 = VisualEngine.getWorldZIn3D(smRockets[BOMBS_LIST_INIT_CONST][ROCKET_POS_Y]);
                        VisualEngine.startParticleEffect(VisualEngine.PARTICLE_EFFECT_EXPLOSION, (int)screenPos, 0, (int)screenPos1, 10, 1);
                        playSoundFx(ResourceIDs_Fields.RID_SND_GRENADE);
                    }
                    break;
                case OBJ_TYPE_POWER_UP_GRENADE:
                    {
                        // Every live ball carrying a grenade explodes, each with radius 4, so two
                        // such balls give two explosions and two sounds.
                        for (int i = 0; i < MAX_BALLS; i++)
                        {
                            if ((smBalls[i][BALL_IN_PLAY_STATE] != OBJ_DEAD) && (smHasGrenade[i] == true))
                            {
                                // The orbiting grenade position is turned into grid coordinates by
                                // dividing X by TILE_SIZE and Y by TILE_SIZE_2.
                                int a_pos = (int)(getGrenadeX(i) / TILE_SIZE);
                                int a_pos1 = (int)(getGrenadeY(i) / TILE_SIZE_2);
                                handleExplosionAndFreeze(OBJ_TYPE_POWER_UP_GRENADE, a_PowerUpIndex, a_pos, a_pos1, 4, true);

                                float screenPos = VisualEngine.getWorldXIn3D(getGrenadeX(i));
                                float screenPos1 = VisualEngine.getWorldZIn3D(getGrenadeY(i));
                                VisualEngine.startParticleEffect(VisualEngine.PARTICLE_EFFECT_EXPLOSION, (int)screenPos, 0, (int)screenPos1, 10, 1);
                                playSoundFx(ResourceIDs_Fields.RID_SND_GRENADE);

                            }
                        }
                    }
                    break;
                case OBJ_TYPE_POWER_UP_SMARTBOMB:
                    {
                        // The smart bomb's reference tile fixes the color and type to match; every
                        // live tile in the current layer with both values equal is removed.
                        Tile t = smTileVector[smSmartBombTileRef];
                        int color = t.TileSimplexColor;
                        int type = t.TileSimplexType;
                        int minIndex = smLayersMetadata[smSOI][LAYER_METADATA_FIRST_TILE_INDEX];
                        // The layer's tile range is first index to first index plus count,
                        // exclusive: first 100 and count 50 scan 100 to 149.
                        int maxIndex = smLayersMetadata[smSOI][LAYER_METADATA_NUM_OF_TILES] + minIndex;

                        for (int i = minIndex; i < maxIndex; i++) //playing area
                        {
                            t = smTileVector[i];
                            if (t.isTileSimplexAlive() && (t.TileSimplexColor == color) && (t.TileSimplexType == type))
                            {
                                handleTileRemoval(OBJ_TYPE_POWER_UP_SMARTBOMB, i, 4, false);
                                // The sound plays once per removed tile, not once per smart bomb.
                                playSoundFx(ResourceIDs_Fields.RID_SND_GRENADE);

                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the state when the paddle touchs a powerupbox with a powerup
        /// </summary>
        /// <param name="a_paddle"> Paddle index</param>
        /// <param name="a_pub">Powerupbox index</param>
        private static void handlePaddleBoxCollision(int a_paddle, int a_pub)
        {
            //If the powerup is random calculate wich will be random.
            if (smBoxes[a_pub][POWERUP_BOX_TYPE] == OBJ_RANDOM)
            {
                // A random box is resolved once and written back, so the event below reports the
                // concrete type rather than OBJ_RANDOM.
                smBoxes[a_pub][POWERUP_BOX_TYPE] = getRandomPowerUp(false);
            }
            int b = smBoxes[a_pub][POWERUP_BOX_TYPE];

            // The counter stops at 2: pickups take it 0, 1, 2, 2; getRandomPowerUp in ultimate
            // mode forces specific power-ups only while it is 0 or 1.
            smWowEffectPowerups = System.Math.Min(smWowEffectPowerups + 1, 2);

            // Removes existing inventory powerup and effects
            initPowerUps(b);

            // Play corresponding SFX
            SpriteObject type = VisualEngine.getSpriteForPowerup(b);
            // Negative and positive sounds are chosen by comparing the returned sprite with the
            // negative power-up sprite.
            if (type == VisualEngine.smPowerupNegative)
            {
                playSoundFx(ResourceIDs_Fields.RID_SND_NEGATIVEPOWERUP);
            }
            else
            {
                playSoundFx(ResourceIDs_Fields.RID_SND_POSITIVEPOWERUP);
            }

            // Check/Update setting for color variation for the power up:
            for (int i = 0; i < smPowerupPriority.Length; ++i)
            {
                // Every priority ages by one and the collected type resets to 0, so a larger value
                // means longer since collection: [3,0,5] after collecting type 2 becomes [4,1,0].
                ++smPowerupPriority[i];
            }
            smPowerupPriority[b] =0;

            // The event code packs 10 in the low bits with the box type shifted left 8: type 3
            // gives 10 | 768 = 778; the box position is passed as the two values.
            addEvent(10 | (smBoxes[a_pub][POWERUP_BOX_TYPE]  << 8), smBoxes[a_pub][POWERUP_BOX_POS_X], smBoxes[a_pub][POWERUP_BOX_POS_Y]);

            // Counts every collected box, including those resolved from random.
            sm_powerUpsAcquired++;

            //Delete the powerup box.
            smBoxes[a_pub][POWERUP_BOX_STATE] = OBJ_DEAD;
        }

        /// <summary>
        /// Go to the next playfield in logic list
        /// </summary>
        private static void goToNextLevel()
        {
            // Boxes are removed before the balls are repositioned for the upward scroll.
            removePowerupBoxes();
            for (int bb = 0; bb < BALLS_ON_GAME; bb++)
            {
                // Slot 16 of each ball is set to -1 before the scroll.
                smBalls[bb][16] = -1;
                // Each ball is placed at Y 8100 and given the negative magnitude of the initial
                // ball's Y velocity: 120 or -120 both become -120, so all balls share one
                // direction.
                smBalls[bb][BALL_POS_Y] = 8100;
                smBalls[bb][BALL_VEL_Y] = -System.Math.Abs(smBalls[BALL_INIT_INDEX][BALL_VEL_Y]);
            }
            // Upward scroll in state 5 for 1000, then one update of 1 runs at once so the
            // transition starts this frame.
            smPlayfieldScrollingState = STATE_PLAYFIELD_SCROLLING_ADD_BOOST;
            smMinigameState = 5;
            smStateDuration = 1000;
            smStateTime = 0;
            smTransitionTimer = 0;
            updateMinigame(1);
        }

        private static void timeAttackLevelScroll()
        {
            // Time attack keeps a rolling stack: on reaching index 1, layers 1 to 4 shift down to
            // 0 to 3, a new level is generated and smSOI drops back to 0.
            if (smSOI == 1)
            {
                copyLevel(1, 0);
                copyLevel(2, 1);
                copyLevel(3, 2);
                copyLevel(4, 3);

                int paddle = 37500;
                // The timer is in milliseconds, so dividing by 1000 gives seconds.
                int time = sm_timeAttackTimer / 1000;
                // Thresholds are checked from highest: 320000 ms gives 320 s, insane, paddle value
                // 90000; below JUMPING_LAND_TIME the difficulty is left as it was and the paddle
                // value stays 37500.
                if (time > 300)
                {
                    sm_difficulty = DIFFICULTY_INSANE;
                    paddle = 90000;
                }
                else if (time > GUN_CANNON_APPEAR_START)
                {
                    sm_difficulty = DIFFICULTY_HARD;
                    paddle = 67500;
                }
                else if (time > JUMPING_LAND_TIME)
                {
                    sm_difficulty = DIFFICULTY_MEDIUM;
                    paddle = 50000;
                }

                // The paddle value picked above is the first argument to the level generator.
                Generator.Singleton.generateLevel(paddle, 4, 480, false);
                // Decrementing keeps the player on the same content, which now lives one index
                // lower.
                smSOI--;
            }
        }

        /// <summary>
        /// Copies one layer's tiles and metadata over another's; the destination must have room for
        /// the source layer's tile count.
        /// </summary>
        private static void copyLevel(int from, int to)
        {
            int fromIndex = smLayersMetadata[from][LAYER_METADATA_FIRST_TILE_INDEX];
            int numTiles = smLayersMetadata[from][LAYER_METADATA_NUM_OF_TILES];
            // The destination start is read before its metadata is overwritten, since the metadata
            // copy replaces it.
            int toIndex = smLayersMetadata[to][LAYER_METADATA_FIRST_TILE_INDEX];

            for (int i = 0; i < numTiles; ++i)
            {
                // Tiles keep their relative order, placed from the destination's own first index.
                smTileVector[toIndex + i] = smTileVector[fromIndex + i];
            }

            for (int i = 0; i < LAYER_METADATA_LENGTH; ++i)
            {
                // The whole metadata row is copied, including the source's first tile index.
                smLayersMetadata[to][i] = smLayersMetadata[from][i];
            }
            // The destination's own first tile index is restored, so the layer points at its
            // copied tiles rather than the source's.
            smLayersMetadata[to][LAYER_METADATA_FIRST_TILE_INDEX] = toIndex;
        }

        /// <summary>
        /// Go to the previous playfield in logic list
        /// </summary>
        private static void goToPreviousLevel()
        {
            // Mirror of goToNextLevel: balls start at PADDLE0_POS_Y_REMAPPED with the positive
            // magnitude of the initial ball's Y velocity, so they travel the other way.
            for (int bb = 0; bb < BALLS_ON_GAME; bb++)
            {
                smBalls[bb][16] = -1;
                smBalls[bb][BALL_POS_Y] = PADDLE0_POS_Y_REMAPPED;
                smBalls[bb][BALL_VEL_Y] = System.Math.Abs(smBalls[BALL_INIT_INDEX][BALL_VEL_Y]);
            }
            removePowerupBoxes();

            // Downward scroll in state 5 for 1000, followed by one immediate update of 1.
            smPlayfieldScrollingState = STATE_PLAYFIELD_SCROLLING_SUBTRACT_BOOST;
            smMinigameState = 5;
            smStateDuration = 1000;
            smStateTime = 0;
            smTransitionTimer = 0;

            updateMinigame(1);

        }

        /// <summary>
        /// Go to the next playfield in bonus level.
        /// </summary>
        private static void goToBonusLevel()
        {
            // Current and deferred state and duration are set to the same values, and no update
            // runs here, unlike goToNextLevel.
            smTransitionTimer = 0;
            smPlayfieldScrollingState = STATE_PLAYFIELD_SCROLLING_GO_TO_BONUS;
            smMinigameState = smMinigameStateDeferred = 5;
            smStateDuration = smStateDurationDeferred = 1000;
            smStateTime = 0;
        }

        /// <summary>
        /// Handles the state when a ball hits the tile
        /// </summary>
        /// <param name="a_index">Tile index</param>
        private static void handleBallTile(int a_index)
        {
            bool multi = false;
            // The ball stores its collision id in its OBJ_JUMP slot; the id is split into a type
            // and a reference into the tile vector.
            int collision_id = smBalls[a_index][OBJ_JUMP];
            int tileType = getTypeFromCollisionId(collision_id);
            int tileRef = getReferenceFromCollisionId(collision_id);

            // While any of these transition states is pending, further ball hits are ignored, so
            // one edge hit cannot trigger two transitions.
            if ((smMinigameState == MINIGAME_STATE_PLAYING_GOALREACHED) ||
                 (smMinigameState == MINIGAME_STATE_PLAYING_BOTTOMDESTROYED) ||
                 (smMinigameState == MINIGAME_STATE_PLAYING_PORTAL_TILE_DESTROYED) ||
                 (smMinigameState == MINIGAME_STATE_PLAYING_BONUS_NEW_BALL))
            {
                return;
            }

            // Screen-edge types flash the matching border before any other handling.
            if (tileType == SCREEN_TOP)
            {
                VisualEngine.flashBorder(FLAG_AREA_TOP);
            }
            else if (tileType == SCREEN_BOTTOM)
            {
                VisualEngine.flashBorder(FLAG_AREA_BOTTOM);
            }
            else if (tileType == SCREEN_LEFT)
            {
                VisualEngine.flashBorder(FLAG_AREA_LEFT);
            }
            else if (tileType == SCREEN_RIGHT)
            {
                VisualEngine.flashBorder(FLAG_AREA_RIGHT);
            }

            // In a GROWING playfield the top and bottom edges move between playfields instead of
            // killing the ball.
            if (smPlayfieldState == PLAYFIELD_GROWING)
            {
                if ((tileType == SCREEN_TOP) || (tileType == SCREEN_BOTTOM))
                {
                    // The bottom of playfield 0 and the top of the last playfield do not move
                    // anywhere; those cases fall through to the checks further down.
                    if ((smSOI != 0) || (tileType != SCREEN_BOTTOM))
                    {
                        if ((smSOI < (smNumOfPlayfields - 1)) || (tileType != SCREEN_TOP))
                        {
                            if ((tileType == SCREEN_TOP))
                            {
                                // Reaching the top kills every other ball, so only the ball that
                                // reached the goal carries on.
                                smTransitionTimer = 0;
                                for (int j = 0; j < NUM_OF_BALLS; ++j)
                                {
                                    if (j != a_index)
                                    {
                                        smBalls[j][BALL_IN_PLAY_STATE] = OBJ_DEAD;
                                    }
                                }

                                smMinigameState = MINIGAME_STATE_PLAYING_GOALREACHED;
                                playSoundFx(ResourceIDs_Fields.RID_SND_NEXTLEVEL);
                                VisualEngine.sm_flashTimer = 1000;

                                // The rating rises by 2 only if the player did not die in this
                                // level; the flag is then reset for the next level.
                                if (smDiedInLevel == false)
                                {
                                    PlayerRating = smPlayerRating + 2;
                                }

                                smDiedInLevel = false;

                                if (sm_currentGameMode == GAMEMODE_TIME_ATTACK)
                                {
                                    // Time attack also shifts its layer stack when the goal is
                                    // reached.
                                    timeAttackLevelScroll();

                                }
                                return;
                            }
                            else
                            {
                                // Going down through the bottom counts live balls, this one
                                // included: with 3 alive this ball just dies; with only 1 alive
                                // the playfield scrolls down.
                                int ballsAlive = 0;

                                for (int j = 0; j < NUM_OF_BALLS; ++j)
                                {
                                    if ((smBalls[j][BALL_IN_PLAY_STATE] != OBJ_DEAD))
                                    {
                                        ++ballsAlive;
                                    }
                                }


                                if (ballsAlive > 1)
                                {
                                    smBalls[a_index][BALL_IN_PLAY_STATE] = OBJ_DEAD;
                                    return;
                                }


                                smTransitionTimer = 0;
                                smMinigameState = MINIGAME_STATE_PLAYING_BOTTOMDESTROYED;
                                playSoundFx(ResourceIDs_Fields.RID_SND_NEXTLEVEL);
                                VisualEngine.sm_flashTimer = 1000;
                                // Scrolling down counts as a death in this level, which blocks the
                                // +2 rating on the next goal.
                                smDiedInLevel = true;
                            }
                            return;
                        }
                    }

                    // The bottom of playfield 0 kills the ball; multi ends true only if no ball
                    // remains alive.
                    if ((smSOI == 0) && (tileType == SCREEN_BOTTOM))
                    {
                        smBalls[a_index][BALL_IN_PLAY_STATE] = OBJ_DEAD;
                        multi = true;
                        for (int b = 0; b < NUM_OF_BALLS; ++b)
                        {
                            if (smBalls[b][BALL_IN_PLAY_STATE] != OBJ_DEAD)
                            {
                                multi = false;
                            }
                        }
                    }
                    else if (sm_currentGameMode == GAMEMODE_TIME_ATTACK && (smSOI == (smNumOfPlayfields - 1)))
                    {
                        smMinigameState = MINIGAME_STATE_PLAYING_BONUS_PLAYFIELD_CLEARED;
                        smStateDuration = 1500;
                        smStateTime = 0;
                        smMinigameStateDeferred = MINIGAME_STATE_IN_BETWEEN_PLAYFIELDS;
                        smStateDurationDeferred = 0;
                    }
                }
            }
            else if ((smPlayfieldState == PLAYFIELD_SHRINKING) && (tileType == SCREEN_BOTTOM))
            {
                smBalls[a_index][BALL_IN_PLAY_STATE] = OBJ_DEAD;
                multi = true;
                for (int b = 0; b < NUM_OF_BALLS; ++b)
                {
                    if (smBalls[b][BALL_IN_PLAY_STATE] != OBJ_DEAD)
                    {
                        multi = false;
                    }
                }
            }

            // Only losing the last live ball costs the player.
            if (multi == true)
            {
                handlePlayerKill();
            }
            else
            {
                // Types above SCREEN_BOTTOM are tiles; the screen edges handled earlier never
                // reach tile removal.
                if (tileType > SCREEN_BOTTOM)
                {
                    int tileSubType = smTileVector[tileRef].TileSimplexType;
                    // A blocked tile hit while jumping only restarts the jump wait timer, and
                    // nothing is removed.
                    if ((tileSubType == PLAY_AREA_CELL_BLOCKED) && (smJumpTimer > 0))
                    {
                        smJumpTimer = TILE_WAIT_TIME_WHEN_JUMPING;
                        return;
                    }

                    Tile collidedTile = smTileVector[tileRef];

                    // A big ball also hits the four neighbours: one unit left, just past the right
                    // edge, one unit above and just below; a tile at X 10 with width 2 checks X 9
                    // and X 12.
                    if (smBigBallTimer > 0)
                    {
                        int col = getTileFromCollisionMapXY(collidedTile.TileSimplexXPos - 1, collidedTile.TileSimplexYPos);

                        if (col > SCREEN_BOTTOM)
                        {
                            int tile = getReferenceFromCollisionId(col);
                            // Neighbours are removed with the collided tile's type, and each is
                            // checked on its own, so empty or edge cells are skipped.
                            handleTileRemoval(tileType, tile, SIMPLEBRICK_BEHAVIOUR, false);
                        }

                        col = getTileFromCollisionMapXY(collidedTile.TileSimplexXPos + collidedTile.TileSimplexWidth, collidedTile.TileSimplexYPos);
                        if (col > SCREEN_BOTTOM)
                        {
                            int tile = getReferenceFromCollisionId(col);
                            handleTileRemoval(tileType, tile, SIMPLEBRICK_BEHAVIOUR, false);
                        }

                        col = getTileFromCollisionMapXY(collidedTile.TileSimplexXPos, collidedTile.TileSimplexYPos - 1);
                        if (col > SCREEN_BOTTOM)
                        {
                            int tile = getReferenceFromCollisionId(col);
                            handleTileRemoval(tileType, tile, SIMPLEBRICK_BEHAVIOUR, false);
                        }

                        col = getTileFromCollisionMapXY(collidedTile.TileSimplexXPos, collidedTile.TileSimplexYPos + collidedTile.TileSimplexHeight);
                        if (col > SCREEN_BOTTOM)
                        {
                            int tile = getReferenceFromCollisionId(col);
                            handleTileRemoval(tileType, tile, SIMPLEBRICK_BEHAVIOUR, false);
                        }
                    }

                    // The tile actually hit is removed last, after its neighbours.
                    handleTileRemoval(tileType, tileRef, SIMPLEBRICK_BEHAVIOUR, false);
                }
            }
        }

        /// <summary>
        /// Calculation when a player lost
        /// </summary>
        public static void handlePlayerKill()
        {
            // Any death resets the color multiplier chain and marks both the level and the segment
            // as having a death.
            sm_paddlesLost++;
            smCurrentMultiplier = 1;
            smCurrentMultiplierColor = -1;
            smDiedInLevel = true;
            smDiedInSegment = true;
            // The rating penalty is -2, plus -15 if the last death was under POWER_UP_MIX_DURATION
            // ago, or else -10 if under 15000: 10000 not below POWER_UP_MIX_DURATION gives -12.
            int ratingModifier = -2;
            if (smTimeSinceLastDeath < POWER_UP_MIX_DURATION)
            {
                ratingModifier += -15;
            }
            else if (smTimeSinceLastDeath < 15000)
            {
                ratingModifier += -10;
            }
            PlayerRating = smPlayerRating + ratingModifier;
            smTimeSinceLastDeath = 0;
            // On a bonus playfield no life or time is lost; a new ball is given instead.
            if (smPlayfieldType != BONUS_PLAYFIELD)
            {
                smTimeBonusRatingTimer = 0;
                smTimeBonusRatingIdleTimer = 0;

                if ((sm_currentGameMode == GAMEMODE_CLASSIC) || (sm_currentGameMode == GAMEMODE_ULTIMATE))
                {
                    // Lives are clamped at zero, and reaching zero starts game over for
                    // MINIGAME_GAME_OVER_DURATION.
                    smLives = System.Math.Max(smLives - 1, 0);
                    if (smLives <= 0)
                    {
                        smMinigameState = MINIGAME_STATE_GAMEOVER;
                        smStateDuration = MINIGAME_GAME_OVER_DURATION;
                        smStateTime = 0;
                    }
                    else
                    {
                        // With lives left the minigame enters state 7 for 1000.
                        smMinigameState = 7;
                        smStateDuration = 1000;
                        smStateTime = 0;
                    }
                }
                else if (sm_currentGameMode == GAMEMODE_TIME_ATTACK)
                {
                    // Time attack spends time instead of lives: game over when smTime plus
                    // smTimeDelta is zero or less, as Max returns 0 then; smTime 3000 with delta
                    // -5000 ends the game.
                    smTimeDelta -= smTimePenaltyForLoosingPaddle;

                    if (System.Math.Max(0, smTime + smTimeDelta) == 0)
                    {
                        smMinigameState = MINIGAME_STATE_GAMEOVER;
                        smStateDuration = MINIGAME_GAME_OVER_DURATION;
                        smStateTime = 0;
                    }
                    else
                    {
                        smMinigameState = 7;
                        smStateDuration = 1000;
                        smStateTime = 0;
                    }
                    // The event is stamped with whichever duration was just chosen, game over or
                    // state 7.
                    addEvent(EVENT_SUBTRACT_TIME, smStateDuration, smTimePenaltyForLoosingPaddle);
                }

                if (sm_currentGameMode == GAMEMODE_ULTIMATE)
                {
                    // Ultimate progress is saved into its own fields after every death.
                    sm_ultimateModeLives = smLives;
                    sm_ultimateModeScore = smPoints;
                    sm_ultimateModeCurrentBrokenBricks = smCurrentBrokenBricks;
                }
                else if (sm_currentGameMode == GAMEMODE_CLASSIC)
                {
                    sm_classicModeLives = smLives;
                    sm_classicModeScore = smPoints;

                    if (smLives <= 0)
                    {
                        // Running out of lives in classic uses up a continue and resets the saved
                        // score to 0 and lives to 5.
                        Game.sm_numOfContinues--;
                        sm_classicModeScore = 0;
                        sm_classicModeLives = 5;
                    }
                }

                //Disable the second paddle.
                for (int i = 1; i < MAX_PADDLES; i++)
                {
                    // Only paddles from index 1 upward are killed; paddle 0 stays.
                    smPaddle[i][PADDLE_IN_PLAY_STATE] = OBJ_DEAD;
                }

                for (int i = 0; i < BALLS_ON_GAME; i++)
                {
                    // All balls are killed, so play restarts with a fresh launch.
                    smBalls[i][BALL_IN_PLAY_STATE] = OBJ_DEAD;
                }

                addEvent(EVENT_DESTRUCTION_PADDLE, 0, 0);
            }
            else
            {
                smMinigameState = MINIGAME_STATE_PLAYING_BONUS_NEW_BALL;
                smTransitionTimer = 0;
                // Ball 0 is set to in-play state 18 so a replacement appears on the bonus
                // playfield.
                smBalls[0][BALL_IN_PLAY_STATE] = 18;
            }

            // The lost sound plays in both the normal and the bonus case.
            playSoundFx(ResourceIDs_Fields.RID_SND_LOST);
        }

        /// <summary>
        /// Updates the state and goes to the previous level before lost the bonus level.
        /// </summary>
        private static void bonusLevelGameOver()
        {
            // Leaving a failed bonus scrolls back to the saved level playfield, with a shorter 250
            // duration in state 5.
            smPlayfieldScrollingState = STATE_PLAYFIELD_SCROLLING_GO_TO_LEVEL;
            smMinigameState = 5;
            smStateDuration = 250;
            smStateTime = 0;
            smTransitionTimer = 0;
        }

        /// <summary>
        /// Creates an area of effect and freezes object inside
        /// </summary>
        /// <param name="a_powerUp">Powerup type</param>
        /// <param name="a_powerUpIndex">Powerup index</param>
        /// <param name="a_centerX">Center X position</param>
        /// <param name="a_centerY">Center Y position</param>
        /// <param name="a_radius">Radius from center</param>
        /// <param name="a_instant">true for immiediately remove tiles</param>
        private static void handleExplosionAndFreeze(int a_powerUp, int a_powerUpIndex, int a_centerX, int a_centerY, int a_radius, bool a_instant)
        {
            // Scans a square of (2r+1) by (2r+1) cells, 25 for radius 2; x offsets are added to
            // the Y center and y offsets to the X center when reading the collision map.
            for (int x = -a_radius; x <= a_radius; ++x)
            {
                for (int y = -a_radius; y <= a_radius; ++y)
                {
                    int tCollisionVal = getTileFromCollisionMap(0, y + a_centerX, x + a_centerY);
                    int tType = getTypeFromCollisionId(tCollisionVal);

                    // Only real tiles, types above SCREEN_BOTTOM, are affected.
                    if (tType > SCREEN_BOTTOM)
                    {
                        bool removeTile = true;
                        // The delay is the Manhattan distance from the center, capped at 20, or 0
                        // when instant: offset (1,-2) gives 3.
                        int offset = System.Math.Abs(y) + System.Math.Abs(x);
                        int timeOff = a_instant ? 0 : System.Math.Min(20, offset);

                        int tRef = getReferenceFromCollisionId(tCollisionVal);

                        Tile t = smTileVector[tRef];
                        // Blocked tiles are never removed by the immediate removal below.
                        removeTile = (t.TileSimplexType != PLAY_AREA_CELL_BLOCKED);

                        // Only the center cell is removed at once, except on a boss playfield,
                        // where every non-blocked cell in the square is removed at once.
                        if ((offset == 0) || (smPlayfieldType == BOSS_PLAYFIELD))
                        {
                            if (removeTile)
                            {
                                handleTileRemoval(tType, tRef, 1, false);
                            }
                        }
                        else
                        {
                            // Other cells, blocked ones included, are marked SHRINKING with the
                            // delay and written back, so they disappear later in order of
                            // distance.
                            t.TileSimplexState = PLAYFIELD_SHRINKING;
                            t.TileSimplexTime = timeOff;
                            smTileVector[tRef] = t;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates an area of effect that scans the column that the rocket falls.
        /// </summary>
        /// <param name="a_powerUpIndex">Index of the rocket that hits the tile</param>
        /// <param name="a_centerX">Rocket's X position</param>
        /// <param name="a_centerY">Rocket's Y position</param>
        private static void handleRocketExplosion(int a_powerUpIndex, int a_centerX, int a_centerY)
        {
            // Scans two columns, starting at the rocket's X and one TILE_SIZE to its right, from
            // one row below its Y upward in TILE_SIZE_2 steps while y stays above -TILE_SIZE_2.
            int minX = 0;
            int maxX = 2 * TILE_SIZE;

            int maxY = a_centerY + TILE_SIZE_2;

            for (int y = maxY; y > -TILE_SIZE_2; y -= TILE_SIZE_2)
            {
                for (int x = minX; x < maxX; x += TILE_SIZE)
                {
                    int tCollisionVal = getTileFromCollisionMapXY(x + a_centerX, y);

                    int tType = getTypeFromCollisionId(tCollisionVal);
                    if (tType > SCREEN_BOTTOM)
                    {

                        // Rows are grouped by three: rows 0 to 2 give offset 0 and are
                        // force-removed at once, rows 3 to 5 give delay 1, and so on, capped at
                        // 20.
                        int offset = (maxY - y) / (TILE_SIZE_2*3);
                        int timeOff = System.Math.Min(20, offset);
                        int tRef = getReferenceFromCollisionId(tCollisionVal);
                        Tile t = smTileVector[tRef];
                        if (t.TileSimplexType != PLAY_AREA_CELL_BLOCKED)
                        {
                            if (offset == 0)
                            {
                                // Immediate removal uses the external cause, so these tiles do not
                                // feed the ball multiplier.
                                handleTileRemoval(tType, tRef, EXTERNAL_BEHAVIOUR, true);
                            }
                            else
                            {
                                // Further rows are marked SHRINKING with the delay and written
                                // back, so the column clears in waves.
                                t.TileSimplexState = PLAYFIELD_SHRINKING;
                                t.TileSimplexTime = timeOff;
                                smTileVector[tRef] = t;
                            }
                        }
                        else
                        {
                            // A blocked tile sets minX to maxX, so later rows scan no columns; the
                            // rest of the current row is still scanned, because the inner loop
                            // tests against maxX.
                            minX = maxX;
                        }
                    }
                }
            }
        }

        public static int getGrenadeX(int index)
        {
            // The grenade circles its stored point: play time is divided by 4, the sine is scaled
            // by three ball radii and the product shifted right 12 bits, dividing it by 4096.
            return smGrenadePos[index][0] + (getSin(sm_playTime >> 2) * BALL_RADIUS * 3 >> 12);
        }

        public static int getGrenadeY(int index)
        {
            // Y uses cosine where X uses sine, so the two together trace a circle around the
            // stored point.
            return smGrenadePos[index][1] + (getCos(sm_playTime >> 2) * BALL_RADIUS * 3 >> 12);
        }

        /// <summary>
        /// Handle Tile logic to be removed
        /// </summary>
        /// <param name="a_type">Tile type</param>
        /// <param name="a_ref">Tile reference in the Vector</param>
        /// <param name="cause">If it was removed by the ball or other object</param>
        /// <param name="a_forcedRemove">Wether the destruction must be forced</param>
        /// <returns>true if the tile is destroyed</returns>
        public static bool handleTileRemoval(int a_type, int a_ref, int cause, bool a_forcedRemove)
        {
            bool destroyed = false;
            // Types at or below SCREEN_BOTTOM are screen edges; for them nothing happens and false
            // is returned.
            if (a_type > SCREEN_BOTTOM)
            {
                // A removeTile result of 0 means destroyed, 1 means hit but still standing; the
                // tile type is read after the call.
                int rrr = removeTile(0, a_ref, a_forcedRemove, cause);
                int t = smTileVector[a_ref].TileSimplexType;

                destroyed = (rrr == 0);
                if (rrr == 0)
                {
                    Tile tile = smTileVector[a_ref];
                    addEvent(EVENT_DESTRUCTION_TILE, a_ref, cause);

                    if (smPlayfieldType == BOSS_PLAYFIELD)
                    {
                        // On a boss playfield the boss is told which tile went, before scoring.
                        Boss.tileDestroyed(a_ref);
                    }

                    //Determine if a powerup drops. Magic number 65 defines drop chance
                    if ((System.Math.Abs(smRand.nextInt() % 101) < 65) && (smLayersMetadata[smSOI][LAYER_METADATA_WORTH] > 1))
                    {
                        // The enclosing test draws the absolute value of nextInt modulo 101, 0 to
                        // 100, so 65 of 101 outcomes drop a box, and only while the layer's worth
                        // exceeds 1; -1 asks for a random type.
                        addPowerUpBox(playfieldToWorld(smSOI, tile.TileSimplexXPos, true), playfieldToWorld(smSOI, tile.TileSimplexYPos, false), -1);
                    }

                    // Any destroyed tile resets the idle timer used for the time bonus rating.
                    smTimeBonusRatingIdleTimer = 0;


                    int powerupLevelBasedPoints = 0;
                    int powerupFinalPoints = 0;
                    int a_points = 0;
                    int type = tile.TileSimplexType;
                    int diffIndex = 0;

                    // Difficulty picks a column in the score table; any other difficulty value
                    // leaves column 0.
                    switch (sm_difficulty)
                    {
                        case DIFFICULTY_EASY:
                            diffIndex = 0;
                            break;
                        case DIFFICULTY_MEDIUM:
                            diffIndex = 1;
                            break;
                        case DIFFICULTY_HARD:
                            diffIndex = 2;
                            break;
                        case DIFFICULTY_INSANE:
                            diffIndex = 3;
                            break;
                    }

                    // The table is indexed by the destroyed tile's type first, then by difficulty
                    // column.
                    a_points = smScores[type][diffIndex];

                    //Prepare base points for each type of tile
                    //differenciates classic and ultimate/time attack modes with different point cost.
                    switch (type)
                    {
                        // Classic mode uses fixed points per tile type instead, taken from these
                        // constants; each type also raises its own counter and checks an
                        // achievement.
                        case PLAY_AREA_CELL_BREAKABLE:
                            powerupLevelBasedPoints = JUMPING_LAND_TIME;
                            sm_basicBricksDestroyed++;
                            Achievements.checkAndAddAchievement(Achievements.SHOCK__AW);
                            break;

                        case PLAY_AREA_CELL_ROCK:
                            powerupLevelBasedPoints = GUN_CANNON_APPEAR_START;
                            sm_rockBricksDestroyed++;
                            Achievements.checkAndAddAchievement(Achievements.ROCK_SOLID);
                            break;

                        case PLAY_AREA_CELL_METAL:
                            powerupLevelBasedPoints = 300;
                            sm_metalBricksDestroyed++;
                            Achievements.checkAndAddAchievement(Achievements.MET_YOUR_MATCH);
                            break;

                        case PLAY_AREA_CELL_BLOCKED:
                            powerupLevelBasedPoints = 1000;
                            sm_unbreakableBricksDestroyed++;
                            Achievements.checkAndAddAchievement(Achievements.UNBREAKABLE);
                            break;
                    }

                    //Determines which point cost to use.
                    if (sm_currentGameMode != GAMEMODE_CLASSIC)
                    {
                        // Ultimate and time attack score from the difficulty table; classic uses
                        // the fixed values.
                        powerupFinalPoints = a_points;
                    }
                    else
                    {
                        powerupFinalPoints = powerupLevelBasedPoints;
                    }

                    //If the cause is the Ball add multiplier value for itself
                    if (cause == SIMPLEBRICK_BEHAVIOUR)
                    {
                        //Multiply
                        int color = (tile).TileSimplexColor;
                        // A new color restarts the chain at 1 unless t is 1; the same color
                        // increments it up to 20: red, red, red scores x1, x2, x3, then blue drops
                        // back to x1.
                        if ((color != smCurrentMultiplierColor) && (t != 1))
                        {
                            smCurrentMultiplierColor = color;
                            smCurrentMultiplier = 1;
                        }
                        else
                        {
                            smCurrentMultiplier++;
                            smCurrentMultiplier = System.Math.Min(smCurrentMultiplier, 20);
                            // Outside time attack the multiplier is shown as an event; in time
                            // attack every hit at or above the combo threshold adds time instead.
                            if (sm_currentGameMode != GAMEMODE_TIME_ATTACK)
                            {
                                addEvent(EVENT_MULTIPLIER, smCurrentMultiplier, a_ref);
                            }
                            if (sm_currentGameMode == GAMEMODE_TIME_ATTACK)
                            {
                                if (smCurrentMultiplier >= smTimeExtensionComboThreshold)
                                {
                                    smTimeDelta += smTimeExtensionForCombos;
                                    smTimeGained += smTimeExtensionForCombos;
                                }
                            }
                        }

                        // Only ball hits are multiplied; lasers, bombs and forced clears score
                        // their base value.
                        powerupFinalPoints *= smCurrentMultiplier;
                    }




                    // Only these four tile types count toward broken bricks.
                    if ((type == PLAY_AREA_CELL_BREAKABLE) || (type == PLAY_AREA_CELL_ROCK) || (type == PLAY_AREA_CELL_METAL) || (type == PLAY_AREA_CELL_BLOCKED))
                    {
                        smCurrentBrokenBricks++;
                    }

                    // The final score is also scaled by smNxMultiplier: table 50, chain x3 and Nx
                    // 2 add 300.
                    addPoints(smNxMultiplier * powerupFinalPoints);

                    if (sm_currentGameMode != GAMEMODE_CLASSIC)
                    {
                        //reward
                        Achievements.checkAndAddAchievement(Achievements.NUMBERS_MAKE_QUITE_A_STORY);
                    }
                    else
                    {
                        Achievements.checkAndAddAchievement(Achievements.WORKING_NINE_TO_FIVE);
                    }

                    if ((sm_currentGameMode != GAMEMODE_CLASSIC))
                    {
                        //If the tile type is called Half, we add a second paddle to the game;
                        if (smTileVector[a_ref].TileSimplexType == PLAY_AREA_CELL_HALF)
                        {
                            // Destroying a half tile in non-classic modes adds the second paddle
                            // and sets the playfield to GROWING, which enables playfield
                            // transitions.
                            addSecondaryPaddle();

                            //Trigger playfield transitions.
                            smPlayfieldState = PLAYFIELD_GROWING;

                            TutorialTextBox = TUTORIAL_EVENT_TWO_PADDLES;
                        }
                        else if (smTileVector[a_ref].TileSimplexType == PLAY_AREA_CELL_PLAYFIELD_PORTAL)
                        {
                            // A portal tile destroyed by a transition itself neither shows the
                            // tutorial nor changes state.
                            if (cause != CONSEQUENCE_OF_TRANSITION)
                            {
                                TutorialTextBox = TUTORIAL_EVENT_PLAYFIELD_PORTAL;
                                smMinigameState = MINIGAME_STATE_PLAYING_PORTAL_TILE_DESTROYED;
                            }
                        }

                        // Boss level conditions:
                        if (smPlayfieldType == BOSS_PLAYFIELD)
                        {
                            // The state check lets the boss-clear reward run once, even though the
                            // removals below call back into this method.
                            if (Boss.LevelCleared && smMinigameState != MINIGAME_STATE_PLAYING_BONUS_PLAYFIELD_CLEARED)
                            {
                                int minIndex = smLayersMetadata[smSOI][LAYER_METADATA_FIRST_TILE_INDEX];
                                int numTiles = smLayersMetadata[smSOI][LAYER_METADATA_NUM_OF_TILES];
                                sm_bossesDestroyed++;
                                addPoints(10000); //Level cleared reward
                                smMinigameState = MINIGAME_STATE_PLAYING_BONUS_PLAYFIELD_CLEARED;
                                smStateDuration = 1500 + 300;
                                smStateTime = 0;
                                smMinigameStateDeferred = MINIGAME_STATE_IN_BETWEEN_PLAYFIELDS;
                                smStateDurationDeferred = 1000;
                                Achievements.checkAndAddAchievement(Achievements.BOSS_BATTLER);

                                // Bonus rating counter.
                                int bonusRating = 0;
                                // Bonus rating is +15 with no death in the segment, +10 with no
                                // death in the level, +10 with more than 2 lives, -20 with fewer
                                // than 2; exactly 2 lives adds nothing, so no deaths with 3 lives
                                // gives +35.
                                if (smDiedInSegment == false)
                                {
                                    bonusRating = bonusRating + 15;
                                }

                                if (smDiedInLevel == false)
                                {
                                    bonusRating = bonusRating + 10;
                                }

                                if (smLives > 2)
                                {
                                    bonusRating = bonusRating + 10;
                                }

                                if (smLives < 2)
                                {
                                    bonusRating = bonusRating - 20;
                                }
                                PlayerRating = smPlayerRating + bonusRating;

                                // Remaining live tiles are force-removed; each recursive call
                                // scores and may drop boxes, but the state check above skips a
                                // second reward.
                                for (int i = minIndex; i < minIndex + numTiles; i++)
                                {
                                    if (smTileVector[i].isTileSimplexAlive())
                                    {
                                        handleTileRemoval(OBJ_TYPE_POWER_UP_SMARTBOMB, i, EXTERNAL_BEHAVIOUR, true);
                                    }
                                }
                            }
                        }
                        else if (smPlayfieldType == BONUS_PLAYFIELD && smLayersMetadata[smSOI][LAYER_METADATA_WORTH] == 0)
                        {
                            // Clearing a bonus playfield, once its worth reaches 0, gives 7500
                            // points and an extra life, then waits the nuke pulsating time,
                            // clamped to zero or more.
                            addPoints(7500);
                            sm_bonusLevelsCompleted++;
                            smLives++;
                            smMinigameState = MINIGAME_STATE_PLAYING_BONUS_READY;
                            smStateDuration = System.Math.Max(0, smNukePulsatingTime);
                            smStateTime = 0;


                        }
                        else if (smLayersMetadata[smSOI][LAYER_METADATA_WORTH] == 0 && (type != PLAY_AREA_CELL_BLOCKED) &&
                            smMinigameState != MINIGAME_STATE_PLAYING_PORTAL_TILE_DESTROYED)
                        {
                            // A normal playfield clears when its worth is 0, unless the last tile
                            // was blocked or a portal was just destroyed; the reward points come
                            // from this constant.
                            addPoints(POWER_UP_UNSTOPPABLE_DURATION);
                            PlayerRating = smPlayerRating + 4;
                            smMinigameState = MINIGAME_STATE_PLAYING_BONUS_PLAYFIELD_CLEARED;
                            smStateDuration = 1500 + 300;
                            smStateTime = 0;

                            // When heading into the bonus level the deferred state set by
                            // goToBonusLevel is kept; otherwise play simply resumes after the
                            // cleared display.
                            if (smPlayfieldScrollingState != STATE_PLAYFIELD_SCROLLING_GO_TO_BONUS)
                            {
                                smMinigameStateDeferred = MINIGAME_STATE_PLAYING;
                                smStateDurationDeferred = 0;
                            }

                            if (sm_currentGameMode == GAMEMODE_TIME_ATTACK)
                            {
                                // Time attack also adds time for clearing, announced with an event
                                // that carries the duration and the amount.
                                smTimeDelta += smTimeExtensionForClearingLevel;
                                addEvent(EVENT_TIME_EXTENDED_FOREGROUND, smStateDuration, smTimeExtensionForClearingLevel);
                            }
                        }
                    }
                    else //Classic mode
                    {
                        // Classic mode moves on either after a boss is beaten, with its leftover
                        // tiles force-cleared first, or when the playfield's worth reaches 0.
                        bool transition = false;
                        if (smPlayfieldType == BOSS_PLAYFIELD)
                        {
                            if (Boss.LevelCleared && smMinigameState != MINIGAME_STATE_PLAYING_BONUS_PLAYFIELD_CLEARED)
                            {
                                int minIndex = smLayersMetadata[smSOI][LAYER_METADATA_FIRST_TILE_INDEX];
                                int numTiles = smLayersMetadata[smSOI][LAYER_METADATA_NUM_OF_TILES];
                                Achievements.checkAndAddAchievement(Achievements.ON_CHECK_WITH_CLASSIC);
                                for (int i = minIndex; i < minIndex + numTiles; i++)
                                {
                                    if (smTileVector[i].isTileSimplexAlive())
                                    {
                                        handleTileRemoval(OBJ_TYPE_POWER_UP_SMARTBOMB, i, EXTERNAL_BEHAVIOUR, true);
                                    }
                                }
                                transition = true;
                            }
                        }
                        else if (smLayersMetadata[smSOI][LAYER_METADATA_WORTH] == 0)
                        {
                            transition = true;
                        }

                        if (transition)
                        {
                            // The cleared display runs 1500, then the deferred in-between state
                            // runs 1000.
                            smMinigameState = MINIGAME_STATE_PLAYING_BONUS_PLAYFIELD_CLEARED;
                            smStateDuration = 1000 + 500;
                            smStateTime = 0;
                            smMinigameStateDeferred = MINIGAME_STATE_IN_BETWEEN_PLAYFIELDS;
                            smStateDurationDeferred = 1000;
                        }
                    }
                }
                else if (rrr == 1)
                {
                    // A tile that was hit but not destroyed only raises a hit event.
                    addEvent(EVENT_TILE_HIT, a_ref, cause);
                }

                //Feedback (Sounds)
                if (cause == SIMPLEBRICK_BEHAVIOUR && smUnstoppableTime <= 0 && smBigBallTimer <= 0)
                {
                    // Hit sounds play only for ball hits while neither unstoppable nor big ball is
                    // active; types not listed keep RID_INVALID.
                    int snd = ResourceIDs_Fields.RID_INVALID;
                    Tile t1 = smTileVector[a_ref];
                    int ttype = t1.TileSimplexType;

                    switch (ttype)
                    {
                        case PLAY_AREA_CELL_BREAKABLE:
                            // A rotating breakable tile whose pattern currently reads as blocked
                            // plays the unbreakable sound.
                            if (t1.mRotating && getTileTypeByPattern(t1) == PLAY_AREA_CELL_BLOCKED)
                            {
                                snd = ResourceIDs_Fields.RID_SND_FX_UNBREAKABLE;
                            }
                            else
                            {
                                snd = ResourceIDs_Fields.RID_SND_GENERICHIT;
                            }
                            break;
                        case PLAY_AREA_CELL_ROCK:
                            snd = ResourceIDs_Fields.RID_SND_FX_ROCK;
                            break;
                        case PLAY_AREA_CELL_METAL:
                            snd = ResourceIDs_Fields.RID_SND_FX_METAL;
                            break;
                        case PLAY_AREA_CELL_BLOCKED:
                            snd = ResourceIDs_Fields.RID_SND_FX_UNBREAKABLE;
                            break;
                    }
                    playSoundFx(snd);
                }
            }

            // True only when removeTile returned 0.
            return destroyed;
        }

        /// <summary>
        /// Destroy the powerups on the screen
        /// </summary>
        /// <param name="a_afterDeath">Was not after death</param>
        /// <param name="a_bossLevel">Was not in a boss battle</param>
        private static void handlePowerUpClear(bool a_afterDeath, bool a_bossLevel, bool clearCollected)
        {
            // Collected inventory is cleared first when asked, then every power-up type is cleared
            // with the same two flags.
            if (clearCollected)
            {
                clearCollectedPowerups();
            }
            for (int i = 0; i < NUMBER_OF_POWERUP_TYPES; i++)
            {
                clearPowerUps(i, 0, a_afterDeath, a_bossLevel);
            }
            // Resets the idle timer after every clear, whether or not inventory was cleared.
            smIdlePowerUpTimer = 0;
        }

        /// <summary>
        /// Triggers sound effect depending on event type (along with aux info) - just a dummy for now
        /// </summary>
        /// <param name="a_event">Details of current event</param>
        private static void triggerSoundFx(int a_event)
        {
        }

        /// <summary>
        /// Removes all power up boxes.
        /// </summary>
        private static void removePowerupBoxes()
        {
            // Marks every box slot dead; slots are reused by addPowerUpBox.
            for (int i = 0; i < smNumOfPowerUpBoxes; i++)
            {
                smBoxes[i][POWERUP_BOX_STATE] = OBJ_DEAD;
            }
        }

        /// <summary>
        /// Adds a power up box if they have reward
        /// </summary>
        /// <param name="a_x">World position x</param>
        /// <param name="a_y">World position y</param>
        /// <param name="type">Powerup type</param>
        private static void addPowerUpBox(int a_x, int a_y, int type)
        {
            // Takes the first dead slot; with no free slot nothing is added.
            for (int i = 0; i < smNumOfPowerUpBoxes; i++)
            {
                int powerUpType = 0;
                // A random type is drawn afresh for each slot examined, and an OBJ_EMPTY result
                // cancels the whole call.
                if (type >= 0)
                {
                    powerUpType = type;
                }
                else
                {
                    powerUpType = getRandomPowerUp(true);
                }

                if (powerUpType == OBJ_EMPTY)
                {
                    return; //Powerup boxes are invalid do not add
                }

                if (smBoxes[i][POWERUP_BOX_STATE] == OBJ_DEAD)
                {
                    // X is clamped to 1320 to 5880, so 100 becomes 1320 and 7000 becomes 5880; the
                    // other values are fixed box settings.
                    setObject(smBoxes[i], OBJ_TYPE_POWER_UP_BOX, 1, powerUpType, System.Math.Min(System.Math.Max(a_x, 1320), 5880), a_y, 0, 1620, 0, POWER_UP_BOX_WIDTH, 330);
                    return;
                }
            }
        }

        /// <summary>
        /// Return a random Powerup
        /// </summary>
        /// <returns></returns>
        private static int getRandomPowerUp(bool allowRandom)
        {
            // In ultimate mode the first two forced picks depend on the pickup counter: 0 returns
            // 13 and 1 returns OBJ_INFERNO.
            if (sm_currentGameMode == GAMEMODE_ULTIMATE)
            {
                if (smWowEffectPowerups == 0)
                {
                    return 13;
                }
                else if (smWowEffectPowerups == 1)
                {
                    return OBJ_INFERNO;
                }
            }

            int powerUp = 0;

            // With this flag set, the pick is uniform over the mode's list, with no validation or
            // retry.
            if (Statics.FREE_IPHONE_VERSION)
            {
                if (sm_currentGameMode == GAMEMODE_CLASSIC)
                {
                    int len = sm_numOfPowerUps;

                    int[] vec = sm_possiblePowerUps;
                    powerUp = vec[System.Math.Abs(smRand.nextInt()) % len];
                }
                else
                {
                    int len = FREE_VERSION_POWER_UPS.Length;
                    int[] vec = FREE_VERSION_POWER_UPS;
                    powerUp = vec[System.Math.Abs(smRand.nextInt()) % len];
                }
            }
            else
            {
                // The outer loop retries while a concrete pick is required and OBJ_RANDOM came
                // out.
                do
                {
                    // Ultimate and time attack outside boss playfields use weighted odds.
                    if (sm_currentGameMode != GAMEMODE_CLASSIC && smPlayfieldType != BOSS_PLAYFIELD)
                    {
                        do
                        {
                            int iterator = 0;
                            // The dice roll falls in 0 to total minus 1, and the difficulty column
                            // is sm_difficulty minus 1.
                            int dice1 = System.Math.Abs(smRand.nextInt() % smTotalPowerupProbability);

                            int diffIndex = sm_difficulty - 1;

                            for (int i = 0; i < POWERUP_PROBABILITIES.Length; i++)
                            {
                                // Running sums pick the first positive weight whose sum exceeds
                                // the dice: weights 5, 0, 10, 5 with dice 7 give sums 5, 5, 15 and
                                // index 2; invalid picks reroll.
                                iterator += POWERUP_PROBABILITIES[i][diffIndex];
                                if (dice1 < iterator && POWERUP_PROBABILITIES[i][diffIndex] > 0)
                                {
                                    powerUp = i;

                                    break;
                                }
                            }

                        } while (!validatePowerUp(powerUp));
                    }
                    else
                    {

                        int len;
                        int[] vec;

                        // Boss playfields and classic mode draw from fixed lists instead.
                        if (smPlayfieldType == BOSS_PLAYFIELD)
                        {
                            len = sm_numOfPowerUpsBoss;
                            vec = sm_possiblePowerUpsBoss;
                        }
                        else
                        {
                            len = sm_numOfPowerUps;
                            vec = sm_possiblePowerUps;
                        }

                        // When random is allowed the pick is uniform over the list; otherwise any
                        // index of POWERUP_AVAILABLE is tried until it is valid, available and not
                        // OBJ_EMPTY.
                        if (allowRandom)
                        {
                            powerUp = vec[System.Math.Abs(smRand.nextInt()) % len];
                        }
                        else
                        {
                            do
                            {
                                powerUp = System.Math.Abs(smRand.nextInt()) % POWERUP_AVAILABLE.Length;
                            } while (!validatePowerUp(powerUp) || (!POWERUP_AVAILABLE[powerUp] || powerUp == OBJ_EMPTY));
                        }
                    }
                } while (!allowRandom && powerUp == OBJ_RANDOM);

            }
            return powerUp;
        }

        /// <summary>
        /// Evaluates if powerup is allowed to show in current conditions
        /// </summary>
        /// <param name="a_powerUp">Powerup type</param>
        /// <returns></returns>
        private static bool validatePowerUp(int a_powerUp)
        {
            // Time attack never offers these four power-ups.
            if (sm_currentGameMode == GAMEMODE_TIME_ATTACK)
            {
                if (
                        (a_powerUp == OBJ_EXTRA_LIFE) ||
                        (a_powerUp == OBJ_ALL_POWERUPS) ||
                        (a_powerUp == OBJ_UNSTOPPABLE) ||
                        (a_powerUp == OBJ_SPACESHIP)
                        )
                {
                    return false;
                }
            }
            if (smPlayfieldType == BOSS_PLAYFIELD)
            {
                // Boss playfields exclude these two.
                if (a_powerUp == OBJ_GUARANTEE || a_powerUp == OBJ_INACTIVEBALL)
                {
                    return false;
                }
            }
            // Storage is full at exactly 3 in time attack and exactly 4 otherwise; only then are
            // power-ups that would be stored rejected.
            int nStoredPowerUps = NumberOfStoredPowerups;
            if ((sm_currentGameMode == GAMEMODE_TIME_ATTACK && nStoredPowerUps == 3) ||
                (sm_currentGameMode != GAMEMODE_TIME_ATTACK && nStoredPowerUps == 4))
            {
                // Now check if this powerup could be added to storage:
                if (powerupGetsStored(a_powerUp))
                {
                    return false;
                }
            }
            // Anything not rejected above is allowed.
            return true;
        }
    }
