/*
 * Holds the shared static state of the game engine. This covers constants for modes, difficulty,
 * object records, power-ups, playfield geometry, tile types, states and events, plus the live
 * variables the engine and Game read and write. Balls, paddles, boxes, mines, rockets and layers
 * are fixed-size int arrays, with named constants as slot indexes into each record. Game saves and
 * restores the high scores, the statistics, the tutorial flags and the classic and revolution
 * progress kept here. Three properties derive values from this state: a clamped rating setter, a
 * difficulty taken from the rating, and a check for a single remaining brick.
 */
using System;
using iPhoneUtil.util;

public partial class GameEngine
{
    /********** GAME MODES AND DIFFICULTY **********/

    public const int GAMEMODE_ULTIMATE = 1;
    /// <summary>
    /// The GAME_MODE_ names are aliases of the GAMEMODE_ values, and revolution is the same mode as
    /// ultimate (1); Game uses both spellings.
    /// </summary>
    public const int GAMEMODE_CLASSIC = 2;
    public const int GAMEMODE_TIME_ATTACK = 3;
    public const int GAME_MODE_REVOLUTION = GAMEMODE_ULTIMATE;
    public const int GAME_MODE_CLASSIC = GAMEMODE_CLASSIC;
    public const int GAME_MODE_TIME_ATTACK = GAMEMODE_TIME_ATTACK;

    /// <summary>
    /// Four difficulty levels, the same as the number of columns in each smScores row and the
    /// results DifficultyFromRating can give.
    /// </summary>
    public const int DIFFICULTY_EASY = 1;
    public const int DIFFICULTY_MEDIUM = 2;
    public const int DIFFICULTY_HARD = 3;
    public const int DIFFICULTY_INSANE = 4;

    /********** GAME OBJECTS **********/

    public const int MAX_BALLS = 3;
    /// <summary>
    /// Both names are aliases of MAX_BALLS (3).
    /// </summary>
    public const int NUM_OF_BALLS = MAX_BALLS;
    public const int BALLS_ON_GAME = MAX_BALLS;
    public const int BALL_INIT_INDEX = 0;
    /// <summary>
    /// Two paddle records, with PADDLE_A and PADDLE_B as their row indexes in smPaddle.
    /// </summary>
    public const int MAX_PADDLES = 2;
    public const int PADDLE_A = 0;
    public const int PADDLE_B = 1;

    // object fields: 0 type, 1 state, 2 substate/box power-up, 3 timer, 4-5 position, 6-7 speed
    public const int OBJ_DEAD = 0;
    /// <summary>
    /// These constants are slot indexes into the 24-int object records, and some names share a
    /// slot: box y and ball y are both 5. Several states share the value 1.
    /// </summary>
    public const int BALL_IN_PLAY_STATE = 1;
    public const int PADDLE_IN_PLAY_STATE = 1;
    public const int POWERUP_BOX_STATE = 1;
    public const int POWERUP_BOX_TYPE = 2;
    public const int POWERUP_BOX_POS_X = 4;
    public const int POWERUP_BOX_POS_Y = 5;
    public const int BALL_POS_Y = 5;
    public const int BALL_VEL_Y = 7;
    public const int COLLISION_INDEX_TILE = 7;

    /// <summary>
    /// Each object type is a different power of two: 4096, 8192 and 16384.
    /// </summary>
    public const int OBJ_TYPE_PADDLE = 4096;
    public const int OBJ_TYPE_BALL = 8192;
    public const int OBJ_TYPE_POWER_UP_BOX = 16384;

    public enum SHARED_VARIABLES
    {
        /// <summary>
        /// PAD_X is 4, the same slot as the x position in the object record layout.
        /// </summary>
        PAD_X = 4,
        PAD_SIZE = 14
    }

    /// <summary>
    /// Records start all zero, so each object's state slot holds OBJ_DEAD until it is set up; there
    /// are only two power-up box records.
    /// </summary>
    public static int[][] smBalls = newArray2D(MAX_BALLS, 24);
    public static int[][] smPaddle = newArray2D(MAX_PADDLES, 24);
    public static int[][] smBoxes = newArray2D(2, 24);

    /********** POWER UPS **********/

