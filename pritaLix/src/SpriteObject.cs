/*
 * Plays and draws frame animations packed into short arrays: a header with pivot, size and frame
 * count, a three-short record per frame for delay, alpha and a data pointer, and per-frame data
 * holding collision boxes followed by drawable blocks. setAnimation picks an animation and resets
 * frame, loop counter and elapsed time, and logicUpdate then advances frames by elapsed time. draw
 * blends the alpha of the current and next frame. At full opacity it draws every block; otherwise
 * drawTransparent draws only image blocks. Images go through iWrapper and shapes through the LCDUI
 * Graphics object and VelronoUtilities, and the constructors count image references with
 * VelronoUtilities.modImgRefCounter.
 */
using evdelix.javax.microedition.lcdui;


public class SpriteObject
	{
	    /// <summary>
	    /// logicUpdate only decrements a positive loop counter, so -1 never reaches zero and
	    /// FinishedAnimation stays false.
	    /// </summary>
	    public const int LOOP_FOREVER = -1;
	    /// <summary>
	    /// Each collision box takes five shorts in frame data: type, x, y, width, height; the PARAM
	    /// values are 1-based positions in that record, matched to getCollisionBoxValue, which
	    /// subtracts 2 from the x index returned by getCollisionBox.
	    /// </summary>
	    public const int COLLISION_BOX_NB_PARAMS = 5;
	    public const int COLLISION_BOX_PARAM_TYPE = 1;
	    public const int COLLISION_BOX_PARAM_X = 2;
	    public const int COLLISION_BOX_PARAM_Y = 3;
	    public const int COLLISION_BOX_PARAM_WIDTH = 4;
	    public const int COLLISION_BOX_PARAM_HEIGHT = 5;
	    /// <summary>
	    /// Shared by reference with clones and with callers of AllAnimationData.
	    /// </summary>
	    private short[][] mAnimations;
	    /// <summary>
	    /// Indices 0 to 4 hold pivot X, pivot Y, width, height and frame count; each frame's record
	    /// is read at a VelronoUtilities FRAME_ constant plus frameIndex * 3.
	    /// </summary>
	    protected internal short[] mCurrentAnimation;
	    protected internal int mCurrentFrameIndex;
	    /// <summary>
	    /// Time carried within the current frame, compared with its delay in logicUpdate and used
	    /// as the blend weight in draw.
	    /// </summary>
	    private int mElapsedTime;
	    private bool mForceEachFrame;
	    private int mLoopCount;
	    /// <summary>
	    /// Passes still to play, copied from mLoopCount whenever AnimationFrame is set.
	    /// </summary>
	    private int mLoopCounter;
		
	    public virtual int FrameCount
	    {
	        get
	        {
	            return mCurrentAnimation[4];
	        }
	    }

	    public virtual int AnimationLength
	    {
	        get
	        {
		        // Sums the delay at position 6 of each three-short frame record (data[6], data[9],
		        // ...); three frames of 100, 100 and 200 give 400.
		        int result = 0;
		        int i = mCurrentAnimation[4];
		        int offset = 6;
		        while (--i >= 0)
		        {
		            result += mCurrentAnimation[offset];
		            offset += 3;
		        }
		        return result;
	        }
	    }

	    public virtual short[] CurrentAnimationData
	    {
	        get
	        {
	            return mCurrentAnimation;
	        }
	    }

	    public virtual int CollisionBoxes
	    {
	        get
	        {
	            // Masking with FRAME_POINTER_MASK leaves the offset of the frame's data, whose
	            // first short is its collision box count.
	            return mCurrentAnimation[VelronoUtilities.FRAME_POINTER + mCurrentFrameIndex * 3] & VelronoUtilities.FRAME_POINTER_MASK;
	        }
	    }

	    public virtual int CurrentFrameWidth
	    {
	        get
	        {
				
	            // Horizontal span of image blocks only; shapes are stepped over. An image at x -10
	            // that is 30 wide and one at x 5 that is 40 wide give left -10, right 45, width
	            // 55.
	            short[] data = mCurrentAnimation;
	            int offset = data[VelronoUtilities.FRAME_POINTER + mCurrentFrameIndex * 3] & VelronoUtilities.FRAME_POINTER_MASK;
	            int nbSets = data[offset++];
	            offset += nbSets * 5; // skip the blocks
	            int nbBlocks = data[offset++];
	            int left = int.MaxValue;
	            int right = int.MinValue;
				
	            if (nbBlocks == 0)
	                return 0;
				
	            // loop
	            while (--nbBlocks >= 0)
	            {
	                int type = data[offset++];
					
	                if (type == 1)
	                {
	                    int x = data[offset++];
	                    // The y value is skipped because only the horizontal span matters.
	                    offset++;
	                    int imageIndex = data[offset++];
	                    int x2 = x + iWrapper.getImageWidth(imageIndex);
					
	                    if (x < left)
	                        left = x;
	                    if (x2 > right)
	                        right = x2;
	                }
	                else
	                {
	                    // Non-image blocks start with two color shorts; a polygon then holds a
	                    // point count and two shorts per point, and other shapes hold four shorts.
	                    offset += 2;
	                    if (type == 6)
	                    {
	                        int size = data[offset++];
	                        offset += size << 1;
	                    }
	                    else
	                    {
	                        offset += 4;
	                    }
	                }
	            }
	
	            // Still true when the frame had blocks but none were images.
	            if (right < left)
	                return 0;
	            return (right - left);
	        }
	    }

	    public virtual int CurrentAnimationIndex
	    {
	        get
	        {
	            int result = 0;
	            // Compares array references, so it finds the exact array setAnimation chose, not
	            // one with equal contents.
	            while (mCurrentAnimation != mAnimations[result])
	                result++;
	            return result;
	        }
	    }

	    public virtual int AnimationCount
	    {
	        get
	        {
	            return mAnimations.Length;
	        }
	    }

	    public virtual int AnimationFrame
	    {
	        set
	        {
	            // Setting a frame also restarts loop counting and the frame's time.
	            mCurrentFrameIndex = value;
	            mLoopCounter = mLoopCount;
	            mElapsedTime = 0;
	        }
	    }

	    public virtual int CurrentFrameIndex
	    {
	        get
	        {
	            return mCurrentFrameIndex;
	        }
	    }

	    public virtual bool FinishedAnimation
	    {
	        get
	        {
	            // Becomes true when the last pass ends; with LOOP_FOREVER it never does.
	            return mLoopCounter == 0;
	        }
	    }

	    public virtual int PivotX
	    {
	        get
	        {
	            return mCurrentAnimation[0];
	        }
	    }

	    public virtual int PivotY
	    {
	        get
	        {
	            return mCurrentAnimation[1];
	        }
	    }

	    public virtual int Width
	    {
	        get
	        {
	            return mCurrentAnimation[2];
	        }
	    }

	    public virtual int Height
	    {
	        get
	        {
	            return mCurrentAnimation[3];
	        }
	    }

	    public virtual short[][] AllAnimationData
	    {
	        get
	        {
	            return mAnimations;
	        }
	    }

	    public SpriteObject(short[][] animations, bool loop)
	    {
	        mAnimations = animations;
	        // Each sprite raises the image reference count of every animation it holds by one.
	        int i = animations.Length;
	        while (--i >= 0)
	            VelronoUtilities.modImgRefCounter(animations[i], 1);
	        // Without looping, one pass plays and then the last frame is held.
	        setAnimation(0, loop ? LOOP_FOREVER : 1, false);
	    }

	    public SpriteObject(short[] animation, bool loop)
	    {
	        mAnimations = new short[][]
	        {animation};
	        int i = mAnimations.Length;
	        while (--i >= 0)
	            VelronoUtilities.modImgRefCounter(mAnimations[i], 1);
	        setAnimation(0, loop ? LOOP_FOREVER : 1, false);
	    }

	    public virtual SpriteObject makeClone()
	    {
	        // The clone shares the same arrays and counts their images again; any finite loop
	        // count becomes a single pass, starting at animation 0, frame 0.
	        return new SpriteObject(mAnimations, mLoopCount == LOOP_FOREVER);
	    }

	    public virtual void setMovement(sbyte[] environment, int movementId)
	    {
	    }

	    public virtual int getCollisionBox(int id)
	    {
	        // Scans the frame's box records for the given type and returns the index of its x
	        // value, or -1; with the count at 40 and a matching first box typed at 41, it returns
	        // 42.
	        int offset = CollisionBoxes;
	        // parse through the list of collision boxes
	        int i = mCurrentAnimation[offset++];
	        while (--i >= 0)
	        {
	            int boxType = mCurrentAnimation[offset];
	            if (boxType == id)
	                return offset + 1;
	            offset += COLLISION_BOX_NB_PARAMS;
	        }
	        return -1;
	    }

	    public virtual void logicUpdate(int deltaTime)
	    {
	        // Advances while the carried time covers the current delay; two frames of 100, loop
	        // count 1 and deltaTime 250 go to frame 1 with 150 left, then wrap, drop the counter
	        // to 0, hold frame 1 and keep 50.
	        int frameDelay = mCurrentAnimation[VelronoUtilities.FRAME_DELAY + mCurrentFrameIndex * 3];
	        mElapsedTime += deltaTime;
	        while (mElapsedTime >= frameDelay)
	        {
	            mElapsedTime -= frameDelay;
	            if (mForceEachFrame)
	                mElapsedTime = 0;
	            int nbFrames = mCurrentAnimation[4];
	            mCurrentFrameIndex++;
	            if (mCurrentFrameIndex >= nbFrames)
	            {
	                // LOOP_FOREVER is negative, so it is never decremented.
	                if (mLoopCounter > 0)
	                    mLoopCounter--;
	                mCurrentFrameIndex = 0;
	                // Any further passes of the loop land here again, so the last frame stays
	                // shown.
	                if (mLoopCounter == 0)
	                    mCurrentFrameIndex = nbFrames - 1;
	            }
	            // The new frame's delay decides whether another step fits in the remaining time.
	            frameDelay = mCurrentAnimation[VelronoUtilities.FRAME_DELAY + mCurrentFrameIndex * 3];
	        }
	    }

        public virtual void drawAlpha(Graphics g, int x, int y, int alpha)
        {
            drawTransparent(g, x, y, alpha);
        }

	    public virtual void draw(Graphics g, int x, int y)
	    {
			
	        short[] data = mCurrentAnimation;
	        // The frame faded toward is the next one, wrapping to 0, or the current one once the
	        // animation has finished.
	        int nextFrame = mCurrentFrameIndex + 1;
	        if (nextFrame == mCurrentAnimation[4])
	        {
	            nextFrame = 0;
	            if (mLoopCounter == 0)
	                nextFrame = mCurrentFrameIndex;
	        }
			
	        int alpha = data[VelronoUtilities.FRAME_ALPHA + mCurrentFrameIndex * 3];
	        int nextAlpha = data[VelronoUtilities.FRAME_ALPHA + nextFrame * 3];
	        int totalTime = data[VelronoUtilities.FRAME_DELAY + mCurrentFrameIndex * 3];
			
	        // Linear blend by elapsed time: alpha 255, next 0, delay 100 and elapsed 25 give (0*25
	        // + 255*75)/100 = 191.
	        alpha = (nextAlpha * mElapsedTime + alpha * (totalTime - mElapsedTime)) / totalTime;
	        // Any value below full opacity goes through drawAlpha, which draws image blocks only.
	        if (alpha != 255)
	        {
	            drawAlpha(g, x, y, alpha);
	            return ;
	        }
			
	        // Subtracting the pivot places the pivot point at (x, y).
	        x -= data[0];
	        y -= data[1];
	        int offset = data[VelronoUtilities.FRAME_POINTER + mCurrentFrameIndex * 3] & VelronoUtilities.FRAME_POINTER_MASK;
	        int nbSets = data[offset++];
	        offset += nbSets * 5; // skip the blocks
	        int nbBlocks = data[offset++];
			// loop
	        while (--nbBlocks >= 0)
	        {
	            int type = data[offset++];
				
	            if (type == 1)
	            {
	                int modX = data[offset++] + x;
	                int modY = data[offset++] + y;
	                int imageIndex = data[offset++];
	                iWrapper.drawImage((int) imageIndex, (int) modX, (int) modY);
	            }
	            else
	            {
	                // color
	                g.setColor(((int) data[offset] << 16) | data[offset + 1] & 0xffff);
	                // The color set above puts the first short in the high 16 bits and masks the
	                // second to 16 bits so its sign bit is not spread.
	                offset += 2;
	                if (type == 4)
	                {
	                    // Lines take two endpoints; the rectangle and ellipse types below take x,
	                    // y, width and height.
	                    g.drawLine(x + data[offset], y + data[offset + 1], x + data[offset + 2], y + data[offset + 3]);
	                    offset += 4;
	                }
	                else if (type == 3)
	                {
	                    g.drawRect(x + data[offset], y + data[offset + 1], data[offset + 2], data[offset + 3]);
	                    offset += 4;
	                }
	                else if (type == 2)
	                {
	                    g.fillRect(x + data[offset], y + data[offset + 1], data[offset + 2], data[offset + 3]);
	                    offset += 4;
	                }
	                else if (type == 5)
	                {
	                    VelronoUtilities.fillEllipse(g, x + data[offset], y + data[offset + 1], data[offset + 2], data[offset + 3]);
	                    offset += 4;
	                }
	                else if (type == 6)
	                {
	                    int size = data[offset++];
	                    // fillPolygon reads size points from data at offset, and offset then moves
	                    // past size * 2 shorts.
	                    VelronoUtilities.fillPolygon(g, x, y, data, offset, size);
	                    offset += size << 1;
	                }
	            }
	        }
	    }

	    public virtual void setAnimation(int index, int loopCount, bool forceEachFrame)
	    {
	        // mLoopCount must be set before AnimationFrame, since that setter copies it into the
	        // loop counter.
	        mCurrentAnimation = mAnimations[index];
	        mLoopCount = loopCount;
	        mForceEachFrame = forceEachFrame;
	        AnimationFrame = 0;
	    }

	    public virtual void freeResources()
	    {
	    }

	    public virtual short getCollisionBoxValue(int boxIndex, int paramNb)
	    {
	        // With x index 42 from getCollisionBox, COLLISION_BOX_PARAM_WIDTH gives 44 and
	        // COLLISION_BOX_PARAM_TYPE gives 41; 0 is returned with no data or past the array end.
	        int i = boxIndex + paramNb - 2;
	        if (mAnimations == null || mCurrentAnimation == null || i >= mCurrentAnimation.Length)
	            return 0;
	        return mCurrentAnimation[i];
	    }

        public virtual void drawFrame(Graphics g, int x, int y, int frameIndex)
        {
            // Only the frame index is swapped; elapsed time and loop counter stay, so draw still
            // blends alpha using the current elapsed time against the given frame's delay.
            int backupFrameIndex = mCurrentFrameIndex;
            int backupAnimationFrame = mCurrentFrameIndex;
            mCurrentFrameIndex = frameIndex;
            draw(g, x, y);
            mCurrentFrameIndex = backupFrameIndex;
            mCurrentFrameIndex = backupAnimationFrame;
        }

		public virtual void draw(Graphics g, int x, int y, int offset)
		{
		    // Restarts at frame 0 and advances by offset, so the drawn frame is the one offset
		    // time after the start; the sprite keeps this state afterwards.
		    AnimationFrame = 0;
		    logicUpdate(offset);
		    draw(g, x, y);
		}

		public virtual int getAlphaForTime(int offset)
		{
			
		    // Same blend as draw with offset in place of elapsed time; on the last frame it
		    // returns that frame's alpha without wrapping. Alpha 100, next 200, delay 50 and
		    // offset 10 give (200*10 + 100*40)/50 = 120.
		    short[] data = mCurrentAnimation;
		    int nextFrame = mCurrentFrameIndex + 1;
		    if (nextFrame == mCurrentAnimation[4])
		    {
		        return data[VelronoUtilities.FRAME_ALPHA + mCurrentFrameIndex * 3];
		    }
			
		    int alpha = data[VelronoUtilities.FRAME_ALPHA + mCurrentFrameIndex * 3];
		    int nextAlpha = data[VelronoUtilities.FRAME_ALPHA + nextFrame * 3];
		    int totalTime = data[VelronoUtilities.FRAME_DELAY + mCurrentFrameIndex * 3];
			
		    alpha = (nextAlpha * offset + alpha * (totalTime - offset)) / totalTime;
		    return alpha;
		}

	    public virtual void drawTransparent(Graphics g, int x, int y, int alpha)
	    {
	        // A negative alpha counts down from 255, so -55 becomes 200; -255 or less draws
	        // nothing.
	        if (alpha < 0)
	        {
	            alpha = 255 + alpha;
	        }
	        if (alpha <= 0)
	            return ;
			
	        short[] data = mCurrentAnimation;
	        x -= data[0];
	        y -= data[1];
	        int offset = data[VelronoUtilities.FRAME_POINTER + mCurrentFrameIndex * 3] & VelronoUtilities.FRAME_POINTER_MASK;
	        int nbSets = data[offset++];
	        offset += nbSets * 5; // skip the blocks
	        int nbBlocks = data[offset++];
	        // loop
	        while (--nbBlocks >= 0)
	        {
	            int type = data[offset++];
				
	            // Only images take alpha; shape blocks are stepped over by their lengths.
	            if (type == 1)
	            {
	                int modX = data[offset++] + x;
	                int modY = data[offset++] + y;
	                int imageIndex = data[offset++];
	                iWrapper.drawImage((int) imageIndex, (int) modX, (int) modY, alpha);
	            }
	            else
	            {
	                offset += 2;
	                if (type == 6)
	                {
	                    int size = data[offset++];
	                    offset += size << 1;
	                }
	                else
	                {
	                    offset += 4;
	                }
	            }
	        }
	    }

	    public virtual void drawSpriteOnRectangle(Graphics g, Engine3D.CYLENIXTransform transform, int x, int y, 
            int w, int h, int alpha)
	    {
	        // Maps image blocks and filled rectangles (type 2) into fractions of the rectangle (x,
	        // y, w, h) in pivot-relative units; with pivot X 16, a 32-wide image at 0, x -16 and w
	        // 32 spans 0 to 1.
	        short[] data = mCurrentAnimation;
	        float SpritePivotX = data[0];
	        float SpritePivotY = data[1];
	        int offset = data[VelronoUtilities.FRAME_POINTER + mCurrentFrameIndex * 3] & VelronoUtilities.FRAME_POINTER_MASK;
	        int nbSets = data[offset++];
	        offset += nbSets * 5; // skip the blocks
	        int nbBlocks = data[offset++];
	        // loop
	        while (--nbBlocks >= 0)
	        {
	            int type = data[offset++];
				
	            if (type == 1)
	            {
	                float modX = -SpritePivotX + data[offset++];
	                float modY = -SpritePivotY + data[offset++];
	                int imageIndex = data[offset++];
	                float r_modX = (modX - x) / w;
	                float r_modX2 = (modX + iWrapper.getImageWidth(imageIndex) - x) / w;
	                float r_modY = (modY - y) / h;
	                float r_modY2 = (modY + iWrapper.getImageHeight(imageIndex) - y) / h;
	                iWrapper.drawImageOnRect((int) imageIndex, transform, (float) r_modX, (float) r_modY, (float) r_modX2, 
                            (float) r_modY2, alpha);
	            }
	            else
	            {
	                // Same packing as in draw: 0x00FF and (short)0x8000 give 0xFF8000.
	                int color = ((int) data[offset] << 16) | data[offset + 1] & 0xffff;
                    offset += 2; 
	                // Polygons and other shapes are skipped, only their lengths consumed.
	                if (type == 6)
	                {
	                    int size = data[offset++];
	                    offset += size << 1;
	                }
	                else if (type == 2)
	                {
	                    // These four reads advance offset themselves, so no extra step follows.
	                    float modX = -SpritePivotX + data[offset++];
	                    float modY = -SpritePivotY + data[offset++];
	                    float rw = data[offset++];
	                    float rh = data[offset++];
	                    float r_modX = (modX - x) / w;
	                    float r_modX2 = (modX + rw - x) / w;
	                    float r_modY = (modY - y) / h;
	                    float r_modY2 = (modY + rh - y) / h;
	                    iWrapper.fillRectOnRect(transform, r_modX, r_modY, r_modX2, r_modY2, color);
	                }
	                else
	                {
	                    offset += 4;
	                }
	            }
	        }
	    }

        public static void fillAlphaRect(Graphics g, int x, int y, int w, int h, 
                float red, float green, float blue, float alpha) {
            // Passes the rectangle and float color and alpha straight to iWrapper.fillRect.
            iWrapper.fillRect(x, y, w, h, red, green, blue, alpha);    
        }
	}
