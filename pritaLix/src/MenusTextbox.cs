using System;
using evdelix.javax.microedition.lcdui;

/// <summary>
/// A group that fades in and out over mAnimationTime ms. Input is accepted only while fully open.
/// </summary>
public class MenusTextbox : MenusGroup {
    public const int STATE_OPENING = 0;
    public const int STATE_OPENED = 1;
    public const int STATE_CLOSING = 2;
    public const int STATE_INACTIVE = 3;

    protected internal int mAnimationTime = 200;
    protected internal int mEventAfterClose = FlowHandler_Fields.NO_EVENT;
    protected internal SpriteObject mSprite;
    protected internal int mColor;

    private int mHorizontalStep;
    private int mVerticalStep;

    protected internal int mTimer;
    protected internal int mState;

    public virtual int Color {
        get => mColor;
        set => mColor = value;
    }

    public virtual int State {
        get => mState;
    }

    public virtual SpriteObject Sprite {
        get => mSprite;
        // Caches the tiling steps: value 4 of frame 1's box and value 5 of frame 3's box. A null
        // value throws here.
        set {
            mSprite = value;
            mSprite.AnimationFrame = 1;
            int boxIndex = mSprite.getCollisionBox(0);
            mHorizontalStep = mSprite.getCollisionBoxValue(boxIndex, 4);
            mSprite.AnimationFrame = 3;
            boxIndex = mSprite.getCollisionBox(0);
            mVerticalStep = mSprite.getCollisionBoxValue(boxIndex, 5);
        }
    }

    public override void reset() {
        mTimer = 0;
        mState = STATE_INACTIVE;
        base.reset();
    }

    public override void pointerEvent(int x, int y, int event_) {
        if (mState != STATE_OPENED) {
            return;
        }
        base.pointerEvent(x, y, event_);
    }

    public override int update(int dt) {
        switch (mState) {
            case STATE_OPENING:
                // Clamping lets the equality check hit exactly. For example, timer 180 plus dt 50
                // gives 200, which makes the state OPENED.
                mTimer = Math.Min(mTimer + dt, mAnimationTime);
                if (mTimer == mAnimationTime) {
                    mState = STATE_OPENED;
                }
                break;
            case STATE_CLOSING:
                mTimer = Math.Max(mTimer - dt, 0);
                if (mTimer == 0) {
                    mState = STATE_INACTIVE;
                    // The close event is returned once, on the frame the fade ends. Children are
                    // not updated on that frame.
                    int sendEvent = mEventAfterClose;
                    mEventAfterClose = FlowHandler_Fields.NO_EVENT;
                    return sendEvent;
                }
                break;
            // Children are not updated at all while inactive.
            case STATE_INACTIVE:
                return FlowHandler_Fields.NO_EVENT;
        }
        int event_ = base.update(dt);
        return event_;
    }

    public override void draw(Graphics graphics, bool isActive) {
        if (mState == STATE_INACTIVE) {
            return;
        }

        float oldAlpha = iWrapper.Alpha;
        // Opacity follows the timer. For example, 100 of 200 ms gives 0.5, rising while opening
        // and falling while closing. The previous alpha is restored afterwards.
        float res = (1.0f * mTimer / mAnimationTime);
        iWrapper.Alpha = res;

        drawBackground(graphics);
        base.draw(graphics, isActive);
        iWrapper.Alpha = oldAlpha;
    }

    protected internal virtual void drawBackground(Graphics graphics) {
        // Draw background
        int x = X;
        int y = Y;
        int w = Width;
        int h = getHeight();
        // mColor is packed ARGB. Dividing by 256 makes 0xff give about 0.996, and an alpha byte of
        // 0 skips the fill.
        float b = (mColor & 0xff) / 256.0f;
        float g = ((mColor >> 8) & 0xff) / 256.0f;
        float r = ((mColor >> 16) & 0xff) / 256.0f;
        float a = ((mColor >> 24) & 0xff) / 256.0f;
        if (a > 0.001) {
            iWrapper.fillRect(x, y, w, h, r, g, b, a);
        }
        if (mSprite != null) {
            // Draw lines
            iWrapper.setClip(x, 0, w, Toolkit.ScreenHeight);
            // Both loops run up to and including the far edge, and the clip trims overhang. Frames
            // 1/7 are the top and bottom edges, 3/5 the left and right edges.
            for (int hor = x; hor <= x + w; hor += mHorizontalStep) {
                mSprite.AnimationFrame = 1;
                mSprite.draw(graphics, hor, y);
                mSprite.AnimationFrame = 7;
                mSprite.draw(graphics, hor, y + h);
            }
            iWrapper.setClip(0, y, Toolkit.ScreenWidth, h);
            for (int ver = y; ver <= y + h; ver += mVerticalStep) {
                mSprite.AnimationFrame = 3;
                mSprite.draw(graphics, x, ver);
                mSprite.AnimationFrame = 5;
                mSprite.draw(graphics, x + w, ver);
            }
            iWrapper.setClip(0, 0, Toolkit.ScreenWidth, Toolkit.ScreenHeight);
            // Draw corners
            mSprite.AnimationFrame = 0;
            mSprite.draw(graphics, x, y);
            mSprite.AnimationFrame = 2;
            mSprite.draw(graphics, x + w, y);
            mSprite.AnimationFrame = 6;
            mSprite.draw(graphics, x, y + h);
            mSprite.AnimationFrame = 8;
            mSprite.draw(graphics, x + w, y + h);
        }
    }

    public virtual void open() {
        // Opening always restarts from fully transparent.
        mTimer = 0;
        mState = STATE_OPENING;
    }

    public virtual void close(int event_) {
        // Closing always starts from full opacity, even if the box is still opening. A second
        // close replaces the pending event.
        mTimer = mAnimationTime;
        mState = STATE_CLOSING;
        mEventAfterClose = event_;
    }
}
