using System;
using System.IO;

using evdelix.java.io;



public partial class GameEngine {
/**
 * Reset guns parameters.
 */
private static void resetGuns() {
	smGunActive = false;
	smGunsSoundPlayed = false;
	smGunPowerUpTimer = 0;
	smCurrentBullet = 0;

	for(int i = 0; i < smGunBullets.Length; ++i) {
		smGunBullets[i][3] = (int)POWER_UP_STATE.NONE;
	}

	smGunCannonTimer[0] = 0;
	smGunCannonTimer[1] = 0;
	smGunTriggerTimer[0] = 0;
	smGunTriggerTimer[1] = 30;
}

/** 
 * Ends the unstoppable powerup.
 */
private static void resetUnstoppable() {
	smUnstoppableTime = 0;
	smUnstoppableSoundTimer = 0;
}

/**
 * Ends the big ball powerup.
 */
private static void resetBigBall() {
	smBigBallTimer = 0;
	smBigBallSoundTimer = 0;
}

/**
 * Ends the nuke powerup.
 */
private static void resetNuke() {
	smNukePulsatingTime = 0;
	smNukeState = 0;
	smNukeTimer = 0;
}

/**
 * Restore the paddle size (and position) to the original.
 */
private static void resetPaddleWidth() {
	// The shift keeps the paddle centred: a size of 600 with PADDLE_WIDTH 400 gives left = 100.
	// Both paddles move by the amount computed from paddle 0's size.
	int left = (smPaddle[0][(int)SHARED_VARIABLES.PAD_SIZE] - PADDLE_WIDTH) / 2;
	
	// Correct the position taking in account the paddle is centered
	smPaddle[0][(int)SHARED_VARIABLES.PAD_X] += left;
	smPaddle[0][(int)SHARED_VARIABLES.PAD_SIZE] = PADDLE_WIDTH;
	
	smPaddle[1][(int)SHARED_VARIABLES.PAD_X] += left;
	smPaddle[1][(int)SHARED_VARIABLES.PAD_SIZE] = PADDLE_WIDTH;
	
	smBigPaddleCnt = 0;
	smPaddleSizeChangeTime = 0;
}

	public static void  initPlayfield() {
	}
	
	
 	/**
	 * Initializes the tower mode data structures.
	 * 
	 * @param a_numOfPlayfields - Number of playfields present in the game.
	 */
private static void  initTower(int a_numOfPlayfields) {

	// Outside mode 3 the last playfield is left to the boss, and tile indices start where
	// Boss.initBossPlayfield returns.
	bool aux = (sm_currentGameMode != 3);
	int numRegularPlayfields = aux ? (a_numOfPlayfields - 1) : (a_numOfPlayfields);

	/** Index of the first tile */
	int startingIndex = 0;

	if (aux) {
		startingIndex = Boss.initBossPlayfield(numRegularPlayfields,smUpcomingBoss);
	}

	int numberOfTransparentsPerLevel = Generator.Singleton.Difficulty; 

	// Outside mode 3, a_numOfPlayfields must be at least 2, or the modulo divides by zero.
	int randomLevelToPlace = (sm_currentGameMode == 3)? -1 : Math.Abs(smRand.nextInt()) % numRegularPlayfields;
	
	// Initialises the tower playfields.
	for (int i = 0; i < numRegularPlayfields; ++i) {
		Generator.Singleton.generateLevel(numberOfTransparentsPerLevel, i, startingIndex, i == randomLevelToPlace );
		startingIndex += MAX_TILES_IN_ONE_PLAYFIELD;
	}
	
	if ( randomLevelToPlace >= 0 )
	{
		int minLevel = 0;
		
		// Resulting minLevel: difficulty 2 gives 15-29, 3 gives 30-44, 4 gives 45-59, and any
		// other gives 0-14. The free version uses 0-7 regardless.
		switch ( sm_difficulty )
		{
			case 2: minLevel=15;  break;
			case 3: minLevel=30;  break;
			case 4: minLevel=45; break;
		}
		
		if ( Statics.FREE_IPHONE_VERSION ) {
			minLevel = Math.Abs( smRand.nextInt() ) % 8;
		}
		else {
 			minLevel += Math.Abs( smRand.nextInt() ) % 15;
		}
		
		loadLevel( Toolkit.getResourceStream(ResourceIDs_Fields.RID_DAT_LEVEL), minLevel, a_numOfPlayfields, startingIndex, 3 );
	}
	
	// The theme advances every 5 units of smTowerBaseHeight and wraps, e.g. 27 gives 5 modulo the
	// number of colors.
	VisualEngine.smColorTheme = ((smTowerBaseHeight / 5) % VisualEngine.BACKGROUND_COLORS.Length);
	
	smNumOfPlayfields = a_numOfPlayfields;
}




	/**
	 * Loads a new packfield and sets the initial state.
	 * 
	 * @param a_poi - Playfield of Interest. The playfield which will be loaded in the engine.
	 * @param returnFromBonus - True if the game has returned from a bonus (we don't need to show the next
	 * tutorial or respawn the simplex yet).
	 */
private static void  setPlayfield(int a_poi, bool returnFromBonus) {
	smSOI = a_poi;
	smPlayfieldState = 1;
	
	// In mode 2, levels from NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS on are boss playfields (type
	// 1), matching setupClassicModeLevel.
	if (sm_currentGameMode != 2) {
		smPlayfieldType = smLayersMetadata[smSOI][0];
	} else {
		smPlayfieldType = (sm_currentLevel >= Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS)? 1 : smLayersMetadata[smSOI][0];
	}
	
	// Needs smSOI set first, since initBricks reads smLayersMetadata[smSOI].
	initBricks(returnFromBonus);
	// Boss playfields force boss music; otherwise the current selection stays.
	smSelectedIngameMusic = (smPlayfieldType == 1)? ResourceIDs_Fields.RID_SND_BOSSFIGHT : smSelectedIngameMusic;
}


