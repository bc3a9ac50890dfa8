/*
 * Runs the game's screens by answering a flow framework's callbacks, and passes each callback on
 * to GameEngine, MenusWindowsManager or the ComputerScreenMenu, depending on the current state.
 * logicUpdate turns each state's progress into framework events. eventOccurred records the latest
 * event and picks the mode for the computer screen. switchState then sets up the state being
 * entered from that recorded event and mode. Progress is kept in one record store as a flat
 * sequence of ints and booleans, so saveGame and loadGame must write and read the same fields in
 * the same order and count.
 */
using System;
using evdelix.java.io;
using evdelix.javax.microedition.lcdui;

/// <summary>
/// The flow handler of the game: splash, menus, computer screen, game and
/// results, and the saved progress.
/// </summary>
public class Game : FlowHandler
{
	/// <summary>
	/// These aliases of the GameEngine mode numbers are what eventOccurred stores in
	/// GameEngine.sm_currentGameMode and what switchState compares it with.
	/// </summary>
	public const int GAME_MODE_ULTIMATE = GameEngine.GAMEMODE_ULTIMATE;
	public const int GAME_MODE_CLASSIC = GameEngine.GAMEMODE_CLASSIC;
	public const int GAME_MODE_TIME_ATTACK = GameEngine.GAMEMODE_TIME_ATTACK;
	/// <summary>
	/// Name of the single record store that holds all saved progress and settings.
	/// </summary>
	private const string RECORD_STORE = "pritaLix";
	/// <summary>
	/// Value put into GameEngine.smMenuPauseTimer on the first game frame after the pause menu
	/// closes.
	/// </summary>
	private const int RESUME_COUNTDOWN = 3000;

	/// <summary>
	/// These are assigned outside this class; doDraw and switchState read smTitleBarImageFont and
	/// smTextImageFont for the warning screen.
	/// </summary>
	public static ImageFont smTitleBarImageFont;
	public static ImageFont smTextImageFont;
	public static ImageFont smSelectionImageFont;
	public static ImageFont smAIFont;
	public static ImageFont smTutorialImageFont;
	public static Image mWelbetixLogo;
	public static CheCharacter mChe;
	/// <summary>
	/// Set to Tuner.NUM_OF_CONTINUES when a new classic run starts, and saved with the progress; a
	/// classic start only offers to continue while it is above zero.
	/// </summary>
	public static int sm_numOfContinues;
	public static bool smCheatsEnabled;

	private ComputerScreenMenu mComputerScreen;
	/// <summary>
	/// Chosen by eventOccurred and handed to the computer screen when switchState enters
	/// STATE_COMPUTER.
	/// </summary>
	private int mComputerMode;
	/// <summary>
	/// Last event seen by eventOccurred; when the game state is entered, switchState uses it to
	/// decide between a new game and a continued one.
	/// </summary>
	private int mLastEvent = FlowHandler_Fields.NO_EVENT;
	/// <summary>
	/// Starts at -1 so that no real state matches it before the first switch; switchState compares
	/// against it to spot a re-entry into the same state.
	/// </summary>
	private int mState = -1;
	/// <summary>
	/// Accumulates deltaTime in the timed splash and warning states; switchState resets it to 0 on
	/// every real switch.
	/// </summary>
	private int mStateTimer;
	/// <summary>
	/// Set by pause() and cleared on the first game frame after the pause menu has gone, so keys
	/// are reset and the resume countdown starts only once.
	/// </summary>
	private bool mPaused;
	/// <summary>
	/// -1 matches no resource id, so the first playMusic call always starts a track.
	/// </summary>
	private int mMusic = -1;
	private String[] mWarningLines;

	public Game(ApplicationControl app, ImageFont titleBarFont, ImageFont textFont, ImageFont selectionFont)
	{
		// These defaults hold only when no record exists, because loadGame overwrites both volumes
		// from the saved data.
		Toolkit.MusicVolume = Toolkit.SOUND_INGAME_VOLUME_DEFAULT;
		Toolkit.SoundEffectVolume = Toolkit.SOUND_INGAME_VOLUME_DEFAULT;
		// Saved values are loaded before VisualEngine and GameEngine are initialised.
		loadGame(app);
		VisualEngine.initialize(Toolkit.ScreenWidth, Toolkit.ScreenHeight);
		VisualEngine.initPowerUpNames();
		GameEngine.init();
		mChe = new CheCharacter();
		mChe.init();
		mComputerScreen = new ComputerScreenMenu();
	}

