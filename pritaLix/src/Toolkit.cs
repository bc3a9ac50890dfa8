/*
 * Acts as the one full-screen canvas and the go-between for the platform and a WelbeTixMIDlet
 * listener. Key, touch and visibility callbacks become keyEventOccurred, pointerEventOccurred,
 * pauseApp and startApp calls on that listener. Held keys are tracked so they can be released on
 * pause, and two soft key slots are drawn and hit-tested along the bottom edge. Static helpers
 * also serve resources: packed files cached in one buffer and sliced by an offset table, images
 * and sounds named by resource id, localized text from pritaLix.Strings with culture switching,
 * properties, and one-record persistence. create must run before anything touches the instance or
 * listener, initialize before text, language, soft key or property calls, and SoftkeyImageFont
 * must be set before a soft key is painted.
 */
using System;
using evdelix.java.io;
using evdelix.java.util;
using evdelix.javax.microedition.lcdui;
using evdelix.javax.microedition.media;
using evdelix.javax.microedition.rms;

/// <summary>
/// All state is static, so the single instance created by create exists to receive platform
/// callbacks and to be repainted.
/// </summary>
public class Toolkit : Canvas, PlayerListener
{
	private const bool DO_NOT_SUPPRESS_KEY_EVENTS = false;
	/// <summary>
	/// Size of the soft key id, label and type arrays allocated in initialize; any soft key id used
	/// as an index must stay below 40.
	/// </summary>
	private const int MAX_NUM_OF_SOFTKEYS = 40;
	/// <summary>
	/// Initial capacity of sm_lastPressedKeys; the constructor uses the literal 5, and keyPressed
	/// grows the array one slot at a time beyond it.
	/// </summary>
	private const int LAST_PRESSED_KEYS_ARRAY_SIZE = 5;
	public const int CONTINUOUS_LOOPING = -1;
	private const bool PRELOAD_SOUNDS = false;
	/// <summary>
	/// Values for sm_dataSource; loadFile only reads anything when the source is 0.
	/// </summary>
	public const int SOURCE_FILESYSTEM = 0;
	public const int SOURCE_RECORDSTORE = 1;
	public const int SOURCE_URL = 2;
	/// <summary>
	/// These two also serve as plain 0 and 1 throughout the class (text ids, array offsets, the
	/// record id, the growth step), so changing them changes far more than language lookups.
	/// </summary>
	public const int LANGUAGE_NAME_INDEX = 0;
	public const int SELECT_SOFTKEY_INDEX = 1;
	/// <summary>
	/// A resource id packs a file number in its upper 16 bits and a resource index in its lower 16,
	/// and getResourceBytes splits it this way; for example 0x00020007 means index 7 in pack "r2".
	/// </summary>
	public const int SHIFT_FILE_ID = 16;
	public const int MASK_RESOURCE_INDEX = 65535;
	/// <summary>
	/// Bit flags for freeHeap(int) that can be combined; only FREE_RESOURCE_FILES is acted on.
	/// </summary>
	public const int FREE_TEXT_CACHE = 1;
	public const int FREE_RESOURCE_CACHE = 2;
	public const int FREE_RESOURCE_FILES = 4;
	/// <summary>
	/// Byte offsets inside a loaded pack: the entry count sits at 4 and the offset table starts at
	/// 8, the same numbers written as literals in getResourceBytesFromLoadedFile.
	/// </summary>
	private const int OFFSET_RESOURCES_NUMBER = 4;
	private const int OFFSET_TABLE = 8;
	/// <summary>
	/// Resource name of the property file read by initialize, and the prefix that getResourceBytes
	/// puts before a pack's file number.
	/// </summary>
	private const string PROPERTY_FILE_NAME = "p";
	private const string RESOURCE_PACK_FILE_NAME = "r";
	private const int NO_PACKING = 0;
	/// <summary>
	/// Marks an empty soft key slot; getText also treats this value as "no text" and returns null
	/// for it.
	/// </summary>
	public const int NO_SOFT_KEY = -1;
	/// <summary>
	/// Soft key ids index the 40-entry soft key arrays, so the highest id here, 38, fits.
	/// </summary>
	public const int SK_ID_SELECT = 0;
	public const int SK_ID_OK = 1;
	public const int SK_ID_YES = 2;
	public const int SK_ID_EDIT = 3;
	public const int SK_ID_CHANGE = 4;
	public const int SK_ID_BACK = 5;
	public const int SK_ID_EXIT = 6;
	public const int SK_ID_NO = 7;
	public const int SK_ID_ERASE = 8;
	public const int SK_ID_PAUSE = 9;
	public const int SK_ID_DONE = 10;
	public const int SK_ID_CANCEL = 11;
	public const int SK_ID_NEXT = 12;
	public const int SK_ID_MENU = 13;
	public const int SK_ID_SKIP = 14;
	public const int SK_ID_CONTINUE = 15;
	public const int SK_ID_SAVE = 16;
	public const int SK_ID_MANAGE = 17;
	public const int SK_ID_HIRE = 18;
	public const int SK_ID_START = 19;
	public const int SK_ID_BUY = 20;
	public const int SK_ID_SEND = 21;
	public const int SK_ID_PLACE = 22;
	public const int SK_ID_RETRY = 23;
	public const int SK_ID_GET_IT = 24;
	public const int SK_ID_DISCARD = 25;
	public const int SK_ID_ACCEPT = 26;
	public const int SK_ID_HELP = 27;
	public const int SK_ID_BYE = 28;
	public const int SK_ID_SYNCHRONIZE = 29;
	public const int SK_ID_REGISTER = 30;
	public const int SK_ID_GO_TO_WAP = 31;
	public const int SK_ID_PLAY = 32;
	public const int SK_ID_STATS = 33;
	public const int SK_ID_GET_IT_BROWSE = 34;
	public const int SK_ID_QUIT = 35;
	public const int SK_ID_RESTART = 36;
	public const int SK_ID_RANKING = 37;
	public const int SK_ID_POWER_UP = 38;
	/// <summary>
	/// setSoftKey compares these numerically when placing by type: types 0 and 1 prefer the left
	/// slot, higher types the right, and a lower type wins the left slot while a higher type wins
	/// the right.
	/// </summary>
	public const int SK_TYPE_OK = 0;
	public const int SK_TYPE_EDIT = 1;
	public const int SK_TYPE_BACK = 2;
	public const int SK_TYPE_EXIT = 3;
	public const int SK_TYPE_ERASE = 4;
	/// <summary>
	/// Positions accepted by setSoftKey and getSoftKey; getSoftKey answers only for LEFT and RIGHT.
	/// </summary>
	public const int SK_POSITION_BY_TYPE = 0;
	public const int SK_POSITION_LEFT = 1;
	public const int SK_POSITION_MIDDLE = 2;
	public const int SK_POSITION_RIGHT = 3;
	public const int SK_POSITION_BACK_KEY = 4;
	/// <summary>
	/// Event kinds passed as the second argument of the listener's keyEventOccurred.
	/// </summary>
	public const int EVENT_KEY_PRESSED = 0;
	public const int EVENT_KEY_RELEASED = 1;
	public const int EVENT_KEY_REPEATED = 2;
	public const int EVENT_SOFT_KEY_PRESSED = 3;
	/// <summary>
	/// Key codes are the character codes of keypad keys ('5' is 53, '2' is 50, '*' is 42, '#' is
	/// 35, '0' is 48), so mapped game actions and digit keys share one code space.
	/// </summary>
	public const int KEY_ACTION = 53;
	public const int KEY_UP = 50;
	public const int KEY_DOWN = 56;
	public const int KEY_LEFT = 52;
	public const int KEY_RIGHT = 54;
	public const int KEY_UP_LEFT = 49;
	public const int KEY_UP_RIGHT = 51;
	public const int KEY_DOWN_LEFT = 55;
	public const int KEY_DOWN_RIGHT = 57;
	public const int KEY_ACTION_2 = 42;
	public const int KEY_ACTION_3 = 35;
	public const int KEY_ACTION_4 = 48;
	public const int NOT_NUMBER_KEY = -1;
	public const int INPUT_TYPE_USER_NAME = 0;
	public const int INPUT_TYPE_TEXT = 1;
	public const int INPUT_TYPE_NUMERIC = 2;
	public const int INPUT_TYPE_PHONENUMBER = 3;
	public const int INPUT_TYPE_LOCALIZED_TEXT = 4;
	public const int INPUT_MAPPING_ANYTHING = 0;
	public const int INPUT_MAPPING_NUMBERS_ONLY = 1;
	public const int INPUT_MAPPING_DECIMAL = 2;
	public const int INPUT_MAPPING_INTEGER = 3;
	/// <summary>
	/// Event kinds passed as the third argument of the listener's pointerEventOccurred.
	/// </summary>
	public const int EVENT_POINTER_PRESSED = 0;
	public const int EVENT_POINTER_RELEASED = 1;
	public const int EVENT_POINTER_DRAGGED = 2;
	public const int EVENT_MOUSE_WHEEL_SCROLLED_DOWN = 4;
	public const int EVENT_MOUSE_WHEEL_SCROLLED_UP = 5;
	public const int SOUND_FORMAT_ILLEGAL = -1;
	public const int SOUND_FORMAT_MIDI_INDEX = 0;
	public const int SOUND_FORMAT_WAV_INDEX = 1;
	public const int SOUND_FORMAT_AMR_INDEX = 2;
	public const int SOUND_FORMAT_MP3_INDEX = 3;
	public const int SOUND_FORMAT_OTT_INDEX = 4;
	public const int SOUND_FORMAT_MMF_INDEX = 5;
	public const int SOUND_FORMAT_SPF_INDEX = 6;
	/// <summary>
	/// Volumes run from 0 to 5; setting 0 through a volume property stops that kind of playback,
	/// and playMusic and playSoundEffect do nothing while their volume is 0.
	/// </summary>
	public const int SOUND_VOLUME_OFF = 0;
	public const int SOUND_INGAME_VOLUME_DEFAULT = 3;
	public const int SOUND_VOLUME_MAX = 5;
	public const int DONT_FORCE_WRITING = 0;
	public const int FORCE_WRITING = 1;
	/// <summary>
	/// Property ids are 1-based: id n is stored at sm_properties[n-1] and can be overridden by the
	/// app attribute named PROPERTY_JAD_ATTRIBUTE followed by n.
	/// </summary>
	public const int PROPERTY_ID_DEVICE_ID = 1;
	public const int PROPERTY_ID_CARRIER_ID = 2;
	public const int PROPERTY_ID_USE_HYBRID_ML = 3;
	public const int PROPERTY_ID_ML_SERVER = 4;
	public const int PROPERTY_ID_GET_MORE_GAMES_URL = 5;
	public const int PROPERTY_ID_USE_TELL_A_FRIEND = 6;
	public const int PROPERTY_ID_INITIAL_STARTUP_LANGUAGE = 7;
	public const int PROPERTY_ID_NUMERAL_COUNTRY_CODE = 8;
	public const int PROPERTY_ID_ = 9;
	public const int PROPERTY_ID_DEMO_URL = 10;
	public const int PROPERTY_ID_DEMO_TIME_LIMIT = 11;
	public const int PROPERTY_ID_DEMO_PLAY_COUNT = 12;
	public const int PROPERTY_ID_GAME_SERVER_URL = 13;
	public const int PROPERTY_ID_PROMO_URL = 14;
	public const int PROPERTY_ID_INGAME_ADVERTISING = 15;
	public const int PROPERTY_ID_USE_CHEAT_CODES = 16;
	public const int PROPERTY_ID_USE_MMS_TAF = 17;
	public const int PROPERTY_ID_FEEDBACK_URL = 18;
	public const int PROPERTY_ID_SMS_SHORT_CODE_URL = 19;
	public const int PROPERTY_ID_FREE_TRIAL_UPGRADE_URL = 20;
	public const int PROPERTY_ID_ASSET_SERVER_URL = 21;
	public const int PROPERTY_ID_NETWORK_COST_TERMS_ID = 22;
	/// <summary>
	/// Size of sm_properties; it equals the highest id, 22, because ids start at 1.
	/// </summary>
	public const int PROPERTY_COUNT = 22;
	public const string PROPERTY_JAD_ATTRIBUTE = "WELBETIX-";
	/// <summary>
	/// Events for toolkitEventOccurred; only TOOLKIT_EVENT_PAUSE changes any state.
	/// </summary>
	public const int TOOLKIT_EVENT_PAUSE = 0;
	public const int TOOLKIT_EVENT_RESUME = 1;
	public const int TOOLKIT_EVENT_UPDATE_LOGIC = 2;
	public const int TOOLKIT_EVENT_KEY_PRESSED = 3;
	private const bool USE_TEXT_CACHING = false;
	/// <summary>
	/// Sound types for playMidi: MUSIC and SPEECH players are remembered so they can be closed
	/// later, FX players are not.
	/// </summary>
	public const int SOUND_TYPE_FX = 0;
	public const int SOUND_TYPE_MUSIC = 1;
	public const int SOUND_TYPE_SPEECH = 2;
	/// <summary>
	/// Receives every input, paint, pause and resume callback; set by create and must be non-null
	/// before any platform event arrives.
	/// </summary>
	private static WelbeTixMIDlet sm_listener;
	/// <summary>
	/// Visibility flags written by the Visible setter: the first stops hideNotify from pausing the
	/// game when the canvas was hidden on request, the second makes the next showNotify skip
	/// startApp once because that show was requested here.
	/// </summary>
	private static bool sm_settingAnotherDisplayable;
	private static bool sm_settingAsCurrent;
	/// <summary>
	/// The soft key id shown on each side, or NO_SOFT_KEY, plus the type it had when placed;
	/// setSoftKey compares new keys against these stored types.
	/// </summary>
	private static int sm_leftSoftKey;
	private static int sm_leftSoftKeyType;
	private static int sm_rightSoftKey;
	private static int sm_rightSoftKeyType;
	/// <summary>
	/// Per soft key id: its text id, its resolved label and its type, filled by createSoftKey and
	/// indexed directly by the id.
	/// </summary>
	private static int[] sm_softKeyTids;
	private static string[] sm_softKeyLabels;
	private static int[] sm_softKeyTypes;
	/// <summary>
	/// Stays false until doRepaint is first called; paint draws nothing before then.
	/// </summary>
	private static bool sm_okToPaint;
	private static int sm_softkeyAreaHeight;
	private static Toolkit sm_instance;
	/// <summary>
	/// Codes of keys currently held, in press order; sm_lastPressedKeyIndex is the index of the
	/// last valid entry, and -1 means no key is held.
	/// </summary>
	private static int[] sm_lastPressedKeys;
	private static int sm_lastPressedKeyIndex;
	/// <summary>
	/// Font used both to draw soft key labels and to size the touch band for them in
	/// pointerReleased.
	/// </summary>
	private static ImageFont sm_softkeyImageFont;
	private static readonly string[] SOUND_FORMATS = new string[]
	{
		"audio/midi",
		"audio/wav",
		"audio/amr",
		"audio/mpeg"
	};
	/// <summary>
	/// Indexed by the SOUND_FORMAT_*_INDEX values; getSoundFormat only returns the WAV or MP3
	/// index, so only those entries are reached.
	/// </summary>
	private static readonly string[] SOUND_FILE_EXTENSIONS = new string[]
	{
		".mid",
		".wav",
		".amr",
		".mp3"
	};
	private static Hashtable sm_sounds;
	private static Hashtable sm_soundIndex;
	private static Player sm_currentMusic;
	private static Player sm_currentSpeech;
	private static int sm_soundEffectVolume;
	private static int sm_musicVolume;
	/// <summary>
	/// Source selector read by loadFile; its default of 0 means packs are read from application
	/// resources.
	/// </summary>
	private static int sm_dataSource;
	/// <summary>
	/// One-entry cache for a resource pack: the name of the last pack loaded and its bytes, which
	/// are always cleared together.
	/// </summary>
	private static string sm_loadedFileName;
	private static sbyte[] sm_loadedFileData;
	/// <summary>
	/// Index into sm_languageCode and sm_languageName, in the order en, fr, it, de, es set up by
	/// initialize.
	/// </summary>
	private static int sm_selectedLanguage;
	private static string[] sm_languageCode;
	private static string[][] sm_languageName;
	/// <summary>
	/// Property strings stored at id minus one, null where neither the property file nor the app
	/// attributes supplied a value.
	/// </summary>
	private static string[] sm_properties;
	private static bool sm_readOnly;
	private static string[] sm_textCache;
	/// <summary>
	/// Cleared whenever SelectedLanguage is set.
	/// </summary>
	private static sbyte[] smLangugeBytes;
	/// <summary>
	/// Backlight and vibration both report false and ignore any value written.
	/// </summary>
	public static bool BacklightControlEnabled
	{
		get
		{
			return false;
		}
		set
		{
		}
	}
	/// <summary>
	/// Showing makes this canvas current; setting sm_settingAsCurrent first lets showNotify tell
	/// this request apart from a return from outside the app. Hiding only sets
	/// sm_settingAnotherDisplayable, so the hideNotify that follows does not pause the game. create
	/// must have run, since sm_instance is used directly.
	/// </summary>
	public static bool Visible
	{
		set
		{
			Toolkit.sm_instance.setFullScreenMode(value);
			if (value)
			{
				Toolkit.sm_settingAnotherDisplayable = false;
				Toolkit.sm_settingAsCurrent = true;
				WelbeTixMIDlet.setCurrent(Toolkit.sm_instance);
			}
			else
			{
				Toolkit.sm_settingAnotherDisplayable = true;
			}
		}
	}
	public static bool VibraEnabled
	{
		get
		{
			return false;
		}
		set
		{
		}
	}
	/// <summary>
	/// The screen size is fixed at 480 by 320 and drives soft key layout and touch hit areas.
	/// </summary>
	public static int ScreenWidth
	{
		get
		{
			return 480;
		}
	}
	/// <summary>
	/// Setting 0 also stops every effect already playing through iWrapper.
	/// </summary>
	public static int SoundEffectVolume
	{
		get
		{
			return Toolkit.sm_soundEffectVolume;
		}
		set
		{
			Toolkit.sm_soundEffectVolume = value;
			if (Toolkit.sm_soundEffectVolume == 0)
			{
				Toolkit.stopSoundEffect();
			}
		}
	}
	public static int SelectedLanguageIndex
	{
		get
		{
			return Toolkit.sm_selectedLanguage;
		}
	}
	public static ImageFont SoftkeyImageFont
	{
		get
		{
			return Toolkit.sm_softkeyImageFont;
		}
		// Raises the soft key area to the font height plus 2 pixels above and below, never
		// lowering it; a 16-pixel font gives 20, and a later 12-pixel font leaves it at 20.
		set
		{
			Toolkit.sm_softkeyImageFont = value;
			if (Toolkit.sm_softkeyImageFont != null)
			{
				int num = Toolkit.sm_softkeyImageFont.Height + 2 + 2;
				if (num > Toolkit.sm_softkeyAreaHeight)
				{
					Toolkit.sm_softkeyAreaHeight = num;
				}
			}
		}
	}
	/// <summary>
	/// One row per language index: column 0 is the language name and column 1 its select label, as
	/// built by initialize.
	/// </summary>
	public static string[][] LanguageDescriptions
	{
		get
		{
			return Toolkit.sm_languageName;
		}
	}
	/// <summary>
	/// Setting 0 stops the current music through stopMusic; any other value is handed to
	/// updateMusicVolume with the tracked music player.
	/// </summary>
	public static int MusicVolume
	{
		get
		{
			return Toolkit.sm_musicVolume;
		}
		set
		{
			Toolkit.sm_musicVolume = value;
			if (Toolkit.sm_musicVolume == 0)
			{
				Toolkit.stopMusic();
			}
			else
			{
				Toolkit.updateMusicVolume(value, Toolkit.sm_currentMusic);
			}
		}
	}
	public static int SoftKeyAreaHeight
	{
		get
		{
			return 0;
		}
	}
	/// <summary>
	/// Switches pritaLix.Strings to the culture for the index (see changeCulture), so later getText
	/// calls return that language.
	/// </summary>
	public static int SelectedLanguage
	{
		set
		{
			Toolkit.sm_selectedLanguage = value;
			Toolkit.changeCulture(Toolkit.sm_selectedLanguage);
			Toolkit.smLangugeBytes = null;
		}
	}
	public static int ScreenHeight
	{
		get
		{
			return 320;
		}
	}
	/// <summary>
	/// Valid only after initialize has filled sm_languageCode.
	/// </summary>
	public static string SelectedLanguageCode
	{
		get
		{
			return Toolkit.sm_languageCode[Toolkit.sm_selectedLanguage];
		}
	}
	public static ILicenseManager LicenseManager
	{
		get
		{
			return null;
		}
	}
	public static Toolkit Instance
	{
		get
		{
			return Toolkit.sm_instance;
		}
	}

