/*
 * Builds the menu screens once as component trees and then runs them through four entry points.
 * The caller drives logicUpdate, doDraw, pointerEventOccurred and keyEventOccurred on the current
 * screen. Button events travel as integers: logicUpdate sends the middle range to doEvent at once,
 * starts the screen's exit for the rest, and acts once the screen is inactive. It then shows
 * another screen or returns the event to the caller. A confirmation dialog is a MenusTextbox set
 * as the current screen's ModalItem, and it is removed before its event is handled. Selection,
 * scroll and dialog state live in static fields that each showScreen resets.
 */
using evdelix.javax.microedition.lcdui;

/// <summary>
/// The menus the player sees: main menu, game modes, achievements, leaderboards, settings, info and the
/// pause menu, with their confirmation boxes, built from the Menus* components. Game hands it the drawing
/// and input of STATE_GAME_MENUS and of a paused game, and gets back the flow event the player chose.
/// </summary>
public class MenusWindowsManager {
    /// <summary>
    /// Starts true, so the first enterMainMenu calls XBOXLive.isTrial(true); that call clears it,
    /// so later entries skip the call until something sets it again.
    /// </summary>
    public static bool wasUpsell = true;

    /// <summary>
    /// Indexes into smScreens, TITLE_TIDS, PARENT_SCREENS and SCREEN_FLURRY_EVENTS; screen N is
    /// opened by event EV_SHOW + N.
    /// </summary>
    private const int SCREEN_MAIN = 0;
    private const int SCREEN_PLAY = 1;
    private const int SCREEN_ACHIEVEMENTS = 2;
    private const int SCREEN_LEADERBOARDS = 3;
    private const int SCREEN_SETTINGS = 4;
    private const int SCREEN_INFO = 5;
    private const int SCREEN_INFO_TEXT = 6;
    private const int SCREEN_LANGUAGE = 7;
    private const int SCREEN_PAUSE = 8;

    // Button events: below EV_CLOSE the flow events returned once the screen has closed,
    // up to EV_SHOW handled at once, from EV_SHOW the screen shown once the current one has closed.
    private const int EV_CLOSE = 20;
    private const int EV_EXIT = 21;
    private const int EV_EXIT_CONFIRMED = 22;
    private const int EV_REVOLUTION = 23;
    private const int EV_CLASSIC = 24;
    private const int EV_TIME_ATTACK = 25;
    private const int EV_NEW_REVOLUTION = 26;
    private const int EV_NEW_CLASSIC = 27;
    private const int EV_MUSIC = 28;
    private const int EV_SOUND = 29;
    private const int EV_RESET = 30;
    private const int EV_RESET_CONFIRMED = 31;
    private const int EV_UPSELL = 32;
    private const int EV_PAUSE = 33;
    private const int EV_RESUME = 34;
    private const int EV_QUIT = 35;
    private const int EV_QUIT_CONFIRMED = 36;
    /// <summary>
    /// Language i sends EV_LANGUAGE + i, so the language index has to stay below 60 to keep the
    /// event under EV_SHOW and inside doEvent's range.
    /// </summary>
    private const int EV_LANGUAGE = 40;
    private const int EV_SHOW = 100;
    private const int EV_INFO_TEXT = 200;

    /// <summary>
    /// Scrollable content shows from y 40 over a 230-pixel window, so it ends at 270, above the
    /// back buttons placed at y 275.
    /// </summary>
    private const int CONTENT_TOP = 40;
    private const int CONTENT_HEIGHT = 230;
    private const int ACHIEVEMENT_STEP = 72;