	/**
	 * Prepares a new layer free of simplex.
	 */
private static void  initBricks(bool returnFromBonus) {
	bool wasSimplexAlive = false;
	int j = smLayersMetadata[smSOI][7];
	int numOfBricks = smLayersMetadata[smSOI][1];
	bool isSimplexInPlayfield = false;
	int simplexIndex = -1;
	
	for (int i = j; i < j + numOfBricks; ++i) {
		Tile tile = smTileVector[i];
		
		tile.TileSimplexState = 0;
		tile.TileSimplexTime = 0;
		
		if (sm_currentGameMode != 2) {
			
			// Outside mode 2, every type-1 tile is revived and added back to the breakable count
			// [2].
			if (tile.TileSimplexType == 1) {
				if (!tile.isTileSimplexAlive()) {
					++smLayersMetadata[smSOI][2];
					tile.setTileSimplexAlive();
					wasSimplexAlive = true;
				}
				isSimplexInPlayfield = true;
				simplexIndex = i;
			}
		}
		// Writing the copy back matters if Tile is a value type.
		smTileVector[i] = tile;
	}
	// Check the playfield has the simplex in it at the beginning.
		if (sm_currentGameMode != 2 && smLayersMetadata[smSOI][2] == 1 ) {
			// This fires when the count is exactly 1 after revival, a tile had to be revived, and
			// this is not a return from a bonus. The last type-1 tile found is then removed at
			// once, the secondary paddle is added, and the playfield enters state 2 with count 0.
			if (isSimplexInPlayfield) {
				if ((wasSimplexAlive) && !returnFromBonus) {
					smTileVector[simplexIndex].killTileSimplex();
					isSimplexInPlayfield = false;
					simplexIndex = -1;
					addSecondaryPaddle();
					
					smPlayfieldState = 2;
					smLayersMetadata[smSOI][2] = 0;
				}
			}
		}
}




	/**
	 * Checks whether the tile given is a placeholder for the given layer coordinates.
	 * 
	 * @param a_index - Layer.
	 * @param a_x - Horizontal position.
	 * @param a_y - Vertical Position.
	 * @return True if the coordinates match a tile's area in the layer or lie outside the borders, false otherwise.
	 */
public static bool  isInsideTileArea(int a_index, int a_x, int a_y) {
	
	// tileArea = (x0 << 24) | (y0 << 16) | (width << 8) | height
	int tileArea = smLayersMetadata[smSOI][3];
	
	// A cell is 360 wide and 540 tall. The playfield is 7200 x 9180, i.e. 20 columns by 17 rows.
	// loadLevel stores (sizeX << 8) | sizeY, which decodes as an area of sizeX by sizeY cells at
	// the layer origin. Edges are inclusive, and any point on or beyond the outer limits counts as
	// inside.
	int x0 = ((tileArea >> 24) & 0xff) * 360;
	int y0 = ((tileArea >> 16) & 0xff) * 540 + smLayersMetadata[smSOI][4];
	int width = ((tileArea >> 8) & 0xff) * 360;
	int height = (tileArea & 0xff) * 540;
	
	// The outer limits are the borders.
	return ((a_x >= x0 && a_x <= (x0 + width) && a_y >= y0 && a_y <= (y0 + height)) || ((a_x <= 0) || (a_x >= 7200) || ((a_y - smLayersMetadata[smSOI][4]) <= 0) || ((a_y - smLayersMetadata[smSOI][4]) >= 9180)));
}

	/**
	 * Obtains the tile id from a position in the collision map.
	 * 
	 * @param a_layer - Layer. NOTE: this parameter is redundant, as the layers in the collision map are
	 * stacked.
	 * @param a_i - I index
	 * @param a_j - J index
	 * @return The tile contained in the row/column of the current layer contained in the collision map.
	 */
		public static int  getTileFromCollisionMap(int a_layer, int a_i, int a_j) {
	// Passes the top-left corner of cell (a_i, a_j).
	return getTileFromCollisionMapXY(a_i* 360, a_j* 540);
}


	/// <summary>
	/// Returns 0 when the tile is destroyed and 1 when one holding is removed. Returns 2 when
	/// nothing changes: a dead tile, or type 2 without a_forcedRemove. Type 2 tiles never lower the
	/// breakable count, and the count never drops below 0.
	/// </summary>
	public static int  removeTile(int a_layer, int a_ref, bool a_forcedRemove, int cause) {
	int returnValue = 2;
	
	Tile tile = smTileVector[a_ref];
	if (tile.isTileSimplexAlive()) {
		
		int holdings = tile.TileSimplexCounter;
		int tileType = tile.TileSimplexType;
		
		// For a rotating tile hit with cause 0, the type comes from its current pattern instead of
		// the stored type.
		if (tile.mRotating && cause == 0) {
			tileType = getTileTypeByPattern(tile);
		}
		
		if ((holdings == 0 && tileType != 2) || a_forcedRemove) {
			
			// Update the amount of breakeable tiles in case a standard tile is broken..
			if (smLayersMetadata[smSOI][2] > 0 && tileType != 2) {
				--smLayersMetadata[smSOI][2];
			}
					
			smTileVector[a_ref].killTileSimplex();
			returnValue = 0;
		} else if (holdings != 0 && tileType != 2) {
			// Decrease the number of holdings
			smTileVector[a_ref].TileSimplexCounter = --holdings;
			returnValue = 1;
		}
	}
	
	return returnValue;
}



	/**
	 * Obtains a reference from a collision id.
	 * 
	 * @param a_element - Collision element.
	 * @return A reference to the tile which has been involved in the collision.
	 */
	public static int getReferenceFromCollisionId(int a_element) {
	// Masking after the shift undoes sign extension, so references up to 0xffff decode unchanged.
	return (a_element >> 16) & 0xffff;
}

	/**
	 * Obtains the type from a collision id.
	 * 
	 * @param a_element - Collision element.
	 * @return The kind of collision had in the given collision id.
	 */
public static int  getTypeFromCollisionId(int a_element) {
	return a_element & 0xffff;
}

	/**
	 * Creates a collision ID.
	 * 
	 * @param a_ref - Tile's reference involved in the collision.
	 * @param a_colType - Element's reference involved in the collision.
	 * @return An integer which contains both references.
	 */
public static int  collisionId(int a_ref, int a_colType) {
	// The reference goes in the upper 16 bits and the type in the lower, e.g. collisionId(5, 7) =
	// 327687. a_colType must fit in 16 bits or it spills into the reference.
	return (a_ref << 16) | a_colType;
}

