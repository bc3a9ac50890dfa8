/*
 * Achievement row that opens itself on every reset and draws a progress gauge over its background,
 * with progress 0 to 1000 spread across the box width. Rows lying more than 40 pixels above or
 * below the screen are not drawn.
 */
using System;
/// <summary>
/// Special textbox class for toggle achievements.
/// </summary>
public class MenusAchievementTextbox : MenusTextbox
{
	/// <summary>
	/// Progress value in [0, 1000].
	/// </summary>
	private int mProgress;

	public virtual int Progress
	{
		get
		{
			return mProgress;
		}
		
		set
		{
			this.mProgress = value;
		}
		
	}
	public MenusAchievementTextbox() : 
		base()
	{
	}
	
	public override void reset()
	{
		base.reset();
		open();
	}
	
	protected internal override void drawBackground(evdelix.javax.microedition.lcdui.Graphics graphics)
	{
		base.drawBackground(graphics);
		
		// Draw the progress blocks:
		
		int gaugeX = X;
		
		iWrapper.setClip(X, Y - 20, Width, getHeight());
		if (mProgress > 0)
		{
			SpriteObject gauge = ResourceManager.getAnimation(22);
			gauge.AnimationFrame = 2;
			// Example: Width 200 and progress 250 put the gauge tip at X + 50. Copies of frame 1
			// then repeat leftward, each step the width of the collision box, until they pass X.
			int x = gaugeX + Width * mProgress / 1000;
			gauge.draw(graphics, x, Y - 20);
			int collisionBox = gauge.getCollisionBox(0);
			x -= gauge.getCollisionBoxValue(collisionBox, 4);
			while(x >= gaugeX)
			{
				gauge.AnimationFrame = 1;
				gauge.draw(graphics, x, Y - 20);
				collisionBox = gauge.getCollisionBox(0);
				x -= gauge.getCollisionBoxValue(collisionBox, 4);
			}
		}
		// Restores the full-screen clip for later drawing.
		iWrapper.setClip(0, 0, Toolkit.ScreenWidth, Toolkit.ScreenHeight);
	}
	
	public override void draw(evdelix.javax.microedition.lcdui.Graphics graphics, bool isActive)
	{
		// Off screen.
		if (Y > Toolkit.ScreenHeight + 40) return;
		if (Y + mHeight < - 40) return;
		
		base.draw(graphics, isActive);
	}
}
