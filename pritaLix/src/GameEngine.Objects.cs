/*
 * Creates, moves and collides the game objects. Paddles, balls and power-up boxes are each a plain
 * int array, and setObject lays out its slots: type, state, substate, timer, position, velocity,
 * radius, box size and collision results. Touch and accelerometer handlers only set static flags
 * such as smDragX, smPressFromDrag, smLastKeyPressed and accelAngle. updatePaddle reads those
 * flags once per update and consumes some of them. The collides overloads sweep a ball against
 * boxes and leave the nearest hit in slots 16 onward, and updateBall then bounces, holds or places
 * the ball from that data. Ball launch speed comes from smBallSpeed, so setBallSpeed must run
 * before giveImpulse for a launch to move.
 */
using System;

public partial class GameEngine
{
    /**
     * Adds the secondary paddle
     */

    public static void addSecondaryPaddle()
    {

        // Switches paddle 1 on with state 1. It copies paddle 0's x, velocity and the radius,
        // width and height slots, and places it 540 past the y held in entry 4 of the current
        // layer's metadata.
        setObject(smPaddle[1], OBJ_TYPE_PADDLE, 1, 0,
            smPaddle[0][4], (smLayersMetadata[smSOI][4] + 540), smPaddle[0][6], 0,
            smPaddle[0][13], smPaddle[0][14], smPaddle[0][15]);
    }

    // Initialize the position and default state of all the game objects
    private static void initObjects(int a_poi, bool a_initPowerUpBox)
    {
        // Objects initial values
        setObject(smPaddle[0], OBJ_TYPE_PADDLE, 1, 0,
            2775, 8640, 0, 0,
            0, PADDLE_WIDTH, 330);

        // Paddle 1 starts in state 0 until addSecondaryPaddle sets state 1.
        // isObjectInRestrictedArea's callers test that state to decide whether the top row counts.
        setObject(smPaddle[1], OBJ_TYPE_PADDLE, 0, 0,
            smPaddle[0][4], 540, smPaddle[0][6], 0,
            0, PADDLE_WIDTH, 330);

        // All three balls start centred on paddle 0 (x = 2775 + PADDLE_WIDTH / 2). Only ball 0
        // gets state 18, which updateBall treats as riding the paddle until launch; state 0 balls
        // are skipped by updateBallSpeed.
        for (int i = 0; i < 3; i++)
        {
            int state = i == 0 ? 18 : 0;
            setObject(smBalls[i], OBJ_TYPE_BALL, state, 0,
                smPaddle[0][4] + smPaddle[0][14] / 2, 8505, 0, 0,
                BALL_RADIUS, 390, 390);
            smHasGrenade[i] = false;
        }

        // If power-up 12 sits in any of the four collected slots, ball 0 starts already carrying a
        // grenade.
        if (isPowerupCollected(12))
        {
            smHasGrenade[0] = true;
        }

        // Boxes are reset only when the caller asks, so a re-init can leave live boxes untouched.
        if (a_initPowerUpBox)
        {
            // power up boxes
            for (int i = 0; i < 2; i++)
            {
                setObject(smBoxes[i], OBJ_TYPE_POWER_UP_BOX, 0, 0,
                    0, 0, 0, 0,
                    0, POWER_UP_BOX_WIDTH, 330);
            }
        }
    }

    // Helper methods

    private static void setRotationPattern(int pattern, int row, int playfield)
    {
        // A layer's tiles form one contiguous run in smTileVector: metadata entry 7 gives the
        // start and entry 1 gives the count.
        int tilesNum = smLayersMetadata[playfield][1];
        int tilesOfs = smLayersMetadata[playfield][7];

        // Every offset is a fraction of w. Stored in mTimeIncrease, it shifts the tile's phase in
        // getTileTimerByPattern, so the tiles of one row flip at staggered times.
        int w = smTile1ShowingDuration;
        for (int i = tilesOfs; i < tilesOfs + tilesNum; i++)
        {
            Tile tile = smTileVector[i];
            int c = tile.TileSimplexGridXPos;
            int r = tile.TileSimplexGridYPos;
            if (r == row)
            {	// Current tile row number of the simplex level layer
                tile.mRotating = true;
                if (pattern == 1)
                {
                    // c * 4 / 20 groups columns in fives (c 0..4 gives 0, 5..9 gives 1, 10..14
                    // gives 2). With w = 1000 and c = 7, pattern 1 yields 1000 * 1 / 2 = 500.
                    tile.mTimeIncrease = w * (c * 4 / 20) / 2;
                }
                else if (pattern == 2)
                {
                    // Same column grouping in quarter steps, so c = 12 with w = 1000 gives 1000 *
                    // 2 / 4 = 500.
                    tile.mTimeIncrease = w * (c * 4 / 20) / 4;
                }
                else if (pattern == 3)
                {
                    // Runs pattern 2 backwards from w: c = 2 gives 1000 and c = 12 gives 500 when
                    // w = 1000.
                    tile.mTimeIncrease = w - w * (c * 4 / 20) / 4;
                }
                else if (pattern == 4)
                {
                    // Columns at or past 10 are folded back via OBJ_EXTRA_LIFE - j. j / 2 * 2 then
                    // rounds down to even, so j = 4 and j = 5 both give |10 - 4| = 6 and an offset
                    // of 6w / 8.
                    int j = c;
                    if (j >= 10)
                    {
                        j = OBJ_EXTRA_LIFE - j;
                    }
                    tile.mTimeIncrease = w * Math.Abs(10 - j / 2 * 2) / 8;
                }
            }
        }
    }

    /// <summary>
    /// Reports type 2 during the part of each cycle at or past smTile1ShowingDuration, and the
    /// tile's own simplex type before that. updateBall always bounces off a tile that reads as type
    /// 2.
    /// </summary>
    public static int getTileTypeByPattern(Tile tile)
    {
        if (getTileTimerByPattern(tile) >= smTile1ShowingDuration)
        {
            return 2;
        }

        return tile.TileSimplexType;
    }

    public static int getTileTimerByPattern(Tile tile)
    {
        // Each tile runs on the shared general timer, shifted by its own offset from
        // setRotationPattern.
        int time = smGeneralTimer + tile.mTimeIncrease;

        if (tile.mReverse)
        {
            // Reverse tiles use a triangle wave over twice the period, rising to the period and
            // falling back. With durations 300 and 200, cycle = 1000 and time 700 gives 500 - |500
            // - 700| = 300, which reaches tile1 and so reads as type 2. A non-reverse tile at time
            // 700 gives 700 % 500 = 200 and keeps its own type.
            int cycle = 2 * (smTile1ShowingDuration + smTile2ShowingDuration);
            return (cycle / 2) - Math.Abs((cycle / 2) - (time % cycle));
        }
        else
        {
            return time % (smTile1ShowingDuration + smTile2ShowingDuration);
        }
    }

