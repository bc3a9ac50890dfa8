using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace evdelix.javax.microedition.lcdui {
	/// <summary>
	/// The Graphics class is a 2D drawing toolkit.
	/// </summary>
	public class Graphics {
		/// <summary>
		/// Shared by every Graphics instance. RenderGuard state is static, so only one SpriteBatch
		/// is open at a time across all instances.
		/// </summary>
		private static object graphicsLock = new object();

		/// <summary>
		/// Wraps each draw call. It holds the lock and keeps the last Graphics' SpriteBatch open
		/// between calls. It only restarts Begin when the target Graphics, clip or matrix changes,
		/// so consecutive draws on one surface share one batch.
		/// </summary>
		private class RenderGuard : System.IDisposable {
			static Rectangle prevClip;
			static Matrix prevMatrix;

			static Graphics m_prevGraphics;

			static Graphics prevGraphics
			{
				get { return m_prevGraphics;  }
				set { m_prevGraphics = value; }
			}

			public RenderGuard(Graphics newGraphics)
			{
				// Released in Dispose, so callers must always create this guard in a using block.
				// Monitor is re-entrant, so nested guards on one thread do not deadlock.
				System.Threading.Monitor.Enter(Graphics.graphicsLock);

				// A null Graphics means "finish": end the open batch so queued sprites are drawn,
				// then return to the back buffer.
				if (newGraphics == null)
				{
					if (prevGraphics != null) {
						prevGraphics.m_spriteBatch.End(); 
						prevGraphics = null; 
						Core.m_graphicsDevice.SetRenderTarget(null);
					}				
					return;
				}

				Matrix newMatrix = newGraphics.MatrixStack.get();

				// Scissor and transform are fixed for the duration of one Begin, so a changed clip
				// or matrix on the same surface needs End and then Begin again.
				if (newGraphics == prevGraphics && (prevClip != newGraphics.m_clip || prevMatrix != newMatrix))
				{
					newGraphics.m_spriteBatch.End();
					beginDraw(newGraphics, newMatrix);
				}
				else
				{
					// The previous surface's batch is ended so its queued sprites land on its own
					// target before the target changes.
					if (prevGraphics != newGraphics && prevGraphics != null)
					{
						prevGraphics.m_spriteBatch.End(); 
						if (newGraphics.m_texture != null)
						{
							Core.m_graphicsDevice.SetRenderTarget(null);
						}

						prevGraphics = null;
					}
				}

				// Reached with a different Graphics only when no batch is open or the previous one
				// was just ended. The same Graphics with an unchanged clip and matrix falls
				// through and keeps using the open batch.
				if (newGraphics != prevGraphics) {
					if (newGraphics.m_texture == null)
					{
						Core.m_graphicsDevice.SetRenderTarget(null);
						beginDraw(newGraphics, newMatrix);
					}
					else
					{
						int width  = newGraphics.m_texture.Width;
						int height = newGraphics.m_texture.Height;
						Core.m_graphicsDevice.SetRenderTarget(newGraphics.m_texture);
						beginDraw(newGraphics, newMatrix);
					}
				}
			}

			void beginDraw(Graphics newGraphics, Matrix newMatrix)
			{
				// The scissor rectangle is in screen coordinates, hence getScreenClip rather than
				// m_clip.
				Core.m_graphicsDevice.ScissorRectangle = newGraphics.getScreenClip();
				// Deferred mode queues sprites until End, so they are drawn in call order.
				newGraphics.m_spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, Core.m_rstate, null, newMatrix);
				prevMatrix = newMatrix;
				prevClip = newGraphics.m_clip;
				if (newGraphics != null) prevGraphics  = newGraphics;
			}

			public void Dispose()
			{
				System.Threading.Monitor.Exit(Graphics.graphicsLock);
			}

		}

		public MatrixStack MatrixStack { get { return m_matrixStack; } }
		private MatrixStack m_matrixStack = new MatrixStack();

		// in screen coordinates
		internal Rectangle getScreenClip() {
			// Transforms the clip by the current matrix and keeps it inside the surface. With a 2x
			// scale, clip (10,10,20,20) becomes (20,20,40,40) before the intersection.
			if (hackClip2) {
				Rectangle clip = Microsoft.Xna.Framework.Rectangle.Intersect(translateRect(m_clip, MatrixStack.get()),m_fullClip);
				return clip;
			} else {
				return m_clip;
			}
		}

		public bool hackClip { get { return m_hackClip; } set { m_hackClip = value; } }
		private bool m_hackClip = false;

		public bool hackClip2 { get { return m_hackClip2; } set { m_hackClip2 = value; } }
		private bool m_hackClip2 = false;

		/// <summary>
		/// Translate the rect is they're transformed on the screen.
		/// Include problems with negative sizes.
		/// </summary>
		private Rectangle translateRect(Rectangle rect, Matrix matrix) {
			// The identity matrix leaves the rectangle unchanged, so the transform is skipped.
			if (matrix == Matrix.Identity) {
				return rect;
			}

			// transform points
			Vector2 p1 = Vector2.Transform(new Vector2(rect.X,rect.Y),matrix);
			Vector2 p2 = Vector2.Transform(new Vector2(rect.X + rect.Width,rect.Y + rect.Height),matrix);

			// calc sizes
			int newX, newY, newW, newH;
			// Corners are reordered so width and height stay non-negative under flips or rotation.
			// For example p1=(50,0) and p2=(10,30) give X=10, W=40.
			if (p1.X > p2.X) {
				newX = (int)p2.X;
				newW = (int)p1.X - newX;
			} else {
				newX = (int)p1.X;
				newW = (int)p2.X - newX;
			}

			if (p1.Y > p2.Y) {
				newY = (int)p2.Y;
				newH = (int)p1.Y - newY;
			} else {
				newY = (int)p1.Y;
				newH = (int)p2.Y - newY;
			}

			return new Rectangle(newX,newY,newW,newH);
		}

		private int m_transX;
		private int m_transY;

		private Color m_color;
		private Font m_font;
		private RenderTarget2D m_texture;
		private Texture2D m_pixel;

		public const int HCENTER = 1;
		public const int VCENTER = 2;
		public const int LEFT = 4;
		public const int RIGHT = 8;
		public const int TOP = 16;
		public const int BOTTOM = 32;
		public const int BASELINE = 64;

		public const int SOLID = 0;
		public const int DOTTED = 1;

		internal SpriteBatch m_spriteBatch;

		// in screen coordinates
		internal Rectangle m_clip;
		private Rectangle m_fullClip;

		/// <summary>
		/// Type designed for translating to upper left corner
		/// </summary>
		/// <param name="spriteBatch"></param>
		public Graphics(SpriteBatch spriteBatch) {
			m_spriteBatch = spriteBatch;
			reset();
			m_fullClip = new Rectangle(0,0,Core.RealScreenWidth,Core.RealScreenHeight);
		}

		/// <summary>
		/// A graphics will draw to texture until it has finished.
		/// Only one graphics object can draw to a texture at a time.
		/// All modifications, such as clipping and such, will be applied to the texture.
		/// 
		/// At the screen, the texture will start to the upper left and extend down and right.
		/// </summary>
		public Graphics(SpriteBatch spriteBatch, RenderTarget2D texture) : this(spriteBatch) {
			m_texture = texture;
			// reset runs again because the chained constructor reset the clip while m_texture was
			// still null.
			reset();
			m_fullClip = new Rectangle(0,0,m_texture.Width,m_texture.Height);
		}

		/// <summary>
		/// Indexed by the drawRegion transform (0..7). Each entry pairs a rotation with a flip, and
		/// any other transform value throws IndexOutOfRangeException.
		/// </summary>
		private float[] _angles = { 0f, 0f, (float)Math.PI, (float)Math.PI, (float)(Math.PI * 1.5), (float)(Math.PI * 0.5), (float)(Math.PI * 1.5), (float)(Math.PI * 0.5) };
		private SpriteEffects[] _effects = { SpriteEffects.None, SpriteEffects.FlipVertically, SpriteEffects.FlipVertically, SpriteEffects.None, SpriteEffects.FlipVertically, SpriteEffects.None, SpriteEffects.None, SpriteEffects.FlipVertically };
		
		/// <summary>
		/// Gets the x-coordinate of the top-left corner of the current clipping area
		/// </summary>
		public int ClipX { get { return getClipX(); } }

		/// <summary>
		/// Gets the y-coordinate of the top-left corner of the current clipping area
		/// </summary>
		public int ClipY { get { return getClipY(); } }

		public void translate(int x, int y)
		{
			m_transX += x;
			m_transY += y;
		}

		public int getTranslateX()
		{
			return m_transX;
		}

		public int getTranslateY()
		{
			return m_transY;
		}

		/// <summary>
		/// Gets the RGB value of the current color, ignoring any alpha component. 
		/// </summary>
		public int getColor()
		{
			// Alpha is left out. getColorARGB below shifts alpha into the sign bit, so an opaque
			// color is negative (alpha 255, black gives -16777216).
			return (m_color.R << 16) + (m_color.G << 8) + m_color.B;
		}

		/// <summary>
		/// Gets the ARGB value of the current color. 
		/// </summary>
		public int getColorARGB()
		{
			return (m_color.A << 24) + (m_color.R << 16) + (m_color.G << 8) + m_color.B;
		}

		/// <summary>
		/// Gets the red component of the color. 
		/// </summary>
		public int getRedComponent()
		{
			return m_color.R;
		}

		/// <summary>
		/// Gets the green component of the color. 
		/// </summary>
		public int getGreenComponent()
		{
			return m_color.G;
		}

		/// <summary>
		/// Gets the blue component of the color. 
		/// </summary>
		public int getBlueComponent()
		{
			return m_color.B;
		}

		/// <summary>
		/// Sets the color used for rendering shapes and strings. 
		/// </summary>
		public void setColor(int red, int green, int blue)
		{
            // Only this overload validates. The int overloads mask each channel to 0..255 instead.
            if (0 > red || red > 255 || 0 > green || green > 255 || 0 > blue || blue > 255)
            {
                throw new Exception("Invalid color");
            }
			m_color = new Color(red, green, blue);
		}

		public void setColor(Color color)
		{
			m_color = color;
		}

		/// <summary>
		/// Sets the value of the color used for rendering 
		/// text and geometric shapes.
		/// </summary>
		public void setColorARGB(int ARGB)
		{
			// 0xFF000000 is a uint, so the expression is evaluated as long. This keeps the shifted
			// alpha in 0..255 even when ARGB is negative.
			int alph = (int)((ARGB & 0xFF000000) >> 24);
			int red = (ARGB & 0x00FF0000) >> 16;
			int green = (ARGB & 0x0000FF00) >> 8;
			int blue = ARGB & 0x000000FF;
			m_color = new Color(red, green, blue, alph);
		}

		/// <summary>
		/// Sets the color that will be used for drawing. 
		/// </summary>
		public void setColor(int RGB)
		{
			int red = (RGB & 0x00FF0000) >> 16;
			int green = (RGB & 0x0000FF00) >> 8;
			int blue = RGB & 0x000000FF;
			// Any alpha byte in RGB is ignored; the color is always opaque.
			m_color = new Color(red, green, blue, 255);
		}

		/// <summary>
		/// Returns the current font, which will be used for subsequent text rendering 
		/// operations. 
		/// </summary>
		public Font getFont()
		{
			return m_font;
		}

		/// <summary>
		/// Sets the font that will be used for subsequent text rendering operations. 
		/// </summary>
		public void setFont(Font font)
		{
			m_font = font;
		}

		/// <summary>
		/// Gets the x-coordinate of the top-left corner of the current clipping area
		/// </summary>
		public int getClipX()
		{
			// m_clip is stored untranslated. The getters subtract the translation so callers see
			// their own coordinates, while width and height are unaffected.
			return m_clip.X - m_transX;
		}

		/// <summary>
		/// Gets the y-coordinate of the top-left corner of the current clipping area
		/// </summary>
		public int getClipY()
		{
			return m_clip.Y - m_transY;
		}

		/// <summary>
		/// Gets the width of the current clipping area.
		/// </summary>
		/// <returns></returns>
		public int getClipWidth()
		{
			return m_clip.Width;
		}

		/// <summary>
		/// Gets the width of the current clipping area.
		/// </summary>
		/// <returns></returns>
		public int ClipWidth { get { return getClipWidth(); } }

		/// <summary>
		/// Gets the height of the current clipping area.
		/// </summary>
		/// <returns></returns>
		public int getClipHeight()
		{
			return m_clip.Height;
		}

		/// <summary>
		/// Gets the height of the current clipping area.
		/// </summary>
		/// <returns></returns>
		public int ClipHeight { get { return getClipHeight(); } }

		/// <summary>
		/// Intersects current clip with specified rectangle. 
		/// </summary>
		public void clipRect(int x, int y, int width, int height)
		{
			// Moves the rectangle into the untranslated space m_clip uses. A rectangle with no
			// overlap leaves an empty clip.
			x += m_transX;
			y += m_transY;

			Rectangle clip = new Rectangle(x,y,width,height);
			m_clip = Rectangle.Intersect(clip, m_clip);
		}

		/// <summary>
		/// Sets the current clip to the rectangle specified by the given coordinates. 
		/// </summary>
		public void setClip(int x, int y, int width, int height)
		{
			// While hackClip is set, setClip calls are ignored and the current clip stays.
			if (!hackClip)
			{
				x += m_transX;
				y += m_transY;

				Rectangle clip = new Rectangle(x,y,width,height);
				// Replaces the clip rather than intersecting it, but it is still bounded by the
				// whole surface.
				m_clip = Rectangle.Intersect(clip, m_fullClip);
			}
		}

		/// <summary>
		/// Sets the current clip to the rectangle specified by the given coordinates. 
		/// </summary>
		public void setClip(Rectangle repaintRect)
		{
			setClip(repaintRect.X,repaintRect.Y,repaintRect.Width,repaintRect.Height); 
		}

		/// <summary>
		/// Render a line between given points in using the current color (translated pixel coordinates).
		/// </summary>
		private void renderLine(int x1, int y1, int x2, int y2) {
			// Created lazily on first use and reused for every line and fill on this Graphics.
			if (m_pixel == null) createPixelTexture();

			// stretch, rotate textures to make a line between each point
			// not the most efficient, but what can you do?
			Vector2 origin = new Vector2(0.5f, 0f);
			Vector2 p1 = new Vector2(x1, y1);
			Vector2 p2 = new Vector2(x2, y2);
			Vector2 diff = p2-p1;
			Vector2 scale = new Vector2(1, diff.Length());
			float angle = (float)(Math.Atan2(diff.Y, diff.X)-(Math.PI/2.0));
			
			m_spriteBatch.Draw(m_pixel, p1, null, m_color, angle, origin, scale, SpriteEffects.None, 1);
		}

		/// <summary>
		/// Pixel texture is needed for fills and lines. Using sizings to make it appear correct.
		/// </summary>
		private void createPixelTexture() {
			m_pixel = new Texture2D(Core.m_graphicsDevice,1,1);
			m_pixel.SetData(new[] { Color.White });
		}

		/// <summary>
		/// Draws a line between the given points using the current color. 
		/// </summary>
		public void drawLine(int x1, int y1, int x2, int y2)
		{
			using (new RenderGuard(this))
			{
				x1 += m_transX;
				y1 += m_transY;
				x2 += m_transX;
				y2 += m_transY;
				renderLine(x1,y1,x2,y2);
			}
		}

		/// <summary>
		/// Fills the specified rectangle with the current color. 
		/// </summary>
		public void fillRect(int x, int y, int width, int height)
		{
			using (new RenderGuard(this))
			{
				x += m_transX;
				y += m_transY;

				renderFillRect(x,y,width,height);
			}
		}

		private void renderFillRect(int x, int y, int width, int height)
		{
			if (m_pixel == null) createPixelTexture();
			
			// stretch texture to for fill
			m_spriteBatch.Draw(m_pixel, new Rectangle(x,y,width,height), m_color);
		}

		/// <summary>
		/// Draws the outline of the specified rectangle using the current color and stroke style. 
		/// </summary>
		public void drawRect(int x, int y, int width, int height)
		{
			using (new RenderGuard(this))
			{
				x += m_transX;
				y += m_transY;

				// The outline covers width+1 by height+1 pixels, as in MIDP, so
				// drawRect(0,0,10,10) spans x 0..11 in line endpoints.
				width++;
				height++;

				renderLine(x, y, x + width, y);
				renderLine(x + width, y, x + width, y + height);
				renderLine(x + width, y + height, x, y + height);
				renderLine(x, y + height, x, y);
			}
		}

		/// <summary>
		/// Draws the specified String using the current font and color. 
		/// </summary>
		public void drawString(string str, int x, int y, int anchor)
		{
			using (new RenderGuard(this))
			{
				x += m_transX;
				y += m_transY;

				// The anchor offset is applied after translation. HCENTER halves the width (41 ->
				// 20) and RIGHT subtracts all of it.
				x -= _adjustHorzAnchor(anchor, m_font.stringWidth(str));
				y -= _adjustVertAnchor(anchor, m_font.getHeight());

				Vector3 matrix = Vector3.Transform(new Vector3(x,y,0f),MatrixStack.get());
				m_spriteBatch.DrawString(m_font.font, str, new Vector2(x, y), m_color);
			}
		}

		/// <summary>
		/// Draws the specified substring using the current font and color. 
		/// </summary>
		public void drawSubstring(string str, int offset, int len, int x, int y, int anchor)
		{
			using (new RenderGuard(this))
			{
				x += m_transX;
				y += m_transY;
				
				// offset and len must lie within str, otherwise Substring throws.
				x -= _adjustHorzAnchor(anchor, m_font.stringWidth(str.Substring(offset,len)));
				y -= _adjustVertAnchor(anchor, m_font.getHeight());

				m_spriteBatch.DrawString(m_font.font, str.Substring(offset,len), new Vector2(x,y), m_color);
			}
		}

		/// <summary>
		/// Draws the specified character using the current font and color. 
		/// </summary>
		public void drawChar(char character, int x, int y, int anchor)
		{
			using (new RenderGuard(this))
			{
				x += m_transX;
				y += m_transY;

				string str = new string(character, 1);
				x -= _adjustHorzAnchor(anchor, m_font.stringWidth(str));
				y -= _adjustVertAnchor(anchor, m_font.getHeight());

				m_spriteBatch.DrawString(m_font.font, str, new Vector2(x,y), m_color);
			}
		}

		/// <summary>
		/// Draws the specified character using the current font and color. 
		/// </summary>
		public void drawChars(char[] chars, int offset, int length, int x, int y, int anchor)
		{
			using (new RenderGuard(this))
			{
				x += m_transX;
				y += m_transY;

				string str = new string(chars, offset, length);
		
				x -= _adjustHorzAnchor(anchor, m_font.stringWidth(str));
				y -= _adjustVertAnchor(anchor, m_font.getHeight());

				m_spriteBatch.DrawString(m_font.font, str, new Vector2(x,y), m_color);	
			}
		}

		/// <summary>
		/// Renders the specified Image.
		/// </summary>
		public void drawImage(Image image, int x, int y, int anchor)
		{
			using (new RenderGuard(this))
			{
				x += m_transX;
				y += m_transY;

				Texture2D texture = image.m_texture;
				x -= _adjustHorzAnchor(anchor, texture.Width);
				y -= _adjustVertAnchor(anchor, texture.Height);
				Rectangle rect = new Rectangle(x, y, texture.Width, texture.Height);

				// A white tint draws the texture's colors unchanged.
				m_spriteBatch.Draw(texture, rect, Color.White);
			}
		}

		/// <summary>
		/// Draws a region of an Image.
		/// </summary>
		public void drawRegion(Image src, int x_src, int y_src, int width, int height, int transform, int x_dest, int y_dest, int anchor)
		{
			using (new RenderGuard(this))
			{
				x_dest += m_transX;
				y_dest += m_transY;

				Texture2D texture = src.m_texture;
				// Rotation pivots on the region's center, so the destination is shifted by half
				// the size. For width 32, x_dest+16 with origin 16 puts an unrotated region's left
				// edge at x_dest.
				int halfWidth  = width >> 1;
				int halfHeight = height >> 1;
				x_dest -= _adjustHorzAnchor(anchor, width);
				y_dest -= _adjustVertAnchor(anchor, height);

				Rectangle source = new Rectangle(x_src, y_src, width, height);
				Rectangle destination = new Rectangle(x_dest + halfWidth, y_dest + halfHeight, width, height);

				m_spriteBatch.Draw(texture, destination, source, Color.White, _angles[transform], new Vector2(halfWidth, halfHeight), _effects[transform], 0.0f);
			}
		}

		/// <summary>
		/// Fills the bounding rectangle with an oval using the current color. 
		/// </summary>
		public void fillEllipse(int xc, int yc, int a, int b)
		{
			// a and b arrive as the bounding width and height and become semi-axes; 21 becomes 10.
			// xc and yc are the top-left corner until they are moved below.
			a >>= 1;
			b >>= 1;

			using (new RenderGuard(this))
			{
				xc += m_transX;
				yc += m_transY;

				// Move to centre of ellipse.
				xc += a;
				yc += b;

				int x = 0;
				int y = b;
				int rx = x;
				int ry = y;
				int width  = 1;
				int height = 1;

				// long is used because a2 * y and b2 * x exceed int range once the semi-axes reach
				// the low thousands.
				long a2 = (long)a * a;
				long b2 = (long)b * b;
				long crit1 = -(a2 / 4 + a % 2 + b2);
				long crit2 = -(b2 / 4 + b % 2 + a2);
				long crit3 = -(b2 / 4 + b % 2);
				long t = -a2 * y;
				long dxt = 2 * b2 * x;
				long dyt = -2 * a2 * y;
				long d2xt = 2 * b2;
				long d2yt = 2 * a2;

				// With a zero height the ellipse is a single row 2a+1 pixels wide.
				if (b == 0) {
					renderFillRect(xc - a,yc,2*a+1,1);
					return;
				}

				while (y >= 0 && x <= a)
				{
					// Incremental midpoint test. Each branch steps along x, along y, or
					// diagonally, and pending vertical runs are merged into as few fill rectangles
					// as possible.
					if (t + b2 * x <= crit1 || t + a2 * y <= crit3)
					{
						// step along x, flushing any pending vertical run
						if (height != 1)
						{
							if (ry * 2 + 1 > (height - 1) * 2)
							{
								renderFillRect(xc - rx,     yc - ry,        width, height - 1);
								renderFillRect(xc - rx,     yc + ry + 1,    width, 1 - height);
								ry -= height - 1;
								height = 1;
							}
							else
							{
								renderFillRect(xc - rx,     yc - ry,        width, ry * 2 + 1);
								ry -= ry;
								height = 1;
							}
						}

						x++;
						dxt += d2xt;
						t += dxt;
						rx++;
						width += 2;
					}
					else if (t - a2 * y > crit2)
					{
						// step along y
						y--;
						dyt += d2yt;
						t += dyt;
						height++;
					}
					else
					{
						// step diagonally
						if (ry * 2 + 1 > height * 2)
						{
							renderFillRect(xc - rx,     yc - ry,        width, height);
							renderFillRect(xc - rx,     yc + ry + 1,    width, -height);
						}
						else
						{
							renderFillRect(xc - rx,     yc - ry,        width, ry * 2 + 1);
						}

						x++;
						dxt += d2xt;
						t += dxt;

						y--;
						dyt += d2yt;
						t += dyt;

						rx++;
						width += 2;

						ry -= height;
						height = 1;
					}
				}

				// Flushes the run still pending when the loop ends.
				if (ry > height)
				{
					renderFillRect(xc - rx,     yc - ry,        width, height);
					renderFillRect(xc - rx,     yc + ry + 1,    width, -height);
				}
				else
				{
					renderFillRect(xc - rx,     yc - ry,        width, ry * 2 + 1);
				}
			}
		}

		/// <summary>
		/// Gets the color that will be displayed if the specified color is requested for rendering.
		/// </summary>
		public int getDisplayColor(int color)
		{
			return color;
		}

		public void finish() {
			// Constructing the guard with null ends any open batch. Call this after drawing,
			// because deferred sprites are not rendered until End.
			using (new RenderGuard(null)){} // finish
		}

		/// <summary>
		/// Amazingly seems to be the best way to draw from Texture2D to RenderTarget2D...
		/// </summary>
		internal static RenderTarget2D makeNewRenderFromTexture(Texture2D tex)
		{
			// PreserveContents keeps the target's pixels when another render target is bound and
			// this one is bound again later.
			RenderTarget2D newImage = new RenderTarget2D(Core.m_graphicsDevice, tex.Width, tex.Height, false, SurfaceFormat.Color, DepthFormat.Depth24,0,RenderTargetUsage.PreserveContents);
			SupportClass.copyTexture(tex, newImage);
			return newImage;
		}

		/// <summary>
		/// Reset the Graphics object to defaults.
		/// </summary>
		public void reset() {
			// Clip defaults to the whole drawing surface.
			if (m_texture == null) m_clip = new Rectangle(0,0,Core.RealScreenWidth,Core.RealScreenHeight);
			else m_clip = new Rectangle(0,0,m_texture.Width,m_texture.Height);
			m_color = Color.White;
			m_font = Font.getDefaultFont();
			m_transX = 0;
			m_transY = 0;
		}

		/// <summary>
		/// Finds width to shift text/metric width for stupid anchors
		/// </summary>
		private int _adjustHorzAnchor(int anchor, int width) {
			// LEFT, TOP and BASELINE give 0. When both RIGHT and HCENTER are set, HCENTER wins
			// because it is checked last; the same applies to VCENTER over BOTTOM.
			int xAnchor = 0;
			if ((anchor & RIGHT) != 0) {
				xAnchor = width;
			}
			if ((anchor & HCENTER) != 0) {
				xAnchor = width >> 1;
			}
			return xAnchor;
		}

		/// <summary>
		/// Finds height to shift text/metric width for stupid anchors
		/// </summary>
		private int _adjustVertAnchor(int anchor, int height) {
			int yAnchor = 0;
			if ((anchor & BOTTOM) != 0) {
				yAnchor = height;
			}
			if ((anchor & VCENTER) != 0) {
				yAnchor = height >> 1;
			}
			return yAnchor;
		}
	}
}