	public static void  updatePlayfield(int a_deltaTime)
	{
	smGeneralTimer += a_deltaTime;
	// Update the simplex time counter.
	if ( sm250msTick ) {
		// On every 250 ms tick, each live tile's timer counts down to 0. State 1 turns to 2 when
		// the timer reaches 0, and state 2 lasts exactly one tick before returning to 0.
		int brickOffset = smLayersMetadata[smSOI][7];
		int numBricks = smLayersMetadata[smSOI][1];
		for (int i = brickOffset; i < brickOffset + numBricks; ++i) {
			Tile tile = smTileVector[i];
			if (tile.isTileSimplexAlive()) {
				int state = tile.TileSimplexState;
				int time = Math.Max(tile.TileSimplexTime - 1,0);
				bool turnState = (time == 0)?true:false;
				
				tile.TileSimplexTime = time;
				
				switch (state) {
					case 1:
						if (turnState) {
							tile.TileSimplexState = 2;
						}
						break;
					case 2:
						tile.TileSimplexState = 0;
						break;
				}
				smTileVector[i] = tile;
			}
		}
	}
	
	
	// Update the bad guy which destroys the tiles
	switch (smPlayfieldType) {
		// Types 0 and 3 share the arkanoid update. Type 1 runs the boss except in minigame states
		// 9 and 7. Any other type gets only the timers above.
		case 0:
		case 3:
			updateArkanoid(a_deltaTime);
			return;
		case 1:
			if ( ( smMinigameState != 9 ) &&
				 ( smMinigameState != 7 ) ) {
				Boss.updateBoss(a_deltaTime);
			}
			return;
	}
}

	
	/**
	 * Computes the first element in the collision grid of the matrix game.
	 * 
	 * @param x - Horizontal position of the ball.
	 * @param y - Vertical position of the ball.
	 * @return An integer which contains the tile colliding with the ball (upper 16 bits) and the collision
	 * type (lower 16 bits).
	 */
	public static int getTileFromCollisionMapXY(int x, int y) {
	int collisionType = 0;
	
	// Checks run top, bottom, left, right, so a point outside two sides gets the first matching
	// type. Points exactly at 0, 7200 or 9180 still count as inside.
	if (y < 0) {
		collisionType = 3;
	} else if (y > 9180) {
		collisionType = 4;
	} else if (x < 0) {
		collisionType = 1;
	} else {
		
		if (x > 7200) {
			collisionType = 2;
		} else {
			/* Offset for the type of row/column in the matrix of tiles that must
			 * be checked. */
			int brickOffset = smLayersMetadata[smSOI][7]; //1st tile position in the tiles array.
			int tileNum = smLayersMetadata[smSOI][1]; //number of tiles in the current playfield. 
			
			/* Check the collision with regular, indestructible and simplex tiles. */
			for (int i = brickOffset ; i < brickOffset + tileNum; ++i) {
				Tile tile = smTileVector[i];

				if (tile.isTileSimplexAlive()) {
					int tileX = tile.TileSimplexXPos;
					int tileY = tile.TileSimplexYPos;
					int tileXPlusWidth = tileX + tile.TileSimplexWidth;
					int tileYPlusHeight = tileY + tile.TileSimplexHeight;
					if (x >= tileX && x < tileXPlusWidth && y >= tileY && y < tileYPlusHeight) {
						// Size 1 is one cell (5). Size 2 is two cells side by side (6 left, 7
						// right). Size 3 is a 2 x 2 block. Any other size leaves 0 and the scan
						// goes on.
						switch (tile.TileSimplexSize) {
							case 1:
								collisionType = collisionId(i, 5);
								break;
							case 2:
								if (x < (tileX + 360)) {
									collisionType = collisionId(i, 6);
								} else {
									collisionType = collisionId(i, 7);
								}
								break;
							case 3:
						                /* UL - 8, DL - 10, UR - 9, DR - 11 */
								if (x < (tileX + 360)) {
									if (y < (tileY + 540)) {
										collisionType = collisionId(i, 8);
									} else {
										collisionType = collisionId(i, 10);
									}
								} else {
									if (y < (tileY + 540)) {
										collisionType = collisionId(i, 9);
									} else {
										collisionType = collisionId(i, 11);
									}
								}
								break;
						}
						// The first live tile containing the point wins.
						if (collisionType != 0) {
							break;
						}
					}
				}
			}
		}
	}

	return collisionType;
}