    // J2XNA RUNTIME ACCELEROMETER: To notify the application of changes

    public Vector accelBuffer = new Vector(4);
    /// <summary>
    /// Latest reading scaled by 100, rebuilt under accelerometerLockObject by
    /// AccelerometerReadingChanged.
    /// </summary>
    private Microsoft.Xna.Framework.Vector3 accelData = new Microsoft.Xna.Framework.Vector3();

    /// <summary>
    /// Used for thread safe manipulation of the accelerometer.
    /// </summary>
    public object accelerometerLockObject = new object();

    /// <summary>
    /// Runs once through create. Starts with an empty held-key list and subscribes to readings only
    /// when the sensor reports Ready; accelActive becomes true only if Start succeeds, so it stays
    /// false when the sensor is not ready or fails to start.
    /// </summary>
    public Toolkit()
    {
        setFullScreenMode(true);
        sm_lastPressedKeys = new int[5];
        Toolkit.sm_lastPressedKeyIndex = -1;

        accelerometer = new Microsoft.Devices.Sensors.Accelerometer();
        if (accelerometer.State == Microsoft.Devices.Sensors.SensorState.Ready)
        {
            accelerometer.ReadingChanged += new EventHandler<Microsoft.Devices.Sensors.AccelerometerReadingEventArgs>(AccelerometerReadingChanged);
            try
            {
                accelerometer.Start();
                accelActive = true;
            }
            catch (Exception)
            {
                accelActive = false;
            }
        }
    }

    /// <summary>
    /// accelActive tells whether the sensor started; accelOn decides whether readings are kept and
    /// is not set in this class.
    /// </summary>
    private Microsoft.Devices.Sensors.Accelerometer accelerometer;
    public bool accelActive;
    public bool accelOn;
    private double lastX, lastY, lastZ;

    /// <summary>
    /// Runs on the sensor's callback, so the buffer is changed only under accelerometerLockObject,
    /// the same lock readers are given. Each axis is multiplied by 100, so a reading of 0.5 becomes
    /// 50. The oldest entry is dropped only when the buffer already holds more than four, so it
    /// keeps at most five: at size 5 one is removed and one added.
    /// </summary>
    void AccelerometerReadingChanged(object sender, Microsoft.Devices.Sensors.AccelerometerReadingEventArgs args)
    {
        if (accelOn)
        {
            lock (accelerometerLockObject)
            {
                accelData = new Microsoft.Xna.Framework.Vector3((float)(args.X * 100f), (float)(args.Y * 100), (float)(args.Z * 100f));
                if (accelBuffer.size() > 4)
                {
                    accelBuffer.removeElementAt(0);
                }
                accelBuffer.addElement(accelData);
            }
        }
    }