    /// <summary>
    /// Main button i opens screen i + 1, so this order follows screens 1 to 5, and TITLE_TIDS[1..5]
    /// repeats it.
    /// </summary>
    private static readonly int[] MAIN_TIDS = { 320, 378, 400, 331, 311 };
    private static readonly int[] MODE_TIDS = { 341, 294, 337 };
    /// <summary>
    /// Paired by index with MODE_TIDS and with smModeButtons, which showScreen fills in this order:
    /// revolution, classic, time attack.
    /// </summary>
    private static readonly int[] MODE_EVENTS = { EV_REVOLUTION, EV_CLASSIC, EV_TIME_ATTACK };
    private static readonly int[] SETTINGS_EVENTS = { EV_MUSIC, EV_SOUND, EV_SHOW + SCREEN_LANGUAGE, EV_RESET };
    private static readonly int[] INFO_TIDS = { 309, 322, 329, 338, 153 };
    private static readonly int[] INFO_TEXT_TIDS = { 310, 323, 330, 339, 154 };
    // LiveFeature's leaderboard modes: 0 classic, 1 revolution, 2 time attack
    private static readonly int[] LEADERBOARD_TIDS = { 294, 341, 337 };
    /// <summary>
    /// -1 means no fixed title: the main screen shows an empty one, and the info text screen gets
    /// its title in showScreen.
    /// </summary>
    private static readonly int[] TITLE_TIDS = { -1, 320, 378, 400, 331, 311, -1, 313 };
    /// <summary>
    /// Where each screen's back button leads, e.g. the language screen (7) returns to settings (4).
    /// The main screen's entry is not used, because its back button sends EV_EXIT.
    /// </summary>
    private static readonly int[] PARENT_SCREENS = { -1, SCREEN_MAIN, SCREEN_MAIN, SCREEN_MAIN, SCREEN_MAIN, SCREEN_MAIN, SCREEN_INFO, SCREEN_SETTINGS };
    /// <summary>
    /// One entry per screen 0 to 8; -1 sends no analytics event when that screen is shown.
    /// </summary>
    private static readonly int[] SCREEN_FLURRY_EVENTS = { FlurryIDs.EVENT_MENU, FlurryIDs.EVENT_MENU_PLAY, FlurryIDs.EVENT_MENU_OPTIONS_ACHIEVEMENTS, -1,
        FlurryIDs.EVENT_MENU_OPTIONS_SETTINGS, FlurryIDs.EVENT_MENU_OPTIONS_INFO, -1, -1, FlurryIDs.EVENT_PAUSE_MENU };

    /// <summary>
    /// One group per screen, indexed by the SCREEN_ constants, including the pause screen.
    /// </summary>
    private static MenusButtonScrollingGroup[] smScreens;
    private static MenusTextField[] smTitles;
    private static MenusButton[] smBackButtons;
    private static MenusButtonWithHighscoreTextUnderIt[] smModeButtons;
    private static MenusButton[] smSettingButtons;
    private static MenusButton smUpsellButton;
    private static MenusGroup smAchievementList;
    private static MenusAchievementTextbox[] smAchievementBoxes;
    private static MenusTextField[] smAchievementTexts;
    private static MenusTextField[] smLeaderboardTexts;
    private static MenusGroup smInfoGroup;
    private static MenusTextField smInfoText;

    /// <summary>
    /// Index of the screen that logicUpdate, doDraw and the input handlers work on.
    /// </summary>
    private static int smScreen;
    /// <summary>
    /// Info entry whose text SCREEN_INFO_TEXT shows; logicUpdate sets it before showing that
    /// screen.
    /// </summary>
    private static int smInfoPage;
    /// <summary>
    /// Keyboard highlight position among the buttons of the current screen or of its dialog. It may
    /// go out of range here; getSelectedButton wraps it.
    /// </summary>
    private static int smSelected;
    /// <summary>
    /// Event the back key gives the open dialog, set by openDialog.
    /// </summary>
    private static int smDialogBackEvent;
    /// <summary>
    /// Group moved by scrolling and its full height; null on screens that do not scroll, which
    /// turns drag and up/down scrolling off.
    /// </summary>
    private static MenusGroup smContent;
    private static int smContentHeight;
    /// <summary>
    /// Current scroll offset in pixels, always kept between 0 and smContentHeight - CONTENT_HEIGHT
    /// by scrollBy.
    /// </summary>
    private static int smScroll;
    /// <summary>
    /// Last pointer y, so a drag scrolls by the distance moved since the previous event.
    /// </summary>
    private static int smPointerY;