	/// <summary>
	/// Saves the high scores, achievements, statistics, tutorials, the
	/// classic and revolution games to continue, and the settings.
	/// </summary>
	public static void saveGame()
	{
		// Record layout: three high scores, one int per achievement, nine statistics, one boolean
		// per tutorial, then continues, the classic and revolution progress, the rating, two
		// volumes and the language. With 6 tutorials and, for example, 10 achievements, that is 4
		// × 34 + 6 = 142 bytes.
		ByteArrayOutputStream bytes = new ByteArrayOutputStream();
		DataOutputStream dos = new DataOutputStream(bytes);
		dos.writeInt(GameEngine.smRevolutionHighScore);
		dos.writeInt(GameEngine.smClassicHighScore);
		dos.writeInt(GameEngine.smTimeAttackHighScore);
		// The lengths of the achievement and tutorial arrays fix where every later field sits, so
		// changing either shifts all following fields for loadGame.
		for (int i = 0; i < Achievements.smAchievementState.Length; i++)
		{
			dos.writeInt(Achievements.smAchievementState[i]);
		}
		dos.writeInt(GameEngine.sm_bonusLevelsCompleted);
		dos.writeInt(GameEngine.sm_extraPaddles);
		dos.writeInt(GameEngine.sm_bossesDestroyed);
		dos.writeInt(GameEngine.sm_timesNuked);
		dos.writeInt(GameEngine.sm_rockBricksDestroyed);
		dos.writeInt(GameEngine.sm_basicBricksDestroyed);
		dos.writeInt(GameEngine.sm_metalBricksDestroyed);
		dos.writeInt(GameEngine.sm_unbreakableBricksDestroyed);
		dos.writeInt(GameEngine.sm_paddlesLost);
		for (int i = 0; i < GameEngine.smTutorialDone.Length; i++)
		{
			dos.writeBoolean(GameEngine.smTutorialDone[i]);
		}
		dos.writeInt(sm_numOfContinues);
		dos.writeInt(GameEngine.sm_currentLevel);
		dos.writeInt(GameEngine.sm_classicModeLives);
		dos.writeInt(GameEngine.sm_classicModeScore);
		dos.writeInt(GameEngine.sm_ultimateModeScore);
		dos.writeInt(GameEngine.sm_ultimateModeLives);
		dos.writeInt(GameEngine.sm_ultimateModeCurrentBrokenBricks);
		dos.writeInt(GameEngine.sm_ultimateModeTowerBaseHeight);
		dos.writeInt(GameEngine.smPlayerRating);
		dos.writeInt(Toolkit.MusicVolume);
		dos.writeInt(Toolkit.SoundEffectVolume);
		dos.writeInt(Toolkit.SelectedLanguageIndex);
		sbyte[] data = bytes.toByteArray();
		iWrapper.saveRecordstore(RECORD_STORE, data, data.Length);
	}

