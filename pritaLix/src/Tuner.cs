/// <summary>
/// Tuning values only: every member is const or static, so no instance is needed. Const values are
/// copied into callers at compile time, so changing one means rebuilding every assembly that reads
/// it.
/// </summary>
public class Tuner
{
    public Tuner()
    {
    }
    
    /***************************** SCORING ***************************/
    
    //easy level
    public const int SCORE_KEY_EASY = 10;
    public const int SCORE_BONUS_EASY = 10;
    /// <summary>
    /// Basic tiles step by 50 per difficulty (50, 100, 150, 200). Rock doubles basic and metal
    /// doubles rock, so expert metal is 800. Key, bonus and unbreakable stay the same at every
    /// level.
    /// </summary>
    public const int SCORE_BASIC_EASY = 50;
    public const int SCORE_ROCK_EASY = 100;
    public const int SCORE_METAL_EASY = 200;
    public const int SCORE_UNBREAKABLE_EASY = 1000;
    //medium level
    public const int SCORE_KEY_MEDIUM = 10;
    public const int SCORE_BONUS_MEDIUM = 10;
    public const int SCORE_BASIC_MEDIUM = 100;
    public const int SCORE_ROCK_MEDIUM = 200;
    public const int SCORE_METAL_MEDIUM = 400;
    public const int SCORE_UNBREAKABLE_MEDIUM = 1000;
    //hard level
    public const int SCORE_KEY_HARD = 10;
    public const int SCORE_BONUS_HARD = 10;
    public const int SCORE_BASIC_HARD = 150;
    public const int SCORE_ROCK_HARD = 300;
    public const int SCORE_METAL_HARD = 600;
    public const int SCORE_UNBREAKABLE_HARD = 1000;
    //expert level
    public const int SCORE_KEY_EXPERT = 10;
    public const int SCORE_BONUS_EXPERT = 10;
    public const int SCORE_BASIC_EXPERT = 200;
    public const int SCORE_ROCK_EXPERT = 400;
    public const int SCORE_METAL_EXPERT = 800;
    public const int SCORE_UNBREAKABLE_EXPERT = 1000;
    // classic mode
    public const int SCORE_BASIC_CLASSIC = 100;
    /// <summary>
    /// Classic breaks the doubling: metal is 300 rather than twice rock's 200.
    /// </summary>
    public const int SCORE_ROCK_CLASSIC = 200;
    public const int SCORE_METAL_CLASSIC = 300;
    public const int SCORE_UNBREAKABLE_CLASSIC = 1000;
    // general
    public const int SCORE_UNBREAKABLE = 1000;        
    public const int SCORE_LEVEL_CLEAR = 5000;
    public const int SCORE_CLASSIC_MODE_LEVEL_CLEAR = 1000;
    public const int SCORE_BONUS_LEVEL = 7500;
    public const int SCORE_BOSS_LEVEL = 10000;
    public const int MAX_MULTIPLIER = 20;
    /// <summary>
    /// Nine digits and under int.MaxValue (2,147,483,647), so adding even the 10000 boss bonus to a
    /// score at this cap still fits in an int.
    /// </summary>
    public const int MAX_POINTS = 999999999;
    public const int START_PADDLES_CLASSIC = 5;
    public const int START_PADDLES_REVOLUTION = 5;
    public static int NUM_OF_CONTINUES
    {
    	get
    	{
    		// Read on every access, so the result follows Statics.FREE_IPHONE_VERSION at that
    		// moment. As a property it cannot appear where a constant expression is required.
    		if (Statics.FREE_IPHONE_VERSION)
    			return 0;
    		return 10;
    	}
    }
    public static int NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS
    {
    	get
    	{
    		if (Statics.FREE_IPHONE_VERSION)
    			return 15;
    		return 99;
    	}
    }
    /// <summary>
    /// A percentage per its comment, so useful values lie between 0 and 100.
    /// </summary>
    public const int POWERUP_SPAWN_CHANCE = 65; // percent    
    public const int ACHIEVEMENTS_TO_UNLOCK_TIME_ATTACK = 3;
    
    
    /***************************** GAME & LEVEL DESIGN ***************************/
    
