/*
 * Runs the boss stages of a tile-breaking game, with one boss active at a time, all in static
 * state. initBossPlayfield picks an init routine by boss type. That routine loads the boss layouts
 * into GameEngine.smTileVector, sets each tile's type and hit counter from its colour and the
 * difficulty, and counts the weak-spot tiles. updateBoss is then called each frame. It moves tiles
 * by feeding per-boss motion arrays through startMotion and updateMotion, then shifting the tiles
 * by how far the motion advanced. tileDestroyed lowers the weak-spot count and drives critter
 * kills and metal-brick respawns. The stage is cleared once no weak spots remain, so init must run
 * before any update or destroy call.
 */
using System;

public class Boss
{
    //types of boss
    public const int BOSS_TYPE_BRAINARD = 0;
    public const int BOSS_TYPE_MASS = 1;
    public const int BOSS_TYPE_WALL = 2;
    public const int BOSS_TYPE_TWINS = 3;
    public const int BOSS_TYPE_TOWER = 4;
    public const int BOSS_TYPE_FORTRESS = 5;
    public const int BOSS_TYPE_CLASSIC = 6;

    public const int NUMBER_OF_BOSS_TYPES = 6;


    //depths for each layout in level file
    public const int LEVEL_BRAINARD = 0;
    /// <summary>
    /// Layout indices passed to GameEngine.loadLevel. Mass and fortress bosses load two of them: a
    /// body layout and a separate critter layout that is loaded once per critter.
    /// </summary>
    public const int LEVEL_MASS = 1;
    public const int LEVEL_WALL = 2;
    public const int LEVEL_MASS_CRITTER = 3;
    public const int LEVEL_TWINS = 4;
    public const int LEVEL_TOWER = 5;
    public const int LEVEL_FORTRESS = 6;
    public const int LEVEL_FORTRESS_CRITTER = 7;
    public const int LEVEL_CLASSIC = 8;

    //indices into bounding rect
    private const int POS_X = 0;
    /// <summary>
    /// POS_X to HEIGHT hold the current extent of a group of tiles, as set by
    /// calculateBoundingRect. RECT_X to RECT_HEIGHT hold the area that extent must stay inside.
    /// Update methods turn it into a destination range from RECT_X to RECT_X + RECT_WIDTH - WIDTH,
    /// so the whole group stays within the area.
    /// </summary>
    private const int POS_Y = 1;
    private const int WIDTH = 2;
    private const int HEIGHT = 3;
    private const int RECT_X = 4;
    private const int RECT_Y = 5;
    private const int RECT_WIDTH = 6;
    private const int RECT_HEIGHT = 7;
    public const int BOUNDING_RECT_STRUCT_SIZE = 8;


    //colors
    public const int WEAK_SPOT_COLOR = 2;

    //number of critters
    private const int NUM_OF_CRITTERS = 3;

    //indices into motion control
    private const int START_X = 0;
    /// <summary>
    /// Layout of the int arrays used by startMotion and updateMotion. Start and end define one
    /// straight move, current is the interpolated point, and TIMER counts elapsed time against
    /// TOTAL_TIME.
    /// </summary>
    private const int START_Y = 1;
    private const int END_X = 2;
    private const int END_Y = 3;
    private const int CURRENT_X = 4;
    private const int CURRENT_Y = 5;
    private const int TIMER = 6;
    private const int TOTAL_TIME = 7;
    public const int MOTION_STRUCT_SIZE = 8;

    //boss data
    public static int smBossType;
    /// <summary>
    /// smNumOfTiles is the total number of tiles the boss owns in smTileVector. For critter bosses
    /// it covers the body tiles followed by every critter's tiles.
    /// </summary>
    private static int smNumOfTiles;
    private static int smBossSpeed;
    private static int[] smBossRect; //pos(0,1), size(2, 3), rect(4,5,6,7)
    private static int[] smBossMotion; //start(0,1), end(2,3), current(4,5), timer(6), total time(7)
    /// <summary>
    /// Count of weak-spot tiles still standing. Only the boss body's tiles are counted, never
    /// critter tiles, and LevelCleared tests it.
    /// </summary>
    private static int smBossWeakTiles;


    //critter data
    private static readonly int CRITTER_RESPAWN_DURATION = 3000;
    /// <summary>
    /// Critter tiles sit in smTileVector after the body. Critter i owns indices smFirstCritterTile
    /// + i * smTilesPerCritter up to but not including the next critter's start.
    /// </summary>
    private static BossCritter[] smCritters;
    private static int smTilesPerCritter;
    private static int smFirstCritterTile;


    //wall data
    private static int smWallTilesPerRow;
    /// <summary>
    /// smWaveTimer accumulates frame time to drive the wall's wave. smWallY is the wall's base
    /// height, and smWallTilesPerRow is the column count of its four-row grid.
    /// </summary>
    private static int smWaveTimer;
    private static int smWallY;


    //classic
    private static int[] smMetalBrickTimers;
    private static readonly int METAL_TILE_RESPAWN_TIME = 15000;
    //End classic


    public static bool LevelCleared
    {
        get
        {
            // Uses <= rather than == so the stage still reads as cleared if the count ever drops
            // below zero.
            return smBossWeakTiles <= 0;
        }
    }