	/// <summary>
	/// Reads the fields back in exactly the order saveGame writes them. The language is applied
	/// through app.Language, while saveGame writes Toolkit.SelectedLanguageIndex.
	/// </summary>
	private static void loadGame(ApplicationControl app)
	{
		sbyte[] data = iWrapper.loadRecordstoreBytes(RECORD_STORE);
		// With no record, every field keeps its initial value, for example 5 classic and 5
		// revolution lives.
		if (data == null)
		{
			return;
		}
		DataInputStream dis = new DataInputStream(new ByteArrayInputStream(data));
		GameEngine.smRevolutionHighScore = dis.readInt();
		GameEngine.smClassicHighScore = dis.readInt();
		GameEngine.smTimeAttackHighScore = dis.readInt();
		for (int i = 0; i < Achievements.smAchievementState.Length; i++)
		{
			Achievements.smAchievementState[i] = dis.readInt();
		}
		GameEngine.sm_bonusLevelsCompleted = dis.readInt();
		GameEngine.sm_extraPaddles = dis.readInt();
		GameEngine.sm_bossesDestroyed = dis.readInt();
		GameEngine.sm_timesNuked = dis.readInt();
		GameEngine.sm_rockBricksDestroyed = dis.readInt();
		GameEngine.sm_basicBricksDestroyed = dis.readInt();
		GameEngine.sm_metalBricksDestroyed = dis.readInt();
		GameEngine.sm_unbreakableBricksDestroyed = dis.readInt();
		GameEngine.sm_paddlesLost = dis.readInt();
		for (int i = 0; i < GameEngine.smTutorialDone.Length; i++)
		{
			GameEngine.smTutorialDone[i] = dis.readBoolean();
		}
		sm_numOfContinues = dis.readInt();
		GameEngine.sm_currentLevel = dis.readInt();
		GameEngine.sm_classicModeLives = dis.readInt();
		GameEngine.sm_classicModeScore = dis.readInt();
		GameEngine.sm_ultimateModeScore = dis.readInt();
		GameEngine.sm_ultimateModeLives = dis.readInt();
		GameEngine.sm_ultimateModeCurrentBrokenBricks = dis.readInt();
		GameEngine.sm_ultimateModeTowerBaseHeight = dis.readInt();
		GameEngine.smPlayerRating = dis.readInt();
		Toolkit.MusicVolume = dis.readInt();
		Toolkit.SoundEffectVolume = dis.readInt();
		app.Language = dis.readInt();
	}

	/// <summary>
	/// Restarts music only when the resource id changes, so logicUpdate can call it on every frame
	/// without restarting the current track.
	/// </summary>
	private void playMusic(int rid)
	{
		if (rid != mMusic)
		{
			mMusic = rid;
			Toolkit.playMusic(rid, -1);
		}
	}

	private void pause()
	{
		MenusWindowsManager.enterPauseMenu();
		mPaused = true;
	}

	/// <summary>
	/// In the game state, the pause menu freezes the engine while it is open. The engine's result
	/// is then mapped to events: 4 pauses, 5 (GameEngine.NEXT_ACTION_GAME_OVER) goes to results, 6
	/// goes to the computer screen before a boss, 7 goes to the classic win screen, and any other
	/// value raises no event.
	/// </summary>
	public virtual int logicUpdate(int stateId, int deltaTime)
	{
		switch (stateId)
		{
		case MenuIDs_Fields.STATE_GAME:
			if (MenusWindowsManager.isPauseMenuActive())
			{
				return MenusWindowsManager.logicUpdate(deltaTime);
			}
			// The pause menu has just closed: keys held before the pause are dropped and the
			// resume countdown is started.
			if (mPaused)
			{
				mPaused = false;
				GameEngine.resetKeys();
				GameEngine.smMenuPauseTimer = RESUME_COUNTDOWN;
			}
			int action = GameEngine.logicUpdate(deltaTime);
			// Zeroed after every engine update, so each update starts with no pending action.
			GameEngine.smNextAction = 0;
			// Called on every frame, so a change of GameEngine.smSelectedIngameMusic during play
			// is picked up at once.
			playMusic(GameEngine.smSelectedIngameMusic);
			switch (action)
			{
			case 4:
				pause();
				break;
			case 5:
				return MenuIDs_Fields.EVENT_GO_TO_RESULTS;
			case 6:
				return MenuIDs_Fields.EVENT_GO_TO_COMPUTER_BEFORE_BOSS;
			case 7:
				return MenuIDs_Fields.EVENT_GO_TO_COMPUTER_CLASSIC_WON;
			}
			return FlowHandler_Fields.NO_EVENT;
		case MenuIDs_Fields.STATE_COMPUTER:
			return mComputerScreen.logicUpdate(deltaTime);
		case MenuIDs_Fields.STATE_GAME_MENUS:
			return MenusWindowsManager.logicUpdate(deltaTime);
		// mStateTimer starts from 0 on entry; for example, with 40 per frame and a duration of
		// 2000, the event is raised on the 50th frame.
		case MenuIDs_Fields.STATE_SPLASH:
			mStateTimer += deltaTime;
			return mStateTimer >= Statics.WELBETIX_LOGO_DURATION ? FlowHandler_Fields.DEFAULT_EVENT : FlowHandler_Fields.NO_EVENT;
		case MenuIDs_Fields.STATE_EPILEPSY_WARNING:
			mStateTimer += deltaTime;
			return mStateTimer >= Statics.DISCLAIMER_DISPLAY_TIME ? FlowHandler_Fields.DEFAULT_EVENT : FlowHandler_Fields.NO_EVENT;
		}
		// There is no licence manager: its states pass straight through.
		return FlowHandler_Fields.DEFAULT_EVENT;
	}

