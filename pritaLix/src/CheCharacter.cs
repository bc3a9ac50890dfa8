/// <summary>
/// Plays a ten-part animated character: init loads a mesh and a keyframe track for each part,
/// update advances a clock and picks two keyframes plus a blend weight, and draw poses every part
/// from those values and then draws the particle system. Animation runs as segments, which are
/// start and end keyframe pairs taken from FRAMES. When a segment ends, the queued one starts and
/// switchFrames queues the one after it from the current state. State switches at once and restarts
/// the clip, while NextState and switchToIdle only take effect when the running segment ends. init
/// must run before update or draw.
/// </summary>
public class CheCharacter {
    
    /// <summary>
    /// Pairs of resource IDs for the NUMBER_OF_PARTS parts: the mesh is at even index i*2 and its
    /// keyframe track at i*2+1. Some tracks are listed for more than one part, so those parts get
    /// the same transforms.
    /// </summary>
    private static readonly int[] MESHES_ANIMATIONS = new int[]{ResourceIDs_Fields.RID_DAT_CHE_MAIN_EYE_LEFT_GLOW, ResourceIDs_Fields.RID_DAT_CHE_MAIN_EYE_LEFT_GLOW_ANIMATION, ResourceIDs_Fields.RID_DAT_CHE_MAIN_EYE_RIGHT_GLOW, ResourceIDs_Fields.RID_DAT_CHE_MAIN_EYE_RIGHT_GLOW_ANIMATION, ResourceIDs_Fields.RID_DAT_CHE_JAW_MOUTH, ResourceIDs_Fields.RID_DAT_CHE_JAW_ANIMATION, ResourceIDs_Fields.RID_DAT_CHE_JAW, ResourceIDs_Fields.RID_DAT_CHE_JAW_ANIMATION, ResourceIDs_Fields.RID_DAT_CHE_MAIN_EYE_LEFT, ResourceIDs_Fields.RID_DAT_CHE_MAIN_EYE_LEFT_ANIMATION, ResourceIDs_Fields.RID_DAT_CHE_MAIN_EYE_RIGHT, ResourceIDs_Fields.RID_DAT_CHE_MAIN_EYE_RIGHT_ANIMATION, ResourceIDs_Fields.RID_DAT_CHE_MAIN_MOUTH, ResourceIDs_Fields.RID_DAT_CHE_MAIN_ANIMATION, ResourceIDs_Fields.RID_DAT_CHE_MAIN, ResourceIDs_Fields.RID_DAT_CHE_MAIN_ANIMATION, ResourceIDs_Fields.RID_DAT_CHE_DARKFX, ResourceIDs_Fields.RID_DAT_CHE_DARKFX_ANIMATION, ResourceIDs_Fields.RID_DAT_CHE_MAIN_INSIDE, ResourceIDs_Fields.RID_DAT_CHE_MAIN_ANIMATION};
    /// <summary>
    /// Must equal half the length of MESHES_ANIMATIONS, since init reads two entries per part.
    /// </summary>
    private const int NUMBER_OF_PARTS = 10;

    public const int STATE_IDLE = 0;
    public const int STATE_TALK = 1;
    public const int STATE_IDLE_ANGRY = 2;
    public const int STATE_TALK_ANGRY = 3;

    public const int STATE_CLASSIC_START = 4;
    public const int STATE_CLASSIC_END = 5;

    /// <summary>
    /// Even indices into FRAMES; each names a segment that starts at keyframe FRAMES[k] and ends at
    /// FRAMES[k + 1], e.g. FRAME_ANGRY_IDLE 8 gives keyframes 172 to 188.
    /// </summary>
    private const int FRAME_NORMAL_TALK = 0;
    private const int FRAME_NORMAL_SPECIAL = 2;
    private const int FRAME_NORMAL_IDLE = 4;
    private const int FRAME_ANGRY_TALK = 6;
    private const int FRAME_ANGRY_IDLE = 8;
    private const int FRAME_ANGRY_SPECIAL = 10;
    private const int FRAME_CLASSIC_END = 12;
    private const int FRAME_CLASSIC_START = 14;
    private const int FRAME_CHE_DEAD = 16;