	/**
	 * @param a_col - Bundle that contains the collision readings.
	 * @param a_x0 - Horizontal left position of the ball in the previous frame (uncollided) .
	 * @param a_y0 - Vertical top position of the ball in the previous frame (uncollided).
	 * @param a_x1 - Horizontal right position of the ball in the current frame (collided).
	 * @param a_y1 - Vertical bottom position of the ball in current frame (collided).
	 * @return True if a collision has been found, false otherwise.
	 */
public static bool  collides(int[] a_col, int a_x0, int a_y0, int a_x1, int a_y1, bool a_tileAreaCheck) {
	// a_col layout: [0] squared distance from the start, [1]/[2] impact point, [3]/[4] normal
	// (length 360), [5]/[6] lift direction, [7] collision id or -1. a_col may be null to test for
	// a hit only.
	Tile tile;

	int ox0 = a_x0, oy0 = a_y0;
	
	int lastX0 = ox0, lastY0 = oy0;
	
	// Current intermediate point of the trajectory.
	int ilx = ox0, ily = oy0;
	// Next crossings with a horizontal (tx, ty) and a vertical (fx, fy) tile border.
	int tx = ox0, ty = oy0;
	int fx = ox0, fy = oy0;
	
	// Vector from the initial point of the projected line (shadow) to its end.
	int dx = (a_x1 - a_x0), dy = (a_y1 - a_y0);
	
	// These involve steps 1 tile wide/height for the safety checks: horizontal and
	// vertical steps.
	int stepx = ((dx >= 0) ? 360 : -360);
	int stepy = ((dy >= 0) ? 540 : -540);
	
	int tileX0 = 0;
	int tileY0 = 0;
	
	int c = 0, lid = 0;
	int id = 0;

	bool tilecheck, hltile;
	bool collidesWithTile = false;
	bool areaCheckPositive = false;

	// With the area check on, a segment is dismissed without walking when neither end lies in the
	// tile area or beyond the borders. The loop runs once.
	if ( a_tileAreaCheck ) {
		// Check if the ball has been located in the table
		for (int i = 0; i < 1; ++i) {
			if ( isInsideTileArea( i, a_x0, a_y0 ) || isInsideTileArea( 0, a_x1, a_y1 ) ) {
				areaCheckPositive = true;
				break;
			}
		}
		
		if (!areaCheckPositive) {
			return false;
		}
	}

	if (dy != 0) {
		/* Get the first horizontal tile position not overlapping ( ox0, oy0 )
		 * If dy < 0 it goes toward the top these are shadow calculations.
		 */
		ty = getFirstTileBorder(oy0, 540, (dy>0)); /* Order must be kept: 1st y0 */
		tx = (((a_x1-a_x0)*(ty-oy0)) / (a_y1-a_y0)) + ox0; /* 2nd x0 */
	}

	if (dx != 0) {
		/* Get the first vertical tile position not overlapping ( ox0, oy0 )
		 * If dx < 0 it goes toward the left these are shadow calculations.
		 */
		fx = getFirstTileBorder(ox0, 360, (dx>0)); /* 1st x0 */
		fy = (((a_y1-a_y0)*(fx-ox0)) / (a_x1-a_x0)) + oy0; /* 2nd y0 */
	}

	// Walks the segment from one border crossing to the next. At each step it takes the nearer of
	// the next horizontal crossing (tx, ty) and the next vertical crossing (fx, fy). When both are
	// equally near, as at a tile corner, both advance. Example: from (0,0) to (720,1080) both
	// first crossings are (360,540), so that corner is taken once.
	while (ilx != a_x1 || ily != a_y1) {
		// Start from the last intermediate point.
		lastX0 = ilx;
		lastY0 = ily;
		
		tilecheck = hltile = false;

		/* Determine which collision is smallest. */
		if ((dx == 0) || ((dy != 0) && (Math.Abs(ox0 - tx) <= Math.Abs(ox0 - fx) && Math.Abs(oy0 - ty) <= Math.Abs(oy0 - fy)))) {
			ilx = tx;
			ily = ty;
			tilecheck = true;
		}

		if ((dy == 0) || ((dx != 0) && (Math.Abs(ox0 - tx) >= Math.Abs(ox0 - fx) && Math.Abs(oy0 - ty) >= Math.Abs(oy0 - fy)))) {
			ilx = fx;
			ily = fy;
			hltile = true;
		}

		// First tile in the given direction.
		ty = (tilecheck) ? (ty + stepy) : ty;
		// Division by dy is safe here. tilecheck needs dy != 0 unless dx is also 0, and with both
		// 0 the loop never runs. The same holds for dx at the next pair of lines.
		tx = (tilecheck) ? (((a_x1-a_x0)*(ty-oy0)) / (a_y1 - a_y0)) + ox0 : tx;

		// Second tile in the given direction.
		fx = hltile ? (fx + stepx) : fx;
		fy = hltile ? (((a_y1-a_y0)*(fx-ox0)) / (a_x1 - a_x0)) + oy0 : fy;

		// Clamps the last step to the endpoint so the loop ends exactly at (a_x1, a_y1) and no
		// crossing beyond it is probed.
		if (Math.Abs(ilx - ox0) > Math.Abs(a_x1 - a_x0) ||
			Math.Abs(ily - oy0) > Math.Abs(a_y1 - a_y0)) {
			// The intermediate vector is longer than the final vector.
			ilx = a_x1;
			ily = a_y1;
		}

		/* Only one time at most a new tile is horizontal and vertical for the same point. */
		lid = (tilecheck && hltile) ? lastY0 : ily;

		/* Check all the intermediate snapping through the vector: we jump from one border to another. */
		do
		{
			// At a corner crossing the first probe uses the previous row (lastY0) and the second
			// uses the new row, so both cells touching the corner are tested. Otherwise there is
			// one probe at ily.
			c = getTileFromCollisionMapXY(ilx, lid);

			id = getTypeFromCollisionId(c);
			// For border hits (types 1-4) the reference field is 0, so tile 0 is read.
			// tileCollisionCheck adds the offset back, so the impact point is tileX0 + (lastX0 -
			// tileX0) = lastX0.
			tile = smTileVector[getReferenceFromCollisionId(c)];
			tileX0 = tile.TileSimplexXPos;
			tileY0 = tile.TileSimplexYPos;

			// Types 7, 9, 10 and 11 are the right or lower cells of a larger tile. The origin
			// moves to that cell's corner so collidesTileBlocker sees coordinates within one 360 x
			// 540 cell.
			switch (id) {
				case 7:
				case 9:
					tileX0 += 360;
					break;
				case 10:
					tileY0 += 540;
					break;
				case 11:
					tileX0 += 360;
					tileY0 += 540;
					break;
			}

			// Perform the collision check itself only if a tile or border has been found
			if (id != 0 && (id <= 4 || smJumpTimer <= JUMPING_LAND_TIME)) {
				collidesWithTile = tileCollisionCheck(a_col, tileX0, tileY0, lastX0 - tileX0, lastY0 - tileY0, ilx - tileX0, lid - tileY0, id);
			}

			// Save the collision right away.
			if (collidesWithTile && a_col != null) {
				// fx and fy are reused as scratch here, which holds only because the function
				// returns right after.
				fx = a_col[1] - ox0;
				fy = a_col[2] - oy0;
				
				// We need the squared distance, distance2 = x * x + y * y where x = a_data[1] - a_x0; y = a_data[2] - a_y0;
				a_col[0] = fx * fx + fy * fy;
				a_col[7] = c;
				
				break;
			}
			
			if (lid == ily) {
				break;
			}
			lid = ily;

		} while (true);
		
		if (collidesWithTile) {
			return true;
		}
	}

	return false;
}

	/**
	 * Finds the first tile separator in the given coordinate and retrieves it.
	 * @param x - original coordinate.
	 * @param length - length of the tile in the given coordinate.
	 * @param inc - direction in which to search for the next tile border.
	 * @return The first tile separator in the given coordinate.
	 */
	private static int getFirstTileBorder(int x, int length, bool inc) {
	// Zero and negative coordinates have a different result.
	int unitySign = ((x >= 0) ? 1 : -1);
	
	// With length 360: 700 up gives 720, 700 down gives 360, and 720 up gives 720, so a point on a
	// border returns that border. -100 up gives 0 and -100 down gives -360. The sign-dependent
	// branches exist because integer division truncates toward zero.
	return  ((x >= 0 && !inc) || (x < 0 && inc)) ? ((x / length) * length) : ((((x - unitySign) / length) + unitySign) * length);
}


public static int getTileIndex( int x, int length, bool inc ) {
	// With length 360, x = 720 gives 1 when inc and 2 otherwise; -360 gives -2 and -1. A point on
	// a border belongs to the tile on the side it comes from.
	if ( x >= 0 )
		return inc ? ( x - 1 ) / length : x / length;
	else
		return inc ? x / length - 1 : ( x + 1 ) / length - 1;
}
	
	
	

	/**
	 * Converts a playfield's row/column into a world row/column.
	 * In order to perform the conversion an index must be thrown first.
	 * @param a_index - playfield of interest.
	 * @param a_value - local row/column meant to be converted into a world's row/column.
	 * @param a_horizontal - specifies whether the conversion is being performed in a row (horizontal is true)
	 * or a column (horizontal is false)
	 * @return The world's row/column referenced by the given row/column.
	 */
		public static int  playfieldToWorld(int a_index, int a_value, bool a_horizontal) {
	if (!a_horizontal) {
		return smLayersMetadata[a_index][4] + a_value;
	}
	return a_value;
}

	
	/**
	 * Converts a world's row/column value into a playfield's row/column.
	 * @param a_value - local row/column meant to be converted into a playfield's row/column.
	 * @param a_horizontal - specifies whether the conversion is being performed in a row (horizontal is true)
	 * or a column (horizontal is false)
	 * @return The playfield's row/column which contains the given row/column of the world.
	 */
	public static int worldToPlayfield(int a_value, bool a_horizontal) {
	if (!a_horizontal) {
		// 17 rows per playfield: y = 1080 with smSOI = 2 gives row 2 + 34 = 36.
		return (a_value / 540) + smSOI * 17;
	}
	return (a_value / 360);
}