	public virtual void switchState(int oldStateId, int newStateId, MenuObject newMenu)
	{
		// mState and mStateTimer are left untouched here, so the current state keeps running where
		// it was.
		if (oldStateId == -1 && newStateId == mState)
		{
			// Re-entered after a language change: the texts held here again, the screen as it is.
			VisualEngine.initPowerUpNames();
			ComputerScreenMenu.resetButtons();
			return;
		}
		// Every other transition restarts the state timer from 0.
		mState = newStateId;
		mStateTimer = 0;
		switch (newStateId)
		{
		case MenuIDs_Fields.STATE_GAME:
			mPaused = false;
			switch (mLastEvent)
			{
			// New classic run: level 0, full continues, and the lives resetGame leaves in
			// GameEngine.smLives become the classic lives; the score starts at 0.
			case MenuIDs_Fields.EVENT_AI_START_NEW_CLASSIC:
				GameEngine.sm_currentLevel = 0;
				sm_numOfContinues = Tuner.NUM_OF_CONTINUES;
				GameEngine.resetGame();
				GameEngine.sm_classicModeLives = GameEngine.smLives;
				GameEngine.sm_classicModeScore = 0;
				break;
			case MenuIDs_Fields.EVENT_AI_CONTINUE_CLASSIC:
				// The saved lives and score are written after resetGame, so they, and not what
				// resetGame leaves, are in play.
				GameEngine.resetGame();
				GameEngine.smLives = GameEngine.sm_classicModeLives;
				GameEngine.smPoints = GameEngine.sm_classicModeScore;
				break;
			case MenuIDs_Fields.EVENT_AI_START_REVOLUTION:
				GameEngine.resetRevolution();
				GameEngine.resetGame();
				break;
			case MenuIDs_Fields.EVENT_AI_CONTINUE_REVOLUTION:
				// Lives, score, broken bricks and tower base height are restored from the saved
				// revolution progress.
				GameEngine.resetGame();
				GameEngine.smLives = GameEngine.sm_ultimateModeLives;
				GameEngine.smPoints = GameEngine.sm_ultimateModeScore;
				GameEngine.smCurrentBrokenBricks = GameEngine.sm_ultimateModeCurrentBrokenBricks;
				GameEngine.smTowerBaseHeight = GameEngine.sm_ultimateModeTowerBaseHeight;
				break;
			case MenuIDs_Fields.EVENT_AI_START_TIME_ATTACK:
				GameEngine.resetGame();
				GameEngine.sm_timeAttackTimer = 0;
				break;
			}
			// A classic level is built from sm_currentLevel before the engine is reset to the
			// screen size. Any other mLastEvent gets no mode-specific setup.
			if (GameEngine.sm_currentGameMode == GAME_MODE_CLASSIC)
			{
				GameEngine.setupClassicModeLevel(GameEngine.sm_currentLevel);
			}
			GameEngine.reset(Toolkit.ScreenWidth, Toolkit.ScreenHeight);
			GameEngine.smNextAction = 0;
			GameEngine.setCurrentMusic();
			GameEngine.startGame();
			playMusic(GameEngine.smSelectedIngameMusic);
			break;
		case MenuIDs_Fields.STATE_COMPUTER:
			// Resources are loaded before initialize, which takes the mode set by the last
			// eventOccurred together with the current game mode.
			mComputerScreen.loadResources();
			mComputerScreen.initialize(mComputerMode, GameEngine.sm_currentGameMode);
			break;
		case MenuIDs_Fields.STATE_GAME_MENUS:
			MenusWindowsManager.enterMainMenu();
			playMusic(ResourceIDs_Fields.RID_SND_TITLE);
			break;
		case MenuIDs_Fields.STATE_EPILEPSY_WARNING:
			// The warning text is wrapped to the screen width minus 40; doDraw draws these lines.
			mWarningLines = MenuObject.splitString(Toolkit.getText(302), smTextImageFont, Toolkit.ScreenWidth - 40);
			break;
		}
	}