    /// <summary>
    /// Start and end keyframes of each segment, read in pairs. Every pair has its start below its
    /// end, so the hold branch in update never triggers for a segment taken from here.
    /// </summary>
    private static readonly int[] FRAMES = new int[]{0, 56, 56, 130, 130, 145, 150, 172, 172, 188, 188, 225, 230, 339, 345, 404, 410, 439};
    /// <summary>
    /// Keyframes advanced per unit of mTimer.
    /// </summary>
    private const float FPS = 15f;
    private Engine3D.CYLENIXMesh[] mMeshes;
    internal Engine3D.CYLENIXTexture mTexture;
    private MeshAnimation[] mAnimations;

    /// <summary>
    /// Counts segments finished in the current state; it is reset to 0 when the state changes and
    /// is read only by the STATE_CLASSIC_END case of switchFrames.
    /// </summary>
    private int mCurrentFrame;
    /// <summary>
    /// Grows by dt / 1000 on each update and is reset to 0 at each segment change.
    /// </summary>
    private float mTimer;
    /// <summary>
    /// Countdown in dt units to the next particle effect.
    /// </summary>
    private int mParticleEmitionTimer;

    private int mState;
    private int mNextState;
    /// <summary>
    /// The running segment; mNextStartFrame and mNextEndFrame hold the queued segment that replaces
    /// it when it ends.
    /// </summary>
    private int mStartFrame, mEndFrame;
    private int mNextStartFrame, mNextEndFrame;
    /// <summary>
    /// Keyframe pair and blend weight computed by update and passed to each part's animation by
    /// draw.
    /// </summary>
    private int mFrame1, mFrame2;
    private float mAlpha;

    public virtual int State
    {
        set
        {
            // Restarts the character in the new state at once: it drops any queued state change,
            // restarts the clock and the segment count, loads that state's first and queued
            // segments and clears the particles.
            mState = value; mNextState = value; mCurrentFrame = 0; setFramesForState(value, false); mTimer = 0; VisualEngine.clearParticleSystem();
        }
    }

    public virtual int NextState
    {
        set
        {
            // Only queued; update applies it after the running segment ends, and switchFrames
            // still plans the segment after that one from the old state.
            mNextState = value;
        }

    }
    /// <summary>
    /// Allocates a mesh and an animation per part from the resource pairs and binds every mesh to
    /// one shared texture; call once before update or draw.
    /// </summary>
    public virtual void init()
    {
        mMeshes = new Engine3D.CYLENIXMesh[NUMBER_OF_PARTS];
        mAnimations = new MeshAnimation[NUMBER_OF_PARTS];

        mTexture = new Engine3D.CYLENIXTexture();
        iWrapper.setTexture(mTexture, 0, VisualEngine.smTextureHandle);

        for (int i = 0; i < NUMBER_OF_PARTS; i++)
        {
            mMeshes[i] = new Engine3D.CYLENIXMesh();
            // The even entry is the mesh and the following odd entry is its keyframe track.
            sbyte[] res = Toolkit.getResourceBytes(MESHES_ANIMATIONS[i << 1]);
            mMeshes[i].createFromFile(res);
            mMeshes[i].Texture = mTexture;

            mAnimations[i] = new MeshAnimation();
            mAnimations[i].readAnimation(MESHES_ANIMATIONS[(i << 1) + 1]);
        }
    }
    
    /// <summary>
    /// Poses each part from the mFrame1, mFrame2 and mAlpha set by the last update, so update must
    /// run first to give a meaningful pose.
    /// </summary>
    public virtual void draw()
    {
        for (int i = 0; i < NUMBER_OF_PARTS; i++)
        {
            // A fresh node is requested from the scene manager on every call and is not stored
            // here.
            Engine3D.CYLENIXSceneNode node = VisualEngine.smSceneManager.addNode();
            node.attachMesh(mMeshes[i]);

            // Computes the blended pose into the animation's own fields, which applyTransforms
            // below reads, so the two calls must stay in this order for each part.
            mAnimations[i].getAuxOrientation(mFrame1, mFrame2, mAlpha);
            // This fixed rotation is appended before the animated translate, rotate and scale, so
            // it applies to every part alike.
            node.Transform.postRotate(0.5f, 1f, 0f, 0f);
            mAnimations[i].applyTransforms(node);

            node.ColorEnabled = true;
            // -1 has all bits set, so each ARGB channel decodes to 255, which is about 0.996 after
            // the 1/256 scaling in the scene node.
            node.Color = -1;
        }
        VisualEngine.drawParticleSystem();
    }
    