	/**
	 * Performs check and updates for the standard task on an arkanoid game: distrurb player.
	 * @param a_deltaTime - Elapsed time since the last update check (milliseconds).
	 */
	public static void  updateArkanoid(int a_deltaTime)
	{
	// Counts live tiles other than type 2, grouped by size 1-3.
	if (smMixStep && smLayersMetadata[smSOI][2] > 3) { // For the standard tileset we don't want just 2 tiles or less
		int[] tileSizeCounter = new int[] {0,0,0}; /* Small, medium and large */
		int brickOffset = smLayersMetadata[smSOI][7];
		int numBricks = smLayersMetadata[smSOI][1];

		for (int i = brickOffset; i < brickOffset + numBricks; ++i) {
			Tile tile = smTileVector[i];
			if (!tile.isTileSimplexAlive() || tile.TileSimplexType == 2) continue;
			switch (tile.TileSimplexSize) {
				case 1:
					tileSizeCounter[0]++;
					break;
				case 2:
					tileSizeCounter[1]++;
					break;
				case 3:										 
					tileSizeCounter[2]++;
					break;
			}
		}

		/* One small, one medium, one large */
		int category1 = Math.Abs(smRand.nextInt() ) % 3;
		// category2 adds 1 or 2 mod 3, so it always differs from category1. category3 is the
		// remaining one because 0+1+2 = 3; e.g. 0 and 2 sum to 2, leaving 1.
		int category2 = (category1 + (Math.Abs(smRand.nextInt() ) % 2 + 1)) % 3;
  	        /* overload 1, overload 2, keep... */
		int category3 = ((category1 + category2) == 3) ? 0 : ((category1 + category2) == 2) ? 1 : 2;

		/* Random order of swaps */  
		int[] categoryOrder = new int[] {category1 + 1,category2 + 1,category3 + 1};
		
		for (int z = 0; z < categoryOrder.Length; ++z) {
			/* Size of the tile to be swapped */
			int category = tileSizeCounter[categoryOrder[z] - 1];
			// The first size, in random order, with more than 2 such tiles gets one swap and the
			// loop stops, so at most one pair moves per call.
			if (category > 2) {
				/* Select randomly 2 tiles to be swapped */
				int viewPortX = Math.Abs(smRand.nextInt() ) % category;
				// Adding 1..category-2 mod category keeps viewPortY different from viewPortX.
				// category > 2 keeps the modulus nonzero.
				int viewPortY = (viewPortX + (Math.Abs(smRand.nextInt() ) % ( category - 2) + 1)) % category;
				int swap0 = 0;
				int swap1 = 0;

				int k = 0;
				int tileIndex = brickOffset;
				
				for (; tileIndex < brickOffset + numBricks; ++tileIndex) {
					Tile tile = smTileVector[tileIndex];
					
					if (!tile.isTileSimplexAlive() || tile.TileSimplexType == 2 || tile.TileSimplexSize != categoryOrder[z]) continue;
					
					if (viewPortX == k) {
						swap0 = tileIndex;
					} else if (viewPortY == k) {
						swap1 = tileIndex;
					}
					k++;
				}
				/* Swap positions */

				int x0 = smTileVector[swap0].TileSimplexGridXPos;
				int y0 = smTileVector[swap0].TileSimplexGridYPos;

				int x1 = smTileVector[swap1].TileSimplexGridXPos;
				int y1 = smTileVector[swap1].TileSimplexGridYPos;

				smTileVector[swap0].TileSimplexGridXPos = x1;
				smTileVector[swap0].TileSimplexGridYPos = y1;

				smTileVector[swap1].TileSimplexGridXPos = x0;
				smTileVector[swap1].TileSimplexGridYPos = y0;
				break;
			}
		}
	}
}


	/**
	 * Updates the tutorials shown in the game.
	 * 
	 * @param dt - Elapsed milliseconds since last update.
	 */
	private static void  updateTutorial(int dt) {
	smTutorialBoxTimer += dt;

	if (!smTutorialDone[2]) {
		for ( int i = 0 ; i < 3 ; ++i ) {
			if ( VisualEngine.sm_engineState == 1 ) {
				TutorialTextBox = 0;
				TutorialTextBox = 1;
				TutorialTextBox = 2;
			}
		}
	}

	// On-screen tutorials close by themselves after a while, modal ones when requested.
	if (smCurrentTutorial >= 6) {
		// Non-modal tutorials (6 and above) close after 3000 ms and are not marked done. Modal
		// ones close only on smCloseTutorial and are marked done.
		if (smTutorialBoxTimer > 3000) {
			if (smTextBox.State == 1) {
				// Close the on-screen tutorial right away.
				smTextBox.close(FlowHandler_Fields.NO_EVENT);
				smCurrentTutorial = -1;
				smCloseTutorial = false;
			}
		}
	} else {
		if ((smCurrentTutorial >= 0) && smCloseTutorial && (smTextBox.State == 1)) {
			smTextBox.close(FlowHandler_Fields.NO_EVENT);
			smTutorialDone[smCurrentTutorial] = true;
			smCurrentTutorial = -1;
			smCloseTutorial = false;
		}
	}
		
	// Perform the initial check.
	showNextTutorial();
}

	private static bool isModalTutorial(int tutorial) {
	return tutorial < 6;
}
	
	/**
	 * Implements the text box, whose content changes in time according to the tutorial's
	 * state.
	 */
	private static void  showNextTutorial() {
	// A queued tutorial is shown only while the text box is in state 3, one per call, oldest
	// first.
	if (smTextBoxesQueue.size() > 0 && smTextBox.State == 3) {
		int tutorial = smTextBoxesQueue.elementAt(0);
		
		// Also an indication of the next text which must be shown.
		TextBox = tutorial;
		
		smTextBoxesQueue.removeElementAt(0);
		smTutorialBoxTimer = 0;
		smCurrentTutorial = tutorial;
		smCloseTutorial = false;
	}
}
	