	/// <summary>
	/// Game-over and game-continues are exact opposites; any other branch id is false.
	/// </summary>
	public virtual bool evaluateBranchCondition(int branchId)
	{
		switch (branchId)
		{
		case MenuIDs_Fields.STATE_BRANCH_GAME_OVER:
			return GameEngine.smIsGameOver;
		case MenuIDs_Fields.STATE_BRANCH_GAME_CONTINUES:
			return !GameEngine.smIsGameOver;
		}
		return false;
	}

	public virtual void eventOccurred(int stateId, int eventId)
	{
		// Stored for every event, including ones with no case below, because switchState reads it.
		mLastEvent = eventId;
		switch (eventId)
		{
		case MenuIDs_Fields.EVENT_START_TIME_ATTACK:
			GameEngine.sm_currentGameMode = GAME_MODE_TIME_ATTACK;
			// Time attack starts easy and grows harder with its time (GameEngine.timeAttackLevelScroll).
			GameEngine.sm_difficulty = GameEngine.DIFFICULTY_EASY;
			mComputerMode = ComputerScreenMenu.COMPUTER_MODE_START_GAME;
			break;
		case MenuIDs_Fields.EVENT_START_CLASSIC:
			GameEngine.sm_currentGameMode = GAME_MODE_CLASSIC;
			// A run stopped between levels goes on while it has continues (none in the trial).
			mComputerMode = GameEngine.sm_classicModeScore != 0 && sm_numOfContinues > 0 ? ComputerScreenMenu.COMPUTER_MODE_CONTINUE_FROM_MENU : ComputerScreenMenu.COMPUTER_MODE_START_GAME;
			break;
		case MenuIDs_Fields.EVENT_START_REVOLUTION:
			GameEngine.sm_currentGameMode = GAME_MODE_ULTIMATE;
			mComputerMode = GameEngine.noContinueRevolution() ? ComputerScreenMenu.COMPUTER_MODE_START_GAME : ComputerScreenMenu.COMPUTER_MODE_CONTINUE_FROM_MENU;
			break;
		case MenuIDs_Fields.EVENT_EXIT_TO_MAIN_MENU:
			saveGame();
			break;
		case MenuIDs_Fields.EVENT_GO_TO_RESULTS:
			// Only a completed revolution segment goes on; everything else ends the game.
			mComputerMode = GameEngine.sm_segmentCompleted ? ComputerScreenMenu.COMPUTER_MODE_CONTINUE_GAME : ComputerScreenMenu.COMPUTER_MODE_GAME_OVER;
			mComputerScreen.updateAfterGame();
			saveGame();
			break;
		case MenuIDs_Fields.EVENT_GO_TO_COMPUTER_BEFORE_BOSS:
			mComputerMode = ComputerScreenMenu.COMPUTER_MODE_CLASSIC_BEFORE_BOSS;
			// Saved without updateAfterGame, because the classic run goes on after the boss
			// screen.
			saveGame();
			break;
		case MenuIDs_Fields.EVENT_GO_TO_COMPUTER_CLASSIC_WON:
			mComputerMode = ComputerScreenMenu.COMPUTER_MODE_CLASSIC_WON;
			mComputerScreen.updateAfterGame();
			saveGame();
			break;
		}
	}

