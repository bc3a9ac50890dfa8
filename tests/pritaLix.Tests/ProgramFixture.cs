using System;
using System.Reflection;
using evdelix;
using evdelix.javax.microedition.rms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pritaLix.Tests
{
    /// <summary>
    /// The real program, started once for the tests of the "program" collection, with a fresh profile.
    /// Input goes in where J2MEStart hands it to Core; time passes by running frames.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public pritaLix Program;

        public ProgramFixture()
        {
            // Every run of the fixture begins on a fresh profile, so no save left by an earlier
            // run changes what the menus show.
            Start(true);
        }

        /// <summary>
        /// Starts the program (again), optionally on a fresh profile, and waits until the main menu takes input.
        /// </summary>
        public void Start(bool freshProfile)
        {
            // Only one program runs at a time; the previous one is disposed before its replacement
            // is built.
            if (Program != null)
                Program.Dispose();
            // The save goes before the new program is built, so the new program starts without it.
            if (freshProfile)
                DeleteSave();
            Program = new pritaLix();
            // At least one frame of the new program runs before its state is first read.
            Frames(1);
            Assert.True(Until(() => State == MenuIDs_Fields.STATE_GAME_MENUS, 2000), "the main menu never came");
            WaitMenu();
        }

        public static void DeleteSave()
        {
            // Deleting a store that does not exist throws RecordStoreException; it is ignored so a
            // fresh start works with no save.
            try { RecordStore.deleteRecordStore("pritaLix"); } catch (RecordStoreException) { }
        }

        public DCWall3D Midlet { get { return (DCWall3D)WelbeTixMIDlet.Instance; } }

        /// <summary>
        /// The flow state the flow processor is in; -1 before it runs.
        /// </summary>
        public int State
        {
            get
            {
                // The state stays -1 until the instance and its flow processor exist and
                // mInitialized is set.
                if (WelbeTixMIDlet.Instance == null || Midlet.mGameFlowProcessor == null || !Get<bool>(Midlet, "mInitialized"))
                    return -1;
                return Get<int>(Midlet.mGameFlowProcessor, "mCurrentState");
            }
        }

        /// <summary>
        /// A field of the object, its classes' private ones included.
        /// </summary>
        public static T Get<T>(object o, string field)
        {
            // Private fields of base classes are not returned for a derived type, hence the walk
            // up the chain. The name must exist in the chain: past object, t becomes null and
            // GetField throws.
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(o);
            }
        }

        public static T Static<T>(Type type, string field)
        {
            // Only the given type is searched, so the field must be declared there.
            return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// The menu screen shown.
        /// </summary>
        public static MenusButtonScrollingGroup MenuScreen
        {
            get { return Static<MenusButtonScrollingGroup[]>(typeof(MenusWindowsManager), "smScreens")[Static<int>(typeof(MenusWindowsManager), "smScreen")]; }
        }

        public ComputerScreenMenu Computer
        {
            get { return Get<ComputerScreenMenu>(Get<FlowHandler>(Midlet.mGameFlowProcessor, "mFlowHandler"), "mComputerScreen"); }
        }

        /// <summary>
        /// Waits until the menu screen shown, and its dialog if one is up, has opened and takes input
        /// (the screen's state 1 is MenusButtonScrollingGroup.STATE_OPENED, not public).
        /// </summary>
        public void WaitMenu()
        {
            // This waits at most 300 frames.
            Assert.True(Until(() => Get<int>(MenuScreen, "mState") == 1
                && (MenuScreen.ModalItem == null || ((MenusTextbox)MenuScreen.ModalItem).State == MenusTextbox.STATE_OPENED), 300), "the menu never opened");
        }

        /// <summary>
        /// Waits until the computer screen shows its text and takes taps.
        /// </summary>
        public void WaitComputer()
        {
            // This waits at most 600 frames.
            Assert.True(Until(() => State == MenuIDs_Fields.STATE_COMPUTER && Get<int>(Computer, "mState") == ComputerScreenMenu.STATE_SHOWING_TEXT, 600), "the computer screen never talked");
        }

        /// <summary>
        /// The store says paid (or trial again), and the game reads it.
        /// </summary>
        public static void SetPaid(bool paid)
        {
            // SimulateTrialMode stands for the store's licence answer; false reads as paid.
            Guide.SimulateTrialMode = !paid;
            XBOXLive.isTrial(true);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Program.RunOneFrame();
        }

        public bool Until(Func<bool> condition, int maxFrames)
        {
            // The condition is checked before each frame and once more after the last one. At most
            // maxFrames frames run; with 0, none run and the condition is read once.
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return true;
                Program.RunOneFrame();
            }
            return condition();
        }

        /// <summary>
        /// A key tap: the button goes down for one frame (Back is Escape, A fire, the pad the arrows).
        /// </summary>
        public void Press(Buttons button)
        {
            // The pad state holds only this button; both sticks are zero and both triggers are 0.
            Core.onKeyEvents(new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button));
            // Two frames run, so the press has been handled before the next step of the test.
            Frames(2);
        }

        /// <summary>
        /// A tap at a point of the game's 480x320 screen.
        /// </summary>
        public void Tap(int x, int y)
        {
            // The point is scaled from 480x320 to the 800x480 touch space. For example, (240, 160)
            // becomes (400, 240).
            Vector2 p = new Vector2(x * 800 / 480f, y * 480 / 320f);
            // Press and release share touch id 7, so they read as one touch.
            Core.onTouchEvents(new TouchCollection(new[] { new TouchLocation(7, TouchLocationState.Pressed, p) }));
            // The press gets a frame of its own before the release arrives.
            Frames(1);
            Core.onTouchEvents(new TouchCollection(new[] { new TouchLocation(7, TouchLocationState.Released, p) }));
            Frames(2);
        }

        public void Dispose()
        {
            Program.Dispose();
        }
    }

    /// <summary>
    /// All classes in this collection share one program. Because the assembly turns off parallel
    /// tests, they run one after another against it.
    /// </summary>
    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