    /// <summary>
    /// Returns the number of tiles loaded for the boss. An unknown boss type returns 0 and leaves
    /// the other state as it was.
    /// </summary>
    public static int initBossPlayfield(int a_playfieldIndex, int bossType)
    {
        smBossType = bossType;
        switch (smBossType)
        {
            case BOSS_TYPE_BRAINARD:
            case BOSS_TYPE_TWINS:
            case BOSS_TYPE_TOWER:
                return initBossMoving(a_playfieldIndex);
            case BOSS_TYPE_MASS:
            case BOSS_TYPE_FORTRESS:
                return initBossWithCritters(a_playfieldIndex);
            case BOSS_TYPE_WALL:
                return initBossWall(a_playfieldIndex);
            case BOSS_TYPE_CLASSIC:
                return initBossClassic(a_playfieldIndex);
        }
        return 0;
    }

    public static void updateBoss(int a_deltaTime)
    {
        // Once cleared, the boss stops moving and no critters or metal bricks respawn.
        if (LevelCleared)
            return;
        switch (smBossType)
        {
            case BOSS_TYPE_BRAINARD:
				updateBossBrainard(a_deltaTime);
				break;
			case BOSS_TYPE_MASS:
				updateBossMass(a_deltaTime);
				break;
			case BOSS_TYPE_FORTRESS:
				updateBossFortress(a_deltaTime);
				break;
			case BOSS_TYPE_WALL:
				updateBossWall(a_deltaTime);
				break;
			case BOSS_TYPE_TWINS:
				updateBossTwins(a_deltaTime);
				break;
			case BOSS_TYPE_TOWER:
				updateBossTower(a_deltaTime);
				break;
			case BOSS_TYPE_CLASSIC:
				updateBossClassic(a_deltaTime);
				break;
        }
    }

    /// <summary>
    /// The parameter is the index of the destroyed tile in GameEngine.smTileVector.
    /// </summary>
    public static void tileDestroyed(int ref_Renamed)
    {
        switch (smBossType)
        {
            case BOSS_TYPE_BRAINARD:
            case BOSS_TYPE_WALL:
            case BOSS_TYPE_TWINS:
            case BOSS_TYPE_TOWER:

                // Weak spots keep type 3 at every difficulty, because the init routines only
                // retype colours 0 and 1. So weak-spot tiles always pass the type check.
                Tile t = GameEngine.smTileVector[ref_Renamed];
                if (t.TileSimplexType == 3 && t.TileSimplexColor == WEAK_SPOT_COLOR)
                    smBossWeakTiles --;
                break;

            case BOSS_TYPE_CLASSIC:
				classicBossTileDestroyed(ref_Renamed);
				break;

            //these two share codes
            case BOSS_TYPE_MASS:
            case BOSS_TYPE_FORTRESS:
				massTileDestroyed(ref_Renamed);
				break;
        }
    }



    //----------------------- WALL OF MOVING TILES ----------------------
    private static int initBossMoving(int a_playfieldIndex)
    {
        // Brainard, twins and tower share this routine. They differ only in layout, speed table,
        // roaming area and movement pattern.
        int layout;
        int[] lowestPos;
        int[] speed;
        switch (smBossType)
        {
            case BOSS_TYPE_BRAINARD:
                layout = LEVEL_BRAINARD;
                lowestPos = Tuner.BOSS_BRAINARD_LOWEST_POS;
                speed = Tuner.BOSS_BRAINARD_SPEED;
                break;
            case BOSS_TYPE_TWINS:
                layout = LEVEL_TWINS;
                lowestPos = Tuner.BOSS_TWINS_LOWEST_POS;
                speed = Tuner.BOSS_TWINS_SPEED;
                break;
            case BOSS_TYPE_TOWER:
                layout = LEVEL_TOWER;
                lowestPos = null; //not used
                speed = Tuner.BOSS_TOWER_SPEED;
                break;
            default:
                layout = -1;
                lowestPos = null;
                speed = null;
                break;
        }

        smBossRect = new int[BOUNDING_RECT_STRUCT_SIZE];
        smBossMotion = new int[MOTION_STRUCT_SIZE];
        smBossWeakTiles = 0;

        // The tile count is read from slot 2 of the layer metadata right after loading, then used
        // as the range of tiles belonging to the boss.
        GameEngine.loadLevel(Toolkit.getResourceStream(ResourceIDs_Fields.RID_DAT_BOSS_LEVEL), layout, a_playfieldIndex, 0, 1);
        smNumOfTiles = GameEngine.smLayersMetadata[a_playfieldIndex][2];
        calculateBoundingRect(smBossRect, 0, smNumOfTiles);

        // The speed tables are indexed by difficulty - 1, so sm_difficulty is expected to start at
        // 1.
        smBossSpeed = speed[GameEngine.sm_difficulty - 1];
        // Horizontal roaming always spans 720 to 720 + 5760. Brainard may roam from 540 down,
        // while the others start at the height they were loaded at.
        if (smBossType == BOSS_TYPE_BRAINARD)
            smBossRect[RECT_Y] = 540;
        else
            smBossRect[RECT_Y] = smBossRect[POS_Y];
        smBossRect[RECT_X] = 720;
        smBossRect[RECT_WIDTH] = 5760;


        if (smBossType == BOSS_TYPE_TOWER)
        {
            // The tower's area is exactly as tall as the tower, so its minimum and maximum y are
            // equal. updateBossTower also keeps y fixed.
            smBossRect[RECT_HEIGHT] = smBossRect[HEIGHT];
        }
        else
        {
            int lowest = lowestPos[GameEngine.sm_difficulty - 1];
            // The lowest row from the tuner sets how far down the boss may go, in steps of 540.
            // For example, lowest = 10 gives (16 - 10) * 540 = 3240.
            smBossRect[RECT_HEIGHT] = (16 - lowest) * 540;
        }


        smBossMotion[CURRENT_X] = smBossRect[POS_X];
        smBossMotion[CURRENT_Y] = smBossRect[POS_Y];
        // Starting a motion to the current position gives TOTAL_TIME 0. The first updateMotion
        // call then reports arrival at once, and the update picks a real destination.
        startMotion(smBossMotion, smBossMotion[CURRENT_X], smBossMotion[CURRENT_Y], smBossSpeed);

        setLayerInfo(a_playfieldIndex, smNumOfTiles);
        for (int i = 0; i < smNumOfTiles; i++)
        {
            Tile t = GameEngine.smTileVector[i];
            int color = t.TileSimplexColor;
            int type = 3;

            if (color == WEAK_SPOT_COLOR)
                smBossWeakTiles++;

            // Difficulty 1 leaves every tile as type 3. Difficulty 2 makes colour 1 type 4, and
            // difficulty 3 makes it type 5. Difficulty 4 also makes colour 0 type 4.
            switch (GameEngine.sm_difficulty)
            {
                case 2:
                    if (color == 1)
                        type = 4;
                    break;
                case 3:
                    {
                        if (color == 1)
                            type = 5;
                        break;
                    }
                case 4:
                    {
                        if (color == 0)
                            type = 4;
                        else if (color == 1)
                            type = 5;
                        break;
                    }
            }

            t.TileSimplexType = type;
            // The counter comes from hitCounter: 1 for type 4, 3 for type 5, 0 otherwise.
            t.TileSimplexCounter = hitCounter(type);
        }

        return smNumOfTiles;
    }

