/*
 * Runs a computer-character screen. It plays a 500 ms switch-on animation, then types a
 * mode-dependent message letter by letter while one or two speech clips play, and turns the
 * player's input into a flow event for the caller. loadResources must run before initialize,
 * because initialize resets both static buttons. initialize picks the button layout, builds the
 * text (setUpTexts) and sets the character's mood (setUpMood). After that, logicUpdate and doDraw
 * run each frame, while the pointer and key handlers only store a pending action in mNextAction;
 * logicUpdate maps that action to a FLOW_ value and clears it. updateAfterGame is independent: it
 * records leaderboard scores and carries Ultimate progress.
 */
using System.Linq;
using evdelix.javax.microedition.lcdui;

public class ComputerScreenMenu {
	private System.String[] mSentences;

	/// <summary>
	/// Triples of (text id, first speech clip, delay). The delay is stored in mVoice1Duration and
	/// decides when the second clip starts. There are 30 triples, so the random pick is Random % 30
	/// and triple k occupies indices 3k, 3k+1 and 3k+2.
	/// </summary>
	private static readonly int[] GAME_OVER_TEXTS = new int[] { 78, ResourceIDs_Fields.RID_SND_CHE_PRINCESSLOST, 1967, 88, ResourceIDs_Fields.RID_SND_CHE_THEREISNOPIE, 2171, 101, ResourceIDs_Fields.RID_SND_CHE_SURRENDER, 1686, 104, ResourceIDs_Fields.RID_SND_CHE_WEAKLINGSUSEPOWERUPS, 2630, 75, ResourceIDs_Fields.RID_SND_CHE_YOUAREANVIL, 3727, 76, ResourceIDs_Fields.RID_SND_CHE_ALLYOURBASEARELOST, 2528, 77, ResourceIDs_Fields.RID_SND_CHE_POKE, 4799, 79, ResourceIDs_Fields.RID_SND_CHE_JOINME, 1814, 80, ResourceIDs_Fields.RID_SND_CHE_BADSEQUENCENOPIE, 3115, 81, ResourceIDs_Fields.RID_SND_CHE_PIELOST, 1635, 82, ResourceIDs_Fields.RID_SND_CHE_HEARTHEBOSS, 1839, 83, ResourceIDs_Fields.RID_SND_CHE_IGROWLYOUWHIMPER, 3293, 84, ResourceIDs_Fields.RID_SND_CHE_TIMEFORTHEDAILYMEETING, 3191, 85, ResourceIDs_Fields.RID_SND_CHE_SURVEILLANCEMEANSSECURITY, 3140, 86, ResourceIDs_Fields.RID_SND_CHE_DOASYOUARETOLD, 2656, 87, ResourceIDs_Fields.RID_SND_CHE_THUMBSDOWN, 1941, 89, ResourceIDs_Fields.RID_SND_CHE_DONTWORRYCITIZEN, 2681, 90, ResourceIDs_Fields.RID_SND_CHE_BOSSCOMINGHIDE, 2528, 91, ResourceIDs_Fields.RID_SND_CHE_IREMOVEDYOUFROMMY, 3242, 92, ResourceIDs_Fields.RID_SND_CHE_GAMEOVERMAN, 3242, 93, ResourceIDs_Fields.RID_SND_CHE_CHECKMATE, 1712, 94, ResourceIDs_Fields.RID_SND_CHE_DOYOUKNOWHAL, 1814, 95, ResourceIDs_Fields.RID_SND_CHE_IBEATSHODAN, 2094, 96, ResourceIDs_Fields.RID_SND_CHE_IAMBETTERTHANSKYNET, 2732, 97, ResourceIDs_Fields.RID_SND_CHE_GAMEOVERINSERTPLAYER, 3217, 98, ResourceIDs_Fields.RID_SND_CHE_SLIPPERYPADDLEEQUALS, 3574, 99, ResourceIDs_Fields.RID_SND_CHE_OPENTHEPODBAYDOORS, 2605, 100, ResourceIDs_Fields.RID_SND_CHE_GOTANYCREDITSLEFT, 2350, 102, ResourceIDs_Fields.RID_SND_CHE_THISISNOTTHEAI, 4288, 103, ResourceIDs_Fields.RID_SND_CHE_ROSESARERED, 6253 };