    public static void releaseSound(int a_rid)
	{
	}
	public static void freeText(int a_tid)
	{
	}
	public static void pauseMusic()
	{
	}
	/// <summary>
	/// Forwards to the two-argument overload with at most one simultaneous instance.
	/// </summary>
	public static void preloadSound(int a_rid)
	{
		Toolkit.preloadSound(a_rid, 1);
	}
	/// <summary>
	/// Removes each copy of the released code from the held list by shifting later entries down by
	/// the number of matches seen so far, then shrinks the index by that count. Example: held [a,
	/// b] with index 1 and a released: at i=0 a matches, num becomes 1 and b moves to slot 0; at
	/// i=1 nothing moves; the index becomes 0, leaving [b]. The release is forwarded as event 1
	/// even when the key was not in the list.
	/// </summary>
	protected override void keyReleased(int a_keyCode)
	{
		int num = 0;
		for (int i = 0; i <= Toolkit.sm_lastPressedKeyIndex; i++)
		{
			if (Toolkit.sm_lastPressedKeys[i] == a_keyCode)
			{
				num++;
			}
			if (i + num <= Toolkit.sm_lastPressedKeyIndex)
			{
				Toolkit.sm_lastPressedKeys[i] = Toolkit.sm_lastPressedKeys[i + num];
			}
		}
		Toolkit.sm_lastPressedKeyIndex -= num;
		Toolkit.sm_listener.keyEventOccurred(a_keyCode, 1);
	}
	public static void preloadSound(int a_rid, int maxSimultaneous)
	{
	}
	/// <summary>
	/// Tests bits of whatToClear; only the FREE_RESOURCE_FILES bit (4) drops the cached pack, so 6
	/// clears it and 3 does not.
	/// </summary>
	public static void freeHeap(int whatToClear)
	{
		if ((whatToClear & 4) != 0)
		{
			Toolkit.sm_loadedFileName = null;
			Toolkit.sm_loadedFileData = null;
		}
	}
	/// <summary>
	/// Stops music through iWrapper and forgets the tracked player; stopCurrentMusic instead closes
	/// the tracked Player itself.
	/// </summary>
	public static void stopMusic()
	{
		iWrapper.stopMusic();
		Toolkit.sm_currentMusic = null;
	}
	public static void stopCurrentMusic()
	{
		Toolkit.stopMidi(Toolkit.sm_currentMusic);
		Toolkit.sm_currentMusic = null;
	}
	/// <summary>
	/// Stops speech through iWrapper and forgets the tracked player; stopCurrentSpeech instead
	/// closes the tracked Player itself.
	/// </summary>
	public static void stopSpeech()
	{
		iWrapper.stopSpeech();
		Toolkit.sm_currentSpeech = null;
	}
	public static void stopCurrentSpeech()
	{
		Toolkit.stopMidi(Toolkit.sm_currentSpeech);
		Toolkit.sm_currentSpeech = null;
	}
	/// <summary>
	/// Pauses the game when the canvas is hidden, unless the hide follows Visible being set false.
	/// </summary>
	protected override void hideNotify()
	{
		if (!Toolkit.sm_settingAnotherDisplayable)
		{
			Toolkit.sm_listener.pauseApp();
		}
	}
	/// <summary>
	/// File number 0 means the resource is a standalone file named by its decimal index (index 7
	/// reads "7"), copied byte by byte; any other number loads pack "r" plus the number into the
	/// cache and slices the entry out. Returns null for RID_INVALID or when reading the standalone
	/// file raises IOException.
	/// </summary>
	public static sbyte[] getResourceBytes(int a_rid)
	{
		sbyte[] array = null;
		if (a_rid != ResourceIDs_Fields.RID_INVALID && array == null)
		{
			// The unsigned shift keeps the file number non-negative even when the top bit of the
			// id is set.
			int num = (int)(SupportClass.URShift(a_rid, 16));
			int num2 = a_rid & Toolkit.MASK_RESOURCE_INDEX;
			if (num == Toolkit.NO_PACKING)
			{
				string name = "" + num2;
				try
				{
					InputStream dataInputStream = SupportClass.getResourceAsStream(name);
					ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
					int num3 = dataInputStream.read();
					while (num3 != -1)
					{
						byteArrayOutputStream.write(num3);
						num3 = dataInputStream.read();
					}
					dataInputStream.close();
					array = byteArrayOutputStream.toByteArray();
					byteArrayOutputStream.close();
				}
				catch (System.IO.IOException)
				{
				}
			}
			else
			{
				// loadFile reuses the cached pack when the name matches, so consecutive reads from
				// one pack load it only once.
				string fileName = "r" + num;
				Toolkit.loadFile(fileName);
				array = Toolkit.getResourceBytesFromLoadedFile(num2, Toolkit.sm_loadedFileData);
			}
		}
		return array;
	}
	/// <summary>
	/// On pause, sends a release event for each key still held, so the game does not keep acting on
	/// keys whose release may never arrive while paused, then empties the list. Every other event
	/// leaves state unchanged.
	/// </summary>
	public static void toolkitEventOccurred(int event_Renamed)
	{
		if (event_Renamed == Toolkit.TOOLKIT_EVENT_PAUSE)
		{
			for (int i = 0; i < Toolkit.sm_lastPressedKeyIndex + 1; i++)
			{
				Toolkit.sm_listener.keyEventOccurred(Toolkit.sm_lastPressedKeys[i], 1);
			}
			Toolkit.sm_lastPressedKeyIndex = -1;
		}
	}
	/// <summary>
	/// Returns true at once when the pack is already cached. Otherwise clears the cache first, so a
	/// failed load leaves nothing cached, then reads a big-endian total size from the first four
	/// bytes and allocates that many. Only source 0 is read; any other sm_dataSource value, a
	/// missing resource or an exception gives false.
	/// </summary>
	public static bool loadFile(string fileName)
	{
		bool result = false;
		if (fileName.Equals(Toolkit.sm_loadedFileName))
		{
			result = true;
		}
		else
		{
			Toolkit.sm_loadedFileName = null;
			Toolkit.sm_loadedFileData = null;
			try
			{
				int num = Toolkit.sm_dataSource;
				if (num == 0)
				{
					Toolkit.sm_loadedFileData = new sbyte[4];
					InputStream dataInputStream = SupportClass.getResourceAsStream(fileName);
					if (dataInputStream != null)
					{
						dataInputStream.read(Toolkit.sm_loadedFileData, 0, 4);
						// The size includes the header, so reading resumes at offset 4 and the new
						// array's first four bytes stay zero; later slicing uses only offsets from
						// 4 on.
						int resourceInt = Toolkit.getResourceInt(0, Toolkit.sm_loadedFileData);
						int i = 4;
						Toolkit.sm_loadedFileData = new sbyte[resourceInt];
						// A stream may return fewer bytes than asked for, so reading repeats until
						// the whole declared size is filled.
						while (i < resourceInt)
						{
							i += dataInputStream.read(Toolkit.sm_loadedFileData, i, resourceInt - i);
						}
						dataInputStream.close();
						Toolkit.sm_loadedFileName = fileName;
						result = true;
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
		return result;
	}
	/// <summary>
	/// Repeats of -6 and -7, the codes keyPressed treats as the left and right soft keys, are
	/// dropped; all others reach the listener as event 2.
	/// </summary>
	protected override void keyRepeated(int a_keyCode)
	{
		if (a_keyCode == -6)
		{
			return;
		}
		if (a_keyCode == -7)
		{
			return;
		}
		Toolkit.sm_listener.keyEventOccurred(a_keyCode, 2);
	}
	public static void freeResource(int a_rid)
	{
	}
	/// <summary>
	/// Closes the given player, ignoring null and any exception thrown by close.
	/// </summary>
	private static void stopMidi(Player a_player)
	{
		if (a_player != null)
		{
			try
			{
				a_player.close();
			}
			catch (System.Exception)
			{
			}
		}
	}
	/// <summary>
	/// Changes only the stored label; it is drawn on the next paint if that id occupies a slot.
	/// </summary>
	public static void setSoftKeyLabel(int a_skId, string a_labelText)
	{
		Toolkit.sm_softKeyLabels[a_skId] = a_labelText;
	}
	public static int getSoftKeyType(int a_skId)
	{
		return Toolkit.sm_softKeyTypes[a_skId];
	}
	public static void stopSoundEffect()
	{
		iWrapper.stopAllSounds();
	}
	/// <summary>
	/// Empties both slots without touching stored labels or types.
	/// </summary>
	public static void removeAllSoftKeys()
	{
		Toolkit.sm_leftSoftKey = -1;
		Toolkit.sm_rightSoftKey = -1;
	}
	/// <summary>
	/// Wraps getResourceBytes in a data stream; returns null for RID_INVALID.
	/// </summary>
	public static DataInputStream getResourceStream(int a_rid)
	{
		if (a_rid != ResourceIDs_Fields.RID_INVALID)
		{
			return new DataInputStream(new ByteArrayInputStream(Toolkit.getResourceBytes(a_rid)));
		}
		return null;
	}
	/// <summary>
	/// Creates the canvas on the first call only; later calls just replace the listener.
	/// </summary>
	public static void create(WelbeTixMIDlet a_listener)
	{
		if (Toolkit.sm_instance == null)
		{
			Toolkit.sm_instance = new Toolkit();
		}
		Toolkit.sm_listener = a_listener;
	}
	public static char[] getInputKeyMapping(int keyCode, int inputType)
	{
		return null;
	}
	/// <summary>
	/// Drops the cached pack regardless of any flags.
	/// </summary>
	public static void freeHeap()
	{
		Toolkit.sm_loadedFileName = null;
		Toolkit.sm_loadedFileData = null;
	}
	/// <summary>
	/// Plays only when the music volume is non-zero and the id is valid, stopping current music
	/// through iWrapper first so one track plays at a time.
	/// </summary>
	public static void playMusic(int a_rid, int a_loopCount)
	{
		if (Toolkit.sm_musicVolume != 0 && a_rid != ResourceIDs_Fields.RID_INVALID)
		{
			iWrapper.stopMusic();
			iWrapper.playMusic(a_rid);
		}
	}
	/// <summary>
	/// Reads four bytes big-endian; masking each signed byte with 255 turns it into 0 to 255 before
	/// shifting, so bytes 00 00 01 2C give 300.
	/// </summary>
	private static int getResourceInt(int offset, sbyte[] file)
	{
		return (int)(file[offset] & 255) << 24 | (int)(file[offset + 1] & 255) << 16 | (int)(file[offset + 2] & 255) << 8 | (int)(file[offset + 3] & 255);
	}
	/// <summary>
	/// Maps a key's platform game action to this class's digit-based codes: the MIDP Canvas actions
	/// UP 1, LEFT 2, RIGHT 5, DOWN 6 and FIRE 8 become KEY_UP, KEY_LEFT, KEY_RIGHT, KEY_DOWN and
	/// KEY_ACTION. Code -6 is answered as KEY_ACTION_2 without asking the platform, and any other
	/// or missing action gives 0.
	/// </summary>
	public static int getToolkitGameAction(int a_keyCode)
	{
		if (a_keyCode == -6)
		{
			return Toolkit.KEY_ACTION_2;
		}
		int gameAction = 0;
		gameAction = Toolkit.sm_instance.getGameAction(a_keyCode);
		if (gameAction != 0)
		{
			if (gameAction == 8)
			{
				gameAction = Toolkit.KEY_ACTION;
			}
			else if (gameAction == 1)
			{
				gameAction = Toolkit.KEY_UP;
			}
			else if (gameAction == 6)
			{
				gameAction = Toolkit.KEY_DOWN;
			}
			else if (gameAction == 2)
			{
				gameAction = Toolkit.KEY_LEFT;
			}
			else if (gameAction == 5)
			{
				gameAction = Toolkit.KEY_RIGHT;
			}
			else
			{
				gameAction = 0;
			}
			return gameAction;
		}
		return 0;
	}
	/// <summary>
	/// Must run before any text, soft key, language or property call. Reads the properties, builds
	/// the language tables by switching pritaLix.Strings.Culture through en, fr, it, de and es and
	/// reading text ids 0, 1 and 250 in each, then restores the device culture and allocates empty
	/// soft key tables.
	/// </summary>
	public static void initialize()
	{
		Toolkit.sm_properties = new string[Toolkit.PROPERTY_COUNT];
		try
		{
			InputStream inputStream = SupportClass.getResourceAsStream(Toolkit.PROPERTY_FILE_NAME);
			if (inputStream != null)
			{
				DataInputStream dataInputStream = new DataInputStream(inputStream);
				try
				{
					// Records are a one-byte id followed by a UTF string, and the loop ends by
					// EndOfStreamException at the end of the data. An id outside 1 to 22 throws an
					// index error that the outer handler catches, ending the read with the values
					// already stored.
					while (true)
					{
						int num = (int)dataInputStream.readByte();
						Toolkit.sm_properties[num - 1] = dataInputStream.readUTF();
					}
				}
				catch (System.IO.EndOfStreamException)
				{
				}
				dataInputStream.close();
			}
		}
		catch (System.Exception)
		{
		}
		// App attributes WELBETIX-1 to WELBETIX-22 override any property-file value with the same
		// id.
		for (int i = 1; i < Toolkit.PROPERTY_COUNT + 1; i++)
		{
			string appProperty = WelbeTixMIDlet.Instance.getAppProperty(Toolkit.PROPERTY_JAD_ATTRIBUTE + i);
			if (appProperty != null)
			{
				Toolkit.sm_properties[i - 1] = appProperty;
			}
		}
		// Five languages, three strings each; the culture order below fixes the language indexes 0
		// en, 1 fr, 2 it, 3 de, 4 es that changeCulture and getLngIndex also use.
		int num2 = 5;
		Vector vector = new Vector();
		System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en");
		pritaLix.Strings.Culture = culture;
		vector.addElement(Toolkit.getText(Toolkit.LANGUAGE_NAME_INDEX));
		vector.addElement(Toolkit.getText(Toolkit.SELECT_SOFTKEY_INDEX));
		vector.addElement(Toolkit.getText(250));
		culture = new System.Globalization.CultureInfo("fr");
		pritaLix.Strings.Culture = culture;
		vector.addElement(Toolkit.getText(Toolkit.LANGUAGE_NAME_INDEX));
		vector.addElement(Toolkit.getText(Toolkit.SELECT_SOFTKEY_INDEX));
		vector.addElement(Toolkit.getText(250));
		culture = new System.Globalization.CultureInfo("it");
		pritaLix.Strings.Culture = culture;
		vector.addElement(Toolkit.getText(Toolkit.LANGUAGE_NAME_INDEX));
		vector.addElement(Toolkit.getText(Toolkit.SELECT_SOFTKEY_INDEX));
		vector.addElement(Toolkit.getText(250));
		culture = new System.Globalization.CultureInfo("de");
		pritaLix.Strings.Culture = culture;
		vector.addElement(Toolkit.getText(Toolkit.LANGUAGE_NAME_INDEX));
		vector.addElement(Toolkit.getText(Toolkit.SELECT_SOFTKEY_INDEX));
		vector.addElement(Toolkit.getText(250));
		culture = new System.Globalization.CultureInfo("es");
		pritaLix.Strings.Culture = culture;
		vector.addElement(Toolkit.getText(Toolkit.LANGUAGE_NAME_INDEX));
		vector.addElement(Toolkit.getText(Toolkit.SELECT_SOFTKEY_INDEX));
		vector.addElement(Toolkit.getText(250));
		string[][] array = new string[num2][];
		for (int j = Toolkit.LANGUAGE_NAME_INDEX; j < num2; j++)
		{
			array[j] = new string[2];
		}
		Toolkit.sm_languageName = array;
		Toolkit.sm_languageCode = new string[num2];
		int num3 = 0;
		// Reads the vector back in triples: text 0 into column 0 of the name row, text 1 into
		// sm_languageCode, text 250 into column 1. For fr, k is 1 and vector entries 3, 4 and 5
		// are used.
		for (int k = 0; k < num2; k++)
		{
			Toolkit.sm_languageName[k][0] = (string)vector.elementAt(num3++);
			Toolkit.sm_languageCode[k] = (string)vector.elementAt(num3++);
			Toolkit.sm_languageCode[k].Equals(Toolkit.sm_properties[Toolkit.PROPERTY_ID_INITIAL_STARTUP_LANGUAGE - 1]);
			Toolkit.sm_languageName[k][1] = (string)vector.elementAt(num3++);
		}
		// Restores the device culture, so text follows the system language until SelectedLanguage
		// is set.
		pritaLix.Strings.Culture = System.Globalization.CultureInfo.CurrentCulture;
		Toolkit.sm_softKeyTids = new int[Toolkit.MAX_NUM_OF_SOFTKEYS];
		Toolkit.sm_softKeyLabels = new string[Toolkit.MAX_NUM_OF_SOFTKEYS];
		Toolkit.sm_softKeyTypes = new int[Toolkit.MAX_NUM_OF_SOFTKEYS];
		// Both slots start empty; the per-id arrays start with every text id and type at 0 and
		// every label null.
		Toolkit.sm_leftSoftKey = -1;
		Toolkit.sm_rightSoftKey = -1;
	}
	/// <summary>
	/// Matches by substring, tested in the order es, fr, de, it, so "fr-FR" gives 1 and a string
	/// containing none of them gives 0 (en).
	/// </summary>
	public static int getLngIndex(string langStr)
	{
		if (langStr.IndexOf("es") != -1)
		{
			return 4;
		}
		if (langStr.IndexOf("fr") != -1)
		{
			return 1;
		}
		if (langStr.IndexOf("de") != -1)
		{
			return 3;
		}
		if (langStr.IndexOf("it") != -1)
		{
			return 2;
		}
		return 0;
	}
	/// <summary>
	/// Index 1 to 4 selects fr, it, de or es; 0 and every other value select en.
	/// </summary>
	public static void changeCulture(int index)
	{
		int num = index;
		switch (num)
		{
		case 1:
			pritaLix.Strings.Culture = new System.Globalization.CultureInfo("fr");
			return;
		case 2:
			pritaLix.Strings.Culture = new System.Globalization.CultureInfo("it");
			return;
		case 3:
			pritaLix.Strings.Culture = new System.Globalization.CultureInfo("de");
			return;
		case 4:
			pritaLix.Strings.Culture = new System.Globalization.CultureInfo("es");
			return;
		}
		pritaLix.Strings.Culture = new System.Globalization.CultureInfo("en");
	}
	/// <summary>
	/// Ids 10000 to 10002 are always opened as "&lt;id&gt;.mp3"; other ids take the extension from
	/// getSoundFormat, so an id outside the music range, such as 42, becomes "42.wav". Returns null
	/// if Manager.createPlayer throws.
	/// </summary>
	private static Player createPlayer(int a_rid)
	{
		try
		{
			Player result = null;
			if (a_rid >= 10000 && a_rid <= 10002)
			{
				string name = a_rid + ".mp3";
				result = Manager.createPlayer(name);
			}
			else
			{
				string name = a_rid + Toolkit.SOUND_FILE_EXTENSIONS[Toolkit.getSoundFormat(a_rid)];
				result = Manager.createPlayer(name);
			}
			return result;
		}
		catch (System.Exception)
		{
		}
		return null;
	}
	/// <summary>
	/// The first call enables paint; each call asks the platform to repaint the single instance.
	/// </summary>
	public static void doRepaint()
	{
		Toolkit.sm_okToPaint = true;
		Toolkit.sm_instance.repaint();
	}
	public static void forceBacklightOn()
	{
	}
	public static void enableWritingToRecordStore(bool a_enabled)
	{
		Toolkit.sm_readOnly = !a_enabled;
	}
	/// <summary>
	/// Opens an existing store without creating it and reads record 1, the only record writeRecord
	/// stores. Returns null if the store is missing or any step throws; the store is closed only
	/// when every step succeeds.
	/// </summary>
	public static sbyte[] readRecord(string a_recordStore)
	{
		sbyte[] result = null;
		try
		{
			RecordStore recordStore = RecordStore.openRecordStore(a_recordStore, false);
			result = recordStore.getRecord(Toolkit.SELECT_SOFTKEY_INDEX);
			recordStore.closeRecordStore();
		}
		catch (System.Exception)
		{
		}
		return result;
	}
	/// <summary>
	/// Stores the text id, the label resolved in the current language, and the type under the id;
	/// text id -1 gives a null label. The label stays in the language of this call until
	/// createSoftKey or setSoftKeyLabel runs again.
	/// </summary>
	public static void createSoftKey(int a_skId, int a_labelTID, Image a_labelIcon, int a_type)
	{
		Toolkit.sm_softKeyTids[a_skId] = a_labelTID;
		Toolkit.sm_softKeyLabels[a_skId] = Toolkit.getText(a_labelTID);
		Toolkit.sm_softKeyTypes[a_skId] = a_type;
	}
	public static void releaseAllSounds()
	{
	}
	/// <summary>
	/// Slices one entry out of a pack: the count is at offset 4 and entry i's start at 8 + 4i.
	/// Length is the next entry's start minus this one, or the file length minus this start for the
	/// last entry. Example: count 3, starts 20, 50 and 90, length 120: entry 1 is bytes 50 to 89
	/// (40 bytes), entry 2 is the last 30.
	/// </summary>
	private static sbyte[] getResourceBytesFromLoadedFile(int a_resourceIndex, sbyte[] file)
	{
		int num = file.Length;
		int resourceInt = Toolkit.getResourceInt(4, file);
		int resourceInt2 = Toolkit.getResourceInt(8 + a_resourceIndex * 4, file);
		int num2;
		if (a_resourceIndex == resourceInt - 1)
		{
			num2 = num - resourceInt2;
		}
		else
		{
			num2 = Toolkit.getResourceInt(8 + a_resourceIndex * 4 + 4, file) - resourceInt2;
		}
		sbyte[] array = new sbyte[num2];
		System.Array.Copy(file, resourceInt2, array, 0, num2);
		return array;
	}
	public static void resumeSounds()
	{
	}
	/// <summary>
	/// Draws nothing until doRepaint has run. Otherwise clears the color buffer (0x4000 is OpenGL's
	/// color buffer bit), lets the listener draw, draws the soft key labels over that, then lets
	/// the listener draw again, so post-draw output covers the labels.
	/// </summary>
	protected override void paint(Graphics a_graphics)
	{
		if (Toolkit.sm_okToPaint)
		{
			evdelix.OpenGL.glColor4f(0, 0, 0, 1);
			evdelix.OpenGL.glClear(0x00004000);
			a_graphics.fillRect(0, 0, 0, 0);
			Toolkit.sm_listener.doDraw(a_graphics);
			Toolkit.drawSoftKeyLabels(a_graphics);
			Toolkit.sm_listener.doPostDraw(a_graphics);
		}
	}
	/// <summary>
	/// Deletes the whole store first, so each write leaves exactly one record and a new store's
	/// first record is record 1, the one readRecord reads. Passing null just deletes the store; a
	/// failed delete, such as for a missing store, is ignored.
	/// </summary>
	public static void writeRecord(string a_recordStore, sbyte[] a_data)
	{
		try
		{
			RecordStore.deleteRecordStore(a_recordStore);
		}
		catch (System.Exception)
		{
		}
		if (a_data != null)
		{
			try
			{
				RecordStore recordStore = RecordStore.openRecordStore(a_recordStore, true);
				recordStore.addRecord(a_data, Toolkit.LANGUAGE_NAME_INDEX, a_data.Length);
				recordStore.closeRecordStore();
			}
			catch (System.Exception)
			{
			}
		}
	}
	/// <summary>
	/// Appends the key to the held list, then reports -6 and -7 as presses of the left or right
	/// soft key id (only if that slot is set) and every other code as event 0. The leading
	/// toolkitEventOccurred call passes 3, and that method acts only on 0.
	/// </summary>
	protected override void keyPressed(int a_keyCode)
	{
		Toolkit.toolkitEventOccurred(Toolkit.EVENT_SOFT_KEY_PRESSED);
		Toolkit.sm_lastPressedKeyIndex++;
		// Example: with five keys held the index reaches 5, the array grows to six slots and the
		// new key goes in slot 5.
		if (Toolkit.sm_lastPressedKeyIndex >= Toolkit.sm_lastPressedKeys.Length)
		{
			int[] array = Toolkit.sm_lastPressedKeys;
			Toolkit.sm_lastPressedKeys = new int[array.Length + Toolkit.SELECT_SOFTKEY_INDEX];
			Array.Copy(array, Toolkit.LANGUAGE_NAME_INDEX, Toolkit.sm_lastPressedKeys, Toolkit.LANGUAGE_NAME_INDEX, array.Length);
		}
		Toolkit.sm_lastPressedKeys[Toolkit.sm_lastPressedKeyIndex] = a_keyCode;
		if (a_keyCode == -6)
		{
			if (Toolkit.sm_leftSoftKey != Toolkit.NO_SOFT_KEY)
			{
				Toolkit.sm_listener.keyEventOccurred(Toolkit.sm_leftSoftKey, Toolkit.EVENT_SOFT_KEY_PRESSED);
			}
		}
		else if (a_keyCode == -7)
		{
			if (Toolkit.sm_rightSoftKey != Toolkit.NO_SOFT_KEY)
			{
				Toolkit.sm_listener.keyEventOccurred(Toolkit.sm_rightSoftKey, Toolkit.EVENT_SOFT_KEY_PRESSED);
			}
		}
		else
		{
			Toolkit.sm_listener.keyEventOccurred(a_keyCode, Toolkit.EVENT_KEY_PRESSED);
		}
	}
	/// <summary>
	/// Creates, sets up and starts a player; any failure, including a null from createPlayer, is
	/// caught and what was created, possibly null, is returned. For type 1 or 2 the result is
	/// recorded as current music or speech, so stopCurrentMusic or stopCurrentSpeech closes it
	/// later.
	/// </summary>
	public static Player playMidi(int a_rid, int a_loopCount, int a_volume, int soundType)
	{
		Player player = null;
		try
		{
			player = Toolkit.createPlayer(a_rid);
			Toolkit.updateMusicVolume(a_volume, player);
			player.setLoopCount(a_loopCount);
			player.start();
		}
		catch (System.Exception)
		{
		}
		if (soundType == 1)
		{
			Toolkit.sm_currentMusic = player;
		}
		else if (soundType == 2)
		{
			Toolkit.sm_currentSpeech = player;
		}
		return player;
	}
	public static int getNumberForKey(int keyCode)
	{
		return Toolkit.NOT_NUMBER_KEY;
	}
	public static string getNetworkUsageTerms(int termPlacementLocation)
	{
		return "";
	}
	private static void updateMusicVolume(int a_volume, Player player)
	{
	}
	/// <summary>
	/// With exactly one value, replaces "%U"; with more, value i replaces "%iU". Each marker is
	/// replaced at its first occurrence only. Example: "Level %0U of %1U" with ["3", "9"] gives
	/// "Level 3 of 9". REPLACE_STRINGS holds markers for at most ten values.
	/// </summary>
	public static string replaceParameters(string a_text, string[] a_paramValues)
	{
		if (a_paramValues.Length == Toolkit.SELECT_SOFTKEY_INDEX)
		{
			a_text = Toolkit.replaceSubstring(a_text, Toolkit.REPLACE_STRINGS[Toolkit.LANGUAGE_NAME_INDEX], a_paramValues[Toolkit.LANGUAGE_NAME_INDEX]);
		}
		else
		{
			for (int i = 0; i < a_paramValues.Length; i++)
			{
				a_text = Toolkit.replaceSubstring(a_text, Toolkit.REPLACE_STRINGS[i + Toolkit.SELECT_SOFTKEY_INDEX], a_paramValues[i]);
			}
		}
		return a_text;
	}
	public static void processBufferedKeyEvent()
	{
	}
	/// <summary>
	/// Loads "/&lt;id&gt;.png"; returns null for RID_INVALID or if the image cannot be created.
	/// </summary>
	public static Image getImage(int a_rid)
	{
		Image image = null;
		if (a_rid != ResourceIDs_Fields.RID_INVALID && image == null)
		{
			try
			{
				image = Image.createImage("/" + a_rid + ".png");
			}
			catch (System.Exception)
			{
			}
		}
		return image;
	}
	/// <summary>
	/// Builds the same path that getImage loads, without loading it.
	/// </summary>
	public static string getImageName(int a_rid)
	{
		string result = null;
		if (a_rid != ResourceIDs_Fields.RID_INVALID && result == null)
		{
			result = "/" + a_rid + ".png";
		}
		return result;
	}
	/// <summary>
	/// Returns null for -1, so unset text ids yield no label; other ids go to getTextFromRes in the
	/// current Strings culture.
	/// </summary>
	public static string getText(int a_tid)
	{
		if (a_tid == Toolkit.NO_SOFT_KEY)
		{
			return null;
		}
		return Toolkit.getTextFromRes(a_tid);
	}
	/// <summary>
	/// Maps a text id to a localized property of pritaLix.Strings for the culture set last by
	/// changeCulture or initialize; ids 0 and 1 give the language name and code that initialize
	/// collects. Ids with no case, including the gaps 271 to 275, 281, 344 to 377 and 383 to 390,
	/// return an empty string rather than null.
	/// </summary>
	public static string getTextFromRes(int id)
	{
		int num = id;
		switch (num)
		{
		case Toolkit.SELECT_SOFTKEY_INDEX:
			return pritaLix.Strings.TID_LANGUAGE_CODE;
		case Toolkit.LANGUAGE_NAME_INDEX:
			return pritaLix.Strings.TID_LANGUAGE_NAME;
		case 2:
			return pritaLix.Strings.TID_ACHIEVEMENT_1;
		case 3:
			return pritaLix.Strings.TID_ACHIEVEMENT_1_INFO;
		case 4:
			return pritaLix.Strings.TID_ACHIEVEMENT_10;
		case 5:
			return pritaLix.Strings.TID_ACHIEVEMENT_10_INFO;
		case 6:
			return pritaLix.Strings.TID_ACHIEVEMENT_11;
		case 7:
			return pritaLix.Strings.TID_ACHIEVEMENT_11_INFO;
		case 8:
			return pritaLix.Strings.TID_ACHIEVEMENT_12;
		case 9:
			return pritaLix.Strings.TID_ACHIEVEMENT_12_INFO;
		case 10:
			return pritaLix.Strings.TID_ACHIEVEMENT_13;
		case 11:
			return pritaLix.Strings.TID_ACHIEVEMENT_13_INFO;
		case 12:
			return pritaLix.Strings.TID_ACHIEVEMENT_14;
		case 13:
			return pritaLix.Strings.TID_ACHIEVEMENT_14_INFO;
		case 14:
			return pritaLix.Strings.TID_ACHIEVEMENT_15;
		case 15:
			return pritaLix.Strings.TID_ACHIEVEMENT_15_INFO;
		case 16:
			return pritaLix.Strings.TID_ACHIEVEMENT_16;
		case 17:
			return pritaLix.Strings.TID_ACHIEVEMENT_16_INFO;
		case 18:
			return pritaLix.Strings.TID_ACHIEVEMENT_16A;
		case 19:
			return pritaLix.Strings.TID_ACHIEVEMENT_16A_INFO;
		case 20:
			return pritaLix.Strings.TID_ACHIEVEMENT_16B;
		case 21:
			return pritaLix.Strings.TID_ACHIEVEMENT_16B_INFO;
		case 22:
			return pritaLix.Strings.TID_ACHIEVEMENT_17;
		case 23:
			return pritaLix.Strings.TID_ACHIEVEMENT_17_INFO;
		case 24:
			return pritaLix.Strings.TID_ACHIEVEMENT_18;
		case 25:
			return pritaLix.Strings.TID_ACHIEVEMENT_18_INFO;
		case 26:
			return pritaLix.Strings.TID_ACHIEVEMENT_19;
		case 27:
			return pritaLix.Strings.TID_ACHIEVEMENT_19_INFO;
		case 28:
			return pritaLix.Strings.TID_ACHIEVEMENT_20;
		case 29:
			return pritaLix.Strings.TID_ACHIEVEMENT_20_INFO;
		case 30:
			return pritaLix.Strings.TID_ACHIEVEMENT_21;
		case 31:
			return pritaLix.Strings.TID_ACHIEVEMENT_21_INFO;
		case 32:
			return pritaLix.Strings.TID_ACHIEVEMENT_22;
		case 33:
			return pritaLix.Strings.TID_ACHIEVEMENT_22_INFO;
		case 34:
			return pritaLix.Strings.TID_ACHIEVEMENT_23;
		case 35:
			return pritaLix.Strings.TID_ACHIEVEMENT_23_INFO;
		case 36:
			return pritaLix.Strings.TID_ACHIEVEMENT_24;
		case 37:
			return pritaLix.Strings.TID_ACHIEVEMENT_24_INFO;
		case 38:
			return pritaLix.Strings.TID_ACHIEVEMENT_26;
		case 39:
			return pritaLix.Strings.TID_ACHIEVEMENT_26_INFO;
		case 40:
			return pritaLix.Strings.TID_ACHIEVEMENT_27;
		case 41:
			return pritaLix.Strings.TID_ACHIEVEMENT_27_INFO;
		case 42:
			return pritaLix.Strings.TID_ACHIEVEMENT_4;
		case 43:
			return pritaLix.Strings.TID_ACHIEVEMENT_4_INFO;
		case 44:
			return pritaLix.Strings.TID_ACHIEVEMENT_45;
		case 45:
			return pritaLix.Strings.TID_ACHIEVEMENT_45_INFO;
		case 46:
			return pritaLix.Strings.TID_ACHIEVEMENT_46;
		case 47:
			return pritaLix.Strings.TID_ACHIEVEMENT_46_INFO;
		case 48:
			return pritaLix.Strings.TID_ACHIEVEMENT_47;
		case 49:
			return pritaLix.Strings.TID_ACHIEVEMENT_47_INFO;
		case 50:
			return pritaLix.Strings.TID_ACHIEVEMENT_48;
		case 51:
			return pritaLix.Strings.TID_ACHIEVEMENT_48_INFO;
		case 52:
			return pritaLix.Strings.TID_ACHIEVEMENT_49;
		case 53:
			return pritaLix.Strings.TID_ACHIEVEMENT_49_INFO;
		case 54:
			return pritaLix.Strings.TID_ACHIEVEMENT_5;
		case 55:
			return pritaLix.Strings.TID_ACHIEVEMENT_5_INFO;
		case 56:
			return pritaLix.Strings.TID_ACHIEVEMENT_50;
		case 57:
			return pritaLix.Strings.TID_ACHIEVEMENT_50_INFO;
		case 58:
			return pritaLix.Strings.TID_ACHIEVEMENT_6;
		case 59:
			return pritaLix.Strings.TID_ACHIEVEMENT_6_INFO;
		case 60:
			return pritaLix.Strings.TID_ACHIEVEMENT_7;
		case 61:
			return pritaLix.Strings.TID_ACHIEVEMENT_7_INFO;
		case 62:
			return pritaLix.Strings.TID_ACHIEVEMENT_8;
		case 63:
			return pritaLix.Strings.TID_ACHIEVEMENT_8_INFO;
		case 64:
			return pritaLix.Strings.TID_ACHIEVEMENT_9;
		case 65:
			return pritaLix.Strings.TID_ACHIEVEMENT_9_INFO;
		case 66:
			return pritaLix.Strings.TID_ACHIEVEMENT_TUTORIAL;
		case 67:
			return pritaLix.Strings.TID_AI_CLASSIC_BEFORE_BOSS;
		case 68:
			return pritaLix.Strings.TID_AI_CLASSIC_CONTINUE_FROM_MENU;
		case 69:
			return pritaLix.Strings.TID_AI_CLASSIC_GAMEOVER;
		case 70:
			return pritaLix.Strings.TID_AI_CLASSIC_GAMEWON;
		case 71:
			return pritaLix.Strings.TID_AI_CLASSIC_INTRO;
		case 72:
			return pritaLix.Strings.TID_AI_FREE_CLASSIC_INTRO;
		case 73:
			return pritaLix.Strings.TID_AI_FREE_GAMEOVER;
		case 74:
			return pritaLix.Strings.TID_AI_FREE_REVOLUTION_INTRO;
		case 75:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_15;
		case 76:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_16;
		case 77:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_17;
		case 78:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_2;
		case 79:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_20;
		case 80:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_21;
		case 81:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_22;
		case 82:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_23;
		case 83:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_24;
		case 84:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_25;
		case 85:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_26;
		case 86:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_27;
		case 87:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_28;
		case 88:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_3;
		case 89:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_33;
		case 90:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_35;
		case 91:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_36;
		case 92:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_41;
		case 93:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_42;
		case 94:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_43;
		case 95:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_48;
		case 96:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_49;
		case 97:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_54;
		case 98:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_55;
		case 99:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_57;
		case 100:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_58;
		case 101:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_6;
		case 102:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_60;
		case 103:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_64;
		case 104:
			return pritaLix.Strings.TID_AI_GAMEOVER_QUOTE_7;
		case 105:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_11;
		case 106:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_12;
		case 107:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_14;
		case 108:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_15;
		case 109:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_18;
		case 110:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_19;
		case 111:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_24;
		case 112:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_26;
		case 113:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_28;
		case 114:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_30;
		case 115:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_37;
		case 116:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_39;
		case 117:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_41;
		case 118:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_42;
		case 119:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_43;
		case 120:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_44;
		case 121:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_46;
		case 122:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_47;
		case 123:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_49;
		case 124:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_50;
		case 125:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_51;
		case 126:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_56;
		case 127:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_57;
		case 128:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_58;
		case 129:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_6;
		case 130:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_60;
		case 131:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_68;
		case 132:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_73;
		case 133:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_8;
		case 134:
			return pritaLix.Strings.TID_AI_GENERAL_QUOTE_9;
		case 135:
			return pritaLix.Strings.TID_AI_REVOLUTION_CONTINUE_FROM_MENU;
		case 136:
			return pritaLix.Strings.TID_AI_REVOLUTION_GAMEOVER;
		case 137:
			return pritaLix.Strings.TID_AI_REVOLUTION_IN_BETWEEN;
		case 138:
			return pritaLix.Strings.TID_AI_REVOLUTION_INTRO;
		case 139:
			return pritaLix.Strings.TID_AI_SK_CONTINUE;
		case 140:
			return pritaLix.Strings.TID_AI_SK_NEW_GAME;
		case 141:
			return pritaLix.Strings.TID_AI_TIME_ATTACK_GAMEOVER;
		case 142:
			return pritaLix.Strings.TID_AI_TIME_ATTACK_INTRO;
		case 143:
			return pritaLix.Strings.TID_FREE_CHOCOLATE_CLUB_CONFIRMATION;
		case 144:
			return pritaLix.Strings.TID_FREE_GET_PREMIUM;
		case 145:
			return pritaLix.Strings.TID_FREE_MENU_TOUCH_TO_CONTINUE;
		case 146:
			return pritaLix.Strings.TID_FREE_PLAY_LOCKED;
		case 147:
			return pritaLix.Strings.TID_FREE_UNLOCK_REVOLUTION;
		case 148:
			return pritaLix.Strings.TID_FREE_WHAT_IS_PREMIUM;
		case 149:
			return pritaLix.Strings.TID_GAME_HIGH_SCORE_TABLE;
		case 150:
			return pritaLix.Strings.TID_GAME_TITLE;
		case 151:
			return pritaLix.Strings.TID_GAME_USE_TUTORIAL_TEXT;
		case 152:
			return pritaLix.Strings.TID_GAME_USE_TUTORIALS;
		case 153:
			return pritaLix.Strings.TID_GEN_ABOUT;
		case 154:
			return pritaLix.Strings.TID_GEN_ABOUT_TEXT;
		case 155:
			return pritaLix.Strings.TID_GEN_ABOUT_TEXT_2;
		case 156:
			return pritaLix.Strings.TID_GEN_ABOUT_TEXT_FREE_TRIAL;
		case 157:
			return pritaLix.Strings.TID_GEN_BIG_BALL;
		case 158:
			return pritaLix.Strings.TID_GEN_BIG_PADDLE;
		case 159:
			return pritaLix.Strings.TID_GEN_BONUS;
		case 160:
			return pritaLix.Strings.TID_GEN_BOSS1;
		case 161:
			return pritaLix.Strings.TID_GEN_BOSS1_DESC;
		case 162:
			return pritaLix.Strings.TID_GEN_BOSS2;
		case 163:
			return pritaLix.Strings.TID_GEN_BOSS2_DESC;
		case 164:
			return pritaLix.Strings.TID_GEN_BOSS3;
		case 165:
			return pritaLix.Strings.TID_GEN_BOSS3_DESC;
		case 166:
			return pritaLix.Strings.TID_GEN_BOSS4;
		case 167:
			return pritaLix.Strings.TID_GEN_BOSS4_DESC;
		case 168:
			return pritaLix.Strings.TID_GEN_BOSS5;
		case 169:
			return pritaLix.Strings.TID_GEN_BOSS5_DESC;
		case 170:
			return pritaLix.Strings.TID_GEN_BOSS6;
		case 171:
			return pritaLix.Strings.TID_GEN_BOSS6_DESC;
		case 172:
			return pritaLix.Strings.TID_GEN_BOSS7;
		case 173:
			return pritaLix.Strings.TID_GEN_BOSS7_DESC;
		case 174:
			return pritaLix.Strings.TID_GEN_CHEATS_ENABLED;
		case 175:
			return pritaLix.Strings.TID_GEN_CONTINUE;
		case 176:
			return pritaLix.Strings.TID_GEN_CONTROLS;
		case 177:
			return pritaLix.Strings.TID_GEN_DISCLAIMER;
		case 178:
			return pritaLix.Strings.TID_GEN_DOUBLE;
		case 179:
			return pritaLix.Strings.TID_GEN_ENABLE_SOUNDS;
		case 180:
			return pritaLix.Strings.TID_GEN_EPILEPSY_TEXT;
		case 181:
			return pritaLix.Strings.TID_GEN_EPILEPSY_WARNING;
		case 182:
			return pritaLix.Strings.TID_GEN_EXIT_CONFIRMATION;
		case 183:
			return pritaLix.Strings.TID_GEN_EXTRA_LIFE;
		case 184:
			return pritaLix.Strings.TID_GEN_FAST_BALL;
		case 185:
			return pritaLix.Strings.TID_GEN_FREE_TUTORIAL_OBJECTIVES_CLASSIC;
		case 186:
			return pritaLix.Strings.TID_GEN_GAME_RULES;
		case 187:
			return pritaLix.Strings.TID_GEN_GRENADE;
		case 188:
			return pritaLix.Strings.TID_GEN_GUNS;
		case 189:
			return pritaLix.Strings.TID_GEN_HINTS;
		case 190:
			return pritaLix.Strings.TID_GEN_INSTRUCTIONS;
		case 191:
			return pritaLix.Strings.TID_GEN_JUMP;
		case 192:
			return pritaLix.Strings.TID_GEN_LANGUAGE;
		case 193:
			return pritaLix.Strings.TID_GEN_LASER;
		case 194:
			return pritaLix.Strings.TID_GEN_MAGNET;
		case 195:
			return pritaLix.Strings.TID_GEN_MINE;
		case 196:
			return pritaLix.Strings.TID_GEN_MIXUP;
		case 197:
			return pritaLix.Strings.TID_GEN_MULTIBALL;
		case 198:
			return pritaLix.Strings.TID_GEN_MUSIC;
		case 199:
			return pritaLix.Strings.TID_GEN_NEW_GAME;
		case 200:
			return pritaLix.Strings.TID_GEN_NUKE;
		case 201:
			return pritaLix.Strings.TID_GEN_OFF;
		case 202:
			return pritaLix.Strings.TID_GEN_ON;
		case 203:
			return pritaLix.Strings.TID_GEN_PAUSE_MENU_EXIT_CONFIRMATION;
		case 204:
			return pritaLix.Strings.TID_GEN_PLAY;
		case 205:
			return pritaLix.Strings.TID_GEN_PLEASE_CONFIRM;
		case 206:
			return pritaLix.Strings.TID_GEN_POWERUP_BALL_FAST;
		case 207:
			return pritaLix.Strings.TID_GEN_POWERUP_BALL_SLOW;
		case 208:
			return pritaLix.Strings.TID_GEN_POWERUP_BIG_PADDLE;
		case 209:
			return pritaLix.Strings.TID_GEN_POWERUP_BIGBALL;
		case 210:
			return pritaLix.Strings.TID_GEN_POWERUP_DOUBLE_SCORE;
		case 211:
			return pritaLix.Strings.TID_GEN_POWERUP_EXTRA_LIFE;
		case 212:
			return pritaLix.Strings.TID_GEN_POWERUP_GENERAL;
		case 213:
			return pritaLix.Strings.TID_GEN_POWERUP_GENERAL_TITLE;
		case 214:
			return pritaLix.Strings.TID_GEN_POWERUP_GRENADE;
		case 215:
			return pritaLix.Strings.TID_GEN_POWERUP_GUNS;
		case 216:
			return pritaLix.Strings.TID_GEN_POWERUP_JUMP;
		case 217:
			return pritaLix.Strings.TID_GEN_POWERUP_LASER;
		case 218:
			return pritaLix.Strings.TID_GEN_POWERUP_MAGNET;
		case 219:
			return pritaLix.Strings.TID_GEN_POWERUP_MINE;
		case 220:
			return pritaLix.Strings.TID_GEN_POWERUP_MIXUP;
		case 221:
			return pritaLix.Strings.TID_GEN_POWERUP_MULTIBALL;
		case 222:
			return pritaLix.Strings.TID_GEN_POWERUP_NUKE;
		case 223:
			return pritaLix.Strings.TID_GEN_POWERUP_QUAD_SCORE;
		case 224:
			return pritaLix.Strings.TID_GEN_POWERUP_RANDOM;
		case 225:
			return pritaLix.Strings.TID_GEN_POWERUP_ROCKET;
		case 226:
			return pritaLix.Strings.TID_GEN_POWERUP_SMALL_PADDLE;
		case 227:
			return pritaLix.Strings.TID_GEN_POWERUP_SMARTBOMB;
		case 228:
			return pritaLix.Strings.TID_GEN_POWERUP_UNSTOPPABLE;
		case 229:
			return pritaLix.Strings.TID_GEN_POWERUP_VISIONTWIST;
		case 230:
			return pritaLix.Strings.TID_GEN_QUAD;
		case 231:
			return pritaLix.Strings.TID_GEN_RANDOM;
		case 232:
			return pritaLix.Strings.TID_GEN_RESET_GAME;
		case 233:
			return pritaLix.Strings.TID_GEN_RESET_GAME_CONFIRMATION;
		case 234:
			return pritaLix.Strings.TID_GEN_ROCKET;
		case 235:
			return pritaLix.Strings.TID_GEN_SETTINGS;
		case 236:
			return pritaLix.Strings.TID_GEN_SK_BACK;
		case 237:
			return pritaLix.Strings.TID_GEN_SK_CANCEL;
		case 238:
			return pritaLix.Strings.TID_GEN_SK_CHANGE;
		case 239:
			return pritaLix.Strings.TID_GEN_SK_CONTINUE;
		case 240:
			return pritaLix.Strings.TID_GEN_SK_DONE;
		case 241:
			return pritaLix.Strings.TID_GEN_SK_EDIT;
		case 242:
			return pritaLix.Strings.TID_GEN_SK_ERASE;
		case 243:
			return pritaLix.Strings.TID_GEN_SK_EXIT;
		case 244:
			return pritaLix.Strings.TID_GEN_SK_MENU;
		case 245:
			return pritaLix.Strings.TID_GEN_SK_NEXT;
		case 246:
			return pritaLix.Strings.TID_GEN_SK_NO;
		case 247:
			return pritaLix.Strings.TID_GEN_SK_OK;
		case 248:
			return pritaLix.Strings.TID_GEN_SK_PAUSE;
		case 249:
			return pritaLix.Strings.TID_GEN_SK_REGISTER;
		case 250:
			return pritaLix.Strings.TID_GEN_SK_SELECT;
		case 251:
			return pritaLix.Strings.TID_GEN_SK_SEND;
		case 252:
			return pritaLix.Strings.TID_GEN_SK_SKIP;
		case 253:
			return pritaLix.Strings.TID_GEN_SK_YES;
		case 254:
			return pritaLix.Strings.TID_GEN_SLOW_BALL;
		case 255:
			return pritaLix.Strings.TID_GEN_SMALL_PADDLE;
		case 256:
			return pritaLix.Strings.TID_GEN_SMARTBOMB;
		case 257:
			return pritaLix.Strings.TID_GEN_SOUND;
		case 258:
			return pritaLix.Strings.TID_GEN_SOUND_EFFECTS;
		case 259:
			return pritaLix.Strings.TID_GEN_TUTORIAL_BALL_LAUNCH;
		case 260:
			return pritaLix.Strings.TID_GEN_TUTORIAL_BONUS_BRICK;
		case 261:
			return pritaLix.Strings.TID_GEN_TUTORIAL_BONUSLEVEL;
		case 262:
			return pritaLix.Strings.TID_GEN_TUTORIAL_KEY;
		case 263:
			return pritaLix.Strings.TID_GEN_TUTORIAL_OBJECTIVES_CLASSIC;
		case 264:
			return pritaLix.Strings.TID_GEN_TUTORIAL_OBJECTIVES_ULTIMATE;
		case 265:
			return pritaLix.Strings.TID_GEN_TUTORIAL_PADDLE_MOVEMENT;
		case 266:
			return pritaLix.Strings.TID_GEN_TUTORIAL_PAUSING;
		case 267:
			return pritaLix.Strings.TID_GEN_TUTORIAL_USING_POWERUPS;
		case 268:
			return pritaLix.Strings.TID_GEN_UNSTOPPABLE;
		case 269:
			return pritaLix.Strings.TID_GEN_VIBRATION;
		case 270:
			return pritaLix.Strings.TID_GEN_VISIONTWIST;
		case 276:
			return pritaLix.Strings.TID_HIGHSCORE_TABLE1_NAME;
		case 277:
			return pritaLix.Strings.TID_HIGHSCORE_TABLE2_NAME;
		case 278:
			return pritaLix.Strings.TID_HIGHSCORE_TABLE3_NAME;
		case 279:
			return pritaLix.Strings.TID_HIGHSCORE_TABLE4_NAME;
		case 280:
			return pritaLix.Strings.TID_HIGHSCORE_TABLE5_NAME;
		case 282:
			return pritaLix.Strings.TID_INFINITE_MODE_HEADER;
		case 283:
			return pritaLix.Strings.TID_INFINITE_MODE_TEXT;
		case 284:
			return pritaLix.Strings.TID_LOCKED_TIME_ATTACK;
		case 285:
			return pritaLix.Strings.TID_MENU_ABOUT_TEXT_TRIAL;
		case 286:
			return pritaLix.Strings.TID_MENU_AFTER_SEGMENT_BRICKPILE;
		case 287:
			return pritaLix.Strings.TID_MENU_AFTER_SEGMENT_BRICKPILE_TITLE;
		case 288:
			return pritaLix.Strings.TID_MENU_AFTER_SEGMENT_CONTINUE;
		case 289:
			return pritaLix.Strings.TID_MENU_AFTER_SEGMENT_CONTINUE_CONTINUE;
		case 290:
			return pritaLix.Strings.TID_MENU_AFTER_SEGMENT_CONTINUE_QUIT;
		case 291:
			return pritaLix.Strings.TID_MENU_AFTER_SEGMENT_CONTINUE_TEXT;
		case 292:
			return pritaLix.Strings.TID_MENU_AFTER_SEGMENT_SCORE;
		case 293:
			return pritaLix.Strings.TID_MENU_BACK;
		case 294:
			return pritaLix.Strings.TID_MENU_CLASSIC;
		case 295:
			return pritaLix.Strings.TID_MENU_CLASSIC_CONTINUE;
		case 296:
			return pritaLix.Strings.TID_MENU_CONGRATULATIONS;
		case 297:
			return pritaLix.Strings.TID_MENU_CONGRATULATIONS_TEXT;
		case 298:
			return pritaLix.Strings.TID_MENU_CONTINUE_NEWGAME;
		case 299:
			return pritaLix.Strings.TID_MENU_CONTINUE_REVOLUTION;
		case 300:
			return pritaLix.Strings.TID_MENU_DIFFICULTY_CONTINUE;
		case 301:
			return pritaLix.Strings.TID_MENU_EPILEPSY_HEADER;
		case 302:
			return pritaLix.Strings.TID_MENU_EPILEPSY_WARNING;
		case 303:
			return pritaLix.Strings.TID_MENU_GAME_MODES;
		case 304:
			return pritaLix.Strings.TID_MENU_GAME_MODES_TEXT;
		case 305:
			return pritaLix.Strings.TID_MENU_GAME_OVER;
		case 306:
			return pritaLix.Strings.TID_MENU_GAME_OVER_TEXT;
		case 307:
			return pritaLix.Strings.TID_MENU_HIGHSCORES;
		case 308:
			return pritaLix.Strings.TID_MENU_HINTS;
		case 309:
			return pritaLix.Strings.TID_MENU_HOWTOPLAY;
		case 310:
			return pritaLix.Strings.TID_MENU_HOWTOPLAY_TEXT;
		case 311:
			return pritaLix.Strings.TID_MENU_INFO;
		case 312:
			return pritaLix.Strings.TID_MENU_INSTRUCTIONS;
		case 313:
			return pritaLix.Strings.TID_MENU_LANGUAGE;
		case 314:
			return pritaLix.Strings.TID_MENU_MILESTONE;
		case 315:
			return pritaLix.Strings.TID_MENU_MORE;
		case 316:
			return pritaLix.Strings.TID_MENU_MUSIC;
		case 317:
			return pritaLix.Strings.TID_MENU_NEW_GAME;
		case 318:
			return pritaLix.Strings.TID_MENU_PAUSE;
		case 319:
			return pritaLix.Strings.TID_MENU_PAUSE_RESUME;
		case 320:
			return pritaLix.Strings.TID_MENU_PLAY;
		case 321:
			return pritaLix.Strings.TID_MENU_PLEASE_RESTART;
		case 322:
			return pritaLix.Strings.TID_MENU_POWERUPS;
		case 323:
			return pritaLix.Strings.TID_MENU_POWERUPS_TEXT;
		case 324:
			return pritaLix.Strings.TID_MENU_PROFILE;
		case 325:
			return pritaLix.Strings.TID_MENU_PROGRESS_CHART;
		case 326:
			return pritaLix.Strings.TID_MENU_REALLY_EXIT;
		case 327:
			return pritaLix.Strings.TID_MENU_SCORE;
		case 328:
			return pritaLix.Strings.TID_MENU_SCORE_HIGH_SCORE;
		case 329:
			return pritaLix.Strings.TID_MENU_SCORING;
		case 330:
			return pritaLix.Strings.TID_MENU_SCORING_TEXT;
		case 331:
			return pritaLix.Strings.TID_MENU_SETTINGS;
		case 332:
			return pritaLix.Strings.TID_MENU_SETTINGS_RESET;
		case 333:
			return pritaLix.Strings.TID_MENU_SETTINGS_RESET_CONFIRMATION;
		case 334:
			return pritaLix.Strings.TID_MENU_SKILL_LEVEL;
		case 335:
			return pritaLix.Strings.TID_MENU_SKILL_LEVEL_TEXT;
		case 336:
			return pritaLix.Strings.TID_MENU_STATISTICS;
		case 337:
			return pritaLix.Strings.TID_MENU_TIME_ATTACK;
		case 338:
			return pritaLix.Strings.TID_MENU_TIPS;
		case 339:
			return pritaLix.Strings.TID_MENU_TIPS_TEXT;
		case 340:
			return pritaLix.Strings.TID_MENU_TOUCH_TO_SKIP;
		case 341:
			return pritaLix.Strings.TID_MENU_ULTIMATE;
		case 342:
			return pritaLix.Strings.TID_MENU_WARNING_GAME;
		case 343:
			return pritaLix.Strings.TID_MENU_WARNING_GAME_TEXT;
		case 378:
			return pritaLix.Strings.TID_NEW_ACHIEVEMENTS;
		case 379:
			return pritaLix.Strings.TID_NEW_ACHIEVEMENTS_TEXT;
		case 380:
			return pritaLix.Strings.TID_NEW_HIGHSCORE;
		case 381:
			return pritaLix.Strings.TID_NUMBER_DIGIT_SEPARATOR;
		case 382:
			return pritaLix.Strings.TID_POINTS;
		case 391:
			return pritaLix.Strings.TID_TEXT_TIME;
		case 392:
			return pritaLix.Strings.TID_TIME_ATTACK_END_TEXT;
		case 393:
			return pritaLix.Strings.TID_TIME_ATTACK_HEADER;
		case 394:
			return pritaLix.Strings.TID_TOTAL_BRICKS;
		case 395:
			return pritaLix.Strings.TID_UNLOCK_EXPERT;
		case 396:
			return pritaLix.Strings.TID_UNLOCK_HARD;
		case 397:
			return pritaLix.Strings.TID_UNLOCK_HEADER;
		case 398:
			return pritaLix.Strings.TID_UNLOCK_MEDIUM;
		case 399:
			return pritaLix.Strings.TID_UNLOCK_TIME;
		case 400:
			return pritaLix.Strings.TID_LIVE_LEADERBOARDS;
		case 401:
			return pritaLix.Strings.TID_LIVE_NO_LEADERBOARDS;
		case 402:
			return pritaLix.Strings.TID_LIVE_WAIT_LEADERBOARDS;
		case 403:
			return pritaLix.Strings.TID_LIVE_CONNECT_LEADERBOARDS;
		case 404:
			return pritaLix.Strings.TID_LIVE_LEADERBOARD_PLAYER;
		case 405:
			return pritaLix.Strings.TID_LIVE_LEADERBOARD_SCORE;
		case 406:
			return pritaLix.Strings.TID_MENU_ACCEL;
		case 407:
			return pritaLix.Strings.TID_MUSIC_INTERRUPT_CAPTON;
		case 408:
			return pritaLix.Strings.TID_MUSIC_INTERRUPT_TEXT;
		case 409:
			return pritaLix.Strings.TID_LIVE_LEADERBOARD_TIME;
		case 410:
			return pritaLix.Strings.TID_MENU_MUSIC_PHONE;
		default:
			return "";
		}
	}
	public static void translateControllerEventToKeyEvent(int eventSource, int value1, int value2, int value3)
	{
	}
	/// <summary>
	/// Plays through iWrapper only when the effect volume is non-zero and the id is valid.
	/// </summary>
	public static void playSoundEffect(int a_rid, int a_loopCount)
	{
		if (Toolkit.sm_soundEffectVolume != 0 && a_rid != ResourceIDs_Fields.RID_INVALID)
		{
			iWrapper.playSoundFx(a_rid);
		}
	}
	public static void resumeMusic()
	{
	}
	/// <summary>
	/// Performs the same delete-then-add sequence as the two-argument writeRecord, leaving one
	/// record or, for null data, no store.
	/// </summary>
	public static void writeRecord(string a_recordStore, sbyte[] a_data, int a_writeOption)
	{
		try
		{
			RecordStore.deleteRecordStore(a_recordStore);
		}
		catch (System.Exception)
		{
		}
		if (a_data != null)
		{
			try
			{
				RecordStore recordStore = RecordStore.openRecordStore(a_recordStore, true);
				recordStore.addRecord(a_data, Toolkit.LANGUAGE_NAME_INDEX, a_data.Length);
				recordStore.closeRecordStore();
			}
			catch (System.Exception)
			{
			}
		}
	}
	/// <summary>
	/// Position 1 forces the left slot and any position other than 0 or 1 forces the right.
	/// Position 0 decides by type: types 0 and 1 go left unless the left slot holds a key of equal
	/// or lower type, in which case they go right; other types go right, but go left when the right
	/// slot holds a key of equal or higher type.
	/// </summary>
	public static void setSoftKey(int a_skId, int a_position)
	{
		int num = Toolkit.sm_softKeyTypes[a_skId];
		bool flag = true;
		int num2 = Toolkit.NO_SOFT_KEY;
		if (a_position == 0)
		{
			if (num == 0 || num == Toolkit.SELECT_SOFTKEY_INDEX)
			{
				if (Toolkit.sm_leftSoftKey != Toolkit.NO_SOFT_KEY)
				{
					if (num < Toolkit.sm_leftSoftKeyType)
					{
						num2 = Toolkit.sm_leftSoftKey;
					}
					else
					{
						flag = false;
					}
				}
			}
			else if (Toolkit.sm_rightSoftKey == Toolkit.NO_SOFT_KEY)
			{
				flag = false;
			}
			else if (num > Toolkit.sm_rightSoftKeyType)
			{
				num2 = Toolkit.sm_rightSoftKey;
				flag = false;
			}
			// A displaced key is placed again on the opposite side after both slots are cleared:
			// the recursive position 3 falls into the forced-right branch and position 1 forces
			// left. Example: left holds an EDIT key (type 1) and an OK key (type 0) arrives by
			// type; 0 < 1, so EDIT moves right and OK takes the left. A key that sat in the other
			// slot before the call is not restored.
			if (num2 != Toolkit.NO_SOFT_KEY)
			{
				Toolkit.removeAllSoftKeys();
				if (flag)
				{
					Toolkit.setSoftKey(num2, Toolkit.INPUT_TYPE_PHONENUMBER);
				}
				else
				{
					Toolkit.setSoftKey(num2, Toolkit.SELECT_SOFTKEY_INDEX);
				}
			}
		}
		else if (a_position != Toolkit.SELECT_SOFTKEY_INDEX)
		{
			flag = false;
		}
		// flag true means the new key takes the left slot, false the right; its type is stored for
		// later comparisons.
		if (flag)
		{
			Toolkit.sm_leftSoftKey = a_skId;
			Toolkit.sm_leftSoftKeyType = num;
			return;
		}
		Toolkit.sm_rightSoftKey = a_skId;
		Toolkit.sm_rightSoftKeyType = num;
	}
	public virtual void playerUpdate(Player a_player, string a_event, object a_eventData)
	{
	}
	/// <summary>
	/// Replaces only the first occurrence; returns the source unchanged when the marker is absent.
	/// </summary>
	private static string replaceSubstring(string a_source, string a_replace, string a_by)
	{
		int num = a_source.IndexOf(a_replace);
		if (num < 0)
		{
			return a_source;
		}
		return a_source.Substring(Toolkit.LANGUAGE_NAME_INDEX, num) + a_by + a_source.Substring(num + a_replace.Length);
	}
	/// <summary>
	/// Only LEFT and RIGHT have slots; every other position returns NO_SOFT_KEY.
	/// </summary>
	public static int getSoftKey(int a_position)
	{
		if (a_position == Toolkit.SK_POSITION_LEFT)
		{
			return Toolkit.sm_leftSoftKey;
		}
		if (a_position == Toolkit.SK_POSITION_RIGHT)
		{
			return Toolkit.sm_rightSoftKey;
		}
		return Toolkit.NO_SOFT_KEY;
	}
	/// <summary>
	/// Skips startApp once when the show came from the Visible setter, consuming the flag; any
	/// other show, such as a return from outside the app, resumes the game through startApp with
	/// exceptions swallowed.
	/// </summary>
	protected override void showNotify()
	{
		if (Toolkit.sm_settingAsCurrent)
		{
			Toolkit.sm_settingAsCurrent = false;
			return;
		}
		try
		{
			Toolkit.sm_listener.startApp();
		}
		catch (System.Exception)
		{
		}
	}
	/// <summary>
	/// Ids are 1-based, so id 7 reads sm_properties[6]; the result is null when no source gave a
	/// value.
	/// </summary>
	public static string getToolkitProperty(int a_id)
	{
		return Toolkit.sm_properties[a_id - Toolkit.SELECT_SOFTKEY_INDEX];
	}
	public static void vibrate(int a_duration)
	{
	}
	public static void pauseSounds()
	{
	}
	/// <summary>
	/// Ids from RID_SND_TITLE to RID_SND_CHE_NEWGAME inclusive are MP3; every other id is treated
	/// as WAV.
	/// </summary>
	private static int getSoundFormat(int resourceID)
	{
		if (resourceID >= ResourceIDs_Fields.RID_SND_TITLE && resourceID <= ResourceIDs_Fields.RID_SND_CHE_NEWGAME)
		{
			return Toolkit.SOUND_FORMAT_MP3_INDEX;
		}
		return Toolkit.SOUND_FORMAT_WAV_INDEX;
	}
	/// <summary>
	/// Draws the left label at x 2 and the right label ending 2 pixels from the right edge, both at
	/// y 315, five pixels above the bottom. A right label 60 pixels wide starts at 480 - 2 - 60 =
	/// 418. Requires sm_softkeyImageFont to be set whenever a slot holds a key.
	/// </summary>
	private static void drawSoftKeyLabels(Graphics a_graphics)
	{
		int num = 0;
		int screenWidth = Toolkit.ScreenWidth;
		int num2 = Toolkit.ScreenHeight - 5;
		if (Toolkit.sm_leftSoftKey != Toolkit.NO_SOFT_KEY)
		{
			Toolkit.sm_softkeyImageFont.drawString(a_graphics, Toolkit.sm_softKeyLabels[Toolkit.sm_leftSoftKey], num + 2, num2, Toolkit.SK_ID_RESTART);
		}
		if (Toolkit.sm_rightSoftKey != Toolkit.NO_SOFT_KEY)
		{
			Toolkit.sm_softkeyImageFont.drawString(a_graphics, Toolkit.sm_softKeyLabels[Toolkit.sm_rightSoftKey], screenWidth - 2 - Toolkit.sm_softkeyImageFont.stringWidth(Toolkit.sm_softKeyLabels[Toolkit.sm_rightSoftKey]), num2, Toolkit.SK_ID_RESTART);
		}
	}
    /// <summary>
    /// Overloads that carry a touch object pass it to iWrapper, while the platform overloads pass
    /// null; all of them then report the event to the listener.
    /// </summary>
    public virtual void pointerDragged(int x, int y, object touch)
    {
        iWrapper.pointerDragged(x, y, touch);
        Toolkit.sm_listener.pointerEventOccurred(x, y, Toolkit.EVENT_POINTER_DRAGGED);
    }
    protected override void pointerDragged(int x, int y)
    {
        iWrapper.pointerDragged(x, y, null);
        Toolkit.sm_listener.pointerEventOccurred(x, y, Toolkit.EVENT_POINTER_DRAGGED);
    }
    protected override void pointerPressed(int x, int y)
    {
        iWrapper.pointerPressed(x, y, null);
        Toolkit.sm_listener.pointerEventOccurred(x, y, Toolkit.EVENT_POINTER_PRESSED);
    }
    public virtual void pointerPressed(int x, int y, object touch)
    {
        iWrapper.pointerPressed(x, y, touch);
        Toolkit.sm_listener.pointerEventOccurred(x, y, Toolkit.EVENT_POINTER_PRESSED);
    }
    /// <summary>
    /// A release inside the bottom band, as tall as the soft key font and empty when no font is
    /// set, can fire a soft key: the left quarter (x &lt; 120) fires the left key and the right
    /// quarter (x &gt; 360) the right key, when set. With a 20-pixel font, a release at (50, 310)
    /// lies below 300 and left of 120, so the left key fires. The release is forwarded as a pointer
    /// event in every case.
    /// </summary>
    protected override void pointerReleased(int x, int y)
    {
        int num = Toolkit.LANGUAGE_NAME_INDEX;
        if (Toolkit.sm_softkeyImageFont != null)
        {
            num = Toolkit.sm_softkeyImageFont.Height;
        }
        if (y > Toolkit.ScreenHeight - num)
        {
            bool flag = x < Toolkit.ScreenWidth / 4;
            bool flag2 = x > 3 * Toolkit.ScreenWidth / 4;
            if (Toolkit.sm_leftSoftKey != Toolkit.NO_SOFT_KEY)
            {
                if (flag)
                {
                    Toolkit.sm_listener.keyEventOccurred(Toolkit.sm_leftSoftKey, Toolkit.EVENT_SOFT_KEY_PRESSED);
                }
            }
            if (Toolkit.sm_rightSoftKey != Toolkit.NO_SOFT_KEY)
            {
                if (flag2)
                {
                    Toolkit.sm_listener.keyEventOccurred(Toolkit.sm_rightSoftKey, Toolkit.EVENT_SOFT_KEY_PRESSED);
                }
            }
        }
        iWrapper.pointerReleased(x, y, null);
        Toolkit.sm_listener.pointerEventOccurred(x, y, Toolkit.EVENT_POINTER_RELEASED);
    }
    /// <summary>
    /// Uses the same soft key hit test as the two-argument overload but passes the touch object on
    /// to iWrapper.
    /// </summary>
    public virtual void pointerReleased(int x, int y, object touch)
    {
        int num = Toolkit.LANGUAGE_NAME_INDEX;
        if (Toolkit.sm_softkeyImageFont != null)
        {
            num = Toolkit.sm_softkeyImageFont.Height;
        }
        if (y > Toolkit.ScreenHeight - num)
        {
            bool flag = x < Toolkit.ScreenWidth / 4;
            bool flag2 = x > 3 * Toolkit.ScreenWidth / 4;
            if (Toolkit.sm_leftSoftKey != Toolkit.NO_SOFT_KEY)
            {
                if (flag)
                {
                    Toolkit.sm_listener.keyEventOccurred(Toolkit.sm_leftSoftKey, Toolkit.EVENT_SOFT_KEY_PRESSED);
                }
            }
            if (Toolkit.sm_rightSoftKey != Toolkit.NO_SOFT_KEY)
            {
                if (flag2)
                {
                    Toolkit.sm_listener.keyEventOccurred(Toolkit.sm_rightSoftKey, Toolkit.EVENT_SOFT_KEY_PRESSED);
                }
            }
        }
        iWrapper.pointerReleased(x, y, touch);
        Toolkit.sm_listener.pointerEventOccurred(x, y, Toolkit.EVENT_POINTER_RELEASED);
    }
	/// <summary>
	/// Index 0 is the marker used when replaceParameters gets one value; indexes 1 to 10 are the
	/// markers for values 0 to 9.
	/// </summary>
	private static string[] REPLACE_STRINGS = new string[]
	{
		"%U",
		"%0U",
		"%1U",
		"%2U",
		"%3U",
		"%4U",
		"%5U",
		"%6U",
		"%7U",
		"%8U",
		"%9U"
	};
}