    private static void updateBossBrainard(int dt)
    {
        // A new random destination inside the roaming area is chosen only when the previous move
        // has finished.
        if (updateMotion(smBossMotion, dt))
        {
            //find a new destination
            int minX = smBossRect[RECT_X];
            int minY = smBossRect[RECT_Y];
            int maxX = smBossRect[RECT_X] + smBossRect[RECT_WIDTH] - smBossRect[WIDTH];
            int maxY = smBossRect[RECT_Y] + smBossRect[RECT_HEIGHT] - smBossRect[HEIGHT];
            int destX = minX + (GameEngine.Random % (maxX - minX));
            int destY = minY + (GameEngine.Random % (maxY - minY));
            startMotion(smBossMotion, destX, destY, smBossSpeed);
        }

        //move in the direction of destination
        int dx = smBossMotion[CURRENT_X] - smBossRect[POS_X];
        int dy = smBossMotion[CURRENT_Y] - smBossRect[POS_Y];
        smBossRect[POS_X] += dx;
        smBossRect[POS_Y] += dy;
        moveTiles(0, smNumOfTiles, dx, dy);
    }

    private static void updateBossTwins(int dt)
    {
        if (updateMotion(smBossMotion, dt))
        {
            int minX = smBossRect[RECT_X];
            int minY = smBossRect[RECT_Y];
            int maxX = smBossRect[RECT_X] + smBossRect[RECT_WIDTH] - smBossRect[WIDTH];
            int maxY = smBossRect[RECT_Y] + smBossRect[RECT_HEIGHT] - smBossRect[HEIGHT];

            int destX;
            int destY;
            // Cycles through the area's corners: (minX,minY) to (minX,maxY) to (maxX,maxY) to
            // (maxX,minY) and back. Any position off that cycle, such as the load position, heads
            // to (minX,minY) first.
            if (smBossMotion[CURRENT_X] == minX && smBossMotion[CURRENT_Y] == minY)
            {
                destX = minX;
                destY = maxY;
            }
            else if (smBossMotion[CURRENT_X] == minX && smBossMotion[CURRENT_Y] == maxY)
            {
                destX = maxX;
                destY = maxY;
            }
            else if (smBossMotion[CURRENT_X] == maxX && smBossMotion[CURRENT_Y] == maxY)
            {
                destX = maxX;
                destY = minY;
            }
            else
            {
                destX = minX;
                destY = minY;
            }
            startMotion(smBossMotion, destX, destY, smBossSpeed);
        }

        //move in the direction of destination
        int dx = smBossMotion[CURRENT_X] - smBossRect[POS_X];
        int dy = smBossMotion[CURRENT_Y] - smBossRect[POS_Y];
        smBossRect[POS_X] += dx;
        smBossRect[POS_Y] += dy;
        moveTiles(0, smNumOfTiles, dx, dy);
    }

    private static void updateBossTower(int dt)
    {
        if (updateMotion(smBossMotion, dt))
        {
            int minX = smBossRect[RECT_X];
            int maxX = smBossRect[RECT_X] + smBossRect[RECT_WIDTH] - smBossRect[WIDTH];
            int curY = smBossRect[POS_Y];

            //keep the same height, only move back and forth
            int destX;
            // Ping-pongs between the left and right limits. A start position that is not exactly
            // minX makes the first move go to minX.
            if (smBossMotion[CURRENT_X] == minX)
                destX = maxX;
            else
                destX = minX;
            startMotion(smBossMotion, destX, curY, smBossSpeed);
        }

        //move in the direction of destination
        int dx = smBossMotion[CURRENT_X] - smBossRect[POS_X];
        int dy = smBossMotion[CURRENT_Y] - smBossRect[POS_Y];
        smBossRect[POS_X] += dx;
        smBossRect[POS_Y] += dy;
        moveTiles(0, smNumOfTiles, dx, dy);
    }