    /// <summary>
    /// Picks a base speed step from the game mode and, for modes 1 and 3, the difficulty. Any other
    /// mode leaves a = 0, so smBallSpeed becomes 0 and giveImpulse produces no motion.
    /// </summary>
    private static void setBallSpeed()
    {
        int a = 0;
        if (sm_currentGameMode == 2)
        {
            a = 15;
        }
        else if (sm_currentGameMode == 1)
        {
            a = (sm_difficulty == 1) ? (12) :
                (sm_difficulty == 2) ? (13) :
                (sm_difficulty == 3) ? (14) :
                16;
        }
        else if (sm_currentGameMode == 3)
        {
            a = (sm_difficulty == 1) ? (13) :
                (sm_difficulty == 2) ? (14) :
                15;
        }
        // Scales the step by 360. For example, mode 1 at difficulty 2 gives a = 13 and smBallSpeed
        // = 4680 once the JUMPING_LAND_TIME multiply and divide cancel.
        smBallSpeed = a * 360 * JUMPING_LAND_TIME / JUMPING_LAND_TIME;
    }

    /// <summary>
    /// Writes the shared object layout: 0 type, 1 state, 2 substate, 3 timer, 4/5 position, 6/7
    /// velocity, 13 radius, 14/15 box width and height. Slot 16 holds the pending collision
    /// distance.
    /// </summary>
    public static void setObject(int[] a_obj, int a_type, int a_state, int a_subState,
                                                int a_x, int a_y, int a_vx, int a_vy,
                                                int a_r, int a_colWidth, int a_colHeight)
    {
        a_obj[0] = a_type;
        a_obj[1] = a_state;
        a_obj[2] = a_subState;
        // The timer slot restarts at 0. updatePowerUpBox uses it as the box's age, and paddle
        // state 2 uses it as its wait time.
        a_obj[3] = 0;
        a_obj[4] = a_x;
        a_obj[5] = a_y;
        a_obj[6] = a_vx;
        a_obj[7] = a_vy;
        // Slot 9 holds a paddle's previous x, or a held ball's offset from the paddle, so both are
        // cleared here.
        a_obj[9] = 0;
        a_obj[8] = 0;
        a_obj[13] = a_r;
        a_obj[14] = a_colWidth;
        a_obj[15] = a_colHeight;
        // -1 marks no pending collision. updateBall checks this value before applying a bounce.
        a_obj[16] = -1;
    }

    // Gives ball impulse in a random direction
    public static void giveImpulse(int[] a_obj)
    {
        // |rand| % 199 is 0..198, which / 8 turns into 0..24, so angle ranges over 128..152.
        int angle = (Math.Abs(smRand.nextInt()) % 199) / 8 + 128;
        // Angle 128 is looked up as 127. Shifting left 4 then right 8 divides the table value by
        // 16 before it scales the speed.
        int sin = (getSin(angle == 128 ? 127 : angle) << 4) >> 8;
        int cos = (getCos(angle == 128 ? 127 : angle) << 4) >> 8;

        // Vertical velocity is negated and both products are shifted right 11, so the launch speed
        // is smBallSpeed * smBallSpeedScaleFactor scaled by the trig values.
        a_obj[7] = (-smBallSpeed * smBallSpeedScaleFactor * sin) >> 11;
        a_obj[6] = (smBallSpeed * smBallSpeedScaleFactor * cos) >> 11;
    }

    // Reset the time since last recorded game timer (used to calculate delta time of the game loop)
    public static void resetGameTimer()
    {
        WelbeTixMIDlet.Instance.resetTimer();
        // Ticks are 100 ns units, so dividing by 10000 gives milliseconds. The subtracted constant
        // only moves the origin, and later deltas against smPrevTime are unaffected by it.
        smPrevTime = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
    }

    // PointerEvent handling
    // x: pointer x position
    // y: pointer y position
    // eventType: event type (0: pressed, 1: released, 2: dragged)
    public static void pointerEventOccurred(int x, int y, int eventType)
    {
        // While a modal tutorial's text box is shown, every other touch is ignored. Only a press
        // inside the box, edges included, requests closing it.
        if (smTextBox.State == 1 && isModalTutorial(smCurrentTutorial))
        {
            // Handle touch only for tutorial dialog.
            if (eventType == 0 && x >= smTextBox.X && x <= (smTextBox.X + smTextBox.Width)
                && y >= smTextBox.Y && y <= (smTextBox.Y + smTextBox.getHeight()))
                smCloseTutorial = true;
        }
        else
        {
            if (eventType == 0)
            {
                // A press strictly inside this fixed rectangle requests next action 4.
                if (x > 190 && x < 290 && y > 70 && y < 210)
                {
                    // Touch start button.
                    smNextAction = 4;
                }

                // Each occupied slot (value 0 or more) has a 56-pixel icon.
                // ACTIVATED_POWER_UP_POSITIONS holds x,y pairs, so slot idx reads entries 2 * idx
                // and 2 * idx + 1.
                for (int idx = 0; idx < 4; idx++)
                {
                    if (smPowerupsForActivation[idx] >= 0)
                    {
                        // Powerup for activation.
                        int pwSize = 56;
                        int pwPosX = VisualEngine.ACTIVATED_POWER_UP_POSITIONS[idx << 1];
                        int pwPosY = VisualEngine.ACTIVATED_POWER_UP_POSITIONS[(idx << 1) + 1];
                        if (x > pwPosX && x < (pwPosX + pwSize) && y > pwPosY && y < (pwPosY + pwSize))
                        {
                            // Touch on activation PW image for sidepanel.
                            smActivatePowerUp[idx] = true;
                            playSoundFx(ResourceIDs_Fields.RID_SND_HUD_CLICK);
                        }
                    }
                }
                // Every press clears the last arrow first. The arrow zone checks below may set it
                // again in the same call.
                smLastKeyPressed = LAST_KEY_PRESSED_NONE;
            }

            // Touch the left and right arrays buttons.
            if (eventType == 0)
            {
                // Three zones share the bottom strip. An 85-pixel square at each lower corner,
                // above the ARROW_Y_OFFSET band, acts as an arrow, and a press in the band beneath
                // acts as the action key. Bounds are exclusive, so x = 0 hits neither arrow.
                if (x > 0 && x < 85 && y > (smScreenHeight - ARROW_Y_OFFSET - 85)
                    && y < (smScreenHeight - ARROW_Y_OFFSET))
                {
                    smLastKeyPressed = LAST_KEY_PRESSED_LEFT;
                    playSoundFx(ResourceIDs_Fields.RID_SND_HUD_CLICK);
                }
                else if (x > (smScreenWidth - 85) && x < smScreenWidth && y > (smScreenHeight - ARROW_Y_OFFSET - 85)
                    && y < (smScreenHeight - ARROW_Y_OFFSET))
                {
                    smLastKeyPressed = LAST_KEY_PRESSED_RIGHT;
                    playSoundFx(ResourceIDs_Fields.RID_SND_HUD_CLICK);
                }
                else if (x > 0 && x < smScreenWidth && y > (smScreenHeight - ARROW_Y_OFFSET) && y < smScreenHeight)
                {
                    KEY_ACTION_PRESSED = true;
                    playSoundFx(ResourceIDs_Fields.RID_SND_HUD_CLICK);
                }
            }

            // Press, drag and release all pass this test. Any pointer event in the bottom band
            // records its x and sets smPressFromDrag, which updatePaddle uses to steer toward
            // smDragX.
            if (eventType == 0 || eventType == 2 || eventType == 1)
            {
                // Handle drag.
                if (x >= 0 && x <= smScreenWidth && y > (smScreenHeight - ARROW_Y_OFFSET) && y <= smScreenHeight)
                {
                    smDragX = x;
                    smPressFromDrag = true;
                    smPressDeactivationTimer = 4;
                    smDragArrowTimer = 0;
                    smCameraFarView = true;
                }
            }
        }
    }

