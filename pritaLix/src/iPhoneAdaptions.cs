/*
 * Builds every frame of the 3D view of this paddle-and-ball game from the static state of
 * GameEngine. Each doDraw clears three scene managers (background tunnel, main playfield and score
 * overlay), refills them with nodes for tiles, balls, paddles, particles and floor HUD numbers,
 * renders them in a fixed sequence of drawing-order passes, and then draws 2D overlays such as
 * zoom rectangles, power-up indicators and arrows. Game events arrive through notify, which starts
 * fades, info texts, particle effects, paddle bounces and time-score popups; logicUpdate advances
 * all of these timers and the smoothed camera once per tick. Effect state lives in flat int arrays
 * read as fixed-size records and reused as ring buffers or free-slot pools, so new entries
 * overwrite old ones instead of allocating. The expected order is initialize, then initGraphics
 * with steps 0 to 8 (one per call), then logicUpdate and doDraw in turn.
 */
using System;
using Graphics = evdelix.javax.microedition.lcdui.Graphics;

/// <summary>
/// Every member is static; the instance constructor at the end builds an object with no state of
/// its own.
/// </summary>
public class VisualEngine
{
    /// <summary>
    /// Divisor that turns millisecond and transition timers counting to 1000 into 0..1 fractions,
    /// as in the jump arc, the paddle death flight and the camera blend.
    /// </summary>
    public const float SCALE_FACTOR_3D = 1000f;
    public const float DEFAULT_FOV = 45f;
    /// <summary>
    /// Indices into smFontMeshes, matching the order of FONT_MESHES in the static constructor:
    /// digits at 0..9, then minus, plus and slash, then the letters from index 13 on, which puts
    /// the letter X at 36.
    /// </summary>
    private const int FONT_IDX_0 = 0;
    private const int FONT_IDX_MINUS = 10;
    private const int FONT_IDX_PLUS = 11;
    private const int FONT_IDX_SLASH = 12;
    private const int FONT_IDX_A = 13;
    /// <summary>
    /// Indices into smLevelBorderTimer, set by flashBorder and read by drawPlayfieldBorders.
    /// </summary>
    public const int BORDER_LEFT = 0;
    public const int BORDER_RIGHT = 1;
    public const int BORDER_TOP = 2;
    public const int BORDER_BOTTOM = 3;
    /// <summary>
    /// Length of the arrow animation in drawScrollingIndicators; handleTileDestructionEvent loads
    /// smKeyTransitionTimer with it and logicUpdate counts it down to 0.
    /// </summary>
    private const int KEY_TRANSITION_TIME = 1500;
    /// <summary>
    /// Border timers start at this value and count down; drawPlayfieldBorders maps the remaining
    /// time onto a 0..256 blend factor.
    /// </summary>
    private const int BORDER_FLASH_TIME = 300;
    /// <summary>
    /// Slots in each row of smBlockMeshes after the themed tile meshes: indices 0..11 hold three
    /// tile colours for each of four themes, the named slots follow, and 22 is the one mesh
    /// loadBlocks leaves without a texture.
    /// </summary>
    private const int BLOCK_APP_KEY = 12;
    private const int BLOCK_APP_BONUS = 13;
    private const int BLOCK_APP_UNBREAKABLE = 14;
    private const int BLOCK_APP_ROCK1 = 15;
    private const int BLOCK_APP_ROCK2 = 16;
    private const int BLOCK_APP_METAL1 = 17;
    private const int BLOCK_APP_METAL2 = 18;
    private const int BLOCK_APP_METAL3 = 19;
    private const int BLOCK_APP_METAL4 = 20;
    public const int BLOCK_APP_BOSS_WEAK = 21;
    public const int BLOCK_APP_NO_TEXTURE = 22;
    /// <summary>
    /// Idle time in milliseconds after which drawHudArrows switches the side and drag arrows to
    /// frame 2.
    /// </summary>
    public const int VISUAL_FEEDBACK_DURATION = 10000;
    public const int VISUAL_FEEDBACK_COUNT = 10;
    /// <summary>
    /// Values of sm_engineState; START, DIE and LEVEL_CLEAR fall back to PLAY in updateEngineState
    /// once their matching time has passed.
    /// </summary>
    public const int ENGINE_STATE_NONE = 0;
    public const int ENGINE_STATE_PLAY = 1;
    public const int ENGINE_STATE_START = 2;
    public const int ENGINE_STATE_DIE = 3;
    public const int ENGINE_STATE_LEVEL_CLEAR = 4;
    private const int ENGINE_STATE_START_TIME = 1300;
    private const int ENGINE_STATE_DIE_TIME = 1000;
    public const int ENGINE_STATE_LEVEL_CLEAR_TIME = 1500;
    /// <summary>
    /// drawLevelClearedScreen grows the points text over this many milliseconds and draws nothing
    /// after it, 100 ms before the level-clear state itself ends.
    /// </summary>
    public const int ENGINE_STATE_LEVEL_CLEAR_ANIMATION_TIME = 1400;
    private const int ENGINE_STATE_START_HUD_TIME = 500;
    /// <summary>
    /// Size of the particle pool; a particle slot counts as free while its PARTICLE_LOOP_COUNT is 0
    /// or less.
    /// </summary>
    private const int MAX_PARTICLE_COUNT = 300;
    private const int SHOCKWAVE_DURATION = 400;
    /// <summary>
    /// Field offsets inside one particle record of smParticle, PARTICLE_PROPERTY_COUNT ints long.
    /// Position and speed are fixed point: drawParticleSystem scales the position by 15/65536 for
    /// 3D nodes, drawParticleSystem2D by the screen size over 65536, and the ORIGIN fields hold the
    /// unscaled start point that is added afterwards.
    /// </summary>
    private const int PARTICLE_X = 0;
    private const int PARTICLE_Y = 1;
    private const int PARTICLE_Z = 2;
    private const int PARTICLE_SPEED_X = 3;
    private const int PARTICLE_SPEED_Y = 4;
    private const int PARTICLE_SPEED_Z = 5;
    private const int PARTICLE_ACC_X = 6;
    private const int PARTICLE_ACC_Y = 7;
    private const int PARTICLE_ACC_Z = 8;
    private const int PARTICLE_LIFE = 9;
    private const int PARTICLE_LOOP_COUNT = 10;
    private const int PARTICLE_TYPE = 11;
    private const int PARTICLE_ORIGIN_X = 12;
    private const int PARTICLE_ORIGIN_Y = 13;
    private const int PARTICLE_ORIGIN_Z = 14;
    private const int PARTICLE_PROPERTY_COUNT = 15;
    /// <summary>
    /// Effect ids stored in the low byte of PARTICLE_TYPE; initializeParticle and
    /// drawParticleSystem switch on type &amp; 255.
    /// </summary>
    public const int PARTICLE_EFFECT_EXPLOSION = 0;
    public const int PARTICLE_EFFECT_SHOCKWAVE = 1;
    public const int PARTICLE_EFFECT_BGSCROLL_UP = 2;
    public const int PARTICLE_EFFECT_BGSCROLL_DOWN = 3;
    public const int PARTICLE_EFFECT_ACHIEVEMENT = 4;
    public const int PARTICLE_EFFECT_TRAIL_FIRE = 5;
    public const int PARTICLE_EFFECT_TRAIL_FIRE2 = 6;
    public const int PARTICLE_EFFECT_TRAIL_FIRE3 = 7;
    public const int PARTICLE_EFFECT_ROCKET_TAIL = 8;
    public const int PARTICLE_EFFECT_BRICK_EXPLOSION_LARGE = 9;
    public const int PARTICLE_EFFECT_BRICK_EXPLOSION_MEDIUM = 10;
    public const int PARTICLE_EFFECT_BRICK_EXPLOSION_SMALL = 11;
    public const int PARTICLE_EFFECT_BRICK_EXPLOSION_KEY = 12;
    public const int PARTICLE_EFFECT_LASER_HIT = 13;
    public const int PARTICLE_EFFECT_POWERUP_EXPLOSION = 14;
    public const int PARTICLE_EFFECT_BRICK_EXPLOSION_PARTICLES = 15;
    public const int PARTICLE_EFFECT_CHE_PARTICLE = 16;
    /// <summary>
    /// Lifetimes in milliseconds; the drawing code divides the remaining life by them to derive
    /// alpha and size.
    /// </summary>
    private const int PARTICLE_EFFECT_ROCKET_MAX_LIFE = 500;
    private const int PARTICLE_EFFECT_LASER_MAX_LIFE = 200;
    private const int PARTICLE_EFFECT_EXPLOSION_MAX_LIFE = 1000;
    private const int PARTICLE_EFFECT_FIRE_TRAIL_MAX_LIFE = 600;
    private const int PARTICLE_EFFECT_BRICK_FLASH_LIFE = 400;
    private const int PARTICLE_EFFECT_CHE_LIFE = 2400;
    /// <summary>
    /// Slots of the fade arrays, which hold COLOR_INDICES entries; setupAllAreaFades uses slots
    /// 0..5, setupFullscreenFade uses HIGHLIGHT2 and PADDLEAREA, and handleTileDestructionEvent
    /// uses slot 6.
    /// </summary>
    private const int AREA_INDEX_SHADOW = 0;
    private const int AREA_INDEX_MIDDLE = 1;
    private const int AREA_INDEX_HIGHLIGHT = 2;
    private const int AREA_INDEX_HIGHLIGHT2 = 3;
    private const int AREA_INDEX_HUD = 4;
    private const int AREA_INDEX_PADDLEAREA = 5;
    private const int ANIMATION_STATE_NOT_ACTIVE = 0;
    private const int ANIMATION_STATE_ACTIVE = 1;
    /// <summary>
    /// Field offsets of one animation record in sm_animations. TYPE packs the tile size into the
    /// low 16 bits and the cause into the high 16; an entry waits until THRESHOLD_TIMER reaches
    /// THRESHOLD and then fades over TILE_ANIMATION_TOTAL_TIME, counted in TIMER.
    /// </summary>
    private const int ANIMATION_STATE = 0;
    private const int ANIMATION_POSITION_X = 1;
    private const int ANIMATION_POSITION_Y = 2;
    private const int ANIMATION_POSITION_Z = 3;
    private const int ANIMATION_TIMER = 4;
    private const int ANIMATION_THRESHOLD = 5;
    private const int ANIMATION_THRESHOLD_TIMER = 6;
    private const int ANIMATION_REPEATS = 7;
    private const int ANIMATION_TYPE = 8;
    private const int ANIMATION_REFERENCE = 9;
    private const int ANIMATION_STRUCT_SIZE = 10;
    private const int MAX_ANIMATIONS = 30;
    private const int TILE_ANIMATION_TOTAL_TIME = 500;
    public const int SCALE_BASE = 256;
    /// <summary>
    /// Drawing orders that split the main scene into passes in doDraw: particles render after the
    /// ordinary nodes, the nuke after the power-up boxes, and multipliers after a depth clear so
    /// nothing hides them.
    /// </summary>
    private const int PARTICLE_DRAWING_ORDER = 5;
    private const int NUKE_DRAWING_ORDER = 20;
    private const int MULTIPLIER_DRAWING_ORDER = 40;
    /// <summary>
    /// Zoom rectangles live in a ring of MAX_ZOOMERS records of ZOOM_STRUCT_SIZE ints;
    /// addZoomerToQueue overwrites the oldest one.
    /// </summary>
    private const int MAX_ZOOMERS = 15;
    private const int ZOOM_POSITION_X = 0;
    private const int ZOOM_POSITION_Y = 1;
    private const int ZOOM_START = 2;
    private const int ZOOM_END = 3;
    private const int ZOOM_TIMER = 4;
    private const int ZOOM_TIME = 5;
    private const int ZOOM_TYPE = 6;
    private const int ZOOM_SIZE = 7;
    private const int ZOOM_DELAY = 8;
    private const int ZOOM_DELAY_TIMER = 9;
    private const int ZOOM_STRUCT_SIZE = 10;
    private const int ZOOM_TYPE_LINEAR = 1;
    private const int ZOOM_TYPE_PERSPECTIVE = 2;
    /// <summary>
    /// The ball trail holds BALL_TRAIL_LENGTH x, y, z triples, and BALL_PARTICLE_COUNT trail
    /// particles are emitted from it in updateBallTrailParticles.
    /// </summary>
    private const int BALL_TRAIL_LENGTH = 50;
    private const int BALL_PARTICLE_COUNT = 5;
    private const int BALL_TRAIL_MIN_TIME = 100;
    private const int BALL_TRAIL_MAX_TIME = 300;
    /// <summary>
    /// Minimum trail particle lifetimes; updateBallTrailParticles adds 0..199 ms of random spread,
    /// and the FIREBALL values apply while unstoppable time is running.
    /// </summary>
    private const int FIREBALL_TRAIL_MIN_TIME = 150;
    private const int FIREBALL_TRAIL_MAX_TIME = 350;
    /// <summary>
    /// Ring size of the combo multiplier popups; each popup shows for MULTIPLIER_TIME milliseconds.
    /// </summary>
    private const int MAX_SCORES = 5;
    private const int MULTIPLIER_TIME = 500;
    private const int MULTIPLIER_SCALE = 1000;
    private const int MULTIPLIER_INDEX_X = 0;
    private const int MULTIPLIER_INDEX_Y = 1;
    private const int MULTIPLIER_INDEX_TIMER = 2;
    private const int MULTIPLIER_INDEX_VALUE = 3;
    private const int MULTIPLIER_STRUCT_SIZE = 4;
    /// <summary>
    /// Each side mask equals 1 shifted left by the matching bit number, so a set of sides can be
    /// tested with either form.
    /// </summary>
    public const int BLOCK_SIDE_LEFT_BIT = 0;
    public const int BLOCK_SIDE_RIGHT_BIT = 1;
    public const int BLOCK_SIDE_FRONT_BIT = 2;
    public const int BLOCK_SIDE_BOTTOM_BIT = 3;
    public const int BLOCK_SIDE_LEFT = 1;
    public const int BLOCK_SIDE_RIGHT = 2;
    public const int BLOCK_SIDE_FRONT = 4;
    public const int BLOCK_SIDE_BOTTOM = 8;
    private const int FLASH_DURATION = 700;
    /// <summary>
    /// Tile colours per theme: draw3DTiles picks mesh index TileSimplexColor + BGColorIndex * 3.
    /// </summary>
    private const int COLOR_PROFILE_TILES = 3;
    public const bool USE_PULSING_BOSS_TILES = true;
    public const bool OPTIMIZE_PLAYFIELD_BORDER_RENDERING = false;
    public const int COLOR_INDEX_HUDITEMS = 6;
    public const int COLOR_INDICES = 7;
    /// <summary>
    /// Starting colour profiles per difficulty; in game mode 2 BGColorIndex turns
    /// sm_currentColorProfile into a theme with modulo BACKGROUND_COLORS.Length.
    /// </summary>
    public const int COLOR_PROFILE_EASY_START = 0;
    public const int COLOR_PROFILE_MEDIUM_START = 3;
    public const int COLOR_PROFILE_HARD_START = 7;
    public const int COLOR_PROFILE_EXPERT_START = 12;
    /// <summary>
    /// Each background gradient entry is a colour followed by the height percentage at which that
    /// colour applies.
    /// </summary>
    private const int BG_INFO_LEN = 2;
    public const bool USE_ZOOMER_QUEUE = true;
    /// <summary>
    /// Scale from game units to 3D units. A grid cell of 360 by 540 game units becomes 99.72 by
    /// 134.622 units in 3D, which is what getTileXIn3D and getTileZIn3D return per cell.
    /// </summary>
    private const float GFX_SCALE_MUL_X = 0.277f;
    private const float GFX_SCALE_MUL_Z = 0.2493f;
    /// <summary>
    /// Edge length in pixels of the touch area tested for each activated power-up slot.
    /// </summary>
    public const int POWERUP_BOX_SIZE = 56;
    /// <summary>
    /// drawTimeScale grows the popup scale linearly from 128 to 768 in 256ths, that is from half
    /// size to three times size, over the popup's duration.
    /// </summary>
    private const int TIME_SCALE_SCALEVALUE_START = 128;
    private const int TIME_SCALE_SCALEVALUE_END = 768;
    private const int FADE_TYPE_SIN = 1;
    private const bool FADE_UP = true;
    private const bool FADE_DOWN = false;
    /// <summary>
    /// States of the info text. updateInfo moves START straight to DISPLAY on the next tick, and
    /// DISPLAY ends after INFO_TIME_DISPLAY.
    /// </summary>
    private const int INFO_STATE_NONE = 0;
    private const int INFO_STATE_START = 1;
    private const int INFO_STATE_DOWN = 2;
    private const int INFO_STATE_DISPLAY = 3;
    private const int INFO_STATE_UP = 4;
    private const int INFO_TIME_DOWN = 500;
    private const int INFO_TIME_DISPLAY = 2000;
    private const int INFO_TIME_UP = 500;
    /// <summary>
    /// Z distance in 3D units between neighbouring playfield layers: doDraw shifts the layer being
    /// scrolled to or from by it, and the camera travels it during minigame states 14 and 15.
    /// </summary>
    private const int CAMERA_SCROLLING_DISTANCE = 3700;

    /// <summary>
    /// Cached screen size, set by initialize and refreshed from Toolkit at the start of each
    /// doDraw.
    /// </summary>
    private static int sm_screenWidth;
    private static int sm_screenHeight;
    public static SpriteObject smLeftArrowSmall;
    public static SpriteObject smRightArrowSmall;
    private static int[] FONT_MESHES;
    public static Engine3D.CYLENIXMesh[] smFontMeshes;
    public static float[] smPnt;
    public static Engine3D.CYLENIXMesh smAICube;
    public static Engine3D.CYLENIXMesh smAIBGStar;
    /// <summary>
    /// Counts down from KEY_TRANSITION_TIME after a type-1 tile is hit; drawScrollingIndicators
    /// turns it into the arrow's blend toward the key block.
    /// </summary>
    private static int smKeyTransitionTimer;
    /// <summary>
    /// Four flash timers indexed by BORDER_LEFT..BORDER_BOTTOM, counted down to 0 in logicUpdate.
    /// </summary>
    public static int[] smLevelBorderTimer;
    /// <summary>
    /// Set by initGraphics step 8; once true, every later initGraphics call returns at once.
    /// </summary>
    public static bool smGraphicsLoaded;
    public static Engine3D.CYLENIXMesh smBonusLevelShape;
    public static Engine3D.CYLENIXMesh smBossLevelShape;
    public static Engine3D.CYLENIXMesh mNukeBlast;
    /// <summary>
    /// Shake time in milliseconds; updateShake counts it down, and getColorValueAtBG brightens the
    /// background by up to 30 while it runs.
    /// </summary>
    public static int smShakeTimer;
    /// <summary>
    /// Last drawn 3D position of each of the three balls, written by drawBall and used by
    /// logicUpdate as the origin of fire trail particles.
    /// </summary>
    private static int[][] smPreviousBallPos;
    private static Engine3D.CYLENIXMesh smLevelBorderHShape;
    private static Engine3D.CYLENIXMesh smLevelBorderVShape;
    /// <summary>
    /// Random camera offsets recomputed by updateShake every tick; NormalCameraX, NormalTargetX and
    /// NormalTargetZ include them.
    /// </summary>
    public static float smCameraShakeX;
    public static float smCameraShakeZ;
    private static float smCameraShakeTX;
    private static float smCameraShakeTZ;
    /// <summary>
    /// 3D position of the key mesh on a type-1 tile, saved by draw3DTiles and used by
    /// drawScrollingIndicators as the arrow's end point.
    /// </summary>
    private static int smKeyBlockX;
    private static int smKeyBlockY;
    private static int smKeyBlockZ;
    private static Engine3D.CYLENIXMesh smSlashShape;
    private static Engine3D.CYLENIXMesh smBonusShape;
    private static Engine3D.CYLENIXMesh smArrowShape;
    private static Engine3D.CYLENIXMesh smKeyShape;
    private static Engine3D.CYLENIXMesh smHeartShape;
    public static Engine3D.CYLENIXMesh smLaserShape;
    /// <summary>
    /// Second copy of the laser geometry whose texture coordinates stay untouched; modifyLaserUVs
    /// reads them as the base for the scrolled ones.
    /// </summary>
    public static Engine3D.CYLENIXMesh smLaserShapeTmp;
    public static Engine3D.CYLENIXTexture smLaserTexture;
    public static string smLaserImage;
    public static Engine3D.CYLENIXMesh smBulletShape;
    private static Engine3D.CYLENIXMesh smTunnelMesh;
    /// <summary>
    /// Second copy of the tunnel mesh whose texture coordinates stay untouched; modifyTunnelUVs
    /// reads them as the base for the scrolled ones.
    /// </summary>
    private static Engine3D.CYLENIXMesh smTunnelMeshTmp;
    /// <summary>
    /// Six tunnel textures: indices 0..3 follow BGColorIndex, and index 4 is used on bonus
    /// playfields and in minigame state 16.
    /// </summary>
    private static Engine3D.CYLENIXTexture[] smTunnelTexture;
    private static Engine3D.CYLENIXTexture[] smBorderTexture;
    private static Engine3D.CYLENIXTexture[] smBallTexture;
    private static Engine3D.CYLENIXTexture[] smFireBallTexture;
    public static int smMenuBackgroundTimer;
    private static int smBallTimer;
    private static Engine3D.CYLENIXMesh smShockwaveShape;
    private static Engine3D.CYLENIXMesh smParticleShape;
    private static Engine3D.CYLENIXMesh smBlueParticleShape;
    private static Engine3D.CYLENIXMesh smCheParticleShape;
    private static Engine3D.CYLENIXMesh smRocketShape;
    private static Engine3D.CYLENIXMesh smMineShape;
    private static Engine3D.CYLENIXMesh smMineChainShape;
    private static Engine3D.CYLENIXMesh smGrenadeShape;
    /// <summary>
    /// Accumulates time so that a background scroll particle starts every 100 ms during minigame
    /// states 14 and 15.
    /// </summary>
    private static int smScrollParticleTimer;
    public static Engine3D.CYLENIXMesh smCannonShape;
    public static Engine3D.CYLENIXMesh smCannonPaddleShape;
    public static Engine3D.CYLENIXMesh smBallShape;
    public static Engine3D.CYLENIXMesh smBallShapeHighlight;
    public static Engine3D.CYLENIXMesh smBallShadowShape;
    private static Engine3D.CYLENIXMesh smCornerShape;
    public static SpriteObject smPowerupNeutral;
    public static SpriteObject smPowerupPositive;
    public static SpriteObject smPowerupNegative;
    private static SpriteObject smPowerupShadow;
    private static SpriteObject[] smPowerupIcons;
    private static SpriteObject smScrollingParticle;
    /// <summary>
    /// Milliseconds spent in the current engine state; changeEngineState resets it to 0.
    /// </summary>
    private static int sm_engineTimer;
    public static int sm_engineState;
    private static bool sm_startupSequenceShakeDone;
    /// <summary>
    /// Particle pool of MAX_PARTICLE_COUNT records, each PARTICLE_PROPERTY_COUNT ints long.
    /// </summary>
    private static int[] smParticle;
    private static readonly int[] BASIC_TILE_RIDS;
    public static readonly int[] POWERUP_RIDS;
    /// <summary>
    /// Ring of MAX_ANIMATIONS fading-tile records, written at sm_currentAnimationIndex.
    /// </summary>
    private static int[] sm_animations;
    private static int sm_currentAnimationIndex;
    public static bool sm_drawPowerUpBoxes;
    /// <summary>
    /// Per-paddle bounce state: setupPaddleHit fills timer, duration and max, and updatePaddleHits
    /// derives delta, the vertical offset that drawPaddle applies.
    /// </summary>
    private static int[] sm_paddleHitTimer;
    private static int[] sm_paddleHitDuration;
    private static int[] sm_paddleHitMax;
    private static int[] sm_paddleHitDelta;
    private static int sm_currentZoomIndex;
    private static int[] sm_zoomers;
    /// <summary>
    /// Ring of BALL_TRAIL_LENGTH positions, written at sm_ballTrailIndex by updateBallTrail.
    /// </summary>
    private static int[] sm_ballTrail;
    /// <summary>
    /// BALL_PARTICLE_COUNT trail particles; updateBallTrailParticles writes each one as x, y, z,
    /// remaining life and start life.
    /// </summary>
    private static int[] sm_ballParticles;
    private static int sm_ballTrailIndex;
    private static int sm_ballTrailParticleIndex;
    private static int sm_ballTrailParticleTime;
    private static int sm_currentScoreIndex;
    /// <summary>
    /// Ring of MAX_SCORES popups, each holding x, z, timer and value.
    /// </summary>
    private static int[] sm_comboMultipliers;
    public static readonly int[] POWERUP_TIDS;
    /// <summary>
    /// Localized names in the order of the POWERUP_TIDS pairs, filled by initPowerUpNames.
    /// </summary>
    private static string[] sm_powerUpNames;
    /// <summary>
    /// Free-running millisecond clock for animations; initialize sets it to 0 and logicUpdate adds
    /// each tick's delta.
    /// </summary>
    public static int sm_effectTimer;
    public static int sm_currentColorProfile;
    public static int smColorTheme;
    public static readonly int[][] BACKGROUND_COLORS;
    public static readonly int[] BONUS_COLORS;
    /// <summary>
    /// Remaining flash time; getColorValueAtBG adds 42 brightness for a full FLASH_DURATION flash
    /// (700 * 60 / 1000) and less as it runs down.
    /// </summary>
    public static int sm_flashTimer;
    private static Engine3D.CYLENIXMesh smPaddleMesh;
    private static Engine3D.CYLENIXMesh smPaddleShadowMesh;
    /// <summary>
    /// Block meshes per tile size (three rows) and per appearance slot, built once by loadBlocks.
    /// </summary>
    private static Engine3D.CYLENIXMesh[][] smBlockMeshes;
    private static Engine3D.CYLENIXMesh[] smShadowMeshes;
    /// <summary>
    /// The background manager holds the tunnel, the main one the playfield, and the overlay one
    /// large font glyphs seen from above.
    /// </summary>
    public static Engine3D.CYLENIXSceneManager smBackgroundSceneManager;
    public static Engine3D.CYLENIXSceneManager smScoreOverlaySceneManager;
    public static Engine3D.CYLENIXSceneManager smSceneManager;
    private static Engine3D.CYLENIXMesh smTestMesh;
    private static Engine3D.CYLENIXSceneNode smTestNode;
    public static int smTextureHandle;
    private static string[] smTunnelTextureImages;
    /// <summary>
    /// Reused transform for the three sprite layers of each power-up box.
    /// </summary>
    private static Engine3D.CYLENIXTransform smPowerupBoxTransform;
    public static readonly int[] ACTIVATED_POWER_UP_POSITIONS;
    /// <summary>
    /// Time-score popup state: setupTimeScale starts it, updateTimeScale ends it after
    /// sm_timeScaleTime, and drawTimeScale draws it.
    /// </summary>
    private static int sm_timeScaleTime;
    private static int sm_timeScaleValue;
    private static int sm_timeScaleTimer;
    private static bool sm_timeScaleActive;
    /// <summary>
    /// Per-slot fade state written by setupFade; a slot takes a new fade only while its enabled
    /// flag is false, and resetFading clears all flags.
    /// </summary>
    private static bool[] sm_fadeEnabled;
    private static bool[] sm_fadingUp;
    private static int[] sm_fadeTypes;
    private static int[] sm_fadeTimers;
    private static int[] sm_fadeTimersEnd;
    private static int[] sm_fadeValues;
    /// <summary>
    /// Info text state machine; the text itself comes from sm_powerUpNames.
    /// </summary>
    private static int sm_infoState;
    private static int sm_infoTimer;
    private static string sm_infoText;
    /// <summary>
    /// Smoothed camera eye and target, moved toward updateCamera's goal each tick and sent to the
    /// camera by setCamera.
    /// </summary>
    public static float smCameraX;
    public static float smCameraY;
    public static float smCameraZ;
    public static float smCameraTargetX;
    public static float smCameraTargetY;
    public static float smCameraTargetZ;
    /// <summary>
    /// Tick timer; each time it passes 2000 ms updateCamera moves smMechanicPrefferenceCounter up
    /// for far view and down otherwise.
    /// </summary>
    public static int smFlurryTickTimer;
    public static int smMechanicPrefferenceCounter;
    /// <summary>
    /// Z offset added to every playfield node while drawing; doDraw sets it to plus or minus
    /// CAMERA_SCROLLING_DISTANCE for the neighbouring layer and back to 0 for the current one.
    /// </summary>
    private static float smScrollingZOffset;
    private static CharArrayString fpsString;
    /// <summary>
    /// Screen position of paddle 0's centre, computed by updatePaddleCenterProjection and used to
    /// place the drag arrow.
    /// </summary>
    public static int smPaddleCenterProjectionX;
    public static int smPaddleCenterProjectionY;