	/**
	 * Loads the textbox resources.
	 */
		public static void  initTextBox() {
	smTextBox = new MenusTextbox();
	smTextBox.X = JUMPING_LAND_TIME;	
	smTextBox.Y = GUN_FIRING_PERIOD;
	
	smTextBox.Width = 280;
	smTextBox.setHeight(160);
	
	// unchecked is needed because the literal exceeds int.MaxValue.
	smTextBox.Color = unchecked((int)0xA600084A);
	smTextBox.Sprite = ResourceManager.getAnimation(OBJ_JUMP);

	// Main text
	smTextBoxText = new MenusTextField();
	smTextBoxText.X = 0;
	smTextBoxText.Y = 0;
	smTextBoxText.Width = smTextBox.Width;
	smTextBoxText.setHeight(160);
	smTextBoxText.Font = Game.smTextImageFont;
	smTextBoxText.Text = "";
	smTextBoxText.setAlignment(17);
	smTextBox.addComponent(smTextBoxText);
	
	// Touch text
	smTextBoxTouchHereText = new MenusTextField();
	smTextBoxTouchHereText.X = 0;
	smTextBoxTouchHereText.Y = 0; 
	smTextBoxTouchHereText.Width = smTextBox.Width;
	smTextBoxTouchHereText.setHeight(0);
	smTextBoxTouchHereText.Font = Game.smAIFont;
	smTextBoxTouchHereText.Text = "";
	smTextBoxTouchHereText.setAlignment(EVENT_DESTRUCTION_PADDLE);
	smTextBox.addComponent(smTextBoxTouchHereText);
}
	
	
	/**
	 * Perform general settings in the data structure in which tile/border/game extremity collisions
	 * are encoded.
	 * @param a_col - data structure which contains the information of any collision.
	 * @param dist2 - squared distance between ball's trajectory start point to collision point.
	 * @param impx - x coordinate at which the collision is taking place.
	 * @param impy - y coordinate at which the collision is taking place.
	 * @param normx - x coordinate of the vector normal to collision impact.
	 * @param normy - y coordinate of the vector normal to collision impact.
	 * @param liftx - x direction for unstopping the ball.
	 * @param lifty - y direction for unstopping the ball.
	 */
	private static void  setCollisionInfo(int[] a_col, int dist2, int impx, int impy, int normx, int normy, int liftx, int lifty) {
	if (a_col != null) {
		a_col[0] = dist2;
		a_col[1] = impx;
		a_col[2] = impy;
		a_col[3] = normx;
		a_col[4] = normy;
		a_col[5] = liftx;
		a_col[6] = lifty;
		a_col[7] = -1;
	}
}