	/// <summary>
	/// Same triple layout as GAME_OVER_TEXTS, also 30 entries; used between Ultimate segments.
	/// </summary>
	private static readonly int[] IN_BETWEEN_TEXTS = new int[] { 129, ResourceIDs_Fields.RID_SND_CHE_YOUDIDWELL, 1839, 133, ResourceIDs_Fields.RID_SND_CHE_PROGRESS, 1533, 134, ResourceIDs_Fields.RID_SND_CHE_SYNTAXERRORPARSEME, 2809, 105, ResourceIDs_Fields.RID_SND_CHE_GREATSUCCESS, 1967, 106, ResourceIDs_Fields.RID_SND_CHE_AWINNERYOUARE, 2299, 107, ResourceIDs_Fields.RID_SND_CHE_GENERICCONGRATULATION, 2834, 108, ResourceIDs_Fields.RID_SND_CHE_ITISNOTOVER, 2094, 109, ResourceIDs_Fields.RID_SND_CHE_PRINCESSFOUND, 2069, 110, ResourceIDs_Fields.RID_SND_CHE_WINNINGISLOSING, 2248, 111, ResourceIDs_Fields.RID_SND_CHE_IPROMOTEYOU, 1967, 112, ResourceIDs_Fields.RID_SND_CHE_FIVESTARS, 1865, 113, ResourceIDs_Fields.RID_SND_CHE_GETTINGBETTER, 1839, 114, ResourceIDs_Fields.RID_SND_CHE_IMPRESSIVE, 1712, 115, ResourceIDs_Fields.RID_SND_CHE_ISEEWHATYOUDID, 2605, 116, ResourceIDs_Fields.RID_SND_CHE_RECOMMENDATIONS, 2299, 117, ResourceIDs_Fields.RID_SND_CHE_YOUMADEPROGRESS, 2145, 118, ResourceIDs_Fields.RID_SND_CHE_CANICALLYOUFRIEND, 2401, 119, ResourceIDs_Fields.RID_SND_CHE_HITPARADE, 1839, 120, ResourceIDs_Fields.RID_SND_CHE_BREAKMYTILESLIKE, 3089, 121, ResourceIDs_Fields.RID_SND_CHE_YOUDIDGOODEQUALS, 2885, 122, ResourceIDs_Fields.RID_SND_CHE_SEQUENCECOMPLETE, 2299, 123, ResourceIDs_Fields.RID_SND_CHE_SMELLTHEFLOWERS, 2145, 124, ResourceIDs_Fields.RID_SND_CHE_CONGRATULATIONSAREIN, 3140, 125, ResourceIDs_Fields.RID_SND_CHE_IFAILYOUWIN, 2426, 126, ResourceIDs_Fields.RID_SND_CHE_ENTHUSIASTICREPLY, 2707, 127, ResourceIDs_Fields.RID_SND_CHE_BINARYCELEBRATION, 2145, 128, ResourceIDs_Fields.RID_SND_CHE_YOUAREAWINNER, 1559, 130, ResourceIDs_Fields.RID_SND_CHE_VICTORYTHEMEPLAYING, 2094, 131, ResourceIDs_Fields.RID_SND_CHE_YOUFOUNDMENOT, 3038, 132, ResourceIDs_Fields.RID_SND_CHE_TIMETOMOVEON, 6788 };

	/// <summary>
	/// Time Attack start values, indexed by sm_difficulty - 1, so difficulty must be 1 to 4; for
	/// example, difficulty 3 gives 140.
	/// </summary>
	private static readonly int[] INITIAL_TIMES = new int[] { 100, 100, 140, 150 };

	//#mpps public static final int 
	public const int COMPUTER_MODE_START_GAME = 0;

	//#mpps public static final int 
	public const int COMPUTER_MODE_CONTINUE_GAME = 1;

	//#mpps public static final int 
	public const int COMPUTER_MODE_GAME_OVER = 2;

	//#mpps public static final int 
	public const int COMPUTER_MODE_CONTINUE_FROM_MENU = 3;

	//#mpps public static final int 
	public const int COMPUTER_MODE_CLASSIC_BEFORE_BOSS = 4;

	//#mpps public static final int 
	public const int COMPUTER_MODE_CLASSIC_WON = 5;

	/// <summary>
	/// Pending action set by input or by a button's update: one of the EVENT_ values or a button's
	/// return value. logicUpdate maps it to a flow event and sets it back to EVENT_NONE on its
	/// normal path.
	/// </summary>
	private int mNextAction;

	//#mpps specified in com.evdelix.MIDP.ScreenMenus.ComputerScreenMenu.resetButtons(); initialized explicitly
	private static MenusButton smContinueButton;

	//#mpps specified in com.evdelix.MIDP.ScreenMenus.ComputerScreenMenu.resetButtons(); initialized explicitly
	private static MenusButton smMenuButton;

	/// <summary>
	/// BUTTON_STATE_SKIP means any tap or the accepted keys finish the screen;
	/// BUTTON_STATE_CONTINUE_MENU routes taps to the two buttons instead.
	/// </summary>
	private int mButtonState;

	private int mGameMode;

	private int mComputerMode;

	/// <summary>
	/// Counts up by deltaTime and is spent in steps of 45, one letter per step; see updateText.
	/// </summary>
	private int mLetterTimer;

	private int mLineTimer;

	/// <summary>
	/// Drives both cursor blinking in drawText and the background passed to drawAIBackground; it is
	/// never reset while text is showing.
	/// </summary>
	private int mBlinkTimer;

	private int mCurrentLetter;

	private int mCurrentLine;

	private int mState;

	/// <summary>
	/// Reset to 0 on every state change, so it measures time spent in the current state.
	/// </summary>
	private int mStateTimer;

	private int mVoice1;

	/// <summary>
	/// Delay, counted from 500 units after the text state begins, at which mVoice2 is started.
	/// </summary>
	private int mVoice1Duration;

	private int mVoice2;

	//#mpps public static final int 
	public const int STATE_TURNING_ON = 0;

	//#mpps public static final int 
	public const int STATE_SHOWING_TEXT = 1;

	//#mpps public static final int 
	public const int TURNING_ON_DURATION = 500;

	//#mpps constant val: -1
	private const int EVENT_NONE = -1;

	//#mpps constant val: 1
	private const int EVENT_COMPLETED = 1;

	//#mpps constant val: 2
	private const int EVENT_CONTINUE = 2;

	//#mpps constant val: 3
	private const int EVENT_MENU = 3;

	//#mpps constant val: 4
	private const int EVENT_GET_PREMIUM = 4;

	private const int FLOW_PROCEED = 4;

	private const int FLOW_MENU = 5;

	private const int FLOW_START_CLASSIC = 6;

	private const int FLOW_CONTINUE_CLASSIC = 7;

	private const int FLOW_START_ULTIMATE = 8;

	private const int FLOW_CONTINUE_ULTIMATE = 9;

	private const int FLOW_START_TIME_ATTACK = 10;

	private const int CHE_TALK_GAME_OVER = 1;

	private const int CHE_TALK = 3;