    // Accelerometer event handling
    // x: x position
    // y: y position
    // z: z position
    public static void accellEventOccurred(float x, float y, float z)
    {
        // Only the y reading is kept, truncated to int. updatePaddle zeroes accelAngle after use,
        // so each reading steers a single paddle update.
        accelAngle = (int)y;
    }

    public static bool isPowerupCollected(int powerup)
    {
        // Empty slots hold -1, so the check is a plain match across all four slots.
        return smPowerupsForActivation[0] == powerup || smPowerupsForActivation[1] == powerup || smPowerupsForActivation[2] == powerup || smPowerupsForActivation[3] == powerup;
    }

    /// <summary>
    /// Clears only the first matching slot. That slot starts its activation timer at 250.
    /// </summary>
    private static void removePowerupFromStore(int powerup)
    {
        for (int idx = 0; idx < 4; idx++)
        {
            if (smPowerupsForActivation[idx] == powerup)
            {
                smPowerupsForActivation[idx] = -1;
                smPowerupsActivationTimer[idx] = 250;
                break;
            }
        }
    }

    public static void updatePaddle(int[] a_obj, int a_index, int a_deltaTime)
    {

        // Saves x before moving. collides-driven bounces in updateBall read smPaddle[0][9] to work
        // out a held ball's offset from the paddle.
        a_obj[9] = a_obj[4]; // OLD_X

        if (a_index == 0) // Primary paddle.
        {
            // Update paddle direction.
            bool reverse = smReverseTime > 0;
            bool vLeft = KEY_LEFT | POINTER_LEFT;                // Left key
            bool vRight = KEY_RIGHT | POINTER_RIGHT;							// Right key
            // While smReverseTime is positive, left and right inputs are swapped.
            bool left = reverse ? vRight : vLeft;
            bool right = reverse ? vLeft : vRight;
            bool statLeft = false;
            bool statRight = false;
            // Only one direction is chosen. When both are held, the last arrow pressed wins, and
            // neither direction is chosen if it was neither arrow.
            if (left && !right)
            {
                statLeft = true;
            }
            else if (!left && right)
            {
                statRight = true;
            }
            else if (left && right && smLastKeyPressed == LAST_KEY_PRESSED_LEFT)
            {
                statLeft = true;
            }
            else if (left && right && smLastKeyPressed == LAST_KEY_PRESSED_RIGHT)
            {
                statRight = true;
            }

            int acc = 0;
            int dacc = 0;

            // Defaults mean no drag target, which keeps the overshoot correction further down from
            // ever firing when not dragging.
            int dragX = a_obj[4]; // START_X
            int dragDir = 0;

            // Calculate position.

            switch (a_obj[1])
            {
                case 1: // The game is in progress.
                    // Projects world x = 0 and tile x 20 at the paddle's depth to screen x values
                    // px0 and px1. It then maps the touch linearly onto the 0..7200 field. With
                    // px0 = 40, px1 = 440 and smDragX = 240, newX = 200 * 7200 / 400 = 3600, then
                    // minus half the paddle width so the paddle centres under the finger.
                    if (smPressFromDrag) // Processing displacement using the screen arrows.
                    {
                        wasDragging = true;

                        VisualEngine.updatePaddleCenterProjection();
                        float coordSystemCenterProjectedY = VisualEngine.getWorldZIn3D(smPaddle[0][5]);
                        VisualEngine.smPnt[0] = 0;
                        VisualEngine.smPnt[1] = 0;
                        VisualEngine.smPnt[2] = coordSystemCenterProjectedY;
                        VisualEngine.smPnt[3] = 1;
                        VisualEngine.smSceneManager.projectPoints2D(VisualEngine.smPnt, 1);

                        int px0 = (int)VisualEngine.smPnt[0];
                        VisualEngine.smPnt[0] = VisualEngine.getTileXIn3D(20);
                        VisualEngine.smPnt[1] = 0;
                        VisualEngine.smPnt[2] = coordSystemCenterProjectedY;
                        VisualEngine.smPnt[3] = 1;
                        VisualEngine.smSceneManager.projectPoints2D(VisualEngine.smPnt, 1);

                        int px1 = (int)VisualEngine.smPnt[0];

                        int newX = (smDragX - px0) * 7200 / (px1 - px0);
                        newX -= a_obj[14] / 2;
                        dragX = newX;
                        // Positive dragDir means the target lies to the left. At zero the paddle
                        // stops and the method returns early; the projection was already refreshed
                        // at the top of this branch.
                        dragDir = a_obj[4] - newX;

                        if (dragDir < 0)			// Move the platform to the right
                        {
                            statRight = true;
                        }
                        else if (dragDir > 0)		// Move the platform to the left
                        {
                            statLeft = true;
                        }
                        else if (dragDir == 0)
                        {
                            a_obj[6] = 0;
                            return;
                        }
                    }
                    else
                    {
                        // When a drag ends, velocity is zeroed once so the paddle does not coast
                        // at drag speed.
                        if (wasDragging)
                        {
                            a_obj[6] = 0;
                            wasDragging = false;
                        }
                    }

                    // Processing accelerometer movement
                    if (accelAngle != 0)
                    {
                        // A tilt reading overrides key and drag direction: negative tilt moves
                        // right, positive moves left.
                        if (accelAngle < 0)
                        {
                            statRight = true;
                            statLeft = false;
                        }
                        else
                        {
                            statLeft = true;
                            statRight = false;
                        }
                    }

                    if (statLeft)
                    {	// Handle left move.
                        // Drag multiplies the base acceleration by 30, and tilt multiplies it by
                        // |accelAngle / 2|. Integer division means a tilt of ±1 gives zero
                        // acceleration, while -6 gives 50000 * 3 = 150000 to the right.
                        acc = -50000;
                        if (smPressFromDrag)
                        {
                            acc *= 30;
                        }
                        else if (accelAngle != 0)
                        {
                            acc *= Math.Abs(accelAngle / 2);
                        }

                        // A change of direction jumps velocity straight to -360 instead of
                        // decelerating through zero.
                        if (a_obj[6] >= 0)
                        {
                            a_obj[6] = -360;
                        }
                    }
                    else if (statRight)
                    {	// Handle right move.
                        // Mirror of the left case: drag or tilt scales the base acceleration, and
                        // a paddle not already moving right jumps to +360.
                        acc = 50000;
                        if (smPressFromDrag)
                        {
                            acc *= 30;
                        }
                        else if (accelAngle != 0)
                        {
                            acc *= Math.Abs(accelAngle / 2);
                        }

                        if (a_obj[6] <= 0)
                        {
                            a_obj[6] = 360;
                        }
                    }
                    accelAngle = 0;
                    // Check paddle move restrictions on left and right
                    int moveX = (a_obj[6] * a_deltaTime) >> 10;
                    // Checks whether a ball heading up (top) or down (bottom) overlaps each side
                    // strip, and whether the paddle shifted by moveX would overlap it.
                    bool leftTopRestricted = isBallInRestrictedArea(true, true, 0);
                    bool leftBottomRestricted = isBallInRestrictedArea(false, true, 0);
                    bool rightTopRestricted = isBallInRestrictedArea(true, false, 0);
                    bool rightBottomRestricted = isBallInRestrictedArea(false, false, 0);
                    bool firstChildObjectInLeftRestrictedArea = isObjectInRestrictedArea(a_obj, false, moveX, false, true);
                    bool firstChildObjectInRightRestrictedArea = isObjectInRestrictedArea(a_obj, false, moveX, false, false);
                    bool secondChildObjectCanArrange = smPaddle[1][1] == 1;

                    // The paddle moves and accelerates unless it is entering a side strip on its
                    // way there and a ball is approaching that strip. The bottom row always
                    // counts, and the top row counts only while paddle 1 is active.
                    if ((a_obj[6] < 0 && (!firstChildObjectInLeftRestrictedArea || (!secondChildObjectCanArrange
                        && !leftBottomRestricted) || (!leftTopRestricted && !leftBottomRestricted)))
                        || (a_obj[6] > 0 && (!firstChildObjectInRightRestrictedArea || (!secondChildObjectCanArrange
                        && !rightBottomRestricted) || (!rightTopRestricted && !rightBottomRestricted))))
                    {
                        a_obj[4] += moveX;
                        a_obj[6] += (acc * a_deltaTime >> 10);
                    }
                    else
                    {
                        // Restrict the paddle not touch the ball and restricted area
                        if (a_obj[6] < 0
                            && firstChildObjectInLeftRestrictedArea
                            && ((secondChildObjectCanArrange && leftTopRestricted) || leftBottomRestricted))
                        {
                            // When blocked on the left, x is pinned to a fixed stop instead of
                            // moving into the ball's path.
                            a_obj[4] = 420;
                        }
                        else if (a_obj[6] > 0
                            && firstChildObjectInRightRestrictedArea
                            && ((secondChildObjectCanArrange && rightTopRestricted) || rightBottomRestricted))
                        {
                            // When blocked on the right, the stop accounts for the paddle's own
                            // width.
                            a_obj[4] = 7200 - a_obj[14] - 390 -
                                30;
                        }
                    }

                    if (!statLeft && !statRight)
                    {	// Brake.
                        // Braking removes velocity * JUMPING_LAND_TIME * dt / 1024 and clamps at
                        // zero, so the sign never flips. During a drag with no direction, the
                        // paddle stops at once.
                        int deacc = JUMPING_LAND_TIME;
                        if (a_obj[6] > 0)
                        {
                            dacc = -a_obj[6] * deacc;
                            a_obj[6] += (dacc * a_deltaTime >> 10);
                            a_obj[6] = Math.Max(0, a_obj[6]);
                        }
                        if (a_obj[6] < 0)
                        {
                            dacc = -a_obj[6] * deacc;
                            a_obj[6] += (dacc * a_deltaTime >> 10);
                            a_obj[6] = Math.Min(0, a_obj[6]);
                        }
                        if (smPressFromDrag)
                        {
                            a_obj[6] = 0;
                        }
                    }

                    // Limit moving out of the limits of the playing field.
                    int bp01 = a_obj[14] / 2;				// Cut by half paddle width
                    int bp02 = a_obj[14] / 2;				// Cut by half paddle width
                    // Any ball held on a paddle (state 18 or 17) keeps resetting the idle power-up
                    // timer.
                    for(int ballIndex = 0; ballIndex < 3; ballIndex++) {
                        if (smBalls[ballIndex][1] == 18 ||
                            smBalls[ballIndex][1] == 17)
                        {
                            smIdlePowerUpTimer = 0;
                        }
                    }

                    // The paddle may overhang each edge by half its width. A width of 1200 keeps x
                    // within -600..6600.
                    if (a_obj[4] < (0 - bp01))
                    {
                        a_obj[4] = 0 - bp01;
                    }
                    else if (a_obj[4] > (7200 - bp02))
                    {
                        a_obj[4] = 7200 - bp02;
                    }

                    // The speed cap is 8000, multiplied by JUMPING_LAND_TIME while dragging.
                    int aa = 40 * 200;
                    if (smPressFromDrag)
                    {
                        aa *= JUMPING_LAND_TIME;
                    }

                    if (Math.Abs(a_obj[6]) > aa)
                        a_obj[6] = ((a_obj[6] > 0) ? 1 : (-1)) * aa;

                    if (smPressFromDrag)
                    {
                        // Snaps to the drag target if this step carried the paddle past it. With
                        // old x 3000, target 2800 (dragDir 200) and new x 2750, correct = -50, so
                        // x becomes 2800.
                        int correct = a_obj[4] - dragX;
                        if (correct*dragDir < 0)
                        {
                            a_obj[4] = dragX;
                        }
                    }
                    break;
                case 2:
                    // State 2 is entered with timer 0 when a ball starts inside a box in collides.
                    // The paddle waits until the timer passes JUMPING_LAND_TIME, then resumes at
                    // speed 360, and zero velocity counts as leftward.
                    if (a_obj[3] > JUMPING_LAND_TIME)
                    {
                        a_obj[1] = 1;
                        a_obj[6] = ((a_obj[6] > 0) ? 1 : (-1)) * 360;
                    }
                    else
                    {
                        a_obj[3] += a_deltaTime;
                    }
                    break;
            }
            // Only the primary paddle refreshes the projection, which drag mapping and rendering
            // both read.
            VisualEngine.updatePaddleCenterProjection();
        }
        else // We do not use primary paddle
        {
            // The secondary paddle just follows the primary's x and velocity.
            a_obj[4] = smPaddle[0][4];
            a_obj[6] = smPaddle[0][6];
        }

	}

