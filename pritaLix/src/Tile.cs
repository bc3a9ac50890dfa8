public class Tile
{
	public const int TILE_KILL_BIT = 31;
	public const int TILE_SIZE_BIT = 29;
	public const int TILE_TYPE_BIT = 23;
	public const int TILE_COLR_BIT = 20;
	public const int TILE_TIME_BIT = 15;
	public const int TILE_STATE_BIT = 12;
	public const int TILE_CNTR_BIT = 10;
	public const int TILE_XPOS_BIT = 5;
	public const int TILE_YPOS_BIT = 0;
	public const int TILE_KILL_MASK = 0x1;
	public const int TILE_SIZE_MASK = 0x3;
	public const int TILE_TYPE_MASK = 0x3F;
	public const int TILE_COLR_MASK = 0x7;
	public const int TILE_TIME_MASK = 0x1F;
	public const int TILE_STATE_MASK = 0x7;
	public const int TILE_CNTR_MASK = 0x3;
	public const int TILE_XPOS_MASK = 0x1F;
	public const int TILE_YPOS_MASK = 0x1F;
	public static readonly int TILE_KILL_NEG_MASK = 0x7FFFFFFF;
	/// <summary>
	/// Each negative mask is written out by hand and must stay equal to the expression beside it.
	/// Changing a BIT or MASK constant without recomputing these will corrupt the neighbouring
	/// fields.
	/// </summary>
	public static readonly int TILE_SIZE_NEG_MASK = unchecked((int)0x9FFFFFFF);   // ~ (TILE_SIZE_MASK << TILE_SIZE_BIT);
	public static readonly int TILE_TYPE_NEG_MASK = unchecked((int)0xE07FFFFF);   // ~ (TILE_TYPE_MASK << TILE_TYPE_BIT);
	public static readonly int TILE_COLR_NEG_MASK = unchecked((int)0xFF8FFFFF);   // ~ (TILE_COLR_MASK << TILE_COLR_BIT);
	public static readonly int TILE_TIME_NEG_MASK = unchecked((int)0xFFF07FFF);   // ~ (TILE_TIME_MASK << TILE_TIME_BIT);
	public static readonly int TILE_STATE_NEG_MASK = unchecked((int)0xFFFF8FFF);  // ~ (TILE_STATE_MASK << TILE_STATE_BIT);
	public static readonly int TILE_CNTR_NEG_MASK = unchecked((int)0xFFFFF3FF);   // ~ (TILE_CNTR_MASK << TILE_CNTR_BIT);
	public static readonly int TILE_XPOS_NEG_MASK = unchecked((int)0xFFFFFC1F);   // ~ (TILE_XPOS_MASK << TILE_XPOS_BIT);
	public static readonly int TILE_YPOS_NEG_MASK = unchecked((int)0xFFFFFFE0);   // ~ (TILE_YPOS_MASK << TILE_YPOS_BIT);
	public const int TILE_STATE_NORMAL = 0;
	public const int TILE_STATE_EXPLODING = 1;
	public const int TILE_STATE_EXPLODED = 2;
	/// <summary>
	/// State 5 still fits the 3-bit state field, which holds 0 to 7.
	/// </summary>
	public const int TILE_STATE_MOVED = 5;
	/// <summary>
	/// The timer values rise by one per 250 ms: 2000 ms is 8 and 5000 ms is 20. All of them fit the
	/// 5-bit time field, whose maximum is 31.
	/// </summary>
	public const int TILE_TIMER_0250_mS = 1;
	public const int TILE_TIMER_0500_mS = 2;
	public const int TILE_TIMER_0750_mS = 3;
	public const int TILE_TIMER_1000_mS = 4;
	public const int TILE_TIMER_2000_mS = 8;
	public const int TILE_TIMER_5000_mS = 20;
	public const int TILE_TYPE_VOID = 0;
	public const int TILE_TYPE_KEY = 1;
	public const int TILE_TYPE_UNBREAKABLE = 2;
	public const int TILE_TYPE_BLOCKER = 3;
	public const int TILE_TYPE_BLOCKER_2 = 4;
	public const int TILE_TYPE_BLOCKER_4 = 5;
	public const int TILE_TYPE_BONUS = 6;
	public const int TILE_SIZE_SMALL = 1;
	public const int TILE_SIZE_MEDIUM = 2;
	public const int TILE_SIZE_LARGE = 3;
	
	private int mState;
						
    private int mX;
    private int mY;
    public bool mRotating;
    public int mTimeIncrease;
    public bool mReverse;

    // States 
    // 000  Normal, represents a block on the grid that does not have any state
    // 001  Exploding, represents abox that's about to explode, depending on the counter, this state will be displayed differently
    // 010  Exploded, represents a block that has exploed and can be removed wwhen all other blocks are done
    // 101  Moved?


    /**
     * WARNING: WARNING: WARNING: 
     *
     * This function has been modified/written to return the size as an indicator of actual size and not as a state.
     *
     * 01 - Small Block - 360 X 540
     * 10 - Medium Block - 720 X 540
     * 11 - Large Block - 720 X 1080
     *
     * @return
     */
    public virtual int TileSimplexSize
    {
        // Size has no setter; it can only be set through encodeTileSimplexStatus or the packed-int
        // constructor.
        get
        {
            // The uint cast makes the shift logical, so a set kill bit does not sign-extend into
            // the result. The mask then isolates the field.
            return ((((int)((uint)mState >> TILE_SIZE_BIT)) & TILE_SIZE_MASK));
        }
        
    }
    public virtual int TileSimplexType
    {
        get
        {
            return ((((int)((uint)mState >> TILE_TYPE_BIT)) & TILE_TYPE_MASK));
        }
        set
        {
            // Shift binds tighter than & and & tighter than |, so the old field is cleared before
            // the new one is ORed in. The value is masked first, so an out-of-range value wraps
            // instead of spilling into other fields; a type of 65 stores 1.
            mState = mState & TILE_TYPE_NEG_MASK | (value & TILE_TYPE_MASK) << TILE_TYPE_BIT; // type
            
        }
        
    }
    public virtual int TileSimplexColor
    {
        get
        {
            return ((((int)((uint)mState >> TILE_COLR_BIT)) & TILE_COLR_MASK));
        }
        set
        {
            mState = mState & TILE_COLR_NEG_MASK | (value & TILE_COLR_MASK) << TILE_COLR_BIT; // color
            
        }
        
    }
    public virtual int TileSimplexTime
    {
        get
        {
            return ((((int)((uint)mState >> TILE_TIME_BIT)) & TILE_TIME_MASK));
        }
        set
        {
            mState = mState & TILE_TIME_NEG_MASK | (value & TILE_TIME_MASK) << TILE_TIME_BIT; // time
            
        }
        
    }
    public virtual int TileSimplexState
    {
        get
        {
            return ((((int)((uint)mState >> TILE_STATE_BIT)) & TILE_STATE_MASK));
        }
        set
        {
            mState = mState & TILE_STATE_NEG_MASK | (value & TILE_STATE_MASK) << TILE_STATE_BIT; // status
            
        }
        
    }
    public virtual int TileSimplexCounter
    {
        get
        {
            return ((((int)((uint)mState >> TILE_CNTR_BIT)) & TILE_CNTR_MASK));
        }
        set
        {
            mState = mState & TILE_CNTR_NEG_MASK | (value & TILE_CNTR_MASK) << TILE_CNTR_BIT; // counter
            
        }
        
    }
    public virtual int TileSimplexXPos
    {
        get
        {
            return mX;
        }
        set
        {
            mX = value;
            
        }
        
    }
    public virtual int TileSimplexYPos
    {
        get
        {
            return mY;
        }
        set
        {
            mY = value;
            
        }
        
    }
    public virtual int TileSimplexGridXPos
    {
        get
        {
            // Integer division truncates, so any pixel X from 720 to 1079 maps to grid column 2.
            // Negative values truncate toward zero.
            return mX / 360;
        }
        set
        {
            mX = value * 360;
            
        }
        
    }
    
    //----------------------------------------------------
    // This getter will be here to compute the width of a block based on its type
    //----------------------------------------------------
    /**
     * WARNING: WARNING: WARNING: 
     *
     * This function has been modified/written to return the size as an indicator of actual width and not as a state.
     *
     * 01 - Small Block - 360 X 540
     * 10 - Medium Block - 720 X 540
     * 11 - Large Block - 720 X 1080
     * 
     * @return
     */
    public virtual int TileSimplexWidth
    {
        get
        {
            // Size 0, as left by the default constructor or by encoding size 0, matches no case
            // and gives width 0.
            int ret = 0;
            switch (TileSimplexSize)
            {
                case TILE_SIZE_SMALL: 
                    ret = 360;
                    break;
                
                case TILE_SIZE_MEDIUM: 
                    ret = 720;
                    break;
                
                case TILE_SIZE_LARGE: 
                    ret = 720;
                    break;
                
            }
            return ret;
            
        }
        
    }
    
    //----------------------------------------------------
    // This getter will be here to compute the height of a block based on its type
    //----------------------------------------------------
    /**
     * WARNING: WARNING: WARNING: 
     *
     * This function has been modified/written to return the size as an indicator of actual height and not as a state.
     *
     * 01 - Small Block - 360 X 540
     * 10 - Medium Block - 720 X 540
     * 11 - Large Block - 720 X 1080
     * 
     * @return
     */
    public virtual int TileSimplexHeight
    {
        get
        {
            // As with width, size 0 gives height 0.
            int ret = 0;
            switch (TileSimplexSize)
            {
                
                case TILE_SIZE_SMALL: 
                    ret = 540;
                    break;
                
                case TILE_SIZE_MEDIUM: 
                    ret = 540;
                    break;
                
                case TILE_SIZE_LARGE: 
                    ret = 1080;
                    break;
                
            }
            return ret;
            
        }
        
    }
    public virtual int TileSimplexGridYPos
    {
        get
        {
            // One grid row is 540 pixels, the small block height, so pixel Y 1100 maps to row 2.
            return mY / 540;
        }
        set
        {
            mY = value * 540;
        }
    }

    /// <summary>
    /// Every field starts at zero: alive, void type, size 0, at pixel (0, 0).
    /// </summary>
    public Tile()
    {
    }

    public Tile(int params_Renamed)
    {
        // The xpos and ypos bits are cleared here, so mState never holds a position; the position
        // lives only in mX and mY as pixels.
        mState = params_Renamed & (TILE_XPOS_NEG_MASK & TILE_YPOS_NEG_MASK);
        // 0x3E0 equals TILE_XPOS_MASK << TILE_XPOS_BIT. A word of 0x45 gives grid (2, 5), so mX =
        // 720 and mY = 2700.
        TileSimplexGridXPos = ((params_Renamed & 0x3E0) >> TILE_XPOS_BIT);
        TileSimplexGridYPos = (params_Renamed & 0x1F);
    }

    //-------------------------------------------------
    // This is the copy constructor for the tile object
    //-------------------------------------------------
    public Tile(Tile tile)
    {
        mState = tile.mState;
        mX = tile.mX;
        mY = tile.mY;
        mRotating = tile.mRotating;
        mTimeIncrease = tile.mTimeIncrease;
        mReverse = tile.mReverse;
    }

    //-------------------------------------------
    // Returns true if the tile is not been killed
    //-------------------------------------------
    public virtual bool isTileSimplexAlive()
    {
        return ((((int)((uint)mState >> TILE_KILL_BIT)) & TILE_KILL_MASK) == 0);
    }
    
    //---------------------
    // Kills a particular tile
    //---------------------
    public virtual void killTileSimplex()
    {
        // 0x80000000 is above int.MaxValue, so it needs unchecked to set bit 31.
        mState |= unchecked((int)0x80000000);
    }
    public virtual void setTileSimplexAlive()
    {
        // Only bit 31 is cleared; every other field is left as it was.
        mState &= TILE_KILL_NEG_MASK;
    }
    public virtual void encodeTileSimplexStatus(int a_size, int a_type, int a_color, int a_time, int a_state, int a_xpos, int a_ypos)
    {
        int counter = 0;
        switch (a_type)
        {
            case TILE_TYPE_BLOCKER: 
                counter = 0;
                break;
            
            case TILE_TYPE_BLOCKER_2: 
                counter = 1;
                break;
            
            case TILE_TYPE_BLOCKER_4: 
                counter = 3;
                break;
            
            default:
                counter = 0;
                break;
            
        }
        // This rebuilds the whole word, so the kill bit ends up cleared and the tile is alive
        // again. The counter is derived from the type, not passed in: BLOCKER_2 starts at 1,
        // BLOCKER_4 at 3, and every other type at 0.
        mState = ((a_size & TILE_SIZE_MASK) << TILE_SIZE_BIT) | ((a_type & TILE_TYPE_MASK) << TILE_TYPE_BIT) | ((a_color & TILE_COLR_MASK) << TILE_COLR_BIT) | ((a_time & TILE_TIME_MASK) << TILE_TIME_BIT) | ((a_state & TILE_STATE_MASK) << TILE_STATE_BIT) | ((counter & TILE_CNTR_MASK) << TILE_CNTR_BIT);
        TileSimplexGridXPos = a_xpos;
        TileSimplexGridYPos = a_ypos;
        mRotating = false;
        mTimeIncrease = 0;
        mReverse = false;
    }

    //-------------------------
    // This function will replicate one tile onto another
    //-------------------------
    public virtual void copy(Tile tile)
    {
        mState = tile.mState;
        mX = tile.mX;
        mY = tile.mY;
        mRotating = tile.mRotating;
        mTimeIncrease = tile.mTimeIncrease;
        mReverse = tile.mReverse;
    }
}
