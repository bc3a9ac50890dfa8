/*
 * Implements a tappable menu button with an optional three-part sprite background and an optional
 * text label. The aligned box from correctXAlignment and correctYAlignment is shared by drawing,
 * highlighting and hit testing. pointerEvent stores mEvent in mReturnEvent when a tap lands in
 * that box. The next update returns it once and clears it, so the owner must keep calling update.
 */
using evdelix.javax.microedition.lcdui;

public class MenusButton : MenusComponent {
    protected internal int mEvent;
    protected internal SpriteObject mSprite;
    protected internal string mText;
    protected internal int mButtonAlignment;
    protected internal int mTextAlignment;
    protected internal int mTextXBorder;
    protected internal int mTextYBorder;

    private ImageFont mFont;
    private int mReturnEvent;
    private int mActivateSound;

    public virtual int Event {
        set => mEvent = value;
    }

    public virtual void setGraphics(SpriteObject value) {
        mSprite = value;
    }

    public virtual string Text {
        set => mText = value;
    }

    public virtual int ButtonAlignment {
        get => mButtonAlignment;
        set => mButtonAlignment = value;
    }

    public virtual void setButtonAlignment(int value) {
        mButtonAlignment = value;
    }

    public virtual int TextAlignment {
        get => mTextAlignment;
        set => mTextAlignment = value;
    }

    public virtual void setTextAlignment(int value) {
        mTextAlignment = value;
    }

    public virtual int TextXBorder {
        get => mTextXBorder;
        set => mTextXBorder = value;
    }

    public virtual int TextYBorder {
        get => mTextYBorder;
        set => mTextYBorder = value;
    }

    public virtual int ActivateSound {
        get => mActivateSound;
        set => mActivateSound = value;
    }

    public virtual ImageFont Font {
        get => mFont;
        set => mFont = value;
    }

    public MenusButton() {
        mFont = Game.smTitleBarImageFont;
        mReturnEvent = FlowHandler_Fields.NO_EVENT;
        mButtonAlignment = Graphics.TOP | Graphics.LEFT;
        mTextAlignment = Graphics.TOP | Graphics.LEFT;
        mActivateSound = ResourceIDs_Fields.RID_SND_MENU;
    }

    /// <summary>
    /// Corrects the X position before drawing, so that the position argument
    /// is on the correct side of the drawn text/sprite
    /// </summary>
    private int correctXAlignment(int x) {
        // RIGHT wins over HCENTER. Example: X 200 and Width 60 give 140 for RIGHT, or 170 for
        // HCENTER.
        if ((mButtonAlignment & Graphics.RIGHT) != 0) {
            return x - Width;
        }
        if ((mButtonAlignment & Graphics.HCENTER) != 0) {
            return x - (Width >> 1);
        }
        return x;
    }

    /// <summary>
    /// Corrects the Y postion before drawing, so that the position argument
    /// is on the correct side of the drawn text/sprite
    /// </summary>
    private int correctYAlignment(int y) {
        // BOTTOM wins over VCENTER. Example: Y 100 and height 20 give 80 for BOTTOM, or 90 for
        // VCENTER.
        if ((mButtonAlignment & Graphics.BOTTOM) != 0) {
            return y - getHeight();
        }
        if ((mButtonAlignment & Graphics.VCENTER) != 0) {
            return y - (getHeight() >> 1);
        }
        return y;
    }

    public override void draw(Graphics g, bool isActive) {
        int x = X;
        int y = Y;
        // Without a sprite, x and y stay unaligned, so the text below is placed from the raw X and
        // Y.
        if (mSprite != null) {
            x = correctXAlignment(x);
            y = correctYAlignment(y);
            bool highlight = iWrapper.isPointerPressedIn(x, y, mWidth, mHeight);
            // Frames 3 to 5 replace frames 0 to 2 only when isActive is true and the pointer is
            // pressed inside the aligned box.
            int spriteBase = (isActive && highlight) ? 3 : 0;
            int leftIndent = 0, rightIndent = 0;
            int boxIndex;
            // This is the left piece. Value 4 of its first collision box, if there is one, is
            // where the middle section begins.
            mSprite.AnimationFrame = spriteBase;
            mSprite.draw(g, x, y);
            boxIndex = mSprite.getCollisionBox(0);
            if (boxIndex != -1) {
                rightIndent = mSprite.getCollisionBoxValue(boxIndex, 4);
            }
            // The right piece is drawn at x + mWidth. Value 4 of its box is how far the middle
            // section stops short of that edge.
            mSprite.AnimationFrame = 2 + spriteBase;
            boxIndex = mSprite.getCollisionBox(0);
            if (boxIndex != -1) {
                leftIndent = mSprite.getCollisionBoxValue(boxIndex, 4);
            }
            mSprite.draw(g, x + mWidth, y);
            // The clip stops the last repeated tile from spilling past the right inset. Example: x
            // 10, mWidth 100 and insets 8 and 6 clip to 18..104.
            int left = x + rightIndent;
            int right = x + mWidth - leftIndent;
            iWrapper.setClip(left, 0, right - left, Toolkit.ScreenHeight);
            // The middle tile repeats in steps of its box value 4. With no collision box, the
            // middle is not drawn.
            mSprite.AnimationFrame = 1 + spriteBase;
            boxIndex = mSprite.getCollisionBox(0);
            if (boxIndex != -1) {
                int horStep = mSprite.getCollisionBoxValue(boxIndex, 4);
                while (left < right) {
                    mSprite.draw(g, left, y);
                    left += horStep;
                }
            }
            // Restores the full-screen clip for later drawing.
            iWrapper.setClip(0, 0, Toolkit.ScreenWidth, Toolkit.ScreenHeight);
        }

        if (mText != null) {
            int tx = x;
            // Example: Width 100, HCENTER and border 4 put tx at x + 54. The same flags are also
            // passed to drawString.
            if ((mTextAlignment & Graphics.RIGHT) != 0) {
                tx += Width - mTextXBorder;
            } else if ((mTextAlignment & Graphics.HCENTER) != 0) {
                tx += (Width >> 1) + mTextXBorder;
            } else {
                tx += mTextXBorder;
            }
            int ty = y;
            if ((mTextAlignment & Graphics.TOP) != 0) {
                ty += mTextYBorder;
            } else if ((mTextAlignment & Graphics.BOTTOM) != 0) {
                ty += getHeight() - mTextYBorder;
            }
            mFont.drawString(g, mText, tx, ty, mTextAlignment);
        }
    }

    public override int update(int deltaTime) {
        // Returns and clears the pending event, so each tap is reported by only one update.
        int event_ = mReturnEvent;
        mReturnEvent = FlowHandler_Fields.NO_EVENT;
        return event_;
    }

    public override void pointerEvent(int x, int y, int event_) {
        if (event_ == 1) {
            if (isInCollisionArea(x, y)) {
                mReturnEvent = mEvent;
                // The sound plays only if the tap yields an event and a sound is set.
                if (mReturnEvent != FlowHandler_Fields.NO_EVENT && mActivateSound != ResourceIDs_Fields.RID_INVALID) {
                    GameEngine.playSoundFx(mActivateSound);
                }
            }
        }
    }

    private bool isInCollisionArea(int x, int y) {
        int xx = X;
        int yy = Y;
        xx = correctXAlignment(xx);
        yy = correctYAlignment(yy);
        // The bounds are inclusive, so the hit area spans Width + 1 pixels across.
        return x >= xx && x <= xx + Width && y >= yy && y <= yy + getHeight();
    }
}