    private static void updateBallSpeed()
    {
        // Rescales every active ball to a speed of spd / 8 while keeping its direction, with spd
        // capped at 57600. For v = (300, 400), length 500 and spd 4000, the result is (4000 * 300
        // / 500 >> 3, ...) = (300, 400).
        for (int i = 0; i < 3; i++)
        {
            if (smBalls[i][1] != 0)
            {
                int ballSpeedHor = smBalls[i][6];
                int ballSpeedVer = smBalls[i][7];
                int ballSpeedSqrt = ballSpeedHor * ballSpeedHor + ballSpeedVer * ballSpeedVer;
                int ballSpeed = sqrt(ballSpeedSqrt);
                int spd = smBallSpeedScaleFactor * smBallSpeed;
                int maxSpeedFactor = 20;
                if (spd > 2880 * maxSpeedFactor)
                {
                    spd = 2880 * maxSpeedFactor;
                }
                if (ballSpeed != 0)
                {
                    smBalls[i][6] = (spd * ballSpeedHor / ballSpeed) >> 3;
                    smBalls[i][7] = (spd * ballSpeedVer / ballSpeed) >> 3;
                }

                // Forces a vertical speed of at least 250 and keeps its sign, so zero becomes +250
                // and every active ball keeps moving vertically.
                if (Math.Abs(smBalls[i][7]) < 250)
                {
                    if (smBalls[i][7] == 0)
                    {
                        smBalls[i][7] = 1;
                    }
                    smBalls[i][7] = 250 * (smBalls[i][7] / Math.Abs(smBalls[i][7]));
                }
            }
        }
    }

