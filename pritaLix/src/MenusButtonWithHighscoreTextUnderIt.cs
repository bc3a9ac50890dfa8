/*
 * A menu button that also draws a highscore text 5 pixels below its bottom edge and, when locked,
 * animation 35 near its top-left corner.
 */
using evdelix.javax.microedition.lcdui;
using evdelix.javax.microedition.rms;

public class MenusButtonWithHighscoreTextUnderIt : MenusButton
{
	protected internal string mHighscoreText;
	protected internal ImageFont mHighscoreFont;
	protected internal bool mIsLocked;

	public virtual bool Locked
	{
		get
		{
			return mIsLocked;
		}
		set
		{
			mIsLocked = value;
		}
	}

	public virtual string HighscoreText
	{
		get
		{
			return mHighscoreText;
		}
		set
		{
			mHighscoreText = value;
		}
	}

	public virtual ImageFont HighscoreFont
	{
		get
		{
			return mHighscoreFont;
		}
		set
		{
			mHighscoreFont = value;
		}
	}

	public override void draw(evdelix.javax.microedition.lcdui.Graphics g, bool isActive)
	{
		// HighscoreFont must be set before drawing. The text is drawn first, the button on top of
		// it, and then the lock animation above both.
		mHighscoreFont.drawString(g, mHighscoreText, X, Y + getHeight() + 5, Graphics.TOP | Graphics.LEFT);
		base.draw(g, isActive);
		if (mIsLocked)
		{
			ResourceManager.getAnimation(35).draw(g, X + 5, Y);
		}
	}

	public MenusButtonWithHighscoreTextUnderIt() : base()
	{
	}
}