	/**
	 * Provides the collision value obtained after performing the check against a tile's subcomponent.
	 * @param a_col - bundle of data that will return the collision data.
	 * @param a_tx - x coordinate of the tile in which collision is being checked for.
	 * @param a_ty - y coordinate of the tile in which collision is being checked for.
	 * @param a_x0 - ball animation old x coordinate.
	 * @param a_y0 - ball animation old y coordinate.
	 * @param a_x1 - ball animation new x coordinate.
	 * @param a_y1 - ball animation new y coordinate.
	 * @param a_tt - the kind of tile check will be one of the listed tile check constants in this class.
	 * @return True if a collision has been found, false if otherwise.
	 */
	public static bool tileCollisionCheck(int[] a_col, int a_tx, int a_ty, int a_x0, int a_y0, int a_x1, int a_y1, int a_tt) {
	bool check = true;

	// Coordinates are relative to the cell corner (a_tx, a_ty). Borders always report a hit at the
	// old point, with a normal of length 360 pointing back into the field and a unit lift. Types
	// 5-11 pass which faces of the cell are exposed; e.g. 6, the left half of a wide tile, has no
	// right face.
	switch (a_tt) {
		case 0:
			return false;
		/* Tile borders: */
		case 3:
			setCollisionInfo(a_col, 0, a_tx + a_x0, a_ty + a_y0, 0,360, 0, 1);
			break;
		case 4:
			setCollisionInfo(a_col, 0, a_tx + a_x0, a_ty + a_y0, 0, -360, 0, -1);
			break;
		case 1:
			setCollisionInfo(a_col, 0, a_tx + a_x0, a_ty + a_y0, 360, 0, 1, 0);
			break;
		case 2:
			setCollisionInfo(a_col, 0, a_tx + a_x0, a_ty + a_y0, -360, 0, -1, 0);
			break;			
		/* Blockers: */
		case 5:
			check = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, true, true, true, true);
			break;
		case 6:
			check = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, true, false, true, true);
			break;
		case 7:
			check = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, false, true, true, true);
			break;			
		case 8:
			check = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, true, false, true, false);
			break;
		case 9:
			check = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, false, true, true, false);
			break;
		case 10:
			check = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, true, false, false, true);
			break;
		case 11:
			check = collidesTileBlocker(a_col, a_tx, a_ty, a_x0, a_y0, a_x1, a_y1, false, true, false, true);
			break;
	}

	return check;
}

	/**
	 * Explodes all the collision cases for the tile blockers in the game.
	 */
	public static bool collidesTileBlocker(int[] a_col, int a_tx, int a_ty, int a_x0, int a_y0, int a_x1, int a_y1, bool a_left, bool a_right, bool a_top, bool a_bottom) {
	bool check = true;
	int lrliftx = 0;
	int tbliftx = 0;

	// With no motion along an axis, that axis's faces cannot be struck.
	if (a_x0 == a_x1) {
		a_left = a_right = false;
	}

	if (a_y0 == a_y1) {
		a_top = a_bottom = false;
	}

	// Only one face is reported, tested left, right, top, bottom in that order. The old point must
	// be on or outside that face, e.g. a_x0 <= 0 for the left one.
	if (a_left && a_x0 <= 0) {
		lrliftx = -1;
	} else if (a_right && a_x0 >= 360) {
		lrliftx = 1;
	} else if (a_top && a_y0 <= 0) {
		tbliftx = -1;
	} else if (a_bottom && a_y0 >= 540) {
		tbliftx = 1;
	} else {
		check = false;
	}

	if (check) {
		setCollisionInfo(a_col, 0, a_tx + a_x0, a_ty + a_y0, (lrliftx * 360), (tbliftx * 360), lrliftx, tbliftx);
	}
	
	return check;
}
	
	/********** MATHEMATICS **********/
	
	public static void  initMathematics() {
	int v = 0;
	int acc = OBJ_TYPE_PADDLE;

	// The table is built only once. The power-up settings below are reset on every call.
	if (smSinTable == null) {
		smSinTable = new int[SIN_TABLE_SIZE];
		for (int n = 0; n < SIN_TABLE_SIZE; n++) {

			smSinTable[n] = v;

			// Integer rotation: v and acc trace a sine and a cosine with amplitude near the
			// starting acc value. Each entry advances about 50/4096 ≈ 0.0122 radians, so one full
			// turn takes about 512 entries. The multiply happens before the shift.
			acc -= v *50 >> 12;
			v += acc * 50 >> 12;
		}
	}
	
	smTotalPowerupProbability = 0;
	sm_difficulty = 1;
	
	POWERUP_PROBABILITIES[0] = Tuner.PROBABILITY_SLOW_DOWN;
	POWERUP_PROBABILITIES[1] = Tuner.PROBABILITY_SPEED_UP;		
	POWERUP_PROBABILITIES[2] = Tuner.PROBABILITY_MULTI_BALL;
	POWERUP_PROBABILITIES[3] = Tuner.PROBABILITY_MAGNET;	
	POWERUP_PROBABILITIES[4] = Tuner.PROBABILITY_LASER;
	POWERUP_PROBABILITIES[5] = Tuner.PROBABILITY_MINE;   
	POWERUP_PROBABILITIES[6] = Tuner.PROBABILITY_NUKE;
	POWERUP_PROBABILITIES[7] = Tuner.PROBABILITY_SMART_BOMB;
	POWERUP_PROBABILITIES[8] = NULL_PROBABILITY;		
	POWERUP_PROBABILITIES[9] = NULL_PROBABILITY;		
	POWERUP_PROBABILITIES[10] = Tuner.PROBABILITY_UNSTOPPABLE;	
	POWERUP_PROBABILITIES[11] = Tuner.PROBABILITY_ROCKET;
	POWERUP_PROBABILITIES[12] = Tuner.PROBABILITY_GRENADE;	
	POWERUP_PROBABILITIES[13] = Tuner.PROBABILITY_GUNS;	
	POWERUP_PROBABILITIES[14] =  Tuner.PROBABILITY_MIX;
	POWERUP_PROBABILITIES[15] =  Tuner.PROBABILITY_2X;
	POWERUP_PROBABILITIES[16] =  Tuner.PROBABILITY_4X;
	POWERUP_PROBABILITIES[17] =  Tuner.PROBABILITY_BIG_PADDLE;
	POWERUP_PROBABILITIES[18] =  Tuner.PROBABILITY_SMALL_PADDLE;
	POWERUP_PROBABILITIES[OBJ_EXTRA_LIFE] =  Tuner.PROBABILITY_EXTRA_LIFE;	
	POWERUP_PROBABILITIES[20] =  Tuner.PROBABILITY_MIRROR;
	POWERUP_PROBABILITIES[OBJ_RANDOM] =  Tuner.PROBABILITY_RANDOM; 
	
	POWERUP_PROBABILITIES[OBJ_EMPTY] = NULL_PROBABILITY;		
	POWERUP_PROBABILITIES[OBJ_JUMP] = Tuner.PROBABILITY_JUMP;
	POWERUP_PROBABILITIES[OBJ_VISIONTWIST] = Tuner.PROBABILITY_VISIONTWIST;
	POWERUP_PROBABILITIES[25] = Tuner.PROBABILITY_NEARVISION;
	POWERUP_PROBABILITIES[OBJ_BIG_BALL] = Tuner.PROBABILITY_BIG_BALL;

	for (int k = 0; k < POWERUP_PROBABILITIES.Length; ++k) {
		// sm_difficulty was just set to 1, so the total sums the first column of each row.
		smTotalPowerupProbability += (POWERUP_PROBABILITIES[k][sm_difficulty - 1]);
	}
}

	/**
	 * Psudorandom number generator.
	 * @return A random integer.
	 */
	public static int  rand() {
	// Linear congruential step. The product wraps on overflow in an unchecked context, so the
	// result can be negative.
	m_rnd = RANDOM_COEFF * m_rnd + RANDOM_COEFF;
	return m_rnd;
}

	/**
	 * Sine calculator.
	 * @param angle - sine's vertex.
	 * @return the sine of the angle substracting cycles of 2PI because the sine has a period of 2PI.
	 * We substract the amount of times 360 enters in the angle.
	 */
	public static int getSin(int angle) {
	// The mask wraps any angle, negative ones included, as long as SIN_TABLE_SIZE is a power of
	// two and SIN_MASK is one less.
	return smSinTable[angle & SIN_MASK];
}
	
	/**
	 * Cosine calculator.
	 * @param angle - cosine's vertext
	 * @return he cosine of the angle substracting cycles of 2PI because the sine has a period of 2PI.
	 * We substract the amount of times 360 enters in the angle.
	 */
	public static int getCos(int angle) {
	// Reads 128 entries ahead, a quarter turn at 512 entries per turn, which turns the sine into a
	// cosine.
	return smSinTable[(angle + 128) & SIN_MASK];
}

	/**
	 * Calculates the sqare root of a given number.
	 * 
	 * @param a_r - Value to be operated.
	 * @return - Square root of the given number.
	 */
public static int  sqrt(int a_r) {
	int i;
	int a;
	int q = 0;
	// Bit-by-bit integer square root. i walks the even powers of two from 1 << 28 down to 1, and
	// the result is floored, e.g. sqrt(10) = 3. Negative input returns 0.
	for(i = 1 << 0x1C; i > 0; i >>= 2) {
		a = q + i;
		q >>= 1;
		if( a <= a_r ) {
			a_r -= a;
			q += i;
		}
	}
	
	return q;
}

/**
 * Takes the dot product of two given vectors.
 * 
 * @param x0 - Value x of the first vector.
 * @param y0 - Value y of the first vector.
 * @param x1 - Value x of the second vector.
 * @param y1 - Value y of the second vector.
 * @return Dot product.
 */
private static int dot(int x0, int y0, int x1, int y1) {
	// Normals in a_col have length 360, so dividing by 360 gives the projection in world units:
	// dot(100, 0, 360, 0) = 100.
	return ((x0 * x1 + y0 * y1)/360);
}

//Intersection of a vertical Line.
private static  bool  intersectsVertical(int x1, int y1, int x2, int y2, int z, int w1, int w2) {
	int xa = Math.Min(x1, x2);
	int xb = Math.Max(x1, x2);
	
	// Only a strict crossing counts. An end lying on z, or a segment parallel to the line (xa ==
	// xb), returns false, which also keeps x2 - x1 nonzero for the division.
	if (xb <= z || xa >= z || xa == xb)	{
		return false;
	}

	int y3 = y1 + ((y2 - y1) * (z - x1) / (x2 - x1));

	return (y3 > Math.Min(w1, w2) && y3 < Math.Max(w1, w2));
}

