/*
 * Base class for menu elements. It stores a position relative to an optional parent and a size,
 * and supplies empty draw, update, pointer and reset hooks for subclasses to override; update
 * returns NO_EVENT by default.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using evdelix.javax.microedition.lcdui;
using evdelix.java.util;
using Engine3D;

public abstract class MenusComponent {

    protected internal int mX, mY, mWidth, mHeight;
    /// <summary>
    /// mActive and mVisible are only stored here; nothing in this class reads them.
    /// </summary>
    private bool mActive;
    private bool mVisible;
    protected internal MenusComponent mParent;

    /**
     * The X position
     */
    public virtual int X {
        get {
            // X sums the local offsets up the parent chain, so mX 10 under a parent at 30 gives
            // 40. The setter stores only the local offset.
            if (mParent == null) {
                return mX;
            }
            return mX + mParent.X;
        }
        set => mX = value;
    }

    /**
	 * The Y position
	 */
    public virtual int Y {
        get {
            if (mParent == null) {
                return mY;
            }
            return mY + mParent.Y;
        }
        set => mY = value;
    }

    public virtual MenusComponent Parent {
        get => mParent;
        set => mParent = value;
    }

    public virtual int Width {
        get => mWidth;
        set => mWidth = value;
    }

    public virtual bool Visible {
        get => mVisible;
        set => mVisible = value;
    }

    public virtual bool Active {
        get => mActive;
        set => mActive = value;
    }

    public virtual void reset() { }

    public virtual void draw(Graphics g, bool isActive) { }

    public virtual int update(int deltaTime) {
        return FlowHandler_Fields.NO_EVENT;
    }

    public virtual void pointerEvent(int x, int y, int event_) {
    }

    public virtual void setHeight(int height) {
        mHeight = height;
    }

    public virtual int getHeight() {
        return mHeight;
    }
}