    public const int BALL_SPEED_IN_CLASSIC = 15;
    public const int EASY_BALL_SPEED_IN_ULTIMATE = 12;
    public const int EASY_BALL_SPEED_IN_TIME_ATTACK = 13;
    public const int MEDIUM_BALL_SPEED_IN_ULTIMATE = 13;
    public const int MEDIUM_BALL_SPEED_IN_TIME_ATTACK = 14;
    public const int HARD_BALL_SPEED_IN_ULTIMATE = 14;
    public const int HARD_BALL_SPEED_IN_TIME_ATTACK = 15;
    public const int EXPERT_BALL_SPEED_IN_ULTIMATE = 16;
    public const int EXPERT_BALL_SPEED_IN_TIME_ATTACK = 15;
    public const int POWER_UP_BOX_SPEED = 3;
    public const int TIME_ATTACK_MAX_TIME = 999;
    
    
    
    /***************************** LEVELS - TIMES ***************************/
    
    // easy level
    public const int EASY_INITIAL_TIME_IN_SEC = 100;
    public const int EASY_TIME_EXTENSION_FOR_COMBOS_TIME_IN_SEC = 1;
    public const int EASY_COMBO_THRESHOLD = 3;
    public const int EASY_TIME_EXTENSION_FOR_CLEARING_LEVEL_TIME_IN_SEC = 10;
    public const int EASY_TIME_EXTENSION_FOR_ACCOMPLISHING_TOWER_IN_SEC = 25;
    public const int EASY_TIME_EXTENSION_FOR_GOING_UP_IN_SEC = 10;
    /// <summary>
    /// Losing a paddle on easy costs 15 seconds, which two cleared levels at 10 seconds each more
    /// than repay.
    /// </summary>
    public const int EASY_TIME_PENALTY_FOR_LOOSING_PADDLE_TIME_IN_SEC = 15;
    
    // medium level
    public const int MEDIUM_INITIAL_TIME_IN_SEC = 100;
    public const int MEDIUM_TIME_EXTENSION_FOR_COMBOS_TIME_IN_SEC = 1;
    public const int MEDIUM_COMBO_THRESHOLD = 3;
    public const int MEDIUM_TIME_EXTENSION_FOR_CLEARING_LEVEL_TIME_IN_SEC = 10;
    public const int MEDIUM_TIME_EXTENSION_FOR_ACCOMPLISHING_TOWER_IN_SEC = 25;
    public const int MEDIUM_TIME_EXTENSION_FOR_GOING_UP_IN_SEC = 10;
    public const int MEDIUM_TIME_PENALTY_FOR_LOOSING_PADDLE_TIME_IN_SEC = 15;
    
    // hard level
    public const int HARD_INITIAL_TIME_IN_SEC = 140;
    /// <summary>
    /// With the start time above, hard and expert part from easy and medium: they start at 140 and
    /// 150 seconds, get 35 rather than 25 for a tower, and lose 20 and 25 rather than 15 per
    /// paddle.
    /// </summary>
    public const int HARD_TIME_EXTENSION_FOR_COMBOS_TIME_IN_SEC = 1;
    public const int HARD_COMBO_THRESHOLD = 3;
    public const int HARD_TIME_EXTENSION_FOR_CLEARING_LEVEL_TIME_IN_SEC = 15;
    public const int HARD_TIME_EXTENSION_FOR_ACCOMPLISHING_TOWER_IN_SEC = 35;
    public const int HARD_TIME_EXTENSION_FOR_GOING_UP_IN_SEC = 10;
    public const int HARD_TIME_PENALTY_FOR_LOOSING_PADDLE_TIME_IN_SEC = 20;
    
    // expert level
    public const int EXPERT_INITIAL_TIME_IN_SEC = 150;
    public const int EXPERT_TIME_EXTENSION_FOR_COMBOS_TIME_IN_SEC = 1;
    public const int EXPERT_COMBO_THRESHOLD = 3;
    public const int EXPERT_TIME_EXTENSION_FOR_CLEARING_LEVEL_TIME_IN_SEC = 15;
    public const int EXPERT_TIME_EXTENSION_FOR_ACCOMPLISHING_TOWER_IN_SEC = 35;
    public const int EXPERT_TIME_EXTENSION_FOR_GOING_UP_IN_SEC = 10;
    public const int EXPERT_TIME_PENALTY_FOR_LOOSING_PADDLE_TIME_IN_SEC = 25;
        
    
    /***************************** ENEMIES & BOSSES **********/
    
