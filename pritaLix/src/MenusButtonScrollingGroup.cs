using evdelix;
using evdelix.javax.microedition.lcdui;
using java.util;
using J2XNA;

/// <summary>
/// Pairs a button with its three animations. mCollisionBox is looked up separately in each
/// animation, and the offsets are added to that box's position.
/// </summary>
public class MenusScrollingButtonInfo
{
	protected internal SpriteObject mInAnimation;

	protected internal SpriteObject mStaticAnimation;

	protected internal SpriteObject mOutAnimation;

	protected internal int mCollisionBox;

	public MenusButton mButton;

	protected internal int mOffsetX;

	protected internal int mOffsetY;

	protected internal MenusScrollingButtonInfo(MenusButton button, SpriteObject inAnimation, SpriteObject staticAnimation, SpriteObject outAnimation, int collisionBox, int offsetX, int offsetY)
	{
		mButton = button;
		mInAnimation = inAnimation;
		mStaticAnimation = staticAnimation;
		mOutAnimation = outAnimation;
		mCollisionBox = collisionBox;
		mOffsetX = offsetX;
		mOffsetY = offsetY;
	}
}

public class LandetoGraphics
{
    /// <summary>
    /// The private constructor leaves only the static members usable.
    /// </summary>
    private LandetoGraphics()
    {
    }


    public static void init(int a_screenClippingTop, int a_screenClippingBottom, int a_width, int a_height)
    {

    }


    public static void release(object a_graphics)
    {

    }


    public static void bind(object a_graphics)
    {

    }
}


/**
 * Class to implement a Group of Buttons which appear and disappear with some animation
 * 
 * There are 4 states of the Group:
 * 1. Inactive - when the group is invisible and there is no input accepted 
 * 2. Opening - when the buttons are drawn to appear. Pressing buttons is not possible
 * 3. Opened - when the buttons are drawn and pressing is possible
 * 4. Closing - when the buttons are drawn to disappear. Pressing buttons is not possible
 * 
 * When exit() is called, pressing buttons is not possible; once the group has disappeared the pending event is returned from update()
 */
public class MenusButtonScrollingGroup : MenusGroup
{
	protected internal const int MAX_BUTTONS = 5;
	/// <summary>
	/// Both times use the same units as the dt passed to update().
	/// </summary>
	protected internal int mInAnimationTime = 250;
	protected internal int mOutAnimationTime = 250;

	// possible states
	protected internal const int STATE_OPENING = 0;
	protected internal const int STATE_OPENED = 1;
	protected internal const int STATE_CLOSING = 2;
	protected internal const int STATE_INACTIVE = 3;

	/**
	 * Timer used internally.
	 * depending on the state it can be in or out timer, 
	 * When opening it is increased to mInAnimationTime
	 * when closing it is reduced to 0
	 */
	protected internal int mTimer;

	// Current state of the group - one of the above
	protected internal int mState;

	// Contains all the buttons with the animation positions 
	public MenusScrollingButtonInfo[] mButtonInfo;

	// mEventAfterClose
	protected internal int mEventAfterClose = FlowHandler_Fields.NO_EVENT;

	// Constructors

	public MenusButtonScrollingGroup()
	{
		// Every slot starts null. addButton fills the first null slot.
		mButtonInfo = new MenusScrollingButtonInfo[MAX_BUTTONS];
	}

	/**
	 * 
	 * Adds a button to this group
	 * @param button			MenusButton, which will become part of the group
	 * @param inAnimation		SpriteObject defining the in animation
	 * @param staticAnimation	SpriteObject defining the animation while opened
	 * @param outAnimation		SpriteObject defining the out animation
	 * @param collisionBox		collision box to be used for positioning of the button
	 * @param offsetX			horizontal offset added to the collision box position
	 * @param offsetY			vertical offset added to the collision box position
	 */
	public virtual void addButton(MenusButton button, SpriteObject inAnimation, SpriteObject staticAnimation, SpriteObject outAnimation, int collisionBox, int offsetX, int offsetY)
	{
		// Get first available position
		int i = 0; 
		// No bounds check here. A sixth addButton runs past the array and throws
		// IndexOutOfRangeException.
		for (; mButtonInfo[i] != null; i++) {}
		// Create a new pair from button and animation
		mButtonInfo[i] = new MenusScrollingButtonInfo(button, inAnimation, staticAnimation, outAnimation, collisionBox, offsetX, offsetY);
		// The button is also registered as a component so the base class draws and updates it. The
		// loop in update() walks mComponents, not mButtonInfo.
		addComponent(button);
	}
	
	private MenusScrollingButtonInfo getScrollingButtonInfo(MenusComponent button)
	{
		for (int i = 0; i < MAX_BUTTONS; ++i)
		{
			// Matching is by reference, not Equals.
			if (mButtonInfo[i] != null && (object)button == (object)mButtonInfo[i].mButton)
			{	
				return mButtonInfo[i];
			}
		}
		// Components that were not added through addButton get null here, so update() leaves their
		// position alone.
		return null;
	}