    /// <summary>
    /// Runs again after a language change, because every text is resolved through Toolkit.getText
    /// while the components are built. It replaces all groups and components.
    /// </summary>
    public static void initMenus() {
        smScreens = new MenusButtonScrollingGroup[SCREEN_PAUSE + 1];
        for (int s = 0; s <= SCREEN_PAUSE; s++) {
            smScreens[s] = new MenusButtonScrollingGroup();
        }
        // The main and play buttons take their sizes from this animation's collision boxes: value
        // 4 as width and value 5 as height.
        SpriteObject layout = ResourceManager.getAnimation(24);
        SpriteObject layoutIn = ResourceManager.getAnimation(25);
        // the main-menu buttons sit in the layout's collision boxes and open the screens 1-5
        for (int i = 0; i < MAIN_TIDS.Length; i++) {
            int box = layout.getCollisionBox(i);
            smScreens[SCREEN_MAIN].addButton(newButton(new MenusButton(), 4, MAIN_TIDS[i], EV_SHOW + i + 1, 0, 0,
                layout.getCollisionBoxValue(box, 4), layout.getCollisionBoxValue(box, 5)), layoutIn, layout, layoutIn, i, 0, 0);
        }
        // Made once but added to the main screen only by showScreen.
        smUpsellButton = newButton(new MenusButton(), -1, 144, EV_UPSELL, 350, 275, 125, 40);
        smModeButtons = new MenusButtonWithHighscoreTextUnderIt[MODE_TIDS.Length];
        for (int i = 0; i < MODE_TIDS.Length; i++) {
            // Mode button i uses collision box 2i, so the three modes sit in boxes 0, 2 and 4.
            int box = layout.getCollisionBox(2 * i);
            smModeButtons[i] = (MenusButtonWithHighscoreTextUnderIt) newButton(new MenusButtonWithHighscoreTextUnderIt(), 4, MODE_TIDS[i], MODE_EVENTS[i], 0, 0,
                layout.getCollisionBoxValue(box, 4), layout.getCollisionBoxValue(box, 5));
            smModeButtons[i].HighscoreFont = Game.smTextImageFont;
            smScreens[SCREEN_PLAY].addButton(smModeButtons[i], layoutIn, layout, layoutIn, 2 * i, 0, -20);
        }
        smAchievementList = new MenusGroup();
        smAchievementBoxes = new MenusAchievementTextbox[Achievements.smAchievements.Length];
        smAchievementTexts = new MenusTextField[smAchievementBoxes.Length];
        for (int i = 0; i < smAchievementBoxes.Length; i++) {
            smAchievementBoxes[i] = new MenusAchievementTextbox();
            smAchievementBoxes[i].X = 20;
            // Boxes are 48 high on a 72-pixel step, which leaves 24 pixels between them;
            // showScreen uses the same step for the list's height.
            smAchievementBoxes[i].Y = 20 + i * ACHIEVEMENT_STEP;
            smAchievementBoxes[i].Width = 440;
            smAchievementBoxes[i].setHeight(48);
            smAchievementTexts[i] = newText(smAchievementBoxes[i], 8, 4, 424, Graphics.TOP | Graphics.LEFT);
            smAchievementList.addComponent(smAchievementBoxes[i]);
        }
        smScreens[SCREEN_ACHIEVEMENTS].addComponent(smAchievementList);
        smLeaderboardTexts = new MenusTextField[LEADERBOARD_TIDS.Length];
        for (int k = 0; k < smLeaderboardTexts.Length; k++) {
            // Three columns 155 apart: x 10, 165 and 320, each 150 wide.
            smLeaderboardTexts[k] = newText(smScreens[SCREEN_LEADERBOARDS], 10 + 155 * k, CONTENT_TOP, 150, Graphics.TOP | Graphics.LEFT);
        }
        // reset keeps its label; the others show their value (updateSettings)
        smSettingButtons = new MenusButton[SETTINGS_EVENTS.Length];
        for (int i = 0; i < SETTINGS_EVENTS.Length; i++) {
            // All four start with the same text id; updateSettings then overwrites the first three
            // with their current value. The third sends EV_SHOW + SCREEN_LANGUAGE and so opens the
            // language list.
            smSettingButtons[i] = newButton(new MenusButton(), 4, 332, SETTINGS_EVENTS[i], 90, CONTENT_TOP + 46 * i, 300, 40);
            smScreens[SCREEN_SETTINGS].addComponent(smSettingButtons[i]);
        }
        for (int i = 0; i < INFO_TIDS.Length; i++) {
            // Entry i sends EV_INFO_TEXT + i, which logicUpdate turns back into smInfoPage = i.
            smScreens[SCREEN_INFO].addComponent(newButton(new MenusButton(), 4, INFO_TIDS[i], EV_INFO_TEXT + i, 90, CONTENT_TOP + 46 * i, 300, 40));
        }
        smInfoGroup = new MenusGroup();
        smInfoText = newText(smInfoGroup, 20, 0, 440, Graphics.TOP | Graphics.LEFT);
        smScreens[SCREEN_INFO_TEXT].addComponent(smInfoGroup);
        for (int i = 0; i < Toolkit.LanguageDescriptions.Length; i++) {
            MenusButton language = newButton(new MenusButton(), 4, -1, EV_LANGUAGE + i, 90, CONTENT_TOP + 46 * i, 300, 40);
            language.Text = Toolkit.LanguageDescriptions[i][0];
            smScreens[SCREEN_LANGUAGE].addComponent(language);
        }
        // Sized SCREEN_PAUSE, so screens 0 to 7 get a title and a back button and the pause screen
        // gets neither; keyEventOccurred checks for this before pressing a back button.
        smTitles = new MenusTextField[SCREEN_PAUSE];
        smBackButtons = new MenusButton[SCREEN_PAUSE];
        for (int s = 0; s < SCREEN_PAUSE; s++) {
            smTitles[s] = newText(smScreens[s], 0, 8, Toolkit.ScreenWidth, Graphics.TOP | Graphics.HCENTER);
            smTitles[s].Font = Game.smTitleBarImageFont;
            smTitles[s].Text = TITLE_TIDS[s] == -1 ? "" : Toolkit.getText(TITLE_TIDS[s]);
            // The main screen's back button asks to exit; every other back button opens its parent
            // screen, e.g. info text (6) sends EV_SHOW + 5.
            smBackButtons[s] = newButton(new MenusButton(), 3, s == SCREEN_MAIN ? 243 : 293, s == SCREEN_MAIN ? EV_EXIT : EV_SHOW + PARENT_SCREENS[s], 5, 275, 120, 40);
            smScreens[s].addComponent(smBackButtons[s]);
        }
    }