    public static readonly int[] BOSS_BRAINARD_LOWEST_POS = { 7, 6, 5, 4 };
    /// <summary>
    /// Readonly fixes only the array reference. Any code can still overwrite an element, and every
    /// reader sees the change. Each boss array here holds four entries.
    /// </summary>
    public static readonly int[] BOSS_BRAINARD_SPEED = { 400, 600, 800, 1200 };
    public static readonly int[] BOSS_MASS_SPEED = { 400, 500, 800, 1200 };
    public static readonly int[] BOSS_TWINS_LOWEST_POS = { 6, 6, 5, 4 };
    public static readonly int[] BOSS_TWINS_SPEED = { 500, 600, 800, 1200 };
    public static readonly int[] BOSS_TOWER_SPEED = { 500, 600, 800, 1200 };
    public static readonly int[] BOSS_WALL_LOWEST_POS = { 7, 6, 5, 4 };
    public static readonly int[] BOSS_FORTRESS_LOWEST_CRITTER_POS = { 5, 6, 6, 7 };
    public static readonly int[] BOSS_FORTRESS_CRITTER_SPEED = { 600, 800, 1000, 1200 };
    
    public const int BOSS_WALL_FALLING_TILE_SPEED = 400;
    
    public const int CHE_METAL_TILE_RESPAWN_TIME = 15000;
    public const int MASS_CRITTER_RESPAWN_TIME = 3000;
    
    
    /***************************** POWER UPS ***************************/
    
    public const int TILE_ROTATION_TIME = 150;
    public const int MAX_NUM_OF_POWER_UP_BOXES_IN_CLASSIC = 1;
    public const int MAX_NUM_OF_POWER_UP_BOXES_IN_ULTIMATE = 1;
    public const int MAX_NUM_OF_POWER_UP_BOXES_IN_TIME_ATTACK = 2;
    
    // power up distribution
    public static readonly int[] PROBABILITY_SLOW_DOWN = { 80, 90, 100, 100, 50 };
    /// <summary>
    /// With slow down above, each power-up has five entries. The first column sums to 3500 over all
    /// power-ups, so these are not percentages: laser's 200 is about 5.7 percent of that total.
    /// </summary>
    public static readonly int[] PROBABILITY_SPEED_UP = { 100, 100, 100, 100, 250 };
    public static readonly int[] PROBABILITY_MULTI_BALL = { 200, 200, 200, 200, 80 };
    public static readonly int[] PROBABILITY_MAGNET = { 70, 80, 90, 120, 50 };
    public static readonly int[] PROBABILITY_LASER = { 200, 200, 200, 200, 60 };
    public static readonly int[] PROBABILITY_MINE = { 250, 250, 250, 250, 80 };
    public static readonly int[] PROBABILITY_NUKE = { 140, 120, 100, 80, 50 };
    public static readonly int[] PROBABILITY_SMART_BOMB = { 150, 150, 150, 150, 100 };
    public static readonly int[] PROBABILITY_FREEZE_SHOT = { 0, 0, 0, 0, 0 };  // not in play anymore
    public static readonly int[] PROBABILITY_BALL_CONTROL = { 0, 0, 0, 0, 0 };  // not in play anymore
    public static readonly int[] PROBABILITY_UNSTOPPABLE = { 200, 200, 200, 200, 80 };
    public static readonly int[] PROBABILITY_ROCKET = { 200, 200, 200, 200, 80 };
    public static readonly int[] PROBABILITY_GRENADE = { 200, 200, 200, 200, 80 };
    public static readonly int[] PROBABILITY_GUNS = { 200, 200, 200, 200, 80 };
    public static readonly int[] PROBABILITY_MIX = { 70, 90, 100, 120, 80 };
    public static readonly int[] PROBABILITY_2X = { 100, 100, 100, 100, 80 };
    public static readonly int[] PROBABILITY_4X = { 50, 50, 50, 50, 80 };
    public static readonly int[] PROBABILITY_BIG_PADDLE = { 200, 200, 200, 200, 100 };
    public static readonly int[] PROBABILITY_SMALL_PADDLE = { 100, 100, 100, 100, 150 };
    public static readonly int[] PROBABILITY_EMPTY = { 100, 100, 100, 100, 100 };
    public static readonly int[] PROBABILITY_JUMP = { 250, 250, 250, 250, 100 };
    public static readonly int[] PROBABILITY_VISIONTWIST = { 150, 180, 200, 200, 250 };
    public static readonly int[] PROBABILITY_NEARVISION = { 0, 0, 0, 0, 0 };
    public static readonly int[] PROBABILITY_EXTRA_LIFE = { 140, 120, 100, 80, 0 };
    public static readonly int[] PROBABILITY_MIRROR = { 0, 0, 0, 0, 0 };
    public static readonly int[] PROBABILITY_RANDOM = { 200, 200, 200, 200, 100 };
    public static readonly int[] PROBABILITY_BIG_BALL = { 150, 200, 250, 250, 100 };