    /// <summary>
    /// Queues an idle segment for the end of the running one: talk goes to normal idle (130 to
    /// 145), while angry talk and classic start go to angry idle (172 to 188). Any other state
    /// leaves the queue unchanged.
    /// </summary>
    public virtual void switchToIdle()
    {
        switch (mState)
        {
            case STATE_TALK:
                mNextState = STATE_IDLE;
                mNextStartFrame = FRAMES[FRAME_NORMAL_IDLE];
                mNextEndFrame = FRAMES[FRAME_NORMAL_IDLE + 1];
                break;
            case STATE_TALK_ANGRY:
            case STATE_CLASSIC_START:
                mNextState = STATE_IDLE_ANGRY;
                mNextStartFrame = FRAMES[FRAME_ANGRY_IDLE];
                mNextEndFrame = FRAMES[FRAME_ANGRY_IDLE + 1];
                break;
        }
    }
    
    public virtual void update(int dt)
    {
        VisualEngine.updateParticles(dt);

        // Starts a particle effect whenever the countdown drops below zero, then rearms the
        // countdown to 100 dt units.
        mParticleEmitionTimer -= dt;
        if (mParticleEmitionTimer < 0)
        {
            mParticleEmitionTimer = 100;
            VisualEngine.startParticleEffect(FRAME_CHE_DEAD, 0, 0, 500, 1, 1);
        }


        mTimer += 0.001f * dt;
        
        // Start equal to end means no segment is loaded. This is the case before State is first
        // set, when both are 0, so keyframe 0 is held with no blend.
        if (mStartFrame == mEndFrame)
        {
            mFrame1 = mStartFrame;
            mFrame2 = mEndFrame;
            mAlpha = 0;
            return ;
        }
        
        // Example: start 130 and mTimer 0.5 give rawFrame 137.5, so mFrame1 is 137, mFrame2 is 138
        // and mAlpha is 0.5.
        float rawFrame = FPS * mTimer + mStartFrame;
        
        mFrame1 = (int) (rawFrame);
        mFrame2 = mFrame1 + 1;
        mAlpha = rawFrame - mFrame1;
        
        // Segment finished: the queued segment becomes current, then switchFrames queues the next
        // one from mState, which here is still the old state. Only after that is mNextState
        // applied and the count reset. The timer restarts at 0, which drops any overshoot past the
        // end keyframe.
        if (mFrame1 >= mEndFrame)
        {
            mStartFrame = mNextStartFrame;
            mEndFrame = mNextEndFrame;
            switchFrames();
            mCurrentFrame++;
            mTimer = 0;
            if (mNextState != mState)
            {
                mState = mNextState;
                mCurrentFrame = 0;
            }
        }
        else if (mFrame2 >= mEndFrame)
        {
            // On the last step of a segment, the blend goes toward the queued segment's first
            // keyframe instead of the end keyframe; e.g. for segment 130 to 145, rawFrame 144.4
            // blends keyframe 144 into the queued start.
            mFrame2 = mNextStartFrame;
        }
    }
    