    public const int NUMBER_OF_POWERUP_TYPES = 27;
    public const int OBJ_TYPE_POWER_UP_LASER = 4;
    public const int OBJ_TYPE_POWER_UP_MINE = 5;
    public const int OBJ_TYPE_POWER_UP_SMARTBOMB = 7;
    public const int OBJ_UNSTOPPABLE = 10;
    public const int OBJ_TYPE_POWER_UP_ROCKET = 11;
    public const int OBJ_TYPE_POWER_UP_GRENADE = 12;
    public const int OBJ_EXTRA_LIFE = 19;
    public const int OBJ_RANDOM = 21;
    public const int OBJ_EMPTY = 22;
    public const int OBJ_JUMP = 23;
    public const int OBJ_VISIONTWIST = 24;
    public const int OBJ_BIG_BALL = 26;
    /// <summary>
    /// OBJ_INFERNO is an alias for the unstoppable type (10).
    /// </summary>
    public const int OBJ_INFERNO = OBJ_UNSTOPPABLE;
    // power ups of earlier versions, no longer in the game
    public const int OBJ_ALL_POWERUPS = 27;
    public const int OBJ_SPACESHIP = 28;
    public const int OBJ_GUARANTEE = 29;
    public const int OBJ_INACTIVEBALL = 30;

    /// <summary>
    /// 27 entries, one per type; types 8, 9, 20, 22 (OBJ_EMPTY) and 25 are marked unavailable.
    /// </summary>
    public static readonly bool[] POWERUP_AVAILABLE =
    {
        true, true, true, true, true, true, true, true, false, false,
        true, true, true, true, true, true, true, true, true, true,
        false, true, false, true, true, false, true
    };
    public static readonly int[] NULL_PROBABILITY = { 0, 0, 0, 0, 0 };
    /// <summary>
    /// The 27 rows are null after this initializer, until a row is assigned.
    /// </summary>
    public static int[][] POWERUP_PROBABILITIES = new int[NUMBER_OF_POWERUP_TYPES][];
    /// <summary>
    /// Eight type ids, each marked available in POWERUP_AVAILABLE.
    /// </summary>
    public static readonly int[] FREE_VERSION_POWER_UPS = { 0, 1, 2, 3, 4, 5, 17, 18 };

    public enum POWER_UP_STATE
    {
        NONE = 0
    }

    // mines: active, x, x', y, vx, state, trigger tile
    public const int BOMBS_LIST_INIT_CONST = 0;
    public const int POWERUP_MINE_POS_X = 1;
    public const int POWERUP_MINE_POS_Y = 3;
    public const int BOMBS_TRIGGER_REF = 6;
    // rockets: active, x, y, y', vy, life, state, destination tile
    public const int ROCKET_POS_X = 1;
    public const int ROCKET_POS_Y = 2;
    public const int ROCKET_PRIMARY_DESTINATION_INDEX = 7;

    public static int[][] smMines = newArray2D(1, 7);
    public static int[][] smRockets = newArray2D(1, 8);
    public static int[][] smLasers = newArray2D(1, 8);
    /// <summary>
    /// One 4-int record per gun bullet, with the count taken from Tuner; the two cannon timers have
    /// as many entries as MAX_PADDLES.
    /// </summary>
    public static int[][] smGunBullets = newArray2D(Tuner.POWER_UP_GUN_NUM_OF_BULLETS, 4);
    public static int[] smGunCannonTimer = new int[2];
    public static int[] smGunTriggerTimer = new int[2];
    /// <summary>
    /// One two-int position and one flag for each ball slot.
    /// </summary>
    public static int[][] smGrenadePos = newArray2D(MAX_BALLS, 2);
    public static bool[] smHasGrenade = new bool[MAX_BALLS];

    /// <summary>
    /// Four activation slots, which start at -1, a value no power-up type index has.
    /// </summary>
    public static int[] smPowerupsForActivation = { -1, -1, -1, -1 };
    public static int[] smPowerupsActivationTimer = new int[4];
    public static bool[] smActivatePowerUp = new bool[4];
    public static int[] smPowerupPriority = new int[NUMBER_OF_POWERUP_TYPES];
    public static int[] sm_possiblePowerUps = new int[NUMBER_OF_POWERUP_TYPES];
    public static int[] sm_possiblePowerUpsBoss = new int[NUMBER_OF_POWERUP_TYPES];