    // laser - aiming key
    public const int POWER_UP_LASER_DURATION_IN_mS = 3000;
    public const int LASER_BURNING_TIME_DEFAULT = 250;  //used for breaking tiles
    public const int LASER_BURNING_TIME_FOR_UNBREAKABLE_TILES = 2000;   //used for beating the time lasers burn for
   
    // mine power-up
    public const int MINE_SPEED_UP = -5;    // ball is faster for this power-up
    public const int MINE_K = 256;
    /// <summary>
    /// Seconds per its comment, unlike the millisecond laser and nuke times nearby.
    /// </summary>
    public const int POWER_UP_MINE_EXPLOSION = 2;   // explosion after this time (in sec)
    
    // nuke power-up (for smart bomb)
    public const int POWER_UP_NUKE_WARNING_TIME_IN_MS = 1600;

    // grenade
    public const int POWER_UP_GRENADE_DURATION = 2000;
    public const int POWER_UP_GRENADE_MOVING_RADIUS = 3; // not used, not tested
    public const int POWER_UP_GRENADE_ANGLE_VELOCITY = 384;
    public const int POWER_UP_GRENADE_EXPLOSION = 4;
            
    // rocket 
    public const int ROCKET_SPEED_UP = -5; // ball is faster for this power-up    
    public const int POWER_UP_ROCKET_ACCELERATION_OFFSET = -5000; // K + this factor will replace the original K ratio in Mine power-up.
    public const int POWER_UP_ROCKET_DURATION = 3000;
    public const int POWER_UP_ROCKET_EXPLOSION_SPEED = 3;
    
    // unstoppable
    public const int POWER_UP_UNSTOPPABLE_DURATION = 5000;

    // mix
    public const int POWER_UP_MIX_DURATION = 6000;
    /// <summary>
    /// A 6000 ms mix stepped every 300 ms gives 20 steps.
    /// </summary>
    public const int POWER_UP_MIX_STEP_TIME = 300;
    
    // power-up durations
    public const int POWER_UP_Nx_DURATION = 10000;  // 2x + 4x
    public const int POWER_UP_MIRROR_DURATION = 10000;
    public const int POWER_UP_NEAR_VISION_DURATION = 8000;
    
    // gun power-up
    public const int POWER_UP_GUN_NUM_OF_BULLETS = 35;
    /// <summary>
    /// With 35 bullets fired every 60 ms, a full load lasts 2100 ms.
    /// </summary>
    public const int POWER_UP_GUN_FIRING_PERIOD = 60;     // in ms
    public const int POWER_UP_GUN_BULLET_SPEED = 10;
    
    
    /***************************** HUD & MENUS ***************************/
    
    public const int BACKGROUND_SCROLLING_SPEED = 16;
    
