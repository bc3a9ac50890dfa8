/*
 * Runs the screen flow as a state machine read from a binary resource. States are numbered with
 * menu screens first, then game screens, then branch states, and event ids map through a table to
 * target states. logicUpdate either performs a pending state change or collects events from the
 * handler and the active menu; processEvent turns each event into mNextState and keeps a
 * back-navigation history. changeState unloads the old state and its group, then spreads group,
 * state and menu loading over successive updates in slices of about 100 ms, followed by an extra
 * Velrono phase, before activating the new state. While loading, input is dropped and drawing goes
 * to the loading screen.
 */
using System;
using evdelix;
using Image = evdelix.javax.microedition.lcdui.Image;

public class FlowProcessor
{
    /// <summary>
    /// Value that LoadingPercentage returns when no load is in progress.
    /// </summary>
    public const int NO_LOADING = -1;
    /// <summary>
    /// -1 marks both "no pending state" and "no current state". The same value in mStateGroups
    /// means a state belongs to no group.
    /// </summary>
    private const int NO_STATE_CHANGE = -1;
    private FlowHandler mFlowHandler;
    /// <summary>
    /// The raw flow resource is kept after initialization because menus, game screens and branches
    /// are parsed from it on demand, using mStateOffsets.
    /// </summary>
    private sbyte[] mFlowBinary;
    /// <summary>
    /// Indexed by event id, it gives the target state for that event; -1 means the event changes no
    /// state.
    /// </summary>
    private short[] mEventTargets;
    /// <summary>
    /// Byte offset in mFlowBinary of each state's record, indexed by state number.
    /// </summary>
    private short[] mStateOffsets;
    /// <summary>
    /// Group number of each state, indexed by state number. Leaving a group unloads it together
    /// with all of its cached menus.
    /// </summary>
    private sbyte[] mStateGroups;
    private MenuObject mCurrentMenu;
    private short[] mCurrentGameScreen;
    private short[] mCurrentBranch;
    private MenuObject[] mLoadedMenus;
    /// <summary>
    /// For each menu, a flat list of (softkey, event) pairs, or null when the menu defines no
    /// softkey events.
    /// </summary>
    private short[][] mMenuSoftkeyEvents;
    private short[][] mLoadedGameScreens;
    private short[][] mLoadedBranches;
    private int mMenuScreenCount;
    private int mGameScreenStartIndex;
    private int mGameScreenCount;
    private int mBranchStartIndex;
    private bool mGoingForward;
    private bool mStoreStateToHistory;
    /// <summary>
    /// Stack of states that BACK_EVENT returns to. It is sized to the total number of states, and
    /// mStateHistoryPointer is the number of valid entries.
    /// </summary>
    private short[] mStateHistory;
    private int mStateHistoryPointer;
    private bool mLoading;
    /// <summary>
    /// Total steps in the current loading phase. In the main phase this is group steps plus state
    /// steps plus menus; in the Velrono phase it is the additional count reported by
    /// VelronoUtilities.
    /// </summary>
    private int mMaxLoadingCount;
    private int mLoadingCounter;
    private int mStateGroupLoadingCount;
    private int mStateLoadingCount;
    /// <summary>
    /// Share of the loading bar, in percent, kept for the Velrono phase. The main phase fills the
    /// remaining 100 minus this value.
    /// </summary>
    private int mVelronoLoadingPercentage;
    private bool mVelronoLoading;
    /// <summary>
    /// Ids of the menus to build during the current load, consumed after all group and state steps.
    /// </summary>
    private short[] mMenusToLoad;
    /// <summary>
    /// Last selected item of each menu, so that going back can restore it.
    /// </summary>
    private sbyte[] mMenuSelectedItems;
    /// <summary>
    /// When this is not -1, doDraw shows it instead of the computed percentage. changeState sets it
    /// to 0 at the start of each load.
    /// </summary>
    private static int mLoadingPct;
    public virtual int LoadingPercentage
    {
        get
        {
            if (mLoading)
            {
                // Integer progress of the current phase only. Example: counter 3 of 12 gives 25.
                // The Velrono phase restarts the counter, so this value restarts from 0 there.
                return mLoadingCounter * 100 / mMaxLoadingCount;
            }
            return FlowProcessor.NO_LOADING;
        }
    }
    /// <summary>
    /// Both start as "none". initializeFlow then stores the initial state in mNextState, so the
    /// first logicUpdate performs the first change.
    /// </summary>
    private int mCurrentState = NO_STATE_CHANGE;
    private int mNextState = NO_STATE_CHANGE;
    public FlowProcessor(int menuBinaryRid, FlowHandler flowHandler)
    {
        this.initializeFlow(menuBinaryRid, flowHandler);
    }
    /// <summary>
    /// A pending state change takes the whole tick, with no handler or menu update. Otherwise the
    /// handler's event is processed first and the menu is updated afterwards in the same tick, so
    /// an event from the menu can replace a change the handler requested.
    /// </summary>
    public virtual void logicUpdate(int deltaTime)
    {
        if (mNextState != NO_STATE_CHANGE)
        {
            this.changeState();
            return;
        }
        int nextEvent = mFlowHandler.logicUpdate(mCurrentState, deltaTime);
        this.processEvent(nextEvent);

        if (mCurrentMenu != null)
        {
            // A menu result of {1, e} is an item event e. A result of {0, k} means softkey k was
            // used.
            int[] menuEvent = mCurrentMenu.logicUpdate(deltaTime);
            // The selection is saved every tick, so a later return to this menu can restore it.
            // mCurrentMenu is set only for menu states, so mCurrentState indexes a menu here.
            mMenuSelectedItems[mCurrentState] = (sbyte)mCurrentMenu.SelectedItem;

            if (menuEvent != null)
            {
                if (menuEvent[0] == 1)
                {
                    this.processEvent(menuEvent[1]);
                }
                else if (menuEvent[0] == 0)
                {
                    bool processed = false;
                    short[] softkeyEvents = mMenuSoftkeyEvents[mCurrentState];

                    if (softkeyEvents != null)
                    {
                        int i = 0;

                        // The list is read two entries at a time. Every pair whose softkey matches
                        // is processed; there is no break after the first match.
                        while (i < softkeyEvents.Length)
                        {
                            int softkey = softkeyEvents[i++];
                            int eventNumber = softkeyEvents[i++];

                            if (softkey == menuEvent[1])
                            {
                                this.processEvent(eventNumber);
                                processed = true;
                            }

                        }
                    }

                    // A softkey with no configured event falls back to the default handling, where
                    // a back-type key triggers BACK_EVENT.
                    if (!processed)
                    {
                        this.processSoftkeyEvent(menuEvent[1]);
                    }
                }
            }
        }
    }
    public virtual void doDraw(evdelix.javax.microedition.lcdui.Graphics g)
    {
        if (mLoading)
        {
            // Example with mVelronoLoadingPercentage = 20: the main phase uses 80 percent, so
            // counter 2 of 8 gives (2+1)*80/8 = 30. In the Velrono phase, counter 5 of 10 gives 80
            // + 5*20/10 = 90.
            int baseLoadingPercentage = 100 - mVelronoLoadingPercentage;
            int loadingPercentage;

            if (mVelronoLoading)
            {
                loadingPercentage = baseLoadingPercentage + mLoadingCounter * mVelronoLoadingPercentage / mMaxLoadingCount;
            }
            else
            {
                loadingPercentage = (mLoadingCounter + 1) * baseLoadingPercentage / mMaxLoadingCount;
                loadingPercentage = System.Math.Min(100, loadingPercentage);
            }
            if (mLoadingPct != -1)
            {
                loadingPercentage = mLoadingPct;
            }
            // During loading, the handler is asked to draw a loading screen only when the target
            // state is 1. For other targets nothing is drawn while loading.
            if (mNextState == 1)
            {
                if (mVelronoLoading)
                {
                    mFlowHandler.drawLoadingScreen(g, loadingPercentage, mNextState);
                }
                else
                {
                    mFlowHandler.drawLoadingScreen(g, loadingPercentage, mNextState);
                }
            }
        }
        else
        {
            // The handler draws the state first, and the menu is drawn on top of it.
            mFlowHandler.doDraw(mCurrentState, g);
            if (mCurrentMenu != null)
            {
                mFlowHandler.drawMenu(mCurrentState, g, mCurrentMenu);
            }
        }
    }
    public virtual void keyEventOccurred(int keyCode, int eventType)
    {
        // All input is ignored while loading. Otherwise the menu sees each event before the
        // handler.
        if (!mLoading)
        {
            if (mCurrentMenu != null)
            {
                mCurrentMenu.keyEventOccurred(keyCode, eventType);
            }
            if (mFlowHandler != null)
            {
                mFlowHandler.keyEventOccurred(mCurrentState, keyCode, eventType);
            }
        }
    }
    public virtual void pointerEventOccurred(int x, int y, int eventType)
    {
        if (!mLoading)
        {
            if (mCurrentMenu != null)
            {
                mCurrentMenu.pointerEventOccurred(x, y, eventType);
            }
            if (mFlowHandler != null)
            {
                mFlowHandler.pointerEventOccurred(mCurrentState, x, y, eventType);
            }
        }
    }
    public virtual void accelEventOccurred(float x, float y, float z)
    {
        if (!mLoading && mFlowHandler != null)
        {
            mFlowHandler.accelEventOccurred(mCurrentState, x, y, z);
        }
    }
    /// <summary>
    /// Releases every cached menu and makes the current state re-enter from scratch. A pending
    /// change is kept; otherwise the current state becomes the next state. Clearing mCurrentState
    /// makes changeState skip unloading, and clearing mLoading abandons any load in progress, so
    /// the next update rebuilds the menus it needs.
    /// </summary>
    private void clearMenuCache()
    {
        for (int i = mMenuScreenCount - 1; i >= 0; i--)
        {
            this.removeFromMenuCache(i);
        }
        if (mNextState == NO_STATE_CHANGE)
        {
            mNextState = mCurrentState;
        }

        mCurrentState = NO_STATE_CHANGE;
        mLoading = false;
    }
    /// <summary>
    /// Menus are rebuilt so that their texts are fetched again through processText.
    /// </summary>
    public virtual void languageChanged()
    {
        this.clearMenuCache();
    }
    public virtual void pause()
    {
        mFlowHandler.pauseGame();
        // The menu is made visible again only when one is shown and no load is running.
        if (mCurrentMenu != null && !mLoading)
        {
            mCurrentMenu.setVisible();

        }
    }
    public virtual void screenSizeChanged()
    {
        // Menus are dropped and rebuilt only when a menu is currently shown. Game screens and
        // branches hold no layout, so they are kept.
        if (mCurrentMenu != null)
        {
            this.clearMenuCache();

        }
        // The engine's stored screen size is updated before the handler is told, so the handler
        // reads the new values.
        GameEngine.smScreenHeight = Toolkit.ScreenHeight;
        GameEngine.smScreenWidth = Toolkit.ScreenWidth;
        if (mFlowHandler != null)
        {
            mFlowHandler.screenSizeChanged();

        }
    }
    public virtual void licenseManagerActivated()
    {
        mFlowHandler.licenseManagerActivated();
    }
    /// <summary>
    /// Parses the flow header. Byte 0 is the event-target count and byte 1 is skipped. Then come
    /// big-endian 16-bit targets, one more skipped byte, and the menu, game-screen and branch
    /// counts. After that come one group byte per state, a big-endian 16-bit record offset per
    /// state, and finally the initial state. Game screens and branches are parsed now; menus are
    /// built later, during loading.
    /// </summary>
    private void initializeFlow(int rid, FlowHandler flowHandler)
    {
        int eventTargetCount;
        int totalStates;
        int i;

        mFlowHandler = flowHandler;
        mFlowBinary = Toolkit.getResourceBytes(rid);
        eventTargetCount = mFlowBinary[0] & 255;
        int pos = 2;
        mEventTargets = new short[eventTargetCount];

        for (i = 0; i < eventTargetCount; i++)
            mEventTargets[i] = (short)(((mFlowBinary[pos++] & 255) << 8) | (mFlowBinary[pos++] & 255));
        // Skips the byte that separates the event table from the screen counts.
        pos++;
        mMenuScreenCount = mFlowBinary[pos++] & 255;
        mGameScreenStartIndex = mMenuScreenCount;
        mGameScreenCount = mFlowBinary[pos++] & 255;
        mBranchStartIndex = mGameScreenStartIndex + mGameScreenCount;

        int specialScreensCount = mFlowBinary[pos++] & 255;

        totalStates = mMenuScreenCount + mGameScreenCount + specialScreensCount;
        mStateGroups = new sbyte[totalStates];
        for (i = 0; i < totalStates; i++)
            mStateGroups[i] = mFlowBinary[pos++];
        mStateOffsets = new short[totalStates];
        for (i = 0; i < totalStates; i++)
            mStateOffsets[i] = (short)(((mFlowBinary[pos++] & 255) << 8) | (mFlowBinary[pos++] & 255));
        // The initial state is stored as pending, so the first logicUpdate loads and activates it
        // with no state to unload.
        mNextState = mFlowBinary[pos] & 255;
        mLoadedMenus = new MenuObject[mMenuScreenCount];
        mMenuSoftkeyEvents = new short[mMenuScreenCount][];
        mLoadedGameScreens = new short[mGameScreenCount][];
        mLoadedBranches = new short[specialScreensCount][];
        mMenuSelectedItems = new sbyte[mMenuScreenCount];
        int nextStateNumber = mMenuScreenCount;

        for (int n = 0; n < mGameScreenCount; n++)
        {
            this.loadGameScreen(nextStateNumber);
            nextStateNumber++;
        }

        for (int n2 = 0; n2 < specialScreensCount; n2++)
        {
            this.loadBranch(nextStateNumber);
            nextStateNumber++;
        }

        // History capacity equals the total number of states.
        mStateHistory = new short[mMenuScreenCount + specialScreensCount + mGameScreenCount];
        mStateHistoryPointer = 0;
        mStoreStateToHistory = false;
    }
    /// <summary>
    /// Loops while a change is pending, so a branch state that picks a target right away is
    /// followed in the same call. It returns early when loading starts and after each loading
    /// slice. Then, on later updates with mLoading set, it continues the load until done and
    /// finally switches state.
    /// </summary>
    private void changeState()
    {
        while (mNextState != FlowProcessor.NO_STATE_CHANGE)
        {
            if (!mLoading)
            {
                // With no current state, the current group is -1, so nothing is unloaded and the
                // next group counts as new.
                int currentMenuId = mCurrentState == FlowProcessor.NO_STATE_CHANGE ? FlowProcessor.NO_STATE_CHANGE : mStateGroups[mCurrentState];
                int currentStateGroup = currentMenuId;
                int nextStateGroup = mStateGroups[mNextState];

                if (mCurrentState != FlowProcessor.NO_STATE_CHANGE)
                {
                    if (currentStateGroup != FlowProcessor.NO_STATE_CHANGE)
                    {
                        // Leaving a group for another group that is not its child unloads the
                        // group and releases all of its cached menus. A child group keeps the
                        // parent loaded.
                        if (currentStateGroup != nextStateGroup && !mFlowHandler.isChildGroup(currentStateGroup, nextStateGroup))
                        {
                            mFlowHandler.unloadStateGroup(currentStateGroup, nextStateGroup);
                            int stateIndex = mStateGroups.Length;

                            while (--stateIndex >= 0)
                            {
                                if (mStateGroups[stateIndex] == currentStateGroup && this.isMenuState(stateIndex))
                                {
                                    this.removeFromMenuCache(stateIndex);
                                }
                            }
                        }
                    }
                    else if (this.isMenuState(mCurrentState))
                    {
                        this.removeFromMenuCache(mCurrentState);
                    }
                    mFlowHandler.unloadState(mCurrentState, mNextState);
                    this.deactivateState();
                }
                mStateGroupLoadingCount = 0;
                // Entering a different group collects every menu of that group not yet built. Its
                // group loading steps are skipped only when returning from a child group to a
                // parent that is still loaded.
                if (nextStateGroup != FlowProcessor.NO_STATE_CHANGE && nextStateGroup != currentStateGroup)
                {
                    if (!mFlowHandler.isChildGroup(nextStateGroup, currentStateGroup))
                    {
                        mStateGroupLoadingCount = mFlowHandler.getStateGroupLoadingCount(nextStateGroup);
                    }
                    int menusToLoadCount = 0;

                    for (int i = 0; i < mStateGroups.Length; i++)
                    {
                        if (mStateGroups[i] == nextStateGroup && this.isMenuState(i) && mLoadedMenus[i] == null)
                        {
                            menusToLoadCount++;
                        }
                    }
                    mMenusToLoad = new short[menusToLoadCount];
                    int menusToLoad = 0;

                    for (int i2 = 0; i2 < mStateGroups.Length; i2++)
                    {
                        if (mStateGroups[i2] == nextStateGroup && this.isMenuState(i2) && mLoadedMenus[i2] == null)
                        {
                            mMenusToLoad[menusToLoad++] = (short)i2;
                        }
                    }
                }
                else
                {
                    // Within the same group, or for a state with no group, only the target menu is
                    // built, and only if it is not cached.
                    int nextMenu = mNextState;
                    if (this.isMenuState(nextMenu) && mLoadedMenus[nextMenu] == null)
                    {

                        mMenusToLoad = new short[1] { (short)nextMenu };
                    }
                    else
                    {
                        mMenusToLoad = new short[0];
                    }
                }
                mStateLoadingCount = mFlowHandler.getStateLoadingCount(mNextState);
                // If every count is zero, no loading screen is shown. Control falls through to the
                // switch in this same pass.
                mMaxLoadingCount = mStateGroupLoadingCount + mStateLoadingCount + mMenusToLoad.Length;
                mVelronoLoadingPercentage = mFlowHandler.getVelronoLoadingPercentage(mNextState);
                if (mMaxLoadingCount > 0)
                {
                    // The handler is told loading has started, and soft keys are removed for the
                    // duration. The first load step runs on the next update.
                    mFlowHandler.setLoading(mNextState, true);
                    mLoadingCounter = 0;
                    mLoading = true;
                    mLoadingPct = 0;
                    mVelronoLoading = false;
                    Toolkit.removeAllSoftKeys();
                    return;
                }
            }
            else
            {
                if (mLoadingCounter < mMaxLoadingCount)
                {
                    // Ticks are 100 ns units, so dividing by 10000 gives milliseconds. Only the
                    // difference between two readings is used.
                    long timeBefore = (System.DateTime.Now.Ticks - 621355968000000000L) / 10000L;
                    int elapsedTime;
                    // Runs load steps until all are done or at least 100 ms have passed. Then it
                    // returns, so frames and the loading screen are drawn between slices.
                    do
                    {
                        if (mVelronoLoading)
                        {
                            VelronoUtilities.loadNext();
                        }
                        else if (mLoadingCounter < mStateGroupLoadingCount)
                        {
                            int groupId = mLoadingCounter;
                            int stateGroupId = mStateGroups[mNextState];
                            mFlowHandler.loadStateGroup(stateGroupId, groupId);
                        }
                        else if (mLoadingCounter < mStateGroupLoadingCount + mStateLoadingCount)
                        {
                            int stateIndex = mLoadingCounter - mStateGroupLoadingCount;
                            mFlowHandler.loadState(mNextState, stateIndex);
                        }
                        else
                        {
                            int menuIndex = mLoadingCounter - mStateGroupLoadingCount - mStateLoadingCount;
                            int menuId = mMenusToLoad[menuIndex];
                            this.loadMenu(menuId);
                        }
                        mLoadingCounter++;
                        elapsedTime = (int)((System.DateTime.Now.Ticks - 621355968000000000L) / 10000L - timeBefore);
                    }
                    while (mLoadingCounter < mMaxLoadingCount && elapsedTime < 100);
                    return;
                }

                // After the main steps finish, a second phase runs the steps VelronoUtilities
                // reports, reusing the counter. Once that phase ends, mVelronoLoading is set, so
                // this is skipped and loading completes.
                if (!mVelronoLoading)
                {
                    mMaxLoadingCount = VelronoUtilities.AdditionalLoadingCount;
                    if (mMaxLoadingCount > 0)
                    {
                        mLoadingCounter = 0;
                        mVelronoLoading = true;
                        return;
                    }
                }
                mFlowHandler.setLoading(mNextState, false);
                mLoading = false;
                WelbeTixMIDlet.Instance.resetTimer();
            }

            // Switches to the new state. If the new state is already in the history, the history
            // is cut back to that entry. Example: history [0,3,5] with pointer 3; entering state 3
            // sets the pointer to 1, leaving only [0].
            int previousState = mCurrentState;
            mCurrentState = mNextState;
            mNextState = FlowProcessor.NO_STATE_CHANGE;
            int historyState = mStateHistoryPointer;

            while (--historyState >= 0)
            {
                if (mStateHistory[historyState] == mCurrentState)
                {
                    mStateHistoryPointer = historyState;
                    break;
                }
            }
            // The state is activated before switchState, so the handler receives the newly shown
            // menu, or null.
            activateState(mCurrentState);
            mFlowHandler.switchState(previousState, mCurrentState, mCurrentMenu);
            // A branch state resolves at once. processBranch sets mNextState, and the loop
            // continues with that target.
            if (mCurrentBranch != null)
            {
                this.processBranch(mCurrentState);
            }
        }

        WelbeTixMIDlet.Instance.resetTimer();
    }
    private void deactivateState()
    {
        // Clears every active-state reference, so only one of menu, game screen or branch is ever
        // set.
        mCurrentMenu = null;
        mCurrentGameScreen = null;
        mCurrentBranch = null;
        Toolkit.removeAllSoftKeys();
    }
    private void activateState(int state)
    {
        // State numbers are ranges: below mMenuScreenCount are menus, the next mGameScreenCount
        // are game screens, and the rest are branches.
        if (state < mMenuScreenCount)
        {
            this.activateMenuScreen(state);
        }
        else if (state < mMenuScreenCount + mGameScreenCount)
        {
            this.activateGameScreen(state);
        }
        else
        {
            this.activateBranch(state);
        }
    }
    private bool isMenuState(int state)
    {
        return state < mMenuScreenCount;
    }
    private bool isGameState(int state)
    {
        return state >= mGameScreenStartIndex && state < mGameScreenStartIndex + mGameScreenCount;
    }
    private void activateMenuScreen(int menuScreenId)
    {
        mCurrentMenu = mLoadedMenus[menuScreenId];
        // Forward navigation starts at the first item. Going back restores the saved selection,
        // with & 255 turning the stored signed byte back into 0..255.
        if (mGoingForward)
        {
            mCurrentMenu.SelectedItem = 0;
        }
        else
        {
            mCurrentMenu.SelectedItem = mMenuSelectedItems[mCurrentState] & 255;
        }
        // The handler is notified both before and after the menu is made visible. Menus then
        // decide whether they enter the history.
        mFlowHandler.processMenu(menuScreenId, mCurrentMenu, FlowHandler_Fields.PROCESS_MENU_BRING_VISIBLE);
        mCurrentMenu.setVisible();
        mFlowHandler.processMenu(menuScreenId, mCurrentMenu, FlowHandler_Fields.PROCESS_MENU_BROUGHT_VISIBLE);
        mStoreStateToHistory = mFlowHandler.shouldStoreStateToHistory(menuScreenId);
    }
    private void activateGameScreen(int gameScreenId)
    {
        // Game screens are parsed at startup, but one is parsed again here if its entry is
        // missing.
        if (mLoadedGameScreens[gameScreenId - mGameScreenStartIndex] == null)
        {
            this.loadGameScreen(gameScreenId);
        }
        mCurrentGameScreen = mLoadedGameScreens[gameScreenId - mGameScreenStartIndex];
        mStoreStateToHistory = mFlowHandler.shouldStoreStateToHistory(gameScreenId);
    }
    private void activateBranch(int branchId)
    {
        if (mLoadedBranches[branchId - mBranchStartIndex] == null)
        {
            this.loadBranch(branchId);
        }
        mCurrentBranch = mLoadedBranches[branchId - mBranchStartIndex];
        // Branches never enter the history, so going back skips over them.
        mStoreStateToHistory = false;
    }
    private void processBranch(int branchId)
    {
        // The record holds two events: the first runs when the handler's condition is true, the
        // second when it is false.
        if (mFlowHandler.evaluateBranchCondition(branchId))
        {
            this.processEvent(mCurrentBranch[0]);
        }
        else
        {
            this.processEvent(mCurrentBranch[1]);
        }
    }
    private int readInt(ref int pos)
    {
        // Reads a big-endian 32-bit value and advances pos by 4. Example: bytes 00 00 01 02 give
        // 258.
        return (mFlowBinary[pos++] & 255) << 24 | (mFlowBinary[pos++] & 255) << 16 | (mFlowBinary[pos++] & 255) << 8 | mFlowBinary[pos++] & 255;
    }
    private int readEventId(ref int pos)
    {
        int eventId = mFlowBinary[pos++] & 255;
        // A byte of 255 means "no event" and becomes -1, which equals NO_EVENT.
        if (eventId == 255)
        {
            eventId = -1;
        }
        return eventId;
    }
    /// <summary>
    /// Builds a menu from its record. The record holds: item count, screen type, screen param,
    /// style, a title text id, one title image entry, a title param, left and right softkey with
    /// event, and then the items. Nothing is built when the handler reports the menu is not needed.
    /// The finished menu is cached in mLoadedMenus.
    /// </summary>
    private void loadMenu(int menuScreenId)
    {
        if (!mFlowHandler.isMenuNeeded(menuScreenId))
        {
            return;
        }
        int pos = mStateOffsets[menuScreenId];
        int itemCount = mFlowBinary[pos++];
        evdelix.java.util.Vector softkeyEvents = new evdelix.java.util.Vector();
        Image[][] imagesContainer = new Image[1][];
        SpriteObject[] animationsContainer = new SpriteObject[1];
        Image[] images;
        SpriteObject animation;
        int eventId;
        int textId;
        string text;

        int screenType = mFlowBinary[pos++];
        int screenParam = mFlowBinary[pos++];
        MenuObject menu = new MenuObject();
        mFlowHandler.processMenu(menuScreenId, menu, FlowHandler_Fields.PROCESS_MENU_NEWLY_CREATED);
        mFlowHandler.menuSetScreen(menuScreenId, menu, screenType, itemCount, screenParam);
        int style = mFlowBinary[pos++];
        mFlowHandler.menuSetStyle(menuScreenId, menu, style);

        textId = this.readInt(ref pos);
        text = mFlowHandler.processText(menuScreenId, textId, -1);
        pos = loadImagesOrAnimations(mFlowBinary, pos, 1, imagesContainer, animationsContainer);
        Image titleImage = imagesContainer[0] == null ? null : imagesContainer[0][0];
        animation = animationsContainer[0];
        int titleParam = mFlowBinary[pos++];
        // A title bar is set only when there is non-empty text or an image. An animation takes
        // precedence over a still image.
        if (text != null && text.Length != 0 || animation != null || titleImage != null)
        {
            if (animation != null)
            {
                mFlowHandler.menuSetTitleBarDvc(menuScreenId, menu, text, animation, titleParam);
            }
            else
            {
                mFlowHandler.menuSetTitleBar(menuScreenId, menu, text, titleImage, titleParam);
            }
        }

        int leftSoftkey = mFlowBinary[pos++];
        int leftSoftkeyEvent = mFlowBinary[pos++] & 255;
        // An event byte of 255 means the softkey has no flow event; the softkey is still set on
        // the menu. Pairs are collected for logicUpdate's softkey lookup.
        if (leftSoftkeyEvent != 255)
        {
            softkeyEvents.addElement(leftSoftkey);
            softkeyEvents.addElement(leftSoftkeyEvent);
        }
        mFlowHandler.menuSetSoftkey(menuScreenId, menu, leftSoftkey, 0);
        int rightSoftkey = mFlowBinary[pos++];
        int rightSoftkeyEvent = mFlowBinary[pos++] & 255;
        if (rightSoftkeyEvent != 255)
        {
            softkeyEvents.addElement(rightSoftkey);
            softkeyEvents.addElement(rightSoftkeyEvent);
        }
        mFlowHandler.menuSetSoftkey(menuScreenId, menu, rightSoftkey, 1);

        for (int item = 0; item < itemCount; item++)
        {
            int itemType = mFlowBinary[pos++];
            // Item layouts. 0 is text, 3 images and an event. 1 is text, 4 images, options with
            // one image each, and an event. 2 is text, 4 images, two slider params and an event. 3
            // is input mode, label, input text, 3 images, length and an event. 4 is text and 1
            // image. Any other type byte adds no item and reads no further bytes.
            switch (itemType)
            {
                case 0:
                    textId = this.readInt(ref pos);
                    text = mFlowHandler.processText(menuScreenId, textId, item);
                    pos = loadImagesOrAnimations(mFlowBinary, pos, 3, imagesContainer, animationsContainer);
                    images = imagesContainer[0];
                    animation = animationsContainer[0];
                    eventId = this.readEventId(ref pos);
                    mFlowHandler.menuSetItem(menuScreenId, menu, item, itemType, text, animation, images, eventId);
                    break;
                case 1:
                    textId = this.readInt(ref pos);
                    text = mFlowHandler.processText(menuScreenId, textId, item);
                    pos = loadImagesOrAnimations(mFlowBinary, pos, 4, imagesContainer, animationsContainer);
                    images = imagesContainer[0];
                    animation = animationsContainer[0];
                    int optionCount = mFlowBinary[pos++];
                    string[] optionTexts = new string[optionCount];
                    for (int option = 0; option < optionCount; option++)
                    {
                        textId = this.readInt(ref pos);
                        optionTexts[option] = mFlowHandler.processText(menuScreenId, textId, item);
                    }
                    pos = loadImagesOrAnimations(mFlowBinary, pos, optionCount, imagesContainer, animationsContainer);
                    Image[] optionImages = imagesContainer[0];
                    SpriteObject optionAnimation = animationsContainer[0];
                    eventId = this.readEventId(ref pos);
                    mFlowHandler.menuSetSwitchItem(menuScreenId, menu, item, text, animation, images, optionTexts, optionAnimation, optionImages, eventId);
                    break;
                case 2:
                    textId = this.readInt(ref pos);
                    text = mFlowHandler.processText(menuScreenId, textId, item);
                    pos = loadImagesOrAnimations(mFlowBinary, pos, 4, imagesContainer, animationsContainer);
                    images = imagesContainer[0];
                    animation = animationsContainer[0];
                    int sliderParam1 = mFlowBinary[pos++] & 255;
                    int sliderParam2 = mFlowBinary[pos++] & 255;
                    eventId = this.readEventId(ref pos);
                    mFlowHandler.menuSetSliderItem(menuScreenId, menu, item, text, animation, images, sliderParam1, sliderParam2, eventId);
                    break;
                case 3:
                    int inputMode = mFlowBinary[pos++] & 255;
                    textId = this.readInt(ref pos);
                    string labelText = mFlowHandler.processText(menuScreenId, textId, item);
                    textId = this.readInt(ref pos);
                    string inputText = mFlowHandler.processText(menuScreenId, textId, item);
                    pos = loadImagesOrAnimations(mFlowBinary, pos, 3, imagesContainer, animationsContainer);
                    images = imagesContainer[0];
                    animation = animationsContainer[0];
                    int inputLength = mFlowBinary[pos++] & 255;
                    eventId = this.readEventId(ref pos);
                    mFlowHandler.menuSetInputItem(menuScreenId, menu, item, inputMode, labelText, inputText, animation, images, inputLength, eventId);
                    break;
                case 4:
                    textId = this.readInt(ref pos);
                    text = mFlowHandler.processText(menuScreenId, textId, item);
                    pos = loadImagesOrAnimations(mFlowBinary, pos, 1, imagesContainer, animationsContainer);
                    images = imagesContainer[0];
                    animation = animationsContainer[0];
                    // Type 4 is passed to the handler as an item of type 1 with no event.
                    mFlowHandler.menuSetItem(menuScreenId, menu, item, 1, text, animation, images, -1);
                    break;
                default:
                    break;
            }
        }

        mFlowHandler.processMenu(menuScreenId, menu, FlowHandler_Fields.PROCESS_MENU_CONTENT_ADDED);
        mFlowHandler.menuSetSize(menuScreenId, menu);
        // Each newly built menu starts at its first item. activateMenuScreen sets the actual
        // selection when the menu is shown.
        menu.SelectedItem = 0;
        mLoadedMenus[menuScreenId] = menu;
        if (softkeyEvents.size() > 0)
        {
            short[] events = new short[softkeyEvents.size()];
            for (int i = 0; i < softkeyEvents.size(); i++)
            {
                // The Vector stores boxed values, so each one is unboxed to int before narrowing
                // to short.
                events[i] = (short)(int)softkeyEvents.elementAt(i);
            }
            mMenuSoftkeyEvents[menuScreenId] = events;
        }
    }
    /// <summary>
    /// Reads count image entries of five bytes each: a big-endian 32-bit resource id and a type
    /// byte. It returns the position after them, for example 15 bytes further for count 3. The
    /// one-element containers act as out parameters. Both stay null when every id is RID_INVALID.
    /// If any entry is an animation type, all the ids form one animation and no images are
    /// returned.
    /// </summary>
    private static int loadImagesOrAnimations(sbyte[] data, int in_Renamed, int count, Image[][] imagesContainer, SpriteObject[] animationsContainer)
    {
        const int NORMAL = 0;
        const int DVC = 1;
        const int ANIMATION = 2;
        const int ANIMATION_DVC = 3;

        imagesContainer[0] = null;
        animationsContainer[0] = null;
        int[] imgIds = new int[count];
        sbyte[] imgTypes = new sbyte[count];
        bool isAnimation = false;
        bool foundValid = false;

        for (int i = 0; i < count; i++)
        {
            imgIds[i] = (data[in_Renamed++] & 255) << 24 | (data[in_Renamed++] & 255) << 16 | (data[in_Renamed++] & 255) << 8 | data[in_Renamed++] & 255;
            foundValid |= !(imgIds[i] == ResourceIDs_Fields.RID_INVALID);
            imgTypes[i] = data[in_Renamed++];
            isAnimation |= imgTypes[i] == ANIMATION || imgTypes[i] == ANIMATION_DVC;
        }
        if (foundValid)
        {
            if (isAnimation)
            {
                animationsContainer[0] = ResourceManager.getAnimationWithRids(imgIds);
            }
            else
            {
                imagesContainer[0] = new Image[count];

                for (int i = 0; i < count; i++)
                {
                    Image image = null;
                    // Only NORMAL and DVC entries produce images. Other types, and invalid ids
                    // under those types, leave a null slot in the array.
                    if (imgTypes[i] == NORMAL)
                    {
                        image = Toolkit.getImage(imgIds[i]);
                    }
                    else if (imgTypes[i] == DVC)
                    {
                        image = VelronoUtilities.getImage(imgIds[i], 0, VelronoUtilities.NO_SCALING);
                    }
                    imagesContainer[0][i] = image;
                }
            }
        }
        return in_Renamed;
    }
    private void loadGameScreen(int gameScreenId)
    {
        int pos;
        int eventCount;

        // Record: an event count, then one event byte each, with 255 stored as -1. Event 0 is the
        // one DEFAULT_EVENT fires.
        pos = mStateOffsets[mMenuScreenCount + (gameScreenId - mGameScreenStartIndex)];
        eventCount = mFlowBinary[pos++] & 255;
        short[] events = new short[eventCount];

        for (int i = 0; i < eventCount; i++)
        {

            events[i] = (short)(mFlowBinary[pos++] & 255);
            if (events[i] == 255)
            {
                events[i] = -1;
            }
        }
        mLoadedGameScreens[gameScreenId - mGameScreenStartIndex] = events;
    }
    private void loadBranch(int branchId)
    {
        int pos;

        // Record: two event bytes, the true event and then the false event, with 255 stored as -1.
        pos = mStateOffsets[mMenuScreenCount + mGameScreenCount + (branchId - mBranchStartIndex)];
        short[] branchEvents = new short[2];
        branchEvents[0] = (short)(mFlowBinary[pos++] & 255);
        branchEvents[1] = (short)(mFlowBinary[pos] & 255);
        if (branchEvents[0] == 255)
        {
            branchEvents[0] = -1;
        }
        if (branchEvents[1] == 255)
        {
            branchEvents[1] = -1;
        }
        mLoadedBranches[branchId - mBranchStartIndex] = branchEvents;
    }
    /// <summary>
    /// Turns an event into a pending state change and updates the history. NO_EVENT does nothing.
    /// DEFAULT_EVENT fires the current game screen's first event. BACK_EVENT targets the top of the
    /// history; with an empty history the target is -1, so nothing changes. A nonnegative event is
    /// always reported to the handler, even when its target is -1.
    /// </summary>
    private void processEvent(int event_Renamed)
    {
        int previousState = -1;

        if (mStateHistoryPointer > 0)
        {
            previousState = mStateHistory[mStateHistoryPointer - 1];
        }
        if (event_Renamed != FlowHandler_Fields.NO_EVENT)
        {
            if (event_Renamed == FlowHandler_Fields.DEFAULT_EVENT)
            {
                if (mCurrentGameScreen != null && mCurrentGameScreen.Length > 0)
                {
                    this.processEvent(mCurrentGameScreen[0]);
                }
            }
            else if (event_Renamed == FlowHandler_Fields.BACK_EVENT)
            {
                mGoingForward = false;
                mNextState = previousState;
                if (mStateHistoryPointer > 0)
                {
                    mStateHistoryPointer--;
                }
            }
            else if (event_Renamed >= 0)
            {
                int newState = mEventTargets[event_Renamed];
                if (newState != -1)
                {
                    mGoingForward = true;
                    mNextState = newState;
                    if (this.isMenuState(mCurrentState))
                    {
                        mMenuSelectedItems[mCurrentState] = (sbyte)mCurrentMenu.SelectedItem;
                    }
                    // Moving to the state on top of the history counts as going back. The entry is
                    // popped instead of the current state being pushed, and the saved menu
                    // selection is restored. Example: history [2] with current 5; an event leading
                    // to 2 drops the pointer to 0.
                    if (previousState == newState)
                    {
                        mGoingForward = false;
                        mStateHistoryPointer--;
                    }
                    else if (mStoreStateToHistory)
                    {
                        mStateHistory[mStateHistoryPointer++] = (short)mCurrentState;
                    }
                }
                mFlowHandler.eventOccurred(mCurrentState, event_Renamed);
            }
        }
    }
    private void processSoftkeyEvent(int softkey)
    {
        // Only softkeys whose Toolkit type is 2 have a default action, which is BACK_EVENT. Others
        // are ignored.
        if (Toolkit.getSoftKeyType(softkey) == 2)
        {
            this.processEvent(FlowHandler_Fields.BACK_EVENT);
        }
    }
    private void removeFromMenuCache(int menuId)
    {
        // Empty slots are skipped, so releasing an already released menu does nothing.
        if (mLoadedMenus[menuId] != null)
        {
            mLoadedMenus[menuId].releaseScreen();
            mLoadedMenus[menuId] = null;
        }
    }
}
/// <summary>
/// Event codes are negative so they never collide with event-table indexes. The four PROCESS_MENU
/// values name the points at which processMenu is called.
/// </summary>
public struct FlowHandler_Fields
{
    public static readonly int NO_EVENT = -1;
    public static readonly int DEFAULT_EVENT = -2;
    public static readonly int BACK_EVENT = -3;
    public static readonly int PROCESS_MENU_NEWLY_CREATED = 0;
    public static readonly int PROCESS_MENU_CONTENT_ADDED = 1;
    public static readonly int PROCESS_MENU_BRING_VISIBLE = 2;
    public static readonly int PROCESS_MENU_BROUGHT_VISIBLE = 3;
}