    /// <summary>
    /// Z offset that drawPaddle applies to paddle 1 before turning it.
    /// </summary>
    public static float PaddleDepth
    {
        get { return 50f; }
    }

    /// <summary>
    /// Base ball radius in 3D units, used to lift the ball above the floor and to size particle
    /// quads (three times this).
    /// </summary>
    public static int BallScaleIn3D
    {
        get { return 54; }
    }

    /// <summary>
    /// Number of initGraphics steps, 0..8, the last of which marks loading as complete.
    /// </summary>
    public static int LoadingCount
    {
        get { return 9; }
    }

    private static bool UnstoppableActive
    {
        get { return GameEngine.smUnstoppableTime > 0; }
    }

    private static float BallX
    {
        get
        {
            // Uses the first active ball, or ball 0 when none is active.
            int[] ball = GameEngine.smBalls[ActiveBallIndex];
            return getWorldXIn3D(ball[4]);
        }
    }

    private static float BallY
    {
        get
        {
            // Height of the jump arc: with j = smJumpTimer / 1000 the height is (j - j*j) * 2000,
            // so 0 at j = 0 and j = 1 and 500 at j = 0.5.
            float jump = GameEngine.smJumpTimer / SCALE_FACTOR_3D;
            return (-jump * jump + 1f * jump) * 2000f;
        }
    }

    private static float BallZ
    {
        get
        {
            int[] ball = GameEngine.smBalls[ActiveBallIndex];
            return getWorldZIn3D(ball[5]);
        }
    }

    public static int PowerupSelCenterX
    {
        get { return Toolkit.ScreenWidth / 2; }
    }

    /// <summary>
    /// Places the power-up selection row one icon height plus 1/32 of the screen above the bottom;
    /// for a 480-pixel screen and a 56-pixel icon this is 480 - 56 - 15 = 409. It reads icon 6, so
    /// initGraphics step 7 must have run.
    /// </summary>
    public static int PowerupSelCenterY
    {
        get
        {
            int iconHeight = smPowerupIcons[6].Height;
            int y = sm_screenHeight - iconHeight;
            y -= sm_screenHeight >> 5;
            return y;
        }
    }

    /// <summary>
    /// Background colour sampled at mid-screen, lifted by 24 per channel and clamped at 255; HUD
    /// colours are blended from it.
    /// </summary>
    private static int BGColor
    {
        get
        {
            int color = getColorValueAtBG(BGColorIndex, sm_screenHeight / 2);
            int red = color >> 16;
            int green = (color & 65280) >> 8;
            int blue = color & 255;
            red = Math.Min(255, red + 24);
            green = Math.Min(255, green + 24);
            blue = Math.Min(255, blue + 24);
            return red << 16 | green << 8 | blue;
        }
    }

    /// <summary>
    /// Game mode 2 cycles through the BACKGROUND_COLORS themes with the colour profile; other modes
    /// use smColorTheme directly. The result indexes the ball, border and tunnel texture tables and
    /// the tile-theme meshes.
    /// </summary>
    private static int BGColorIndex
    {
        get
        {
            if (GameEngine.sm_currentGameMode == 2)
            {
                return sm_currentColorProfile % BACKGROUND_COLORS.Length;
            }
            return smColorTheme;
        }
    }

    /// <summary>
    /// Camera X sits over the field centre (tile column 10, 997.2 units) and follows paddle 0 by
    /// 15% of its offset from there; the target follows by 10%, so the view leans slightly toward
    /// the paddle.
    /// </summary>
    private static float NormalCameraX
    {
        get { return getTileXIn3D(10) + (getPaddleXIn3D(0) - getTileXIn3D(10)) * 0.15f + smCameraShakeX; }
    }

    private static float NormalCameraY
    {
        get { return 1663f; }
    }

    private static float NormalCameraZ
    {
        get { return 2889f; }
    }

    private static float NormalTargetX
    {
        get
        {
            float x = getTileXIn3D(10) + (getPaddleXIn3D(0) - getTileXIn3D(10)) * 0.1f;
            return x + smCameraShakeX;
        }
    }

    private static float NormalTargetY
    {
        get { return 0f; }
    }

    private static float NormalTargetZ
    {
        get { return 1493f + smCameraShakeZ; }
    }

    private static float TransCameraX
    {
        get { return NormalCameraX; }
    }

    /// <summary>
    /// Transition camera paths for minigame states 16 and 17, driven by smTransitionTimer in
    /// integer math; with the timer at 1000, state 16 lowers the eye by 1660 and pulls it in by
    /// 510, while state 17 lowers it by 2660 and moves it back by 1000.
    /// </summary>
    private static float TransCameraY
    {
        get { return NormalCameraY - GameEngine.smTransitionTimer * 1660 / 1000; }
    }

    private static float TransCameraZ
    {
        get { return NormalCameraZ - GameEngine.smTransitionTimer * 510 / 1000; }
    }

    /// <summary>
    /// Look-at Z for both transitions, starting at tile row 10 and moving one unit toward lower Z
    /// per timer unit.
    /// </summary>
    private static float TransCameraLZ
    {
        get { return getTileZIn3D(10) - GameEngine.smTransitionTimer * 1000 / 1000; }
    }

    private static float TransCameraX3
    {
        get { return NormalCameraX; }
    }

    private static float TransCameraY3
    {
        get { return NormalCameraY - GameEngine.smTransitionTimer * 2660 / 1000; }
    }

    private static float TransCameraZ3
    {
        get { return NormalCameraZ + GameEngine.smTransitionTimer * 1000 / 1000; }
    }