    /// <summary>
    /// Widths use the same units as TILE_SIZE: the big paddle is 1.2 × 1650 = 1980, the small one
    /// is 2/3 × 1650 = 1100, and a box is 720, two tiles wide.
    /// </summary>
    public const int POWER_UP_BIG_PADDLE_WIDTH = 1980;
    public const int POWER_UP_SMALL_PADDLE_WIDTH = 1100;
    public const int POWER_UP_BOX_WIDTH = 720;
    public const int POWER_UP_BOX_LIFETIME_IN_MS = 10000;
    public const int POWER_UP_UNSTOPPABLE_DURATION = Tuner.POWER_UP_UNSTOPPABLE_DURATION;
    public const int POWER_UP_MIX_DURATION = Tuner.POWER_UP_MIX_DURATION;
    public const int POWER_UP_ROCKET_ACCELERATION_OFFSET = Tuner.POWER_UP_ROCKET_ACCELERATION_OFFSET;
    public const int MINE_K = Tuner.MINE_K;
    public const int NUKE_PULSATING_TIME = Tuner.POWER_UP_NUKE_WARNING_TIME_IN_MS;
    public const int GUN_FIRING_PERIOD = Tuner.POWER_UP_GUN_FIRING_PERIOD;
    /// <summary>
    /// The cannon appears between 200 and 900, a span of 700.
    /// </summary>
    public const int GUN_CANNON_APPEAR_START = 200;
    public const int GUN_CANNON_APPEAR_END = 900;
    public const int LASER_SOUND_DURATION = 1000;
    public const int BIG_BALL_SOUND_DURATION = 1000;
    public const int JUMPING_LAND_TIME = 100;
    public const int TILE_WAIT_TIME_WHEN_JUMPING = 100;

    /********** PLAYFIELD GEOMETRY **********/

    public const int TILE_SIZE = 360;
    public const int TILE_SIZE_2 = 540;
    public const int PADDLE_WIDTH = 1650;
    public const int BALL_RADIUS = 195;
    public const int BALL_MAX_ANGLE = 228;
    public const int PADDLE0_INIT_YPOS = 8640;
    public const int PADDLE0_POS_Y_REMAPPED = 1005;
    public const int RESTRICTION_AREA_TRIGGER_WIDTH = 8225;
    public const int ARROW_Y_OFFSET = 110;
    public const int MAX_TILES_IN_ONE_PLAYFIELD = 120;

    /// <summary>
    /// Four screen sides, numbered 1 to 4; the FLAG_AREA values come from VisualEngine's border
    /// constants.
    /// </summary>
    public const int SCREEN_LEFT = 1;
    public const int SCREEN_RIGHT = 2;
    public const int SCREEN_TOP = 3;
    public const int SCREEN_BOTTOM = 4;
    public const int FLAG_AREA_LEFT = VisualEngine.BORDER_LEFT;
    public const int FLAG_AREA_RIGHT = VisualEngine.BORDER_RIGHT;
    public const int FLAG_AREA_TOP = VisualEngine.BORDER_TOP;
    public const int FLAG_AREA_BOTTOM = VisualEngine.BORDER_BOTTOM;

    /********** TILES AND PLAYFIELDS **********/

    public const int PLAY_AREA_CELL_HALF = Tile.TILE_TYPE_KEY;
    public const int PLAY_AREA_CELL_BLOCKED = Tile.TILE_TYPE_UNBREAKABLE;
    public const int PLAY_AREA_CELL_BREAKABLE = Tile.TILE_TYPE_BLOCKER;
    public const int PLAY_AREA_CELL_ROCK = Tile.TILE_TYPE_BLOCKER_2;
    public const int PLAY_AREA_CELL_METAL = Tile.TILE_TYPE_BLOCKER_4;
    public const int PLAY_AREA_CELL_PLAYFIELD_PORTAL = Tile.TILE_TYPE_BONUS;

    /// <summary>
    /// Values overlap between these pairs (SHRINKING and BOSS are both 1), so a value alone does
    /// not tell which set it belongs to; PeggleActive compares smPlayfieldType with BOSS_PLAYFIELD.
    /// </summary>
    public const int PLAYFIELD_SHRINKING = 1;
    public const int PLAYFIELD_GROWING = 2;
    public const int BOSS_PLAYFIELD = 1;
    public const int BONUS_PLAYFIELD = 3;