    /// <summary>
    /// Returns the button it was given, so callers can pass a subclass and cast it back, as the
    /// mode buttons do.
    /// </summary>
    private static MenusButton newButton(MenusButton button, int animation, int tid, int event_, int x, int y, int width, int height) {
        button.setGraphics(ResourceManager.getAnimation(animation));
        button.Text = Toolkit.getText(tid);
        button.Event = event_;
        button.X = x;
        button.Y = y;
        button.Width = width;
        button.setHeight(height);
        button.setTextAlignment(Graphics.TOP | Graphics.HCENTER);
        // Centres the text vertically: a 40-high button with a 20-high font gets a border of (40 -
        // 20) >> 1 = 10.
        button.TextYBorder = (height - button.Font.Height) >> 1;
        return button;
    }

    /// <summary>
    /// Adds the new field to the group as well as returning it, so the caller only keeps a
    /// reference when it has to change the text later.
    /// </summary>
    private static MenusTextField newText(MenusGroup group, int x, int y, int width, int alignment) {
        MenusTextField text = new MenusTextField();
        text.Font = Game.smTextImageFont;
        text.X = x;
        text.Y = y;
        text.Width = width;
        text.Alignment = alignment;
        text.Text = "";
        group.addComponent(text);
        return text;
    }

    public static void enterMainMenu() {
        if (wasUpsell) {
            // back from the store: read the licence again
            wasUpsell = false;
            XBOXLive.isTrial(true);
        }
        showScreen(SCREEN_MAIN);
    }

    /// <summary>
    /// The pause screen has no buttons of its own, so its dialog is opened at once.
    /// isPauseMenuActive stays true while that dialog or one of its follow-up dialogs is up.
    /// </summary>
    public static void enterPauseMenu() {
        showScreen(SCREEN_PAUSE);
        doEvent(EV_PAUSE, smScreens[SCREEN_PAUSE]);
    }

    /// <summary>
    /// Goes false once a dialog event such as EV_RESUME has removed the dialog, because doEvent
    /// opens nothing new for it.
    /// </summary>
    public static bool isPauseMenuActive() {
        return smScreen == SCREEN_PAUSE && smScreens[SCREEN_PAUSE].ModalItem != null;
    }

    private static bool isTimeAttackLocked() {
        return Achievements.numOfAccomplishedAchievements() < Tuner.ACHIEVEMENTS_TO_UNLOCK_TIME_ATTACK;
    }

