public partial class GameEngine {
    /// <summary>
    /// Stored power-ups (those powerupGetsStored accepts and isPowerupCollected doesn't already
    /// report) first take the first of the four activation slots that holds -1, with a zero timer.
    /// If all four are taken, the method returns and the immediate effect below is not applied
    /// either. A type that is already collected skips the slot search and goes straight to the
    /// switch.
    /// </summary>
    public static void initPowerUps(int a_powerUp) {
        bool stored;
        int slot, ball;
        if (powerupGetsStored(a_powerUp) && !isPowerupCollected(a_powerUp)) {
            stored = false;
            for (slot = 0; slot < 4; slot++) {
                if (smPowerupsForActivation[slot] == -1) {
                    smPowerupsForActivation[slot] = a_powerUp;
                    smPowerupsActivationTimer[slot] = 0;
                    // Type 12 also marks only the first ball with a nonzero state at index 1 as
                    // carrying it. updateGrenade later drops it from the store when no live ball
                    // carries it.
                    if (a_powerUp == 12) {
                        for (ball = 0; ball < 3; ball++) {
                            if (smBalls[ball][1] != 0) {
                                smHasGrenade[ball] = true;
                                break;
                            }
                        }
                    }
                    stored = true;
                    break;
                }
            }
            if (!stored) {
                return;
            }
        }
        int growth, shrink, ballIndex;
        // Immediate effects. Types without a case, such as 12, end here. The timers set below are
        // counted down by the matching update methods through updatePowerUps.
        switch (a_powerUp) {
        default:
            return;
        case 24:
            smVisionTwistTimer = 8000;
            smVisionTwistType = 1;
            return;
        case 25:
            smNearVisionTimer = 8000;
            return;
        case 26:
            smBigBallTimer = 10000;
            return;
        case 7:
            smSmartBombState = 1;
            return;
        case 3:
            smMagnetOn = true;
            return;
        case 10:
            smUnstoppableTime = POWER_UP_UNSTOPPABLE_DURATION;
            return;
        case 14:
            smMixTime = POWER_UP_MIX_DURATION;
            return;
        case 15:
            smNxMultiplier = 2;
            smNxTime = 10000;
            return;
        // Types 0 and 1 set the speed factor that spawnMultiball multiplies into ball velocity.
        // clearPowerUps puts it back to 8.
        case 0:
            smBallSpeedScaleFactor = 6;
            return;
        case 1:
            smBallSpeedScaleFactor = 12;
            return;
        case 2:
            spawnMultiball();
            return;
        case 16:
            smNxMultiplier = 4;
            smNxTime = 10000;
            return;
        case 17:
            // Growth is capped at four steps. A fifth pickup returns without restarting
            // smPaddleSizeChangeTime.
            if (smBigPaddleCnt >= 4) {
                return;
            }
            smBigPaddleCnt++;
            smPaddleSizeChangeTime = 10000;
            // Growth is half the width change, so the left edge (index 4) moves left by that much
            // and the centre stays put. For example, 1000 to 1200 gives growth 100. Both paddle
            // rows get the same width.
            growth = (PADDLE_WIDTH + smBigPaddleCnt * PADDLE_WIDTH * 20 / JUMPING_LAND_TIME - smPaddle[0][14]) / 2;
            smPaddle[0][4] -= growth;
            smPaddle[0][14] = PADDLE_WIDTH + smBigPaddleCnt * PADDLE_WIDTH * 20 / JUMPING_LAND_TIME;
            smPaddle[1][4] -= growth;
            smPaddle[1][14] = smPaddle[0][14];
            return;
        case 18:
            smPaddleSizeChangeTime = 10000;
            // Shrinking is mirrored the same way: the left edge moves right by half the lost
            // width, which keeps the centre fixed.
            shrink = (smPaddle[0][14] - POWER_UP_SMALL_PADDLE_WIDTH) / 2;
            smPaddle[0][4] += shrink;
            smPaddle[0][14] = POWER_UP_SMALL_PADDLE_WIDTH;
            smPaddle[1][4] += shrink;
            smPaddle[1][14] = POWER_UP_SMALL_PADDLE_WIDTH;
            // Balls in state 17 or 18 have index 9 clamped to 0..POWER_UP_SMALL_PADDLE_WIDTH so it
            // cannot point past the narrower paddle.
            for (ballIndex = 0; ballIndex < 3; ballIndex++) {
                if (smBalls[ballIndex][1] == 17 || smBalls[ballIndex][1] == 18) {
                    if (smBalls[ballIndex][9] < 0) {
                        smBalls[ballIndex][9] = 0;
                    }
                    if (smBalls[ballIndex][9] > POWER_UP_SMALL_PADDLE_WIDTH) {
                        smBalls[ballIndex][9] = POWER_UP_SMALL_PADDLE_WIDTH;
                    }
                }
            }
            return;
        case 19:
            smLives++;
            sm_extraPaddles++;
            Achievements.checkAndAddAchievement(3);
            return;
        case 20:
            smReverseTime = 10000;
            return;
        }
    }
    /// <summary>
    /// Reports whether a timed or toggled effect is still running. Types 15 and 16 share smNxTime,
    /// so the multiplier value tells them apart.
    /// </summary>
    public static bool showPowerUpInBox(int pow) {
        switch (pow) {
        case 3:
            return smMagnetOn;
        case 7:
            return smSmartBombState == 1;
        case 10:
            return smUnstoppableTime > 0;
        case 20:
            return smReverseTime > 0;
        case 15:
            return smNxMultiplier == 2 && smNxTime > 0;
        case 16:
            return smNxMultiplier == 4 && smNxTime > 0;
        case 24:
            return smVisionTwistTimer > 0;
        case 25:
            return smNearVisionTimer > 0;
        case 26:
            return smBigBallTimer > 0;
        default:
            return false;
        }
    }
    /// <summary>
    /// The first switch always runs. The second runs only when a_afterDeath is set. Types 10 and 7
    /// are cleared in the first switch only on a boss level, but after a death they are cleared
    /// either way. The returned value stays 0 in every path.
    /// </summary>
    public static int clearPowerUps(int a_powerUp, int a_powerUpIndex, bool a_afterDeath, bool a_bossLevel) {
        int result = 0;
        bool gunWasActive;
        switch (a_powerUp) {
        case 4:
            resetLaser();
            break;
        case 5:
            resetMine();
            break;
        case 3:
            smMagnetOn = false;
            break;
        case 12:
            smGrenadeState = 0;
            smGrenadeTimer = 0;
            break;
        case 0:
        case 1:
            smBallSpeedScaleFactor = 8;
            break;
        case 17:
        case 18:
            resetPaddleWidth();
            break;
        case 10:
            if (a_bossLevel) {
                resetUnstoppable();
            }
            break;
        case 7:
            if (a_bossLevel) {
                smSmartBombState = 0;
            }
            break;
        case 14:
            smMixTime = 0;
            smMixStep = false;
            break;
        case 13:
            // smGunActive is read before resetGuns, and the bullet index is set after it. That way
            // a gun that was running ends at index 35, the value at which fireBullet refuses to
            // fire and updateGuns switches the gun off.
            gunWasActive = smGunActive;
            resetGuns();
            if (gunWasActive) {
                smCurrentBullet = 35;
            }
            break;
        case 11:
            resetRocket();
            break;
        case 6:
            resetNuke();
            break;
        case 24:
            smVisionTwistTimer = 0;
            break;
        case 25:
            smNearVisionTimer = 0;
            break;
        }
        if (a_afterDeath) {
            switch (a_powerUp) {
            case 4:
                smLaserPowerUpTime = 0;
                break;
            case 7:
                smSmartBombState = 0;
                break;
            case 10:
                resetUnstoppable();
                break;
            case 15:
            case 16:
                smNxMultiplier = 1;
                smNxTime = 0;
                break;
            case 20:
                smReverseTime = 0;
                break;
            case 23:
                smJumpTimer = 0;
                break;
            case 26:
                resetBigBall();
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// The reference ball is the first slot with a nonzero state. If none is live it stays slot 0.
    /// Every other empty slot gets a new ball.
    /// </summary>
    public static void spawnMultiball() {
        int i;
        int activeBall = 0;
        i = 0;
        for (; i < 3; i++) {
            if (smBalls[i][1] != 0) {
                activeBall = i;
                break;
            }
        }
        int spawned = 0;
        i = 0;
        for (; i < 3; i++) {
            if (i != activeBall && smBalls[i][1] == 0) {
                // New balls start over the paddle's centre, 330 units above its y. The x is pulled
                // back to 196 or 7004 when the ball's radius would cross 0 or 7200.
                smBalls[i][4] = smPaddle[0][4] + smPaddle[0][14] / 2;
                smBalls[i][5] = smPaddle[0][5] - 330;
                if (smBalls[i][4] - BALL_RADIUS < 0) {
                    smBalls[i][4] = 196;
                } else if (smBalls[i][4] + BALL_RADIUS >= 7200) {
                    smBalls[i][4] = 7004;
                }
                // The first spawned ball gets angle -64 and the second gets +64, so the pair leave
                // symmetrically to either side of the paddle axis.
                int angle = -64 + spawned * 128;
                int dirX = getSin(angle) << 4 >> 8;
                int dirY = -getCos(angle) << 4 >> 8;
                smBalls[i][1] = 16;
                // The direction is getSin or getCos scaled by 16/256, then multiplied by
                // smBallSpeed and smBallSpeedScaleFactor and shifted right by 11. State 16 is what
                // the spawned balls start in.
                smBalls[i][6] = dirX * smBallSpeed * smBallSpeedScaleFactor >> 11;
                smBalls[i][7] = dirY * smBallSpeed * smBallSpeedScaleFactor >> 11;
                smHasGrenade[i] = false;
                spawned++;
            }
        }
    }
    /// <summary>
    /// Each case fires only when the power-up is collected and its slot or state is free, and it
    /// removes the power-up from the store first. The result is false only when a mine or rocket is
    /// launched. It is true otherwise, including when nothing happened.
    /// </summary>
    public static bool activatePowerUps(int a_powerUp, int a_powerUpIndex) {
        bool result = true;
        switch (a_powerUp) {
        case 4:
            // The laser only starts when this index's laser is off. smLaserPowerUpTime is the
            // timer shared by all lasers, and updateLaser counts it down.
            if (isPowerupCollected(4) && smLasers[a_powerUpIndex][0] == 0) {
                removePowerupFromStore(4);
                resetLaser();
                smLaserPowerUpTime = 3000;
                smLasers[a_powerUpIndex][0] = 1;
                VisualEngine.flashScreen(1200);
                VisualEngine.smShakeTimer = 1500;
            }
            break;
        case 23:
            if (isPowerupCollected(OBJ_JUMP) && smJumpTimer <= 0) {
                removePowerupFromStore(OBJ_JUMP);
                smJumpTimer = 1000;
                playSoundFx(ResourceIDs_Fields.RID_SND_JUMP);
            }
            break;
        case 5:
            // The mine starts at the paddle centre, 540 units above the paddle. Indices 1 and 2
            // (previous and current x) are equal, and index 4 (x velocity) is zero. Index 5 is
            // zero to mark it as moving, and index 6 holds a hit reference.
            if (isPowerupCollected(5) && smMines[a_powerUpIndex][0] == 0) {
                removePowerupFromStore(5);
                smMines[a_powerUpIndex][0] = 1;
                smMines[a_powerUpIndex][5] = 0;
                smMines[a_powerUpIndex][1] = smPaddle[0][4] + smPaddle[0][14] / 2;
                smMines[a_powerUpIndex][3] = smPaddle[0][5] - 540;
                smMines[a_powerUpIndex][2] = smMines[a_powerUpIndex][1];
                smMines[a_powerUpIndex][4] = 0;
                smMines[a_powerUpIndex][6] = 0;
                result = false;
            }
            break;
        case 11:
            if (isPowerupCollected(11) && smRockets[a_powerUpIndex][0] == 0) {
                removePowerupFromStore(11);
                // Rocket layout: 0 active, 6 state, 1 x, 2 previous y, 3 current y, 4 y velocity,
                // 5 remaining lifetime, 7 hit reference. The negative velocity moves y down each
                // update.
                smRockets[a_powerUpIndex][0] = 1;
                smRockets[a_powerUpIndex][6] = 1;
                smRockets[a_powerUpIndex][1] = smPaddle[0][4] + smPaddle[0][14] / 2;
                smRockets[a_powerUpIndex][2] = smPaddle[0][5] - 540;
                smRockets[a_powerUpIndex][3] = smRockets[a_powerUpIndex][2];
                smRockets[a_powerUpIndex][4] = -2700;
                smRockets[a_powerUpIndex][5] = 3000;
                smRockets[a_powerUpIndex][7] = 0;
                result = false;
            }
            break;
        case 12:
            if (isPowerupCollected(12) && smGrenadeState == 0) {
                removePowerupFromStore(12);
                smGrenadeState = 1;
                smGrenadeTimer = 2000;
            }
            break;
        case 6:
            // The nuke is consumed from the store even when one is already running. In that case
            // it is lost without restarting.
            if (isPowerupCollected(6)) {
                removePowerupFromStore(6);
                if (smNukeState == 0) {
                    smNukeState = 1;
                    smNukeTimer = NUKE_PULSATING_TIME;
                    smNukePulsatingTime = 0;
                    sm_timesNuked++;
                    Achievements.checkAndAddAchievement(6);
                    playSoundFx(ResourceIDs_Fields.RID_SND_NUKE);
                }
            }
            break;
        case 13:
            // Guns only start once smGunPowerUpTimer has wound back to zero. updateGuns then ramps
            // it up while smGunActive is set.
            if (isPowerupCollected(13) && smGunPowerUpTimer == 0) {
                resetGuns();
                smGunActive = true;
                removePowerupFromStore(13);
            }
            break;
        }
        return result;
    }
    /// <summary>
    /// The laser holds the tile it hits at index 7. A different tile (or the first hit) sets index
    /// 4 so updateLaser reloads the hold time. The same tile releases the beam only after that hold
    /// time at index 6 has run to zero, and only then does the method return true.
    /// </summary>
    private static bool updateLaserStatusAfterCollision(int a_index, int[] a_col) {
        bool released = false;
        int tileRef = getReferenceFromCollisionId(a_col[7]);
        if (tileRef == smLasers[a_index][7]) {
            if (smLasers[a_index][6] == 0) {
                smLasers[a_index][5] = 0;
                smLasers[a_index][7] = -1;
                released = true;
            }
        } else {
            smLasers[a_index][4] = 1;
            smLasers[a_index][5] = 1;
            smLasers[a_index][7] = tileRef;
        }
        return released;
    }
    private static void notifySmartBomb(int a_colElement, int a_tileReference) {
        if (smSmartBombState == 1) {
            // A reference of -1 counts as type 0. Types 1 and 6 never trigger the bomb. Other
            // types trigger it only when the element is above 4 and the type isn't 2.
            int tileType = a_tileReference == -1 ? 0 : smTileVector[a_tileReference].TileSimplexType;
            if (tileType == 1 || tileType == 6) {
                return;
            }
            if (tileType != 2 && a_colElement > 4) {
                smSmartBombTileRef = a_tileReference;
                // State 2 is consumed by checkPowerUpCollisions, which reports it as a hit once
                // and returns the bomb to 0.
                smSmartBombState = 2;
            }
        }
    }
    public static bool checkPowerUpCollisions(int a_powerUpType, int a_powerUpIndex, int dt) {
        bool hit = false;
        float pulse;
        int halfWidth, firstTile, tileCount, hitTile, hitY, i;
        Tile tile;
        int left, top, right, bottom, rayX, fromX, toX, stepSize, direction, posX, column, row, cellId, cellType;
        bool rocketActive;
        int rocketState;
        bool rocketHit;
        int startY, endY, stepY, posY, rocketX, localY, rocketCellId, rocketCellType, bullet, bulletX, bulletY, prevX, prevY, firstGunTile, gunTileCount, tileIndex;
        Tile gunTile;
        int tileLeft, tileTop, tileRight, tileBottom;
        switch (a_powerUpType) {
        case 4:
            if (smLasers[a_powerUpIndex][0] == 1) {
                // The beam runs vertically from the paddle centre at the paddle's y (index 2) to
                // index 3. Index 3 is 1 when smPlayfieldState is 1, and otherwise the second
                // paddle row's y.
                smLasers[a_powerUpIndex][1] = smPaddle[0][4] + (smPaddle[0][14] >> 1);
                smLasers[a_powerUpIndex][2] = smPaddle[0][5];
                if (smPlayfieldState == 1) {
                    smLasers[a_powerUpIndex][3] = 1;
                } else {
                    smLasers[a_powerUpIndex][3] = smPaddle[1][5];
                }
                // The width pulses around 360 by a factor of 1 plus a sine term over 300, driven
                // by the visual effect timer.
                pulse = 1f + (getSin(VisualEngine.sm_effectTimer >> 2) * JUMPING_LAND_TIME >> 12) / 300f;
                smLaserWidth = pulse * 360f;
                halfWidth = (int)(smLaserWidth / 2f);
                firstTile = smLayersMetadata[smSOI][7];
                tileCount = smLayersMetadata[smSOI][1];
                hitTile = -1;
                hitY = 0;
                // Only alive tiles of the current layer (start at metadata 7, count at metadata 1)
                // are tested. Vertical rays 288 apart cover the beam width. The do-while casts at
                // least one ray even when halfWidth is zero.
                for (i = firstTile; i < firstTile + tileCount; i++) {
                    tile = smTileVector[i];
                    if (tile.isTileSimplexAlive()) {
                        left = tile.TileSimplexXPos;
                        top = tile.TileSimplexYPos;
                        right = left + tile.TileSimplexWidth;
                        bottom = top + tile.TileSimplexHeight;
                        rayX = smLasers[a_powerUpIndex][1] - halfWidth;
                        do {
                            // Of all tiles crossed, the one whose bottom edge has the greatest y
                            // is kept.
                            if (intersectsVertical(left, bottom, right, bottom, rayX, smLasers[a_powerUpIndex][3], smLasers[a_powerUpIndex][2]) && bottom > hitY) {
                                hitY = bottom;
                                hitTile = i;
                            }
                            rayX += 288;
                        } while (rayX < smLasers[a_powerUpIndex][1] + halfWidth);
                    }
                }
                if (hitTile != -1) {
                    hit = true;
                    // The hit is written to collision point 0 as element 5 with the hit y. The
                    // beam end is then cut back to that y and index 5 marks it as hitting.
                    smPhysicsColPoints[0][7] = collisionId(hitTile, 5);
                    smPhysicsColPoints[0][2] = hitY;
                }
                if (hit) {
                    smLasers[a_powerUpIndex][3] = smPhysicsColPoints[0][2];
                    smLasers[a_powerUpIndex][5] = 1;
                } else {
                    smLasers[a_powerUpIndex][5] = 0;
                }
            }
            break;
        case 5:
            // Index 5 equal to 1 means the mine has already exploded, so it is not swept again.
            if (smMines[a_powerUpIndex][0] == 1 && smMines[a_powerUpIndex][5] != 1) {
                fromX = smMines[a_powerUpIndex][1];
                toX = smMines[a_powerUpIndex][2];
                stepSize = 360;
                // The sweep walks from the previous x toward the current x in 360-unit columns,
                // clamping the last step onto toX. For example, going from 1000 toward 1900, posX
                // moves 1360, 1720, then 2080, which clamps to 1900 and ends the loop.
                direction = toX > fromX ? 1 : -1;
                posX = fromX;
                do {
                    column = posX / 360;
                    // The row comes from the mine's y relative to the layer's offset (metadata 4),
                    // in 540-unit rows.
                    row = (smMines[a_powerUpIndex][3] - smLayersMetadata[smSOI][4]) / 540;
                    cellId = getTileFromCollisionMap(0, column, row);
                    cellType = getTypeFromCollisionId(cellId);
                    // Any cell type above 2 stops the mine. Only types 5 and up give a tile
                    // reference; lower types store -1. The hit x is written back to index 2.
                    if (cellType > 2) {
                        smMines[a_powerUpIndex][0] = 0;
                        smMines[a_powerUpIndex][5] = 1;
                        smMines[a_powerUpIndex][6] = cellType < 5 ? -1 : getReferenceFromCollisionId(cellId);
                        hit = true;
                        break;
                    }
                    posX += direction * stepSize;
                    posX = direction == 1 ? System.Math.Min(posX, toX) : System.Math.Max(posX, toX);
                } while (posX != toX);
                if (hit) {
                    smMines[a_powerUpIndex][2] = posX;
                }
            }
            break;
        case 11:
            // Activity and state are always read from rocket slot 0, whatever index was passed.
            // State is read before the aiming block, which may change the slot.
            rocketActive = smRockets[0][0] == 1;
            rocketState = smRockets[0][6];
            // While no rocket is flying but one is stored, the rocket is placed as a preview. It
            // runs from just above the paddle toward the layer top (metadata 4 + 540 + paddle
            // index 15 + 1), and its end is cut to the first point collides reports.
            if (!rocketActive && isPowerupCollected(11)) {
                rocketHit = false;
                smRockets[a_powerUpIndex][1] = smPaddle[0][4] + smPaddle[0][14] / 2;
                smRockets[a_powerUpIndex][2] = smPaddle[0][5] - 1;
                smRockets[a_powerUpIndex][3] = smLayersMetadata[smSOI][4] + 540 + smPaddle[0][15] + 1;
                rocketHit = collides(smPhysicsColPoints[0], smRockets[a_powerUpIndex][1], smRockets[a_powerUpIndex][2], smRockets[a_powerUpIndex][1], smRockets[a_powerUpIndex][3], false);
                if (rocketHit) {
                    smRockets[a_powerUpIndex][3] = smPhysicsColPoints[0][2];
                }
            }
            // A flying rocket is checked cell by cell, from one 540 row below its previous y down
            // to its current y. The first cell of type above 2 ends it in state 3 and records the
            // reference and stopping y, in the same way as the mine.
            if (rocketState == 1) {
                startY = smRockets[a_powerUpIndex][2];
                endY = smRockets[a_powerUpIndex][3];
                stepY = -540;
                posY = startY + 540;
                do {
                    rocketX = smRockets[a_powerUpIndex][1];
                    localY = posY - smLayersMetadata[smSOI][4];
                    rocketCellId = getTileFromCollisionMapXY(rocketX, localY);
                    rocketCellType = getTypeFromCollisionId(rocketCellId);
                    if (rocketCellType != 0 && rocketCellType > 2) {
                        smRockets[a_powerUpIndex][6] = 3;
                        smRockets[a_powerUpIndex][0] = 0;
                        smRockets[a_powerUpIndex][7] = rocketCellType < 5 ? -1 : getReferenceFromCollisionId(rocketCellId);
                        hit = true;
                        break;
                    }
                    posY += stepY;
                    posY = System.Math.Max(posY, endY);
                } while (posY != endY);
                if (hit) {
                    smRockets[a_powerUpIndex][3] = posY;
                }
            }
            break;
        case 12:
            // Grenade and smart bomb hits are one-shot. Reaching state 2 is turned into a single
            // true result, and the state goes back to 0.
            if (smGrenadeState == 2) {
                smGrenadeState = 0;
                hit = true;
            }
            break;
        case 7:
            if (smSmartBombState == 2) {
                smSmartBombState = 0;
                hit = true;
            }
            break;
        case 13:
            for (bullet = 0; bullet < smGunBullets.Length; bullet++) {
                // Only bullets in state 1 (flying) are tested. The previous position is rebuilt by
                // stepping back one frame of velocity, so the segment between the two positions is
                // what gets tested.
                if (smGunBullets[bullet][3] == 1) {
                    bulletX = smGunBullets[bullet][0];
                    bulletY = smGunBullets[bullet][1];
                    prevX = smGunBullets[bullet][0] - getBulletVX(bullet) * dt;
                    prevY = smGunBullets[bullet][1] - getBulletVY(bullet) * dt;
                    // Leaving the 0..7200 x range or reaching y 0 retires the bullet with state 2.
                    if (bulletX <= 0 || bulletX >= 7200 || bulletY <= 0) {
                        smGunBullets[bullet][3] = 2;
                    } else {
                        firstGunTile = smLayersMetadata[smSOI][7];
                        for (gunTileCount = smLayersMetadata[smSOI][1], tileIndex = firstGunTile; tileIndex < firstGunTile + gunTileCount; tileIndex++) {
                            gunTile = smTileVector[tileIndex];
                            if (gunTile.isTileSimplexAlive()) {
                                tileLeft = gunTile.TileSimplexXPos;
                                tileTop = gunTile.TileSimplexYPos;
                                tileRight = tileLeft + gunTile.TileSimplexWidth;
                                tileBottom = tileTop + gunTile.TileSimplexHeight;
                                // The bullet's path is tested against each tile's left, right and
                                // bottom edges. The tile loop doesn't stop on a hit, so one bullet
                                // can retire and remove every non-type-2 tile its step crosses.
                                if (intersectsVertical(bulletX, bulletY, prevX, prevY, tileLeft, tileTop, tileBottom) || intersectsVertical(bulletX, bulletY, prevX, prevY, tileRight, tileTop, tileBottom) || intersectsHorizontal(bulletX, bulletY, prevX, prevY, tileLeft, tileRight, tileBottom)) {
                                    smGunBullets[bullet][3] = 2;
                                    if (smTileVector[tileIndex].TileSimplexType != 2) {
                                        handleTileRemoval(5, tileIndex, 6, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            break;
        }
        return hit;
    }
    /// <summary>
    /// Per-frame dispatcher. Types 7, 17 and 18 reach update methods with empty bodies, and types
    /// without a case do nothing.
    /// </summary>
    public static void updatePowerUps(int a_powerUp, int a_powerUpIndex, int a_deltaTime) {
        switch (a_powerUp) {
        default:
            return;
        case 4:
            updateLaser(a_powerUpIndex, a_deltaTime);
            return;
        case 5:
            updateMine(a_powerUpIndex, a_deltaTime);
            return;
        case 23:
            updateJump(a_deltaTime);
            return;
        case 26:
            updateBigBall(a_deltaTime);
            return;
        case 11:
            updateRocket(a_powerUpIndex, a_deltaTime);
            return;
        case 12:
            updateGrenade(a_deltaTime);
            return;
        case 6:
            updateNuke(a_deltaTime);
            return;
        case 7:
            updateSmartBomb(a_powerUpIndex, a_deltaTime);
            return;
        case 10:
            updateUnstoppable(a_deltaTime);
            return;
        case 14:
            updateMix(a_deltaTime);
            return;
        case 15:
        case 16:
            updateNx(a_deltaTime);
            return;
        case 17:
            updateBigPaddle();
            return;
        case 18:
            updateSmallPaddle();
            return;
        case 20:
            updateMirror(a_deltaTime);
            return;
        case 24:
            updateVisionTwist(a_deltaTime);
            return;
        case 25:
            updateNearVision(a_deltaTime);
            return;
        case 13:
            updateGuns(a_deltaTime);
            return;
        }
    }
    /// <summary>
    /// Approximates the length of (dx, dy) as max + min·53/128. For example, (3, 4) gives 4 + (159
    /// &gt;&gt; 7) = 5, and (10, 10) gives 10 + 4 = 14.
    /// </summary>
    public static int sqrtApproximate(int dx, int dy) {
        dy = System.Math.Abs(dy);
        dx = System.Math.Abs(dx);
        return System.Math.Max(dx, dy) + (System.Math.Min(dx, dy) * 53 >> 7);
    }
    private static void updateLaser(int a_powerUpIndex, int a_deltaTime) {
        if (smLasers[a_powerUpIndex][0] == 1) {
            int state = smLasers[a_powerUpIndex][5];
            Tile tile;
            int tileType, holdTime;
            // While hitting, a new tile (index 4) loads the hold time: 2000 for type 2 tiles, 250
            // otherwise. On later frames the hold counts down to 0, and index 4 is cleared so the
            // load happens only once per tile.
            if (state == 1) {
                if (smLasers[a_powerUpIndex][4] == 1) {
                    tile = smTileVector[smLasers[a_powerUpIndex][7]];
                    tileType = tile.TileSimplexType;
                    if (tileType == 2) {
                        holdTime = 2000;
                    } else {
                        holdTime = 250;
                    }
                    smLasers[a_powerUpIndex][6] = holdTime;
                } else {
                    smLasers[a_powerUpIndex][6] = System.Math.Max(0, smLasers[a_powerUpIndex][6] - a_deltaTime);
                }
                smLasers[a_powerUpIndex][4] = 0;
            }
            // Particles spread over 1.5 times the beam's projected width around its centre, with a
            // random depth offset added near the beam end.
            int spread = 3 * (int)VisualEngine.getWorldXIn3D((int)smLaserWidth) / 2;
            int particleX = (int)VisualEngine.getWorldXIn3D(smLasers[a_powerUpIndex][1]) + Random % (2 * spread) - spread;
            int particleY = 0;
            int particleZ = (int)VisualEngine.getWorldZIn3D(smLasers[a_powerUpIndex][3]) + Random % JUMPING_LAND_TIME;
            smLaserParticleTimer -= a_deltaTime;
            // Adding the period back, rather than resetting, keeps the leftover time so the
            // emission rate doesn't drift with frame length.
            if (smLaserParticleTimer <= 0) {
                smLaserParticleTimer += EVENT_STATE_CHANGE_MINIGAME;
                VisualEngine.startParticleEffect(13, particleX, particleY, particleZ, 1, 1);
            }
            if (smLaserSoundTimer <= 0) {
                smLaserSoundTimer = LASER_SOUND_DURATION;
                playSoundFx(ResourceIDs_Fields.RID_SND_LASERPEWPEW);
            } else {
                smLaserSoundTimer -= a_deltaTime;
            }
            // Only laser 0 counts the shared timer down, so it drops once per frame. The check
            // after it shuts off each laser that is updated once the time runs out, whether or not
            // that laser was active.
            if (a_powerUpIndex == 0) {
                smLaserPowerUpTime -= a_deltaTime;
            }
        }
        if (smLaserPowerUpTime <= 0) {
            smLasers[a_powerUpIndex][0] = 0;
        }
    }
    private static void updateMine(int a_powerUpIndex, int a_deltaTime) {
        bool active = smMines[a_powerUpIndex][0] == 1;
        int state = smMines[a_powerUpIndex][5];
        if (active && state == 0) {
            smMines[a_powerUpIndex][1] = smMines[a_powerUpIndex][2];
            // The current x moves by velocity·dt/1024 and y by a fixed -2700 per 1024 time units.
            // Index 1 keeps the previous x for the sweep in checkPowerUpCollisions.
            smMines[a_powerUpIndex][2] += smMines[a_powerUpIndex][4] * a_deltaTime >> 10;
            smMines[a_powerUpIndex][3] += -2700 * a_deltaTime >> 10;
            // The offset is measured in whole 360-unit columns from the paddle centre, so within
            // one column it is 0 and velocity is unchanged.
            int offset = (smMines[a_powerUpIndex][1] - (smPaddle[0][4] + smPaddle[0][14] / 2)) / 360;
            // The squared offset loses its sign, so the explicit sign pushes the velocity back
            // toward the paddle centre. For example, offset 2 subtracts MINE_K·4·dt/1024.
            smMines[a_powerUpIndex][4] += (offset > 0 ? -1 : 1) * (MINE_K * offset * offset * a_deltaTime >> 10);
        }
    }
    private static void updateRocket(int a_powerUpIndex, int a_deltaTime) {
        if (smRockets[a_powerUpIndex][0] == 1) {
            int state = smRockets[a_powerUpIndex][6];
            if (state == 1) {
                // The same previous/current split as the mine feeds the row sweep in
                // checkPowerUpCollisions. Velocity changes by POWER_UP_ROCKET_ACCELERATION_OFFSET
                // per 1024 time units.
                smRockets[a_powerUpIndex][2] = smRockets[a_powerUpIndex][3];
                smRockets[a_powerUpIndex][3] += smRockets[a_powerUpIndex][4] * a_deltaTime >> 10;
                smRockets[a_powerUpIndex][4] += POWER_UP_ROCKET_ACCELERATION_OFFSET * a_deltaTime >> 10;
                smRockets[a_powerUpIndex][5] -= a_deltaTime;
                // When the lifetime at index 5 goes negative, the rocket ends in state 3 with no
                // hit reference set.
                if (smRockets[a_powerUpIndex][5] < 0) {
                    smRockets[a_powerUpIndex][6] = 3;
                    smRockets[a_powerUpIndex][0] = 0;
                }
                int particleX = (int)VisualEngine.getWorldXIn3D(smRockets[a_powerUpIndex][1]);
                int particleY = 0;
                int particleZ = (int)VisualEngine.getWorldZIn3D(smRockets[a_powerUpIndex][2]);
                particleZ += 160;
                smRocketParticleTimer -= a_deltaTime;
                if (smRocketParticleTimer <= 0) {
                    smRocketParticleTimer += EVENT_STATE_CHANGE_MINIGAME;
                    VisualEngine.startParticleEffect(8, particleX, particleY, particleZ, 1, 1);
                }
            }
        }
    }
    private static void updateJump(int a_deltaTime) {
        smJumpTimer = System.Math.Max(0, smJumpTimer - a_deltaTime);
    }
    private static void updateBigBall(int a_deltaTime) {
        smBigBallTimer = System.Math.Max(0, smBigBallTimer - a_deltaTime);
    }
    private static void updateGrenade(int a_deltaTime) {
        // The state is read before anything below can change it.
        int state = smGrenadeState;
        int ball;
        bool hasGrenade;
        hasGrenade = false;
        for (ball = 0; ball < 3; ball++) {
            if (smBalls[ball][1] != 0 && smHasGrenade[ball]) {
                hasGrenade = true;
                break;
            }
        }
        // When no live ball carries the grenade, it is removed from the store.
        if (!hasGrenade) {
            removePowerupFromStore(12);
        }
        // While stored and idle, each carrier ball's position is copied into smGrenadePos so the
        // grenade follows it, and the countdown is skipped.
        if (isPowerupCollected(12) && smGrenadeState == 0) {
            for (ball = 0; ball < 3; ball++) {
                if (smBalls[ball][1] != 0 && smHasGrenade[ball]) {
                    smGrenadePos[ball][0] = smBalls[ball][4];
                    smGrenadePos[ball][1] = smBalls[ball][5];
                }
            }
            return;
        }
        // After activatePowerUps sets state 1 with 2000, the timer runs down. Going negative gives
        // state 2, which checkPowerUpCollisions consumes.
        if (state == 1) {
            smGrenadeTimer -= a_deltaTime;
            if (smGrenadeTimer < 0) {
                smGrenadeState = 2;
            }
        }
    }
    private static void updateNuke(int a_deltaTime) {
        // The countdown pauses while smPlayfieldScrollingState is nonzero. Pulsating time is the
        // time elapsed since NUKE_PULSATING_TIME was loaded.
        if (smNukeState == 1 && smPlayfieldScrollingState == 0) {
            smNukeTimer -= a_deltaTime;
            smNukePulsatingTime = NUKE_PULSATING_TIME - smNukeTimer;
            if (smNukeTimer < 0) {
                resetNuke();
                VisualEngine.smShakeTimer = 1500;
                VisualEngine.flashScreen(500);
                smStateTime = 0;
            }
        }
        if (smNukePulsatingTime > 0) {
            VisualEngine.smShakeTimer = 500;
            VisualEngine.flashScreen(500);
            int tileCount = smLayersMetadata[smSOI][1];
            int firstTile = smLayersMetadata[smSOI][7];
            int i;
            for (i = firstTile; i < firstTile + tileCount; i++) {
                if (smTileVector[i].isTileSimplexAlive() && smTileVector[i].TileSimplexType != 2) {
                    Tile tile = smTileVector[i];
                    int ball = ActiveBall;
                    // Distance from the active ball is in 360×540 cells. A tile goes once
                    // pulsating time passes distance·GUN_FIRING_PERIOD + 20, so the cleared area
                    // grows outward. For example, distX 3 and distY 4 give distance 5. Type 2
                    // tiles are skipped.
                    int distX = (smBalls[ball][4] - tile.TileSimplexXPos) / 360;
                    int distY = (smBalls[ball][5] - tile.TileSimplexYPos) / 540;
                    int distance = sqrtApproximate(distX, distY);
                    float wave = distance * GUN_FIRING_PERIOD - smNukePulsatingTime + 20;
                    if (wave < 0f) {
                        handleTileRemoval(5, i, 3, true);
                    }
                }
            }
        }
    }
    private static void updateSmartBomb(int a_powerUpIndex, int a_deltaTime) {
    }
    private static void updateUnstoppable(int a_deltaTime) {
        smUnstoppableTime = System.Math.Max(0, smUnstoppableTime - a_deltaTime);
    }
    private static void updateSoundTimers(int a_deltaTime) {
        if (smUnstoppableTime > 0) {
            // Each sound repeats whenever its timer runs out while the effect lasts. The return
            // after the big ball sound only skips that frame's decrement.
            if (smUnstoppableSoundTimer <= 0) {
                smUnstoppableSoundTimer = 1000;
                playSoundFx(ResourceIDs_Fields.RID_SND_UNSTOPPABLE);
            } else {
                smUnstoppableSoundTimer -= a_deltaTime;
            }
        }
        if (smBigBallTimer > 0) {
            if (smBigBallSoundTimer <= 0) {
                smBigBallSoundTimer = BIG_BALL_SOUND_DURATION;
                playSoundFx(ResourceIDs_Fields.RID_SND_BIGBALL);
                return;
            }
            smBigBallSoundTimer -= a_deltaTime;
        }
    }
    private static void updateMix(int a_deltaTime) {
        // The step flag is true only on frames where the timer crosses a multiple of 300. For
        // example, with 1250 and dt 70: 1250/300 = 4 and 1180/300 = 3, so the flag is set.
        smMixStep = !(smMixTime / 300 == (smMixTime - a_deltaTime) / 300);
        smMixTime = System.Math.Max(0, smMixTime - a_deltaTime);
        if (smMixTime == 0) {
            smMixStep = false;
        }
    }
    private static void updateNx(int a_deltaTime) {
        smNxTime = System.Math.Max(0, smNxTime - a_deltaTime);
        // Both 2x and 4x fall back to a multiplier of 1 when the shared timer ends.
        if (smNxTime == 0) {
            smNxMultiplier = 1;
        }
    }
    private static void updateMirror(int a_deltaTime) {
        smReverseTime = System.Math.Max(0, smReverseTime - a_deltaTime);
    }
    private static void updateBigPaddle() {
    }
    private static void updateSmallPaddle() {
    }
    private static void updateVisionTwist(int a_deltaTime) {
        smVisionTwistTimer = System.Math.Max(0, smVisionTwistTimer - a_deltaTime);
    }
    private static void updateNearVision(int a_deltaTime) {
        smNearVisionTimer = System.Math.Max(0, smNearVisionTimer - a_deltaTime);
        // Zoom moves at 1 per 1000 time units, up while the timer runs and down afterwards,
        // clamped to 0..1. For example, dt 250 changes it by 0.25.
        smNearVisionZoom += (smNearVisionTimer > 0 ? 1f : -1f) * a_deltaTime / 1000f;
        smNearVisionZoom = System.Math.Min(System.Math.Max(0f, smNearVisionZoom), 1f);
    }
    private static void updateGuns(int dt) {
        bool anyFlying = false;
        int i;
        for (i = 0; i < smGunBullets.Length; i++) {
            if (smGunBullets[i][3] == 1) {
                smGunBullets[i][0] += getBulletVX(i) * dt;
                smGunBullets[i][1] += getBulletVY(i) * dt;
                anyFlying = true;
            }
        }
        // The appear timer ramps up while the gun is active and down otherwise, clamped to
        // 0..GUN_CANNON_APPEAR_END.
        smGunPowerUpTimer = System.Math.Max(0, System.Math.Min(GUN_CANNON_APPEAR_END, smGunPowerUpTimer + (smGunActive ? dt : -dt)));
        // Once all 35 bullets are used and none is still flying, the gun switches off.
        if (!anyFlying && smCurrentBullet == 35 && smGunActive) {
            smGunActive = false;
            return;
        }
        // Cannons fire only after the appear timer is full. The sound plays once while
        // smGunsSoundPlayed stays set.
        if (smGunPowerUpTimer < GUN_CANNON_APPEAR_END) {
            return;
        }
        if (!smGunsSoundPlayed) {
            playSoundFx(ResourceIDs_Fields.RID_SND_GUNS);
            smGunsSoundPlayed = true;
        }
        for (i = 0; i < smGunCannonTimer.Length; i++) {
            smGunCannonTimer[i] += dt;
            smGunTriggerTimer[i] += dt;
            // Subtracting the period keeps the remainder. Even a long frame fires at most one
            // bullet per cannon.
            if (smGunTriggerTimer[i] >= GUN_FIRING_PERIOD) {
                smGunTriggerTimer[i] -= GUN_FIRING_PERIOD;
                fireBullet(i);
            }
        }
    }
    private static int getBulletVX(int bullet) {
        // The speed is 10 per time unit along the bullet's stored angle. Velocity is applied as
        // v·dt in updateGuns and undone the same way in the collision test. Y is negated like the
        // ball direction in spawnMultiball.
        return 10 * getCos(smGunBullets[bullet][2]) >> 12;
    }
    private static int getBulletVY(int bullet) {
        return -10 * getSin(smGunBullets[bullet][2]) >> 12;
    }
    private static void fireBullet(int cannon) {
        // Bullets are used in order from a pool of 35 and never reused here. Cannon 1 fires from
        // the paddle's right edge and the other cannon from its left edge.
        if (smCurrentBullet >= 35) {
            return;
        }
        smGunBullets[smCurrentBullet][3] = 1;
        int x = smPaddle[0][4] + (cannon == 1 ? smPaddle[0][14] : 0);
        int y = smPaddle[0][5];
        smGunBullets[smCurrentBullet][0] = x;
        smGunBullets[smCurrentBullet][1] = y;
        int angle = getCannonAngle(cannon);
        smGunBullets[smCurrentBullet][2] = angle;
        smCurrentBullet++;
    }
    public static int getCannonAngle(int cannon) {
        // Cannon 0 is based at 128 and cannon 1 at 64. Each swings from its base by 64·|sin|>>12
        // of half its own timer, so the two sweep independently.
        int baseAngle = cannon == 0 ? 128 : 64;
        int sweep = 64;
        return baseAngle + (sweep * System.Math.Abs(getSin(smGunCannonTimer[cannon] / 2)) >> 12);
    }
}