    // layer fields: 0 type, 1 tiles, 2 breakable tiles left, 3 area, 4 y offset, 5 model, 6 difficulty, 7 first tile
    public const int LAYER_METADATA_NUM_OF_TILES = 1;
    /// <summary>
    /// Slot 2 is the count of breakable tiles left; PeggleActive treats a value of 1 as a single
    /// brick remaining.
    /// </summary>
    public const int LAYER_METADATA_WORTH = 2;
    public const int LAYER_METADATA_PADDLE_Y_POS = 4;
    public const int LAYER_METADATA_FIRST_TILE_INDEX = 7;
    public const int LAYER_METADATA_LENGTH = 8;
    /// <summary>
    /// Six layer rows of eight ints each; smSOI selects the row.
    /// </summary>
    public static int[][] smLayersMetadata = newArray2D(6, LAYER_METADATA_LENGTH);

    // causes of a tile removal
    public const int SIMPLEBRICK_BEHAVIOUR = 0;
    public const int BRICK_TRIGGERED_BY_LASER = 2;
    public const int EXTERNAL_BEHAVIOUR = 7;
    public const int CONSEQUENCE_OF_TRANSITION = 8;

    /// <summary>
    /// 1024 slots, null at start; PeggleActive reads a layer's slots from its first tile index
    /// onward, so those slots must hold tiles.
    /// </summary>
    public static Tile[] smTileVector = new Tile[1024];
    public static Tile smLastTile;

    // points by tile type (void, key, unbreakable, basic, rock, metal, bonus) and difficulty
    public static readonly int[][] smScores =
    {
        new int[] { 0, 0, 0, 0 },
        new int[] { Tuner.SCORE_KEY_EASY, Tuner.SCORE_KEY_MEDIUM, Tuner.SCORE_KEY_HARD, Tuner.SCORE_KEY_EXPERT },
        new int[] { Tuner.SCORE_UNBREAKABLE_EASY, Tuner.SCORE_UNBREAKABLE_MEDIUM, Tuner.SCORE_UNBREAKABLE_HARD, Tuner.SCORE_UNBREAKABLE_EXPERT },
        new int[] { Tuner.SCORE_BASIC_EASY, Tuner.SCORE_BASIC_MEDIUM, Tuner.SCORE_BASIC_HARD, Tuner.SCORE_BASIC_EXPERT },
        new int[] { Tuner.SCORE_ROCK_EASY, Tuner.SCORE_ROCK_MEDIUM, Tuner.SCORE_ROCK_HARD, Tuner.SCORE_ROCK_EXPERT },
        new int[] { Tuner.SCORE_METAL_EASY, Tuner.SCORE_METAL_MEDIUM, Tuner.SCORE_METAL_HARD, Tuner.SCORE_METAL_EXPERT },
        new int[] { Tuner.SCORE_BONUS_EASY, Tuner.SCORE_BONUS_MEDIUM, Tuner.SCORE_BONUS_HARD, Tuner.SCORE_BONUS_EXPERT }
    };

    public static int NUM_OF_CLASSIC_MODE_LEVELS
    {
        // The normal levels plus one boss level; for example, 9 levels without the boss give 10.
        get { return Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS + 1; }
    }

    /********** STATES **********/

    public const int MINIGAME_STATE_PLAYING_READY = 3;
    public const int MINIGAME_STATE_PLAYING = 4;
    public const int MINIGAME_STATE_COMPLETED = 6;
    public const int MINIGAME_STATE_IN_BETWEEN_PLAYFIELDS = 8;
    public const int MINIGAME_STATE_GAMEOVER = 9;
    public const int MINIGAME_STATE_PLAYING_BONUS_PLAYFIELD_CLEARED = 11;
    public const int MINIGAME_STATE_PLAYING_BONUS_READY = 12;
    public const int MINIGAME_STATE_PLAYING_GOALREACHED = 14;
    public const int MINIGAME_STATE_PLAYING_BOTTOMDESTROYED = 15;
    public const int MINIGAME_STATE_PLAYING_PORTAL_TILE_DESTROYED = 16;
    public const int MINIGAME_STATE_PLAYING_BONUS_NEW_BALL = 17;
    /// <summary>
    /// Fixed durations for the game-over state and the boss level transition.
    /// </summary>
    public const int MINIGAME_GAME_OVER_DURATION = 1000;
    public const int BOSS_LEVEL_TRANSITION_TIME = 3000;