    /// <summary>
    /// Resets selection, scroll and content, fills the screen's changing texts, then reset and
    /// enter start the group.
    /// </summary>
    private static void showScreen(int screen) {
        MenusButtonScrollingGroup s = smScreens[screen];
        // Drops any dialog the target screen still holds, e.g. from the last time it was shown.
        closeDialog(s);
        smScreen = screen;
        smSelected = 0;
        smScroll = 0;
        smContent = null;
        switch (screen) {
            case SCREEN_MAIN:
                // Removed before it is added again, so showing the main screen twice never adds
                // the button twice.
                s.mComponents.removeElement(smUpsellButton);
                if (Statics.FREE_IPHONE_VERSION) {
                    s.addComponent(smUpsellButton);
                    iWrapper.sendFlurryEvent(FlurryIDs.EVENT_UPSALE_MAIN_MENU_SHOWN);
                }
                break;
            case SCREEN_PLAY:
                smModeButtons[0].HighscoreText = Achievements.formatNumber(GameEngine.smRevolutionHighScore);
                smModeButtons[1].HighscoreText = Achievements.formatNumber(GameEngine.smClassicHighScore);
                smModeButtons[2].HighscoreText = Achievements.formatNumber(GameEngine.smTimeAttackHighScore);
                // Checked on every visit, so time attack unlocks as soon as enough achievements
                // are done.
                smModeButtons[2].Locked = isTimeAttackLocked();
                break;
            case SCREEN_ACHIEVEMENTS:
                for (int i = 0; i < smAchievementBoxes.Length; i++) {
                    smAchievementBoxes[i].Sprite = ResourceManager.getAnimation(Achievements.isAchievementCompleted(i) ? 19 : 18);
                    smAchievementBoxes[i].Progress = Achievements.getAchievementCurrentProgressPct(i);
                    string progress = Achievements.getAchievementProgressString(i);
                    smAchievementTexts[i].Text = Achievements.getAchievementName(i) + "\\n" + Achievements.getAchievementInfo(i) + (progress == null ? "" : progress);
                }
                // Title followed by counts, e.g. 5 of 20 achievements and the opened achievement
                // cost over the total.
                smTitles[screen].Text = Toolkit.getText(378) + " " + Achievements.numOfAccomplishedAchievements() + "/" + smAchievementBoxes.Length
                    + "  " + Achievements.getOpenedAchievementCost() + "/" + Achievements.getTotalAchievementCost();
                smContent = smAchievementList;
                // E.g. 10 achievements give 720 pixels of content, so scrollBy allows up to 720 -
                // 230 = 490.
                smContentHeight = smAchievementBoxes.Length * ACHIEVEMENT_STEP;
                break;
            case SCREEN_LEADERBOARDS:
                for (int k = 0; k < LEADERBOARD_TIDS.Length; k++) {
                    // Starts a read for every mode; logicUpdate then rebuilds the texts from the
                    // read status each tick while this screen is shown.
                    LiveFeature.getInstance().startReadingLeaderBoard(k);
                }
                break;
            case SCREEN_SETTINGS:
                updateSettings();
                break;
            case SCREEN_INFO_TEXT:
                smTitles[screen].Text = Toolkit.getText(INFO_TIDS[smInfoPage]);
                // The info entry with text id 154 also gets text 155 appended.
                smInfoText.Text = Toolkit.getText(INFO_TEXT_TIDS[smInfoPage]) + (INFO_TEXT_TIDS[smInfoPage] == 154 ? "\\n" + Toolkit.getText(155) : "");
                smContent = smInfoGroup;
                // Measured after the text has been set, so the scroll range fits the current
                // language.
                smContentHeight = smInfoText.getHeight();
                break;
        }
        if (SCREEN_FLURRY_EVENTS[screen] != -1) {
            iWrapper.sendFlurryEvent(SCREEN_FLURRY_EVENTS[screen]);
        }
        // Places the content at CONTENT_TOP and clamps it; it has to follow the switch, which sets
        // smContentHeight.
        if (smContent != null) {
            scrollBy(0);
        }
        s.reset();
        s.enter();
    }

    /// <summary>
    /// Music and sound show one text when the volume is 0 and another for any other value; the
    /// language button shows the selected language's description.
    /// </summary>
    private static void updateSettings() {
        smSettingButtons[0].Text = Toolkit.getText(316) + ": " + Toolkit.getText(Toolkit.MusicVolume == 0 ? 201 : 202);
        smSettingButtons[1].Text = Toolkit.getText(258) + ": " + Toolkit.getText(Toolkit.SoundEffectVolume == 0 ? 201 : 202);
        smSettingButtons[2].Text = Toolkit.getText(313) + ": " + Toolkit.LanguageDescriptions[Toolkit.SelectedLanguageIndex][0];
    }

    /// <summary>
    /// Mode k = 2 (time attack) gets a different header text. A failed read and any other
    /// unfinished status each show their own text.
    /// </summary>
    private static void updateLeaderboards() {
        LiveFeature live = LiveFeature.getInstance();
        for (int k = 0; k < LEADERBOARD_TIDS.Length; k++) {
            string text = Toolkit.getText(LEADERBOARD_TIDS[k]) + "\\n";
            LiveFeature.LBStatus status = live.getLeaderBoardStatus(k);
            if (status == LiveFeature.LBStatus.ReadSuccess) {
                LiveFeature.HISCORE_ENTRY[] scores = live.getHiScores(k);
                text += Toolkit.getText(404) + " " + Toolkit.getText(k == 2 ? 409 : 405);
                for (int i = 0; i < scores.Length; i++) {
                    text += "\\n" + scores[i].name + " " + scores[i].scores;
                }
            } else {
                text += Toolkit.getText(status == LiveFeature.LBStatus.ReadFail ? 401 : 402);
            }
            smLeaderboardTexts[k].Text = text;
        }
    }

    /// <summary>
    /// tid2 = -1 leaves out the second button, so the dialog has a single left button. backEvent is
    /// stored for the back key.
    /// </summary>
    private static void openDialog(int textTid, int tid1, int event1, int tid2, int event2, int backEvent) {
        bool pause = smScreen == SCREEN_PAUSE;
        MenusTextbox dialog = new MenusTextbox();
        dialog.X = 100;
        dialog.Y = 85;
        dialog.Width = 280;
        dialog.setHeight(150);
        // The pause screen's dialog and its buttons use different animations from the other menus.
        dialog.Sprite = ResourceManager.getAnimation(pause ? 23 : 26);
        // unchecked is needed because 0xC0000000 is a uint literal above int.MaxValue.
        dialog.Color = unchecked((int) 0xC0000000);
        newText(dialog, 10, 10, 260, Graphics.TOP | Graphics.HCENTER).Text = Toolkit.getText(textTid);
        dialog.addComponent(newButton(new MenusButton(), pause ? 27 : 28, tid1, event1, 10, 100, 125, 40));
        if (tid2 != -1) {
            dialog.addComponent(newButton(new MenusButton(), pause ? 27 : 28, tid2, event2, 145, 100, 125, 40));
        }
        dialog.open();
        smScreens[smScreen].addComponent(dialog);
        // As ModalItem the dialog is what getSelectedButton and the back key act on, and pointer
        // scrolling is off while it is set.
        smScreens[smScreen].ModalItem = dialog;
        smDialogBackEvent = backEvent;
        // The keyboard highlight starts on the dialog's first button.
        smSelected = 0;
    }