	public static void updateBall(int[] a_obj, int a_index, int a_deltaTime)
	{
        switch (a_obj[1])
        {
            // Until launch, the ball follows the paddle at x + 720, clamped to 1.5 radii from each
            // edge (radius 100 gives 150..7050). Action, or both directions held, launches it with
            // a random impulse.
            case 18:
                if (KEY_ACTION_PRESSED || POINTER_LEFT && POINTER_RIGHT || KEY_LEFT && KEY_RIGHT)
                {
                    a_obj[1] = 16;
                    giveImpulse(a_obj);
                }
                a_obj[4] = smPaddle[0][4] + 45 * 16;
                int minScopeSize = a_obj[13] + (a_obj[13] >> 1);

                if (a_obj[4] <= minScopeSize)
                    a_obj[4] = minScopeSize;
                if (a_obj[4] >= 7200 - minScopeSize)
                    a_obj[4] = 7200 - minScopeSize;
                break;
            case 16:
                // A slot 16 value other than -1 means collides found a hit this frame. The
                // collision id it stored in OBJ_JUMP is split into a type and a reference, and
                // tile types above 4 index smTileVector.
                if (a_obj[16] != -1)
                {	// Collision detected
                    int collObjType = a_obj[OBJ_JUMP];
                    int collObjCollid = getTypeFromCollisionId(collObjType);
                    int collObjReference = getReferenceFromCollisionId(collObjType);

                    int tileSimplexType = 0;
                    if (collObjType != OBJ_TYPE_PADDLE && collObjCollid > 4)
                    {
                        tileSimplexType = smTileVector[collObjReference].TileSimplexType;
                    }
                    
                    if (collObjType == OBJ_TYPE_PADDLE)
                    {
                        if (smMagnetOn)
                        {
                            // A ball with y above 2160 belongs to paddle 0 and otherwise to paddle
                            // 1. The magnet holds it (state 17) unless that paddle is in state 2.
                            int pdlinx = (smBalls[a_index][5] > 2160) ? 0 : 1;
                            // If paddle not enlarging, enable magnet mode.
                            if (smPaddle[pdlinx][1] != 2)
                            {
                                smBalls[a_index][1] = 17;
                            }
                        }
                    }
                    else
                    {
                        // Only tiles of types other than 0 and 2 reset the idle power-up timer.
                        notifySmartBomb(collObjCollid, collObjReference);
                        // No more idle timer up.
                        if (tileSimplexType != 2 && tileSimplexType != 0)
                        {
                            smIdlePowerUpTimer = 0;
                        }
                    }
                    if (collObjType == OBJ_TYPE_PADDLE)
                    {
                        // A paddle hit sets velocity along the paddle-chosen normal in slots
                        // OBJ_EXTRA_LIFE and 20, whose components collides scales to 360. Slot 9
                        // stores the contact's offset from the paddle's previous x so the magnet
                        // can hold the ball there.
                        a_obj[6] = ((smBallSpeed * smBallSpeedScaleFactor * a_obj[OBJ_EXTRA_LIFE]) >> 3) / 360; // ATANX
                        a_obj[7] = ((smBallSpeed * smBallSpeedScaleFactor * a_obj[20]) >> 3) / 360; // ATANZ
                        a_obj[9] = a_obj[17] + a_obj[OBJ_RANDOM] - smPaddle[0][9];
                    }
                    else if (smUnstoppableTime == 0 || collObjCollid < 5
                        || tileSimplexType == 2
                        || (smTileVector[collObjReference].mRotating && getTileTypeByPattern(
                            smTileVector[collObjReference]) == 2))
                    {
                        // Bounces unless unstoppable is active and the target is a tile above type
                        // 4 that is not currently type 2. The velocity is split against the normal
                        // and its perpendicular, then recombined with the normal part negated.
                        int relativeSpeed = dot(a_obj[6], a_obj[7], a_obj[OBJ_EXTRA_LIFE], a_obj[20]);
                        int perpSpeed = dot(a_obj[6], a_obj[7], -a_obj[20], a_obj[OBJ_EXTRA_LIFE]);
                        a_obj[6] = (-perpSpeed * a_obj[20] - relativeSpeed * a_obj[OBJ_EXTRA_LIFE]) / 360;
                        a_obj[7] = (perpSpeed * a_obj[OBJ_EXTRA_LIFE] - relativeSpeed * a_obj[20]) / 360;
                    }
                    // The ball is placed at the contact point collides stored, plus the small
                    // offsets it stored in OBJ_RANDOM and OBJ_EMPTY.
                    a_obj[4] = a_obj[17] + a_obj[OBJ_RANDOM]; // NEWX
                    a_obj[5] = a_obj[18] + a_obj[OBJ_EMPTY]; // NEWY
                }
                else
                {
                    // With no hit, the ball integrates v * dt / 1024. A nuke pulse freezes it and
                    // the boss timer quarters its speed; both affect only this step, and the
                    // stored velocity is unchanged.
                    int ballVx = a_obj[6];
                    int ballVy = a_obj[7];
                    if (smNukePulsatingTime > 0)
                    {	// Pulsatating stop ball on nuke explosion.
                        ballVx = 0;
                        ballVy = 0;
                    }
                    else if (smBossTimer > 0)
                    {
                        ballVx = ballVx >> 2;
                        ballVy = ballVy >> 2;
                    }
                    a_obj[4] += (ballVx * a_deltaTime >> 10);
                    a_obj[5] += (ballVy * a_deltaTime >> 10);
                }
                break;
            case 17:
                {
                    // A held ball is released by action, by both directions, or by substate 1.
                    if (KEY_ACTION_PRESSED || POINTER_LEFT && POINTER_RIGHT || KEY_LEFT && KEY_RIGHT
                        || a_obj[2] == 1)
                    {
                        a_obj[1] = 16;
                    }
                    // The held ball rides at its stored offset from the paddle and is clamped like
                    // a ball waiting to launch. y snaps to the row of whichever paddle is on its
                    // side of 2160.
                    a_obj[4] = smPaddle[0][4] + a_obj[9];
                    int scopeSize = a_obj[13] + (a_obj[13] >> 1);

                    if (a_obj[4] <= scopeSize)
                        a_obj[4] = scopeSize;
                    if (a_obj[4] >= 7200 - scopeSize)
                        a_obj[4] = 7200 - scopeSize;

                    if (a_obj[5] > 2160)
                        a_obj[5] = 8505;
                    else
                        a_obj[5] = 1005;
                }
                break;
        }
        // Substate is cleared every update, so a release request lasts one update.
        a_obj[2] = 0;
    }

