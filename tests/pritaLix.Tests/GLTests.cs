using System;
using System.IO;
using Engine3D;
using evdelix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace pritaLix.Tests
{
    public class GLTests
    {
        private class DeviceGame : Microsoft.Xna.Framework.Game
        {
            public DeviceGame()
            {
                new GraphicsDeviceManager(this);
                Content.RootDirectory = "Content";
            }
        }

        [Fact]
        public void SceneNodesAndAFlatSpriteLandWhereTransformsAndProjectionsPutThem()
        {
            using (DeviceGame game = new DeviceGame())
            {
                game.RunOneFrame();
                GraphicsDevice device = game.GraphicsDevice;
                OpenGL.init(game, device);

                // a 1x8 image: 4 rows yellow, 2 red, 2 blue; loaded under the name VisualEngine would give it
                string dir = Path.Combine(AppContext.BaseDirectory, "Content", "res");
                Directory.CreateDirectory(dir);
                Texture2D image = new Texture2D(device, 1, 8);
                image.SetData(new[] { Color.Yellow, Color.Yellow, Color.Yellow, Color.Yellow, Color.Red, Color.Red, Color.Blue, Color.Blue });
                using (FileStream file = File.Create(Path.Combine(dir, "gltest.png")))
                {
                    image.SaveAsPng(file, 1, 8);
                }
                int textureId = CYLENIXTexture.loadTexture("/gltest.png");
                Assert.True(textureId > 0);

                RenderTarget2D target = new RenderTarget2D(device, 480, 320, false, SurfaceFormat.Color, DepthFormat.Depth24);
                device.SetRenderTarget(target);
                device.ScissorRectangle = new Rectangle(0, 0, 300, 320);
                OpenGL.glColor4f(0, 0, 0, 1);
                OpenGL.glClear(0x4000 | 0x100);

                // 3D: camera 1 to the left looking down -z, so the view shifts 1 to the right, 90 degrees high, 1.5 wide
                CYLENIXSceneManager scene = new CYLENIXSceneManager();
                scene.init(4);
                scene.Camera.setPerspectiveProjection(90, 1.5f, 1, 100);
                scene.Camera.setCameraLookAt(-1, 0, 0, 0, 0, -1, 0, 1, 0);
                // every point is projected, not the first alone
                float[] points = { 3, 2, -10, 1, 3, 2, -10, 1 };
                scene.projectPoints2D(points, 2);
                Assert.Equal(new[] { points[0], points[1] }, new[] { points[4], points[5] });
                CYLENIXMesh square = new CYLENIXMesh();
                float[] corners = { -1, -1, 0, 1, -1, 0, 1, 1, 0, -1, -1, 0, 1, 1, 0, -1, 1, 0 };
                square.createFromArrays(corners, null, null, 6);
                // 9 times the square: big enough to be drawn by itself through its node's matrix
                float[] bigCorners = new float[9 * 18];
                for (int i = 0; i < 9; i++)
                {
                    Array.Copy(corners, 0, bigCorners, i * 18, 18);
                }
                CYLENIXMesh bigSquare = new CYLENIXMesh();
                bigSquare.createFromArrays(bigCorners, null, null, 54);

                // a node taken away again leaves the graph whole, and its slot is the next one handed out
                CYLENIXSceneNode removed = scene.addNode();
                Assert.True(scene.removeNode(removed));
                CYLENIXSceneNode far = scene.addNode();
                Assert.Same(removed, far);
                far.attachMesh(square);
                far.ColorEnabled = true;
                far.Color = unchecked((int)0xFFFF0000);
                far.Transform.postTranslateFast(3, 2, -10);
                // so near that GL depth below 0 would be clipped without the -1..1 to 0..1 mapping
                CYLENIXSceneNode near = scene.addNode();
                near.attachMesh(bigSquare);
                near.ColorEnabled = true;
                near.Color = unchecked((int)0xFF00FF00);
                near.Transform.postTranslate(-1, 0, -1.5f);
                near.Transform.postScale(0.3f, 0.3f, 1);
                scene.renderGraph();

                // 2D: y up, culling on, the image's lower half (rows 4 to 7), its top row at the top
                CYLENIXSceneManager.enter2DMode();
                CYLENIXTexture texture = new CYLENIXTexture();
                texture.set_Renamed(textureId, 0, 256, 512, 256);
                CYLENIXMesh sprite = new CYLENIXMesh();
                sprite.createFromArrays(new float[] { 20, 20, 0, 120, 20, 0, 120, 120, 0, 20, 20, 0, 120, 120, 0, 20, 120, 0 },
                                        new float[] { 0, 1, 1, 1, 1, 0, 0, 1, 1, 0, 0, 0 }, null, 6);
                sprite.Texture = texture;
                OpenGL.glColor4f(1, 1, 1, 1);
                sprite.renderMesh(false, 0);

                device.SetRenderTarget(null);
                Color[] pixels = new Color[480 * 320];
                target.GetData(pixels);

                // far square: x 288..320, y 112..144; the scissor ends at x 300
                AssertPixel(pixels, 294, 128, Color.Red);
                AssertPixel(pixels, 312, 128, Color.Black);
                // near square: x 208..272, y 128..192
                AssertPixel(pixels, 240, 160, Color.Lime);
                // sprite: x 20..120, y 200..300
                AssertPixel(pixels, 70, 225, Color.Red);
                AssertPixel(pixels, 70, 275, Color.Blue);
                AssertPixel(pixels, 150, 60, Color.Black);
            }
        }

        [Fact]
        public void TransformAppliesItsStepsRightToLeftInWholeTurns()
        {
            CYLENIXTransform t = new CYLENIXTransform();
            t.postTranslate(10, 0, 0);
            t.postRotate(0.25f, 0, 0, 2);
            t.postScale(2, 2, 2);
            // (1,0,0) scaled to (2,0,0), turned a quarter about z to (0,2,0), moved to (10,2,0)
            AssertTransforms(t, new float[] { 1, 0, 0, 1 }, 10, 2, 0);
            Assert.Equal(10, t.Matrix[12], 4);

            t.setIdentity();
            t.postTranslateFast(0, 0, 5);
            float s = (float)Math.Sqrt(0.5);
            t.postRotateQuat(0, s, 0, s);
            // a quarter turn about y takes x to -z
            AssertTransforms(t, new float[] { 1, 0, 0, 1 }, 0, 0, 4);

            // camera looking along +x: the billboard's x goes to the screen's right (+z), its z to the viewer (-x)
            CYLENIXCamera camera = new CYLENIXCamera();
            camera.setCameraLookAt(0, 0, 0, 1, 0, 0, 0, 1, 0);
            t.setIdentity();
            t.postTranslateFast(7, 8, 9);
            t.rotateToCamera(camera);
            AssertTransforms(t, new float[] { 1, 0, 0, 1 }, 7, 8, 10);
            AssertTransforms(t, new float[] { 0, 0, 1, 1 }, 6, 8, 9);
        }

        private static void AssertTransforms(CYLENIXTransform t, float[] p, float x, float y, float z)
        {
            t.transform(p, 4);
            Assert.Equal(x, p[0], 4);
            Assert.Equal(y, p[1], 4);
            Assert.Equal(z, p[2], 4);
            Assert.Equal(1, p[3], 4);
        }

        private static void AssertPixel(Color[] pixels, int x, int y, Color expected)
        {
            Color c = pixels[y * 480 + x];
            Assert.True(Math.Abs(c.R - expected.R) < 16 && Math.Abs(c.G - expected.G) < 16 && Math.Abs(c.B - expected.B) < 16,
                        "pixel " + x + "," + y + " is " + c + ", expected " + expected);
        }
    }
}