    private static void closeDialog(MenusGroup screen) {
        screen.mComponents.removeElement(screen.ModalItem);
        screen.ModalItem = null;
    }

    /// <summary>
    /// Returns a flow event for the caller once a screen has closed with an event below EV_CLOSE;
    /// otherwise it returns NO_EVENT.
    /// </summary>
    public static int logicUpdate(int deltaTime) {
        VisualEngine.updateMenuBackground(deltaTime);
        // Keeps the leaderboard texts up to date while the reads started by showScreen finish.
        if (smScreen == SCREEN_LEADERBOARDS) {
            updateLeaderboards();
        }
        MenusButtonScrollingGroup s = smScreens[smScreen];
        MenusTextbox dialog = (MenusTextbox) s.ModalItem;
        int event_ = s.update(deltaTime);
        if (event_ == FlowHandler_Fields.NO_EVENT) {
            return FlowHandler_Fields.NO_EVENT;
        }
        // Handing the event to close and returning drops it for this tick. A later event that
        // arrives while the dialog is inactive removes the dialog and then goes on below.
        if (dialog != null) {
            // a dialog closes first, then its event is handled
            if (dialog.State != MenusTextbox.STATE_INACTIVE) {
                dialog.close(event_);
                return FlowHandler_Fields.NO_EVENT;
            }
            closeDialog(s);
        }
        // In-place actions such as toggles and dialogs run without closing the screen; doEvent's
        // return value passes straight through.
        if (event_ >= EV_CLOSE && event_ < EV_SHOW) {
            return doEvent(event_, s);
        }
        // The first time, the screen starts its exit with the event. When the inactive screen
        // reports the event, e.g. 101, the branches below act on it and open SCREEN_PLAY.
        if (s.mState != MenusButtonScrollingGroup.STATE_INACTIVE) {
            s.exit(event_);
        } else if (event_ >= EV_INFO_TEXT) {
            smInfoPage = event_ - EV_INFO_TEXT;
            showScreen(SCREEN_INFO_TEXT);
        } else if (event_ >= EV_SHOW) {
            showScreen(event_ - EV_SHOW);
        } else {
            // Only events below EV_CLOSE get here, because the range 20 to 99 has already gone to
            // doEvent.
            return event_;
        }
        return FlowHandler_Fields.NO_EVENT;
    }