    //---------------------- CRITTERS --------------------------
    private static int initBossWithCritters(int a_playfieldIndex)
    {
        // Mass has a body that slides sideways and critters that bob vertically. Fortress has a
        // fixed body and critters that slide sideways.
        int backgroundLayout, critterLayout;
        switch (smBossType)
        {
            case BOSS_TYPE_FORTRESS:
                backgroundLayout = LEVEL_FORTRESS;
                critterLayout = LEVEL_FORTRESS_CRITTER;
                smBossSpeed = Tuner.BOSS_FORTRESS_CRITTER_SPEED[GameEngine.sm_difficulty - 1];
                break;
            case BOSS_TYPE_MASS:
            default:
                backgroundLayout = LEVEL_MASS;
                critterLayout = LEVEL_MASS_CRITTER;
                smBossSpeed = Tuner.BOSS_MASS_SPEED[GameEngine.sm_difficulty - 1];
                break;
        }

        smBossRect = new int[BOUNDING_RECT_STRUCT_SIZE];
        smBossMotion = new int[MOTION_STRUCT_SIZE];
        smBossWeakTiles = 0;

        //background
        GameEngine.loadLevel(Toolkit.getResourceStream(ResourceIDs_Fields.RID_DAT_BOSS_LEVEL), backgroundLayout, a_playfieldIndex, 0, 1);
        // Body tiles occupy indices 0 up to smFirstCritterTile. Critter tiles are appended after
        // them.
        smFirstCritterTile = smNumOfTiles = GameEngine.smLayersMetadata[a_playfieldIndex][2];
        calculateBoundingRect(smBossRect, 0, smNumOfTiles);


        if (smBossType == BOSS_TYPE_MASS)
        {
            smBossRect[RECT_X] = 720;
            smBossRect[RECT_Y] = 540;
            smBossRect[RECT_WIDTH] = 5760;
            smBossRect[RECT_HEIGHT] = smBossRect[HEIGHT];
        }
        else
        {
            // The fortress body's roaming area equals its own extent, and updateBossFortress never
            // moves the body.
            smBossRect[RECT_X] = smBossRect[POS_X];
            smBossRect[RECT_Y] = smBossRect[POS_Y];
            smBossRect[RECT_WIDTH] = smBossRect[WIDTH];
            smBossRect[RECT_HEIGHT] = smBossRect[HEIGHT];
        }


        smBossMotion[CURRENT_X] = smBossRect[POS_X];
        smBossMotion[CURRENT_Y] = smBossRect[POS_Y];
        startMotion(smBossMotion, smBossMotion[CURRENT_X], smBossMotion[CURRENT_Y], smBossSpeed);


        //critters
        smCritters = new BossCritter[NUM_OF_CRITTERS];
        for (int i = 0; i < NUM_OF_CRITTERS; i++)
        {
            BossCritter critter = new BossCritter();
            smCritters[i] = critter;

            // Each critter loads the same layout appended at offset smNumOfTiles.
            // smTilesPerCritter is re-read from metadata slot 2 after each load.
            GameEngine.loadLevel(Toolkit.getResourceStream(ResourceIDs_Fields.RID_DAT_BOSS_LEVEL), critterLayout, a_playfieldIndex, smNumOfTiles, 2);
            smTilesPerCritter = GameEngine.smLayersMetadata[a_playfieldIndex][2];
            int[] rect = critter.mBoundingRect;
            if (smBossType == BOSS_TYPE_MASS)
            {
                // POS_X and POS_Y are used as offsets to shift the freshly loaded critter tiles.
                // calculateBoundingRect then overwrites them with the tiles' real extent. X
                // offsets are 360, 2520 and 4680 for critters 0, 1 and 2.
                rect[POS_X] = (1 + i * 6) * 360;
                rect[POS_Y] = 5400;
                moveTiles(smNumOfTiles, smTilesPerCritter, rect[POS_X], rect[POS_Y]);
                calculateBoundingRect(rect, smNumOfTiles, smTilesPerCritter);

                rect[RECT_X] = rect[POS_X];
                // Mass critters may bob in a 2700-high band starting one 540 step above where they
                // were placed.
                rect[RECT_Y] = rect[POS_Y] - 540;
                rect[RECT_WIDTH] = rect[WIDTH];
                rect[RECT_HEIGHT] = 2700;
            }
            else
            {
                rect[POS_X] = (1 + i * 6) * 360;
                // Each fortress critter sits two 540 rows below the previous one. Its starting row
                // comes from the tuner's difficulty entry.
                rect[POS_Y] = (Tuner.BOSS_FORTRESS_LOWEST_CRITTER_POS[GameEngine.sm_difficulty - 1] + 2 * i) * 540;
                moveTiles(smNumOfTiles, smTilesPerCritter, rect[POS_X], rect[POS_Y]);
                calculateBoundingRect(rect, smNumOfTiles, smTilesPerCritter);

                rect[RECT_X] = 720;
                rect[RECT_Y] = rect[POS_Y];
                rect[RECT_WIDTH] = 5760;
                rect[RECT_HEIGHT] = rect[HEIGHT];
            }

            critter.mMotion[CURRENT_X] = rect[POS_X];
            critter.mMotion[CURRENT_Y] = rect[POS_Y];
            startMotion(critter.mMotion, rect[POS_X], rect[POS_Y], smBossSpeed);

            // Advancing smNumOfTiles makes the next critter load after this one's tiles.
            smNumOfTiles += smTilesPerCritter;
        }

        setLayerInfo(a_playfieldIndex, smNumOfTiles);

        for (int i = 0; i < smNumOfTiles; i++)
        {
            Tile t = GameEngine.smTileVector[i];
            int color = t.TileSimplexColor;
            int type = 3;

            // Weak spots on critters do not count toward clearing the stage.
            if (color == WEAK_SPOT_COLOR && i < smFirstCritterTile)
                smBossWeakTiles++;

            // Only colour 0 is retyped here. At difficulty 4 it becomes type 2, whose hit counter
            // is 0.
            switch (GameEngine.sm_difficulty)
            {
                case 2:
                    if (color == 0)
                        type = 4;
                    break;
                case 3:
                    {
                        if (color == 0)
                            type = 5;
                        break;
                    }
                case 4:
                    {
                        if (color == 0)
                            type = 2;
                        break;
                    }
            }

            t.TileSimplexType = type;
            t.TileSimplexCounter = hitCounter(type);
        }

        return smNumOfTiles;
    }