    /// <summary>
    /// Queues the segment that follows the one just started, based on mState. The talk states have
    /// no case, so their queue keeps what setFramesForState put there and the talk clip loops.
    /// </summary>
    private void switchFrames()
    {
        int rnd;
        switch (mState)
        {

            case STATE_IDLE:
                rnd = FRAME_NORMAL_IDLE;
                // Picks the special idle when GameEngine.Random % 3 is below 1, and otherwise the
                // plain idle.
                if ((GameEngine.Random % 3) < 1)
                {
                    rnd = FRAME_NORMAL_SPECIAL;
                }
                mNextStartFrame = FRAMES[rnd];
                mNextEndFrame = FRAMES[rnd + 1];
                break;
                
            case STATE_IDLE_ANGRY:
                rnd = FRAME_ANGRY_IDLE;
                // Same choice for angry idle, using % 5.
                if ((GameEngine.Random % 5) < 1)
                {
                    rnd = FRAME_ANGRY_SPECIAL;
                }
                mNextStartFrame = FRAMES[rnd];
                mNextEndFrame = FRAMES[rnd + 1];
                break;
            // Classic start plays angry talk (150 to 172), then its own clip (345 to 404), then
            // angry talk for every later segment.
            case STATE_CLASSIC_START:
                mNextStartFrame = FRAMES[FRAME_ANGRY_TALK];
                mNextEndFrame = FRAMES[FRAME_ANGRY_TALK + 1];
                break;
            case STATE_CLASSIC_END:
                // Reads the count before update increments it. Trace after State =
                // STATE_CLASSIC_END: talk 0 to 56 plays three times (at count 0 the queue is left
                // unchanged), then the end clip 230 to 339 plays, then the dead clip 410 to 439
                // repeats.
                if (mCurrentFrame == 1)
                {
                    mNextStartFrame = FRAMES[FRAME_CLASSIC_END];
                    mNextEndFrame = FRAMES[FRAME_CLASSIC_END + 1];
                }
                else if (mCurrentFrame > 1)
                {
                    mNextStartFrame = FRAMES[FRAME_CHE_DEAD];
                    mNextEndFrame = FRAMES[FRAME_CHE_DEAD + 1];
                }
                break;
        }
    }
    
    /// <summary>
    /// Loads a state's first segment and queues its second. For example, STATE_IDLE starts with the
    /// special idle (56 to 130) and queues plain idle (130 to 145), while STATE_IDLE_ANGRY queues
    /// FRAMES[10] to FRAMES[11], the angry special (188 to 225). A state with no case leaves all
    /// four fields unchanged.
    /// </summary>
    private void setFramesForState(int state, bool nextState)
    {
        switch (state)
        {
            
            case STATE_IDLE:
                mStartFrame = FRAMES[FRAME_NORMAL_SPECIAL];
                mEndFrame = FRAMES[FRAME_NORMAL_SPECIAL + 1];
                mNextStartFrame = FRAMES[FRAME_NORMAL_IDLE];
                mNextEndFrame = FRAMES[FRAME_NORMAL_IDLE + 1];
                break;
            
            case STATE_TALK:
                mStartFrame = FRAMES[FRAME_NORMAL_TALK];
                mEndFrame = FRAMES[FRAME_NORMAL_TALK + 1];
                mNextStartFrame = FRAMES[FRAME_NORMAL_TALK];
                mNextEndFrame = FRAMES[FRAME_NORMAL_TALK + 1];
                break;
            
            case STATE_IDLE_ANGRY:
                mStartFrame = FRAMES[FRAME_ANGRY_IDLE];
                mEndFrame = FRAMES[FRAME_ANGRY_IDLE + 1];
                mNextStartFrame = FRAMES[FRAME_ANGRY_IDLE + 2];
                mNextEndFrame = FRAMES[FRAME_ANGRY_IDLE + 3];
                break;
            
            case STATE_TALK_ANGRY:
                mStartFrame = FRAMES[FRAME_ANGRY_TALK];
                mEndFrame = FRAMES[FRAME_ANGRY_TALK + 1];
                mNextStartFrame = FRAMES[FRAME_ANGRY_TALK];
                mNextEndFrame = FRAMES[FRAME_ANGRY_TALK + 1];
                break;
            
            case STATE_CLASSIC_START:
                mStartFrame = FRAMES[FRAME_ANGRY_TALK];
                mEndFrame = FRAMES[FRAME_ANGRY_TALK + 1];
                mNextStartFrame = FRAMES[FRAME_CLASSIC_START];
                mNextEndFrame = FRAMES[FRAME_CLASSIC_START + 1];
                break;
            
            // Classic end starts from normal talk; switchFrames then moves it on to the end clip
            // and the dead clip by segment count.
            case STATE_CLASSIC_END:
                mStartFrame = FRAMES[FRAME_NORMAL_TALK];
                mEndFrame = FRAMES[FRAME_NORMAL_TALK + 1];
                mNextStartFrame = FRAMES[FRAME_NORMAL_TALK];
                mNextEndFrame = FRAMES[FRAME_NORMAL_TALK + 1];
                break;
        }
    }
}