    public const int STATE_PLAYFIELD_SCROLLING_ADD_BOOST = 1;
    public const int STATE_PLAYFIELD_SCROLLING_SUBTRACT_BOOST = 2;
    public const int STATE_PLAYFIELD_SCROLLING_GO_TO_BONUS = 3;
    public const int STATE_PLAYFIELD_SCROLLING_GO_TO_LEVEL = 4;

    public const int GAME_STATE_NONE = 0;
    public const int GAME_STATE_TRANSITION = 1;
    /// <summary>
    /// Same value (5) that Game.logicUpdate maps to the results screen.
    /// </summary>
    public const int NEXT_ACTION_GAME_OVER = 5;
    public const int TEXT_BOX_STATE_REMOVING = MenusTextbox.STATE_INACTIVE;

    /// <summary>
    /// The last direction key: 0 none, 1 left, 2 right.
    /// </summary>
    public const int LAST_KEY_PRESSED_NONE = 0;
    public const int LAST_KEY_PRESSED_LEFT = 1;
    public const int LAST_KEY_PRESSED_RIGHT = 2;

    /********** EVENTS **********/

    public const int EVENT_BALL_PADDLE_COLLISION = 12;
    public const int EVENT_CREATION_PADDLE = 31;
    public const int EVENT_DESTRUCTION_PADDLE = 33;
    public const int EVENT_DESTRUCTION_TILE = 34;
    public const int EVENT_MULTIPLIER = 35;
    public const int EVENT_TILE_HIT = 37;
    public const int EVENT_STATE_CHANGE_MINIGAME = 40;
    public const int EVENT_TIME_EXTENDED_FOREGROUND = 83;
    public const int EVENT_TIME_EXTENDED_BACKGROUND = 84;
    public const int EVENT_SUBTRACT_TIME = 85;
    /// <summary>
    /// A fixed buffer of 150 event ints.
    /// </summary>
    public static int[] smEventQueue = new int[150];

    /********** TUTORIALS AND MUSIC **********/

    public const int TUTORIAL_EVENT_TWO_PADDLES = 4;
    public const int TUTORIAL_EVENT_PLAYFIELD_PORTAL = 5;
    // paddle movement, ball launch, objectives, using power ups, key, bonus brick
    public static readonly int[] TUTORIAL_TIDS = { 265, 259, 264, 267, 262, 260 };
    public static bool[] smTutorialDone = new bool[6];
    public static bool[] smTutorialAdded = new bool[6];
    public static intVector smTextBoxesQueue = new intVector();
    public static MenusTextbox smTextBox;
    public static MenusTextField smTextBoxText;
    public static MenusTextField smTextBoxTouchHereText;

    /// <summary>
    /// Three in-game tracks; Game plays the one in smSelectedIngameMusic.
    /// </summary>
    public static readonly int[] INGAME_MUSIC_RIDS =
    {
        ResourceIDs_Fields.RID_SND_INGAMEMUSIC1, ResourceIDs_Fields.RID_SND_INGAMEMUSIC2, ResourceIDs_Fields.RID_SND_INGAMEMUSIC3
    };

    /********** MATHEMATICS AND PHYSICS **********/

    public const int SIN_TABLE_SIZE = 512;
    /// <summary>
    /// With 512 entries, masking with 511 wraps an angle into the table; for example, 515 &amp; 511
    /// = 3. smSinTable is null until it is assigned.
    /// </summary>
    public const int SIN_MASK = SIN_TABLE_SIZE - 1;
    public const int RANDOM_COEFF = 1103515245;
    public static int[] smSinTable;
    public static evdelix.java.util.Random smRand = new evdelix.java.util.Random();
    public static int m_rnd;

    public static int[][] smPhysicsColPoints = newArray2D(3, 8);
    public static int[] smPhysicsCirclePoints = new int[6];
    public static int[] smCollisionPoints = new int[4];

    /********** STATE VARIABLES **********/

    // input
    public static bool KEY_LEFT;
    public static bool KEY_RIGHT;
    public static bool KEY_ACTION_PRESSED;
    public static bool POINTER_LEFT;
    public static bool POINTER_RIGHT;
    public static bool smCameraFarView;
    public static bool smPressFromDrag;
    public static bool wasDragging;
    public static int smLastKeyPressed;
    public static int smScreenWidth;
    public static int smScreenHeight;
    public static int smDragX;
    public static int accelAngle;
    public static int smSideArrowTimer;
    public static int smDragArrowTimer;
    public static int smPressDeactivationTimer;
    /// <summary>
    /// Game sets this to its resume countdown on the first game frame after a pause.
    /// </summary>
    public static int smMenuPauseTimer;
    public static long smPrevTime;