    private static void updateBossMass(int dt)
    {
        // The body picks a random x in its range and keeps its y, so it only slides sideways.
        if (updateMotion(smBossMotion, dt))
        {
            //find a new destination
            int minX = smBossRect[RECT_X];
            int maxX = smBossRect[RECT_X] + smBossRect[RECT_WIDTH] - smBossRect[WIDTH];
            int destX = minX + (GameEngine.Random % (maxX - minX));
            startMotion(smBossMotion, destX, smBossRect[POS_Y], smBossSpeed);
        }

        //move in the direction of destination, horizontally only
        int dx = smBossMotion[CURRENT_X] - smBossRect[POS_X];
        smBossRect[POS_X] += dx;
        // Only body tiles move with the body. Critters are moved separately below.
        moveTiles(0, smFirstCritterTile, dx, 0);


        //critters
        for (int i = 0; i < NUM_OF_CRITTERS; i++)
        {
            BossCritter critter = smCritters[i];
            int tileStart = smFirstCritterTile + i * smTilesPerCritter;
            if (critter.mActive)
            {
                if (updateMotion(critter.mMotion, dt))
                {
                    //find a new destination
                    int minY = critter.mBoundingRect[RECT_Y];
                    int maxY = critter.mBoundingRect[RECT_Y] + critter.mBoundingRect[RECT_HEIGHT] - critter.mBoundingRect[HEIGHT];
                    // Critters pick a random y inside their own vertical band, keeping their x.
                    int destY = minY + (GameEngine.Random % (maxY - minY));
                    startMotion(critter.mMotion, critter.mBoundingRect[POS_X], destY, smBossSpeed);
                }

                //only move in the vertical direction
                int dy = critter.mMotion[CURRENT_Y] - critter.mBoundingRect[POS_Y];
                critter.mBoundingRect[POS_Y] += dy;
                // Every tile of the critter is shifted, including dead ones, so they stay in
                // formation for a later respawn.
                for (int j = tileStart; j < tileStart + smTilesPerCritter; j++)
                {
                    Tile t = GameEngine.smTileVector[j];
                    t.TileSimplexYPos = t.TileSimplexYPos + dy;
                }
            }
            else
            {
                // An inactive critter is frozen and its motion timer is not advanced. After
                // CRITTER_RESPAWN_DURATION of accumulated time, all its tiles are revived in
                // place.
                critter.mRespawnTimer += dt;
                if (critter.mRespawnTimer >= CRITTER_RESPAWN_DURATION)
                {
                    critter.mRespawnTimer = 0;
                    critter.mActive = true;

                    for (int j = tileStart; j < tileStart + smTilesPerCritter; j++)
                    {
                        GameEngine.smTileVector[j].setTileSimplexAlive();
                        // Slot 2 of the metadata for the layer at GameEngine.smSOI is raised once
                        // per revived tile. This is the slot setLayerInfo seeds with the tile
                        // count.
                        GameEngine.smLayersMetadata[GameEngine.smSOI][2]++;
                    }
                }
            }
        }
    }