	public virtual void doDraw(int stateId, Graphics g)
	{
		switch (stateId)
		{
		case MenuIDs_Fields.STATE_GAME:
			// The pause menu is drawn over the game picture, not in place of it.
			VisualEngine.doDraw(g);
			if (MenusWindowsManager.isPauseMenuActive())
			{
				MenusWindowsManager.doDraw(g);
			}
			break;
		case MenuIDs_Fields.STATE_COMPUTER:
			mComputerScreen.doDraw(g);
			break;
		case MenuIDs_Fields.STATE_GAME_MENUS:
			MenusWindowsManager.doDraw(g);
			break;
		case MenuIDs_Fields.STATE_SPLASH:
			g.drawImage(mWelbetixLogo, 0, 0, Graphics.LEFT | Graphics.TOP);
			break;
		case MenuIDs_Fields.STATE_EPILEPSY_WARNING:
			g.setColor(0);
			g.fillRect(0, 0, Toolkit.ScreenWidth, Toolkit.ScreenHeight);
			// The title is centred at y 20 and the lines start at y 70, one font height apart;
			// with a height of 12, the third line is at 70 + 2 × 12 = 94.
			smTitleBarImageFont.drawString(g, Toolkit.getText(301), Toolkit.ScreenWidth >> 1, 20, Graphics.HCENTER | Graphics.TOP);
			for (int i = 0; i < mWarningLines.Length; i++)
			{
				smTextImageFont.drawString(g, mWarningLines[i], Toolkit.ScreenWidth >> 1, 70 + i * smTextImageFont.Height, Graphics.HCENTER | Graphics.TOP);
			}
			break;
		}
	}

	public virtual void drawMenu(int menuId, Graphics g, MenuObject menu)
	{
		menu.doDraw(g);
	}

	public virtual void keyEventOccurred(int stateId, int keyCode, int eventType)
	{
		switch (stateId)
		{
		case MenuIDs_Fields.STATE_GAME:
			// The pause menu takes all keys while open. A release of key code -7 opens it; every
			// other key goes to the engine.
			if (MenusWindowsManager.isPauseMenuActive())
			{
				MenusWindowsManager.keyEventOccurred(keyCode, eventType);
			}
			else if (keyCode == -7 && eventType == Toolkit.EVENT_KEY_RELEASED)
			{
				pause();
			}
			else
			{
				GameEngine.keyEventOccurred(keyCode, eventType);
			}
			break;
		case MenuIDs_Fields.STATE_COMPUTER:
			mComputerScreen.keyEventOccurred(keyCode, eventType);
			break;
		case MenuIDs_Fields.STATE_GAME_MENUS:
			MenusWindowsManager.keyEventOccurred(keyCode, eventType);
			break;
		}
	}

	public virtual void pointerEventOccurred(int stateId, int x, int y, int eventType)
	{
		switch (stateId)
		{
		case MenuIDs_Fields.STATE_GAME:
			// Touches go to the pause menu while it is open, and to the engine otherwise.
			if (MenusWindowsManager.isPauseMenuActive())
			{
				MenusWindowsManager.pointerEventOccurred(x, y, eventType);
			}
			else
			{
				GameEngine.pointerEventOccurred(x, y, eventType);
			}
			break;
		case MenuIDs_Fields.STATE_COMPUTER:
			mComputerScreen.pointerEventOccurred(x, y, eventType);
			break;
		case MenuIDs_Fields.STATE_GAME_MENUS:
			MenusWindowsManager.pointerEventOccurred(x, y, eventType);
			break;
		}
	}

	public virtual void accelEventOccurred(int stateId, float x, float y, float z)
	{
		// Tilt input reaches the engine only in the game state and is ignored elsewhere.
		if (stateId == MenuIDs_Fields.STATE_GAME)
		{
			GameEngine.accellEventOccurred(x, y, z);
		}
	}

	public virtual String processText(int menuId, int tid, int index)
	{
		// menuId and index are ignored; the text depends on tid alone.
		return Toolkit.getText(tid);
	}

	/// <summary>
	/// The framework's hooks for grouping, loading and history are answered with fixed values: no
	/// child groups, no loading work, nothing kept in history.
	/// </summary>
	public virtual bool isChildGroup(int parentGroupId, int childGroupId)
	{
		return false;
	}

	public virtual int getStateGroupLoadingCount(int groupId)
	{
		return 0;
	}

	public virtual int getStateLoadingCount(int stateId)
	{
		return 0;
	}

	public virtual int getVelronoLoadingPercentage(int state)
	{
		return 0;
	}

	public virtual void setLoading(int state, bool loading)
	{
	}

	public virtual void loadStateGroup(int groupId, int step)
	{
	}

	public virtual void loadState(int stateId, int step)
	{
	}