    // hud
    public const int COMPUTER_LETTER_PRINTING_DURATION = 45;
    public const int COMPUTER_LINE_CHANGE_DURATION = 700;
    /// <summary>
    /// Paddle speed is bounded between 360 and 8000. Keep the minimum below the maximum.
    /// </summary>
    public const int PADDLE_MAX_SPEED = 8000;
    public const int PADDLE_MIN_SPEED = 360;
    public const int PADDLE_ACCELERATION = 50000;
    public const int PADDLE_FRICTION = 100;
    public const int HUD_ARROWS_APPEAR_TO_FADE_TIME = 10000;
    
    
    /***************************** RATING SYSTEM ***************************/
    
    // notes:    *rates will be applied only to revolution mode, level 1->249
    //           *rates will only take into consideration mid game profile which is 
    //            usually built in level 3->240
    //           *level 4x, where x is 7,8,9 is the segment end - being rated
    //             by how long it took to finish, not by the score.
    //           *the bonus level in each segment also will not be rated but will be 
    //            taken into consideration in checking:
    //            a. the player's gaming style
    //            b. how long it took to finish the segment (for segments >= 5)
    
    
    // rating points - rates are per level
    public const int RATING_POINTS_FOR_NOT_DYING_IN_NORMAL_LEVEL = 2; 
    public const int RATING_POINTS_FOR_NOT_DYING_IN_BOSS_LEVEL    = 10;
    public const int RATING_POINTS_FOR_NOT_DYING_IN_SEGMENT       = 15; // bosses 3->7
    public const int RATING_POINTS_FOR_DYING                      = -2;
    
    // points for dying frequently are per segment - at the end of each segment 
    // we will check.
    public const int RATING_TIME_BETWEEN_DEATHS_1          = 6;
    /// <summary>
    /// The two windows, 6 and 15, pair by suffix with the penalties -15 and -10 below, so the
    /// shorter gap between deaths costs more.
    /// </summary>
    public const int RATING_TIME_BETWEEN_DEATHS_2          = 15;
    public const int RATING_POINTS_FOR_DYING_TWICE_1       = -15;    
    public const int RATING_POINTS_FOR_DYING_TWICE_2       = -10;
    
    public const int RATING_LIVES_LEFT_LIMIT               = 2;
    public const int RATING_POINTS_FOR_LIVES_OVER_LIMIT    = 10;
    public const int RATING_POINTS_FOR_LIVES_UNDER_LIMIT   = -20;
    
    // points earned from during the game
    public const int RATING_POINTS_EARNED_FROM_CLEARING_LEVEL = 4;
    
    // point limit
    // the levels are 0 based.
    //                                     -0------1------2------3-- -
    public static readonly int[] PLAYER_RATING_LIMITS = { 100, 160, 250, 350 };
    
    //render rating bar - for debug only, to check progress
    public const bool DISPLAY_CURRENT_RATING = false;
    
    // render FPS - for debug only    
    public const bool DISPLAY_FPS = false;
    
    // rating points are earned for not idling    
    public static readonly int[] RATING_POINTS_TIME_LIMIT_FOR_TIME_BONUS = 
    { 35000, 35000, 35000, 35000 };  // game time limit to start time bonus (in ms)
    
    /// <summary>
    /// With the first entries, the bonus starts after 35000 ms of play and then pays 1 point every
    /// 6000 ms, until 6000 ms of idling stops it.
    /// </summary>
    public static readonly int[] RATING_POINTS_TIME_FREQUENCY_IN_TIME_BONUS = 
    { 6000, 7000, 8000, 9000 };  // frequency in which the points are given (in ms)
    
    public static readonly int[] RATING_POINTS_EARNED_IN_FREQUENCY =  
    { 1, 1 , 1, 1 };  // points given at each frequency step
    
    public static readonly int[] RATING_POINTS_IDLE_TIME_FOR_STOPPING_TIME_BONUS =
    { 6000, 6000, 6000, 6000 };  // idle time limit to stop time bonus
    
    // boss warning
    // straight forward formula in the range [1:50]
    public static readonly int[] MAX_NUMBER_OF_BRICKS_IN_LEVEL =
    { 45, 45, 50, 50 };
}