    // state machine and timers
    public static int smNextAction;
    public static int smGameState;
    public static int smNextGameState;
    public static int smMinigameState;
    public static int smMinigameStateOld;
    public static int smMinigameStateDeferred;
    public static int smStateTime;
    public static int smStateDuration;
    public static int smStateDurationDeferred;
    public static bool smStateTimeZero;
    public static bool sm250msTick;
    public static int sm250msTickCounter;
    public static int smGeneralTimer;
    public static int smTransitionTimer;
    public static int smBossTimer;
    public static int sm_playTime;
    public static int smNumOfEvents;
    /// <summary>
    /// Game's branch conditions read smIsGameOver, and sm_segmentCompleted chooses between the
    /// continue screen and the game-over screen.
    /// </summary>
    public static bool smIsGameOver;
    public static bool smIsTowerSegmentAccomplished;
    public static bool sm_segmentCompleted;

    // playfields
    public static int smSOI;
    public static int smNumOfPlayfields;
    public static int smCurrentPlayfield;
    public static int smPlayfieldType;
    public static int smPlayfieldState;
    public static int smPlayfieldScrollingState;
    public static int smTowerBaseHeight;
    public static int smUpcomingBoss;
    public static int smTile1ShowingDuration;
    public static int smTile2ShowingDuration;
    public static int smSelectedIngameMusic;

    // balls and paddles
    public static int smLives;
    public static int smBallSpeed;
    public static int smBallSpeedScaleFactor = 8;
    public static int smBigPaddleCnt;
    public static int smPaddleSizeChangeTime;

    // score and multipliers
    public static int smPoints;
    public static int smStartPoints;
    public static int smDisplayedPoints;
    public static int smPointTimer;
    /// <summary>
    /// The multiplier starts at 1 and its colour at -1.
    /// </summary>
    public static int smCurrentMultiplier = 1;
    public static int smCurrentMultiplierColor = -1;
    public static int smNxMultiplier = 1;
    public static int smNxTime;
    public static int smCurrentBrokenBricks;
    /// <summary>
    /// The three high scores are the first fields of Game's saved record.
    /// </summary>
    public static int smClassicHighScore;
    public static int smRevolutionHighScore;
    public static int smTimeAttackHighScore;

    // time attack (smTime counts 250 ms ticks)
    public static int smTime;
    public static int smTimeDelta;
    public static int smTimeGained;
    public static int smTimeExtensionForCombos;
    public static int smTimeExtensionComboThreshold;
    public static int smTimeExtensionForClearingLevel;
    public static int smTimeExtensionForGoingUp;
    public static int smTimePenaltyForLoosingPaddle;
    public static int smCurrentTimeAttackPlayfield;
    public static int smPlayfieldReachedInTimeAttack;

    // player rating
    public static int smPlayerRating;
    public static int smOldPlayerRating;
    public static int smTimeBonusRatingTimer;
    public static int smTimeBonusRatingIdleTimer;
    public static int smTimeSinceLastDeath;
    public static bool smDiedInLevel;
    public static bool smDiedInSegment;

    // power ups
    public static int smNumOfPowerUpBoxes;
    public static int smIdlePowerUpTimer;
    public static int smTotalPowerupProbability;
    public static int smWowEffectPowerups;
    public static int smCheatPowerup;
    public static int sm_numOfPowerUps;
    public static int sm_numOfPowerUpsBoss;
    public static int smLaserPowerUpTime;
    public static int smLaserSoundTimer;
    public static int smLaserParticleTimer;
    public static float smLaserWidth;
    public static int smRocketParticleTimer;
    public static int smNukeState;
    public static int smNukeTimer;
    public static int smNukePulsatingTime;
    public static int smSmartBombState;
    public static int smSmartBombTileRef;
    public static bool smGunActive;
    public static bool smGunsSoundPlayed;
    public static int smGunPowerUpTimer;
    public static int smCurrentBullet;
    public static int smGrenadeState;
    public static int smGrenadeTimer;
    public static int smJumpTimer;
    public static bool smMagnetOn;
    public static int smUnstoppableTime;
    public static int smUnstoppableSoundTimer;
    public static int smBigBallTimer;
    public static int smBigBallSoundTimer;
    public static int smMixTime;
    public static bool smMixStep;
    public static int smReverseTime;
    public static int smVisionTwistTimer;
    public static int smVisionTwistType;
    public static int smNearVisionTimer;
    public static float smNearVisionZoom;