    public static void updatePowerUpBox(int[] a_obj, int a_deltaTime)
    {
        if (a_obj[1] != 0)
        {
            // A live box dies once its age passes the lifetime or its y passes 9720; otherwise it
            // moves by velocity and ages by dt.
            if (a_obj[3] > POWER_UP_BOX_LIFETIME_IN_MS || a_obj[5] > 9720)
            {
                a_obj[1] = 0;
            }
            else
            {
                a_obj[4] += (a_obj[6] * a_deltaTime >> 10);
                a_obj[5] += (a_obj[7] * a_deltaTime >> 10);
                a_obj[3] += a_deltaTime;
            }
        }
    }

    private static bool isBallInRestrictedArea(bool a_top, bool a_left, int a_moveX)
    {
        bool result = false;
        for (int idx = 0; idx < 3; idx++)
        {
            // Top checks balls moving up and bottom checks balls moving down. Held balls are
            // ignored, and the loop stops at the first hit.
            bool isBallMovingToThis = (a_top && smBalls[idx][7] < 0) || (!a_top && smBalls[idx][7] > 0);
            if (smBalls[idx][1] != 18
                && smBalls[idx][1] != 17 && isBallMovingToThis)
            {
                if (isObjectInRestrictedArea(smBalls[idx], true, a_moveX, a_top, a_left))
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }

    private static bool isObjectInRestrictedArea(int[] a_obj, bool a_ball, int a_moveX, bool a_top, bool a_left)
    {
        bool result = false;
        // Side strips start at -8000 on the left or 6975 on the right, span
        // RESTRICTION_AREA_TRIGGER_WIDTH and are 330 high. Their row is paddle 1's y for the top
        // and paddle 0's for the bottom.
        int scopeX = a_left ? -8000 : 6975;
        int scopeY = a_top ? smPaddle[1][5] : smPaddle[0][5];
        int scopeW = RESTRICTION_AREA_TRIGGER_WIDTH;
        int scopeH = 330;
        result = intersects(a_obj, a_ball, a_moveX, scopeX, scopeY, scopeW, scopeH);
        return result;
    }

    public static bool intersects(int[] a_obj, bool a_ball, int a_moveX, int a_x, int a_y, int a_width, int a_height)
    {
        if (a_obj != null)
        {
            // A ball's x,y is treated as its centre, so its box starts one radius back; other
            // objects use x,y as the top-left corner. a_moveX tests a shifted position, and all
            // edges are inclusive.
            int objX = a_obj[4] - ((a_ball) ? (a_obj[13]) : (0)) + a_moveX;
            int objY = a_obj[5] - ((a_ball) ? (a_obj[13]) : (0));
            int objW = a_obj[14] + objX;
            int objH = a_obj[15] + objY;
            return (a_x <= objW) && (a_x + a_width >= objX) && (a_y <= objH) && !(a_y + a_height < objY);
        }
        return false;
    }

    public static bool intersects(int[] a_objA, int[] a_objB)
    {
        if (a_objA != null && a_objB != null)
        {
            // Inclusive box overlap using top-left positions, with no radius adjustment.
            int objAX = a_objA[4];
            int objAY = a_objA[5];
            int objAW = a_objA[14] + objAX;
            int objAH = a_objA[15] + objAY;
            int objBX = a_objB[4];
            int objBY = a_objB[5];
            int objBW = a_objB[14] + objBX;
            int objBH = a_objB[15] + objBY;
            return (objBX <= objAW) && (objBW >= objAX) && (objBY <= objAH) && !(objBH < objAY);
        }
        return false;
    }

    public static bool collides(int[] a_objA, int[] a_objB, int a_deltaTime, bool a_preserveMin)
    {
        bool result = false;
        bool detected = false;
        int index = -1;
        // With a_preserveMin, the nearest hit already stored in slot 16 is the one to beat, so
        // calls made against several targets in one frame keep only the closest.
        int min = a_preserveMin ? a_objA[16] : -1;
        // The end point is the current position plus v * dt / 1024; each probe sweeps from current
        // to end.
        int oldPosX = a_objA[4] + ((a_objA[6] * a_deltaTime) >> 10);
        int oldPosY = a_objA[5] + ((a_objA[7] * a_deltaTime) >> 10);
        for (int idx = 0; idx < 3; idx++)
        {
            smPhysicsColPoints[idx][0] = -1;
        }
        // A stationary object probes nothing, returns false and leaves its collision slots as they
        // were.
        if (a_objA[6] != 0 || a_objA[7] != 0)
        {
            // Against tiles (null target), the probes are the point one radius ahead and the two
            // points one radius to each side. Against a box, they are half a radius above, half a
            // radius below, and half a radius toward the side vx faces.
            int la = sqrt(a_objA[6] * a_objA[6] + a_objA[7] * a_objA[7]);
            int vx = (a_objA[13] * a_objA[6]) / la;
            int vy = (a_objA[13] * a_objA[7]) / la;
            if (a_objB == null)
            {
                smPhysicsCirclePoints[0] = -vy;
                smPhysicsCirclePoints[1] = vx;
                smPhysicsCirclePoints[2] = vx;
                smPhysicsCirclePoints[3] = vy;
                smPhysicsCirclePoints[4] = vy;
                smPhysicsCirclePoints[5] = -vx;
            }
            else
            {
                smPhysicsCirclePoints[0] = 0;
                smPhysicsCirclePoints[1] = -a_objA[13] / 2;
                smPhysicsCirclePoints[2] = 0;
                smPhysicsCirclePoints[3] = a_objA[13] / 2;
                smPhysicsCirclePoints[4] = ((a_objA[6] > 0) ? 1 : (-1)) * a_objA[13] / 2;
                smPhysicsCirclePoints[5] = 0;
            }
            
            for (int idx = 0; idx < 3; idx++)
            {
                if (a_objB == null)
                {
                    detected = collides(smPhysicsColPoints[idx],
                        a_objA[4] + smPhysicsCirclePoints[2 * idx], a_objA[5] + smPhysicsCirclePoints[2 * idx + 1],
                        oldPosX + smPhysicsCirclePoints[2 * idx], oldPosY + smPhysicsCirclePoints[2 * idx + 1], true);
                }
                else
                {
                    detected = collides(smPhysicsColPoints[idx], a_objB,
                        a_objA[4] + smPhysicsCirclePoints[2 * idx], a_objA[5] + smPhysicsCirclePoints[2 * idx + 1],
                        oldPosX + smPhysicsCirclePoints[2 * idx], oldPosY + smPhysicsCirclePoints[2 * idx + 1]);
                }

                if (detected)
                {
                    // Slot 0 of a probe result is the squared distance to contact, so the smallest
                    // one is the earliest hit.
                    if (min == -1 || min > smPhysicsColPoints[idx][0])
                    {
                        index = idx;
                        min = smPhysicsColPoints[idx][0];
                    }
                }
            }
        }
        if (index != -1)
        {
            // Stores the hit with the probe offset removed, so slots 17/18 locate the ball centre
            // at contact. The normal goes in OBJ_EXTRA_LIFE and 20, the sign data in OBJ_RANDOM
            // and OBJ_EMPTY, and the collision id in OBJ_JUMP.
            if(!a_preserveMin || a_objA[16] < 0 || a_objA[16] > smPhysicsColPoints[index][0]) {
                a_objA[16] = smPhysicsColPoints[index][0];
                a_objA[17] = smPhysicsColPoints[index][1] - smPhysicsCirclePoints[2 * index];
                a_objA[18] = smPhysicsColPoints[index][2] - smPhysicsCirclePoints[2 * index + 1];
                a_objA[OBJ_EXTRA_LIFE] = smPhysicsColPoints[index][3];
                a_objA[20] = smPhysicsColPoints[index][4];
                a_objA[OBJ_RANDOM] = smPhysicsColPoints[index][5];
                a_objA[OBJ_EMPTY] = smPhysicsColPoints[index][6];
                a_objA[OBJ_JUMP] = smPhysicsColPoints[index][7];
                result = true;
            }
        }
        return result;
    }

    private static bool collides(int[] a_col, int[] a_obj, int a_x0, int a_y0, int a_x1, int a_y1)
    {
        bool detected = false;
        // Quick reject: the bounding box of the segment (min/max x, then min/max y) must overlap
        // the object's box.
        int top = Math.Min(a_x0, a_x1);
        int bottom = Math.Max(a_x0, a_x1);
        int left = Math.Min(a_y0, a_y1);
        int right = Math.Max(a_y0, a_y1);
        int objX = a_obj[4];
        int objY = a_obj[5];
        int objW = objX + a_obj[14];
        int objH = objY + a_obj[15];
        if (top <= objW && bottom >= objX && left <= objH && right >= objY)
        {
            int sx = Math.Sign(a_x1 - a_x0);
            int sy = Math.Sign(a_y1 - a_y0);
            int p = 0;
            {
                // A start already inside the box is pushed 10 past the side that the object's vx
                // points toward. Near the field edges, paddle 0 is moved instead. Paddle 0 then
                // enters state 2 with timer 0 whichever object a_obj is, and the hit counts as
                // vertical at the start point.
                if (a_x0 <= objW && a_x0 >= objX && a_y0 <= objH  && a_y0 >= objY)
                {	// Point in; avoid trap into object
                    int tp = 10;
                    if (a_obj[6] > 0)
                    {
                        int px = objW - a_x0 + tp;
                        if (objW < 6810)
                        {
                            a_x0 += px;
                            a_x1 += px;
                        }
                        else
                        {
                            smPaddle[0][4] -= px;
                        }
                    }
                    else
                    {
                        int px = a_x0 + tp - objX;
                        if (objX > 390)
                        {
                            a_x0 -= px;
                            a_x1 -= px;
                        }
                        else
                        {
                            smPaddle[0][4] += px;
                        }
                    }
                    smPaddle[0][3] = 0;
                    smPaddle[0][1] = 2;
                    sx = 0;
                    sy = 1;
                    p = 0;

                    smCollisionPoints[0] = a_x0;
                    smCollisionPoints[1] = a_y0;
                    detected = true;
                }
                else
                {
                    // Intersects the segment with the vertical side it approaches (objX when
                    // moving right, objW when left) and with the horizontal side (objY when moving
                    // down, objH when up). Entries 0/1 hold the first point and 2/3 the second.
                    // From (100,50) to (300,150) with a box x 200..400, y 0..500, x = 200 gives y
                    // = 100 * 100 / 200 + 50 = 100, a side hit with p = 0.
                    if (sx != 0)
                    {
                        smCollisionPoints[0] = (sx == 1) ? (objX) : (objW);
                        smCollisionPoints[1] = ((a_y1 - a_y0) * (smCollisionPoints[0] - a_x0)) / (a_x1 - a_x0) + a_y0;
                    }
                    if (sy != 0)
                    {
                        smCollisionPoints[3] = (sy == 1) ? (objY) : (objH);
                        smCollisionPoints[2] = ((a_x1 - a_x0) * (smCollisionPoints[3] - a_y0)) / (a_y1 - a_y0) + a_x0;
                    }
                    if (smCollisionPoints[0] >= objX && smCollisionPoints[0] <= objW &&
                            smCollisionPoints[1] >= objY && smCollisionPoints[1] <= objH)
                    {
                        sy = 0;
                        p = 0;
                        detected = true;
                    }
                    else if (smCollisionPoints[2] >= objX && smCollisionPoints[2] <= objW &&
                        smCollisionPoints[3] >= objY && smCollisionPoints[3] <= objH)
                    {
                        sx = 0;
                        p = 2;
                        detected = true;
                    }
                }
            }
            if (detected)
            {
                bool calculateDefault = true;
                if (a_obj[0] == OBJ_TYPE_PADDLE)
                {
                    // On a paddle, the normal tilts with the hit position: the left edge gives
                    // BALL_MAX_ANGLE and the halfway point gives BALL_MAX_ANGLE - 99. cos and sin
                    // are scaled to 360, and sy is +1 for paddle 0 and -1 for paddle 1.
                    sy = a_obj == smPaddle[0] ? 1 : -1;
                    int angle = smCollisionPoints[p] - objX;
                    int segDir = -199 * angle / (a_obj[14]) + BALL_MAX_ANGLE;
                    int n1 = ((getCos(segDir == 128 ? 127 : segDir)) << 4) * 360 >> 16;
                    int n2 = ((getSin(segDir == 128 ? 127 : segDir)) << 4) * 360 * sy >> 16;
                    int dd0 = smCollisionPoints[p] - a_x0;
                    int dd1 = smCollisionPoints[p + 1] - a_y0;
                    int tt = dd0 * dd0 + dd1 * dd1;
                    setCollisionInfo(a_col, tt, smCollisionPoints[p], smCollisionPoints[p + 1], n1, -n2, -sx, -sy);
                    a_col[7] = collisionId(0, a_obj[0]);
                    calculateDefault = false;
                }
                if (calculateDefault)
                {
                    int dd0 = smCollisionPoints[p] - a_x0;
                    int dd1 = smCollisionPoints[p + 1] - a_y0;
                    int tt = dd0 * dd0 + dd1 * dd1;
                    // Other boxes get an axis-aligned normal of length 360 on the side hit, since
                    // one of sx and sy was zeroed above.
                    setCollisionInfo(a_col, tt, smCollisionPoints[p], smCollisionPoints[p + 1], -sx * 360, -sy * 360, -sx, -sy);
                    a_col[7] = collisionId(0, a_obj[0]);
                }
            }
        }
        return detected;
    }

    public static void resetMine()
    {
        // Zeroes slots 0..6 of the first mine entry.
        for (int i = 0; i < 1; i++)
        {
            smMines[i][0] = 0;
            smMines[i][1] = 0;
            smMines[i][2] = 0;
            smMines[i][3] = 0;
            smMines[i][4] = 0;
            smMines[i][5] = 0;
            smMines[i][6] = 0;
        }
    }

    private static void resetLaser()
    {
        // Stops the laser timers and zeroes slots 0..7 of the first laser entry.
        smLaserPowerUpTime = 0;
        smLaserSoundTimer = 0;
        for (int i = 0; i < 1; i++)
        {
            smLasers[i][0] = 0;
            smLasers[i][1] = 0;
            smLasers[i][2] = 0;
            smLasers[i][3] = 0;
            smLasers[i][4] = 0;
            smLasers[i][5] = 0;
            smLasers[i][6] = 0;
            smLasers[i][7] = 0;
        }
    }

    public static void resetPowerUps()
    {
        // Returns every power-up effect to its off state, puts the score multiplier back to 1 and
        // empties the four collected slots.
        resetLaser();
        resetMine();

        smGrenadeState = 0;
        smGrenadeTimer = 0;

        resetRocket();

        smMagnetOn = false;
        smMixStep = false;
        smMixTime = 0;

        resetPaddleWidth();

        smJumpTimer = 0;
        smVisionTwistTimer = 0;
        smNearVisionTimer = 0;
        smNearVisionZoom = 0;

        resetUnstoppable();
        resetBigBall();
        resetNuke();
        resetGuns();

        smNxMultiplier = 1;
        smNxTime = 0;
        clearCollectedPowerups();
    }

    private static void clearCollectedPowerups()
    {
        for (int i = 0; i < 4; i++)
        {
            // -1 marks an empty slot, which isPowerupCollected and the pointer handler rely on.
            smPowerupsForActivation[i] = -1;
            smPowerupsActivationTimer[i] = 0;
            smActivatePowerUp[i] = false;
        }
    }

    private static void resetRocket()
    {
        for (int i = 0; i < 1; i++)
        {
            // Zeroes slots 0..7 of the first rocket entry.
            smRockets[i][0] = 0;
            smRockets[i][1] = 0;
            smRockets[i][2] = 0;
            smRockets[i][3] = 0;
            smRockets[i][4] = 0;
            smRockets[i][5] = 0;
            smRockets[i][6] = 0;
            smRockets[i][7] = 0;
        }
    }

};