// Intersection with a horizontal line
private static bool intersectsHorizontal(int x1, int y1, int x2, int y2, int z1, int z2, int w) {
	int ya = Math.Min(y1, y2);
	int yb = Math.Max(y1, y2);

	// yb > w && ya < w
	if (yb <= w || ya >= w || ya == yb) {
		return false;
	}

	int x3 = x1 + ((x2 - x1) * (w - y1) / (y2 - y1));
						
	return (x3 > Math.Min(z1, z2) && x3 < Math.Max(z1, z2));
}
	
/**
 * Initializes the resources needed to start a new single-player classic game.
 */
	public static void  setupClassicModeLevel(int levelIndex) {
	if (levelIndex < Tuner.NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_BOSS) {
			loadLevel( Toolkit.getResourceStream( ResourceIDs_Fields.RID_DAT_LEVEL ), levelIndex, 0, 0, 0);
	} else {
		Boss.initBossPlayfield(0, 6);
	}
}


/**
 * Loads and releases a Bricks file from the dat format into the engine.
 * 
 * @param dis - Stream with the level data.
 * @param levelIndex - Index of the level inside the data file.
 * @param playfield - Playfield in which the level is loaded.
 * @param offset - First position of the level's tiles in the tiles array.
 * @param levelType - Kind of level being loaded.
 */
	public static void  loadLevel(DataInputStream dis, int levelIndex, int playfield, int offset, int levelType) {
	int loadingIndex = 0;

	// An IOException ends loading without notice. Tiles and metadata written before it remain.
	try {
			dis.read();
		// Header: one skipped byte, then a 4-byte offset per level. The chosen offset is skipped
		// from just after its entry.
		dis.skip(levelIndex << 2);

		int levelOffset = dis.readInt();				
		dis.skip(levelOffset);
		
		int sizeX = dis.read();
		int sizeY = dis.read();
		
		int k = 0;
		int numSimplexTiles = 0;
		
		int s, a, b;
		for (int y = 0; y < sizeY; ++y) {
			for (int x = 0; x < sizeX; ++x) {
				s = dis.readByte();
				
				if (s > 0) {
					// A cell byte s > 0 encodes d = ((s - 1) % 3) + 1 and group (s - 1) / 3; e.g.
					// s = 11 gives d = 2, group 3. Groups 0-4 count toward the breakable total,
					// group 5 makes a tile that does not, and higher groups leave the cell empty.
					int d = ((s - 1) % 3) + 1;

					a = (s - 1) / 3;
					b = a; 
					switch( a ) {
						case 0: 
						case 1: 
						case 2:
							a = 3; 
							numSimplexTiles++;
							break;
						case 3: 
							a = 4; 
							numSimplexTiles++;
							break;	
						case 4: 
							a = 5; 
							numSimplexTiles++;
							break;	
						case 5: 
							a = 2; 
							break;
						default: continue;
					}
					
					smTileVector[offset + loadingIndex] = new Tile();
					smTileVector[offset + loadingIndex].encodeTileSimplexStatus(d, a, b, 0, 0, x, y);
					loadingIndex++;		
				}
			}
		}
		
		int playfieldType;
		
		/* Towers and Classical modes are compatible */
		if (levelType == 3 ) {
			playfieldType = 3;
		} else {
			playfieldType = 0;
		}
				
		smLayersMetadata[playfield][0] = playfieldType; // Layer type.
		smLayersMetadata[playfield][1] = loadingIndex; /* Number of tiles in the playfield: standard and simplex */
		smLayersMetadata[playfield][2] = numSimplexTiles; // Number of simplex tiles.
		smLayersMetadata[playfield][4] = 0;  // Offset translation of the layer.
		smLayersMetadata[playfield][7] = offset; // Beginning of the tiles from this layer in the matrix of tiles.
		smLayersMetadata[playfield][3] = (sizeX << 8) | sizeY;
		
		short numPowerUps = (short)dis.readShort();
		
		for (k = 0; k < numPowerUps; ++k) {
			int puId = dis.read();
			
			if (puId == 0) {
				VisualEngine.sm_currentColorProfile = dis.read();
				if (levelType != 2 ) {
					int numPowerUpsInLevel = dis.read();
					int[] powerups = (levelType == 1) ? sm_possiblePowerUpsBoss : sm_possiblePowerUps;
										
					int currentNumOfPowerUps = 0;
					for (int j = 0; j < numPowerUpsInLevel; ++j) {
						int availablePowerUp = dis.read();
						if ( POWERUP_AVAILABLE[availablePowerUp] ) {
							powerups[currentNumOfPowerUps] = availablePowerUp;
							currentNumOfPowerUps++;
						}
					}
					
					// With no available power-up, the list falls back to 10, the index given
					// PROBABILITY_UNSTOPPABLE in initMathematics.
					if (currentNumOfPowerUps == 0) {
						powerups[currentNumOfPowerUps++] = 10;
					}
					
					numPowerUpsInLevel = currentNumOfPowerUps;
					
					if (levelType == 1) {
						sm_numOfPowerUpsBoss = numPowerUpsInLevel;
					} else {
						sm_numOfPowerUps = numPowerUpsInLevel;
					}
					
					smTile1ShowingDuration = dis.readShort();
					smTile2ShowingDuration = dis.readShort();
					
					int numRotatingTiles = dis.read();
					for (int r = 0; r < numRotatingTiles; ++r) {
						int patternId = dis.read();
						int tileId = dis.readShort();
						
						setRotationPattern(patternId, tileId, playfield);
					}
				}
			}
		}
		
		dis.close();
	} catch (System.IO.IOException) {
	}
}

	/********** SOUND***********/

	/**
	 * Plays the desired effect.
	 * @param rid - id of the effect.
	 */
public static void playSoundFx(int rid) {
	Toolkit.playSoundEffect(rid, 1);
}
	
	
	// Resets all score and stats for revolution mode
	public static void  resetRevolution() {
	// Reset all score on game restart
	sm_ultimateModeScore = 0; 
	sm_ultimateModeCurrentBrokenBricks = 0;
	sm_ultimateModeLives = 5;
	sm_lastFailedLevel = 0;
	sm_ultimateModeTowerBaseHeight = 0; //reset to 0 when we play from the menu
	smPlayerRating = 0; // reset levels achieved on play
}
	
/***
 * Checks if the player continues a Revolution tournament.
 *  
 * @return - true if the player cant continue as hasnt lost a revolution tournament.
 */
	public static bool noContinueRevolution() {
	
	// True when there is no score to carry on or no lives are left.
	return ( (sm_ultimateModeScore == 0)||(sm_ultimateModeLives <= 0) );
}
	
	
}