	public virtual void unloadStateGroup(int groupId, int nextGroupId)
	{
	}

	public virtual void unloadState(int stateId, int nextStateId)
	{
	}

	public virtual bool shouldStoreStateToHistory(int stateId)
	{
		return false;
	}

	public virtual void pauseGame()
	{
		// Only pauses during play and when the pause menu is not already up, so pause() is never
		// entered twice for one pause.
		if (mState == MenuIDs_Fields.STATE_GAME && !MenusWindowsManager.isPauseMenuActive())
		{
			pause();
		}
	}

	public virtual void screenSizeChanged()
	{
	}

	public virtual void licenseManagerActivated()
	{
	}

	public virtual void processMenu(int menuId, MenuObject menu, int phase)
	{
	}

	public virtual bool isMenuNeeded(int menuId)
	{
		// Every menu is reported as needed.
		return true;
	}

	public virtual void menuSetScreen(int menuId, MenuObject menu, int type, int maxItemCount, int alignment)
	{
		menu.setScreen(type, maxItemCount, alignment);
	}

	public virtual void menuSetTitleBarDvc(int menuId, MenuObject menu, String text, SpriteObject icon, int alignment)
	{
		menu.setTitleBarDvc(text, icon, alignment);
	}

	public virtual void menuSetTitleBar(int menuId, MenuObject menu, String text, Image icon, int alignment)
	{
		menu.setTitleBar(text, icon, alignment);
	}

	public virtual void menuSetSoftkey(int menuId, MenuObject menu, int softkeyID, int which)
	{
		menu.setSoftkey(softkeyID, which);
	}

	public virtual void menuSetItem(int menuId, MenuObject menu, int index, int type, String text, SpriteObject iconsDvc, Image[] icons, int @event)
	{
		// The sprite variant is used only when the image array is null and a sprite is given;
		// otherwise the image variant is used, even when both are null.
		if (icons == null && iconsDvc != null)
		{
			menu.setItemDvc(index, type, text, iconsDvc, @event);
		}
		else
		{
			menu.setItem(index, type, text, icons, @event);
		}
	}

	public virtual void menuSetSwitchItem(int menuId, MenuObject menu, int index, String text, SpriteObject iconDvc, Image[] icon, String[] switchTexts, SpriteObject switchIconsDvc, Image[] switchIcons, int @event)
	{
		// Same choice between the sprite and the image variant as in menuSetItem.
		if (icon == null && iconDvc != null)
		{
			menu.setSwitchItemDvc(index, text, iconDvc, switchTexts, switchIconsDvc, @event);
		}
		else
		{
			menu.setSwitchItem(index, text, icon, switchTexts, switchIcons, @event);
		}
	}

	public virtual void menuSetSliderItem(int menuId, MenuObject menu, int index, String text, SpriteObject iconDvc, Image[] icon, int defaultValue, int maxValue, int @event)
	{
		// Same choice between the sprite and the image variant as in menuSetItem.
		if (icon == null && iconDvc != null)
		{
			menu.setSliderItemDvc(index, text, iconDvc, defaultValue, maxValue, @event);
		}
		else
		{
			menu.setSliderItem(index, text, icon, defaultValue, maxValue, @event);
		}
	}

	public virtual void menuSetInputItem(int menuId, MenuObject menu, int index, int inputType, String text, String label, SpriteObject iconsDvc, Image[] icons, int maxLength, int @event)
	{
		// Same choice between the sprite and the image variant as in menuSetItem.
		if (icons == null && iconsDvc != null)
		{
			menu.setInputItemDvc(index, inputType, text, label, iconsDvc, maxLength, @event);
		}
		else
		{
			menu.setInputItem(index, inputType, text, label, icons, maxLength, @event);
		}
	}

	public virtual void menuSetStyle(int menuId, MenuObject menu, int style)
	{
		menu.Style = style;
	}

	public virtual void menuSetSize(int menuId, MenuObject menu)
	{
		// Every menu is sized to the full screen.
		menu.setSize(Toolkit.ScreenWidth, Toolkit.ScreenHeight);
	}

	public virtual void drawLoadingScreen(Graphics g, int loadingPercentage, int loadingGroup)
	{
	}
}