    /// <summary>
    /// Returns NO_EVENT except for EV_QUIT_CONFIRMED. The start events are not returned; they go to
    /// s.exit and come back from logicUpdate once the screen is inactive.
    /// </summary>
    private static int doEvent(int event_, MenusButtonScrollingGroup s) {
        switch (event_) {
            case EV_EXIT:
                // The cancel button and the back key send EV_CLOSE, which reaches the default
                // branch and does nothing once logicUpdate has removed the dialog.
                openDialog(326, 253, EV_EXIT_CONFIRMED, 246, EV_CLOSE, EV_CLOSE);
                break;
            case EV_EXIT_CONFIRMED:
                WelbeTixMIDlet.Instance.m_exitApplication = true;
                break;
            case EV_REVOLUTION:
                iWrapper.sendFlurryEvent(FlurryIDs.EVENT_MENU_PLAY_REVOLUTION);
                // A revolution game in progress gets a dialog: the first button starts without a
                // reset and the second sends EV_NEW_REVOLUTION, which resets first.
                if (GameEngine.noContinueRevolution()) {
                    s.exit(MenuIDs_Fields.EVENT_START_REVOLUTION);
                } else {
                    openDialog(341, 299, MenuIDs_Fields.EVENT_START_REVOLUTION, 298, EV_NEW_REVOLUTION, EV_CLOSE);
                }
                break;
            case EV_CLASSIC:
                iWrapper.sendFlurryEvent(FlurryIDs.EVENT_MENU_PLAY_CLASSIC);
                // A classic score of 0 starts at once; any other score first asks whether to
                // continue or start anew.
                if (GameEngine.sm_classicModeScore == 0) {
                    s.exit(MenuIDs_Fields.EVENT_START_CLASSIC);
                } else {
                    openDialog(294, 295, MenuIDs_Fields.EVENT_START_CLASSIC, 298, EV_NEW_CLASSIC, EV_CLOSE);
                }
                break;
            case EV_TIME_ATTACK:
                if (isTimeAttackLocked()) {
                    // Single-button dialog whose button only closes it.
                    openDialog(284, 247, EV_CLOSE, -1, EV_CLOSE, EV_CLOSE);
                } else {
                    iWrapper.sendFlurryEvent(FlurryIDs.EVENT_MENU_PLAY_TIME_ATTACK);
                    s.exit(MenuIDs_Fields.EVENT_START_TIME_ATTACK);
                }
                break;
            case EV_NEW_REVOLUTION:
                GameEngine.resetRevolution();
                s.exit(MenuIDs_Fields.EVENT_START_REVOLUTION);
                break;
            case EV_NEW_CLASSIC:
                GameEngine.sm_classicModeScore = 0;
                s.exit(MenuIDs_Fields.EVENT_START_CLASSIC);
                break;
            case EV_MUSIC:
                // Toggles between off and maximum: 0 becomes SOUND_VOLUME_MAX and any other value
                // becomes SOUND_VOLUME_OFF. Each toggle is saved at once.
                Toolkit.MusicVolume = Toolkit.MusicVolume == 0 ? Toolkit.SOUND_VOLUME_MAX : Toolkit.SOUND_VOLUME_OFF;
                Toolkit.playMusic(ResourceIDs_Fields.RID_SND_TITLE, Toolkit.CONTINUOUS_LOOPING);
                updateSettings();
                Game.saveGame();
                break;
            case EV_SOUND:
                Toolkit.SoundEffectVolume = Toolkit.SoundEffectVolume == 0 ? Toolkit.SOUND_VOLUME_MAX : Toolkit.SOUND_VOLUME_OFF;
                updateSettings();
                Game.saveGame();
                break;
            case EV_RESET:
                openDialog(333, 253, EV_RESET_CONFIRMED, 246, EV_CLOSE, EV_CLOSE);
                break;
            // Clears statistics, achievement states and all three high scores, then saves. The
            // screen stays open, and the new values show the next time each screen is shown.
            case EV_RESET_CONFIRMED:
                GameEngine.resetStatistics();
                for (int i = 0; i < Achievements.smAchievementState.Length; i++) {
                    Achievements.smAchievementState[i] = Achievements.ACHIEVEMENT_STATE_INCOMPLETE;
                }
                GameEngine.smRevolutionHighScore = 0;
                GameEngine.smClassicHighScore = 0;
                GameEngine.smTimeAttackHighScore = 0;
                Game.saveGame();
                break;
            case EV_UPSELL:
                iWrapper.sendFlurryEvent(FlurryIDs.EVENT_UPSALE_MAIN_MENU_SUCCESS);
                XBOXLive.showGuide();
                break;
            // Resume is both the first button and the back event, so the back key resumes.
            case EV_PAUSE:
                openDialog(318, 319, EV_RESUME, 243, EV_QUIT, EV_RESUME);
                break;
            // Cancel and back both send EV_PAUSE, which reopens the pause dialog.
            case EV_QUIT:
                openDialog(203, 253, EV_QUIT_CONFIRMED, 246, EV_PAUSE, EV_PAUSE);
                break;
            // Returned at once without an exit of the screen, and logicUpdate passes it to the
            // caller.
            case EV_QUIT_CONFIRMED:
                iWrapper.sendFlurryEvent(FlurryIDs.EVENT_PAUSE_TO_MAIN_MENU);
                return MenuIDs_Fields.EVENT_EXIT_TO_MAIN_MENU;
            default:
                // Also reached by EV_CLOSE, EV_RESUME and EV_QUIT_CONFIRMED's neighbours below 40,
                // which do nothing here.
                if (event_ >= EV_LANGUAGE) {
                    ((ApplicationControl) WelbeTixMIDlet.Instance).Language = event_ - EV_LANGUAGE;
                    iWrapper.sendFlurryEvent(FlurryIDs.EVENT_LANGUAGE_CHANGED);
                    Game.saveGame();
                    // all the texts again, in the new language
                    initMenus();
                    // Needed because initMenus replaced every group: smScreen still points to the
                    // language screen, but the new groups have not been entered.
                    showScreen(SCREEN_SETTINGS);
                }
                break;
        }
        return FlowHandler_Fields.NO_EVENT;
    }

    private static void scrollBy(int delta) {
        // Clamps to 0 to smContentHeight - 230. Content shorter than the window gives a negative
        // upper bound, which Max turns into 0.
        smScroll = System.Math.Max(0, System.Math.Min(smScroll + delta, smContentHeight - CONTENT_HEIGHT));
        smContent.Y = CONTENT_TOP - smScroll;
    }

