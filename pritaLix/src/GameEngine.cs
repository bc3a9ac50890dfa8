/*
 * Runs one frame of gameplay and routes input into it. logicUpdate reads the touch areas, advances
 * timers and, when no menu pause is active, calls update, which steps the playfield, then the
 * state machine in updateMinigame, then sound timers, and then flushes the event queue to
 * VisualEngine and the sound triggers. keyEventOccurred runs separately and sets static key flags;
 * logicUpdate clears some of them at the end of each frame. addEvent packs events into integers
 * and clearEventQueue unpacks them, so their case lists and bit layouts must stay in step.
 * Tutorial and achievement messages share one text box queue, with achievement entries offset by
 * 6.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Audio;

public partial class GameEngine
{
	
	
    /// <summary>
    /// True while a pointer is inside an 85×85 square at the bottom-left corner, raised by
    /// ARROW_Y_OFFSET; with smScreenHeight 800 and offset O, the square spans y from 715−O to
    /// 800−O.
    /// </summary>
    public  static Boolean LeftArrowPressed
    {
        get { 
            return iWrapper.isPointerPressedIn(0, smScreenHeight - 85 - ARROW_Y_OFFSET, 85, 85);
        }
    }
    /// <summary>
    /// Mirror of the left square, starting 85 pixels in from the right edge of the screen.
    /// </summary>
    public  static Boolean RightArrowPressed
    {
        get {
            return iWrapper.isPointerPressedIn(smScreenWidth - 85, smScreenHeight - 85 - ARROW_Y_OFFSET, 85, 85);
        }
    }

    public  static Boolean DragAreaPressed
    {
        get
        {
			// A full-width strip 95 pixels tall that starts 15 pixels below the bottom edge of the
			// arrow squares (smScreenHeight − ARROW_Y_OFFSET), so it does not overlap them.
			Boolean ret =  iWrapper.isPointerPressedIn(0, smScreenHeight - ARROW_Y_OFFSET + 15, smScreenWidth, 95);
			return ret;
        }
    }
	
	

    #region Input Handling Properties
		
	///<summary>The value of the Powerups currently stored to use in the level.</summary>
	private static int NumberOfStoredPowerups
	{
		// Counts the slots among the 4 activation slots that hold something other than -1, which
		// marks an empty slot, so the result is 0 to 4.
		get
		{
			int numberOfPowerups = 0;
			for(int i = 0; i < 4; ++i)
			{
				if(smPowerupsForActivation[i] != -1)
				{
					++numberOfPowerups;
				}
			}
			
			return numberOfPowerups;
		}
	}
	
	///<summary>The ball currently in play</summary>
	public static int ActiveBall
	{
		// Returns the first of the 3 balls whose state field (index 1) is nonzero. When no ball is
		// active it falls back to 0, so callers cannot tell "ball 0 active" apart from "no ball
		// active".
		get
		{
			int ballInd;
			int activeIndex = 0;
			for (ballInd = 0; ballInd < 3; ++ballInd)
			{
				if (smBalls[ballInd][1] != 0)
				{
					activeIndex = ballInd;
					break;
				}
			}
			return activeIndex;
		}
	}
	
	/// <summary>
	/// The value indexes smTutorialDone and smTutorialAdded, so it must lie within both arrays, and
	/// it must be below 6 for TextBox to treat the queue entry as a tutorial.
	/// </summary>
	public static int TutorialTextBox
    {
        set
		{
			//If the tutorial has already been shown, or
			//the tutorial is already in the QUEUE, then don't add it
			if(smTutorialDone[value] == false && smTutorialAdded[value] == false)
			{
				//Add the tutorial to the Queue
				smTextBoxesQueue.add(value);
				
				//Mark this tutorial as added to the queue
				smTutorialAdded[value] = true;
				
				//Save out right now so if the player shuts off their phone it saves in real-time their progress through the tutorial
				Game.saveGame();
			}
		}
    }//end property TutorialTextBox
	
	public static int AchievementTextBox
	{
		set
		{
			// The offset of 6 lets TextBox recognise the entry as an achievement and subtract 6
			// again; achievement 2 is queued as 8. Unlike tutorials, there is no duplicate check
			// and no save here.
			smTextBoxesQueue.add(6 + value);
		}
	}//end property AchievementTextBox
	
	
    /// <summary>
    /// The value uses the same encoding as the queue entries: values below 6 are tutorial indexes
    /// into TUTORIAL_TIDS, and 6 and above are achievements.
    /// </summary>
    public static int TextBox
    {
        set
        {
			//Figure out if this is a tutorial or an achievement
			if(value < 6)
			{
	            //The first 6 slots are the tutorial TIDs.
				smTextBoxText.Text = Toolkit.getText(TUTORIAL_TIDS[value]);
				smTextBoxTouchHereText.Text = Toolkit.getText(145); //Press here
				
				//move the Text-Box to accomodate the length of the text
				smTextBox.setHeight(smTextBoxText.getHeight() + 50);//50 pixels for the Text Message to fit nicely
				
				//actual height, part of the controlled object registering touch input
				smTextBoxTouchHereText.Y = smTextBox.getHeight();
			}
			else
			{
				//The rest (starting at 6) are Achievements
				value -= 6;
				// The doubled backslash puts the two characters backslash and n into the string,
				// not a newline character.
				String textStr = Toolkit.getText(379) + " \\n";
				textStr += Achievements.getAchievementName(value);
				
				smTextBoxText.Text = textStr;
				
				// Achievements get no touch prompt, and the box is sized to the text alone,
				// without the 50-pixel margin that tutorials get.
				smTextBoxTouchHereText.Text = "";
				smTextBox.setHeight(smTextBoxText.getHeight());
			}
			
			smTextBox.open();
        }
    }//end property TextBox

    #endregion //Input Handling Properties
	
    /// <summary>
    /// Takes the absolute value of smRand's next integer so callers can use it with modulo as an
    /// index.
    /// </summary>
    public static int Random {get { return Math.Abs(smRand.nextInt()); }}
	
	/// <summary>The current tutorial. Returns -1 if a tutorial is not being shown.</summary>
	public static int CurrentTutorial
	{
		get
		{
			// smCurrentTutorial can keep its last value after the box leaves state 1, so this
			// state check is what makes the property report -1.
			if (smTextBox.State != 1)
			{
                return -1;
			}
            return smCurrentTutorial;
		}
	}
	
	/// <summary>
	/// Zeroes the per-session counters only; points, lives, play time and the time-attack timer are
	/// left alone.
	/// </summary>
	public static void resetStatistics()
	{
		sm_powerUpsAcquired = 0;
		sm_basicBricksDestroyed = 0;
		sm_rockBricksDestroyed = 0;
		sm_metalBricksDestroyed = 0;
		sm_unbreakableBricksDestroyed = 0;
		sm_paddlesLost = 0;
		sm_bossesDestroyed = 0;
		sm_timesNuked = 0;
		sm_bonusLevelsPlayed = 0;
		sm_bonusLevelsCompleted = 0;
        sm_bossLevelsPlayed = 0;
		sm_classicModeLevelsPlayed=0;
	    sm_classicModeTimesPlayed = 0;
		sm_extraPaddles=0;
    }

    /// <summary>
    /// Adopts a new screen size and clears per-run flags, the multiplier and all key state. Setting
    /// state 1 makes the next updateMinigame run handleStateStart and then
    /// handleStateNewTowerSegment. Lives and points are reset separately by resetGame.
    /// </summary>
    public static void reset(int aScreenWidth,int aScreenHeight)
	{
        smScreenWidth = aScreenWidth;
        smScreenHeight = aScreenHeight;
        smIsGameOver = false;
        smIsTowerSegmentAccomplished = false;
        sm_segmentCompleted = false;
        sm250msTickCounter = 0;
        smMinigameState = 1;
        
        smCurrentMultiplier = 1;
        smCurrentMultiplierColor = -1;

        smPressDeactivationTimer = 0;
		
        resetKeys();
    }
	
	/// <summary>
	/// Starts a fresh game's scoring with 5 lives and zero points, tower height and time.
	/// </summary>
	public static void resetGame()
	{
		smMinigameState = 1;
		smLives = 5;
        smPoints = 0;
		smCurrentBrokenBricks = 0;
        smTowerBaseHeight = 0;
        smStartPoints = 0;
		
		smTime = 0;
		smMenuPauseTimer = 0;
	}

    /// <summary>
    /// Takes the screen size from Toolkit first, then runs the mathematics, minigame and text box
    /// initializers before Generator.init.
    /// </summary>
    public static void init()
	{
        smScreenWidth = Toolkit.ScreenWidth;
        smScreenHeight=Toolkit.ScreenHeight;
		
        initMathematics();
        initMinigame();
        initTextBox();

        Generator.init();
    }

    public static void addPoints(int addedPoints)
	{
        // Keeping the old score and restarting smPointTimer lets logicUpdate animate the displayed
        // score from the old value to the new one over 500 ms.
        smStartPoints = smPoints;
        smPointTimer = 0;

        smPoints += addedPoints;
        
        //The player is capped at this. Though every Point-earning device in the game should cap the player themselves,
            // having it in two places will be safer than in one place.
        smPoints = Math.Min(smPoints, 999999999);
    }

    /// <summary>
    /// Returns smNextAction, which the caller reads every frame; this method sets it to 5, 6 or 7
    /// when a run or level sequence ends, and it keeps its value otherwise.
    /// </summary>
    public static int logicUpdate(int a_deltaTime)
	{
        smTextBox.update(a_deltaTime);

        // While a modal tutorial is open, only the tutorial advances. Input, timers and gameplay
        // are frozen, and the frame returns early.
        if (smTextBox.State == 1 && isModalTutorial(smCurrentTutorial))
		{
            updateTutorial(a_deltaTime);
            return smNextAction;
		}

        // The pause countdown is forced to 0 whenever the box is not in state 3, so a menu pause
        // only lasts while the box stays in that state.
        if (smTextBox.State != 3)
		{
			smMenuPauseTimer = 0;
		}
		
		Boolean currLeft = LeftArrowPressed;
		Boolean currRight = RightArrowPressed;
		
		// OR-ing keeps any flag already set before this frame; both flags are cleared again near
		// the end of logicUpdate.
		POINTER_LEFT |= currLeft;
		POINTER_RIGHT |= currRight;
		
		// Both timers grow every frame, and the branches below reset whichever one applies. As a
		// result, smSideArrowTimer only keeps growing while the drag area is held.
		smSideArrowTimer += a_deltaTime;
		smDragArrowTimer += a_deltaTime;
		
		// Arrow presses take priority over the drag area. A drag press sets a countdown of 4 that
		// is decremented once at the end of each logicUpdate.
		if(currLeft || currRight)
		{
            smSideArrowTimer = 0;
            smCameraFarView = false;
            smPressFromDrag = false;
		}
		else if(DragAreaPressed)
		{
            smPressFromDrag = true;
			smPressDeactivationTimer = 4;
			smDragArrowTimer = 0;
            smCameraFarView = true;
		}
		else
		{
			smSideArrowTimer = 0;
            smCameraFarView = false;
            smPressFromDrag = false;
			smPressDeactivationTimer = 0;
		}
		
        updateGameState();
		
		// The pause countdown is clamped at 0; the gameplay block below runs only once it has
		// reached 0.
		smMenuPauseTimer = Math.Max(0,(smMenuPauseTimer - a_deltaTime));
		
        smPointTimer += a_deltaTime;
        smIdlePowerUpTimer += a_deltaTime;
        smTimeSinceLastDeath += a_deltaTime;
        // While paused, play time, the time-attack clock, the score animation and the simulation
        // stand still. smPointTimer, smIdlePowerUpTimer and smTimeSinceLastDeath are still
        // advanced above.
        if (smMenuPauseTimer <= 0)
		{
            sm_playTime += a_deltaTime;
            if (sm_currentGameMode == 3)
			{
                sm_timeAttackTimer += a_deltaTime;
            }
			
            if (smLayersMetadata[smSOI][2] == 0)
			{
                //make sure a freebie powerup doesn't spawn in bonus levels
                smIdlePowerUpTimer = 0;
            }
            //freebie powerups:
            if (smIdlePowerUpTimer > 8000 && POWERUP_AVAILABLE[4])
			{
                smIdlePowerUpTimer = 0;
                addPowerUpBox(playfieldToWorld(smSOI, 3600, true), playfieldToWorld(smSOI, 540, false), 4);
            }
            if (smPointTimer < 500)
			{
                // Linear interpolation: starting at 1000 and adding 500, after 250 ms the display
                // shows 1000 + 500*250/500 = 1250.
                smDisplayedPoints = smStartPoints + (smPoints - smStartPoints) * smPointTimer / 500;
			}
            else
			{
                smDisplayedPoints = smPoints;
			}

            // The 250 ms tick is computed before update, so handlePlay sees this frame's tick. The
            // visual engine runs after the game logic.
            update250msTimer(a_deltaTime);
            update(a_deltaTime);
            VisualEngine.logicUpdate(a_deltaTime);

            // Modes 1 and 3 raise the tower base by 5 and restart at layer 0. Mode 1 then ends the
            // run through action 5, mode 3 clears the flag and keeps playing, and every other mode
            // advances a classic level.
            if (smIsTowerSegmentAccomplished)
            {
                bool storePowerups = true;
                bool resetMultiplier = false;
                bool resetDurations = sm_currentGameMode == 1 || sm_currentGameMode == 2;
                // Stored power-ups are kept and the multiplier is untouched; durations are reset
                // only in modes 1 and 2.
                handlePowerUpClear(storePowerups,resetMultiplier, resetDurations);

                if (sm_currentGameMode == 1 || sm_currentGameMode == 3)
				{
                    smTowerBaseHeight += 5;
                    smSOI = 0;
                    if (sm_currentGameMode == 1)
					{
                        if (Statics.FREE_IPHONE_VERSION)
                        {
                            sm_ultimateModeLives = 0;
                            smIsGameOver = true;
                            smNextAction = 5;
                            iWrapper.sendFlurryEvent(OBJ_BIG_BALL);
                        }
                        else
                        {
                            sm_ultimateModeTowerBaseHeight = smTowerBaseHeight;
                            sm_segmentCompleted = true;
                            smNextAction = 5;
                        }
                    }
                    else
                    {
                        smIsTowerSegmentAccomplished = false;
                    }
                }
                else
                {
                    sm_currentLevel++;
                    sm_classicModeLevelsPlayed++;
                    addPoints(1000);

                    // sm_currentLevel has already been incremented. With
                    // NUM_OF_CLASSIC_MODE_LEVELS = 10, reaching level 8 only changes the game
                    // state, reaching 9 sets action 6 (5 in the free build), and reaching 10 sets
                    // action 7 and zeroes the continues.
                    if (sm_currentLevel < NUM_OF_CLASSIC_MODE_LEVELS - 1)
                    {
                        changeGameState(1);
                    }
                    else if (sm_currentLevel == NUM_OF_CLASSIC_MODE_LEVELS - 1)
                    {
                        if (Statics.FREE_IPHONE_VERSION)
                        {
                            Game.sm_numOfContinues = 0;
                            smNextAction = 5;
                            iWrapper.sendFlurryEvent(25);
                        }
                        else
                        {
                            smNextAction = 6;
                        }
                        changeGameState(1);
                    }
                    else if (sm_currentLevel == NUM_OF_CLASSIC_MODE_LEVELS)
                    {
                        smNextAction = 7;
                        Game.sm_numOfContinues = 0;
                    }
                }
            }

            // Game over is handled after segment completion, so its action 5 overwrites any action
            // chosen above in the same frame.
            if (smIsGameOver)
            {
                bool storePowerups = true;
                bool resetMultiplier = false;
                bool resetDurations = true;
                handlePowerUpClear(storePowerups, resetMultiplier, resetDurations);

                sm_segmentCompleted = false;
                if (sm_currentGameMode == 1)
				{
                    sm_lastFailedLevel = smTowerBaseHeight;
				}
                smNextAction = 5;
            }

            // The action key and the power-up activation requests are consumed once per unpaused
            // frame. During a pause they stay set until play resumes.
            KEY_ACTION_PRESSED = false;

            for (int i = 0; i < 4; i++)
			{
                smActivatePowerUp[i] = false;
			}
        }
		
		POINTER_LEFT = false;
		POINTER_RIGHT = false;
		
		// Drag-origin state is dropped once the countdown reaches zero.
		smPressDeactivationTimer--;
		if(smPressDeactivationTimer <= 0)
		{
            smPressFromDrag = false;
		}

        return smNextAction;
    }//end method logicUpdate

    /// <summary>
    /// Subtracting 250 instead of zeroing carries the remainder forward: a counter at 240 plus a
    /// delta of 30 ticks and leaves 20. A single call yields at most one tick, even when the delta
    /// is 500 or more.
    /// </summary>
    private static void update250msTimer(int a_deltaTime)
	{
        sm250msTickCounter += a_deltaTime;
        if (sm250msTickCounter >= 250)
        {
            sm250msTickCounter -= 250;
            sm250msTick = true;
        }
        else
        {
            sm250msTick = false;
        }
    }//end method update250msTimer


    /// <summary>
    /// eventType 0 sets key flags and eventType 1 clears them. While a modal tutorial is open, any
    /// key event only requests that the tutorial close.
    /// </summary>
    public static void keyEventOccurred(int keyCode, int eventType)
    {
        if (smTextBox.State == 1 && isModalTutorial(smCurrentTutorial))
		{
            smCloseTutorial = true;
            return;
        }

        int gameKeyCode = Toolkit.getToolkitGameAction(keyCode);
		
        if (eventType == 0)
		{
			// Presses are ignored during a menu pause, but releases below are still processed, so
			// a key released during the pause does not stay latched.
			if(smMenuPauseTimer <= 0)
			{
				// Game actions 52, 54 and 53 drive left, right and the action key. The raw keyCode
				// switch below then handles the cheat keys.
				switch (gameKeyCode)
				{
					case 52:
						KEY_LEFT = true;
						smLastKeyPressed = LAST_KEY_PRESSED_LEFT;
						
						playSoundFx(ResourceIDs_Fields.RID_SND_HUD_CLICK);
						
						break;
					case 54:
						KEY_RIGHT = true;
						smLastKeyPressed = LAST_KEY_PRESSED_RIGHT;
						
						playSoundFx(ResourceIDs_Fields.RID_SND_HUD_CLICK);
						
						break;
					case 53:
						KEY_ACTION_PRESSED = true;
						break;
				}
				switch (keyCode)
				{
					case '1':
						//complete the current segment when cheats are enabled
						if (Game.smCheatsEnabled && sm_currentGameMode == 2)
						{
							smMinigameState=8;
						}
						break;
					case '7':
						if (Game.smCheatsEnabled)
						{
							// Steps to the next available power-up, wrapping at the end of the
							// table and skipping OBJ_EMPTY. At least one entry must be available
							// and not OBJ_EMPTY for this loop to end.
							do
							{
								smCheatPowerup++;
								if (smCheatPowerup >= POWERUP_AVAILABLE.Length)
								{
									smCheatPowerup = 0;
								}
							} while (POWERUP_AVAILABLE[smCheatPowerup] == false || smCheatPowerup == OBJ_EMPTY );
							VisualEngine.setupInfo(smCheatPowerup);
						}
						break;
					case '9':
						if (Game.smCheatsEnabled)
						{
							// 240*15 and 36*15 are 3600 and 540, the same drop point that the free
							// power-up uses.
							addPowerUpBox(playfieldToWorld(smSOI, 240 * 15, true), playfieldToWorld(smSOI, 36 * 15, false), smCheatPowerup);
						}
						break;
						
				}
			}
		}
        else if (eventType == 1)
		{
			// Any release clears the last-pressed marker, even while the other direction key is
			// still held.
			smLastKeyPressed = LAST_KEY_PRESSED_NONE;
			
            switch (gameKeyCode)
			{
                case 52:
                    KEY_LEFT = false;
                    break;
                case 54:
                    KEY_RIGHT = false;
                    break;
            }
        }//end event type if
    }//end method keyEventOccurred

    /// <summary>
    /// Clears every input flag and the activation requests, so no press survives into a new state.
    /// </summary>
    public static void resetKeys()
	{
        KEY_LEFT = false;
        KEY_RIGHT = false;
		POINTER_LEFT = false;
		POINTER_RIGHT = false;
        KEY_ACTION_PRESSED = false;

		smLastKeyPressed = LAST_KEY_PRESSED_NONE;
        for (int i = 0; i < 4; i++)
		{
            smActivatePowerUp[i] = false;
		}
    }//end resetKeys method

    /// <summary>
    /// Tutorial updates run in states 4 and 11, and the playfield is frozen during transition
    /// states 14 to 17. The event queue is flushed last, so events raised this frame reach
    /// VisualEngine and the sound triggers in the same frame.
    /// </summary>
    public static void update(int a_deltaTime)
	{
        if (smMinigameState == 4 || smMinigameState == 11)
		{
            updateTutorial(a_deltaTime);
        }
        if (smMinigameState != 14 && smMinigameState != 15 && smMinigameState != 16 && smMinigameState != 17)
		{
			updatePlayfield(a_deltaTime);
        }
        updateMinigame(a_deltaTime);
        if (smMinigameState == 4 || smMinigameState == 14 || smMinigameState != 15 || smMinigameState != 16 || smMinigameState != 17 )
		{
            updateSoundTimers(a_deltaTime);
        }
        clearEventQueue();
    }//end update method

    /// <summary>
    /// Packs an event into the queue. The low byte of a_event chooses the layout, and the type sits
    /// above bit OBJ_VISIONTWIST. In the first group, arg0's low 8 bits go to bits 16 to 23 and
    /// arg1's low 16 bits to bits 0 to 15; the second group swaps these roles. Once 147 entries are
    /// queued, the queue is flushed first.
    /// </summary>
    public static void addEvent(int a_event, int a_arg0, int a_arg1)
	{
        if (smNumOfEvents >= 147)
		{
            clearEventQueue();
        }
        int eventTypeMask = a_event & 0xff;
        switch (eventTypeMask)
		{
            case 10:
                // Type 10 uses three consecutive queue words: the header followed by the two raw
                // arguments.
                smEventQueue[smNumOfEvents++] = (a_event << OBJ_VISIONTWIST) | (a_event >> 8);
                smEventQueue[smNumOfEvents++] = a_arg0;
                smEventQueue[smNumOfEvents] = a_arg1;
                break;
            case 11:
            case 12:
            case 13:
            case 15:
            case 35:
            case 40:
            case 41:
            case 42:
            case 43:
            case 44:
                // Event 11 with arg0 3 and arg1 500 becomes (11 << OBJ_VISIONTWIST) | (3 << 16) |
                // 500.
                smEventQueue[smNumOfEvents] = (a_event << OBJ_VISIONTWIST) | ((a_arg0 & 0xff) << 16) | (a_arg1 & 0xffff);
                break;
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 37:
            case 76:
            case 77:
            case 83:
            case 84:
            case 85:
                // Shifts bind tighter than & and |, and & tighter than |, so this reads (a_event
                // << S) | ((a_arg1 & 0xff) << 16) | (a_arg0 & 0xffff).
                smEventQueue[smNumOfEvents] = (a_event << OBJ_VISIONTWIST) | (a_arg1 & 0xff) << 16 | a_arg0 & 0xffff;
                break;
        }//end eventTypeMask switch
        smNumOfEvents++;
    }//end method addEvent


    /// <summary>
    /// Decodes each packed entry with the matching addEvent layout, passes it to
    /// VisualEngine.notify and triggerSoundFx, then empties the queue. arg0 and arg1 are declared
    /// outside the loop, so a type matching neither group reuses the previous entry's arguments.
    /// </summary>
    public static void clearEventQueue()
	{
        int event_, arg0=0 , arg1=0 ;
        for (int i = 0; i < smNumOfEvents; i++)
		{
            event_ = smEventQueue[i] >> OBJ_VISIONTWIST;
            switch (event_)
			{
                case 10:
                    // Type 10 advances i inside the loop body to consume its two extra words.
                    event_ |= smEventQueue[i++] << 8;
                    arg0 = smEventQueue[i++];
                    arg1 = smEventQueue[i];
                    break;
                case 11:
                case 12:
                case 13:
                case 15:
                case 35:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                    // Mirrors addEvent: arg0 comes from bits 16 to 23 and arg1 from the low 16
                    // bits.
                    arg0 = (smEventQueue[i] >> 16) & 0xff;
                    arg1 = smEventQueue[i] & 0xffff;
                    break;
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 37:
                case 76:
                case 77:
                case 83:
                case 84:
                case 85:
                    // Reversed layout: arg0 is in the low 16 bits and arg1 in bits 16 to 23.
                    arg0 = smEventQueue[i] & 0xffff;
                    arg1 = (smEventQueue[i] >> 16) & 0xff;
                    break;
            }//end event_ switch
            VisualEngine.notify(event_, arg0, arg1);
            triggerSoundFx(event_);
		}//end for loop
        smNumOfEvents = 0;
    }//end clearEventQueue method



    private static void initMinigame()
	{
        initPlayfield();
    }//end method initMinigame

    /// <summary>
    /// Calls the start, new-segment and ready-to-play handlers directly instead of through the
    /// state machine. The game therefore enters state 4 with the camera placed before the first
    /// frame runs.
    /// </summary>
    public static void startGame()
	{
        VisualEngine.changeEngineState(2);
        handleStateStart();
        VisualEngine.startNewGame();
        handleStateNewTowerSegment();
        handleStateReadyToPlay();
        VisualEngine.setReadyToPlay();
        VisualEngine.updateCamera(0);
        VisualEngine.setCamera();
		
		resetTutorials();
    }
	
	private static void resetTutorials()
	{
		smTextBox.reset();
		
		smTutorialBoxTimer = 0;
		smCurrentTutorial = -1;
		smCloseTutorial = false;
	}

    /// <summary>
    /// Clamping smStateTime at smStateDuration lets handlers detect completion by equality: with a
    /// duration of 1800, 1750 plus a delta of 100 gives 1800. smStateTimeZero is true only on the
    /// first update after the time is reset to 0.
    /// </summary>
    public static void updateMinigame(int a_deltaTime)
    {
        smStateTimeZero = (smStateTime == 0);
        smStateTime = Math.Min(smStateTime + a_deltaTime, smStateDuration);

        if (smMinigameState != smMinigameStateOld)
		{
            // The change is detected against the previous frame's state, so a state entered and
            // left within one frame is never reported.
            addEvent(EVENT_STATE_CHANGE_MINIGAME, smMinigameState, smStateDuration);
        }
        smMinigameStateOld = smMinigameState;

        switch (smMinigameState)
        {
            // State 1 runs the start handler, then the new-segment handler, which moves the
            // machine to state 3.
            case 1:
                handleStateStart();
                handleStateNewTowerSegment();
                break;
            case 2:
                handleStateNewTowerSegment();
                break;
            case 3:
                handleStateReadyToPlay();
                break;
            case 4:
                handleStatePlay(a_deltaTime);
                break;
            case 5:
                handleStateChangePlayfield(a_deltaTime);
                break;
            case 11:
                handleStatePlayfieldCleared();
                break;
            case 12:
                updateNuke(a_deltaTime);
                // When the nuke finishes, the machine moves to state 11 for 1800 ms with state 17
                // queued for 1000 ms afterwards.
                if (smStateTime == smStateDuration)
				{
                    smNukePulsatingTime = 0;
                    smMinigameState = 11;
                    smStateDuration = 1800;
                    smStateTime = 0;
                    smMinigameStateDeferred = 17;
                    smStateDurationDeferred = 1000;
                }
                break;
            case 14:
            case 15:
                smTransitionTimer += a_deltaTime;
                for (int i = 0; i < 3; i++)
				{
                    int[] ball = smBalls[i];
                    if (ball[1] != 0)
					{
                        int v = ball[6];
                        // Only the x field (index 4) moves, using the velocity in index 6 scaled
                        // down by 1024: v = 2048 over a 16 ms delta moves 32 units.
                        ball[4] += (v * a_deltaTime) >> 10;
                        checkTransitionCollisions(ball);
                    }
                }
                // After 1000 ms, state 14 goes to the next level and 15 to the previous one;
                // smTransitionTimer is not reset here.
                if (smTransitionTimer > 1000)
				{
                    if (smMinigameState == 14)
					{
                        goToNextLevel();
                    }
                    else
					{
                        goToPreviousLevel();
                    }
                }
                break;
            case 17:
                smTransitionTimer += a_deltaTime;
                if (smTransitionTimer > 1000)
				{
                    bonusLevelGameOver();
                }
                break;
            case 16:
            {
                smTransitionTimer += a_deltaTime;
                if (smTransitionTimer > 1000)
				{
                    goToBonusLevel();
                }
                break;
            }
            case 8:
                handleStateTowerSegmentAccomplished();
                break;
            case 7:
                handleStatePaddleLost();
                break;
            case 9:
                handleStateGameOver();
                break;
        }

    }//end updateMinigame method

    /// <summary>
    /// Keeps a transitioning ball inside the horizontal range 0 to 7200. It places the ball at 196
    /// or 7004 and forces the velocity to point back inward.
    /// </summary>
    private static void checkTransitionCollisions(int[] ball)
	{
        if (ball[4] - BALL_RADIUS < 0)
		{
            ball[4] = 196;
            ball[6] = Math.Abs(ball[6]);
        }
        else if (ball[4] + BALL_RADIUS >= 7200)
		{
            ball[4] = 7004;
            ball[6] = -Math.Abs(ball[6]);
        }
    }
	
	/// <summary>
	/// Sets up a run: the power-up box count by mode, the difficulty in mode 1, ball speed,
	/// power-ups, objects and the per-difficulty clock. handlePlay lowers smTime by one every 250
	/// ms, so 400 lasts 100 seconds.
	/// </summary>
	private static void handleStateStart()
    {
		switch(sm_currentGameMode)
		{
			case 2:
				smNumOfPowerUpBoxes = 1;
				break;
			
			case 1:
				smNumOfPowerUpBoxes = 1;
				break;
			
			case 3:
				smNumOfPowerUpBoxes = 2;
				break;
		}
		
		if(sm_currentGameMode == 1)
		{
            sm_difficulty = DifficultyFromRating;
			if(sm_highestTowerLevel < 0){sm_highestTowerLevel = 0;}
		}
        
        setBallSpeed();

        resetPowerUps();

		smTimeBonusRatingTimer = 0;
		smTimeBonusRatingIdleTimer = 0;
        smClassicBossLevelStarted = false;

        initObjects(0, true);

		smMinigameStateDeferred = 4;
		smStateDurationDeferred = 0;
        smPlayfieldScrollingState = 0;
		
		switch (sm_difficulty)
		{
			case 1:
				smTime = 400;
				smTimeExtensionForCombos = 4;//after twice the combo size say secs for each extra (x2) block hit
				smTimeExtensionComboThreshold = 3;//anything lower than this destruction combo count gives no extensions
				smTimeExtensionForClearingLevel = EVENT_STATE_CHANGE_MINIGAME;
				smTimePenaltyForLoosingPaddle = GUN_FIRING_PERIOD;
				smTimeExtensionForGoingUp = EVENT_STATE_CHANGE_MINIGAME;
				break;
			case 2:
				smTime = 400;
				smTimeExtensionForCombos = 4;
				smTimeExtensionComboThreshold = 3;
				smTimeExtensionForClearingLevel = EVENT_STATE_CHANGE_MINIGAME;
				smTimePenaltyForLoosingPaddle = GUN_FIRING_PERIOD;
				smTimeExtensionForGoingUp = EVENT_STATE_CHANGE_MINIGAME;
				break;
			case 3:
				smTime = 560;
				smTimeExtensionForCombos = 4;
				smTimeExtensionComboThreshold = 3;
				smTimeExtensionForClearingLevel = GUN_FIRING_PERIOD;
				smTimePenaltyForLoosingPaddle = 80;
				smTimeExtensionForGoingUp = EVENT_STATE_CHANGE_MINIGAME;
				break;
			case 4:
				smTime = 600;
				smTimeExtensionForCombos = 4;
				smTimeExtensionComboThreshold = 3;
				smTimeExtensionForClearingLevel = GUN_FIRING_PERIOD;
				smTimePenaltyForLoosingPaddle = JUMPING_LAND_TIME;
				smTimeExtensionForGoingUp = EVENT_STATE_CHANGE_MINIGAME;
				break;
		}
		
		smTimeGained = 0;
	}//end method handleStateStart

    public static void changeGameState(int aGameState)
	{
        // Only records the request in smNextGameState; nothing in this method acts on it.
        smNextGameState = aGameState;
    }//end method changeGameState
    /// <summary>
    /// Clears the end-of-segment flags. Modes other than 2 rebuild a 5-level tower and reset death
    /// tracking, with smTimeSinceLastDeath starting large as if the last death were long ago. It
    /// then moves to state 3 with zero duration.
    /// </summary>
    private static void handleStateNewTowerSegment()
    {
        smIsGameOver = false;
        smIsTowerSegmentAccomplished = false;
        sm_segmentCompleted = false;
        smPlayfieldReachedInTimeAttack = 0;
        smCurrentTimeAttackPlayfield = 0;

        if(sm_currentGameMode != 2)
		{
            initTower(5);
            smTimeSinceLastDeath = 100000;
            smDiedInLevel = false;
            smDiedInSegment = false;
        }
        if (sm_currentGameMode == 1 && sm_highestTowerLevel < smTowerBaseHeight)
		{
            sm_highestTowerLevel = smTowerBaseHeight;
        }
        setPlayfield(0, false);
        initObjects(0, true);
        addEvent(30, 0, 0);
        smMinigameState = 3;
        smStateDuration = 0;
        smStateTime = 0;
    }
	
	public static int setCurrentMusic()
	{
		// Picks a uniformly indexed track; the absolute value keeps the modulo result
		// non-negative.
		smSelectedIngameMusic = INGAME_MUSIC_RIDS[Math.Abs(smRand.nextInt()) % (INGAME_MUSIC_RIDS.Length)];
		return smSelectedIngameMusic;
	}

    /// <summary>
    /// Resets input so keys held through the transition do not carry over, restores the speed
    /// factor and current layer, enters state 4 and raises the paddle creation event. It adds a
    /// second paddle when the playfield state is 2.
    /// </summary>
    private static void handleStateReadyToPlay()
	{
        Achievements.checkAndAddAchievement(0);
        Achievements.checkAndAddAchievement(10);

        resetKeys();
    	smBallSpeedScaleFactor = 8;
        smPlayfieldScrollingState = 0;
        setPlayfield(smSOI, false);
        initObjects(smSOI, false);
        smMinigameState = 4;
        smStateDuration = 0;
        addEvent(EVENT_CREATION_PADDLE, 0, 0);
        if (smPlayfieldState == 2)
		{
            addSecondaryPaddle();
        }
        //restart game timer
        resetGameTimer();
    }//end handleStateReadyToPlay method

    private static void handleStatePlay(int a_deltaTime)
	{
		//Boss timer
        smBossTimer = Math.Max(0,smBossTimer - a_deltaTime);
		
		//Check to make sure no ball that the powerup is supposed to affect is out of play (bouncing off the screen, paddle-less)
		Boolean balls_inPlay = true;
		// If any ball is in state 17 or 18, no power-up is activated this frame. logicUpdate then
		// clears the requests anyway, so the requests are dropped.
		for (int i = 0; i < 3; ++i)
		{
			if(smBalls[i][1] == 18 ||
				smBalls[i][1] == 17)
			{
				balls_inPlay = false;
			}
		}//end balls for loop
		
		//Only activate powerups that will not screw up currently in-play balls from continuing
		int powerup_ind;
		int power;
        if (balls_inPlay)
		{
            for (powerup_ind = 0; powerup_ind < 4; ++powerup_ind)
			{
                if (smActivatePowerUp[powerup_ind])
				{
                    power = smPowerupsForActivation[powerup_ind];
                    if (power >= 0)
					{
                        activatePowerUps(power, 0);
                    }
                }
            }//end ealist powerups for loop
        }//end balls in play excludes some powerups

        //Box-Player collision
		int box_ind;
		// Only paddle 0 collects power-up boxes.
		for (box_ind = 0; box_ind < smNumOfPowerUpBoxes; ++box_ind)
		{
			if (smBoxes[box_ind][1] == 1 && intersects(smPaddle[0],smBoxes[box_ind]))
			{
				handlePaddleBoxCollision(0, box_ind);
			}
		}
        
        //Check for a tutorial message
        if(NumberOfStoredPowerups >= 1) { TutorialTextBox = 3; }
		
		int ball_ind;
		//Make sure balls are not in the middle of transitioning when collisions with paddles and tiles happen
		
			//Paddles
		int paddle_ind;
        for (ball_ind = 0; ball_ind < 3; ++ball_ind)
		{
            if (smBalls[ball_ind][1] != 0)
			{
                for (paddle_ind = 0; paddle_ind < 2; ++paddle_ind)
				{
                    // Paddle collisions are skipped while the jump timer is past JUMPING_LAND_TIME
                    // and for balls in state 17 or 18.
                    if (smPaddle[paddle_ind][1] != 0 && smJumpTimer <= JUMPING_LAND_TIME && smBalls[ball_ind][1] != 17 && smBalls[ball_ind][1] != 18 && collides(smBalls[ball_ind], smPaddle[paddle_ind], a_deltaTime, false))
					{
                        handleBallPaddle(ball_ind, paddle_ind);
                    }
                }
            }
        }
			
			//Tiles
		Boolean hitTileThisFrame = false;
        for (int i = 0; i < 3; ++i)
		{
            // Tile collisions exclude balls in state 17 but not those in state 18.
            if (smBalls[i][1] != 0 && smBalls[i][1] != 17 && collides(smBalls[i], null, a_deltaTime, true))
			{
				hitTileThisFrame = true;
                handleBallTile(i);
            }
        }
        
        //Update Paddle(s)
        for (paddle_ind = 0; paddle_ind < 2; ++paddle_ind)
		{
            int[] paddle = smPaddle[paddle_ind];
            if (paddle[1] != 0)
			{
                updatePaddle(paddle, paddle_ind, a_deltaTime);
            }
            // Index 16 is reset to -1 after the update of every paddle, ball and box, including
            // inactive ones.
            paddle[16] = -1;
        }//end paddle update for loop

        updateBallSpeed();

        //Update Ball(s)
        for (ball_ind = 0; ball_ind < 3; ++ball_ind)
		{
            int[] ball = smBalls[ball_ind];
            if (ball[1] != 0)
			{
                int delta = a_deltaTime;
                updateBall(ball, ball_ind, delta);
            }
            ball[16] = -1;
        }//end ball update for loop

        //Update Powerup Box(es)
        for (box_ind = 0; box_ind < smNumOfPowerUpBoxes; ++box_ind) {
            int[] box = smBoxes[box_ind];
            if (box[1] != 0) {
                updatePowerUpBox(box, a_deltaTime);
            }
            box[16] = -1;
        }//end box update for loop
		
		//If no tile was hit in the first pass, check the balls against the tiles once more
		if (smPlayfieldType == 1 && !hitTileThisFrame)
		{
			// Playfield type 1 gets a second tile check after movement, but only when the first
			// pass found no hit.
			for (int i = 0; i < 3; ++i)
			{
				if (smBalls[i][1] != 0 && smBalls[i][1] != 17 && collides(smBalls[i], null, a_deltaTime, true))
				{
					handleBallTile(i);
				}
			}
		}
		
		//if not paused, continue
        if (smMinigameState != 9 && smMinigameState != 7)
		{

			//Powerup Cycling
			int power_ind;
			//Check for collisions with paddles
			for (power_ind = 0; power_ind < NUMBER_OF_POWERUP_TYPES; ++power_ind)
			{
				if (checkPowerUpCollisions(power_ind, 0, a_deltaTime))//Cycle powerup
				{
					handlePowerUpCollision(power_ind, 0);
				}
			}
			
			//Update all powerups
			for (power_ind = 0; power_ind < NUMBER_OF_POWERUP_TYPES; ++power_ind)
			{
				updatePowerUps(power_ind, 0, a_deltaTime);
			}
			
			//Update powerup activation lists
			for (power_ind = 0; power_ind < 4; ++power_ind)
			{
				if(smPowerupsForActivation[power_ind] >= 0)
				{
					smPowerupsActivationTimer[power_ind] += a_deltaTime;
				}
				else
				{
					smPowerupsActivationTimer[power_ind] -= a_deltaTime;
					smPowerupsActivationTimer[power_ind] = Math.Max(0, smPowerupsActivationTimer[power_ind]);
				}
			}

            // Layer metadata gives the first tile index (7) and the tile count (1): with first 40
            // and number 12, tiles 40 to 51 are scanned.
            int first = smLayersMetadata[smSOI][7];
            int number = smLayersMetadata[smSOI][1];
            for (int i = first; i < first + number; ++i)
			{
                Tile tile = smTileVector[i];
                if (tile.isTileSimplexAlive() && tile.TileSimplexState == 2)
				{
                    handleTileRemoval(5, i, 5, false);
                }
            }
        }
		
        //update game timer
        if (sm_currentGameMode != 2)
		{
			if(smBalls[ActiveBall][1] != 18)
			{smTimeBonusRatingTimer += a_deltaTime;}
            // With LIMIT 30000 and FREQUENCY 5000, the first award comes at 35000 ms. The timer
            // then drops back to 30000, so later awards come every 5000 ms. The Tuner tables are
            // indexed by sm_difficulty − 1, so the difficulty must be 1 or higher.
            if (smTimeBonusRatingIdleTimer <= Tuner.RATING_POINTS_IDLE_TIME_FOR_STOPPING_TIME_BONUS[sm_difficulty - 1] && smTimeBonusRatingTimer >= Tuner.RATING_POINTS_TIME_LIMIT_FOR_TIME_BONUS[sm_difficulty - 1] + Tuner.RATING_POINTS_TIME_FREQUENCY_IN_TIME_BONUS[sm_difficulty - 1])
			{
				smTimeBonusRatingIdleTimer += a_deltaTime;
                PlayerRating = smPlayerRating + Tuner.RATING_POINTS_EARNED_IN_FREQUENCY[sm_difficulty - 1];
				smTimeBonusRatingTimer = Tuner.RATING_POINTS_TIME_LIMIT_FOR_TIME_BONUS[sm_difficulty - 1];
			}
			else
			{
				smTimeBonusRatingIdleTimer = 0;
			}
		}
        // Pending time adjustments are applied once, with the clock clamped to 0 to 999, and then
        // cleared.
        smTime = Math.Max(0,Math.Min(999, smTime + smTimeDelta));
        smTimeDelta = 0;
		//every 250 ms
        if (sm250msTick && smBalls[0][1] != 18)
		{
            smTime = Math.Max(0, smTime - 1);
			if (sm_currentGameMode == 3 && smTime == 0)
			{
				addEvent(EVENT_DESTRUCTION_PADDLE, 0, 0);
				smMinigameState = 9;
				smStateDuration = 1000;
				smStateTime = 0;
			}
        }//end sm250msTick if

        if (sm_currentGameMode == 2 && smPlayfieldType == 1)
		{
			// The flag, cleared in handleStateStart, makes the classic boss intro fire once per
			// run.
			if (!smClassicBossLevelStarted)
			{
				smClassicBossLevelStarted = true;
				smBossTimer = BOSS_LEVEL_TRANSITION_TIME;
				VisualEngine.setupInfoForBoss(Boss.smBossType);
				VisualEngine.smShakeTimer = 2000;
			}
		}
		
		//The playfield has finished scrolling
		if( smStateDuration != 0 && smStateTime == smStateDuration && smPlayfieldScrollingState != 0)
		{
			//The level is done scrolling at this point
			smPlayfieldScrollingState = 0;
			
			if(smPlayfieldType == 1)
			{
				smBossTimer = BOSS_LEVEL_TRANSITION_TIME;
				VisualEngine.setupInfoForBoss(Boss.smBossType);
				VisualEngine.smShakeTimer = 2000;
				sm_bossLevelsPlayed ++;
			}
			else if(smPlayfieldType == 3)
			{
				VisualEngine.setupInfoForBoss(7);
                sm_bonusLevelsPlayed ++;
			}
			
            Achievements.checkAndAddAchievement(2);
			
            Achievements.checkAndAddAchievement(7);
		}
	}//end method handleStatePlay

    /// <summary>
    /// Linear search; returns int.MaxValue when no power-up has the requested priority.
    /// </summary>
    public static int getPowerupByPriority(int priority)
	{
        int ind_powerup = 0;
        for (ind_powerup = 0; ind_powerup < smPowerupPriority.Length; ind_powerup++) {
            if (smPowerupPriority[ind_powerup] == priority) {
                return ind_powerup;
            }
        }
        return int.MaxValue;
    }//end method getPowerupByPriority

    public static Boolean powerupGetsStored(int powerup)
	{
        switch (powerup)
		{
            case 4:
            case 5:
            case 6:
            case 11:
            case 12:
            case 13:
                return true;
            case 7:
            case 8:
            case 9:
            case 10:
                return false;
        }//end powerup switch
        // Types not listed above are stored only when they equal OBJ_JUMP.
        return powerup == OBJ_JUMP;
    }//end method powerupGetsStored
}//end class GameEngine