	/**
	 * resets the group.
	 * Sets the state to inactive
	 */
	public override void reset()
	{
		mTimer = 0;
		mState = STATE_INACTIVE;
		base.reset();
	}

	/**
	 * Handles pointer events.
	 * If the group is opened, passes the event to any sub components.
	 */
	public override void pointerEvent(int x, int y, int event_Renamed)
	{
		// Input is dropped while the group is opening, closing or inactive.
		if (mState != STATE_OPENED)
		{
			return;	// Do not handle events
		}
		base.pointerEvent(x, y, event_Renamed);
	}

	/**
	 * Handles the opening and closing of the group.
	 * if the group is closing and closes, after that it will return the event specified in exit.
	 * if the group is opening, sub components will not receive pointer events during that time
	 */
	public override int update(int dt)
	{
		switch (mState)
		{
			case STATE_OPENING :
				// Clamping lets the equality check hit the end exactly. For example, 240 + 30 is
				// clamped to 250, and the state becomes opened.
				mTimer = System.Math.Min(mTimer + dt, mInAnimationTime);
				if (mTimer == mInAnimationTime)
				{
					mState = STATE_OPENED;
				}
				break;
				
			case STATE_CLOSING : 
				// For example, 10 - 16 is clamped to 0, which ends the close.
				mTimer = System.Math.Max(mTimer - dt, 0);
				if (mTimer == 0)
				{
					mState = STATE_INACTIVE;
					// The event is read and then cleared, so it is returned only once. This return
					// skips positioning and base.update for this frame.
					int eventToSend = mEventAfterClose;
					mEventAfterClose = FlowHandler_Fields.NO_EVENT;
					return eventToSend;
				}
				break;

			case STATE_INACTIVE :
				// Components are not updated while the group is inactive.
				return FlowHandler_Fields.NO_EVENT;
		}

		// respective animations and set position
		for (int i = 0; i < mComponents.size(); i ++)
		{
			MenusComponent comp = (MenusComponent) mComponents.elementAt(i);
			MenusScrollingButtonInfo button = getScrollingButtonInfo(comp);
			if (button == null) continue;
			SpriteObject animation;
			int collisionBox;
			int cbX;
			int cbY;
			switch (mState)
			{
				case STATE_OPENING :
					animation = button.mInAnimation;
					// Rewinding to frame 0 and then advancing by mTimer evaluates the animation at
					// absolute elapsed time rather than adding up steps.
					animation.AnimationFrame = 0;
					animation.logicUpdate(mTimer);
					collisionBox = animation.getCollisionBox(button.mCollisionBox);
					// Values 2 and 3 of the box are used as the button's X and Y.
					cbX = animation.getCollisionBoxValue(collisionBox, 2);
					cbY = animation.getCollisionBoxValue(collisionBox, 3);
					comp.X = cbX + button.mOffsetX;
					comp.Y =	cbY + button.mOffsetY;
					break;

				case STATE_OPENED :
					// The static animation is never advanced, so opened buttons stay at the
					// frame-0 box.
					animation = button.mStaticAnimation;
					animation.AnimationFrame = 0;
					collisionBox = animation.getCollisionBox(button.mCollisionBox);
					cbX = animation.getCollisionBoxValue(collisionBox, 2);
					cbY = animation.getCollisionBoxValue(collisionBox, 3);
					comp.X = cbX + button.mOffsetX;
					comp.Y =	cbY + button.mOffsetY;
					break;
					
				case STATE_CLOSING :
					animation = button.mOutAnimation;
					animation.AnimationFrame = 0;
					// mTimer falls from mOutAnimationTime toward 0 here.
					animation.logicUpdate(mTimer);
					collisionBox = animation.getCollisionBox(button.mCollisionBox);
					cbX = animation.getCollisionBoxValue(collisionBox, 2);
					cbY = animation.getCollisionBoxValue(collisionBox, 3);
					comp.X = cbX + button.mOffsetX;
					comp.Y =	cbY + button.mOffsetY;
					break;
			}
		}
		// The base update runs after positioning, so components see this frame's positions.
		int ret = base.update(dt);
		return ret;
	}

	/**
	 * Draws the group
	 */
	public override void draw(Graphics graphics, bool isActive)
	{
		if (mState == STATE_INACTIVE)
		{
			return;		// Do not draw in the state of inactive
		}
		base.draw(graphics, isActive);
	}

	/**
	 * Enters the group.<BR>
	 * Sets the state to appearing, resets the timer and updates the components to be in this state
	 */
	public virtual void enter()
	{
		mTimer = 0;
		mState = STATE_OPENING;
		// Positions the buttons at the start of the in animation before the first draw. It also
		// advances the timer by 1.
		update(1);	// Update the the components so no flickering is seen 
	}

	/**
	 * Called when the group is exited.
	 * Sets the state to closing and the event to be sent after the timer reaches 0
	 */
	public virtual void exit(int event_Renamed)
	{
		// Calling exit() again before the close finishes replaces the pending event and restarts
		// the full out time.
		mTimer = mOutAnimationTime;
		mState = STATE_CLOSING;
		mEventAfterClose = event_Renamed;
	}
}