    /// <summary>
    /// Counts only the buttons among the direct components of the dialog, if one is open, otherwise
    /// of the screen. It writes the wrapped index back to smSelected.
    /// </summary>
    private static MenusButton getSelectedButton() {
        MenusButtonScrollingGroup s = smScreens[smScreen];
        MenusGroup top = s.ModalItem != null ? (MenusGroup) s.ModalItem : s;
        int count = 0;
        for (int i = 0; i < top.mComponents.size(); i++) {
            if (top.mComponents.elementAt(i) is MenusButton) {
                count++;
            }
        }
        if (count == 0) {
            return null;
        }
        // Wraps one step past either end, e.g. with 4 buttons -1 becomes 3 and 4 becomes 0.
        smSelected = (smSelected + count) % count;
        // Has no exit condition, but ends because count > 0 and smSelected < count guarantee a
        // match.
        for (int i = 0, n = 0; ; i++) {
            if (top.mComponents.elementAt(i) is MenusButton && n++ == smSelected) {
                return (MenusButton) top.mComponents.elementAt(i);
            }
        }
    }

    /// <summary>
    /// Key presses become a pointer release at the button's top-left corner plus one, so they take
    /// the same path through the screen's pointer handling as a touch.
    /// </summary>
    private static void press(MenusButton button) {
        smScreens[smScreen].pointerEvent(button.X + 1, button.Y + 1, Toolkit.EVENT_POINTER_RELEASED);
    }

    public static void doDraw(Graphics g) {
        MenusButtonScrollingGroup s = smScreens[smScreen];
        // The pause screen draws no menu background under itself.
        if (smScreen != SCREEN_PAUSE) {
            VisualEngine.drawMenuBackground(g);
        }
        // Animation 63 is drawn under the upsell button, only while showScreen has added it.
        if (s.mComponents.contains(smUpsellButton)) {
            ResourceManager.getAnimation(63).draw(g, smUpsellButton.X, smUpsellButton.Y);
        }
        s.draw(g, true);
        // Also wraps smSelected on every frame. The highlight is drawn only while the screen group
        // is not inactive.
        MenusButton selected = getSelectedButton();
        if (selected != null && s.mState != MenusButtonScrollingGroup.STATE_INACTIVE) {
            iWrapper.fillRect(selected.X, selected.Y, selected.Width, selected.getHeight(), 1f, 1f, 1f, 0.25f);
        }
    }

    /// <summary>
    /// On scrolling screens with no dialog, a drag moves the content by the pointer's travel. Every
    /// event still goes on to the screen.
    /// </summary>
    public static void pointerEventOccurred(int x, int y, int eventType) {
        MenusButtonScrollingGroup s = smScreens[smScreen];
        if (smContent != null && s.ModalItem == null) {
            if (eventType == Toolkit.EVENT_POINTER_DRAGGED) {
                // Dragging up from y 200 to 170 scrolls down by 30, so the content follows the
                // finger.
                scrollBy(smPointerY - y);
            }
            // Updated on every event, so a press sets the starting point of the next drag.
            smPointerY = y;
        }
        s.pointerEvent(x, y, eventType);
    }

    /// <summary>
    /// Uses key releases only for key code -7 and key presses for everything else.
    /// </summary>
    public static void keyEventOccurred(int keyCode, int eventType) {
        MenusTextbox dialog = (MenusTextbox) smScreens[smScreen].ModalItem;
        // Back closes an open dialog with its stored event, but only while it is fully opened;
        // without a dialog it presses the screen's back button.
        if (eventType == Toolkit.EVENT_KEY_RELEASED && keyCode == -7) {
            if (dialog != null) {
                if (dialog.State == MenusTextbox.STATE_OPENED) {
                    dialog.close(smDialogBackEvent);
                }
            } else if (smScreen != SCREEN_PAUSE) {
                press(smBackButtons[smScreen]);
            }
            return;
        }
        if (eventType != Toolkit.EVENT_KEY_PRESSED) {
            return;
        }
        int action = Toolkit.getToolkitGameAction(keyCode);
        // On scrolling screens up and down scroll by 40 pixels instead of moving the highlight;
        // left and right still move it.
        if (smContent != null && dialog == null && (action == Toolkit.KEY_UP || action == Toolkit.KEY_DOWN)) {
            scrollBy(action == Toolkit.KEY_UP ? -40 : 40);
        } else if (action == Toolkit.KEY_UP || action == Toolkit.KEY_LEFT) {
            smSelected--;
        } else if (action == Toolkit.KEY_DOWN || action == Toolkit.KEY_RIGHT) {
            smSelected++;
        } else if (action == Toolkit.KEY_ACTION) {
            MenusButton selected = getSelectedButton();
            if (selected != null) {
                press(selected);
            }
        }
    }
}