    // tutorials
    public static int smCurrentTutorial = -1;
    public static int smTutorialBoxTimer;
    public static bool smCloseTutorial;

    // modes and statistics
    public static int sm_currentGameMode;
    public static int sm_currentLevel;
    /// <summary>
    /// These start values (easy difficulty, 5 classic and 5 revolution lives) hold until a saved
    /// record or a game start replaces them.
    /// </summary>
    public static int sm_difficulty = 1;
    public static bool smClassicBossLevelStarted;
    public static int sm_classicModeLives = 5;
    public static int sm_classicModeScore;
    public static int sm_ultimateModeLives = 5;
    public static int sm_ultimateModeScore;
    public static int sm_ultimateModeTowerBaseHeight;
    public static int sm_ultimateModeCurrentBrokenBricks;
    /// <summary>
    /// Of these counters, Game saves only bonus levels completed, extra paddles, bosses destroyed,
    /// times nuked, the four brick counts and paddles lost.
    /// </summary>
    public static int sm_highestTowerLevel;
    public static int sm_lastFailedLevel;
    public static int sm_timeAttackTimer;
    public static int sm_powerUpsAcquired;
    public static int sm_basicBricksDestroyed;
    public static int sm_rockBricksDestroyed;
    public static int sm_metalBricksDestroyed;
    public static int sm_unbreakableBricksDestroyed;
    public static int sm_paddlesLost;
    public static int sm_bossesDestroyed;
    public static int sm_timesNuked;
    public static int sm_bonusLevelsPlayed;
    public static int sm_bonusLevelsCompleted;
    public static int sm_bossLevelsPlayed;
    public static int sm_classicModeLevelsPlayed;
    public static int sm_classicModeTimesPlayed;
    public static int sm_extraPaddles;

    /********** PROPERTIES **********/

    public static int PlayerRating
    {
        // Clamps to the range 0 to PLAYER_RATING_LIMITS[3]; for example, with a top limit of 1000,
        // a value of 1200 is stored as 1000 and -5 as 0.
        set { smPlayerRating = Math.Max(0, Math.Min(Tuner.PLAYER_RATING_LIMITS[3], value)); }
    }

    /// <summary>Difficulty (1 to 4) of the rating band the player is in.</summary>
    public static int DifficultyFromRating
    {
        // Steps up one level for each of the first three limits the rating reaches, and stops at
        // 4. For example, with limits of 100, 300 and 600, a rating of 350 gives 3 and a rating of
        // 50 gives 1.
        get
        {
            int difficulty = DIFFICULTY_EASY;
            while (difficulty < DIFFICULTY_INSANE && smPlayerRating >= Tuner.PLAYER_RATING_LIMITS[difficulty - 1])
            {
                difficulty++;
            }
            return difficulty;
        }
    }

    /// <summary>True when a single brick is left in a normal playfield; smLastTile is then that brick.</summary>
    public static bool PeggleActive
    {
        get
        {
            // Boss playfields, and layers whose remaining-breakable count is not exactly 1, never
            // count.
            if (smPlayfieldType == BOSS_PLAYFIELD || smLayersMetadata[smSOI][LAYER_METADATA_WORTH] != 1)
            {
                return false;
            }
            int first = smLayersMetadata[smSOI][LAYER_METADATA_FIRST_TILE_INDEX];
            // Scans the current layer's tiles and takes the first live one that is not
            // unbreakable; if none is found, the result is false and smLastTile keeps its old
            // value.
            for (int i = first; i < first + smLayersMetadata[smSOI][LAYER_METADATA_NUM_OF_TILES]; i++)
            {
                if (smTileVector[i].isTileSimplexAlive() && smTileVector[i].TileSimplexType != PLAY_AREA_CELL_BLOCKED)
                {
                    smLastTile = smTileVector[i];
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Builds a jagged array of zero-filled rows; the static initializers above call it while the
    /// type is set up.
    /// </summary>
    private static int[][] newArray2D(int rows, int columns)
    {
        int[][] array = new int[rows][];
        for (int i = 0; i < rows; i++)
        {
            array[i] = new int[columns];
        }
        return array;
    }
}