    /// <summary>
    /// Returns the first of the three balls whose field 1 is non-zero, or 0 when none is.
    /// </summary>
    public static int ActiveBallIndex
    {
        get
        {
            for (int i = 0; i < 3; i++)
            {
                if (GameEngine.smBalls[i][1] != 0)
                {
                    return i;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Counts the colour flash down to 0 and never below.
    /// </summary>
    private static void updateColorFlashes(int a_deltaTime)
    {
        sm_flashTimer = Math.Max(0, sm_flashTimer - a_deltaTime);
    }

    /// <summary>
    /// Clears the short-lived effects: fades, info text, time-score popup, tile animations,
    /// particles, multiplier popups, ball trail and trail particles, plus the screen flash.
    /// Zoomers, paddle bounces and border timers are left as they are.
    /// </summary>
    private static void reset()
    {
        resetFading();
        resetInfo();
        sm_timeScaleActive = false;
        clearAnimationQueue();
        clearParticleSystem();
        clearComboMultipliers();
        resetBallTrail();
        resetBallTrailParticles();
        sm_flashTimer = 0;
    }

    /// <summary>
    /// Tile size in 3D units by TileSimplexSize: size 3 is 200 wide, 200 high and 300 deep, size 2
    /// is 200 wide, 150 high and 150 deep, and any other size is 90 wide, 100 high and 150 deep.
    /// handleTileDestructionEvent halves these to find a tile's centre.
    /// </summary>
    private static float getTileXSizeIn3D(Tile tile)
    {
        switch (tile.TileSimplexSize)
        {
            case 2:
            case 3:
                return 200f;
            default:
                return 90f;
        }
    }

    private static float getTileYSizeIn3D(Tile tile)
    {
        switch (tile.TileSimplexSize)
        {
            case 3:
                return 200f;
            case 2:
                return 150f;
            default:
                return 100f;
        }
    }

    private static float getTileZSizeIn3D(Tile tile)
    {
        if (tile.TileSimplexSize == 3)
        {
            return 300f;
        }
        return 150f;
    }

    /// <summary>
    /// Converts a grid column to 3D X: column 10 gives 10 * 360 * 0.277 = 997.2.
    /// </summary>
    public static float getTileXIn3D(int x)
    {
        return x * 360 * GFX_SCALE_MUL_X;
    }

    /// <summary>
    /// Converts a grid row to 3D Z: row 1 gives 540 * 0.2493 = 134.622.
    /// </summary>
    public static float getTileZIn3D(int y)
    {
        return y * 540 * GFX_SCALE_MUL_Z;
    }

    /// <summary>
    /// Converts game-unit positions, such as ball and paddle fields 4 and 5, to 3D without the grid
    /// step.
    /// </summary>
    public static float getWorldXIn3D(int x)
    {
        return x * GFX_SCALE_MUL_X;
    }

    public static float getWorldZIn3D(int y)
    {
        return y * GFX_SCALE_MUL_Z;
    }

    /// <summary>
    /// Paddle fields 4 and 14 are its left edge and width in game units, so this returns the
    /// paddle's centre in 3D.
    /// </summary>
    public static float getPaddleXIn3D(int paddle)
    {
        return getWorldXIn3D(GameEngine.smPaddle[paddle][4] + GameEngine.smPaddle[paddle][14] / 2);
    }

    /// <summary>
    /// Cancels animations of one owner that are still waiting for their threshold; entries already
    /// fading are left to finish. An owner of -1 cancels every waiting entry whose owner is not -1.
    /// </summary>
    private static void removeAnimationsWithOwner(int owner)
    {
        for (int i = 0; i < MAX_ANIMATIONS; i++)
        {
            int offset = i * ANIMATION_STRUCT_SIZE;
            if (sm_animations[offset + ANIMATION_STATE] == ANIMATION_STATE_ACTIVE
                && sm_animations[offset + ANIMATION_THRESHOLD_TIMER] < sm_animations[offset + ANIMATION_THRESHOLD])
            {
                if ((owner == -1 && sm_animations[offset + ANIMATION_REFERENCE] != -1) || sm_animations[offset + ANIMATION_REFERENCE] == owner)
                {
                    sm_animations[offset + ANIMATION_STATE] = ANIMATION_STATE_NOT_ACTIVE;
                }
            }
        }
    }

    /// <summary>
    /// Writes the popup into the next ring slot, so a sixth popup overwrites the first even while
    /// that one is still showing.
    /// </summary>
    private static void addComboMultiplier(int x, int y, int value)
    {
        int offset = sm_currentScoreIndex * MULTIPLIER_STRUCT_SIZE;
        sm_comboMultipliers[offset + MULTIPLIER_INDEX_X] = x;
        sm_comboMultipliers[offset + MULTIPLIER_INDEX_Y] = y;
        sm_comboMultipliers[offset + MULTIPLIER_INDEX_TIMER] = MULTIPLIER_TIME;
        sm_comboMultipliers[offset + MULTIPLIER_INDEX_VALUE] = value;
        sm_currentScoreIndex++;
        sm_currentScoreIndex %= MAX_SCORES;
    }

    private static void clearComboMultipliers()
    {
        for (int i = 0; i < MAX_SCORES; i++)
        {
            sm_comboMultipliers[i * MULTIPLIER_STRUCT_SIZE + MULTIPLIER_INDEX_TIMER] = 0;
        }
    }

    /// <summary>
    /// Timers are allowed to go below 0; drawComboMultipliers only draws slots whose timer is
    /// positive.
    /// </summary>
    private static void updateComboMultipliers(int a_deltaTime)
    {
        for (int i = 0; i < MAX_SCORES; i++)
        {
            sm_comboMultipliers[i * MULTIPLIER_STRUCT_SIZE + MULTIPLIER_INDEX_TIMER] -= a_deltaTime;
        }
    }

    /// <summary>
    /// Each popup grows as its timer runs down: scale = (1000 - 1000 * timer / 500) / 2, so a timer
    /// of 250 gives 250 and a digit pitch of 90 * 250 / 256 = 87. Digits are placed right to left
    /// from the stored x, and the X glyph (font index 36) goes to the left of them.
    /// </summary>
    private static void drawComboMultipliers()
    {
        for (int i = 0; i < MAX_SCORES; i++)
        {
            int offset = i * MULTIPLIER_STRUCT_SIZE;
            int timer = sm_comboMultipliers[offset + MULTIPLIER_INDEX_TIMER];
            if (timer > 0)
            {
                int scale = MULTIPLIER_SCALE - MULTIPLIER_SCALE * timer / MULTIPLIER_TIME;
                scale /= 2;
                int value = sm_comboMultipliers[offset + MULTIPLIER_INDEX_VALUE];
                int color = 16777215;
                int digitWidth = 90 * scale >> 8;
                int spacing = 1;
                int posX = sm_comboMultipliers[offset + MULTIPLIER_INDEX_X];
                int posZ = sm_comboMultipliers[offset + MULTIPLIER_INDEX_Y];
                // A value of 0 or less places no digits, only the X glyph.
                while (value > 0)
                {
                    int digit = value % 10;
                    value /= 10;
                    if (digit >= 0 && digit < 10)
                    {
                        Engine3D.CYLENIXSceneNode digitNode = smSceneManager.addNode();
                        digitNode.attachMesh(smFontMeshes[digit]);
                        digitNode.ColorEnabled = true;
                        digitNode.DrawingOrder = MULTIPLIER_DRAWING_ORDER;
                        // ORing with -16777216 sets every bit of the top byte, which the nodes use
                        // as alpha, so the digit draws opaque.
                        digitNode.Color = color | -16777216;
                        digitNode.Transform.postTranslateFast(posX, 100f, posZ);
                        digitNode.Transform.postScale(scale / 300f, 1f, scale / 300f);
                    }
                    posX -= digitWidth + spacing;
                }
                Engine3D.CYLENIXSceneNode signNode = smSceneManager.addNode();
                signNode.attachMesh(smFontMeshes[36]);
                signNode.ColorEnabled = true;
                signNode.DrawingOrder = MULTIPLIER_DRAWING_ORDER;
                signNode.Color = color | -16777216;
                signNode.Transform.postTranslateFast(posX, 100f, posZ);
                signNode.Transform.postScale(scale / 350f, 1f, scale / 350f);
            }
        }
    }

    /// <summary>
    /// Draws the arrow between the top of the field and the key tile while the playfield state is
    /// 2. smKeyTransitionTimer counts down from 1500, so progress = (timer / 1500)^2 runs from 1 to
    /// 0: right after a type-1 tile is hit the arrow sits at the key block at normal size, then it
    /// eases back to the field top and grows to 2.5 times size as progress reaches 0. Halfway in
    /// time, a timer of 750 gives progress 0.25.
    /// </summary>
    private static void drawScrollingIndicators()
    {
        if (showScrollingIndicators())
        {
            // Bob amplitude: the sine is 12-bit fixed point, as the >> 12 shifts throughout the
            // class show, scaled by one tile depth and halved, so the arrow swings by about 67
            // units at the field top.
            float bob = GameEngine.getSin(sm_effectTimer >> 2) * (int)getTileZIn3D(1) >> 12 >> 1;
            float progress = smKeyTransitionTimer / 1500f;
            progress *= progress;
            float remaining = 1f - progress;
            float x = getTileXIn3D(10) + (smKeyBlockX - getTileXIn3D(10)) * progress;
            float startZ = getTileZIn3D(0) - bob;
            float y = smKeyBlockY * progress;
            float z = startZ + (smKeyBlockZ - startZ) * progress;
            Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
            node.attachMesh(smArrowShape);
            node.ColorEnabled = true;
            node.Color = -1;
            node.Transform.postTranslateFast(x, y, z);
            node.Transform.postRotate(progress * 0.25f, 1f, 0f, 0f);
            node.Transform.postScale(1f + remaining * 1.5f, 1f + remaining * 1.5f, 1f + remaining * 1.5f);
        }
    }

    /// <summary>
    /// Sets up what the rest of the class needs before initGraphics: the shared texture atlas
    /// handle that every iWrapper.setTexture call refers to, the three scene managers with their
    /// node capacities and projections, the paddle meshes, the font meshes in FONT_MESHES order and
    /// the particle pool. The overlay camera looks straight down from height 2000 with -Z as up,
    /// which is why draw3DFontChar passes its screen-like y as Z.
    /// </summary>
    public static void initialize(int aScreenWidth, int aScreenHeight)
    {
        sm_screenWidth = aScreenWidth;
        sm_screenHeight = aScreenHeight;
        sm_effectTimer = 0;
        smLeftArrowSmall = ResourceManager.getAnimation(32);
        smRightArrowSmall = ResourceManager.getAnimation(29);
        smTextureHandle = Engine3D.CYLENIXTexture.loadTexture("tex0.png", new Tile());
        smSceneManager = new Engine3D.CYLENIXSceneManager();
        smSceneManager.init(6000);
        smBackgroundSceneManager = new Engine3D.CYLENIXSceneManager();
        smBackgroundSceneManager.init(2);
        // Near and far planes differ per manager: 100..8000 for the playfield and 10..30000 for
        // the tunnel background.
        smSceneManager.Camera.setPerspectiveProjection(DEFAULT_FOV, 1.5f, 100f, 8000f);
        smBackgroundSceneManager.Camera.setPerspectiveProjection(DEFAULT_FOV, 1.5f, 10f, 30000f);
        smScoreOverlaySceneManager = new Engine3D.CYLENIXSceneManager();
        smScoreOverlaySceneManager.init(20);
        smScoreOverlaySceneManager.Camera.setPerspectiveProjection(DEFAULT_FOV, 1.5f, 10f, 10000f);
        smScoreOverlaySceneManager.Camera.setCameraLookTarget(0f, 2000f, 0f, 0f, 0f, 0f, 0f, 0f, -1f);

        smPaddleMesh = new Engine3D.CYLENIXMesh();
        sbyte[] data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_PADDLE);
        smPaddleMesh.createFromFile(data);
        Engine3D.CYLENIXTexture paddleTexture = new Engine3D.CYLENIXTexture();
        iWrapper.setTexture(paddleTexture, 23, smTextureHandle);
        smPaddleMesh.Texture = paddleTexture;

        smPaddleShadowMesh = new Engine3D.CYLENIXMesh();
        data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_PADDLE_SHADOW);
        smPaddleShadowMesh.createFromFile(data);

        float[] testVertices = new float[] { -100f, 100f, 0f, -200f, -100f, 0f, 0f, -100f, 0f, 100f, 100f, 0f, 0f, -100f, 0f, 200f, -100f, 0f };
        float[] testUVs = new float[] { 0f, 1f, 0f, 0f, 1f, 0f, 1f, 1f, 0f, 0f, 1f, 0f };
        smTestMesh = new Engine3D.CYLENIXMesh();
        smTestMesh.createFromArrays(testVertices, testUVs, null, 6);
        smTestNode = smSceneManager.addNode();
        smTestNode.attachMesh(smTestMesh);
        smTestNode.Transform.setIdentity();

        smFontMeshes = new Engine3D.CYLENIXMesh[FONT_MESHES.Length];
        for (int i = 0; i < FONT_MESHES.Length; i++)
        {
            smFontMeshes[i] = new Engine3D.CYLENIXMesh();
            data = Toolkit.getResourceBytes(FONT_MESHES[i]);
            smFontMeshes[i].createFromFile(data);
        }
        initializeParticleSystem();
    }

    /// <summary>
    /// POWERUP_TIDS stores text id and sound id pairs, so names are read from the even entries and
    /// stored at half their index.
    /// </summary>
    public static void initPowerUpNames()
    {
        sm_powerUpNames = new string[POWERUP_TIDS.Length >> 1];
        for (int i = 0; i < POWERUP_TIDS.Length; i += 2)
        {
            sm_powerUpNames[i >> 1] = Toolkit.getText(POWERUP_TIDS[i]);
        }
        Achievements.initDigitSeparator();
    }

    /// <summary>
    /// Reacts to a hit on tile a_arg0 with cause a_arg1. The effect centre is the tile's corner
    /// plus half its 3D width and depth, at half its height. Every hit gets a fade of slot 6, a
    /// colour flash and a generic explosion of 6 particles; type 1 and type 6 tiles also get a
    /// perspective zoom rectangle, and type 1 restarts the arrow animation. Only a tile that is no
    /// longer alive gets the fading block, and debris only when the cause is not 3.
    /// </summary>
    private static void handleTileDestructionEvent(int a_arg0, int a_arg1)
    {
        setupFade(6, FADE_TYPE_SIN, FADE_UP, 500, 2236962);
        Tile tile = GameEngine.smTileVector[a_arg0];
        int size = tile.TileSimplexSize;
        int x = (int)(getWorldXIn3D(tile.TileSimplexXPos) + getTileXSizeIn3D(tile) * 0.5f);
        int y = (int)(getTileYSizeIn3D(tile) * 0.5f);
        int z = (int)(getWorldZIn3D(tile.TileSimplexYPos) + getTileZSizeIn3D(tile) * 0.5f);
        sm_flashTimer = FLASH_DURATION;
        int type = tile.TileSimplexType;
        if (type == 1)
        {
            addZoomerToQueue(x, z, 512, 50, 400, 24, 0, ZOOM_TYPE_PERSPECTIVE);
            smKeyTransitionTimer = KEY_TRANSITION_TIME;
        }
        else if (type == 6)
        {
            addZoomerToQueue(x, z, 512, 50, 400, 24, 0, ZOOM_TYPE_PERSPECTIVE);
        }
        if (!tile.isTileSimplexAlive())
        {
            // Threshold 0 means updateAnimationQueue skips the waiting phase and the block starts
            // fading on the next tick; the tile index is stored as owner for
            // removeAnimationsWithOwner.
            addAnimationToQueue(x, y, z, size, a_arg1, 0, 1, a_arg0);
        }
        if (a_arg1 != 3 && !tile.isTileSimplexAlive())
        {
            if (type == 1)
            {
                // Type 1 tiles get three fast particles, the largest flash (scale 15) and the key
                // sound; other tiles get as many debris particles as their size and a flash sized
                // by it.
                startParticleEffect(PARTICLE_EFFECT_POWERUP_EXPLOSION, x, y, z, 3, 1);
                startParticleEffect(PARTICLE_EFFECT_BRICK_EXPLOSION_KEY, x, y, z, size, 1);
                GameEngine.playSoundFx(ResourceIDs_Fields.RID_SND_KEY);
            }
            else
            {
                startParticleEffect(PARTICLE_EFFECT_BRICK_EXPLOSION_PARTICLES, x, y, z, size, 1);
                switch (size)
                {
                    case 3:
                        startParticleEffect(PARTICLE_EFFECT_BRICK_EXPLOSION_LARGE, x, y, z, size, 1);
                        break;
                    case 2:
                        startParticleEffect(PARTICLE_EFFECT_BRICK_EXPLOSION_MEDIUM, x, y, z, size, 1);
                        break;
                    case 1:
                        startParticleEffect(PARTICLE_EFFECT_BRICK_EXPLOSION_SMALL, x, y, z, size, 1);
                        break;
                }
            }
        }
        startParticleEffect(PARTICLE_EFFECT_EXPLOSION, x, y, z, 6, 1);
    }

    /// <summary>
    /// Clears effects and hides the power-up boxes until setReadyToPlay shows them.
    /// </summary>
    public static void startNewGame()
    {
        reset();
        sm_drawPowerUpBoxes = false;
    }

    private static bool showScrollingIndicators()
    {
        return GameEngine.smPlayfieldState == 2;
    }

    /// <summary>
    /// Shows the power-up boxes and clears effects; reset does not touch the box flag, so the order
    /// of these two calls does not matter.
    /// </summary>
    public static void setReadyToPlay()
    {
        sm_drawPowerUpBoxes = true;
        reset();
    }

    /// <summary>
    /// Sub-events of event 40: 1 starts a game, 3 makes it ready to play, 5 cancels every waiting
    /// tile animation that has an owner, 11 starts the level-clear state, adding a white fade and
    /// info text 19 for layer type 3 in game mode 1, and 7 or 9 hide the power-up boxes.
    /// </summary>
    private static void handleMinigameStateChangeEvent(int a_arg0, int a_arg1)
    {
        switch (a_arg0)
        {
            case 1:
                startNewGame();
                break;
            case 3:
                setReadyToPlay();
                break;
            case 5:
                removeAnimationsWithOwner(-1);
                break;
            case 11:
                changeEngineState(ENGINE_STATE_LEVEL_CLEAR);
                if (GameEngine.sm_currentGameMode == 1)
                {
                    int layerType = GameEngine.smLayersMetadata[GameEngine.smSOI][0];
                    if (layerType == 3)
                    {
                        setupFade(6, FADE_TYPE_SIN, FADE_UP, 400, 16777215);
                        // Index 19 of the POWERUP_TIDS pairs is the pair holding the extra-life
                        // sound, which setupInfo plays.
                        setupInfo(19);
                    }
                }
                break;
            case 7:
            case 9:
                sm_drawPowerUpBoxes = false;
                break;
        }
    }

    /// <summary>
    /// Starts the same sine fade on area slots 0..5; slot 6 is left to tile hits.
    /// </summary>
    private static void setupAllAreaFades(bool direction, int time)
    {
        setupFade(0, FADE_TYPE_SIN, direction, time, 16777215);
        setupFade(1, FADE_TYPE_SIN, direction, time, 16777215);
        setupFade(2, FADE_TYPE_SIN, direction, time, 16777215);
        setupFade(3, FADE_TYPE_SIN, direction, time, 16777215);
        setupFade(4, FADE_TYPE_SIN, direction, time, 16777215);
        setupFade(5, FADE_TYPE_SIN, direction, time, 16777215);
    }

    /// <summary>
    /// Entry point for game events. The low byte of a_event selects the event, and for event 10 the
    /// bits above it carry the power-up index. Event 12 bounces paddle a_arg1 by a third of a tile
    /// depth for 200 ms, 30 and 33 start and end a life, 34 and 37 are tile hits, 35 shows
    /// multiplier a_arg0 at tile a_arg1, 76 and 77 fade all areas down or up over a_arg0 ms, and 83
    /// to 85 show a time score of a_arg1 / 4 for a_arg0 ms, negated for 85.
    /// </summary>
    public static void notify(int a_event, int a_arg0, int a_arg1)
    {
        int eventType = a_event & 255;
        switch (eventType)
        {
            case 10:
                {
                    int powerUp = a_event >> 8;
                    // Power-ups 0, 1 and 21 show their name without the dark full-screen fade.
                    if (powerUp != 0 && powerUp != 1 && powerUp != 21)
                    {
                        setupFullscreenFade(FADE_TYPE_SIN, FADE_UP, 400, 1118481);
                    }
                    setupInfo(powerUp);
                    break;
                }
            case 12:
                setupPaddleHit(200, (int)(getTileZIn3D(1) / 3f), a_arg1);
                break;
            case 30:
                changeEngineState(ENGINE_STATE_START);
                break;
            case 33:
                changeEngineState(ENGINE_STATE_DIE);
                // resetFading runs first because setupFade ignores slots that are still enabled;
                // without it the fade-down could be dropped for slots still busy with an earlier
                // fade.
                resetFading();
                setupAllAreaFades(FADE_DOWN, 1000);
                resetBallTrail();
                resetBallTrailParticles();
                break;
            case 34:
            case 37:
                handleTileDestructionEvent(a_arg0, a_arg1);
                break;
            case 35:
                {
                    Tile tile = GameEngine.smTileVector[a_arg1];
                    addComboMultiplier((int)getWorldXIn3D(tile.TileSimplexXPos), (int)getWorldZIn3D(tile.TileSimplexYPos), a_arg0);
                    break;
                }
            case 40:
                handleMinigameStateChangeEvent(a_arg0, a_arg1);
                break;
            case 76:
                resetFading();
                setupAllAreaFades(FADE_DOWN, a_arg0);
                break;
            case 77:
                resetFading();
                setupAllAreaFades(FADE_UP, a_arg0);
                break;
            case 83:
            case 84:
                setupTimeScale(a_arg1 / 4, a_arg0);
                break;
            case 85:
                setupTimeScale(-a_arg1 / 4, a_arg0);
                break;
        }
    }

    /// <summary>
    /// Starts a bounce for one paddle; the duration is kept so updatePaddleHits can turn the
    /// remaining time into a fraction of max.
    /// </summary>
    private static void setupPaddleHit(int duration, int max, int paddle)
    {
        sm_paddleHitTimer[paddle] = duration;
        sm_paddleHitDuration[paddle] = duration;
        sm_paddleHitMax[paddle] = max;
    }

    /// <summary>
    /// The offset falls linearly from max to 0: with duration 200 and max 44 it is 22 after 100 ms.
    /// In the tick where the timer reaches 0 or less the previous delta stays, and the next tick
    /// sets it to 0.
    /// </summary>
    private static void updatePaddleHits(int a_deltaTime)
    {
        for (int i = 0; i < 2; i++)
        {
            if (sm_paddleHitTimer[i] > 0)
            {
                sm_paddleHitTimer[i] -= a_deltaTime;
                if (sm_paddleHitTimer[i] > 0)
                {
                    sm_paddleHitDelta[i] = sm_paddleHitTimer[i] * sm_paddleHitMax[i] / sm_paddleHitDuration[i];
                }
            }
            else
            {
                sm_paddleHitDelta[i] = 0;
            }
        }
    }

    public static void freeGraphics(bool freeAllResources)
    {
    }

    /// <summary>
    /// Builds one flat quad, one tile wide on each side of X 0 and one tile deep toward negative Z,
    /// and reuses its vertex and UV arrays for the arrow, the laser, the laser's base-UV copy and
    /// the gun bullet. UVs are inset to 0.01..0.99 so sampling stays inside each atlas region.
    /// </summary>
    private static void createLaserVBO()
    {
        float halfWidth = getTileXIn3D(1);
        float depth = getTileZIn3D(1);
        float[] vertices = new float[]
        {
            -halfWidth, 0f, -depth,
            -halfWidth, 0f, 0f,
            halfWidth, 0f, -depth,
            halfWidth, 0f, -depth,
            -halfWidth, 0f, 0f,
            halfWidth, 0f, 0f
        };
        float[] uvs = new float[] { 0.01f, 0.01f, 0.01f, 0.99f, 0.99f, 0.01f, 0.99f, 0.01f, 0.01f, 0.99f, 0.99f, 0.99f };

        smArrowShape = new Engine3D.CYLENIXMesh();
        smArrowShape.createFromArrays(vertices, uvs, null, vertices.Length / 3);
        Engine3D.CYLENIXTexture texture = new Engine3D.CYLENIXTexture();
        iWrapper.setTexture(texture, 54, smTextureHandle);
        smArrowShape.Texture = texture;

        smLaserShape = new Engine3D.CYLENIXMesh();
        smLaserShape.createFromArrays(vertices, uvs, null, vertices.Length / 3);
        smLaserShapeTmp = new Engine3D.CYLENIXMesh();
        smLaserShapeTmp.createFromArrays(vertices, uvs, null, vertices.Length / 3);
        smLaserTexture = new Engine3D.CYLENIXTexture();
        sbyte[] data = Toolkit.getResourceBytes(ResourceIDs_Fields.IMG_LASER);
        // Bytes 1 to 4 of the image resource hold a big-endian image id; every byte after the
        // first is masked with 255 so sbyte sign extension cannot spill into the higher bits.
        int imageId = data[1] << 24 | (data[2] & 255) << 16 | (data[3] & 255) << 8 | data[4] & 255;
        smLaserImage = Toolkit.getImageName(imageId);
        int handle = Engine3D.CYLENIXTexture.loadTexture(smLaserImage);
        // The laser uses its own 512 by 512 texture rather than a region of the shared atlas.
        smLaserTexture.set_Renamed(handle, 0, 0, 512, 512);
        smLaserShape.Texture = smLaserTexture;

        smBulletShape = new Engine3D.CYLENIXMesh();
        smBulletShape.createFromArrays(vertices, uvs, null, vertices.Length / 3);
        texture = new Engine3D.CYLENIXTexture();
        iWrapper.setTexture(texture, 50, smTextureHandle);
        smBulletShape.Texture = texture;
    }

    private static void createShockwaveVBO()
    {
        smShockwaveShape = new Engine3D.CYLENIXMesh();
        sbyte[] data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_FX_CIRCLEWAVE);
        smShockwaveShape.createFromFile(data);
    }

    /// <summary>
    /// Particle quads are 3 * BallScaleIn3D = 162 units half-wide and tilted by -0.707 in Y and Z.
    /// Each quad is listed twice, the second time with reversed vertex order, so it shows from both
    /// sides. The normal and blue particles share this geometry with different atlas regions; the
    /// flat variant for effect 16 lies in the XZ plane.
    /// </summary>
    private static void createParticleVBO()
    {
        float size = 3 * BallScaleIn3D;
        float tilt = -0.707f;
        float slant = size * tilt;
        float[] vertices = new float[]
        {
            -size, slant, -slant,
            -size, -slant, slant,
            size, slant, -slant,
            size, slant, -slant,
            -size, -slant, slant,
            size, -slant, slant,
            -size, slant, -slant,
            size, slant, -slant,
            -size, -slant, slant,
            size, slant, -slant,
            size, -slant, slant,
            -size, -slant, slant
        };
        float[] uvs = new float[] { 0f, 0f, 0f, 1f, 1f, 0f, 1f, 0f, 0f, 1f, 1f, 1f, 0f, 0f, 1f, 0f, 0f, 1f, 1f, 0f, 1f, 1f, 0f, 1f };

        smParticleShape = new Engine3D.CYLENIXMesh();
        smParticleShape.createFromArrays(vertices, uvs, null, vertices.Length / 3);
        Engine3D.CYLENIXTexture texture = new Engine3D.CYLENIXTexture();
        iWrapper.setTexture(texture, 51, smTextureHandle);
        smParticleShape.Texture = texture;

        smBlueParticleShape = new Engine3D.CYLENIXMesh();
        smBlueParticleShape.createFromArrays(vertices, uvs, null, vertices.Length / 3);
        texture = new Engine3D.CYLENIXTexture();
        iWrapper.setTexture(texture, 52, smTextureHandle);
        smBlueParticleShape.Texture = texture;

        float[] flatVertices = new float[]
        {
            -size, 0f, -size,
            -size, 0f, size,
            size, 0f, -size,
            size, 0f, -size,
            -size, 0f, size,
            size, 0f, size,
            -size, 0f, -size,
            size, 0f, -size,
            -size, 0f, size,
            size, 0f, -size,
            size, 0f, size,
            -size, 0f, size
        };
        smCheParticleShape = new Engine3D.CYLENIXMesh();
        smCheParticleShape.createFromArrays(flatVertices, uvs, null, flatVertices.Length / 3);
        texture = new Engine3D.CYLENIXTexture();
        iWrapper.setTexture(texture, 55, smTextureHandle);
        smCheParticleShape.Texture = texture;
    }

    /// <summary>
    /// Builds the border strips. The side strip runs along Z from one tile depth to the field depth
    /// minus one tile depth and is 64 units wide, centred on X 0; the end strip runs along X the
    /// same way and is 64 units deep, centred on Z 0. drawPlayfieldBorders moves copies to the far
    /// sides. The field is 20 * 99.72 + 16 = 2010 units wide and 17 * 134.622 + 16 = 2304 deep
    /// after the short casts.
    /// </summary>
    private static void createLevelGrid()
    {
        short borderWidth = 32;
        short fieldWidth = (short)(getTileXIn3D(20) + borderWidth / 2);
        short fieldDepth = (short)(getTileZIn3D(17) + borderWidth / 2);
        short originX = 0;
        short originZ = 0;
        float tileWidth = getTileXIn3D(1);
        float tileDepth = getTileZIn3D(1);
        float uLow = 0.2f;
        float uHigh = 0.8f;
        float vLow = 0.01f;
        float vHigh = 0.99f;

        float x0 = originX - borderWidth;
        float x1 = originX + borderWidth;
        float z0 = tileDepth;
        float z1 = fieldDepth - tileDepth;
        float[] sideVertices = new float[]
        {
            x0, 0f, z0,
            x0, 0f, z1,
            x1, 0f, z0,
            x1, 0f, z0,
            x0, 0f, z1,
            x1, 0f, z1
        };
        float[] sideUVs = new float[] { uLow, vHigh, uHigh, vHigh, uLow, vLow, uLow, vLow, uHigh, vHigh, uHigh, vLow };
        smLevelBorderHShape = new Engine3D.CYLENIXMesh();
        smLevelBorderHShape.createFromArrays(sideVertices, sideUVs, null, sideVertices.Length / 3);

        x0 = tileWidth;
        x1 = fieldWidth - tileWidth;
        z0 = originZ - borderWidth;
        z1 = originZ + borderWidth;
        float[] endVertices = new float[]
        {
            x0, 0f, z0,
            x0, 0f, z1,
            x1, 0f, z0,
            x1, 0f, z0,
            x0, 0f, z1,
            x1, 0f, z1
        };
        float[] endUVs = new float[] { uLow, vLow, uLow, vHigh, uHigh, vLow, uHigh, vLow, uLow, vHigh, uHigh, vHigh };
        smLevelBorderVShape = new Engine3D.CYLENIXMesh();
        smLevelBorderVShape.createFromArrays(endVertices, endUVs, null, endVertices.Length / 3);

        smBorderTexture = new Engine3D.CYLENIXTexture[4];
        // Four border textures, one per colour theme; drawPlayfieldBorders uses index 3 on bonus
        // playfields.
        int[] textureIds = new int[] { 46, 47, 49, 48 };
        for (int i = 0; i < 4; i++)
        {
            smBorderTexture[i] = new Engine3D.CYLENIXTexture();
            iWrapper.setTexture(smBorderTexture[i], textureIds[i], smTextureHandle);
        }
    }

    /// <summary>
    /// Builds the block meshes once; later calls return without work. For each of the three tile
    /// sizes it creates a flat shadow quad and tileCount + 1 boxes, where the last box
    /// (BLOCK_APP_NO_TEXTURE, index 22) gets no texture so drawAnimationQueue can tint it.
    /// </summary>
    public static void loadBlocks()
    {
        if (smBlockMeshes == null)
        {
            int tileCount = BASIC_TILE_RIDS.Length;
            Engine3D.CYLENIXMesh[][] meshes = new Engine3D.CYLENIXMesh[3][];
            for (int i = 0; i < 3; i++)
            {
                // One more entry per row than there are tile textures, for the untextured slot.
                meshes[i] = new Engine3D.CYLENIXMesh[tileCount + 1];
            }
            smBlockMeshes = meshes;
            smShadowMeshes = new Engine3D.CYLENIXMesh[3];
            // Half extents per size index 0..2 in 3D units.
            int[] halfWidths = new int[] { 50, 100, 100 };
            int[] halfDepths = new int[] { 50, 50, 115 };
            int[] halfHeights = new int[] { 50, 75, 100 };
            float edge = 0.01f;
            float lo = 0f + edge;
            float hi = 1f - edge;
            // The atlas region is split in V: the top face uses 0..0.625, the front and back faces
            // 0.625..0.875, and the left and right faces 0.875..1.
            float sideTop = 0.625f;
            float sideBottom = 0.875f;
            for (int sizeIndex = 0; sizeIndex < 3; sizeIndex++)
            {
                float hx = halfWidths[sizeIndex];
                float hy = halfHeights[sizeIndex];
                float hz = halfDepths[sizeIndex];
                float[] shadowVertices = new float[]
                {
                    -hx, 0f, -hz,
                    -hx, 0f, hz,
                    hx, 0f, -hz,
                    hx, 0f, -hz,
                    -hx, 0f, hz,
                    hx, 0f, hz,
                    -hx, 0f, -hz,
                    hx, 0f, -hz,
                    -hx, 0f, hz,
                    hx, 0f, -hz,
                    hx, 0f, hz,
                    -hx, 0f, hz
                };
                smShadowMeshes[sizeIndex] = new Engine3D.CYLENIXMesh();
                // Shadow quads are double-sided like the particle quads and carry no UVs;
                // draw3DTiles tints them with a colour.
                smShadowMeshes[sizeIndex].createFromArrays(shadowVertices, null, null, shadowVertices.Length / 3);
                for (int meshIndex = 0; meshIndex < tileCount + 1; meshIndex++)
                {
                    smBlockMeshes[sizeIndex][meshIndex] = new Engine3D.CYLENIXMesh();
                    // Five faces of two triangles each: top at +hy, front at +hz, left at -hx,
                    // right at +hx and back at -hz; there is no bottom face.
                    float[] vertices = new float[]
                    {
                        -hx, hy, -hz,
                        -hx, hy, hz,
                        hx, hy, hz,
                        hx, hy, -hz,
                        -hx, hy, -hz,
                        hx, hy, hz,

                        -hx, hy, hz,
                        -hx, -hy, hz,
                        hx, -hy, hz,
                        hx, hy, hz,
                        -hx, hy, hz,
                        hx, -hy, hz,

                        -hx, hy, -hz,
                        -hx, -hy, -hz,
                        -hx, -hy, hz,
                        -hx, hy, -hz,
                        -hx, -hy, hz,
                        -hx, hy, hz,

                        hx, hy, hz,
                        hx, -hy, hz,
                        hx, -hy, -hz,
                        hx, hy, hz,
                        hx, -hy, -hz,
                        hx, hy, -hz,

                        -hx, -hy, -hz,
                        -hx, hy, -hz,
                        hx, -hy, -hz,
                        -hx, hy, -hz,
                        hx, hy, -hz,
                        hx, -hy, -hz
                    };
                    float[] uvs = new float[]
                    {
                        lo, lo, lo, sideTop, hi, sideTop, hi, lo, lo, lo, hi, sideTop,
                        lo, sideTop, lo, sideBottom, hi, sideBottom, hi, sideTop, lo, sideTop, hi, sideBottom,
                        lo, sideBottom, lo, hi, hi, hi, lo, sideBottom, hi, hi, hi, sideBottom,
                        lo, sideBottom, lo, hi, hi, hi, lo, sideBottom, hi, hi, hi, sideBottom,
                        lo, sideTop, lo, sideBottom, hi, sideBottom, hi, sideTop, lo, sideTop, hi, sideBottom
                    };
                    smBlockMeshes[sizeIndex][meshIndex].createFromArrays(vertices, uvs, null, vertices.Length / 3);
                    if (meshIndex < tileCount)
                    {
                        Engine3D.CYLENIXTexture texture = new Engine3D.CYLENIXTexture();
                        iWrapper.setTexture(texture, BASIC_TILE_RIDS[meshIndex], smTextureHandle);
                        smBlockMeshes[sizeIndex][meshIndex].Texture = texture;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loading step 0: the ball mesh with one texture per theme (picked by BGColorIndex in
    /// drawBall), the ball shadow and highlight, the corner piece, the bonus and boss icons, and
    /// finally the border geometry.
    /// </summary>
    private static void loadGeneralGraphics()
    {
        smBallShape = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_BALL, -1);
        smBallTexture = new Engine3D.CYLENIXTexture[4];
        for (int i = 0; i < 4; i++)
        {
            smBallTexture[i] = new Engine3D.CYLENIXTexture();
        }
        iWrapper.setTexture(smBallTexture[0], 25, smTextureHandle);
        iWrapper.setTexture(smBallTexture[1], 27, smTextureHandle);
        iWrapper.setTexture(smBallTexture[2], 30, smTextureHandle);
        iWrapper.setTexture(smBallTexture[3], 28, smTextureHandle);
        smBallShape.Texture = smBallTexture[0];

        smBallShadowShape = new Engine3D.CYLENIXMesh();
        sbyte[] data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_BALL_SHADOW);
        smBallShadowShape.createFromFile(data);
        smBallShapeHighlight = new Engine3D.CYLENIXMesh();
        data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_BALL_HILIGHT);
        smBallShapeHighlight.createFromFile(data);
        smCornerShape = new Engine3D.CYLENIXMesh();
        data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_LEVELCORNER);
        smCornerShape.createFromFile(data);
        smBonusLevelShape = new Engine3D.CYLENIXMesh();
        data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_BONUS_ICON);
        smBonusLevelShape.createFromFile(data);
        smBossLevelShape = new Engine3D.CYLENIXMesh();
        data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_BOSS_ICON);
        smBossLevelShape.createFromFile(data);
        createLevelGrid();
    }

    /// <summary>
    /// Prepares only the four fireball animation frames that drawBall cycles through while
    /// unstoppable time runs.
    /// </summary>
    private static void loadBallTrailMesh()
    {
        smFireBallTexture = new Engine3D.CYLENIXTexture[4];
        for (int i = 0; i < 4; i++)
        {
            smFireBallTexture[i] = new Engine3D.CYLENIXTexture();
        }
        iWrapper.setTexture(smFireBallTexture[0], 32, smTextureHandle);
        iWrapper.setTexture(smFireBallTexture[1], 38, smTextureHandle);
        iWrapper.setTexture(smFireBallTexture[2], 36, smTextureHandle);
        iWrapper.setTexture(smFireBallTexture[3], 35, smTextureHandle);
    }

    /// <summary>
    /// Loads a mesh resource and, unless texture is -1, attaches a new texture for that region of
    /// the shared atlas.
    /// </summary>
    private static Engine3D.CYLENIXMesh loadMeshWithTexture(int meshRid, int texture)
    {
        Engine3D.CYLENIXMesh mesh = new Engine3D.CYLENIXMesh();
        sbyte[] data = Toolkit.getResourceBytes(meshRid);
        mesh.createFromFile(data);
        if (texture != -1)
        {
            Engine3D.CYLENIXTexture meshTexture = new Engine3D.CYLENIXTexture();
            iWrapper.setTexture(meshTexture, texture, smTextureHandle);
            mesh.Texture = meshTexture;
        }
        return mesh;
    }

    private static void loadPowerupMesh()
    {
        smRocketShape = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_POWERUP_MISSILE, 37);
        smMineShape = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_POWERUP_MINE, 39);
        smMineChainShape = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_POWERUP_MINE_CHAIN, 39);
        smGrenadeShape = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_POWERUP_GRENADE, 33);
        smCannonShape = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_POWERUP_AUTOCANNON_TURRET, 40);
        smCannonPaddleShape = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_POWERUP_AUTOCANNON_SHELL, 40);
    }

    private static void initializeNukeBlast()
    {
        mNukeBlast = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_FX_NUKEBLAST, 43);
    }

    private static void initializePowerups()
    {
        smHeartShape = new Engine3D.CYLENIXMesh();
        sbyte[] data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_HEART);
        smHeartShape.createFromFile(data);
        smKeyShape = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_KEY, 53);

        float slashWidth = getTileXIn3D(1) * 0.2f;
        float slashDepth = getTileZIn3D(1);
        float[] slashVertices = new float[]
        {
            0f, 0f, 0f,
            0f, 0f, slashDepth,
            slashWidth, 0f, 0f,
            slashWidth, 0f, 0f,
            0f, 0f, slashDepth,
            slashWidth, 0f, slashDepth
        };
        smSlashShape = new Engine3D.CYLENIXMesh();
        smSlashShape.createFromArrays(slashVertices, null, null, slashVertices.Length / 3);

        smBonusShape = new Engine3D.CYLENIXMesh();
        data = Toolkit.getResourceBytes(ResourceIDs_Fields.RID_DAT_BONUS);
        smBonusShape.createFromFile(data);
        Engine3D.CYLENIXTexture texture = new Engine3D.CYLENIXTexture();
        iWrapper.setTexture(texture, 34, smTextureHandle);
        smBonusShape.Texture = texture;

        createLaserVBO();
        createShockwaveVBO();
        createParticleVBO();
    }

    /// <summary>
    /// Loads the tunnel once. Two copies of the same mesh are made so modifyTunnelUVs can recompute
    /// scrolled UVs from the untouched one. Each tunnel image is resolved like the laser's: a
    /// big-endian id from bytes 1..4 names the image, which is loaded as its own 512 by 512
    /// texture.
    /// </summary>
    public static void loadTunnelMesh()
    {
        if (smTunnelMesh == null)
        {
            smTunnelMesh = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_TUNNEL, -1);
            smTunnelMeshTmp = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_TUNNEL, -1);
            smTunnelTexture = new Engine3D.CYLENIXTexture[6];
            smTunnelTextureImages = new string[6];
            int[] imageRids = new int[]
            {
                ResourceIDs_Fields.IMG_BG_TUNNEL_BLUE_1,
                ResourceIDs_Fields.IMG_BG_TUNNEL_GREEN_1,
                ResourceIDs_Fields.IMG_BG_TUNNEL_YELLOW_1,
                ResourceIDs_Fields.IMG_BG_TUNNEL_PURPLE_1,
                ResourceIDs_Fields.IMG_BG_TUNNEL_BONUS,
                ResourceIDs_Fields.IMG_BG_TUNNEL_AI_1
            };
            for (int i = 0; i < 6; i++)
            {
                smTunnelTexture[i] = new Engine3D.CYLENIXTexture();
                sbyte[] data = Toolkit.getResourceBytes(imageRids[i]);
                int imageId = data[1] << 24 | (data[2] & 255) << 16 | (data[3] & 255) << 8 | data[4] & 255;
                smTunnelTextureImages[i] = Toolkit.getImageName(imageId);
                int handle = Engine3D.CYLENIXTexture.loadTexture(smTunnelTextureImages[i]);
                smTunnelTexture[i].set_Renamed(handle, 0, 0, 512, 512);
            }
            smTunnelMesh.Texture = smTunnelTexture[0];
        }
    }

    /// <summary>
    /// Covers the screen with white whose opacity follows time: alpha = 256 * (max - 1 - time) /
    /// max and the fill alpha is 1 - alpha / 256. With max 1100, time 0 gives alpha 255 and an
    /// almost clear fill, time 550 gives 127 and about half opacity, and time 1099 gives 0 and a
    /// solid fill; from time = max on, alpha is 255 again.
    /// </summary>
    public static void drawAlphaOverlay(int time, int max)
    {
        int alpha;
        if (time < max)
        {
            alpha = Math.Max(0, SCALE_BASE * (max - 1 - time) / max);
        }
        else
        {
            alpha = 255;
        }
        iWrapper.fillRect(0, 0, sm_screenWidth, sm_screenHeight, 1f, 1f, 1f, 1f - 1f * alpha / 256f);
    }

    /// <summary>
    /// Runs one loading step per call so a loading screen can advance between steps; LoadingCount
    /// is 9, matching steps 0..8. Every step relies on smTextureHandle from initialize. Step 7
    /// fills smPowerupIcons, which logicUpdate and PowerupSelCenterY read, and step 8 marks loading
    /// as complete.
    /// </summary>
    public static void initGraphics(int step)
    {
        if (smGraphicsLoaded)
        {
            return;
        }
        switch (step)
        {
            case 0:
                loadGeneralGraphics();
                break;
            case 1:
                initializeNukeBlast();
                break;
            case 2:
                initializePowerups();
                break;
            case 3:
                loadBallTrailMesh();
                break;
            case 4:
                loadPowerupMesh();
                break;
            case 5:
                loadBlocks();
                break;
            case 6:
                loadTunnelMesh();
                smAICube = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_AI_CUBE, 44);
                smAIBGStar = loadMeshWithTexture(ResourceIDs_Fields.RID_DAT_AI_BGSTAR, 45);
                break;
            case 7:
                smPowerupNeutral = ResourceManager.getAnimation(36);
                smPowerupPositive = ResourceManager.getAnimation(37);
                smPowerupNegative = ResourceManager.getAnimation(38);
                smPowerupShadow = ResourceManager.getAnimation(31);
                // Power-up types without an icon keep a null entry, which logicUpdate skips.
                smPowerupIcons = new SpriteObject[POWERUP_RIDS.Length];
                for (int i = 0; i < POWERUP_RIDS.Length; i++)
                {
                    if (POWERUP_RIDS[i] != ResourceIDs_Fields.RID_INVALID)
                    {
                        smPowerupIcons[i] = ResourceManager.getAnimation(POWERUP_RIDS[i]);
                    }
                }
                sm_currentColorProfile = 0;
                smScrollingParticle = ResourceManager.getAnimation(0);
                break;
            case 8:
                smGraphicsLoaded = true;
                break;
        }
    }

    /// <summary>
    /// Balls are added before paddles; each draw method returns early for inactive entries.
    /// </summary>
    public static void drawMinigame()
    {
        for (int i = 0; i < 3; i++)
        {
            drawBall(GameEngine.smBalls[i], i);
        }
        for (int i = 0; i < 2; i++)
        {
            drawPaddle(GameEngine.smPaddle[i], i);
        }
    }

    /// <summary>
    /// Writes the current slot only; the index advances once per tick in updateBallTrailParticles,
    /// so several draws in one tick overwrite the same slot.
    /// </summary>
    public static void updateBallTrail(int x, int y, int z)
    {
        int offset = sm_ballTrailIndex * 3;
        sm_ballTrail[offset] = x;
        sm_ballTrail[offset + 1] = y;
        sm_ballTrail[offset + 2] = z;
    }

    /// <summary>
    /// Fills the trail with ball 0's current position.
    /// </summary>
    public static void resetBallTrail()
    {
        for (int i = 0; i < BALL_TRAIL_LENGTH; i++)
        {
            int x = (int)getWorldXIn3D(GameEngine.smBalls[0][4]);
            int z = (int)getWorldZIn3D(GameEngine.smBalls[0][5]);
            int offset = i << 1;
            sm_ballTrail[offset] = x;
            sm_ballTrail[offset + 1] = z;
        }
    }

    public static void resetBallTrailParticles()
    {
        for (int i = 0; i < BALL_PARTICLE_COUNT; i++)
        {
            sm_ballParticles[(i << 2) + 2] = -100;
        }
    }

    /// <summary>
    /// Emits trail particles at a fixed 30 ms rate from a time accumulator: a 70 ms tick emits two
    /// and carries 10 ms over. All particles of one tick start at the same trail slot, offset by
    /// GameEngine.rand() % 3 per axis while unstoppable, with a life of 100..299 ms, or 150..349 ms
    /// when unstoppable. The start life is stored beside the remaining life. Afterwards the trail
    /// index advances by one and every particle's life drops by the tick time.
    /// </summary>
    public static void updateBallTrailParticles(int a_deltaTime)
    {
        sm_ballTrailParticleTime += a_deltaTime;
        int interval = 30;
        while (sm_ballTrailParticleTime > interval)
        {
            int trailOffset = sm_ballTrailIndex * 3;
            int x = sm_ballTrail[trailOffset];
            int y = sm_ballTrail[trailOffset + 1];
            int z = sm_ballTrail[trailOffset + 2];
            int offset = sm_ballTrailParticleIndex * 5;
            if (UnstoppableActive)
            {
                sm_ballParticles[offset] = x + GameEngine.rand() % 3;
                sm_ballParticles[offset + 1] = y + GameEngine.rand() % 3;
                sm_ballParticles[offset + 2] = z + GameEngine.rand() % 3;
            }
            else
            {
                sm_ballParticles[offset] = x;
                sm_ballParticles[offset + 1] = y;
                sm_ballParticles[offset + 2] = z;
            }
            if (UnstoppableActive)
            {
                sm_ballParticles[offset + 3] = FIREBALL_TRAIL_MIN_TIME + Math.Abs(GameEngine.rand() % 200);
            }
            else
            {
                sm_ballParticles[offset + 3] = BALL_TRAIL_MIN_TIME + Math.Abs(GameEngine.rand() % 200);
            }
            sm_ballParticles[offset + 4] = sm_ballParticles[offset + 3];
            sm_ballTrailParticleIndex++;
            sm_ballTrailParticleIndex %= BALL_PARTICLE_COUNT;
            sm_ballTrailParticleTime -= interval;
        }
        sm_ballTrailIndex++;
        sm_ballTrailIndex %= BALL_TRAIL_LENGTH;
        for (int i = 0; i < BALL_PARTICLE_COUNT; i++)
        {
            sm_ballParticles[i * 5 + 3] -= a_deltaTime;
        }
    }

    /// <summary>
    /// Draws one ball if its field 1 is set. Y follows the jump arc, and each ball index adds 2
    /// units in Y and Z so the three balls never share an exact position. Minigame states 14 and 15
    /// slide the ball toward the next or previous layer by smTransitionTimer / 1000, states 16 and
    /// 17 hide it, and the final position is saved for fire particles and written to the trail.
    /// </summary>
    private static void drawBall(int[] ball, int index)
    {
        if (ball[1] == 0)
        {
            return;
        }
        float jump = GameEngine.smJumpTimer / SCALE_FACTOR_3D;
        float x = getWorldXIn3D(ball[4]);
        float y = (-jump * jump + 1f * jump) * 2000f + 2f * index;
        float z = getWorldZIn3D(ball[5]) + 2f * index;
        float shadowX = x;
        float shadowZ = z;
        if (GameEngine.smMinigameState == 14)
        {
            float startZ = z;
            // Target Z of the slide: game Z 8100 in 3D, minus one scroll distance.
            float endZ = getWorldZIn3D(8100) - 3700f;
            z += (endZ - startZ) * GameEngine.smTransitionTimer / SCALE_FACTOR_3D;
            shadowZ = z;
        }
        else if (GameEngine.smMinigameState == 15)
        {
            float startZ = z;
            float endZ = getWorldZIn3D(810) + 3700f;
            z += (endZ - startZ) * GameEngine.smTransitionTimer / SCALE_FACTOR_3D;
            shadowZ = z;
        }
        else if (GameEngine.smMinigameState == 16 || GameEngine.smMinigameState == 17)
        {
            return;
        }
        smPreviousBallPos[index][0] = (int)x;
        smPreviousBallPos[index][1] = (int)y;
        smPreviousBallPos[index][2] = (int)z;
        float shadowOffsetX = 0f;
        float shadowOffsetZ = getTileZIn3D(1) / 10f;
        Engine3D.CYLENIXSceneNode node;
        if (UnstoppableActive)
        {
            node = smSceneManager.addNode();
            node.attachMesh(smBallShape);
            node.Transform.postTranslateFast(x, y + BallScaleIn3D, z);
            // Eight steps of 125 ms per second, mirrored to 0, 1, 2, 3, 3, 2, 1, 0 over the four
            // fireball frames; at 700 ms the step is 5, giving frame 2.
            int frame = sm_effectTimer % 1000 / 125;
            if (frame > 3)
            {
                frame = 7 - frame;
            }
            smBallShape.Texture = smFireBallTexture[frame];
            // Pulse from the 12-bit sine: (sin * 64 >> 12) + 320 lies between 256 and 384, a scale
            // of 1 to 1.5, doubled while smBigBallTimer runs.
            int pulse = (GameEngine.getSin(sm_effectTimer) * 64 >> 12) + SCALE_BASE + 64;
            float scale = pulse / 256f;
            if (GameEngine.smBigBallTimer > 0)
            {
                scale *= 2f;
            }
            node.Transform.rotateToCamera(smSceneManager.Camera);
            node.Transform.postScale(scale, scale, scale);
        }
        else
        {
            float ballScale = 1f;
            if (GameEngine.smBigBallTimer > 0)
            {
                ballScale = 2f;
            }
            node = smSceneManager.addNode();
            node.attachMesh(smBallShadowShape);
            node.Color = 1677721600;
            node.ColorEnabled = true;
            float shadowScale = 0.8f * ballScale;
            node.Transform.postTranslateFast(shadowX + shadowOffsetX, 1f, shadowZ + shadowOffsetZ);
            node.Transform.postScale(shadowScale, shadowScale, shadowScale);

            // Small spin derived from the ball's position: the 12-bit sine times 16, passed to
            // postRotate as spin / 360.
            float spin = GameEngine.getSin((int)((x + z) / 4f) >> 1) * 16 >> 12;
            node = smSceneManager.addNode();
            node.attachMesh(smBallShape);
            // The single ball mesh is shared, so its texture is set to the current theme's before
            // each use; the unstoppable branch sets a fire frame instead.
            smBallShape.Texture = smBallTexture[BGColorIndex];
            node.Transform.postTranslateFast(x, y + BallScaleIn3D * ballScale, z);
            node.Transform.rotateToCamera(smSceneManager.Camera);
            node.Transform.postScale(ballScale, ballScale, ballScale);
            node.Transform.postRotate(spin / 360f, 0f, 1f, 0f);

            node = smSceneManager.addNode();
            node.attachMesh(smBallShapeHighlight);
            node.ColorEnabled = true;
            node.Color = -1;
            node.Transform.postTranslateFast(x, y + BallScaleIn3D + 2f, z);
            node.Transform.rotateToCamera(smSceneManager.Camera);
        }
        updateBallTrail((int)x, (int)y, (int)z);
    }

    /// <summary>
    /// Draws paddle 0 flat and paddle 1 turned about Y by turn, both with an X scale of width /
    /// 1650, so a paddle 1650 game units wide uses the mesh's own width. In the die state the
    /// paddle flies from its place toward a point near the camera over 1000 ms of engine time while
    /// spin / 360 grows to 1. In minigame state 14 paddle 1 slides away and turn falls from 0.5 to
    /// 0.
    /// </summary>
    private static void drawPaddle(int[] paddle, int index)
    {
        if (paddle[1] == 0)
        {
            return;
        }
        int width = paddle[14];
        float x = getPaddleXIn3D(index);
        float y = 0f;
        float z = getWorldZIn3D(paddle[5]);
        float spin = 0f;
        float turn = 0.5f;
        if (GameEngine.smMinigameState == 14)
        {
            if (index == 1)
            {
                float startZ = getWorldZIn3D(GameEngine.smPaddle[1][5]);
                float endZ = getWorldZIn3D(8640) - 3700f;
                z += (endZ - startZ) * GameEngine.smTransitionTimer / SCALE_FACTOR_3D;
                turn = 0.5f - 0.5f * GameEngine.smTransitionTimer / SCALE_FACTOR_3D;
            }
        }
        else if (sm_engineState == ENGINE_STATE_DIE)
        {
            x += (NormalCameraX - x) * sm_engineTimer / SCALE_FACTOR_3D;
            y += (NormalCameraY + getTileZIn3D(5) - y) * sm_engineTimer / SCALE_FACTOR_3D;
            z += (NormalCameraZ - z - getTileZIn3D(4)) * sm_engineTimer / SCALE_FACTOR_3D;
            spin = 360 * sm_engineTimer / 1000;
        }
        // The bounce offset lifts paddle 0 and lowers paddle 1.
        int hitOffset = sm_paddleHitDelta[index] * (index == 0 ? 1 : -1);
        // The shadow moves 5% of the paddle's offset from the field centre further out than the
        // paddle itself.
        float shadowShift = getTileXIn3D(10) - x;
        shadowShift *= -0.05f;
        Engine3D.CYLENIXSceneNode node;
        if (index <= 0)
        {
            node = smSceneManager.addNode();
            node.attachMesh(smPaddleShadowMesh);
            node.Color = 1677721600;
            node.ColorEnabled = true;
            node.Transform.postTranslateFast(x + shadowShift, 2f, z + getTileZIn3D(1) * 0.6f);
            node.Transform.postScale(width / 1650f, 1f, 1f);

            node = smSceneManager.addNode();
            node.attachMesh(smPaddleMesh);
            node.Transform.postTranslateFast(x, y + hitOffset, z);
            node.Transform.postRotate(spin / 360f, 1f, 0.1f, 0.5f);
            node.Transform.postScale(width / 1650f, 1f, 1f);
        }
        if (index > 0)
        {
            node = smSceneManager.addNode();
            node.attachMesh(smPaddleShadowMesh);
            node.Color = 1677721600;
            node.ColorEnabled = true;
            node.Transform.postTranslateFast(x + shadowShift, 1f, z + 50f - turn * 100f);
            node.Transform.postScale(width / 1650f, 1f, 1f);
            node.Transform.postRotate(turn, 0f, 1f, 0f);

            node = smSceneManager.addNode();
            node.attachMesh(smPaddleMesh);
            node.attachMesh(smPaddleMesh);
            node.Transform.postTranslateFast(x, y + hitOffset, z);
            node.Transform.postRotate(spin / 360f, 1f, 0.1f, 0.5f);
            node.Transform.postScale(width / 1650f, 1f, 1f);
            node.Transform.postTranslate(0f, 0f, PaddleDepth);
            node.Transform.postRotate(turn, 0f, 1f, 0f);
        }
        if (index == 0 && GameEngine.smGunPowerUpTimer > 0)
        {
            // The cannon shell's depth grows while smGunPowerUpTimer runs from 0 to 250, using the
            // sine of an angle capped at 128.
            int angle = Math.Min(128, 128 * GameEngine.smGunPowerUpTimer / 250);
            float depthScale = 1f * GameEngine.getSin(angle) / 4096f;
            node = smSceneManager.addNode();
            node.attachMesh(smCannonPaddleShape);
            node.Transform.postTranslateFast(x, y + hitOffset + 60f, z + 100f);
            node.Transform.postScale(width / 1650f, 1f, depthScale);
            node.Transform.postTranslate(0f, 0f, -30f);
        }
    }

    /// <summary>
    /// Draws a power-up box as three sprites on the same floor rectangle, rebuilding the shared
    /// transform each time: a shadow pushed 20 units in Z and 3 down, the frame chosen by
    /// getSpriteForPowerup, and the icon raised by 3. Box fields 4 and 5 are its position, 14 and
    /// 15 its size in game units, and 2 its power-up type.
    /// </summary>
    private static void drawPowerUpBox(Graphics a_graphics, int[] box)
    {
        if (box[1] == 0)
        {
            return;
        }
        float x = getWorldXIn3D(box[4]);
        float z = getWorldZIn3D(box[5]);
        float width = getWorldXIn3D(box[14]);
        float depth = getWorldZIn3D(box[15]);

        smPowerupBoxTransform.setIdentity();
        smPowerupBoxTransform.postTranslateFast(x, 0f, z);
        smPowerupBoxTransform.postRotate(0.1f, 1f, 0f, 0f);
        smPowerupBoxTransform.postTranslate(0f, -3f, 20f);
        smPowerupBoxTransform.postScale(width, 0f, depth);
        int powerup = box[2];
        smPowerupShadow.drawSpriteOnRectangle(a_graphics, smPowerupBoxTransform, -13, -6, 26, 14, SCALE_BASE);

        smPowerupBoxTransform.setIdentity();
        smPowerupBoxTransform.postTranslateFast(x, 0f, z);
        smPowerupBoxTransform.postRotate(0.1f, 1f, 0f, 0f);
        smPowerupBoxTransform.postScale(width, 0f, depth);
        SpriteObject frame = getSpriteForPowerup(powerup);
        frame.drawSpriteOnRectangle(a_graphics, smPowerupBoxTransform, -13, -6, 26, 14, SCALE_BASE);

        smPowerupBoxTransform.setIdentity();
        smPowerupBoxTransform.postTranslateFast(x, 0f, z);
        smPowerupBoxTransform.postRotate(0.1f, 1f, 0f, 0f);
        smPowerupBoxTransform.postTranslate(0f, 3f, 0f);
        smPowerupBoxTransform.postScale(width, 0f, depth);
        smPowerupIcons[powerup].drawSpriteOnRectangle(a_graphics, smPowerupBoxTransform, -12, -6, 24, 13, SCALE_BASE);
    }

    /// <summary>
    /// Frame per power-up type: four types use the negative frame, four the neutral one and every
    /// other type the positive one.
    /// </summary>
    public static SpriteObject getSpriteForPowerup(int powerup)
    {
        switch (powerup)
        {
            case 18:
            case 20:
            case 24:
            case 25:
                return smPowerupNegative;
            case 0:
            case 1:
            case 14:
            case 21:
                return smPowerupNeutral;
            default:
                return smPowerupPositive;
        }
    }

    /// <summary>
    /// Only seven power-up types have an activation indicator; for any other type nothing is drawn.
    /// </summary>
    private static void drawPowerupIndicator(Graphics a_graphics, int x, int y, int powerupType, int timer)
    {
        int animation;
        switch (powerupType)
        {
            case 12:
                animation = 5;
                break;
            case 13:
                animation = 6;
                break;
            case 6:
                animation = 11;
                break;
            case 11:
                animation = 10;
                break;
            case 23:
                animation = 7;
                break;
            case 4:
                animation = 8;
                break;
            case 5:
                animation = 9;
                break;
            default:
                return;
        }
        SpriteObject sprite = ResourceManager.getAnimation(animation);
        sprite.draw(a_graphics, x, y, timer);
    }

    /// <summary>
    /// Four activation slots at the screen positions in ACTIVATED_POWER_UP_POSITIONS. A slot with a
    /// power-up shows its indicator and a highlight while pressed or during tutorial 3, when the
    /// highlight blinks in the last 300 ms of each second; a slot with a running timer but no
    /// power-up plays the empty animation at 250 - timer.
    /// </summary>
    private static void drawPowerupIndicators(Graphics a_graphics)
    {
        for (int i = 0; i < 4; i++)
        {
            int timer = GameEngine.smPowerupsActivationTimer[i];
            if (timer > 0)
            {
                int x = ACTIVATED_POWER_UP_POSITIONS[i << 1];
                int y = ACTIVATED_POWER_UP_POSITIONS[(i << 1) + 1];
                if (GameEngine.smPowerupsForActivation[i] > 0)
                {
                    drawPowerupIndicator(a_graphics, x, y, GameEngine.smPowerupsForActivation[i], timer);
                    bool tutorialActive = GameEngine.CurrentTutorial == 3;
                    bool tutorialBlink = tutorialActive && GameEngine.smTutorialBoxTimer % 1000 > FLASH_DURATION;
                    if (iWrapper.isPointerPressedIn(x, y, POWERUP_BOX_SIZE, POWERUP_BOX_SIZE) || tutorialBlink)
                    {
                        SpriteObject highlight = ResourceManager.getAnimation(13);
                        highlight.draw(a_graphics, x, y);
                    }
                }
                else
                {
                    SpriteObject empty = ResourceManager.getAnimation(12);
                    empty.draw(a_graphics, x, y, 250 - timer);
                }
            }
        }
    }

    /// <summary>
    /// The scale argument 0..256 maps to a ring scale of 0.1 + scale * 6 / 256, so 256 gives 6.1.
    /// </summary>
    public static void drawShockWave(float x, float y, float z, int scale)
    {
        float scaleStep = 0.0234375f;
        Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
        node.attachMesh(smShockwaveShape);
        node.DrawingOrder = PARTICLE_DRAWING_ORDER;
        node.ColorEnabled = true;
        node.Color = -1593835521;
        node.Transform.postTranslateFast(x, y, z);
        node.Transform.postScale(0.1f + scale * scaleStep, 1f, 0.1f + scale * scaleStep);
    }

    public static void init3D()
    {
        LandetoGraphics.init(0, 0, Toolkit.ScreenWidth, Toolkit.ScreenHeight);
    }

    /// <summary>
    /// Negative half-heights per tile size, the same values draw3DTiles uses as smallY, mediumY and
    /// largeY.
    /// </summary>
    public static int getBlockY(int type)
    {
        switch (type)
        {
            case 1:
                return -50;
            case 2:
                return -75;
            default:
                return -100;
        }
    }

    /// <summary>
    /// Places the corner mesh at the four field corners, inset by 0.65 tile depths and nudged by 6
    /// units, turning the copies by 0, 0.25, 0.5 and 0.75 about Y. All four follow
    /// smScrollingZOffset.
    /// </summary>
    public static void drawPlayfieldCorners(int color)
    {
        float fieldWidth = getTileXIn3D(20);
        float fieldDepth = getTileZIn3D(17);
        float insetX = getTileZIn3D(1) * 0.65f;
        float insetZ = getTileZIn3D(1) * 0.65f;

        Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
        node.attachMesh(smCornerShape);
        node.ColorEnabled = true;
        node.Color = color | -16777216;
        node.Transform.postTranslateFast(insetX + 6f, 1f, insetZ + smScrollingZOffset);

        node = smSceneManager.addNode();
        node.attachMesh(smCornerShape);
        node.ColorEnabled = true;
        node.Color = color | -16777216;
        node.Transform.postTranslateFast(insetX, 1f, fieldDepth - insetZ + smScrollingZOffset - 6f);
        node.Transform.postRotate(0.25f, 0f, 1f, 0f);

        node = smSceneManager.addNode();
        node.attachMesh(smCornerShape);
        node.ColorEnabled = true;
        node.Color = color | -16777216;
        node.Transform.postTranslateFast(-insetX + fieldWidth - 6f, 1f, fieldDepth - insetZ + smScrollingZOffset);
        node.Transform.postRotate(0.5f, 0f, 1f, 0f);

        node = smSceneManager.addNode();
        node.attachMesh(smCornerShape);
        node.ColorEnabled = true;
        node.Color = color | -16777216;
        node.Transform.postTranslateFast(-insetX + fieldWidth, 1f, insetZ + smScrollingZOffset + 6f);
        node.Transform.postRotate(0.75f, 0f, 1f, 0f);
    }

    /// <summary>
    /// Adds the floor HUD: lives as a heart and a count in game modes 1 and 2; the bonus or boss
    /// icon or the tower floor number in mode 1 and on mode-2 boss playfields; otherwise level over
    /// level count in mode 2. Colours are halfway between the lifted background colour and white.
    /// Borders and the key arrow are added last.
    /// </summary>
    public static void draw3DPlayField(int poi)
    {
        int hudColor = interpolateRGB(BGColor, 16777215, 128);
        Engine3D.CYLENIXSceneNode node;
        float y = 0f;
        if (GameEngine.sm_currentGameMode == 2 || GameEngine.sm_currentGameMode == 1)
        {
            node = smSceneManager.addNode();
            node.attachMesh(smHeartShape);
            node.Color = hudColor | -16777216;
            node.ColorEnabled = true;
            float livesZ = getTileZIn3D(16);
            node.Transform.postTranslateFast(getTileXIn3D(2), y, livesZ + smScrollingZOffset);
            drawVectorNumber(GameEngine.smLives, getTileXIn3D(5), y, livesZ + smScrollingZOffset, true, hudColor);
        }
        if (GameEngine.sm_currentGameMode == 1 || (GameEngine.sm_currentGameMode == 2 && GameEngine.smPlayfieldType == 1))
        {
            float iconX = getTileXIn3D(18);
            float iconZ = getTileZIn3D(16);
            if (GameEngine.smPlayfieldType == 3)
            {
                node = smSceneManager.addNode();
                node.attachMesh(smBonusLevelShape);
                node.Color = hudColor | -16777216;
                node.ColorEnabled = true;
                node.Transform.postTranslateFast(iconX, y, iconZ + smScrollingZOffset);
            }
            else if (GameEngine.smPlayfieldType == 1)
            {
                node = smSceneManager.addNode();
                node.attachMesh(smBossLevelShape);
                node.Color = hudColor | -16777216;
                node.ColorEnabled = true;
                node.Transform.postTranslateFast(iconX, y, iconZ + smScrollingZOffset);
            }
            else
            {
                // The floor shown is the tower base height plus the current layer index plus 1.
                int floor = GameEngine.smTowerBaseHeight + GameEngine.smSOI + 1;
                drawVectorNumber(floor, getTileXIn3D(19), y, iconZ + smScrollingZOffset, false, hudColor);
            }
        }
        else if (GameEngine.sm_currentGameMode == 2)
        {
            float levelZ = getTileZIn3D(16);
            int level = GameEngine.sm_currentLevel + 1;
            float levelX = getTileXIn3D(16);
            drawVectorNumber(level, levelX, 0f, levelZ + smScrollingZOffset, false, hudColor);
            node = smSceneManager.addNode();
            node.attachMesh(smFontMeshes[FONT_IDX_SLASH]);
            node.Transform.postTranslateFast(getTileXIn3D(16), y, levelZ + smScrollingZOffset);
            node.Color = hudColor | -16777216;
            node.ColorEnabled = true;
            node.Transform.postRotate(-0.05f, 0f, 1f, 0f);
            drawVectorNumber(Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS, getTileXIn3D(19) + getTileXIn3D(1) * 0.5f, y, levelZ + smScrollingZOffset, false, hudColor);
        }
        drawPlayfieldBorders(10066329);
        drawScrollingIndicators();
    }

    /// <summary>
    /// Adds the four border strips and the corners. The border texture follows the theme except on
    /// bonus playfields (type 3), which use texture 3. Each strip's colour comes from its flash
    /// timer: a timer of 0 gives interpolateRGB's first colour, and a full 300 ms timer gives
    /// factor 256, the passed bColor. The end strip at Z 0 is left out while the key arrow shows on
    /// an unshifted layer; the one at full field depth is kept on layer 0.
    /// </summary>
    private static void drawPlayfieldBorders(int bColor)
    {
        Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
        if (GameEngine.smPlayfieldType != 3)
        {
            int colorIndex = BGColorIndex;
            smCornerShape.Texture = smBorderTexture[colorIndex];
            smLevelBorderHShape.Texture = smBorderTexture[colorIndex];
            smLevelBorderVShape.Texture = smBorderTexture[colorIndex];
        }
        else
        {
            smCornerShape.Texture = smBorderTexture[3];
            smLevelBorderHShape.Texture = smBorderTexture[3];
            smLevelBorderVShape.Texture = smBorderTexture[3];
        }
        node.attachMesh(smLevelBorderHShape);
        int color = interpolateRGB(16777215, bColor, smLevelBorderTimer[BORDER_LEFT] * SCALE_BASE / BORDER_FLASH_TIME);
        node.Transform.postTranslateFast(0f, 0f, smScrollingZOffset);
        node.ColorEnabled = true;
        node.Color = color | -16777216;

        if (!showScrollingIndicators() || Math.Abs(smScrollingZOffset) > 0.01f)
        {
            color = interpolateRGB(16777215, bColor, smLevelBorderTimer[BORDER_TOP] * SCALE_BASE / BORDER_FLASH_TIME);
            node = smSceneManager.addNode();
            node.attachMesh(smLevelBorderVShape);
            node.ColorEnabled = true;
            node.Color = color | -16777216;
            node.Transform.postTranslateFast(0f, 0f, smScrollingZOffset);
        }

        color = interpolateRGB(16777215, bColor, smLevelBorderTimer[BORDER_RIGHT] * SCALE_BASE / BORDER_FLASH_TIME);
        node = smSceneManager.addNode();
        node.attachMesh(smLevelBorderHShape);
        node.ColorEnabled = true;
        node.Color = color | -16777216;
        node.Transform.postTranslateFast(getTileXIn3D(20), 0f, smScrollingZOffset);

        if (!showScrollingIndicators() || GameEngine.smSOI == 0 || Math.Abs(smScrollingZOffset) > 0.01f)
        {
            color = interpolateRGB(16777215, bColor, smLevelBorderTimer[BORDER_BOTTOM] * SCALE_BASE / BORDER_FLASH_TIME);
            node = smSceneManager.addNode();
            node.attachMesh(smLevelBorderVShape);
            node.ColorEnabled = true;
            node.Color = color | -16777216;
            node.Transform.postTranslateFast(0f, 0f, getTileZIn3D(17) + smScrollingZOffset);
        }
        drawPlayfieldCorners(16777215);
    }

    /// <summary>
    /// Adds every living tile of layer poi, whose tiles fill tileCount entries of smTileVector from
    /// index firstTile (layer metadata fields 1 and 7). Each tile gets a shadow and a box placed by
    /// its size; type 3 tiles use the themed colour meshes, types 1 and 6 the large key or bonus
    /// box with a floating icon, and types 4, 5 and 2 rock, metal and unbreakable meshes chosen by
    /// hit counter.
    /// </summary>
    private static void draw3DTiles(int poi)
    {
        int tileCount = GameEngine.smLayersMetadata[poi][1];
        int firstTile = GameEngine.smLayersMetadata[poi][7];
        float smallHalfWidth = 50f;
        float largeHalfWidth = 100f;
        float smallY = -50f;
        float mediumY = -75f;
        float largeY = -100f;
        float normalHalfDepth = 75f;
        float largeHalfDepth = 150f;
        for (int i = firstTile; i < firstTile + tileCount; i++)
        {
            Tile tile = GameEngine.smTileVector[i];
            if (!tile.isTileSimplexAlive())
            {
                continue;
            }
            Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
            float x = getWorldXIn3D(tile.TileSimplexXPos);
            float z = getWorldZIn3D(tile.TileSimplexYPos);
            int type = tile.TileSimplexType;
            int sizeIndex;
            float halfWidth;
            float height;
            float halfDepth;
            switch (tile.TileSimplexSize)
            {
                case 3:
                    sizeIndex = 2;
                    halfWidth = largeHalfWidth;
                    height = -largeY;
                    halfDepth = largeHalfDepth;
                    break;
                case 2:
                    sizeIndex = 1;
                    halfWidth = largeHalfWidth;
                    height = -mediumY;
                    halfDepth = normalHalfDepth;
                    break;
                default:
                    sizeIndex = 0;
                    halfWidth = smallHalfWidth;
                    height = -smallY;
                    halfDepth = normalHalfDepth;
                    break;
            }
            Engine3D.CYLENIXSceneNode shadow = smSceneManager.addNode();
            shadow.attachMesh(smShadowMeshes[sizeIndex]);
            shadow.ColorEnabled = true;
            shadow.Color = 1677721600;
            float shadowX = x + halfWidth;
            // The shadow spreads outward from X 1000, near the field centre, by 3.5% of its
            // distance from it, and moves toward positive Z by 0.7 of the tile height, so taller
            // tiles cast longer shadows.
            shadow.Transform.postTranslateFast(shadowX + (shadowX - SCALE_FACTOR_3D) * 0.035f, 1f, z + halfDepth + 0.7f * height + smScrollingZOffset);
            height = Math.Min(15000f, height);

            if (type == 3)
            {
                bool bossLevel = GameEngine.smPlayfieldType == 1;
                // Themes 0..3 times three colours give mesh indices 0..11; colour 2 on a boss
                // playfield uses the boss-weak mesh instead.
                int meshIndex = tile.TileSimplexColor + BGColorIndex * COLOR_PROFILE_TILES;
                if (bossLevel && tile.TileSimplexColor == 2)
                {
                    meshIndex = BLOCK_APP_BOSS_WEAK;
                }
                float pulse = -1f;
                if (bossLevel && tile.TileSimplexColor == 2)
                {
                    // Ticks divided by 10000 give milliseconds; only the value modulo 5000 or 3000
                    // is used, so the fixed offset subtracted first does not change the result.
                    long millis = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
                    pulse = 1f + 0.7f * (float)Math.Abs(Math.Sin(Math.PI * (int)(millis % 5000L) / 5000d));
                }
                node.attachMesh(smBlockMeshes[sizeIndex][meshIndex]);
                if (pulse > 0f)
                {
                    node.ColorEnabled = true;
                    long millis = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
                    // The colour cycles every 3000 ms: wave = (cos + 1) * 50 runs 0..100, red is
                    // 155 + wave, green is full and blue is 255 - wave. At 0 ms red is 255 and
                    // blue 155; at 1500 ms red is 155 and blue 255.
                    int wave = (int)((Math.Cos(2 * Math.PI * (millis % 3000L) / 3000d) + 1d) * 50d);
                    int pulseColor = (155 + wave << 16) + 65280 + (255 - wave);
                    node.Color = pulseColor | -16777216;
                }
                node.Transform.postTranslateFast(x + halfWidth, height, z + halfDepth + smScrollingZOffset);
                // Rotating tiles alternate between their own face and the unbreakable face. While
                // the pattern timer is below smTile1ShowingDuration the own mesh is shown and,
                // during the first 150 ms, turns from -0.5 to 0 about X, with the unbreakable mesh
                // on a back node turned a further 0.5 and shrunk to 0.98. In the second phase the
                // unbreakable mesh goes onto the main node and the tile's own mesh onto the back
                // node, turned -0.5.
                if (tile.mRotating)
                {
                    int timer = GameEngine.getTileTimerByPattern(tile);
                    if (timer < GameEngine.smTile1ShowingDuration)
                    {
                        float endPhase = timer - GameEngine.smTile1ShowingDuration - 150;
                        float startPhase = timer - 150;
                        if (startPhase < 0f)
                        {
                            node.Transform.postRotate(startPhase * 0.5f / 150f, 1f, 0f, 0f);
                        }
                        if (startPhase < 0f || endPhase > 0f)
                        {
                            Engine3D.CYLENIXSceneNode backNode = smSceneManager.addNode();
                            backNode.attachMesh(smBlockMeshes[sizeIndex][BLOCK_APP_UNBREAKABLE]);
                            backNode.Transform.postTranslateFast(x + halfWidth, height, z + halfDepth + smScrollingZOffset);
                            if (startPhase < 0f)
                            {
                                backNode.Transform.postRotate(startPhase * 0.5f / 150f, 1f, 0f, 0f);
                            }
                            backNode.Transform.postRotate(0.5f, 1f, 0f, 0f);
                            backNode.Transform.postScale(0.98f, 0.98f, 0.98f);
                        }
                    }
                    else
                    {
                        node.attachMesh(smBlockMeshes[sizeIndex][BLOCK_APP_UNBREAKABLE]);
                        float endPhase = timer - (GameEngine.smTile1ShowingDuration + GameEngine.smTile2ShowingDuration - 150);
                        float startPhase = timer - (GameEngine.smTile1ShowingDuration + 150);
                        if (startPhase < 0f)
                        {
                            node.Transform.postRotate(startPhase * 0.5f / 150f, 1f, 0f, 0f);
                        }
                        if (startPhase < 0f || endPhase > 0f)
                        {
                            Engine3D.CYLENIXSceneNode backNode = smSceneManager.addNode();
                            backNode.attachMesh(smBlockMeshes[sizeIndex][meshIndex]);
                            backNode.Transform.postTranslateFast(x + halfWidth, height, z + halfDepth + smScrollingZOffset);
                            if (startPhase < 0f)
                            {
                                backNode.Transform.postRotate(startPhase * 0.5f / 150f, 1f, 0f, 0f);
                            }
                            backNode.Transform.postRotate(-0.5f, 1f, 0f, 0f);
                            backNode.Transform.postScale(0.98f, 0.98f, 0.98f);
                        }
                    }
                }
            }
            else if (type == 6 || type == 1)
            {
                int meshIndex;
                if (type == 1)
                {
                    meshIndex = BLOCK_APP_KEY;
                }
                else
                {
                    meshIndex = BLOCK_APP_BONUS;
                }
                node.attachMesh(smBlockMeshes[2][meshIndex]);
                node.Transform.postTranslateFast(x + halfWidth, height, z + halfDepth + smScrollingZOffset);
                if (type == 1)
                {
                    // Key bob: 0.15 of the sine-scaled tile height plus the tile height,
                    // quartered. The key position is stored in smKeyBlockX/Y/Z for
                    // drawScrollingIndicators.
                    float bob = ((GameEngine.getSin(sm_effectTimer >> 2) * (int)getTileYSizeIn3D(tile) >> 12) * 0.15f + getTileYSizeIn3D(tile)) * 0.25f;
                    smKeyBlockX = (int)(x + largeHalfWidth);
                    smKeyBlockY = (int)(getTileYSizeIn3D(tile) * 1f + bob);
                    smKeyBlockZ = (int)(z + largeHalfDepth);
                    Engine3D.CYLENIXSceneNode keyNode = smSceneManager.addNode();
                    keyNode.attachMesh(smKeyShape);
                    keyNode.Transform.postTranslateFast(smKeyBlockX, smKeyBlockY, smKeyBlockZ + smScrollingZOffset);
                    keyNode.Transform.postRotate(1f * sm_effectTimer / 4000f, 0f, 1f, 0f);
                    keyNode.Transform.postScale(0.7f, 0.7f, 0.7f);
                    drawParticle(smKeyBlockX, smKeyBlockY + 40f, smKeyBlockZ + smScrollingZOffset + 50f, 2f, -1773535341, smParticleShape);
                }
                else if (type == 6)
                {
                    Engine3D.CYLENIXSceneNode bonusNode = smSceneManager.addNode();
                    bonusNode.attachMesh(smBonusShape);
                    float bonusLift = 0f;
                    bonusNode.Transform.postTranslateFast(x + largeHalfWidth, getTileYSizeIn3D(tile) + bonusLift, z + largeHalfDepth + smScrollingZOffset);
                    bonusNode.Transform.postRotate(sm_effectTimer / 1500f, 0f, 1f, 0f);
                }
            }
            else if (type == 4 || type == 5 || type == 2)
            {
                // Rock tiles switch to the second mesh when the counter is above -1 and not 1.
                // Metal tiles map counters 2, 1 and 0 to the second, third and fourth meshes and
                // any other non-negative counter to the first; a metal tile with a negative
                // counter gets no mesh.
                int counter = tile.TileSimplexCounter;
                int meshIndex = -1;
                switch (type)
                {
                    case 4:
                        meshIndex = BLOCK_APP_ROCK1;
                        if (counter > -1 && counter != 1)
                        {
                            meshIndex = BLOCK_APP_ROCK2;
                        }
                        break;
                    case 5:
                        if (counter > -1)
                        {
                            meshIndex = BLOCK_APP_METAL1;
                            if (counter == 2)
                            {
                                meshIndex = BLOCK_APP_METAL2;
                            }
                            if (counter == 1)
                            {
                                meshIndex = BLOCK_APP_METAL3;
                            }
                            if (counter == 0)
                            {
                                meshIndex = BLOCK_APP_METAL4;
                            }
                        }
                        break;
                    case 2:
                        meshIndex = BLOCK_APP_UNBREAKABLE;
                        break;
                }
                if (meshIndex >= 0)
                {
                    node.attachMesh(smBlockMeshes[sizeIndex][meshIndex]);
                    node.Transform.postTranslateFast(x + halfWidth, height, z + halfDepth + smScrollingZOffset);
                }
            }
        }
    }

    /// <summary>
    /// Adds number as digit meshes, most significant first, with a pitch of 1.2 tile widths
    /// (119.664). Counting the digits also builds divisor = 10^count, so number / divisor % 10
    /// extracts each digit in turn. Right-aligned, 42 at x puts its digits at x - 239.3 and x -
    /// 119.7; with leftAligned they move to x - 119.7 and x. A number of 0 or below draws nothing.
    /// </summary>
    private static void drawVectorNumber(int number, float x, float y, float z, bool leftAligned, int color)
    {
        int digitCount = 0;
        int divisor = 1;
        for (int rest = number; rest > 0; rest /= 10)
        {
            divisor *= 10;
            digitCount++;
        }
        float posX = x;
        float digitWidth = getTileXIn3D(1) * 1.2f;
        posX -= digitCount * digitWidth;
        if (leftAligned)
        {
            posX += (digitCount - 1) * digitWidth;
        }
        for (int i = 0; i < digitCount; i++)
        {
            divisor /= 10;
            int digit = number / divisor % 10;
            Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
            node.attachMesh(smFontMeshes[digit]);
            node.ColorEnabled = true;
            node.Color = color | -16777216;
            node.Transform.postTranslateFast(posX, y, z);
            node.Transform.postScale(0.7f, 0.7f, 0.7f);
            posX += digitWidth;
        }
    }

    private static int getColorValueAtBG(int bgIndex, int y)
    {
        return getColorValueAtBG(bgIndex, y, 0);
    }

    /// <summary>
    /// Samples the vertical gradient for a screen y. y is flipped so 0 is the bottom, turned into a
    /// percentage, and the first stop whose percentage is above it is blended with the stop before
    /// it. A full 700 ms flash adds 42 to each channel, shaking adds up to 30, and a running nuke
    /// adds up to 255 as smNukePulsatingTime falls from 1600 to 0; brightness is added too and
    /// channels are clamped to 0..255. Bonus playfields and minigame state 16 use BONUS_COLORS.
    /// </summary>
    private static int getColorValueAtBG(int bgIndex, int y, int brightness)
    {
        y = sm_screenHeight - y;
        int flash = sm_flashTimer * 60 / 1000 + Math.Min(smShakeTimer, 500) * 60 / 1000;
        if (GameEngine.smNukePulsatingTime > 0)
        {
            flash += (1600 - GameEngine.smNukePulsatingTime) * 255 / 1600;
        }
        int percent = y * 100 / sm_screenHeight;
        int[] gradient = BACKGROUND_COLORS[bgIndex];
        if (GameEngine.smPlayfieldType == 3 || GameEngine.smMinigameState == 16)
        {
            gradient = BONUS_COLORS;
        }
        // Stops are read as colour and percent pairs; the loop starts at the second stop and
        // blends it with the one before.
        for (int i = 1; i < gradient.Length / BG_INFO_LEN; i++)
        {
            // Example with stops at 0 and 100: y at half height gives percent 50, range 100 and
            // step 50, so each channel lies halfway between the two colours.
            int limit = gradient[i * 2 + 1] * sm_screenHeight / 100;
            if (y < limit)
            {
                int fromColor = gradient[(i - 1) * 2];
                int toColor = gradient[i * 2];
                int fromRed = fromColor >> 16;
                int fromGreen = (fromColor & 65280) >> 8;
                int fromBlue = fromColor & 255;
                int toRed = toColor >> 16;
                int toGreen = (toColor & 65280) >> 8;
                int toBlue = toColor & 255;
                int range = gradient[i * 2 + 1] - gradient[(i - 1) * 2 + 1];
                int step = percent - gradient[(i - 1) * 2 + 1];
                int red = Math.Max(0, Math.Min(255, brightness + flash + fromRed + (toRed - fromRed) * step / range));
                int green = Math.Max(0, Math.Min(255, brightness + flash + fromGreen + (toGreen - fromGreen) * step / range));
                int blue = Math.Max(0, Math.Min(255, brightness + flash + fromBlue + (toBlue - fromBlue) * step / range));
                return red << 16 | green << 8 | blue;
            }
        }
        return gradient[gradient.Length - 1];
    }

    /// <summary>
    /// Fills the screen in 8-pixel stripes, each sampled one pixel below its top. While dying,
    /// colours fade to black over 1000 ms of engine time; during a transition in minigame state 16
    /// they fade toward white by smTransitionTimer / 1000, and other transitions keep the sampled
    /// colour.
    /// </summary>
    public static void drawBackground(Graphics g, int bgStyle)
    {
        int stripeHeight = 8;
        for (int y = 0; y < sm_screenHeight; y += stripeHeight)
        {
            int color = getColorValueAtBG(bgStyle, y + 1);
            if (sm_engineState == ENGINE_STATE_DIE)
            {
                int target = 0;
                int red = color >> 16;
                int green = (color & 65280) >> 8;
                int blue = color & 255;
                int targetRed = target >> 16;
                int targetGreen = (target & 65280) >> 8;
                int targetBlue = target & 255;
                red = red + (targetRed - red) * sm_engineTimer / 1000;
                green = green + (targetGreen - green) * sm_engineTimer / 1000;
                blue = blue + (targetBlue - blue) * sm_engineTimer / 1000;
                color = red << 16 | green << 8 | blue;
            }
            else if (GameEngine.smTransitionTimer != 0)
            {
                int target = color;
                if (GameEngine.smMinigameState == 16)
                {
                    target = 16777215;
                }
                int red = color >> 16;
                int green = (color & 65280) >> 8;
                int blue = color & 255;
                int targetRed = target >> 16;
                int targetGreen = (target & 65280) >> 8;
                int targetBlue = target & 255;
                red = red + (targetRed - red) * GameEngine.smTransitionTimer / 1000;
                green = green + (targetGreen - green) * GameEngine.smTransitionTimer / 1000;
                blue = blue + (targetBlue - blue) * GameEngine.smTransitionTimer / 1000;
                color = red << 16 | green << 8 | blue;
            }
            g.setColor(color);
            g.fillRect(0, y, sm_screenWidth, stripeHeight);
        }
    }

    /// <summary>
    /// Starts a time-score popup showing value for duration ms; a new call replaces a running one.
    /// </summary>
    private static void setupTimeScale(int value, int duration)
    {
        sm_timeScaleValue = value;
        sm_timeScaleTime = duration;
        sm_timeScaleTimer = 0;
        sm_timeScaleActive = true;
    }

    public static void flashScreen(int duration)
    {
        sm_flashTimer = duration;
    }

    private static void updateTimeScale(int a_deltaTime)
    {
        sm_timeScaleTimer += a_deltaTime;
        if (sm_timeScaleTimer > sm_timeScaleTime)
        {
            sm_timeScaleActive = false;
        }
    }

    /// <summary>
    /// Scale with 256 as full size; halfway through a 1000 ms popup it is 128 + 640 * 500 / 1000 =
    /// 448.
    /// </summary>
    private static void drawTimeScale()
    {
        if (sm_timeScaleActive)
        {
            int scale = TIME_SCALE_SCALEVALUE_START + (TIME_SCALE_SCALEVALUE_END - TIME_SCALE_SCALEVALUE_START) * sm_timeScaleTimer / sm_timeScaleTime;
            drawTimeScore(sm_timeScaleValue, scale);
        }
    }

    /// <summary>
    /// Draws a signed number centred on X 0 in the overlay scene: digits right to left, then the
    /// plus or minus glyph. For -30 at scale 256 the pitch is 101 and three glyphs make 302 units;
    /// the 0, the 3 and the minus are passed X 51, -50 and -151, each being posX minus 100. A value
    /// of 0 draws nothing.
    /// </summary>
    private static void drawTimeScore(int value, int scale)
    {
        if (value == 0)
        {
            return;
        }
        int baseWidth = 100;
        int digitWidth = baseWidth * scale >> 8;
        int spacing = 1;
        int charCount = 0;
        // Counts the digits of the magnitude, then adds one for the sign glyph.
        for (int rest = value; rest != 0; rest /= 10)
        {
            charCount++;
        }
        charCount++;
        int totalWidth = charCount * digitWidth + (charCount - 1) * spacing;
        int sign;
        if (value > 0)
        {
            sign = FONT_IDX_PLUS;
        }
        else
        {
            sign = FONT_IDX_MINUS;
        }
        value = Math.Abs(value);
        int posX = totalWidth >> 1;
        while (value != 0)
        {
            int digit = value % 10;
            value /= 10;
            draw3DFontChar(digit, posX - baseWidth, 0, scale, 16777215);
            posX -= digitWidth + spacing;
        }
        draw3DFontChar(sign, posX - baseWidth, 0, scale, 16777215);
    }

    /// <summary>
    /// Fills one fade slot unless it already holds an enabled fade, in which case the call has no
    /// effect; callers that must replace a fade call resetFading first.
    /// </summary>
    private static void setupFade(int index, int type, bool direction, int time, int value)
    {
        if (!sm_fadeEnabled[index])
        {
            sm_fadeEnabled[index] = true;
            sm_fadingUp[index] = direction;
            sm_fadeTimers[index] = 0;
            sm_fadeTimersEnd[index] = time;
            sm_fadeTypes[index] = type;
            sm_fadeValues[index] = value;
        }
    }

    private static void setupFullscreenFade(int type, bool direction, int time, int value)
    {
        setupFade(AREA_INDEX_HIGHLIGHT2, type, direction, time, value);
        setupFade(AREA_INDEX_PADDLEAREA, type, direction, time, value);
    }

    private static void resetFading()
    {
        for (int i = 0; i < COLOR_INDICES; i++)
        {
            sm_fadeEnabled[i] = false;
        }
    }

    private static void resetInfo()
    {
        sm_infoState = INFO_STATE_NONE;
    }

    /// <summary>
    /// powerUp indexes both the name table and the POWERUP_TIDS pairs; the pair's second entry is
    /// the sound, played unless it is RID_INVALID.
    /// </summary>
    public static void setupInfo(int powerUp)
    {
        sm_infoState = INFO_STATE_START;
        sm_infoText = sm_powerUpNames[powerUp];
        sm_infoTimer = 0;
        int sound = POWERUP_TIDS[2 * powerUp + 1];
        if (sound != ResourceIDs_Fields.RID_INVALID)
        {
            GameEngine.playSoundFx(sound);
        }
    }

    /// <summary>
    /// Boss names and sounds are the last eight POWERUP_TIDS pairs: with 35 pairs, boss 0 is pair
    /// 27.
    /// </summary>
    public static void setupInfoForBoss(int boss)
    {
        int delay = 1000;
        sm_infoState = INFO_STATE_START;
        sm_infoText = getBossName(boss);
        sm_infoTimer = -INFO_TIME_DOWN + delay;
        int firstBoss = (POWERUP_TIDS.Length >> 1) - 8;
        int sound = POWERUP_TIDS[2 * (firstBoss + boss) + 1];
        if (sound != ResourceIDs_Fields.RID_INVALID)
        {
            GameEngine.playSoundFx(sound);
        }
    }

    public static string getBossName(int boss)
    {
        int firstBoss = (POWERUP_TIDS.Length >> 1) - 8;
        return sm_powerUpNames[firstBoss + boss];
    }

    /// <summary>
    /// Advances the info text: START becomes DISPLAY with the timer at 0 on the next call, DISPLAY
    /// ends after 2000 ms, and the DOWN and UP states move on after 500 ms each.
    /// </summary>
    private static void updateInfo(int a_deltaTime)
    {
        sm_infoTimer += a_deltaTime;
        switch (sm_infoState)
        {
            case INFO_STATE_START:
                sm_infoState = INFO_STATE_DISPLAY;
                sm_infoTimer = 0;
                break;
            case INFO_STATE_DOWN:
                if (sm_infoTimer >= INFO_TIME_DOWN)
                {
                    sm_infoTimer = 0;
                    sm_infoState = INFO_STATE_DISPLAY;
                }
                break;
            case INFO_STATE_DISPLAY:
                if (sm_infoTimer >= INFO_TIME_DISPLAY)
                {
                    sm_infoTimer = 0;
                    sm_infoState = INFO_STATE_NONE;
                }
                break;
            case INFO_STATE_UP:
                if (sm_infoTimer >= INFO_TIME_UP)
                {
                    sm_infoTimer = 0;
                    sm_infoState = INFO_STATE_NONE;
                }
                break;
        }
    }

    /// <summary>
    /// Centres text on x with a 130-unit glyph and a 21-unit gap; each space counts half a pitch
    /// (75) instead of a full one. For AB the width is 281, so drawing starts at x - 140, clamped
    /// at 0. Only A..Z get a mesh; any other non-space character leaves a gap of a full pitch. The
    /// y argument is used as Z, and the glyphs sit at height -1500.
    /// </summary>
    public static void drawVectorText(string text, int x, int y, int color)
    {
        int length = text.Length;
        int charWidth = 130;
        int spacing = charWidth / 6;
        int totalWidth = length * charWidth + (length - 1) * spacing;
        for (int i = 0; i < length; i++)
        {
            if (text[i] == ' ')
            {
                totalWidth -= (spacing + charWidth) / 2;
            }
        }
        int posX = x - (totalWidth >> 1);
        if (posX < 0)
        {
            posX = 0;
        }
        for (int i = 0; i < length; i++)
        {
            char ch = text[i];
            if (ch != ' ')
            {
                int letter = ch - 'A';
                if (letter >= 0 && letter < 26)
                {
                    Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
                    node.attachMesh(smFontMeshes[FONT_IDX_A + letter]);
                    node.ColorEnabled = true;
                    node.Color = color | -16777216;
                    node.Transform.postTranslateFast(posX, -1500f, y);
                    node.Transform.postScale(1.5f, 1f, 1.5f);
                }
                posX += spacing + charWidth;
            }
            else
            {
                posX += (spacing + charWidth) / 2;
            }
        }
    }

    /// <summary>
    /// While an info text is in DISPLAY it replaces the score, and during its other active states
    /// nothing is drawn here. Without info text, game mode 3 shows smTime / 4 and other modes show
    /// the displayed points when above 0. Everything is centred at tile column 10, row 8.
    /// </summary>
    private static void drawInfo()
    {
        int color = interpolateRGB(BGColor, 16777215, 128);
        int x = (int)getTileXIn3D(10);
        int z = (int)getTileZIn3D(8);
        int y = -1500;
        z++;
        if (sm_infoState != INFO_STATE_NONE)
        {
            if (sm_infoState == INFO_STATE_DISPLAY)
            {
                drawVectorText(sm_infoText, x, z + (int)smScrollingZOffset, color);
            }
        }
        else
        {
            if (GameEngine.sm_currentGameMode == 3)
            {
                drawScore3D(x, y, z + (int)smScrollingZOffset, GameEngine.smTime / 4, true, color);
                return;
            }
            if (GameEngine.smDisplayedPoints > 0)
            {
                drawScore3D(x, y, z + (int)smScrollingZOffset, GameEngine.smDisplayedPoints, true, color);
            }
        }
    }

    /// <summary>
    /// Adds the weapon effects: grenades carried by active balls, the laser beam from paddle 0, the
    /// first rocket, the first mine with its chain, and then the guns.
    /// </summary>
    public static void drawPrimaryEffects()
    {
        Engine3D.CYLENIXSceneNode node;
        if (GameEngine.isPowerupCollected(12) || GameEngine.smGrenadeState != 0)
        {
            for (int i = 0; i < 3; i++)
            {
                if (GameEngine.smBalls[i][1] != 0 && GameEngine.smHasGrenade[i])
                {
                    node = smSceneManager.addNode();
                    node.attachMesh(smGrenadeShape);
                    float grenadeX = getWorldXIn3D(GameEngine.getGrenadeX(i));
                    float grenadeZ = getWorldZIn3D(GameEngine.getGrenadeY(i));
                    node.Transform.postTranslateFast(grenadeX, 0f, grenadeZ);
                    // Grenades spin by (play time % 1000) / 1000 per second of play.
                    float rotation = GameEngine.sm_playTime % 1000;
                    node.Transform.postRotate(rotation / SCALE_FACTOR_3D, -1f, 0f, 0f);
                }
            }
        }
        if (GameEngine.smLasers[0][0] == 1)
        {
            int laserX = (int)getPaddleXIn3D(0);
            int laserStartZ = (int)getWorldZIn3D(GameEngine.smLasers[0][2]);
            int laserEndZ = (int)getWorldZIn3D(GameEngine.smLasers[0][3]);
            // The beam width pulses between about 2/3 and 4/3 of its base: the 12-bit sine gives
            // up to ±100, divided by 300.
            float pulse = 1f + (GameEngine.getSin(sm_effectTimer >> 2) * 100 >> 12) / 300f;
            node = smSceneManager.addNode();
            node.attachMesh(smLaserShape);
            node.DrawingOrder = PARTICLE_DRAWING_ORDER;
            node.Effect = 1;
            node.ColorEnabled = true;
            node.Color = -1;
            // Texture scroll of 0.4 per ms, wrapped at 12800, which modifyLaserUVs divides by 256
            // into exactly 50 whole repeats, so the wrap causes no visible jump.
            float scroll = 0.4f * sm_effectTimer;
            if (scroll > 12800f)
            {
                scroll -= 12800f;
            }
            modifyLaserUVs(scroll);
            node.Transform.postTranslateFast(laserX, 2f, laserStartZ);
            // The quad is one tile deep, so dividing the beam length by one tile depth stretches
            // it from start to end Z; its height is flattened to 0.
            node.Transform.postScale(2f * pulse, 0f, (laserStartZ - laserEndZ) / getTileZIn3D(1));
        }
        for (int i = 0; i < 1; i++)
        {
            bool rocketActive = GameEngine.smRockets[0][0] == 1;
            int rocketState = GameEngine.smRockets[0][6];
            if (rocketActive && rocketState == 1)
            {
                int rocketX = (int)getWorldXIn3D(GameEngine.smRockets[0][1]);
                int rocketY = 0;
                int rocketZ = (int)getWorldZIn3D(GameEngine.smRockets[0][2]);
                node = smSceneManager.addNode();
                node.attachMesh(smRocketShape);
                node.Transform.postTranslateFast(rocketX, rocketY, rocketZ);
            }
        }
        for (int i = 0; i < 1; i++)
        {
            if (GameEngine.smMines[i][0] == 1)
            {
                float mineX = getWorldXIn3D(GameEngine.smMines[i][1]);
                float mineZ = getWorldZIn3D(GameEngine.smMines[i][3]);
                float paddleX = getWorldXIn3D(GameEngine.smPaddle[0][4] + GameEngine.smPaddle[0][14] / 2);
                float paddleZ = getWorldZIn3D(GameEngine.smPaddle[0][5]);
                // Mine wobble from the 12-bit sine, up to 30, applied as wobble / 4000 about a
                // slanted axis.
                int wobble = GameEngine.getSin(sm_effectTimer * 512 / 2000) * 30 >> 12;
                node = smSceneManager.addNode();
                node.attachMesh(smMineShape);
                node.Transform.postTranslateFast(mineX, 5f, mineZ);
                node.Transform.postRotate(wobble / 4000f, 0.2f, 1f, 0.2f);
                int links = 10;
                for (int link = 0; link < links; link++)
                {
                    node = smSceneManager.addNode();
                    node.attachMesh(smMineChainShape);
                    // Ten links from the paddle centre (link 0) toward the mine; link 9 is nine
                    // tenths of the way, so no link sits on the mine itself.
                    float linkX = mineX * link / links + paddleX * (links - link) / links;
                    float linkZ = mineZ * link / links + paddleZ * (links - link) / links;
                    node.Transform.postTranslateFast(linkX, 5f, linkZ);
                }
            }
        }
        drawGuns();
    }

    /// <summary>
    /// Shows two cannons at paddle 0's left and right edges once smGunPowerUpTimer exceeds 200.
    /// Their scale 1.4 * sin(3π/4 * p), with p = (timer - 200) / 700 capped at 1, peaks at 1.4 when
    /// p = 2/3 and settles at 0.99, giving an overshoot. Each cannon turns by (getCannonAngle -
    /// 128) / 512. Bullets whose field 3 is 1 are drawn as small flat quads.
    /// </summary>
    private static void drawGuns()
    {
        for (int i = 0; i < 2; i++)
        {
            if (GameEngine.smGunPowerUpTimer > 200)
            {
                int gunX = GameEngine.smPaddle[0][4] + (i == 1 ? GameEngine.smPaddle[0][14] : 0);
                int gunZ = GameEngine.smPaddle[0][5];
                float angle = 1f * (GameEngine.getCannonAngle(i) - 128) / 512f;
                int progress = Math.Min(1000, 1000 * (GameEngine.smGunPowerUpTimer - 200) / FLASH_DURATION);
                float scale = 1.4f * (float)Math.Sin(2.356194490192345 * progress / 1000d);
                Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
                node.attachMesh(smCannonShape);
                node.Transform.postTranslateFast(getWorldXIn3D(gunX), 100f, getWorldZIn3D(gunZ) + 20f);
                node.Transform.postRotate(angle, 0f, 1f, 0f);
                node.Transform.postScale(scale, scale, scale);
            }
        }
        for (int i = 0; i < GameEngine.smGunBullets.Length; i++)
        {
            if (GameEngine.smGunBullets[i][3] == 1)
            {
                float bulletX = getWorldXIn3D(GameEngine.smGunBullets[i][0]);
                float bulletZ = getWorldZIn3D(GameEngine.smGunBullets[i][1]);
                Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
                node.attachMesh(smBulletShape);
                node.ColorEnabled = true;
                node.Color = -1;
                node.Transform.postTranslateFast(bulletX, 0f, bulletZ);
                node.Transform.postScale(0.4f, 0.5f, 0.7f);
            }
        }
    }

    /// <summary>
    /// Writes a tile animation into the next ring slot, overwriting the oldest once all 30 are
    /// used. The size goes into the low 16 bits of TYPE and the cause above them.
    /// </summary>
    private static void addAnimationToQueue(int x, int y, int z, int type, int cause, int threshold, int repeats, int owner)
    {
        int offset = sm_currentAnimationIndex * ANIMATION_STRUCT_SIZE;
        sm_animations[offset + ANIMATION_STATE] = ANIMATION_STATE_ACTIVE;
        sm_animations[offset + ANIMATION_POSITION_X] = x;
        sm_animations[offset + ANIMATION_POSITION_Y] = y;
        sm_animations[offset + ANIMATION_POSITION_Z] = z;
        sm_animations[offset + ANIMATION_TYPE] = type + (cause << 16);
        sm_animations[offset + ANIMATION_TIMER] = 0;
        sm_animations[offset + ANIMATION_THRESHOLD] = threshold;
        sm_animations[offset + ANIMATION_THRESHOLD_TIMER] = 0;
        sm_animations[offset + ANIMATION_REPEATS] = repeats;
        sm_animations[offset + ANIMATION_REFERENCE] = owner;
        sm_currentAnimationIndex++;
        sm_currentAnimationIndex %= MAX_ANIMATIONS;
    }

    public static void clearAnimationQueue()
    {
        for (int i = 0; i < MAX_ANIMATIONS; i++)
        {
            sm_animations[i * ANIMATION_STRUCT_SIZE + ANIMATION_STATE] = ANIMATION_STATE_NOT_ACTIVE;
        }
    }

    /// <summary>
    /// Each active entry first waits: its threshold timer grows until it reaches the threshold, and
    /// at that moment a cause of 1 spawns two linear zoom rectangles, the second 150..249 ms later.
    /// After that the entry's timer runs for TILE_ANIMATION_TOTAL_TIME and the entry is then freed.
    /// </summary>
    public static void updateAnimationQueue(int a_deltaTime)
    {
        for (int i = 0; i < MAX_ANIMATIONS; i++)
        {
            int offset = i * ANIMATION_STRUCT_SIZE;
            if (sm_animations[offset + ANIMATION_STATE] != ANIMATION_STATE_ACTIVE)
            {
                continue;
            }
            if (sm_animations[offset + ANIMATION_THRESHOLD_TIMER] < sm_animations[offset + ANIMATION_THRESHOLD])
            {
                sm_animations[offset + ANIMATION_THRESHOLD_TIMER] += a_deltaTime;
                if (sm_animations[offset + ANIMATION_THRESHOLD_TIMER] >= sm_animations[offset + ANIMATION_THRESHOLD])
                {
                    int cause = sm_animations[offset + ANIMATION_TYPE] >> 16 & 65535;
                    if (cause == 1)
                    {
                        int x = sm_animations[offset + ANIMATION_POSITION_X];
                        int y = sm_animations[offset + ANIMATION_POSITION_Y];
                        addZoomerToQueue(x, y, 10, 200, 300 + Math.Abs(GameEngine.rand() % 200), 10, 0, ZOOM_TYPE_LINEAR);
                        addZoomerToQueue(x, y, 10, 200, 300 + Math.Abs(GameEngine.rand() % 200), 15, 150 + Math.Abs(GameEngine.rand() % 100), ZOOM_TYPE_LINEAR);
                    }
                }
            }
            else
            {
                sm_animations[offset + ANIMATION_TIMER] += a_deltaTime;
                if (sm_animations[offset + ANIMATION_TIMER] > TILE_ANIMATION_TOTAL_TIME)
                {
                    sm_animations[offset + ANIMATION_STATE] = ANIMATION_STATE_NOT_ACTIVE;
                }
            }
        }
    }

    /// <summary>
    /// Writes a zoom rectangle into the next of 15 ring slots; start and end are sizes or distances
    /// depending on type, and delay postpones its start.
    /// </summary>
    private static void addZoomerToQueue(int x, int y, int start, int end, int time, int size, int delay, int type)
    {
        int offset = sm_currentZoomIndex * ZOOM_STRUCT_SIZE;
        sm_zoomers[offset + ZOOM_POSITION_X] = x;
        sm_zoomers[offset + ZOOM_POSITION_Y] = y;
        sm_zoomers[offset + ZOOM_START] = start;
        sm_zoomers[offset + ZOOM_END] = end;
        sm_zoomers[offset + ZOOM_TIMER] = 0;
        sm_zoomers[offset + ZOOM_TIME] = time;
        sm_zoomers[offset + ZOOM_SIZE] = size;
        sm_zoomers[offset + ZOOM_TYPE] = type;
        sm_zoomers[offset + ZOOM_DELAY] = delay;
        sm_zoomers[offset + ZOOM_DELAY_TIMER] = 0;
        sm_currentZoomIndex++;
        sm_currentZoomIndex %= MAX_ZOOMERS;
    }

    /// <summary>
    /// Slots count their delay first and then their run time; timers keep growing after the end,
    /// and drawZoomerQueue skips slots whose timer has passed their time. Slots never written hold
    /// time 0 and are never drawn.
    /// </summary>
    private static void updateZoomerQueue(int a_deltaTime)
    {
        for (int i = 0; i < MAX_ZOOMERS; i++)
        {
            int offset = i * ZOOM_STRUCT_SIZE;
            if (sm_zoomers[offset + ZOOM_DELAY_TIMER] < sm_zoomers[offset + ZOOM_DELAY])
            {
                sm_zoomers[offset + ZOOM_DELAY_TIMER] += a_deltaTime;
            }
            else
            {
                sm_zoomers[offset + ZOOM_TIMER] += a_deltaTime;
            }
        }
    }

    /// <summary>
    /// Projects each running zoomer's floor point to the screen and draws a white square outline
    /// from four rectangles. Perspective type: distance runs from start to end, the inner half-size
    /// is 8192 / distance and the outer 8192 / (distance - size); for start 512, end 50, size 24
    /// and time 400, halfway gives distance 281, inner 29 and outer 31, and the end gives 163 and
    /// 315. Linear type: the radius runs from start to end and the outline is size pixels thick.
    /// </summary>
    private static void drawZoomerQueue(Graphics a_graphics)
    {
        for (int i = 0; i < MAX_ZOOMERS; i++)
        {
            int offset = i * ZOOM_STRUCT_SIZE;
            if (sm_zoomers[offset + ZOOM_TIMER] < sm_zoomers[offset + ZOOM_TIME] && sm_zoomers[offset + ZOOM_DELAY_TIMER] >= sm_zoomers[offset + ZOOM_DELAY])
            {
                int timer = sm_zoomers[offset + ZOOM_TIMER];
                int time = sm_zoomers[offset + ZOOM_TIME];
                int start = sm_zoomers[offset + ZOOM_START];
                int end = sm_zoomers[offset + ZOOM_END];
                smPnt[0] = sm_zoomers[offset + ZOOM_POSITION_X];
                smPnt[1] = 0f;
                smPnt[2] = sm_zoomers[offset + ZOOM_POSITION_Y];
                smPnt[3] = 1f;
                smSceneManager.projectPoints2D(smPnt, 1);
                int screenX = (int)smPnt[0];
                int screenY = (int)smPnt[1];
                int size = sm_zoomers[offset + ZOOM_SIZE];
                int type = sm_zoomers[offset + ZOOM_TYPE];
                a_graphics.setColor(16777215);
                if (type == ZOOM_TYPE_PERSPECTIVE)
                {
                    int distance = start + (end - start) * timer / time;
                    int innerX = 8192 / distance;
                    int innerY = 8192 / distance;
                    int outerX = 8192 / (distance - size);
                    int outerY = 8192 / (distance - size);
                    a_graphics.fillRect(screenX - outerX, screenY - outerY, 2 * Math.Abs(outerX), Math.Abs(outerY - innerY));
                    a_graphics.fillRect(screenX - outerX, screenY + innerY, 2 * Math.Abs(outerX), Math.Abs(outerY - innerY));
                    a_graphics.fillRect(screenX - outerX, screenY - innerY, outerX - innerX, 2 * innerY);
                    a_graphics.fillRect(screenX + innerX, screenY - innerY, outerX - innerX, 2 * innerY);
                }
                else if (type == ZOOM_TYPE_LINEAR)
                {
                    int radius = start + (end - start) * timer / time;
                    a_graphics.fillRect(screenX - radius - size, screenY - radius - size, radius + size << 1, size);
                    a_graphics.fillRect(screenX - radius - size, screenY + radius, radius + size << 1, size);
                    a_graphics.fillRect(screenX - radius - size, screenY - radius, size, radius << 1);
                    a_graphics.fillRect(screenX + radius, screenY - radius, size, radius << 1);
                }
            }
        }
        a_graphics.setColor(16777215);
    }

    /// <summary>
    /// Resets the state clock on every change; entering START also clears
    /// sm_startupSequenceShakeDone.
    /// </summary>
    public static void changeEngineState(int newState)
    {
        if (newState == ENGINE_STATE_START)
        {
            sm_startupSequenceShakeDone = false;
        }
        sm_engineState = newState;
        sm_engineTimer = 0;
    }

    /// <summary>
    /// START, DIE and LEVEL_CLEAR return to PLAY after 1300, 1000 and 1500 ms; START also sets the
    /// shake flag once past 500 ms.
    /// </summary>
    private static void updateEngineState(int a_deltaTime)
    {
        sm_engineTimer += a_deltaTime;
        switch (sm_engineState)
        {
            case ENGINE_STATE_START:
                if (sm_engineTimer > ENGINE_STATE_START_HUD_TIME && !sm_startupSequenceShakeDone)
                {
                    sm_startupSequenceShakeDone = true;
                }
                if (sm_engineTimer > ENGINE_STATE_START_TIME)
                {
                    changeEngineState(ENGINE_STATE_PLAY);
                }
                break;
            case ENGINE_STATE_DIE:
                if (sm_engineTimer > ENGINE_STATE_DIE_TIME)
                {
                    changeEngineState(ENGINE_STATE_PLAY);
                }
                break;
            case ENGINE_STATE_LEVEL_CLEAR:
                if (sm_engineTimer > ENGINE_STATE_LEVEL_CLEAR_TIME)
                {
                    changeEngineState(ENGINE_STATE_PLAY);
                }
                break;
        }
    }

    /// <summary>
    /// Per-tick update: engine state and camera first, then the key arrow and border countdowns,
    /// background scroll and fire trail emission, shake, icon animations and the effect queues, all
    /// advanced by the same delta.
    /// </summary>
    public static void logicUpdate(int a_deltaTime)
    {
        updateEngineState(a_deltaTime);
        updateCamera(a_deltaTime);
        smKeyTransitionTimer = Math.Max(0, smKeyTransitionTimer - a_deltaTime);
        for (int i = 0; i < smLevelBorderTimer.Length; i++)
        {
            smLevelBorderTimer[i] = Math.Max(0, smLevelBorderTimer[i] - a_deltaTime);
        }
        smScrollParticleTimer += a_deltaTime;
        if (GameEngine.smMinigameState == 14)
        {
            if (smScrollParticleTimer > 100)
            {
                smScrollParticleTimer = 0;
                startParticleEffect(PARTICLE_EFFECT_BGSCROLL_DOWN, 0, 0, 0, 1, 1);
            }
        }
        else if (GameEngine.smMinigameState == 15 && smScrollParticleTimer > 100)
        {
            smScrollParticleTimer = 0;
            startParticleEffect(PARTICLE_EFFECT_BGSCROLL_UP, 0, 0, 0, 1, 1);
        }
        // Every 40 ms each active ball emits one fire particle while unstoppable time runs; effect
        // 5 + i tells initializeParticle which ball's speed to use, and the origin is the ball's
        // last drawn position.
        smBallTimer -= a_deltaTime;
        if (smBallTimer <= 0)
        {
            smBallTimer += 40;
            for (int i = 0; i < 3; i++)
            {
                if (GameEngine.smBalls[i][1] != 0 && UnstoppableActive)
                {
                    int effect = PARTICLE_EFFECT_TRAIL_FIRE + i;
                    startParticleEffect(effect, smPreviousBallPos[i][0], smPreviousBallPos[i][1], smPreviousBallPos[i][2], 1, 1);
                }
            }
        }
        updateShake(a_deltaTime);
        for (int i = 0; i < POWERUP_RIDS.Length; i++)
        {
            if (smPowerupIcons[i] != null)
            {
                smPowerupIcons[i].logicUpdate(a_deltaTime);
            }
        }
        sm_effectTimer += a_deltaTime;
        updateAnimationQueue(a_deltaTime);
        updatePaddleHits(a_deltaTime);
        updateZoomerQueue(a_deltaTime);
        updateBallTrailParticles(a_deltaTime);
        updateInfo(a_deltaTime);
        updateParticles(a_deltaTime);
        updateComboMultipliers(a_deltaTime);
        updateTimeScale(a_deltaTime);
        updateColorFlashes(a_deltaTime);
    }

    /// <summary>
    /// Offsets are rebuilt from scratch every tick, so they vanish as soon as no shake source is
    /// active. For a non-negative Random, (Random % 2000 - 1000) * strength / 10000 spans
    /// -50..49.95 at the capped strength of 500, and a running big ball replaces it with strength
    /// 400. The target offsets TX and TZ are left at 0.
    /// </summary>
    public static void updateShake(int dt)
    {
        smCameraShakeX = 0f;
        smCameraShakeZ = 0f;
        smCameraShakeTX = 0f;
        smCameraShakeTZ = 0f;
        if (smShakeTimer > 0)
        {
            int strength = Math.Min(500, smShakeTimer);
            smCameraShakeX = (GameEngine.Random % 2000 - 1000) * strength / 10000f;
            smCameraShakeZ = (GameEngine.Random % 2000 - 1000) * strength / 10000f;
        }
        if (GameEngine.smBigBallTimer > 0)
        {
            int strength = 400;
            smCameraShakeX = (GameEngine.Random % 2000 - 1000) * strength / 10000f;
            smCameraShakeZ = (GameEngine.Random % 2000 - 1000) * strength / 10000f;
        }
        smShakeTimer = Math.Max(0, smShakeTimer - dt);
    }

    /// <summary>
    /// Adds two colours channel by channel in place, clamping each channel at its maximum instead
    /// of letting it carry into the next.
    /// </summary>
    public static int addRGB(int color1, int color2)
    {
        int red = (color1 & 16711680) + (color2 & 16711680);
        int green = (color1 & 65280) + (color2 & 65280);
        int blue = (color1 & 255) + (color2 & 255);
        return (red > 16711680 ? 16711680 : red) + (green > 65280 ? 65280 : green) + (blue > 255 ? 255 : blue);
    }

    public static int subtractRGB(int color1, int color2)
    {
        int red = (color1 & 16711680) - (color2 & 16711680);
        int green = (color1 & 65280) - (color2 & 65280);
        int blue = (color1 & 255) - (color2 & 255);
        return (red <= 65280 ? 0 : red) + (green <= 255 ? 0 : green) + (blue < 0 ? 0 : blue);
    }

    public static int RGB(int r, int g, int b)
    {
        return r << 16 | g << 8 | b;
    }

    public static void flashBorder(int border)
    {
        smLevelBorderTimer[border] = BORDER_FLASH_TIME;
    }

    /// <summary>
    /// Subtracts two colours channel by channel in place; a channel that goes negative becomes 0.
    /// </summary>
    public static int subRGB(int color1, int color2)
    {
        int red = (color1 & 16711680) - (color2 & 16711680);
        int green = (color1 & 65280) - (color2 & 65280);
        int blue = (color1 & 255) - (color2 & 255);
        return (red < 0 ? 0 : red) + (green < 0 ? 0 : green) + (blue < 0 ? 0 : blue);
    }

    /// <summary>
    /// Blends from color1 (factor 0) to color2 (factor 255) in 256ths. Red and blue are blended in
    /// one multiply: 8-bit channels 16 bits apart, times at most 255, stay below 65536 each, so
    /// they never overlap, and the mask drops the bits shifted below them. Green stays in place and
    /// its high byte is kept with 65280. Black to white at factor 128 gives 255 * 128 / 256 = 127
    /// per channel.
    /// </summary>
    public static int interpolateRGB(int color1, int color2, int factor)
    {
        int redBlue1 = color1 & 16711935;
        int green1 = color1 >> 8 & 255;
        int redBlue2 = color2 & 16711935;
        int green2 = color2 >> 8 & 255;
        int redBlue = redBlue2 * factor + redBlue1 * (255 - factor) >> 8;
        int green = green2 * factor + green1 * (255 - factor);
        return (green & 65280) + (redBlue & 16711935);
    }

    /// <summary>
    /// Points text for the level-clear state, growing from scale 0 to 1500 over 1400 ms: 5000, 7500
    /// or 10000 in game mode 1 by layer type, 1000 in mode 2, 5000 in other modes, and nothing in
    /// mode 3.
    /// </summary>
    private static void drawLevelClearedScreen()
    {
        int scale = 1500 * sm_engineTimer / ENGINE_STATE_LEVEL_CLEAR_ANIMATION_TIME;
        if (sm_engineTimer > ENGINE_STATE_LEVEL_CLEAR_ANIMATION_TIME)
        {
            return;
        }
        int points = 5000;
        int layerType = GameEngine.smLayersMetadata[GameEngine.smSOI][0];
        if (GameEngine.sm_currentGameMode != 2)
        {
            if (GameEngine.sm_currentGameMode == 1)
            {
                if (layerType == 0)
                {
                    points = 5000;
                }
                else if (layerType == 3)
                {
                    points = 7500;
                }
                else
                {
                    points = 10000;
                }
            }
        }
        else
        {
            points = 1000;
        }
        if (GameEngine.sm_currentGameMode != 3)
        {
            drawScore(-100, 0, points, scale, false, true, 16777215);
        }
    }

    /// <summary>
    /// Adds a score as digit meshes in the main scene at double size, right to left from the start
    /// position with a 300-unit pitch. centered moves the start right by half the total width: for
    /// five digits 5 * 100 + 4 * 200 = 1300, so x moves 650 right after the initial 50 left.
    /// </summary>
    public static void drawScore3D(int x, int y, int z, int score, bool centered, int color)
    {
        int digitWidth = 100;
        int spacing = 200;
        x -= digitWidth / 2;
        if (centered)
        {
            int digitCount = 0;
            if (score == 0)
            {
                digitCount = 1;
            }
            else
            {
                for (int rest = score; rest != 0; rest /= 10)
                {
                    digitCount++;
                }
            }
            int totalWidth = digitCount * digitWidth + (digitCount - 1) * spacing;
            x += totalWidth >> 1;
        }
        int posX = x;
        if (score == 0)
        {
            Engine3D.CYLENIXSceneNode zeroNode = smSceneManager.addNode();
            zeroNode.attachMesh(smFontMeshes[FONT_IDX_0]);
            zeroNode.ColorEnabled = true;
            zeroNode.Color = color | -16777216;
            zeroNode.Transform.postTranslateFast(posX, y, z);
            zeroNode.Transform.postScale(2f, 2f, 2f);
            return;
        }
        while (score > 0)
        {
            int digit = score % 10;
            score /= 10;
            if (digit >= 0 && digit < 10)
            {
                Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
                node.attachMesh(smFontMeshes[digit]);
                node.ColorEnabled = true;
                node.Color = color | -16777216;
                node.Transform.postTranslateFast(posX, y, z);
                node.Transform.postScale(2f, 2f, 2f);
            }
            posX -= digitWidth + spacing;
        }
    }

    /// <summary>
    /// Same layout in the overlay scene with a pitch of 130 * scale / 256 + 1, optionally followed
    /// on the left by the X glyph at half scale.
    /// </summary>
    public static void drawScore(int x, int y, int score, int scale, bool drawX, bool centered, int color)
    {
        int baseWidth = 130;
        int digitWidth = baseWidth * scale >> 8;
        int spacing = 1;
        if (centered)
        {
            int digitCount = 0;
            if (score == 0)
            {
                digitCount = 1;
            }
            else
            {
                for (int rest = score; rest != 0; rest /= 10)
                {
                    digitCount++;
                }
            }
            int totalWidth = digitCount * digitWidth + (digitCount - 1) * spacing;
            x += totalWidth >> 1;
        }
        int posX = x;
        int posY = y;
        if (score == 0)
        {
            draw3DFontChar(FONT_IDX_0, posX, posY, scale, color);
        }
        else
        {
            while (score > 0)
            {
                int digit = score % 10;
                score /= 10;
                if (digit >= 0 && digit < 10)
                {
                    draw3DFontChar(digit, posX, posY, scale, color);
                }
                posX -= digitWidth + spacing;
            }
        }
        if (drawX)
        {
            draw3DFontChar(36, posX, posY, scale / 2, color);
        }
    }

    /// <summary>
    /// Overlay glyphs sit at height 100 under the overlay camera, which looks down with -Z as up,
    /// so posY becomes Z; scale is in 256ths along X and Z.
    /// </summary>
    private static void draw3DFontChar(int idx, int posX, int posY, int scale, int color)
    {
        Engine3D.CYLENIXSceneNode node = smScoreOverlaySceneManager.addNode();
        node.attachMesh(smFontMeshes[idx]);
        node.ColorEnabled = true;
        node.Color = color | -16777216;
        node.Transform.postTranslateFast(posX, 100f, posY);
        node.Transform.postScale(scale / 256f, 1f, scale / 256f);
    }

    /// <summary>
    /// Returns a weight for pulling the camera target toward the ball, from the 3D distance between
    /// the ball and smLastTile's grid corner. With L = three tile depths (403.87), f = max(0, 1 - d
    /// / L) is eased to 0.8 * (1 - (1 - f)^2): 0.8 at distance 0, 0.6 at L / 2 and 0 from L on.
    /// With curFrame false the ball is first stepped back by velocity * 25 / 256.
    /// </summary>
    public static float getBallDistanceToTile(bool curFrame)
    {
        float dx;
        float dy;
        float dz;
        if (curFrame)
        {
            dx = getTileXIn3D(GameEngine.smLastTile.TileSimplexGridXPos) - BallX;
            dy = -BallY;
            dz = getTileZIn3D(GameEngine.smLastTile.TileSimplexGridYPos) - BallZ;
        }
        else
        {
            int[] ball = GameEngine.smBalls[ActiveBallIndex];
            int previousX = ball[4] - (ball[6] * 25 >> 8);
            int previousZ = ball[5] - (ball[7] * 25 >> 8);
            dx = getTileXIn3D(GameEngine.smLastTile.TileSimplexGridXPos) - getWorldXIn3D(previousX);
            dy = -BallY;
            dz = getTileZIn3D(GameEngine.smLastTile.TileSimplexGridYPos) - getWorldZIn3D(previousZ);
        }
        float distance = (float)Math.Sqrt((double)(dx * dx + dy * dy + dz * dz));
        float factor = 1f - distance / getTileZIn3D(3);
        if (factor < 0f)
        {
            factor = 0f;
        }
        factor = 1f - factor;
        factor *= factor;
        factor = 1f - factor;
        factor *= 0.8f;
        return factor;
    }

    /// <summary>
    /// Starts the eye at height 0 rather than NormalCameraY, so blended updates raise it into
    /// place; the target starts 40% of the way toward the paddle.
    /// </summary>
    public static void initCamera()
    {
        smCameraX = NormalCameraX;
        smCameraY = 0f;
        smCameraZ = NormalCameraZ;
        smCameraTargetX = getTileXIn3D(10) + (getPaddleXIn3D(0) - getTileXIn3D(10)) * 0.4f;
        smCameraTargetY = 0f;
        smCameraTargetZ = getTileZIn3D(10);
    }

    /// <summary>
    /// Sends the smoothed camera plus shake offsets to the main scene camera with +Y as up.
    /// </summary>
    public static void setCamera()
    {
        smSceneManager.Camera.setCameraLookTarget(smCameraX + smCameraShakeX, smCameraY, smCameraZ + smCameraShakeZ, smCameraTargetX + smCameraShakeTX, smCameraTargetY, smCameraTargetZ + smCameraShakeTZ, 0f, 1f, 0f);
    }

    private static void setCameraForBG()
    {
        // wave runs -100..0, so sway runs 0..1, lowering the background eye by up to 2000 and
        // shifting it eight tile depths along Z, with the target shifting the opposite way in Z.
        int wave = (GameEngine.getSin(sm_effectTimer >> 5) * 50 >> 12) - 50;
        float sway = -wave / 100f;
        smBackgroundSceneManager.Camera.setCameraLookTarget(getTileXIn3D(10), 6400f - sway * 2000f, getTileZIn3D(17) + sway * getTileZIn3D(8), getTileXIn3D(10), SCALE_FACTOR_3D, getTileZIn3D(14) - sway * getTileZIn3D(8), 0f, 1f, 0f);
    }

    /// <summary>
    /// Computes a goal eye and target for this tick, then moves the smoothed camera toward it. The
    /// goal starts from the normal view, or the far view outside START, and is then adjusted by
    /// transition states 14..17, near-vision zoom, vision twist, the START rise and layer
    /// scrolling. The blend is speed * dt / 1000 capped at 0.5: at speed 4 a 16 ms tick covers 6.4%
    /// of the gap. In the immediate cases the goal is copied directly and smNearVisionZoom is
    /// cleared.
    /// </summary>
    public static void updateCamera(int dt)
    {
        float speed = 4f;
        bool immediate = false;
        float cameraX = NormalCameraX;
        float cameraY = NormalCameraY;
        float cameraZ = NormalCameraZ;
        float targetX = NormalTargetX;
        float targetY = NormalTargetY;
        float targetZ = NormalTargetZ;
        if (GameEngine.smCameraFarView && sm_engineState != ENGINE_STATE_START)
        {
            cameraY = 1827f;
            cameraZ = 3041f;
            targetZ = 1508f;
        }
        smFlurryTickTimer += dt;
        if (smFlurryTickTimer > 2000)
        {
            smFlurryTickTimer = 0;
            if (GameEngine.smCameraFarView)
            {
                smMechanicPrefferenceCounter++;
            }
            else
            {
                smMechanicPrefferenceCounter--;
            }
        }
        // With PeggleActive and exactly one ball in play, the target leans toward the ball by
        // getBallDistanceToTile and the blend slows to speed 3.
        if (GameEngine.PeggleActive)
        {
            int activeBalls = 0;
            for (int i = 0; i < 3; i++)
            {
                if (GameEngine.smBalls[i][1] != 0)
                {
                    activeBalls++;
                }
            }
            if (activeBalls == 1)
            {
                speed = 3f;
                targetX += (BallX - targetX) * getBallDistanceToTile(true);
                targetY += (BallY - targetY) * getBallDistanceToTile(true);
                targetZ += (BallZ - targetZ) * getBallDistanceToTile(true);
            }
        }
        if (GameEngine.smMinigameState == 14)
        {
            // Integer math: at smTransitionTimer 1000 the eye and target have moved the full 3700
            // units; near vision is eased off at 2.5 per second.
            cameraZ -= GameEngine.smTransitionTimer * CAMERA_SCROLLING_DISTANCE / 1000;
            targetZ -= GameEngine.smTransitionTimer * CAMERA_SCROLLING_DISTANCE / 1000;
            GameEngine.smNearVisionZoom = Math.Max(GameEngine.smNearVisionZoom - 2.5f * dt / SCALE_FACTOR_3D, 0f);
        }
        else if (GameEngine.smMinigameState == 15)
        {
            cameraZ += GameEngine.smTransitionTimer * CAMERA_SCROLLING_DISTANCE / 1000;
            targetZ += GameEngine.smTransitionTimer * CAMERA_SCROLLING_DISTANCE / 1000;
            GameEngine.smNearVisionZoom = Math.Max(GameEngine.smNearVisionZoom - 2.5f * dt / SCALE_FACTOR_3D, 0f);
        }
        else if (GameEngine.smMinigameState == 16)
        {
            cameraX = TransCameraX;
            cameraY = TransCameraY;
            cameraZ = TransCameraZ;
            targetY += GameEngine.smTransitionTimer * getTileZIn3D(10) / SCALE_FACTOR_3D;
            targetZ = TransCameraLZ;
        }
        else if (GameEngine.smMinigameState == 17)
        {
            cameraX = TransCameraX3;
            cameraY = TransCameraY3;
            cameraZ = TransCameraZ3;
            targetY -= 2 * GameEngine.smTransitionTimer * getTileZIn3D(10) / SCALE_FACTOR_3D;
            targetZ = TransCameraLZ;
        }
        else
        {
            int centerX = (int)getTileXIn3D(10);
            int centerZ = (int)getTileZIn3D(8);
            // Near vision pulls eye and target toward the first active ball by smNearVisionZoom:
            // the eye goes 30% of the way from ball to paddle, to 40% of normal height and 942
            // units behind the ball in Z.
            if (GameEngine.smNearVisionZoom > 0.01f)
            {
                int ballIndex = 0;
                // Falls back to ball 0 when no ball is active.
                for (; ballIndex < 3; ballIndex++)
                {
                    if (GameEngine.smBalls[ballIndex][1] != 0)
                    {
                        break;
                    }
                }
                if (ballIndex == 3)
                {
                    ballIndex = 0;
                }
                float ballX = getWorldXIn3D(GameEngine.smBalls[ballIndex][4]);
                float ballZ = getWorldZIn3D(GameEngine.smBalls[ballIndex][5]);
                float nearX = ballX + (getPaddleXIn3D(0) - ballX) * 0.3f;
                float nearY = 0.4f * NormalCameraY;
                float nearZ = ballZ + 942.354f;
                cameraX += (nearX - cameraX) * GameEngine.smNearVisionZoom;
                cameraY += (nearY - cameraY) * GameEngine.smNearVisionZoom;
                cameraZ += (nearZ - cameraZ) * GameEngine.smNearVisionZoom;
                targetX += (ballX - targetX) * GameEngine.smNearVisionZoom;
                targetZ += (ballZ - targetZ) * GameEngine.smNearVisionZoom;
            }
            // Vision twist rotates the eye about the field centre (tile column 10, row 8) with
            // 12-bit sine and cosine; type 1 squares the phase and also scales the radius by (sin
            // * 64 >> 12) + 256 in 256ths.
            if (GameEngine.smVisionTwistTimer > 0)
            {
                int angle = GameEngine.smVisionTwistTimer * 512 * 2 / 8000;
                int zoom = SCALE_BASE;
                if (GameEngine.smVisionTwistType == 1)
                {
                    float phase = angle / 1024f;
                    phase *= phase;
                    phase *= 2048f;
                    angle = GameEngine.getSin((int)phase) * 48 >> 12;
                    zoom = (GameEngine.getSin((int)phase * 2) * 64 >> 12) + SCALE_BASE;
                }
                int offsetX = (int)(cameraX - centerX) * zoom >> 8;
                int offsetZ = (int)(cameraZ - centerZ) * zoom >> 8;
                cameraX = (GameEngine.getCos(angle) * offsetX >> 12) - (GameEngine.getSin(angle) * offsetZ >> 12);
                cameraZ = (GameEngine.getSin(angle) * offsetX >> 12) + (GameEngine.getCos(angle) * offsetZ >> 12);
                cameraX += centerX;
                cameraZ += centerZ;
            }
            // During START the eye rises from height 500 to its goal over 1300 ms and is set
            // without blending.
            if (sm_engineState == ENGINE_STATE_START)
            {
                immediate = true;
                int startHeight = 500;
                cameraY = startHeight + (cameraY - startHeight) * sm_engineTimer / 1300f;
            }
            // While a layer scroll runs, the goal is the current smoothed camera shifted by one
            // scroll distance and is copied without blending.
            if (GameEngine.smStateDuration != 0)
            {
                switch (GameEngine.smPlayfieldScrollingState)
                {
                    case 1:
                        immediate = true;
                        cameraZ = smCameraZ + CAMERA_SCROLLING_DISTANCE;
                        targetZ = smCameraTargetZ + CAMERA_SCROLLING_DISTANCE;
                        break;
                    case 2:
                        immediate = true;
                        cameraZ = smCameraZ - CAMERA_SCROLLING_DISTANCE;
                        targetZ = smCameraTargetZ - CAMERA_SCROLLING_DISTANCE;
                        break;
                }
            }
        }
        float blend = speed * dt / SCALE_FACTOR_3D;
        blend = Math.Min(0.5f, blend);
        if (immediate)
        {
            GameEngine.smNearVisionZoom = 0f;
            smCameraX = cameraX;
            smCameraY = cameraY;
            smCameraZ = cameraZ;
            smCameraTargetX = targetX;
            smCameraTargetY = targetY;
            smCameraTargetZ = targetZ;
            return;
        }
        smCameraX = smCameraX * (1f - blend) + cameraX * blend;
        smCameraY = smCameraY * (1f - blend) + cameraY * blend;
        smCameraZ = smCameraZ * (1f - blend) + cameraZ * blend;
        smCameraTargetX = smCameraTargetX * (1f - blend) + targetX * blend;
        smCameraTargetY = smCameraTargetY * (1f - blend) + targetY * blend;
        smCameraTargetZ = smCameraTargetZ * (1f - blend) + targetZ * blend;
    }

    /// <summary>
    /// Adds a fading white untextured block for each animation past its threshold; alpha falls from
    /// 255 to 0 over 500 ms, so 250 ms in it is 128. The size in the low 16 bits of TYPE picks the
    /// block mesh, and any size other than 2 or 3 uses the small one.
    /// </summary>
    public static void drawAnimationQueue()
    {
        for (int i = 0; i < MAX_ANIMATIONS; i++)
        {
            int offset = i * ANIMATION_STRUCT_SIZE;
            if (sm_animations[offset + ANIMATION_STATE] != ANIMATION_STATE_ACTIVE)
            {
                continue;
            }
            int size = sm_animations[offset + ANIMATION_TYPE] & 65535;
            Engine3D.CYLENIXMesh mesh = smBlockMeshes[0][BLOCK_APP_NO_TEXTURE];
            switch (size)
            {
                case 3:
                    mesh = smBlockMeshes[2][BLOCK_APP_NO_TEXTURE];
                    break;
                case 2:
                    mesh = smBlockMeshes[1][BLOCK_APP_NO_TEXTURE];
                    break;
            }
            if (sm_animations[offset + ANIMATION_THRESHOLD_TIMER] >= sm_animations[offset + ANIMATION_THRESHOLD]
                && sm_animations[offset + ANIMATION_TIMER] < TILE_ANIMATION_TOTAL_TIME)
            {
                int alpha = 255 - sm_animations[offset + ANIMATION_TIMER] * 255 / TILE_ANIMATION_TOTAL_TIME;
                Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
                node.attachMesh(mesh);
                node.ColorEnabled = true;
                node.Color = 16777215 | alpha << 24;
                node.DrawingOrder = PARTICLE_DRAWING_ORDER;
                node.Transform.postTranslateFast(sm_animations[offset + ANIMATION_POSITION_X], sm_animations[offset + ANIMATION_POSITION_Y], sm_animations[offset + ANIMATION_POSITION_Z]);
            }
        }
    }

    /// <summary>
    /// Draws one frame unless the game is over or a tower segment is done. Node building comes
    /// first: cameras, tile animations, balls and paddles, the neighbouring layer during scrolling
    /// states 14 and 15, then the current layer and all effects. Rendering then runs the
    /// background, the main scene, the particle pass, power-up boxes under the main projection and
    /// camera, the nuke pass, the multiplier pass after a depth clear and the overlay, and then
    /// switches to 2D for zoomers, screen particles, indicators, arrows, overlays and the text box.
    /// </summary>
    public static void doDraw(Graphics a_graphics)
    {
        Profiler.start(2);
        if (GameEngine.smIsGameOver || GameEngine.smIsTowerSegmentAccomplished)
        {
            return;
        }
        sm_screenWidth = Toolkit.ScreenWidth;
        sm_screenHeight = Toolkit.ScreenHeight;
        // All three graphs are emptied and rebuilt every frame, so a node added by a draw method
        // lives for one frame only.
        smSceneManager.clearGraph();
        smBackgroundSceneManager.clearGraph();
        smScoreOverlaySceneManager.clearGraph();
        setCameraForBG();
        setCamera();
        drawAnimationQueue();
        drawMinigame();
        // The neighbouring layer is built one scroll distance away; the offset goes back to 0
        // before the current layer, which is not drawn while dying.
        if (GameEngine.smMinigameState == 14)
        {
            smScrollingZOffset = -CAMERA_SCROLLING_DISTANCE;
            drawInfo();
            draw3DPlayField(GameEngine.smSOI);
            draw3DTiles(GameEngine.smSOI + 1);
        }
        else if (GameEngine.smMinigameState == 15)
        {
            smScrollingZOffset = CAMERA_SCROLLING_DISTANCE;
            drawInfo();
            draw3DPlayField(GameEngine.smSOI);
            draw3DTiles(GameEngine.smSOI - 1);
        }
        smScrollingZOffset = 0f;
        drawInfo();
        if (sm_engineState != ENGINE_STATE_DIE)
        {
            draw3DPlayField(GameEngine.smSOI);
            draw3DTiles(GameEngine.smSOI);
        }
        drawParticleSystem();
        drawPrimaryEffects();
        drawNukeBlast();
        drawBackgroundTunnel();
        if (sm_engineState == ENGINE_STATE_LEVEL_CLEAR)
        {
            drawLevelClearedScreen();
        }
        drawComboMultipliers();
        drawTimeScale();
        if (GameEngine.smMenuPauseTimer > 0)
        {
            // Pause countdown: 1 + timer / 1000 whole seconds, so 2500 ms shows 3, at a scale that
            // shrinks from about 9.8 to 2 times size within each second.
            int seconds = 1 + GameEngine.smMenuPauseTimer / 1000;
            int fraction = GameEngine.smMenuPauseTimer % 1000;
            drawScore(-100, 0, seconds, 512 + 2 * fraction, false, true, 16777215);
        }
        if (smBackgroundSceneManager != null)
        {
            smBackgroundSceneManager.clearDepthBuffer();
            smBackgroundSceneManager.renderGraph();
        }
        if (smSceneManager != null)
        {
            smSceneManager.clearDepthBuffer();
            smSceneManager.renderGraph();
            smSceneManager.renderGraph(PARTICLE_DRAWING_ORDER);
            smSceneManager.clearDepthBuffer();
            smSceneManager.applyProjection();
            smSceneManager.applyCamera();
            // Power-up boxes are drawn after the depth clear with the main projection and camera
            // applied, so tiles cannot hide them while the later nuke and multiplier passes draw
            // over them.
            for (int i = 0; i < 2; i++)
            {
                if (sm_drawPowerUpBoxes)
                {
                    drawPowerUpBox(a_graphics, GameEngine.smBoxes[i]);
                }
            }
            smSceneManager.renderGraph(NUKE_DRAWING_ORDER);
            smSceneManager.clearDepthBuffer();
            smSceneManager.renderGraph(MULTIPLIER_DRAWING_ORDER);
            smScoreOverlaySceneManager.clearDepthBuffer();
            smScoreOverlaySceneManager.renderGraph();
        }
        Engine3D.CYLENIXSceneManager.enter2DMode();
        drawZoomerQueue(a_graphics);
        drawParticleSystem2D(a_graphics);
        drawPowerupIndicators(a_graphics);
        drawHudArrows(a_graphics);
        if (sm_engineState == ENGINE_STATE_DIE)
        {
            drawAlphaOverlay(sm_engineTimer, 1100);
        }
        else if (GameEngine.smNukePulsatingTime > 0)
        {
            drawAlphaOverlay(GameEngine.smNukePulsatingTime, 800);
        }
        drawTextbox(a_graphics);
        Profiler.stop(6);
        Profiler.stop(2);
    }

    /// <summary>
    /// Side arrows show frame 2 once smSideArrowTimer passes VISUAL_FEEDBACK_DURATION outside
    /// tutorial 0, frame 1 while pressed and frame 0 otherwise. Tutorial 0 blinks highlights over
    /// both arrows in the last 300 ms of each second. In minigame state 4 the drag arrow is drawn
    /// at paddle 0's projected centre and counts as pressed only while neither side arrow is.
    /// </summary>
    private static void drawHudArrows(Graphics g)
    {
        bool leftPressed = GameEngine.LeftArrowPressed;
        bool rightPressed = GameEngine.RightArrowPressed;
        SpriteObject leftArrow = ResourceManager.getAnimation(14);
        SpriteObject rightArrow = ResourceManager.getAnimation(15);
        bool tutorialActive = GameEngine.CurrentTutorial == 0;
        bool tutorialBlink = tutorialActive && GameEngine.smTutorialBoxTimer % 1000 > FLASH_DURATION;
        if (GameEngine.smSideArrowTimer > VISUAL_FEEDBACK_DURATION && !tutorialActive)
        {
            leftArrow.AnimationFrame = 2;
        }
        else if (leftPressed)
        {
            leftArrow.AnimationFrame = 1;
        }
        else
        {
            leftArrow.AnimationFrame = 0;
        }
        if (GameEngine.smSideArrowTimer > VISUAL_FEEDBACK_DURATION && !tutorialActive)
        {
            rightArrow.AnimationFrame = 2;
        }
        else if (rightPressed)
        {
            rightArrow.AnimationFrame = 1;
        }
        else
        {
            rightArrow.AnimationFrame = 0;
        }
        leftArrow.draw(g, 0, GameEngine.smScreenHeight - 110);
        rightArrow.draw(g, GameEngine.smScreenWidth, GameEngine.smScreenHeight - 110);
        SpriteObject highlight = null;
        if (tutorialBlink)
        {
            highlight = ResourceManager.getAnimation(13);
            highlight.draw(g, 15, GameEngine.smScreenHeight - 110 - 70);
            highlight.draw(g, GameEngine.smScreenWidth - 70, GameEngine.smScreenHeight - 110 - 70);
        }
        if (GameEngine.smMinigameState == 4)
        {
            bool dragPressed = false;
            if (!leftPressed && !rightPressed)
            {
                dragPressed = GameEngine.DragAreaPressed;
            }
            SpriteObject dragArrow = ResourceManager.getAnimation(16);
            if (GameEngine.smDragArrowTimer > VISUAL_FEEDBACK_DURATION && !tutorialActive)
            {
                dragArrow.AnimationFrame = 2;
            }
            else if (dragPressed)
            {
                dragArrow.AnimationFrame = 1;
            }
            else
            {
                dragArrow.AnimationFrame = 0;
            }
            dragArrow.draw(g, smPaddleCenterProjectionX, smPaddleCenterProjectionY);
            if (tutorialBlink)
            {
                highlight.draw(g, smPaddleCenterProjectionX - 25, smPaddleCenterProjectionY);
            }
        }
    }

    /// <summary>
    /// Rebuilds each V from the untouched copy plus dv / 256, so offsets never accumulate; U
    /// coordinates stay as they are.
    /// </summary>
    private static void modifyTunnelUVs(float dv)
    {
        float[] sourceCoords = smTunnelMeshTmp.TextureCoords;
        float[] targetCoords = smTunnelMesh.TextureCoords;
        for (int i = 0; i < smTunnelMesh.NumVertices; i++)
        {
            float v = sourceCoords[i * 2 + 1] * 256f;
            targetCoords[i * 2 + 1] = (v + dv) / 256f;
        }
    }

    private static void modifyLaserUVs(float dv)
    {
        float[] sourceCoords = smLaserShapeTmp.TextureCoords;
        float[] targetCoords = smLaserShape.TextureCoords;
        for (int i = 0; i < smLaserShape.NumVertices; i++)
        {
            float v = sourceCoords[i * 2 + 1] * 256f;
            targetCoords[i * 2 + 1] = (v + dv) / 256f;
        }
    }

    /// <summary>
    /// Adds the tunnel below the field. The node is added before the die check, so while dying the
    /// tunnel still draws with its last texture and UVs. Otherwise it scrolls 0.016 units per ms in
    /// the theme's texture, or on bonus playfields and in minigame state 16 with the bonus texture
    /// and an extra sine wobble of up to 32 units.
    /// </summary>
    private static void drawBackgroundTunnel()
    {
        Engine3D.CYLENIXSceneNode node = smBackgroundSceneManager.addNode();
        node.attachMesh(smTunnelMesh);
        node.Transform.postTranslateFast(getTileXIn3D(10), -4000f, getTileZIn3D(8));
        int colorIndex = BGColorIndex;
        if (sm_engineState == ENGINE_STATE_DIE)
        {
            return;
        }
        float scroll = 0.001f * sm_effectTimer * 16f;
        if (GameEngine.smPlayfieldType != 3 && GameEngine.smMinigameState != 16)
        {
            smTunnelMesh.Texture = smTunnelTexture[colorIndex];
            float offset = scroll;
            if (offset > 12800f)
            {
                offset -= 12800f;
            }
            modifyTunnelUVs(offset);
            return;
        }
        int wobble = GameEngine.getSin(sm_effectTimer >> 3) * 32 >> 12;
        float bonusOffset = scroll + wobble;
        if (bonusOffset > 12800f)
        {
            bonusOffset -= 12800f;
        }
        smTunnelMesh.Texture = smTunnelTexture[4];
        modifyTunnelUVs(bonusOffset);
    }

    /// <summary>
    /// Fills a text box inset by 4 pixels: a 16-pixel band of the first colour at the top, one of
    /// the second colour at the bottom, and a gradient between them.
    /// </summary>
    public static void fillTextBoxBackground(Graphics g, int x, int y, int textboxWidth, int textboxHeight)
    {
        int margin = 4;
        int bandHeight = 16;
        MenuObject.drawGradientRect(g, x + margin, y + margin + bandHeight, textboxWidth - 2 * margin, textboxHeight - 2 * margin - 2 * bandHeight, 44799, 55551, 1);
        iWrapper.fillRect(x + margin, y + margin, textboxWidth - 2 * margin, bandHeight, 44799);
        iWrapper.fillRect(x + margin, y + textboxHeight - margin - bandHeight, textboxWidth - 2 * margin, bandHeight, 55551);
    }

    private static void drawTextbox(Graphics g)
    {
        GameEngine.smTextBox.draw(g, true);
    }

    /// <summary>
    /// Nuke ring centred on GameEngine.ActiveBall: radius = time * 1200 / 1600 and scale 0.1 +
    /// radius / 128, so 1600 ms gives radius 1200 and scale 9.475.
    /// </summary>
    private static void drawNukeBlast()
    {
        if (GameEngine.smNukePulsatingTime > 0)
        {
            int radius = GameEngine.smNukePulsatingTime * 4 * 300 / 1600;
            int ball = GameEngine.ActiveBall;
            float x = getWorldXIn3D(GameEngine.smBalls[ball][4]);
            float z = getWorldZIn3D(GameEngine.smBalls[ball][5]);
            float scaleStep = 0.0078125f;
            Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
            node.attachMesh(mNukeBlast);
            node.ColorEnabled = true;
            node.Color = -922746881;
            node.DrawingOrder = NUKE_DRAWING_ORDER;
            node.Transform.postTranslateFast(x, 0f, z);
            node.Transform.postScale(0.1f + radius * scaleStep, 1f, 0.1f + radius * scaleStep);
        }
    }

    /// <summary>
    /// Allocates the pool and marks every slot free.
    /// </summary>
    private static void initializeParticleSystem()
    {
        smParticle = new int[MAX_PARTICLE_COUNT * PARTICLE_PROPERTY_COUNT];
        clearParticleSystem();
    }

    public static void clearParticleSystem()
    {
        for (int i = 0; i < MAX_PARTICLE_COUNT * PARTICLE_PROPERTY_COUNT; i++)
        {
            smParticle[i] = 0;
        }
    }

    /// <summary>
    /// Claims free slots in index order until particleCount particles have started or the pool runs
    /// out, in which case fewer start without notice. A particleCount of 0 or below still starts
    /// one particle, because the count is checked only after a slot is claimed.
    /// </summary>
    public static void startParticleEffect(int type, int x, int y, int z, int particleCount, int loopCount)
    {
        int remaining = particleCount;
        for (int i = 0; i < MAX_PARTICLE_COUNT; i++)
        {
            int offset = i * PARTICLE_PROPERTY_COUNT;
            if (smParticle[offset + PARTICLE_LOOP_COUNT] <= 0)
            {
                remaining--;
                smParticle[offset + PARTICLE_ORIGIN_X] = x;
                smParticle[offset + PARTICLE_ORIGIN_Y] = y;
                smParticle[offset + PARTICLE_ORIGIN_Z] = z;
                smParticle[offset + PARTICLE_LOOP_COUNT] = loopCount;
                initializeParticle(i, type);
            }
            if (remaining <= 0)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Moves each active particle with the speed it had before this tick's acceleration, then
    /// spends its life. When life drops below 0 the loop count falls by one and the particle
    /// restarts from its origin; with the count at 0 the slot is free again. Speed 3000 over a 16
    /// ms tick adds 48000, which drawParticleSystem turns into 48000 * 15 &gt;&gt; 16 = 10 units.
    /// </summary>
    public static void updateParticles(int deltaTime)
    {
        for (int i = 0; i < MAX_PARTICLE_COUNT; i++)
        {
            int offset = i * PARTICLE_PROPERTY_COUNT;
            if (smParticle[offset + PARTICLE_LOOP_COUNT] > 0)
            {
                int speedX = smParticle[offset + PARTICLE_SPEED_X];
                int speedY = smParticle[offset + PARTICLE_SPEED_Y];
                int speedZ = smParticle[offset + PARTICLE_SPEED_Z];
                smParticle[offset + PARTICLE_SPEED_X] += smParticle[offset + PARTICLE_ACC_X] * deltaTime;
                smParticle[offset + PARTICLE_SPEED_Y] += smParticle[offset + PARTICLE_ACC_Y] * deltaTime;
                smParticle[offset + PARTICLE_SPEED_Z] += smParticle[offset + PARTICLE_ACC_Z] * deltaTime;
                smParticle[offset + PARTICLE_X] += speedX * deltaTime;
                smParticle[offset + PARTICLE_Y] += speedY * deltaTime;
                smParticle[offset + PARTICLE_Z] += speedZ * deltaTime;
                smParticle[offset + PARTICLE_LIFE] -= deltaTime;
                if (smParticle[offset + PARTICLE_LIFE] < 0)
                {
                    smParticle[offset + PARTICLE_LOOP_COUNT]--;
                    initializeParticle(i, smParticle[offset + PARTICLE_TYPE]);
                }
            }
        }
    }

    private static void setParticleMotion(int offset, int x, int y, int z, int speedX, int speedY, int speedZ, int accX, int accY, int accZ, int life)
    {
        smParticle[offset + PARTICLE_X] = x;
        smParticle[offset + PARTICLE_Y] = y;
        smParticle[offset + PARTICLE_Z] = z;
        smParticle[offset + PARTICLE_SPEED_X] = speedX;
        smParticle[offset + PARTICLE_SPEED_Y] = speedY;
        smParticle[offset + PARTICLE_SPEED_Z] = speedZ;
        smParticle[offset + PARTICLE_ACC_X] = accX;
        smParticle[offset + PARTICLE_ACC_Y] = accY;
        smParticle[offset + PARTICLE_ACC_Z] = accZ;
        smParticle[offset + PARTICLE_LIFE] = life;
    }

    /// <summary>
    /// Sets a particle's type and fresh motion by its effect, the low byte of type. Positions start
    /// at 0 relative to the origin stored by startParticleEffect, so a restarted particle jumps
    /// back to it. An effect with no case here keeps its previous motion values.
    /// </summary>
    public static void initializeParticle(int index, int type)
    {
        int offset = index * PARTICLE_PROPERTY_COUNT;
        smParticle[offset + PARTICLE_TYPE] = type;
        int effect = type & 255;
        switch (effect)
        {
            case PARTICLE_EFFECT_LASER_HIT:
                {
                    // Random direction and speed; the sine and cosine are 12-bit fixed point, so
                    // speed * sin >> 12 splits the speed between X and Z.
                    int angle = GameEngine.Random % 512;
                    int speed = GameEngine.Random % 3000;
                    int speedX = GameEngine.getCos(angle) * speed >> 12;
                    int speedY = GameEngine.Random % 500;
                    int speedZ = GameEngine.getSin(angle) * speed >> 12;
                    setParticleMotion(offset, 0, 0, 0, speedX, speedY, speedZ, 0, -5, 0, PARTICLE_EFFECT_LASER_MAX_LIFE);
                    break;
                }
            case PARTICLE_EFFECT_CHE_PARTICLE:
                {
                    int angle = GameEngine.Random % 512;
                    int speed = 1000;
                    int speedX = GameEngine.getCos(angle) * speed >> 12;
                    int speedY = GameEngine.getSin(angle) * speed >> 12;
                    setParticleMotion(offset, 0, 0, 0, speedX, speedY, 0, 0, 0, 0, PARTICLE_EFFECT_CHE_LIFE);
                    break;
                }
            case PARTICLE_EFFECT_ROCKET_TAIL:
                setParticleMotion(offset, 0, 0, 0, 0, 100, 200, 0, 0, 0, PARTICLE_EFFECT_ROCKET_MAX_LIFE);
                break;
            case PARTICLE_EFFECT_BRICK_EXPLOSION_LARGE:
            case PARTICLE_EFFECT_BRICK_EXPLOSION_MEDIUM:
            case PARTICLE_EFFECT_BRICK_EXPLOSION_SMALL:
            case PARTICLE_EFFECT_BRICK_EXPLOSION_KEY:
                setParticleMotion(offset, 0, 0, 0, 0, 0, 0, 0, 0, 0, PARTICLE_EFFECT_BRICK_FLASH_LIFE);
                break;
            case PARTICLE_EFFECT_EXPLOSION:
                {
                    int angle = GameEngine.Random % 512;
                    int speed = GameEngine.Random % 3000;
                    int speedX = GameEngine.getCos(angle) * speed >> 12;
                    // Explosion sparks always start rising at 2000..5000 and fall back under an
                    // acceleration of -10.
                    int speedY = Math.Min(2000 + Math.Abs(GameEngine.getSin(angle) * speed * 6 >> 12), 5000);
                    int speedZ = GameEngine.getSin(angle) * speed >> 12;
                    int life = 500 + GameEngine.Random % 500;
                    setParticleMotion(offset, 0, 0, 0, speedX, speedY, speedZ, 0, -10, 0, life);
                    break;
                }
            case PARTICLE_EFFECT_POWERUP_EXPLOSION:
            case PARTICLE_EFFECT_BRICK_EXPLOSION_PARTICLES:
                {
                    int angle = GameEngine.Random % 512;
                    int speed;
                    if (type == PARTICLE_EFFECT_POWERUP_EXPLOSION)
                    {
                        speed = 5000 + GameEngine.Random % 3000;
                    }
                    else
                    {
                        speed = 2000 + GameEngine.Random % 1000;
                    }
                    int speedX = GameEngine.getCos(angle) * speed >> 12;
                    int speedZ = GameEngine.getSin(angle) * speed >> 12;
                    int life = 500 + GameEngine.Random % 500;
                    setParticleMotion(offset, 0, 0, 0, speedX, 0, speedZ, 0, 0, 0, life);
                    break;
                }
            case PARTICLE_EFFECT_SHOCKWAVE:
                setParticleMotion(offset, 0, 0, 0, 0, 0, 0, 0, 0, 0, SHOCKWAVE_DURATION);
                break;
            case PARTICLE_EFFECT_BGSCROLL_DOWN:
                {
                    // Screen-space effects: X and Y are fractions of the screen in 1/65536 steps
                    // for drawParticleSystem2D. Down-scroll particles start up to one screen above
                    // the top and move down at 100..199 per ms; up-scroll ones start up to one
                    // screen below the bottom and move up.
                    int x = GameEngine.Random % 65536;
                    int y = -(GameEngine.Random % 65536);
                    int speedY = 100 + Math.Abs(GameEngine.Random % 100);
                    int life = 1000 + GameEngine.Random % 500;
                    setParticleMotion(offset, x, y, 0, 0, speedY, 0, 0, 0, 0, life);
                    break;
                }
            case PARTICLE_EFFECT_BGSCROLL_UP:
                {
                    int x = GameEngine.Random % 65536;
                    int y = 65536 + GameEngine.Random % 65536;
                    int speedY = -100 - Math.Abs(GameEngine.Random % 100);
                    int life = 1000 + GameEngine.Random % 500;
                    setParticleMotion(offset, x, y, 0, 0, speedY, 0, 0, 0, 0, life);
                    break;
                }
            case PARTICLE_EFFECT_ACHIEVEMENT:
                {
                    int x = GameEngine.Random % 65536;
                    int y = 65536 + GameEngine.Random % 65536;
                    int speedY = (-100 - Math.Abs(GameEngine.Random % 100)) / 2;
                    int life = 1000 + GameEngine.Random % 500;
                    setParticleMotion(offset, x, y, 0, 0, speedY, 0, 0, 0, 0, life);
                    break;
                }
            case PARTICLE_EFFECT_TRAIL_FIRE:
            case PARTICLE_EFFECT_TRAIL_FIRE2:
            case PARTICLE_EFFECT_TRAIL_FIRE3:
                {
                    // Fire trail effects 5..7 map to balls 0..2: sparks fly against the ball's
                    // velocity with a random spread and a slight upward drift.
                    int ball = effect - PARTICLE_EFFECT_TRAIL_FIRE;
                    int angle = GameEngine.Random % 512;
                    int speed = GameEngine.Random % 3000;
                    int ballSpeedX = -GameEngine.smBalls[ball][6];
                    int ballSpeedZ = -GameEngine.smBalls[ball][7];
                    int speedX = ballSpeedX + (GameEngine.getCos(angle) * speed >> 12);
                    int speedZ = ballSpeedZ + (GameEngine.getSin(angle) * speed >> 12);
                    int life = 300 + GameEngine.Random % 300;
                    setParticleMotion(offset, 0, 0, 0, speedX, 0, speedZ, 0, 1, 0, life);
                    break;
                }
        }
    }

    /// <summary>
    /// Writes scale and position straight into the matrix diagonal and translation entries 12..14
    /// instead of composing transforms, and sets Effect 1 on every particle node.
    /// </summary>
    public static void drawParticle(float x, float y, float z, float scale, int color, Engine3D.CYLENIXMesh particleShape)
    {
        Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
        node.attachMesh(particleShape);
        node.DrawingOrder = PARTICLE_DRAWING_ORDER;
        float[] matrix = node.Transform.Matrix;
        matrix[0] = scale;
        matrix[5] = scale;
        matrix[10] = scale;
        matrix[12] = x;
        matrix[13] = y;
        matrix[14] = z;
        node.Color = color;
        node.ColorEnabled = true;
        node.Effect = 1;
    }

    /// <summary>
    /// Adds 3D nodes for each active particle at origin + offset * 15 / 65536; effects 2, 3 and 4
    /// have no case here and are drawn by drawParticleSystem2D instead.
    /// </summary>
    public static void drawParticleSystem()
    {
        for (int i = 0; i < MAX_PARTICLE_COUNT; i++)
        {
            int offset = i * PARTICLE_PROPERTY_COUNT;
            if (smParticle[offset + PARTICLE_LOOP_COUNT] <= 0)
            {
                continue;
            }
            int x = smParticle[offset + PARTICLE_ORIGIN_X] + (smParticle[offset + PARTICLE_X] * 15 >> 16);
            int y = smParticle[offset + PARTICLE_ORIGIN_Y] + (smParticle[offset + PARTICLE_Y] * 15 >> 16);
            int z = smParticle[offset + PARTICLE_ORIGIN_Z] + (smParticle[offset + PARTICLE_Z] * 15 >> 16);
            int life = smParticle[offset + PARTICLE_LIFE];
            int effect = smParticle[offset + PARTICLE_TYPE] & 255;
            int alpha;
            switch (effect)
            {
                case PARTICLE_EFFECT_EXPLOSION:
                    // Alpha is 100 plus a quarter of the remaining life, capped at 255, so a life
                    // of 600 ms gives 253.
                    alpha = Math.Min(100 + 255 * life / 1000, 255);
                    drawParticle(x, y, z, 1.25f, 16777215 | alpha << 24, smParticleShape);
                    break;
                case PARTICLE_EFFECT_POWERUP_EXPLOSION:
                case PARTICLE_EFFECT_BRICK_EXPLOSION_PARTICLES:
                    {
                        int endRed = 255;
                        int endGreen = 255;
                        int endBlue = 255;
                        int startRed = 200;
                        int startGreen = 200;
                        int startBlue = 255;
                        // age is measured against 600 ms; with lives of 500..999 it is mostly
                        // negative, which lowers red and green below 200: a life of 800 gives age
                        // -200 and red 189.
                        int age = PARTICLE_EFFECT_FIRE_TRAIL_MAX_LIFE - life;
                        int red = startRed + (endRed - startRed) * age / 1000;
                        int green = startGreen + (endGreen - startGreen) * age / 1000;
                        int blue = startBlue + (endBlue - startBlue) * age / 1000;
                        alpha = Math.Min(100 + 255 * life / 1000, 255);
                        float scale = 1.2f * life / SCALE_FACTOR_3D;
                        drawParticle(x, y, z, scale, red << 16 | green << 8 | blue | alpha << 24, smBlueParticleShape);
                        break;
                    }
                case PARTICLE_EFFECT_BRICK_EXPLOSION_LARGE:
                case PARTICLE_EFFECT_BRICK_EXPLOSION_MEDIUM:
                case PARTICLE_EFFECT_BRICK_EXPLOSION_SMALL:
                case PARTICLE_EFFECT_BRICK_EXPLOSION_KEY:
                    {
                        alpha = Math.Min(255 * life / PARTICLE_EFFECT_BRICK_FLASH_LIFE, 255);
                        float maxScale = 2f;
                        if (effect == PARTICLE_EFFECT_BRICK_EXPLOSION_MEDIUM)
                        {
                            maxScale = 4f;
                        }
                        else if (effect == PARTICLE_EFFECT_BRICK_EXPLOSION_LARGE)
                        {
                            maxScale = 5f;
                        }
                        else if (effect == PARTICLE_EFFECT_BRICK_EXPLOSION_KEY)
                        {
                            maxScale = 15f;
                        }
                        // The flash grows from 0 to maxScale as life runs from 400 to 0 while
                        // alpha falls from 255 to 0; key flashes reach 15.
                        float scale = maxScale - maxScale * life / 400f;
                        drawParticle(x, y, z, scale, 16777215 | alpha << 24, smBlueParticleShape);
                        break;
                    }
                case PARTICLE_EFFECT_ROCKET_TAIL:
                    alpha = Math.Min(255 * life / PARTICLE_EFFECT_ROCKET_MAX_LIFE, 255);
                    drawParticle(x, y, z, 0.5f, 16777215 | alpha << 24, smParticleShape);
                    break;
                case PARTICLE_EFFECT_CHE_PARTICLE:
                    {
                        // Alpha stays at 255 until life falls below 1224 ms (500 * life / 2400),
                        // and the camera-facing quad shrinks from 1.3 to 0.5.
                        alpha = Math.Min(500 * life / PARTICLE_EFFECT_CHE_LIFE, 255);
                        Engine3D.CYLENIXSceneNode node = smSceneManager.addNode();
                        node.attachMesh(smCheParticleShape);
                        float[] matrix = node.Transform.Matrix;
                        float growth = 0.8f;
                        float scale = 0.5f + growth * life / 2400f;
                        matrix[12] = x;
                        matrix[13] = y;
                        matrix[14] = z;
                        node.Transform.rotateToCamera(smSceneManager.Camera);
                        node.Transform.postScale(scale, scale, scale);
                        node.Color = 16777215 | alpha << 24;
                        node.ColorEnabled = true;
                        node.Effect = 1;
                        break;
                    }
                case PARTICLE_EFFECT_LASER_HIT:
                    alpha = Math.Min(255 * life / PARTICLE_EFFECT_LASER_MAX_LIFE, 255);
                    drawParticle(x, y, z, 0.7f, 10811647 | alpha << 24, smParticleShape);
                    break;
                case PARTICLE_EFFECT_SHOCKWAVE:
                    // Passes elapsed time as 0..256 of SHOCKWAVE_DURATION to drawShockWave.
                    drawShockWave(x, y, z, (SHOCKWAVE_DURATION - life) * SCALE_BASE / SHOCKWAVE_DURATION);
                    break;
                case PARTICLE_EFFECT_TRAIL_FIRE:
                case PARTICLE_EFFECT_TRAIL_FIRE2:
                case PARTICLE_EFFECT_TRAIL_FIRE3:
                    {
                        int baseColor = 16776960;
                        int endRed = (baseColor & 16711680) >> 16;
                        int endGreen = (baseColor & 65280) >> 8;
                        int endBlue = baseColor & 255;
                        int startRed = 255;
                        int startGreen = 64;
                        int startBlue = 0;
                        int age = PARTICLE_EFFECT_FIRE_TRAIL_MAX_LIFE - life;
                        int range = 300;
                        int step = age - 300;
                        int red = startRed + (endRed - startRed) * step / range;
                        int green = startGreen + (endGreen - startGreen) * step / range;
                        int blue = startBlue + (endBlue - startBlue) * step / range;
                        // Flame size falls with life, from 0.7 + 2 * life / 1000.
                        float scale = 0.7f + life / SCALE_FACTOR_3D * 2f;
                        drawParticle(x, y, z, scale, red << 16 | green << 8 | blue | -436207616, smParticleShape);
                        break;
                    }
            }
        }
    }

    public static void drawMenuBackground(Graphics g)
    {
        ResourceManager.getAnimation(2).draw(g, 0, 0);
    }

    public static void drawAIBackground(Graphics g, int timer)
    {
        ResourceManager.getAnimation(1).draw(g, 0, 0);
    }

    public static void updateMenuBackground(int deltaTime)
    {
        smMenuBackgroundTimer += deltaTime;
    }

    /// <summary>
    /// Draws the screen-space particles (effects 2, 3 and 4) with the scrolling particle sprite,
    /// mapping 65536 to the full screen width or height.
    /// </summary>
    public static void drawParticleSystem2D(Graphics g)
    {
        for (int i = 0; i < MAX_PARTICLE_COUNT; i++)
        {
            int offset = i * PARTICLE_PROPERTY_COUNT;
            if (smParticle[offset + PARTICLE_LOOP_COUNT] > 0)
            {
                int x = smParticle[offset + PARTICLE_ORIGIN_X] + (smParticle[offset + PARTICLE_X] * sm_screenWidth >> 16);
                int y = smParticle[offset + PARTICLE_ORIGIN_Y] + (smParticle[offset + PARTICLE_Y] * sm_screenHeight >> 16);
                int effect = smParticle[offset + PARTICLE_TYPE] & 255;
                if (effect == PARTICLE_EFFECT_BGSCROLL_DOWN || effect == PARTICLE_EFFECT_BGSCROLL_UP || effect == PARTICLE_EFFECT_ACHIEVEMENT)
                {
                    smScrollingParticle.draw(g, x, y);
                }
            }
        }
    }

    /// <summary>
    /// Projects paddle 0's centre on the floor through the main scene camera; drawHudArrows reads
    /// the result to place the drag arrow.
    /// </summary>
    public static void updatePaddleCenterProjection()
    {
        float x = getPaddleXIn3D(0);
        float z = getWorldZIn3D(GameEngine.smPaddle[0][5]);
        smPnt[0] = x;
        smPnt[1] = 0f;
        smPnt[2] = z;
        smPnt[3] = 1f;
        smSceneManager.projectPoints2D(smPnt, 1);
        smPaddleCenterProjectionX = (int)smPnt[0];
        smPaddleCenterProjectionY = (int)smPnt[1];
    }

    /// <summary>
    /// The FONT_MESHES order defines the font layout used by FONT_IDX_* and the literal 36.
    /// BASIC_TILE_RIDS lists 22 atlas regions for block slots 0..21, leaving slot 22 untextured.
    /// The power-up, name and background tables are fixed here and never resized.
    /// </summary>
    static VisualEngine()
    {
        FONT_MESHES = new int[]
        {
            ResourceIDs_Fields.RID_DAT_FONT_0,
            ResourceIDs_Fields.RID_DAT_FONT_1,
            ResourceIDs_Fields.RID_DAT_FONT_2,
            ResourceIDs_Fields.RID_DAT_FONT_3,
            ResourceIDs_Fields.RID_DAT_FONT_4,
            ResourceIDs_Fields.RID_DAT_FONT_5,
            ResourceIDs_Fields.RID_DAT_FONT_6,
            ResourceIDs_Fields.RID_DAT_FONT_7,
            ResourceIDs_Fields.RID_DAT_FONT_8,
            ResourceIDs_Fields.RID_DAT_FONT_9,
            ResourceIDs_Fields.RID_DAT_FONT_MINUS,
            ResourceIDs_Fields.RID_DAT_FONT_PLUS,
            ResourceIDs_Fields.RID_DAT_FONT_SLASH,
            ResourceIDs_Fields.RID_DAT_FONT_A,
            ResourceIDs_Fields.RID_DAT_FONT_B,
            ResourceIDs_Fields.RID_DAT_FONT_C,
            ResourceIDs_Fields.RID_DAT_FONT_D,
            ResourceIDs_Fields.RID_DAT_FONT_E,
            ResourceIDs_Fields.RID_DAT_FONT_F,
            ResourceIDs_Fields.RID_DAT_FONT_G,
            ResourceIDs_Fields.RID_DAT_FONT_H,
            ResourceIDs_Fields.RID_DAT_FONT_I,
            ResourceIDs_Fields.RID_DAT_FONT_J,
            ResourceIDs_Fields.RID_DAT_FONT_K,
            ResourceIDs_Fields.RID_DAT_FONT_L,
            ResourceIDs_Fields.RID_DAT_FONT_M,
            ResourceIDs_Fields.RID_DAT_FONT_N,
            ResourceIDs_Fields.RID_DAT_FONT_O,
            ResourceIDs_Fields.RID_DAT_FONT_P,
            ResourceIDs_Fields.RID_DAT_FONT_Q,
            ResourceIDs_Fields.RID_DAT_FONT_R,
            ResourceIDs_Fields.RID_DAT_FONT_S,
            ResourceIDs_Fields.RID_DAT_FONT_T,
            ResourceIDs_Fields.RID_DAT_FONT_U,
            ResourceIDs_Fields.RID_DAT_FONT_V,
            ResourceIDs_Fields.RID_DAT_FONT_W,
            ResourceIDs_Fields.RID_DAT_FONT_X,
            ResourceIDs_Fields.RID_DAT_FONT_Y,
            ResourceIDs_Fields.RID_DAT_FONT_Z
        };
        smPnt = new float[4];
        smLevelBorderTimer = new int[4];
        smGraphicsLoaded = false;
        sm_engineTimer = 0;
        sm_engineState = ENGINE_STATE_NONE;
        sm_startupSequenceShakeDone = false;
        BASIC_TILE_RIDS = new int[] { 1, 2, 3, 4, 5, 6, 20, 21, 22, 10, 11, 12, 9, 7, 19, 17, 18, 13, 14, 15, 16, 8 };
        POWERUP_RIDS = new int[] { 39, 40, 41, 42, 43, 44, 45, 46, -1, -1, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, -1, 58, -1, 59, 60, -1, 62 };
        sm_animations = new int[MAX_ANIMATIONS * ANIMATION_STRUCT_SIZE];
        sm_drawPowerUpBoxes = false;
        sm_currentZoomIndex = 0;
        sm_zoomers = new int[MAX_ZOOMERS * ZOOM_STRUCT_SIZE];
        sm_ballTrail = new int[BALL_TRAIL_LENGTH * 3];
        sm_ballParticles = new int[BALL_PARTICLE_COUNT * 5];
        sm_ballTrailIndex = 0;
        sm_ballTrailParticleIndex = 0;
        sm_ballTrailParticleTime = 0;
        sm_currentScoreIndex = 0;
        sm_comboMultipliers = new int[MAX_SCORES * MULTIPLIER_STRUCT_SIZE];
        // Pairs of text id and sound id per power-up index; the last eight pairs belong to bosses
        // and are read by setupInfoForBoss and getBossName.
        POWERUP_TIDS = new int[]
        {
            254, ResourceIDs_Fields.RID_SND_POWERUP_SLOWBALL,
            184, ResourceIDs_Fields.RID_SND_POWERUP_FASTBALL,
            197, ResourceIDs_Fields.RID_SND_POWERUP_MULTIBALL,
            194, ResourceIDs_Fields.RID_SND_POWERUP_MAGNET,
            193, ResourceIDs_Fields.RID_SND_POWERUP_LASER,
            195, ResourceIDs_Fields.RID_SND_POWERUP_MINE,
            200, ResourceIDs_Fields.RID_SND_POWERUP_NUKE,
            256, ResourceIDs_Fields.RID_SND_POWERUP_SMARTBOMB,
            -1, ResourceIDs_Fields.RID_INVALID,
            -1, ResourceIDs_Fields.RID_INVALID,
            268, ResourceIDs_Fields.RID_SND_POWERUP_UNSTOPPABLE,
            234, ResourceIDs_Fields.RID_SND_POWERUP_ROCKET,
            187, ResourceIDs_Fields.RID_SND_POWERUP_GRENADE,
            188, ResourceIDs_Fields.RID_SND_POWERUP_GUNS,
            196, ResourceIDs_Fields.RID_SND_POWERUP_MIXUP,
            178, ResourceIDs_Fields.RID_SND_POWERUP_DOUBLESCORE,
            230, ResourceIDs_Fields.RID_SND_POWERUP_QUADSCORE,
            158, ResourceIDs_Fields.RID_SND_POWERUP_BIGPADDLE,
            255, ResourceIDs_Fields.RID_SND_POWERUP_SMALLPADDLE,
            183, ResourceIDs_Fields.RID_SND_POWERUP_EXTRALIFE,
            -1, ResourceIDs_Fields.RID_INVALID,
            231, ResourceIDs_Fields.RID_SND_POWERUP_RANDOM,
            -1, ResourceIDs_Fields.RID_INVALID,
            191, ResourceIDs_Fields.RID_SND_POWERUP_JUMP,
            270, ResourceIDs_Fields.RID_SND_POWERUP_VISIONTWIST,
            -1, ResourceIDs_Fields.RID_INVALID,
            157, ResourceIDs_Fields.RID_SND_POWERUP_BIG_BALL,
            160, ResourceIDs_Fields.RID_INVALID,
            162, ResourceIDs_Fields.RID_INVALID,
            164, ResourceIDs_Fields.RID_INVALID,
            166, ResourceIDs_Fields.RID_INVALID,
            168, ResourceIDs_Fields.RID_INVALID,
            170, ResourceIDs_Fields.RID_INVALID,
            172, ResourceIDs_Fields.RID_INVALID,
            159, ResourceIDs_Fields.RID_SND_BONUS_LEVEL
        };
        sm_currentColorProfile = 0;
        // Four themes, each a two-stop gradient from the first colour at 0% to the second at 100%
        // of the screen height, measured from the bottom.
        BACKGROUND_COLORS = new int[][]
        {
            new int[] { RGB(0, 50, 255), 0, RGB(0, 241, 241), 100 },
            new int[] { RGB(1, 197, 14), 0, RGB(182, 242, 16), 100 },
            new int[] { RGB(255, 145, 0), 0, RGB(236, 235, 0), 100 },
            new int[] { RGB(237, 20, 20), 0, RGB(237, 18, 194), 100 }
        };
        BONUS_COLORS = new int[] { 3413829, 0, 9390034, 100 };
        smPowerupBoxTransform = new Engine3D.CYLENIXTransform();
        // x, y pixel pairs of the four activation slots drawn by drawPowerupIndicators.
        ACTIVATED_POWER_UP_POSITIONS = new int[] { 10, 65, 414, 65, 10, 5, 414, 5 };
        sm_timeScaleTime = 1000;
        sm_timeScaleValue = 0;
        sm_timeScaleTimer = 0;
        sm_timeScaleActive = false;
        sm_fadeEnabled = new bool[COLOR_INDICES];
        sm_fadingUp = new bool[COLOR_INDICES];
        sm_fadeTypes = new int[COLOR_INDICES];
        sm_fadeTimers = new int[COLOR_INDICES];
        sm_fadeTimersEnd = new int[COLOR_INDICES];
        sm_fadeValues = new int[COLOR_INDICES];
        smFlurryTickTimer = 0;
        smMechanicPrefferenceCounter = 0;
        smScrollingZOffset = 0f;
        fpsString = new CharArrayString(10);
        smPreviousBallPos = new int[3][];
        for (int i = 0; i < 3; i++)
        {
            smPreviousBallPos[i] = new int[3];
        }
        sm_paddleHitTimer = new int[2];
        sm_paddleHitDuration = new int[2];
        sm_paddleHitMax = new int[2];
        sm_paddleHitDelta = new int[2];
    }

    public VisualEngine()
    {
    }
}