	private const int CHE_TALK_INITIAL = 4;

	private const int CHE_TALK_WON = 5;

	//#mpps constant val: "_"
	private const System.String CURSOR = "_";

	//#mpps constant val: "+"
	private const string PLUS = "+";

	//#mpps constant val: "-"
	private const string MINUS = "-";

	//#mpps constant val: 0
	private const int BUTTON_STATE_SKIP = 0;

	//#mpps constant val: 1
	private const int BUTTON_STATE_CONTINUE_MENU = 1;

	//#mpps constant val: 7
	private const int BORDER = 7;

	//#mpps constant val: 11
	private const int WINDOW_X = 11;

	//#mpps constant val: 32
	private const int WINDOW_Y = 32;

	//#mpps constant val: 202
	private const int WINDOW_W = 202;

	//#mpps constant val: 220
	private const int WINDOW_H = 220;

	/// <summary>
	/// Clears both shared buttons so the next loadResources creates the menu button again as well.
	/// </summary>
	public static void resetButtons() {
		ComputerScreenMenu.smContinueButton = null;
		ComputerScreenMenu.smMenuButton = null;
	}

	/// <summary>
	/// Builds the bottom-left button: in the free build it fires EVENT_GET_PREMIUM, otherwise
	/// EVENT_CONTINUE. It also builds the bottom-right menu button, which fires EVENT_MENU, but
	/// only when none exists yet. Both sit 20 pixels above the screen bottom.
	/// </summary>
	public virtual void loadResources() {
		//#debug
		System.Diagnostics.Debug.WriteLine("computer, mbutton="+smMenuButton);
		MenusButton pButton = new MenusButton();
		pButton.setGraphics(ResourceManager.getAnimation(34));
		if (Statics.FREE_IPHONE_VERSION) {
			pButton.Text = Toolkit.getText(144);
			pButton.Event = EVENT_GET_PREMIUM;
			pButton.X = 5;
			pButton.Width = 250;
		} else {
			pButton.Text = Toolkit.getText(139);
			pButton.Event = EVENT_CONTINUE;
			pButton.X = 30;
			pButton.Width = 200;
		}
		pButton.Y = Toolkit.ScreenHeight - 20;
		pButton.setHeight(30);
		pButton.setButtonAlignment(Graphics.BOTTOM | Graphics.LEFT);
		pButton.setTextAlignment(Graphics.BOTTOM | Graphics.HCENTER);
		pButton.Font = Game.smTextImageFont;
		pButton.TextYBorder = 2;
		ComputerScreenMenu.smContinueButton = pButton;
		if (ComputerScreenMenu.smMenuButton == null) {
			MenusButton pMenuButton = new MenusButton();
			pMenuButton.setGraphics(ResourceManager.getAnimation(34));
			pMenuButton.Text = Toolkit.getText(244);
			if (Statics.FREE_IPHONE_VERSION) {
				pMenuButton.X = Toolkit.ScreenWidth - 5;
			} else {
				pMenuButton.X = Toolkit.ScreenWidth - 30;
			}
			pMenuButton.Y = Toolkit.ScreenHeight - 20;
			pMenuButton.Width = 200;
			pMenuButton.setHeight(30);
			pMenuButton.Font = Game.smTextImageFont;
			pMenuButton.setButtonAlignment(Graphics.BOTTOM | Graphics.RIGHT);
			pMenuButton.setTextAlignment(Graphics.BOTTOM | Graphics.HCENTER);
			pMenuButton.TextYBorder = 2;
			pMenuButton.Event = EVENT_MENU;
			ComputerScreenMenu.smMenuButton = pMenuButton;
		}
	}

	public virtual void freeResources() {
		mSentences = null;
	}

	/// <summary>
	/// Must follow loadResources, since both static buttons are dereferenced here. Continue and
	/// menu buttons appear for any game over in the free build, and for a Classic game over with
	/// continues left otherwise. Every other case uses skip mode.
	/// </summary>
	public virtual void initialize(int computerMode, int gameMode) {
		mVoice1 = ResourceIDs_Fields.RID_INVALID;
		mVoice2 = ResourceIDs_Fields.RID_INVALID;
		mGameMode = gameMode;
		mComputerMode = computerMode;
		if ((!Statics.FREE_IPHONE_VERSION && gameMode == Game.GAME_MODE_CLASSIC && computerMode == ComputerScreenMenu.COMPUTER_MODE_GAME_OVER && Game.sm_numOfContinues > 0)) {
			mButtonState = BUTTON_STATE_CONTINUE_MENU;
		} else if (Statics.FREE_IPHONE_VERSION && (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_GAME_OVER)) {
			mButtonState = BUTTON_STATE_CONTINUE_MENU;
		} else {
			mButtonState = BUTTON_STATE_SKIP;
		}
		ComputerScreenMenu.smContinueButton.reset();
		ComputerScreenMenu.smMenuButton.reset();
		// setUpTexts sets mVoice1 and mVoice2, so it must come after both are set to RID_INVALID
		// above; any mode it does not handle keeps both invalid.
		setUpTexts();
		setUpMood();
		//#debug
		System.Diagnostics.Debug.WriteLine((mSentences == null ? "null" : System.String.Empty + mSentences.Length));
		mLetterTimer = 0;
		mLineTimer = 0;
		mBlinkTimer = 0;
		mStateTimer = 0;
		mState = STATE_TURNING_ON;
		mNextAction = EVENT_NONE;
	}

	/// <summary>
	/// Entering the text state starts the first speech clip, so typing and voice begin together.
	/// </summary>
	private void changeState(int newState) {
		mStateTimer = 0;
		mState = newState;
		//some changes when entering a new state
		if (newState == STATE_SHOWING_TEXT) {
			iWrapper.playSpeech(mVoice1);
		}
	}