    private static void updateBossFortress(int dt)
    {
        for (int i = 0; i < NUM_OF_CRITTERS; i++)
        {
            BossCritter critter = smCritters[i];
            int tileStart = smFirstCritterTile + i * smTilesPerCritter;
            if (critter.mActive)
            {
                if (updateMotion(critter.mMotion, dt))
                {
                    //find a new destination
                    int destX;
                    // Sends the critter to the far side: left of 3600 goes to the right limit 6480
                    // - width, otherwise to 720. From their start positions, critters at 360 and
                    // 2520 head right first and the one at 4680 heads left.
                    if (critter.mMotion[CURRENT_X] < 3600)
                        destX = 6480 - critter.mBoundingRect[WIDTH];
                    else
                        destX = 720;
                    startMotion(critter.mMotion, destX, critter.mBoundingRect[POS_Y], smBossSpeed);
                }

                //only move in the horizontal direction
                int dx = critter.mMotion[CURRENT_X] - critter.mBoundingRect[POS_X];
                critter.mBoundingRect[POS_X] += dx;
                for (int j = tileStart; j < tileStart + smTilesPerCritter; j++)
                {
                    Tile t = GameEngine.smTileVector[j];
                    t.TileSimplexXPos = t.TileSimplexXPos + dx;
                }
            }
            else
            {
                critter.mRespawnTimer += dt;
                if (critter.mRespawnTimer >= CRITTER_RESPAWN_DURATION)
                {
                    critter.mRespawnTimer = 0;
                    critter.mActive = true;

                    for (int j = tileStart; j < tileStart + smTilesPerCritter; j++)
                    {
                        GameEngine.smTileVector[j].setTileSimplexAlive();
                        GameEngine.smLayersMetadata[GameEngine.smSOI][2]++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shared by the mass and fortress bosses. A weak spot on the body lowers the count. Hits on
    /// critter tiles can kill the critter and take out a random body weak spot.
    /// </summary>
    private static void massTileDestroyed(int ref_Renamed)
    {
        Tile t = GameEngine.smTileVector[ref_Renamed];
        if (t.TileSimplexType == 3 && t.TileSimplexColor == WEAK_SPOT_COLOR
            && ref_Renamed < smFirstCritterTile)
        {
            smBossWeakTiles--;
        }

        // Critter handling is skipped once the last body weak spot is gone.
        if (smBossWeakTiles > 0)
        {
            for (int i = smFirstCritterTile; i < smNumOfTiles; i++)
            {
                if (ref_Renamed == i)
                {
                    // Integer division maps a global tile index back to its critter. For example,
                    // with the body ending at 40 and 10 tiles per critter, index 57 gives (57 -
                    // 40) / 10 = 1.
                    int critterId = (i - smFirstCritterTile) / smTilesPerCritter;
                    if (smCritters[critterId].mActive)
                    {
                        // Hitting a critter's weak-spot tile deactivates the critter and removes
                        // its remaining live tiles.
                        if (GameEngine.smTileVector[i].TileSimplexColor == WEAK_SPOT_COLOR)
                        {
                            smCritters[critterId].mActive = false;
                            for (int k = 0; k < smTilesPerCritter; k++)
                            {
                                if (k != ref_Renamed)
                                {
                                    int id = smFirstCritterTile + critterId * smTilesPerCritter + k;
                                    if (GameEngine.smTileVector[id].isTileSimplexAlive())
                                        GameEngine.handleTileRemoval(5, id, 5, true);

                                }
                            }
                        }
                        // Whether the critter died from its weak spot or from losing all its
                        // tiles, an empty critter triggers the penalty below.
                        bool empty = true;
                        for (int k = 0; k < smTilesPerCritter; k++)
                        {
                            int id = smFirstCritterTile + critterId * smTilesPerCritter + k;
                            if (GameEngine.smTileVector[id].isTileSimplexAlive())
                            {
                                empty = false;
                                break;
                            }
                        }

                        if (empty)
                        {
                            smCritters[critterId].mActive = false;
                            // Picks the n-th live weak tile of the body in index order. For
                            // example, with 4 weak spots left and Random % 4 = 2, the third live
                            // weak tile found is removed.
                            int deadTileId = GameEngine.Random % smBossWeakTiles;
                            int weakSpots = 0;
                            for (int k = 0; k < smFirstCritterTile; k++)
                            {
                                if (GameEngine.smTileVector[k].isTileSimplexAlive() && GameEngine.smTileVector[k].TileSimplexColor == WEAK_SPOT_COLOR) {
									if (weakSpots++ == deadTileId) {
										GameEngine.handleTileRemoval(5, k, 5, true);
										break;
									}
								}
                            }
                        }
                    }
                }
            }
        }
    }






    //---------------------- WALL OF BRICKS ---------------------
    private static int initBossWall(int a_playfieldIndex)
    {
        // The wall is a four-row grid. Odd rows ride a wave, even rows fall and rest on whatever
        // lies below them in their column.
        smBossWeakTiles = 0;
        smWaveTimer = 0;

        GameEngine.loadLevel(Toolkit.getResourceStream(ResourceIDs_Fields.RID_DAT_BOSS_LEVEL), LEVEL_WALL, a_playfieldIndex, 0, 1);
        smNumOfTiles = GameEngine.smLayersMetadata[a_playfieldIndex][2];
        setLayerInfo(a_playfieldIndex, smNumOfTiles);

        for (int i = 0; i < smNumOfTiles; i++)
        {
            Tile t = GameEngine.smTileVector[i];
            int color = t.TileSimplexColor;
            int type = 3;

            if (color == WEAK_SPOT_COLOR)
                smBossWeakTiles++;

            // Difficulties 2 and 3 make colour 0 type 4, and difficulty 4 makes it type 5. Weak
            // spots stay type 3.
            switch (GameEngine.sm_difficulty)
            {
                case 2:
                case 3:
                    {
                        if (color == 0)
                            type = 4;
                        break;
                    }
                case 4:
                    {
                        if (color == 0)
                            type = 5;
                        break;
                    }
            }

            t.TileSimplexType = type;
            t.TileSimplexCounter = hitCounter(type);
        }

        // Shifting right by 2 divides by four, one share per row. This assumes the layout stores
        // the four rows one after another. For example, 48 tiles gives 12 per row.
        smWallTilesPerRow = smNumOfTiles >> 2;
        // For example, a tuner lowest value of 6 gives smWallY = (10 - 6) * 540 = 2160. The tiles
        // are shifted down by 2160 - 540 = 1620.
        smWallY = (10 - Tuner.BOSS_WALL_LOWEST_POS[GameEngine.sm_difficulty - 1]) * 540;
        moveTiles(0, smNumOfTiles, 0, smWallY - 540);

        return smNumOfTiles;
    }

    private static void updateBossWall(int dt)
    {
        smWaveTimer += dt;
        int time = smWaveTimer;

        // The wave amplitude swings between -1080 and 1080 over time. The wave period term swings
        // between 6 and 18, so both the height and the length of the wave change as smWaveTimer
        // grows.
        float aveXChange = 1080f * (float)Math.Sin(Math.PI * time / 10000);
        float period = 12 + 6 * (float)Math.Sin(Math.PI * time / 20000);
        for (int x = 0; x < smWallTilesPerRow; x++)
        {
            // Each column's phase is offset by x * 256 time units, which makes the wave travel
            // along the wall. The column's displacement can reach twice the current amplitude.
            int deltaY = (int)(2 * aveXChange * Math.Sin(Math.PI * (smWaveTimer + (x << 8)) / (period * 512))); //(x<<8) is offset of each column
            // prevYPos is the y at which a tile in the next row up would rest. It starts at 18360,
            // well below the 9180 removal line, so a column with nothing beneath lets tiles fall
            // freely.
            int prevYPos = 18360;

            // Rows are walked bottom (3) to top (0) so each row knows where the row beneath it
            // ended up.
            for (int y = 3; y >= 0; y--)
            {
                int i = y * smWallTilesPerRow + x;
                Tile t = GameEngine.smTileVector[i];
                if (y % 2 == 1)//odd row, follows the wave
                {
                    if (t.isTileSimplexAlive()) //bounce
                    {
                        t.TileSimplexYPos = smWallY + deltaY + y * 540;
                        // A dead odd-row tile leaves prevYPos unchanged, so tiles above fall
                        // through the gap onto the next live tile lower down.
                        prevYPos = t.TileSimplexYPos - 540;
                    }
                }
                else//even row, falling motion
                {
                    if (t.isTileSimplexAlive())
                    {
                        // Falling speed is 400 * dt / 128 per update. For example, dt = 16 gives
                        // 50.
                        int newYPos = t.TileSimplexYPos + (400 * dt >> 7);
                        if (y == 2 && GameEngine.smTileVector[1 * smWallTilesPerRow + x].isTileSimplexAlive()
                            && GameEngine.smTileVector[3 * smWallTilesPerRow + x].isTileSimplexAlive())
                            t.TileSimplexYPos = prevYPos;//row2 only, between alive row1 and row3
                        else if (newYPos > prevYPos)//check against top of lower row
                            t.TileSimplexYPos = prevYPos;
                        else
                            t.TileSimplexYPos = newYPos;

                        //check for destruct
                        if (t.TileSimplexYPos > 9180)
                            GameEngine.handleTileRemoval(5, i, 5, true);
                        // A falling tile that touches the first paddle kills the player. It also
                        // clears every live weak spot below 7020 along with the tile.
                        if (GameEngine.intersects(GameEngine.smPaddle[0], false, 0, t.TileSimplexXPos, t.TileSimplexYPos,
                            t.TileSimplexWidth, t.TileSimplexHeight))
                        {
                            GameEngine.handlePlayerKill();
                            GameEngine.handleTileRemoval(5, i, 5, true);
                            for (int j = 0; j < smNumOfTiles; j++)
                            {
                                Tile tj = GameEngine.smTileVector[j];
                                if (tj.isTileSimplexAlive() && tj.TileSimplexColor == WEAK_SPOT_COLOR && tj.TileSimplexYPos > 7020)
                                    GameEngine.handleTileRemoval(5, j, 5, true);
                            }
                        }
                        prevYPos = t.TileSimplexYPos - 540;
                    }
                }
            }
        }
    }



    //--------------------- CLASSIC ---------------------
    private static int initBossClassic(int a_playfieldIndex)
    {
        smBossWeakTiles = 0;

        GameEngine.loadLevel(Toolkit.getResourceStream(ResourceIDs_Fields.RID_DAT_BOSS_LEVEL), LEVEL_CLASSIC, a_playfieldIndex, 0, 1);
        // Unlike the other bosses, the classic boss takes its tile count from metadata slot 1 and
        // keeps the tile types stored in the layout.
        smNumOfTiles = GameEngine.smLayersMetadata[a_playfieldIndex][1];
        setLayerInfo(a_playfieldIndex, smNumOfTiles);

        for (int i = 0; i < smNumOfTiles; i++)
        {
            Tile t = GameEngine.smTileVector[i];
            int color = t.TileSimplexColor;
            if (color == WEAK_SPOT_COLOR)
                smBossWeakTiles++;
        }

        smMetalBrickTimers = new int[smNumOfTiles];
        return smNumOfTiles;
    }

    private static void classicBossTileDestroyed(int ref_Renamed)
    {
        Tile t = GameEngine.smTileVector[ref_Renamed];
        if (t.TileSimplexType == 3 && t.TileSimplexColor == WEAK_SPOT_COLOR)
            smBossWeakTiles--;

        // A destroyed metal tile (type 5) starts a METAL_TILE_RESPAWN_TIME countdown.
        if (t.TileSimplexType == 5)
            smMetalBrickTimers[ref_Renamed] = METAL_TILE_RESPAWN_TIME;
    }

    private static void updateBossClassic(int dt)
    {
        //only need to check metal bricks for respawning
        for (int i = 0; i < smNumOfTiles; i++)
        {
            Tile t = GameEngine.smTileVector[i];
            int type = t.TileSimplexType;

            // Only metal tiles with a running countdown are touched. When the countdown reaches
            // zero, the tile regains its full hit counter of 3 and is counted back into the
            // layer's slot 2.
            if (type == 5 && smMetalBrickTimers[i] > 0)
            {
                smMetalBrickTimers[i] -= dt;
                if (smMetalBrickTimers[i] <= 0)
                {
                    smMetalBrickTimers[i] = 0;
                    t.TileSimplexCounter = hitCounter(type);
                    t.setTileSimplexAlive();
                    GameEngine.smLayersMetadata[GameEngine.smSOI][2]++;
                }
            }
        }
    }



    //----------------------- HELPERS -------------------------
    private static int hitCounter(int type)
    {
        // Maps a tile type to the value stored in TileSimplexCounter: 1 for type 4, 3 for type 5,
        // 0 for every other type.
        if (type == 4)
            return 1;
        if (type == 5)
            return 3;
        return 0;
    }

    private static void setLayerInfo(int a_playfieldIndex, int numTiles)
    {
        // Overwrites the layer's metadata with fixed values and sets slots 1 and 2 to the boss's
        // total tile count. For critter bosses this includes the critter tiles.
        GameEngine.smLayersMetadata[a_playfieldIndex][0] = 1;
        GameEngine.smLayersMetadata[a_playfieldIndex][4] = 0;
        GameEngine.smLayersMetadata[a_playfieldIndex][7] = 0;
        GameEngine.smLayersMetadata[a_playfieldIndex][5] = 0;
        GameEngine.smLayersMetadata[a_playfieldIndex][6] = 0;
        GameEngine.smLayersMetadata[a_playfieldIndex][3] = 5137;
        GameEngine.smLayersMetadata[a_playfieldIndex][1] = numTiles;
        GameEngine.smLayersMetadata[a_playfieldIndex][2] = numTiles;
    }

    private static void calculateBoundingRect(int[] rect, int tileStart, int tileNum)
    {
        // Starts from the far corner (7200, 9180) and from 0, then widens to fit each tile, dead
        // or alive. With tileNum 0 the result is a negative width and height.
        int minX = 7200;
        int minY = 9180;
        int maxX = 0;
        int maxY = 0;

        for (int i = tileStart; i < tileStart + tileNum; i++)
        {
            Tile t = GameEngine.smTileVector[i];
            minX = Math.Min(minX, t.TileSimplexXPos);
            minY = Math.Min(minY, t.TileSimplexYPos);
            maxX = Math.Max(maxX, t.TileSimplexXPos + t.TileSimplexWidth);
            maxY = Math.Max(maxY, t.TileSimplexYPos + t.TileSimplexHeight);
        }

        rect[HEIGHT] = maxY - minY;
        rect[WIDTH] = maxX - minX;
        rect[POS_X] = minX;
        rect[POS_Y] = minY;
    }

    private static void moveTiles(int start_tile, int num_tiles, int dx, int dy)
    {
        for (int i = start_tile; i < start_tile + num_tiles; i++)
        {
            Tile t = GameEngine.smTileVector[i];

            // Dead tiles keep their old position, so a group whose tiles have been partly
            // destroyed moves only its live tiles.
            if (t.isTileSimplexAlive())
            { //no need to move dead tiles
                int newX = t.TileSimplexXPos + dx;
                int newY = t.TileSimplexYPos + dy;

                t.TileSimplexXPos = newX;
                t.TileSimplexYPos = newY;
            }
        }
    }

    private static void startMotion(int[] motion, int destX, int destY, int speed)
    {
        // The travel time scales with the approximate distance: TOTAL_TIME = 1000 * distance /
        // speed. For example, a distance of 2160 at speed 1080 gives 2000.
        int time = distance(motion[CURRENT_X], destX, motion[CURRENT_Y], destY);

        motion[TIMER] = 0;
        // A zero-length move gets TOTAL_TIME 0, so the next updateMotion call returns true
        // immediately.
        if (time == 0) //if dest == current
        {
            motion[TOTAL_TIME] = 0;
            motion[START_X] = motion[END_X] = motion[CURRENT_X];
            motion[START_Y] = motion[END_Y] = motion[CURRENT_Y];
        }
        else
        {
            motion[TOTAL_TIME] = 1000 * time / speed;

            //new destination
            motion[START_X] = motion[CURRENT_X];
            motion[START_Y] = motion[CURRENT_Y];
            motion[END_X] = destX;
            motion[END_Y] = destY;
        }
    }

    private static bool updateMotion(int[] motion, int dt)
    {
        motion[TIMER] += dt;
        // Arrival snaps current to the end point and returns true. TIMER keeps growing afterwards,
        // so every later call also returns true until startMotion is called again.
        if (motion[TIMER] >= motion[TOTAL_TIME])
        {
            //end of motion, snap to destination
            motion[CURRENT_X] = motion[END_X];
            motion[CURRENT_Y] = motion[END_Y];
            return true;
        }

        // Pass 0 uses the X slots (0, 2, 4) and pass 1 the Y slots (1, 3, 5). An axis whose start
        // equals its end is left untouched.
        for (int i = 0; i < 2; i++)
        { //x and y
            //start, end, and current motion index
            int start;
            if (i == 0)
                start = 0;
            else
                start = 1;
            int end;
            if (i == 0)
                end = 2;
            else
                end = 3;
            int current;
            if (i == 0)
                current = 4;
            else
                current = 5;

            if (motion[start] < motion[end])
            {
                // Multiplies before dividing to keep integer precision, and the Min/Max clamps
                // stop overshoot. For example, start 720, end 2880, timer 500 of 2000 gives 720 +
                // 2160 * 500 / 2000 = 1260.
                motion[current] = motion[start] + (motion[end] - motion[start]) * motion[TIMER] / motion[TOTAL_TIME];
                motion[current] = Math.Min(motion[current], motion[end]);
            }
            else if (motion[start] > motion[end])
            {
                motion[current] = motion[start] - (motion[start] - motion[end]) * motion[TIMER] / motion[TOTAL_TIME];
                motion[current] = Math.Max(motion[current], motion[end]);
            }
        }

        return false;
    }

    //bounding box distance approximation
    public static int distance(int x1, int x2, int y1, int y2)
    {
        // Parameter order is x1, x2, y1, y2, not point by point.
        int dx = Math.Abs(x1 - x2);
        int dy = Math.Abs(y1 - y2);
        int min = Math.Min(dx, dy);
        int max = Math.Max(dx, dy);
        // The shifts sum to min * 53, so the result is max + min * 53 / 128, roughly max + 0.414 *
        // min. For example, dx = 300 and dy = 400 gives 400 + 124 = 524, where the exact distance
        // is 500.
        return max + ((((min << 5) + (min << 4) + (min << 2) + min) >> 7));
    }
}