	/// <summary>
	/// Advances the screen by deltaTime and returns a FLOW_ event, or NO_EVENT while nothing is
	/// decided. Buttons are polled only when no action is already pending; the menu button is
	/// polled only if the continue button returned NO_EVENT.
	/// </summary>
	public virtual int logicUpdate(int deltaTime) {
		mStateTimer += deltaTime;
		switch (mState) {
			case STATE_TURNING_ON:
				if (mStateTimer >= TURNING_ON_DURATION) {
					changeState(STATE_SHOWING_TEXT);
				}
				break;
			case STATE_SHOWING_TEXT:
				Game.mChe.update(deltaTime);
				updateText(deltaTime);
				if (mNextAction == EVENT_NONE && mButtonState == BUTTON_STATE_CONTINUE_MENU) {
					mNextAction = ComputerScreenMenu.smContinueButton.update(deltaTime);
					if (mNextAction == FlowHandler_Fields.NO_EVENT) {
						mNextAction = ComputerScreenMenu.smMenuButton.update(deltaTime);
					}
				}
				break;
		}
		// mStateTimer restarts at 0 when text begins, so timer starts at -500. The second clip
		// fires on the one frame where timer crosses mVoice1Duration. For example, with 1967 it
		// starts once 2467 units of text state have passed.
		int timer = mStateTimer - TURNING_ON_DURATION;
		if (mVoice2 != ResourceIDs_Fields.RID_INVALID && timer >= mVoice1Duration
			 && (timer - deltaTime) < mVoice1Duration) {
			iWrapper.playSpeech(mVoice2);
		}
		int eventType = FlowHandler_Fields.NO_EVENT;
		// Shows the guide, marks the upsell and returns FLOW_MENU at once, before the later steps
		// that clear mNextAction and stop speech.
		if (mNextAction == EVENT_GET_PREMIUM) {
			XBOXLive.showGuide();
			eventType = FLOW_MENU;
			MenusWindowsManager.wasUpsell = true;
			return eventType;
		} else if (mNextAction == EVENT_MENU) {
			eventType = FLOW_MENU;
		} else if (mNextAction == EVENT_COMPLETED) {
			switch (mComputerMode) {
				case ComputerScreenMenu.COMPUTER_MODE_GAME_OVER:
				case ComputerScreenMenu.COMPUTER_MODE_CLASSIC_WON:
					eventType = FLOW_MENU;
					break;
			}
		}
		// Mode-specific routes. For example, Ultimate with CONTINUE_FROM_MENU plus EVENT_COMPLETED
		// gives FLOW_CONTINUE_ULTIMATE, and a Classic game over with EVENT_CONTINUE gives
		// FLOW_CONTINUE_CLASSIC.
		if (eventType == FlowHandler_Fields.NO_EVENT) {
			if (mGameMode == Game.GAME_MODE_ULTIMATE) {
				if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_CONTINUE_FROM_MENU) {
					if (mNextAction == EVENT_COMPLETED) {
						eventType = FLOW_CONTINUE_ULTIMATE;
					}
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_START_GAME && mNextAction == EVENT_COMPLETED) {
					eventType = FLOW_START_ULTIMATE;
				}
			} else if (mGameMode == Game.GAME_MODE_TIME_ATTACK) {
				if (mNextAction == EVENT_COMPLETED) {
					eventType = FLOW_START_TIME_ATTACK;
				}
			} else if (mGameMode == Game.GAME_MODE_CLASSIC) {
				if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_GAME_OVER) {
					if (mNextAction == EVENT_CONTINUE) {
						eventType = FLOW_CONTINUE_CLASSIC;
					} else if (mNextAction == EVENT_COMPLETED) {
						eventType = FLOW_MENU;
					}
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_CONTINUE_FROM_MENU) {
					if (mNextAction == EVENT_COMPLETED) {
						eventType = FLOW_CONTINUE_CLASSIC;
					}
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_START_GAME && mNextAction == EVENT_COMPLETED) {
					eventType = FLOW_START_CLASSIC;
				}
			}
		}
		// Fallback for a completed screen still unmapped. For example, Ultimate CONTINUE_GAME or
		// Classic CLASSIC_BEFORE_BOSS gives FLOW_PROCEED.
		if (eventType == FlowHandler_Fields.NO_EVENT && mNextAction == EVENT_COMPLETED) {
			switch (mComputerMode) {
				case ComputerScreenMenu.COMPUTER_MODE_START_GAME:
				case ComputerScreenMenu.COMPUTER_MODE_CONTINUE_GAME:
				case ComputerScreenMenu.COMPUTER_MODE_CONTINUE_FROM_MENU:
				case ComputerScreenMenu.COMPUTER_MODE_CLASSIC_BEFORE_BOSS:
					eventType = FLOW_PROCEED;
					break;
			}
		}
		mNextAction = EVENT_NONE;
		// Any decided event ends the screen, so speech still playing is cut off.
		if (eventType != FlowHandler_Fields.NO_EVENT) {
			iWrapper.stopSpeech();
		}
		return eventType;
	}

	/// <summary>
	/// The turn-on state draws only the 2D animation. The text state renders the 3D background and
	/// character first, then switches to 2D and clips to the text window for the message and the
	/// bottom controls.
	/// </summary>
	public virtual void doDraw(Graphics g) {
		switch (mState) {
			case STATE_TURNING_ON:
				drawTurnOnAnimation(g);
				break;
			case STATE_SHOWING_TEXT:
				g.setColor(0);
				VisualEngine.smSceneManager.clearGraph();
				VisualEngine.smBackgroundSceneManager.clearGraph();
				VisualEngine.drawAIBackground(g, mBlinkTimer);
				renderChe(g);
				if (VisualEngine.smBackgroundSceneManager != null) {
					//#debug
					System.Diagnostics.Debug.WriteLine("smBackgroundSceneManager needs killer");
					VisualEngine.smBackgroundSceneManager.clearDepthBuffer();
					VisualEngine.smBackgroundSceneManager.renderGraph();
				}
				if (VisualEngine.smSceneManager != null) {
					//#debug
					System.Diagnostics.Debug.WriteLine("smSceneManager needs killer");
					// The foreground graph is rendered twice, once plainly and once with argument
					// 1, clearing the depth buffer before each pass so the second is not hidden by
					// the first.
					VisualEngine.smSceneManager.clearDepthBuffer();
					VisualEngine.smSceneManager.renderGraph();
					VisualEngine.smSceneManager.clearDepthBuffer();
					VisualEngine.smSceneManager.renderGraph(1);
				}
				//clipping done manually on the 3DLib side
				Engine3D.CYLENIXSceneManager.enter2DMode();
				iWrapper.setClip(WINDOW_X, WINDOW_Y, WINDOW_W, WINDOW_H);
				// Earlier lines are drawn in one pass and the line being typed in a second pass,
				// each through the same clipped window.
				drawText(g, false);
				drawText(g, true);
				//restore the clipping
				iWrapper.setClip(0, 0, GameEngine.smScreenWidth, GameEngine.smScreenHeight);
				//drawing buttons
				if (mButtonState == BUTTON_STATE_SKIP) {
					Game.smAIFont.drawString(g, Toolkit.getText(340), Toolkit.ScreenWidth >> 1, Toolkit.ScreenHeight - 20, Graphics.BOTTOM | Graphics.HCENTER);
				} else if (mButtonState == BUTTON_STATE_CONTINUE_MENU) {
					ComputerScreenMenu.smContinueButton.draw(g, true);
					ComputerScreenMenu.smMenuButton.draw(g, true);
				}
				break;
		}
	}

	/// <summary>
	/// Ignored during the turn-on animation. With buttons shown, both get every pointer event and
	/// report their choice through their own update. Otherwise, an event of type 0 finishes the
	/// screen.
	/// </summary>
	public virtual void pointerEventOccurred(int x, int y, int eventType) {
		switch (mState) {
			case STATE_TURNING_ON:
				break;
			case STATE_SHOWING_TEXT:
				if (mButtonState == BUTTON_STATE_CONTINUE_MENU) {
					ComputerScreenMenu.smContinueButton.pointerEvent(x, y, eventType);
					ComputerScreenMenu.smMenuButton.pointerEvent(x, y, eventType);
				} else if (eventType == 0) {
					mNextAction = EVENT_COMPLETED;
				}
				break;
		}
	}

	/// <summary>
	/// Unlike pointer input, keys are not filtered by state or button mode. Type 0 mapped to game
	/// action 53, or type 1 with key code -7, marks the screen completed.
	/// </summary>
	public virtual void keyEventOccurred(int keyCode, int eventType) {
		if (eventType == 0) {
			int gameAction = Toolkit.getToolkitGameAction(keyCode);
			if (gameAction == 53) {
				mNextAction = EVENT_COMPLETED;
			}
		}
		if (eventType == 1 && keyCode == -7) {
			mNextAction = EVENT_COMPLETED;
		}
	}

	/// <summary>
	/// Posts the finished game's result to a leaderboard (1 Ultimate points, 0 Classic points, 2
	/// Time Attack seconds) and raises the stored high score if it was beaten. For example, a Time
	/// Attack timer of 90500 gives 90.
	/// </summary>
	public virtual void updateAfterGame() {
		if (GameEngine.sm_currentGameMode == Game.GAME_MODE_ULTIMATE) {
			LiveFeature.getInstance().saveLeaderBoardScore(1, GameEngine.smPoints);
			if (GameEngine.smPoints > GameEngine.smRevolutionHighScore) {
				GameEngine.smRevolutionHighScore = GameEngine.smPoints;
			}
		} else if (GameEngine.sm_currentGameMode == Game.GAME_MODE_CLASSIC) {
			LiveFeature.getInstance().saveLeaderBoardScore(0, GameEngine.smPoints);
			if (GameEngine.smPoints > GameEngine.smClassicHighScore) {
				GameEngine.smClassicHighScore = GameEngine.smPoints;
			}
		} else if (GameEngine.sm_currentGameMode == Game.GAME_MODE_TIME_ATTACK) {
			int seconds = GameEngine.sm_timeAttackTimer / 1000;
			LiveFeature.getInstance().saveLeaderBoardScore(2, seconds);
			if (seconds > GameEngine.smTimeAttackHighScore) {
				GameEngine.smTimeAttackHighScore = seconds;
			}
		}
		// A completed Ultimate segment keeps score, lives and broken bricks for the next segment.
		// Otherwise score and broken bricks are reset to 0, while lives are left as they are.
		if (GameEngine.sm_currentGameMode == Game.GAME_MODE_ULTIMATE) {
			if (GameEngine.sm_segmentCompleted) {
				GameEngine.sm_ultimateModeScore = GameEngine.smPoints;
				GameEngine.sm_ultimateModeLives = GameEngine.smLives;
				GameEngine.sm_ultimateModeCurrentBrokenBricks = GameEngine.smCurrentBrokenBricks;
				return;
			}
			GameEngine.sm_ultimateModeScore = 0;
			GameEngine.sm_ultimateModeCurrentBrokenBricks = 0;
		}
	}

	/// <summary>
	/// Builds the message and the speech clips for the current game mode and computer mode, fills
	/// its placeholders with replaceParameters, and splits the result into lines that fit the
	/// window.
	/// </summary>
	private void setUpTexts() {
		System.String messageString = "";
		switch (mGameMode) {
			case Game.GAME_MODE_ULTIMATE:
				if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_START_GAME) {
					if (Statics.FREE_IPHONE_VERSION) {
						messageString = Toolkit.getText(74);
						mVoice1 = ResourceIDs_Fields.RID_SND_CHE_FREE_INITIALIZINGREVOLUTIONMATRIX;
					} else {
						messageString = Toolkit.getText(138);
						mVoice1 = ResourceIDs_Fields.RID_SND_CHE_INITIALIZINGREVOLUTIONMATRIX;
					}
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_CONTINUE_GAME) {
					// Picks the upcoming boss as Random % 6, whose name then appears in the
					// message.
					GameEngine.smUpcomingBoss = GameEngine.Random % 6;
					int randomizedInBetweenText = GameEngine.Random % (IN_BETWEEN_TEXTS.Length / 3);
					// Joins a random in-between text and text 137 with a literal backslash
					// followed by n, passed to splitString unchanged.
					messageString = Toolkit.getText(IN_BETWEEN_TEXTS[3 * randomizedInBetweenText]) + "\\n" + Toolkit.getText(137);
					mVoice1 = IN_BETWEEN_TEXTS[3 * randomizedInBetweenText + 1];
					mVoice1Duration = IN_BETWEEN_TEXTS[3 * randomizedInBetweenText + 2];
					mVoice2 = ResourceIDs_Fields.RID_SND_CHE_PROGRESSSAVEDBRICKSDESTROYED;
					// Reports the rating change since the last report, then stores the current
					// rating so the next screen measures from here. For example, from 1150 to 1200
					// gives +50, and to 1100 gives -50.
					int ratingChange = GameEngine.smPlayerRating - GameEngine.smOldPlayerRating;
					GameEngine.smOldPlayerRating = GameEngine.smPlayerRating;
					System.String ratingChangeString = "";
					if (ratingChange >= 0) {
						ratingChangeString = "+" + System.Convert.ToString(System.Math.Abs(ratingChange));
					} else {
						ratingChangeString = "-" + System.Convert.ToString(System.Math.Abs(ratingChange));
					}
					System.String[] parameters = new System.String[] { Achievements.formatNumber(GameEngine.smCurrentBrokenBricks), Achievements.formatNumber(GameEngine.smPoints),
						ratingChangeString,
						VisualEngine.getBossName(GameEngine.smUpcomingBoss), System.Convert.ToString((GameEngine.smTowerBaseHeight / 5) + 1), System.Convert.ToString(GameEngine.smTowerBaseHeight + 1) };
					messageString = Toolkit.replaceParameters(messageString, parameters);
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_CONTINUE_FROM_MENU) {
					//you are continuing after pressing continue after losing
					GameEngine.smUpcomingBoss = GameEngine.Random % 6;
					messageString = Toolkit.getText(135);
					mVoice1 = ResourceIDs_Fields.RID_SND_CHE_WELCOMEBACKHUMANBRICKSDESTROYED;
					// Syncing the old rating means the next in-between screen reports only changes
					// made after this resume.
					GameEngine.smOldPlayerRating = GameEngine.smPlayerRating;
					System.String[] parameters = new System.String[] { Achievements.formatNumber(GameEngine.smCurrentBrokenBricks), Achievements.formatNumber(GameEngine.smPoints),
						VisualEngine.getBossName(GameEngine.smUpcomingBoss), System.Convert.ToString((GameEngine.smTowerBaseHeight / 5) + 1), System.Convert.ToString(GameEngine.smTowerBaseHeight + 1) };
					messageString = Toolkit.replaceParameters(messageString, parameters);
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_GAME_OVER) {
					System.String substitute;
					if (Statics.FREE_IPHONE_VERSION) {
						iWrapper.sendFlurryEvent(19);
						substitute = Toolkit.getText(73);
						mVoice2 = ResourceIDs_Fields.RID_SND_CHE_FREE_FINALSCOREGETTHEPREMIUM;
					} else {
						substitute = Toolkit.getText(136);
						mVoice2 = ResourceIDs_Fields.RID_SND_CHE_SEQUENCEENDEDBRICKSDESTROYEDFINALSCORE;
					}
					int randomizedGameOverText = GameEngine.Random % (GAME_OVER_TEXTS.Length / 3);
					messageString = Toolkit.getText(GAME_OVER_TEXTS[3 * randomizedGameOverText]) + "\\n" + substitute;
					mVoice1 = GAME_OVER_TEXTS[3 * randomizedGameOverText + 1];
					mVoice1Duration = GAME_OVER_TEXTS[3 * randomizedGameOverText + 2];
					System.String[] parameters = null;
					// The free text takes the score as its third parameter, so the first two slots
					// are left null.
					if (Statics.FREE_IPHONE_VERSION) {
						parameters = new System.String[] { null, null, Achievements.formatNumber(GameEngine.smPoints) };
					} else {
						parameters = new System.String[] { Achievements.formatNumber(GameEngine.smCurrentBrokenBricks), Achievements.formatNumber(GameEngine.smPoints) };
					}
					messageString = Toolkit.replaceParameters(messageString, parameters);
				}
				break;
			case Game.GAME_MODE_CLASSIC:
				if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_START_GAME) {
					if (Statics.FREE_IPHONE_VERSION) {
						messageString = Toolkit.getText(72);
						mVoice1 = ResourceIDs_Fields.RID_SND_CHE_FREE_YOUWILLNEVERDEFEATME;
						messageString = Toolkit.replaceParameters(messageString, new System.String[] { System.Convert.ToString(5) });
					} else {
						messageString = Toolkit.getText(71);
						mVoice1 = ResourceIDs_Fields.RID_SND_CHE_INITIALIZINGCLASSICMODE;
						messageString = Toolkit.replaceParameters(messageString, new System.String[] { System.Convert.ToString(5) });
					}
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_GAME_OVER) {
					System.String substitute;
					if (Statics.FREE_IPHONE_VERSION) {
						substitute = Toolkit.getText(73);
						mVoice2 = ResourceIDs_Fields.RID_SND_CHE_FREE_FINALSCOREGETTHEPREMIUM;
					} else {
						substitute = Toolkit.getText(69);
						mVoice2 = ResourceIDs_Fields.RID_SND_CHE_SEQUENCEENDEDCREDITSLEFT;
					}
					int randomizedGameOverText = GameEngine.Random % (GAME_OVER_TEXTS.Length / 3);
					messageString = Toolkit.getText(GAME_OVER_TEXTS[3 * randomizedGameOverText]) + "\\n" + substitute;
					mVoice1 = GAME_OVER_TEXTS[3 * randomizedGameOverText + 1];
					mVoice1Duration = GAME_OVER_TEXTS[3 * randomizedGameOverText + 2];
					System.String[] parameters = null;
					if (Statics.FREE_IPHONE_VERSION) {
						parameters = new System.String[] { null, null, Achievements.formatNumber(GameEngine.smPoints) };
					} else {
						// Parameters are continues left, the one-based level and the formatted
						// score.
						parameters = new System.String[] { System.Convert.ToString(Game.sm_numOfContinues), System.Convert.ToString(GameEngine.sm_currentLevel + 1), Achievements.formatNumber(GameEngine.smPoints) };
					}
					messageString = Toolkit.replaceParameters(messageString, parameters);
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_CLASSIC_BEFORE_BOSS) {
					//in Classic Mode, after the level has been completed
					messageString = Toolkit.getText(67);
					mVoice1 = ResourceIDs_Fields.RID_SND_CHE_ERRORBARRIERINTRUSIONDETECTED;
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_CLASSIC_WON) {
					//you are after defeating the final boss
					messageString = Toolkit.getText(70);
					mVoice1 = ResourceIDs_Fields.RID_SND_CHE_YOUHAVEBEATENMEHUMAN;
					System.String[] parameters = new System.String[] { Achievements.formatNumber(GameEngine.smPoints) };
					messageString = Toolkit.replaceParameters(messageString, parameters);
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_CONTINUE_FROM_MENU) {
					messageString = Toolkit.getText(68);
					mVoice1 = ResourceIDs_Fields.RID_SND_CHE_WAKEUPSEQUENCESTARTEDCURRENTLEVEL;
					System.String[] parameters = new System.String[] { System.Convert.ToString(GameEngine.sm_currentLevel + 1), Achievements.formatNumber(GameEngine.smPoints), System.Convert.ToString(Game.sm_numOfContinues) };
					messageString = Toolkit.replaceParameters(messageString, parameters);
				}
				break;
			case Game.GAME_MODE_TIME_ATTACK:
				if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_START_GAME) {
					messageString = Toolkit.getText(142);
					mVoice1 = ResourceIDs_Fields.RID_SND_CHE_TICKTOCKTICKTOCKTIMETOHURRY;
					System.String[] parameters = new System.String[] { System.Convert.ToString(ComputerScreenMenu.INITIAL_TIMES[GameEngine.sm_difficulty - 1]), "" };
					messageString = Toolkit.replaceParameters(messageString, parameters);
				} else if (mComputerMode == ComputerScreenMenu.COMPUTER_MODE_GAME_OVER) {
					int randomizedGameOverText = GameEngine.Random % (GAME_OVER_TEXTS.Length / 3);
					messageString = Toolkit.getText(GAME_OVER_TEXTS[3 * randomizedGameOverText]) + "\\n" + Toolkit.getText(141);
					mVoice1 = GAME_OVER_TEXTS[3 * randomizedGameOverText + 1];
					mVoice1Duration = GAME_OVER_TEXTS[3 * randomizedGameOverText + 2];
					mVoice2 = ResourceIDs_Fields.RID_SND_CHE_SEQUENCEENDEDLEVELREACHED;
					// Parameters are the one-based playfield reached, the time gained shifted
					// right by 2 (40 gives 10), and the timer divided by 1000 (65432 gives 65).
					System.String[] parameters = new System.String[] { System.Convert.ToString(GameEngine.smPlayfieldReachedInTimeAttack + 1), System.Convert.ToString(GameEngine.smTimeGained >> 2), System.Convert.ToString(GameEngine.sm_timeAttackTimer / 1000) };
					messageString = Toolkit.replaceParameters(messageString, parameters);
				}
				break;
		}
		// The typing position restarts, so every screen types from the first letter of the first
		// line.
		mCurrentLetter = 0;
		mCurrentLine = 0;
		// Lines are wrapped to 202 - 14 = 188 pixels, the window width minus 7 on each side.
		mSentences = MenuObject.splitString(messageString, Game.smAIFont, WINDOW_W - 14);
	}

	/// <summary>
	/// Sets the character's talking state from the computer mode: game over, Classic win and
	/// Classic start get their own states, and every other case, including non-Classic starts, uses
	/// CHE_TALK.
	/// </summary>
	private void setUpMood() {
		int cheState = CHE_TALK;
		switch (mComputerMode) {
			case COMPUTER_MODE_START_GAME:
				if (mGameMode == Game.GAME_MODE_CLASSIC) {
					cheState = CHE_TALK_INITIAL;
				}
				break;
			case COMPUTER_MODE_GAME_OVER:
				cheState = CHE_TALK_GAME_OVER;
				break;
			case COMPUTER_MODE_CLASSIC_WON:
				cheState = CHE_TALK_WON;
				break;
			case COMPUTER_MODE_CONTINUE_GAME:
				//deliberate dropthough
			case COMPUTER_MODE_CONTINUE_FROM_MENU:
				//deliberate dropthough
			case COMPUTER_MODE_CLASSIC_BEFORE_BOSS:
				cheState = CHE_TALK;
				break;
		}
		Game.mChe.State = cheState;
	}

	private void renderChe(Graphics g) {
		// Aims the shared scene camera at the character before drawing it, so this must run before
		// the scene graphs are rendered in doDraw.
		VisualEngine.smSceneManager.Camera.setCameraLookTarget(0f, -19f, -351f, -111f, -6f, 237f, 0f, -1f, 0f);
		Game.mChe.draw();
	}

	/// <summary>
	/// The newest visible line sits at half the screen height and older lines stack upward one line
	/// height each, stopping once a line would start above 0. The currentLine flag picks which pass
	/// runs. Once every line is typed, mCurrentLine passes the last index, so the first pass draws
	/// all lines and the second draws nothing, and no cursor shows.
	/// </summary>
	private void drawText(Graphics g, bool currentLine) {
		// Rounds the font height down to an even number; for example, 15 becomes 14.
		int lineHeight = Game.smAIFont.Height >> 1 << 1;
		int drawingHeight = (GameEngine.smScreenHeight >> 1) + lineHeight;
		for (int i = System.Math.Min(mCurrentLine, (mSentences.Length - 1)); i >= 0; i--) {
			drawingHeight -= lineHeight;
			if (drawingHeight < 0) {
				//outside the drawing window
				return;
			}
			if (currentLine && i != mCurrentLine) { //current line only
				//discarding non-current line
				continue;
			} else if ((!currentLine) && i == mCurrentLine) { //previous lines only
				//discarding current line
				continue;
			}
			int currentCharacter = (mCurrentLine == i ? mCurrentLetter : mSentences[i].Length);
			//force just in case
			currentCharacter = System.Math.Min(currentCharacter, mSentences[i].Length);
			MenusTextField.smCharBuffer.putSubstring(mSentences[i], 0, currentCharacter);
			Game.smAIFont.drawString(g, MenusTextField.smCharBuffer, 18, drawingHeight, Graphics.LEFT|Graphics.TOP);
			//draw cursor
			if (mCurrentLine == i && mBlinkTimer % 200 < 100) {
				Game.smAIFont.drawString(g, "_", 18 + Game.smAIFont.stringWidth(MenusTextField.smCharBuffer), drawingHeight, Graphics.LEFT | Graphics.TOP);
			}
		}
	}

	/// <summary>
	/// While lines remain, either reveals letters on the current line or, once it is full, waits
	/// 700 before moving to the next. When all lines are done, the character is switched to idle on
	/// every call.
	/// </summary>
	private void updateText(int dt) {
		mLetterTimer += dt;
		mBlinkTimer += dt;
		VisualEngine.updateMenuBackground(dt);
		if (mCurrentLine >= mSentences.Length) {
			//there is no more text to draw
			Game.mChe.switchToIdle();
			return;
		}
		if (mCurrentLetter >= mSentences[mCurrentLine].Length) {
			//line is complete, need to wait before showing the next one
			mLineTimer += dt;
			if (mLineTimer >= 700) {
				//wait time expired
				mLineTimer = 0;
				mLetterTimer = 0;
				mCurrentLetter = 0;
				mCurrentLine++;
			}
		} else {
			// Spends the letter timer in steps of 45 and keeps the negative remainder. For
			// example, 100 gives three letters with -35 left over, and a further 100 gives two
			// more with -25 left over.
			while (mLetterTimer > 0) {
				mLetterTimer -= 45;
				mCurrentLetter++;
			}
		}
	}

	/// <summary>
	/// Draws the screen switch-on over black: a center point before 200, a middle half-width line
	/// until 300, a band a quarter of the screen high centered vertically until 400, then full
	/// white until the state changes at 500.
	/// </summary>
	private void drawTurnOnAnimation(Graphics g) {
		g.setColor(0);
		g.fillRect(0, 0, GameEngine.smScreenWidth, GameEngine.smScreenHeight);
		g.setColor(0xFFFFFF);
		if (mStateTimer < 200) {
			//single line
			g.drawLine(GameEngine.smScreenWidth >> 1, GameEngine.smScreenHeight >> 1, GameEngine.smScreenWidth >> 1, GameEngine.smScreenHeight >> 1);
		} else if (mStateTimer >= 200 && mStateTimer < 300) {
			//line
			g.drawLine(GameEngine.smScreenWidth >> 2, GameEngine.smScreenHeight >> 1, (GameEngine.smScreenWidth * 3) >> 2, GameEngine.smScreenHeight >> 1);
		} else if (mStateTimer >= 300 && mStateTimer < 400) {
			//rectangle
			g.fillRect(0, (GameEngine.smScreenHeight * 3) >> 3, GameEngine.smScreenWidth, GameEngine.smScreenHeight >> 2);
		} else {
			g.fillRect(0, 0, GameEngine.smScreenWidth, GameEngine.smScreenHeight);
		}
	}

	/// <summary>
	/// Does nothing; loadResources and then initialize must be called before the screen is updated
	/// or drawn.
	/// </summary>
	public ComputerScreenMenu() {
	}
}
