/*
 * Assigns an integer ID to each named resource through public static readonly fields on a struct
 * that holds no instance data, so callers read values as ResourceIDs_Fields.NAME without creating
 * an instance. The IDs form two numbering runs: one counts up by one from 65536 to 65774, and the
 * other holds small values from 0 to 417 plus three sound IDs at 10000 to 10002. RID_INVALID at -1
 * lies outside both runs and is reused by entries that name no resource. The global using
 * directive imports pritaLix into every file of the compilation, so those files can name this
 * struct directly.
 */
global using pritaLix;
namespace pritaLix
{
    /// <summary>
    /// Every member is static, so an instance, including default(ResourceIDs_Fields), carries no
    /// data. The fields are static readonly rather than const, so each reader fetches the value
    /// from this type at run time instead of having it copied in at compile time. For the same
    /// reason none of them can serve as a switch case label or an attribute argument, because those
    /// need compile-time constants. Static field initialisers run in the order they are written,
    /// which matters for the fields further down that copy RID_INVALID.
    /// </summary>
    public struct ResourceIDs_Fields
    {
        /// <summary>
        /// The only string field in the struct. It holds a one-character literal and, like the
        /// other fields, is set once by the type's static initialisation and cannot be reassigned
        /// afterwards by ordinary code.
        /// </summary>
        public static readonly System.String RESOURCE_BINARY_FILE = "r";

        /// <summary>
        /// This field and PIXEL_FORMAT below are the only bool fields, set to true and false.
        /// Because they are static readonly rather than const, the compiler keeps both sides of any
        /// if that tests them, and the value is read at run time. Changing either setting means
        /// editing its initialiser here.
        /// </summary>
        public static readonly bool USE_UNPACKED_RESOURCES = true;

        public static readonly bool PIXEL_FORMAT = false;

        // ResourceIDs enumeration integer values.
        public static readonly int RID_INVALID = -1;

        /// <summary>
        /// Starts the high numbering run. 65536 is 2^16, so this ID and every later one from 65537
        /// to 65774 needs at least 17 bits and must be kept in int-wide storage. Narrowed to short
        /// or ushort in an unchecked context, the high bits drop: 65536 becomes 0, the value of
        /// RID_DAT_LEVEL, and 65537 becomes 1, the value of the splash image entry further down.
        /// </summary>
        public static readonly int RID_MENU_FLOW = 65536;

        /// <summary>
        /// The only ID with value 0. It sits inside the high run by position but not by value:
        /// RID_MENU_FLOW above is 65536, and the next field resumes at 65537. Zero is also the
        /// default of int, so an int field that was never assigned reads as this ID rather than as
        /// RID_INVALID.
        /// </summary>
        public static readonly int RID_DAT_LEVEL = 0;

        /// <summary>
        /// From here the high run climbs by exactly one per field up to 65621, so each value equals
        /// 65536 plus its place in the run; for example RID_DAT_BOSS_LEVEL is 65536 + 1 and
        /// RID_DAT_BALL is 65536 + 3. Nothing in the struct checks for duplicate IDs, so any new
        /// entry needs a value that no field already uses.
        /// </summary>
        public static readonly int RID_DAT_BOSS_LEVEL = 65537;

        public static readonly int RID_DAT_TUNNEL = 65538;

        /// <summary>
        /// Ball, highlight and shadow are not all neighbours. RID_DAT_BALL is 65539 and
        /// RID_DAT_BALL_HILIGHT is 65540, but RID_DAT_BALL_SHADOW is 65557, 18 further on, whereas
        /// RID_DAT_PADDLE_SHADOW sits just one above RID_DAT_PADDLE. No single offset leads from an
        /// object to its shadow.
        /// </summary>
        public static readonly int RID_DAT_BALL = 65539;

        public static readonly int RID_DAT_BALL_HILIGHT = 65540;

        public static readonly int RID_DAT_LEVELCORNER = 65541;

        /// <summary>
        /// The powerup entries take ten consecutive values from 65542 (missile) to 65551 (fourth
        /// fireball). The order is missile, mine, mine chain, grenade, autocannon shell, autocannon
        /// turret, then the four fireball entries.
        /// </summary>
        public static readonly int RID_DAT_POWERUP_MISSILE = 65542;

        public static readonly int RID_DAT_POWERUP_MINE = 65543;

        public static readonly int RID_DAT_POWERUP_MINE_CHAIN = 65544;

        public static readonly int RID_DAT_POWERUP_GRENADE = 65545;

        public static readonly int RID_DAT_POWERUP_AUTOCANNON_SHELL = 65546;

        public static readonly int RID_DAT_POWERUP_AUTOCANNON_TURRET = 65547;

        /// <summary>
        /// FIREBALL1 to FIREBALL4 run from 65548 to 65551 in number order, so
        /// RID_DAT_POWERUP_FIREBALL1 + (n - 1) equals FIREBALLn for n from 1 to 4; for n = 3 that
        /// is 65548 + 2 = 65550.
        /// </summary>
        public static readonly int RID_DAT_POWERUP_FIREBALL1 = 65548;

        public static readonly int RID_DAT_POWERUP_FIREBALL2 = 65549;

        public static readonly int RID_DAT_POWERUP_FIREBALL3 = 65550;

        public static readonly int RID_DAT_POWERUP_FIREBALL4 = 65551;

        public static readonly int RID_DAT_PADDLE = 65552;

        public static readonly int RID_DAT_PADDLE_SHADOW = 65553;

        public static readonly int RID_DAT_KEY = 65554;

        public static readonly int RID_DAT_BONUS = 65555;

        public static readonly int RID_DAT_ARROW = 65556;

        public static readonly int RID_DAT_BALL_SHADOW = 65557;

        /// <summary>
        /// The FX entries are not grouped. RID_DAT_FX_NUKEBLAST and RID_DAT_FX_STAR are 65558 and
        /// 65559, while RID_DAT_FX_CIRCLEWAVE comes later at 65565, after the heart, the two icon
        /// entries and the two AI entries.
        /// </summary>
        public static readonly int RID_DAT_FX_NUKEBLAST = 65558;

        public static readonly int RID_DAT_FX_STAR = 65559;

        public static readonly int RID_DAT_HEART = 65560;

        public static readonly int RID_DAT_BONUS_ICON = 65561;

        public static readonly int RID_DAT_BOSS_ICON = 65562;

        public static readonly int RID_DAT_AI_CUBE = 65563;

        public static readonly int RID_DAT_AI_BGSTAR = 65564;

        public static readonly int RID_DAT_FX_CIRCLEWAVE = 65565;

        /// <summary>
        /// The glyph entries run without gaps from RID_DAT_FONT_0 at 65566 through
        /// RID_DAT_FONT_PLUS at 65604: ten digits, then A to Z, then slash, minus and plus. For a
        /// digit d the field equals RID_DAT_FONT_0 + d, so 7 gives 65566 + 7 = 65573, the value of
        /// RID_DAT_FONT_7. RID_DAT_FONT_A follows directly at 65576, one past RID_DAT_FONT_9.
        /// </summary>
        public static readonly int RID_DAT_FONT_0 = 65566;

        public static readonly int RID_DAT_FONT_1 = 65567;

        public static readonly int RID_DAT_FONT_2 = 65568;

        public static readonly int RID_DAT_FONT_3 = 65569;

        public static readonly int RID_DAT_FONT_4 = 65570;

        public static readonly int RID_DAT_FONT_5 = 65571;

        public static readonly int RID_DAT_FONT_6 = 65572;

        public static readonly int RID_DAT_FONT_7 = 65573;

        public static readonly int RID_DAT_FONT_8 = 65574;

        public static readonly int RID_DAT_FONT_9 = 65575;

        /// <summary>
        /// Letters follow alphabet order, so for an uppercase char c the value RID_DAT_FONT_A + (c
        /// - 'A') matches that letter's field; for 'M', c - 'A' is 12 and 65576 + 12 = 65588, the
        /// value of RID_DAT_FONT_M. The arithmetic only holds for 'A' to 'Z': 'a' gives 65576 + 32
        /// = 65608, which is RID_DAT_CHE_MAIN_EYE_LEFT_GLOW.
        /// </summary>
        public static readonly int RID_DAT_FONT_A = 65576;

        public static readonly int RID_DAT_FONT_B = 65577;

        public static readonly int RID_DAT_FONT_C = 65578;

        public static readonly int RID_DAT_FONT_D = 65579;

        public static readonly int RID_DAT_FONT_E = 65580;

        public static readonly int RID_DAT_FONT_F = 65581;

        public static readonly int RID_DAT_FONT_G = 65582;

        public static readonly int RID_DAT_FONT_H = 65583;

        public static readonly int RID_DAT_FONT_I = 65584;

        public static readonly int RID_DAT_FONT_J = 65585;

        public static readonly int RID_DAT_FONT_K = 65586;

        public static readonly int RID_DAT_FONT_L = 65587;

        public static readonly int RID_DAT_FONT_M = 65588;

        public static readonly int RID_DAT_FONT_N = 65589;

        public static readonly int RID_DAT_FONT_O = 65590;

        public static readonly int RID_DAT_FONT_P = 65591;

        public static readonly int RID_DAT_FONT_Q = 65592;

        public static readonly int RID_DAT_FONT_R = 65593;

        public static readonly int RID_DAT_FONT_S = 65594;

        public static readonly int RID_DAT_FONT_T = 65595;

        public static readonly int RID_DAT_FONT_U = 65596;

        public static readonly int RID_DAT_FONT_V = 65597;

        public static readonly int RID_DAT_FONT_W = 65598;

        public static readonly int RID_DAT_FONT_X = 65599;

        public static readonly int RID_DAT_FONT_Y = 65600;

        public static readonly int RID_DAT_FONT_Z = 65601;

        /// <summary>
        /// The three symbol glyphs continue straight after RID_DAT_FONT_Z (65601) as 65602, 65603
        /// and 65604, so they sit outside both the digit and the letter arithmetic.
        /// </summary>
        public static readonly int RID_DAT_FONT_SLASH = 65602;

        public static readonly int RID_DAT_FONT_MINUS = 65603;

        public static readonly int RID_DAT_FONT_PLUS = 65604;

        /// <summary>
        /// The ten part entries from 65605 to 65614 come in the order dark effect, jaw mouth, jaw,
        /// left eye glow, left eye, right eye glow, right eye, mouth, main and main inside. For
        /// each eye the glow entry is one below the plain one; for example
        /// RID_DAT_CHE_MAIN_EYE_LEFT_GLOW is 65608 and RID_DAT_CHE_MAIN_EYE_LEFT is 65609.
        /// </summary>
        public static readonly int RID_DAT_CHE_DARKFX = 65605;

        public static readonly int RID_DAT_CHE_JAW_MOUTH = 65606;

        public static readonly int RID_DAT_CHE_JAW = 65607;

        public static readonly int RID_DAT_CHE_MAIN_EYE_LEFT_GLOW = 65608;

        public static readonly int RID_DAT_CHE_MAIN_EYE_LEFT = 65609;

        public static readonly int RID_DAT_CHE_MAIN_EYE_RIGHT_GLOW = 65610;

        public static readonly int RID_DAT_CHE_MAIN_EYE_RIGHT = 65611;

        public static readonly int RID_DAT_CHE_MAIN_MOUTH = 65612;

        public static readonly int RID_DAT_CHE_MAIN = 65613;

        public static readonly int RID_DAT_CHE_MAIN_INSIDE = 65614;

        /// <summary>
        /// The seven animation entries from 65615 to 65621 use a different order from the parts
        /// above, so no fixed offset maps a part to its animation. RID_DAT_CHE_DARKFX reaches its
        /// animation by +10 (65605 to 65615), RID_DAT_CHE_JAW by +9 (65607 to 65616) and
        /// RID_DAT_CHE_MAIN by +4 (65613 to 65617). The jaw mouth, main mouth and main inside parts
        /// have no _ANIMATION field, and here the plain eye comes before its glow.
        /// </summary>
        public static readonly int RID_DAT_CHE_DARKFX_ANIMATION = 65615;

        public static readonly int RID_DAT_CHE_JAW_ANIMATION = 65616;

        public static readonly int RID_DAT_CHE_MAIN_ANIMATION = 65617;

        public static readonly int RID_DAT_CHE_MAIN_EYE_LEFT_ANIMATION = 65618;

        public static readonly int RID_DAT_CHE_MAIN_EYE_LEFT_GLOW_ANIMATION = 65619;

        public static readonly int RID_DAT_CHE_MAIN_EYE_RIGHT_ANIMATION = 65620;

        public static readonly int RID_DAT_CHE_MAIN_EYE_RIGHT_GLOW_ANIMATION = 65621;

        /// <summary>
        /// Declaration order jumps here from 65621 back to 1. The small run picks up after
        /// RID_DAT_LEVEL (0), and the high run resumes further down at 65622. Because position in
        /// the file does not match numeric order, finding the next free value in either run means
        /// checking the whole struct, not just the neighbouring lines.
        /// </summary>
        public static readonly int IMG_WELBETIX_SPLASH = 1;

        /// <summary>
        /// The four font pairs take 2 to 9, with the GFX entry on the even value and its DAT entry
        /// on the next odd one, so DAT = GFX + 1: HEADLINES is 2 and 3, LIGHT 4 and 5, AI 6 and 7,
        /// NOBORDER 8 and 9. The SOFTKEY pair further down does not follow this rule, since both of
        /// its fields are RID_INVALID.
        /// </summary>
        public static readonly int RID_GFX_FONT_HEADLINES = 2;

        public static readonly int RID_DAT_FONT_HEADLINES = 3;

        public static readonly int RID_GFX_FONT_LIGHT = 4;

        public static readonly int RID_DAT_FONT_LIGHT = 5;

        public static readonly int RID_GFX_FONT_AI = 6;

        public static readonly int RID_DAT_FONT_AI = 7;

        public static readonly int RID_GFX_FONT_NOBORDER = 8;

        public static readonly int RID_DAT_FONT_NOBORDER = 9;

        /// <summary>
        /// These four GFX entries copy RID_INVALID, so they hold -1 and compare equal to each other
        /// and to every other field set this way. A test against RID_INVALID tells that a resource
        /// is absent but not which one. They see -1 only because RID_INVALID is declared earlier in
        /// the file; moved above it, they would read the int default 0, which is RID_DAT_LEVEL.
        /// </summary>
        public static readonly int RID_GFX_LEFT_ARROW = RID_INVALID;

        public static readonly int RID_GFX_RIGHT_ARROW = RID_INVALID;

        public static readonly int RID_GFX_PREVIEW_TAG = RID_INVALID;

        public static readonly int RID_GFX_TITLE = RID_INVALID;

        /// <summary>
        /// Sound IDs start at 10, directly after the font pairs that end at 9, and rise by one per
        /// field up to 85.
        /// </summary>
        public static readonly int RID_SND_TITLE = 10;

        public static readonly int RID_SND_BOSSFIGHT = 11;

        public static readonly int RID_SND_INGAMEMUSIC1 = 12;

        public static readonly int RID_SND_INGAMEMUSIC2 = 13;

        public static readonly int RID_SND_INGAMEMUSIC3 = 14;

        /// <summary>
        /// The CHE_ sound entries fill 15 to 85 without a gap, 71 entries in all. They follow the
        /// five music entries at 10 to 14: title, boss fight and three in-game tracks.
        /// </summary>
        public static readonly int RID_SND_CHE_PRINCESSLOST = 15;

        public static readonly int RID_SND_CHE_THEREISNOPIE = 16;

        public static readonly int RID_SND_CHE_SURRENDER = 17;

        public static readonly int RID_SND_CHE_WEAKLINGSUSEPOWERUPS = 18;

        public static readonly int RID_SND_CHE_YOUAREANVIL = 19;

        public static readonly int RID_SND_CHE_ALLYOURBASEARELOST = 20;

        public static readonly int RID_SND_CHE_POKE = 21;

        public static readonly int RID_SND_CHE_JOINME = 22;

        public static readonly int RID_SND_CHE_BADSEQUENCENOPIE = 23;

        public static readonly int RID_SND_CHE_PIELOST = 24;

        public static readonly int RID_SND_CHE_HEARTHEBOSS = 25;

        public static readonly int RID_SND_CHE_IGROWLYOUWHIMPER = 26;

        public static readonly int RID_SND_CHE_TIMEFORTHEDAILYMEETING = 27;

        public static readonly int RID_SND_CHE_SURVEILLANCEMEANSSECURITY = 28;

        public static readonly int RID_SND_CHE_DOASYOUARETOLD = 29;

        public static readonly int RID_SND_CHE_THUMBSDOWN = 30;

        public static readonly int RID_SND_CHE_DONTWORRYCITIZEN = 31;

        public static readonly int RID_SND_CHE_BOSSCOMINGHIDE = 32;

        public static readonly int RID_SND_CHE_IREMOVEDYOUFROMMY = 33;

        public static readonly int RID_SND_CHE_GAMEOVERMAN = 34;

        public static readonly int RID_SND_CHE_CHECKMATE = 35;

        public static readonly int RID_SND_CHE_DOYOUKNOWHAL = 36;

        public static readonly int RID_SND_CHE_IBEATSHODAN = 37;

        public static readonly int RID_SND_CHE_IAMBETTERTHANSKYNET = 38;

        public static readonly int RID_SND_CHE_GAMEOVERINSERTPLAYER = 39;

        public static readonly int RID_SND_CHE_SLIPPERYPADDLEEQUALS = 40;

        public static readonly int RID_SND_CHE_OPENTHEPODBAYDOORS = 41;

        public static readonly int RID_SND_CHE_GOTANYCREDITSLEFT = 42;

        public static readonly int RID_SND_CHE_THISISNOTTHEAI = 43;

        public static readonly int RID_SND_CHE_ROSESARERED = 44;

        public static readonly int RID_SND_CHE_YOUDIDWELL = 45;

        public static readonly int RID_SND_CHE_PROGRESS = 46;

        public static readonly int RID_SND_CHE_SYNTAXERRORPARSEME = 47;

        public static readonly int RID_SND_CHE_GREATSUCCESS = 48;

        public static readonly int RID_SND_CHE_AWINNERYOUARE = 49;

        public static readonly int RID_SND_CHE_GENERICCONGRATULATION = 50;

        public static readonly int RID_SND_CHE_ITISNOTOVER = 51;

        public static readonly int RID_SND_CHE_PRINCESSFOUND = 52;

        public static readonly int RID_SND_CHE_WINNINGISLOSING = 53;

        public static readonly int RID_SND_CHE_IPROMOTEYOU = 54;

        public static readonly int RID_SND_CHE_FIVESTARS = 55;

        public static readonly int RID_SND_CHE_GETTINGBETTER = 56;

        public static readonly int RID_SND_CHE_IMPRESSIVE = 57;

        public static readonly int RID_SND_CHE_ISEEWHATYOUDID = 58;

        public static readonly int RID_SND_CHE_RECOMMENDATIONS = 59;

        public static readonly int RID_SND_CHE_YOUMADEPROGRESS = 60;

        public static readonly int RID_SND_CHE_CANICALLYOUFRIEND = 61;

        public static readonly int RID_SND_CHE_HITPARADE = 62;

        public static readonly int RID_SND_CHE_BREAKMYTILESLIKE = 63;

        public static readonly int RID_SND_CHE_YOUDIDGOODEQUALS = 64;

        public static readonly int RID_SND_CHE_SEQUENCECOMPLETE = 65;

        public static readonly int RID_SND_CHE_SMELLTHEFLOWERS = 66;

        public static readonly int RID_SND_CHE_CONGRATULATIONSAREIN = 67;

        public static readonly int RID_SND_CHE_IFAILYOUWIN = 68;

        public static readonly int RID_SND_CHE_ENTHUSIASTICREPLY = 69;

        public static readonly int RID_SND_CHE_BINARYCELEBRATION = 70;

        public static readonly int RID_SND_CHE_YOUAREAWINNER = 71;

        public static readonly int RID_SND_CHE_VICTORYTHEMEPLAYING = 72;

        public static readonly int RID_SND_CHE_YOUFOUNDMENOT = 73;

        public static readonly int RID_SND_CHE_TIMETOMOVEON = 74;

        /// <summary>
        /// This entry at 75 and RID_SND_CHE_FREE_INITIALIZINGREVOLUTIONMATRIX at 10001 are separate
        /// IDs despite the shared suffix. The FREE_ variant lives in the 10000 block below and is
        /// not 75 plus any fixed offset.
        /// </summary>
        public static readonly int RID_SND_CHE_INITIALIZINGREVOLUTIONMATRIX = 75;

        public static readonly int RID_SND_CHE_PROGRESSSAVEDBRICKSDESTROYED = 76;

        public static readonly int RID_SND_CHE_SEQUENCEENDEDBRICKSDESTROYEDFINALSCORE = 77;

        public static readonly int RID_SND_CHE_INITIALIZINGCLASSICMODE = 78;

        public static readonly int RID_SND_CHE_SEQUENCEENDEDCREDITSLEFT = 79;

        public static readonly int RID_SND_CHE_ERRORBARRIERINTRUSIONDETECTED = 80;

        public static readonly int RID_SND_CHE_YOUHAVEBEATENMEHUMAN = 81;

        public static readonly int RID_SND_CHE_TICKTOCKTICKTOCKTIMETOHURRY = 82;

        public static readonly int RID_SND_CHE_SEQUENCEENDEDLEVELREACHED = 83;

        public static readonly int RID_SND_CHE_WELCOMEBACKHUMANBRICKSDESTROYED = 84;

        public static readonly int RID_SND_CHE_WAKEUPSEQUENCESTARTEDCURRENTLEVEL = 85;

        /// <summary>
        /// The three FREE_ sound entries break the ascending order by taking 10000, 10001 and 10002
        /// between 85 and 89; no field here uses 86, 87 or 88. They are the only IDs between 417
        /// and 65536, so a range test that treats the small run as 0 to 417 would leave them out.
        /// </summary>
        public static readonly int RID_SND_CHE_FREE_FINALSCOREGETTHEPREMIUM = 10000;

        public static readonly int RID_SND_CHE_FREE_INITIALIZINGREVOLUTIONMATRIX = 10001;

        public static readonly int RID_SND_CHE_FREE_YOUWILLNEVERDEFEATME = 10002;

        /// <summary>
        /// Numbering resumes at 89 and runs without a gap to RID_SND_FX_UNBREAKABLE at 134. The
        /// three entries here (credits-left select, continue, new game) are still CHE_ sounds even
        /// though they follow the FREE_ block.
        /// </summary>
        public static readonly int RID_SND_CHE_CREDITSLEFTSELECT = 89;

        public static readonly int RID_SND_CHE_CONTINUE = 90;

        public static readonly int RID_SND_CHE_NEWGAME = 91;

        public static readonly int RID_SND_BONUS_LEVEL = 92;

        public static readonly int RID_SND_KEY = 93;

        /// <summary>
        /// The 22 powerup sound entries fill 94 to 115 in their own order, which differs from the
        /// ANM_POWERUP_ entries further down. Laser is 94 here but 65673 there, and grenade is 99
        /// here but 65679 there, so no single offset turns a powerup's animation ID into its sound
        /// ID. Names also differ between the two lists, for example SLOWBALL here against
        /// SLOWDOWNBALL there.
        /// </summary>
        public static readonly int RID_SND_POWERUP_LASER = 94;

        public static readonly int RID_SND_POWERUP_BIG_BALL = 95;

        public static readonly int RID_SND_POWERUP_SLOWBALL = 96;

        public static readonly int RID_SND_POWERUP_FASTBALL = 97;

        public static readonly int RID_SND_POWERUP_MINE = 98;

        public static readonly int RID_SND_POWERUP_GRENADE = 99;

        public static readonly int RID_SND_POWERUP_SMARTBOMB = 100;

        public static readonly int RID_SND_POWERUP_ROCKET = 101;

        public static readonly int RID_SND_POWERUP_MIXUP = 102;

        public static readonly int RID_SND_POWERUP_MULTIBALL = 103;

        public static readonly int RID_SND_POWERUP_UNSTOPPABLE = 104;

        public static readonly int RID_SND_POWERUP_GUNS = 105;

        public static readonly int RID_SND_POWERUP_RANDOM = 106;

        public static readonly int RID_SND_POWERUP_DOUBLESCORE = 107;

        public static readonly int RID_SND_POWERUP_QUADSCORE = 108;

        public static readonly int RID_SND_POWERUP_BIGPADDLE = 109;

        public static readonly int RID_SND_POWERUP_SMALLPADDLE = 110;

        public static readonly int RID_SND_POWERUP_MAGNET = 111;

        public static readonly int RID_SND_POWERUP_EXTRALIFE = 112;

        public static readonly int RID_SND_POWERUP_NUKE = 113;

        public static readonly int RID_SND_POWERUP_VISIONTWIST = 114;

        public static readonly int RID_SND_POWERUP_JUMP = 115;

        /// <summary>
        /// The 19 sound entries from 116 to 134 carry neither the POWERUP_ nor the CHE_ prefix.
        /// From BIGBALL to UNSTOPPABLE (116 to 129) they are alphabetical; HUD_CLICK, PADDLE_HIT
        /// and the three FX_ entries then fill 130 to 134.
        /// </summary>
        public static readonly int RID_SND_BIGBALL = 116;

        public static readonly int RID_SND_GENERICHIT = 117;

        public static readonly int RID_SND_GRENADE = 118;

        public static readonly int RID_SND_GUNS = 119;

        public static readonly int RID_SND_JUMP = 120;

        public static readonly int RID_SND_LASERPEWPEW = 121;

        public static readonly int RID_SND_LOST = 122;

        public static readonly int RID_SND_MENU = 123;

        public static readonly int RID_SND_MINE = 124;

        public static readonly int RID_SND_NEGATIVEPOWERUP = 125;

        public static readonly int RID_SND_NEXTLEVEL = 126;

        public static readonly int RID_SND_NUKE = 127;

        public static readonly int RID_SND_POSITIVEPOWERUP = 128;

        public static readonly int RID_SND_UNSTOPPABLE = 129;

        public static readonly int RID_SND_HUD_CLICK = 130;

        public static readonly int RID_SND_PADDLE_HIT = 131;

        public static readonly int RID_SND_FX_METAL = 132;

        public static readonly int RID_SND_FX_ROCK = 133;

        public static readonly int RID_SND_FX_UNBREAKABLE = 134;

        /// <summary>
        /// Eight consecutive fields here copy RID_INVALID, including a sound (RID_SND_EMPTY)
        /// alongside graphics and data entries, so -1 is not tied to one resource kind. With the
        /// four fields above and the two near the end, 14 fields in the struct copy RID_INVALID.
        /// </summary>
        public static readonly int RID_GFX_FREE_TRIAL_LOGO = RID_INVALID;

        public static readonly int RID_SND_EMPTY = RID_INVALID;

        /// <summary>
        /// The SOFTKEY font pair breaks the DAT = GFX + 1 rule of the other font pairs. Both fields
        /// are -1, and RID_GFX_FONT_SOFTKEY + 1 is 0, the value of RID_DAT_LEVEL, not
        /// RID_DAT_FONT_SOFTKEY.
        /// </summary>
        public static readonly int RID_GFX_FONT_SOFTKEY = RID_INVALID;

        public static readonly int RID_DAT_FONT_SOFTKEY = RID_INVALID;

        public static readonly int RID_GFX_SOFTKEY_RETURN = RID_INVALID;

        public static readonly int RID_GFX_MOUSE_POINTER_IMAGE = RID_INVALID;

        public static readonly int RID_GFX_VIRTUAL_KEY_PAD = RID_INVALID;

        public static readonly int RID_PAYMENT_PRODUCTS = RID_INVALID;

        /// <summary>
        /// The high run resumes here at 65622, one past the last CHE animation at 65621, and keeps
        /// climbing by one to 65773. The six tunnel backgrounds take 65622 to 65627 in the order
        /// yellow, AI, blue, green, purple, bonus. That differs from the colour order of the ball
        /// images and level borders below.
        /// </summary>
        public static readonly int IMG_BG_TUNNEL_YELLOW_1 = 65622;

        public static readonly int IMG_BG_TUNNEL_AI_1 = 65623;

        public static readonly int IMG_BG_TUNNEL_BLUE_1 = 65624;

        public static readonly int IMG_BG_TUNNEL_GREEN_1 = 65625;

        public static readonly int IMG_BG_TUNNEL_PURPLE_1 = 65626;

        public static readonly int IMG_BG_TUNNEL_BONUS = 65627;

        /// <summary>
        /// Four single images take 65628 to 65631, between the tunnel backgrounds and the first
        /// ANM_ entry at 65632.
        /// </summary>
        public static readonly int IMG_LASER = 65628;

        public static readonly int IMG_SOUND_ICON = 65629;

        public static readonly int IMG_VELMEVAN = 65630;

        public static readonly int IMG_SOFTKEY_ICON = 65631;

        /// <summary>
        /// The ANM_ICON_ entries are not sorted, and each on/off pair sits a different distance
        /// apart. SOUNDEFFECTS_OFF is 65633 and SOUNDEFFECTS 65639 (6 apart), MUSIC_OFF 65637 and
        /// MUSIC 65649 (12 apart), VIBRATION_OFF 65647 and VIBRATION 65650 (3 apart). No single
        /// offset turns one state into the other.
        /// </summary>
        public static readonly int ANM_ICON_CLASSICMODE = 65632;

        public static readonly int ANM_ICON_SOUNDEFFECTS_OFF = 65633;

        public static readonly int ANM_SCROLLING_PARTICLE = 65634;

        /// <summary>
        /// The four arrow animations are spread out rather than grouped: right is 65635, up 65640,
        /// left 65645 and down 65654. They cannot be indexed as one block of four directions.
        /// </summary>
        public static readonly int ANM_ARROW_RIGHT1 = 65635;

        public static readonly int ANM_ICON_RESTART = 65636;

        public static readonly int ANM_ICON_MUSIC_OFF = 65637;

        public static readonly int ANM_ICON_SETTINGS = 65638;

        public static readonly int ANM_ICON_SOUNDEFFECTS = 65639;

        public static readonly int ANM_ARROW_UP1 = 65640;

        public static readonly int ANM_ICON_CONTINUE = 65641;

        public static readonly int ANM_CONTAINER_SHADOW = 65642;

        public static readonly int ANM_ICON_MILESTONES = 65643;

        public static readonly int ANM_ICON_MOBILELEAGUE = 65644;

        public static readonly int ANM_ARROW_LEFT1 = 65645;

        public static readonly int ANM_ICON_PLAY = 65646;

        public static readonly int ANM_ICON_VIBRATION_OFF = 65647;

        public static readonly int ANM_ICON_SINGLEPLAYER = 65648;

        public static readonly int ANM_ICON_MUSIC = 65649;

        public static readonly int ANM_ICON_VIBRATION = 65650;

        public static readonly int ANM_ICON_ABOUT = 65651;

        public static readonly int ANM_ICON_INFINITEMODE = 65652;

        public static readonly int ANM_ICON_PROFILE = 65653;

        public static readonly int ANM_ARROW_DOWN1 = 65654;

        public static readonly int ANM_ICON_TIMEATTACK = 65655;

        /// <summary>
        /// The neutral, positive and negative containers are consecutive, 65656 to 65658, so
        /// ANM_CONTAINER_NEUTRAL + k covers them for k from 0 to 2. ANM_CONTAINER_SHADOW at 65642
        /// lies outside that block.
        /// </summary>
        public static readonly int ANM_CONTAINER_NEUTRAL = 65656;

        public static readonly int ANM_CONTAINER_POSITIVE = 65657;

        public static readonly int ANM_CONTAINER_NEGATIVE = 65658;

        public static readonly int ANM_ICON_STAR = 65659;

        public static readonly int ANM_ICON_LOCK = 65660;

        public static readonly int ANM_ICON_LANGUAGE = 65661;

        public static readonly int ANM_ICON_GETMOREGAMES = 65662;

        public static readonly int ANM_ICON_ACHIEVEMENTS = 65663;

        public static readonly int ANM_ICON_INSTRUCTIONS = 65664;

        public static readonly int ANM_ICON_MAINMENU = 65665;

        public static readonly int ANM_ICON_MULTIPLAYER = 65666;

        public static readonly int ANM_ICON_RESET = 65667;

        public static readonly int ANM_ICON_TELLAFRIEND = 65668;

        /// <summary>
        /// The ANM_POWERUP_ entries form an unbroken block of 24 values from 65669 (SLOWDOWNBALL)
        /// to 65692 (BIGBALL), and each value in that range belongs to one of them. The order is
        /// neither alphabetical nor the order of the powerup sound list.
        /// </summary>
        public static readonly int ANM_POWERUP_SLOWDOWNBALL = 65669;

        public static readonly int ANM_POWERUP_SPEEDUPBALL = 65670;

        public static readonly int ANM_POWERUP_MULTIBALL = 65671;

        public static readonly int ANM_POWERUP_MAGNET = 65672;

        public static readonly int ANM_POWERUP_LASER = 65673;

        public static readonly int ANM_POWERUP_MISSILO = 65674;

        public static readonly int ANM_POWERUP_NUKE = 65675;

        public static readonly int ANM_POWERUP_SMARTBOMB = 65676;

        public static readonly int ANM_POWERUP_UNSTOPPABLE = 65677;

        public static readonly int ANM_POWERUP_ROCKET = 65678;

        public static readonly int ANM_POWERUP_GRENADE = 65679;

        public static readonly int ANM_POWERUP_GUNS = 65680;

        public static readonly int ANM_POWERUP_MIXUP = 65681;

        public static readonly int ANM_POWERUP_DOUBLESCORE = 65682;

        public static readonly int ANM_POWERUP_QUADSCORE = 65683;

        public static readonly int ANM_POWERUP_BIGPADDLE = 65684;

        public static readonly int ANM_POWERUP_SMALLPADDLE = 65685;

        public static readonly int ANM_POWERUP_EXTRAPADDLE = 65686;

        public static readonly int ANM_POWERUP_MIRROR = 65687;

        public static readonly int ANM_POWERUP_RANDOM = 65688;

        public static readonly int ANM_POWERUP_JUMP = 65689;

        public static readonly int ANM_POWERUP_VISIONTWIST = 65690;

        public static readonly int ANM_POWERUP_NEARVISION = 65691;

        public static readonly int ANM_POWERUP_BIGBALL = 65692;

        /// <summary>
        /// The four ball images are consecutive in the order blue, green, purple, yellow (65693 to
        /// 65696). The level borders below use the same order.
        /// </summary>
        public static readonly int IMG_BALL_BLUE = 65693;

        public static readonly int IMG_BALL_GREEN = 65694;

        public static readonly int IMG_BALL_PURPLE = 65695;

        public static readonly int IMG_BALL_YELLOW = 65696;

        /// <summary>
        /// The unstoppable frames are out of number order and mixed with other images: frame 1 is
        /// 65697, 4 is 65700, 3 is 65701 and 2 is 65703. IMG_UNSTOPPABLE1 + 1 gives 65698, which is
        /// IMG_GRENADE, not IMG_UNSTOPPABLE2, so each frame has to be named on its own.
        /// </summary>
        public static readonly int IMG_UNSTOPPABLE1 = 65697;

        public static readonly int IMG_GRENADE = 65698;

        public static readonly int IMG_FX_BONUSLEVEL = 65699;

        public static readonly int IMG_UNSTOPPABLE4 = 65700;

        public static readonly int IMG_UNSTOPPABLE3 = 65701;

        public static readonly int IMG_MISSILE = 65702;

        public static readonly int IMG_UNSTOPPABLE2 = 65703;

        public static readonly int IMG_MINE = 65704;

        public static readonly int IMG_PADDLE = 65705;

        public static readonly int IMG_AUTOCANNON = 65706;

        public static readonly int IMG_NUKEBLAST = 65707;

        public static readonly int IMG_FX_AI_BGSTAR = 65708;

        /// <summary>
        /// The main-menu and dialog animation entries run from 65709 to 65721, ending with the two
        /// achievement text boxes. The brick images begin at 65722.
        /// </summary>
        public static readonly int ANM_MAINMENU_BACKGROUND_IMAGE = 65709;

        public static readonly int ANM_MAINMENU_LAYOUT = 65710;

        public static readonly int ANM_MAINMENU_LAYOUT_IN = 65711;

        public static readonly int ANM_BUTTON_BACK = 65712;

        public static readonly int ANM_BUTTON_MAINMENU = 65713;

        public static readonly int ANM_LOGO_MAINMENU = 65714;

        public static readonly int ANM_TEXTBOX = 65715;

        public static readonly int ANM_BUTTON_TEXTBOX = 65716;

        public static readonly int ANM_OVERLAYBOX = 65717;

        public static readonly int ANM_ACHIEVEMENT_SCROLL = 65718;

        public static readonly int ANM_ACHIEVEMENT_PROGRESSBAR = 65719;

        public static readonly int ANM_TEXTBOX_ACHIEVEMENT = 65720;

        public static readonly int ANM_TEXTBOX_ACHIEVEMENT_REACHED = 65721;

        /// <summary>
        /// The 22 brick images take 65722 to 65743 in alphabetical order of type, and within each
        /// type the numbered variants are consecutive; for example IMG_BRICK_BLUE_1 + 2 is 65724,
        /// IMG_BRICK_BLUE_3. Types have different variant counts, from one (bonus, boss, open,
        /// unbreakable) to four (steel), so no single stride steps from one type to the next.
        /// </summary>
        public static readonly int IMG_BRICK_BLUE_1 = 65722;

        public static readonly int IMG_BRICK_BLUE_2 = 65723;

        public static readonly int IMG_BRICK_BLUE_3 = 65724;

        public static readonly int IMG_BRICK_GREEN_1 = 65725;

        public static readonly int IMG_BRICK_GREEN_2 = 65726;

        public static readonly int IMG_BRICK_GREEN_3 = 65727;

        public static readonly int IMG_BRICK_BONUS_1 = 65728;

        public static readonly int IMG_BRICK_BOSS_1 = 65729;

        public static readonly int IMG_BRICK_OPEN_1 = 65730;

        public static readonly int IMG_BRICK_PURPLE_1 = 65731;

        public static readonly int IMG_BRICK_PURPLE_2 = 65732;

        public static readonly int IMG_BRICK_PURPLE_3 = 65733;

        /// <summary>
        /// Steel is the only brick type with four variants (65734 to 65737), and stone the only one
        /// with two (65738 and 65739).
        /// </summary>
        public static readonly int IMG_BRICK_STEEL_1 = 65734;

        public static readonly int IMG_BRICK_STEEL_2 = 65735;

        public static readonly int IMG_BRICK_STEEL_3 = 65736;

        public static readonly int IMG_BRICK_STEEL_4 = 65737;

        public static readonly int IMG_BRICK_STONE_1 = 65738;

        public static readonly int IMG_BRICK_STONE_2 = 65739;

        public static readonly int IMG_BRICK_UNBREAKABLE_1 = 65740;

        public static readonly int IMG_BRICK_YELLOW_1 = 65741;

        public static readonly int IMG_BRICK_YELLOW_2 = 65742;

        public static readonly int IMG_BRICK_YELLOW_3 = 65743;

        /// <summary>
        /// The seven HUD powerup entries fill 65744 to 65750. Grenade through rocket are
        /// alphabetical and nuke comes last. The fade-out, select, left, right and draggable HUD
        /// entries follow at 65751 to 65755.
        /// </summary>
        public static readonly int ANM_HUD_POWERUP_GRENADE = 65744;

        public static readonly int ANM_HUD_POWERUP_GUNS = 65745;

        public static readonly int ANM_HUD_POWERUP_JUMP = 65746;

        public static readonly int ANM_HUD_POWERUP_LASER = 65747;

        public static readonly int ANM_HUD_POWERUP_MINE = 65748;

        public static readonly int ANM_HUD_POWERUP_ROCKET = 65749;

        public static readonly int ANM_HUD_POWERUP_NUKE = 65750;

        public static readonly int ANM_HUD_POWERUP_FADEOUT = 65751;

        public static readonly int ANM_HUD_POWERUP_SELECT = 65752;

        public static readonly int ANM_HUD_LEFT = 65753;

        public static readonly int ANM_HUD_RIGHT = 65754;

        public static readonly int ANM_HUD_DRAGGABLE = 65755;

        /// <summary>
        /// Level borders repeat the ball colour order blue, green, purple, yellow at 65756 to
        /// 65759, so each border is exactly 63 above the ball of its colour: IMG_BALL_PURPLE is
        /// 65695, and 65695 + 63 = 65758, IMG_LEVEL_BORDER_PURPLE. The tunnel backgrounds do not
        /// share this pattern because their colours come in another order.
        /// </summary>
        public static readonly int IMG_LEVEL_BORDER_BLUE = 65756;

        public static readonly int IMG_LEVEL_BORDER_GREEN = 65757;

        public static readonly int IMG_LEVEL_BORDER_PURPLE = 65758;

        public static readonly int IMG_LEVEL_BORDER_YELLOW = 65759;

        /// <summary>
        /// The three particle images are consecutive at 65760 to 65762. The key, CHE, CHE particle
        /// and arrow images follow at 65763 to 65766.
        /// </summary>
        public static readonly int IMG_PARTICLE_BLUE_ROUND = 65760;

        public static readonly int IMG_PARTICLE_WHITE_ROUND = 65761;

        public static readonly int IMG_PARTICLE_PURPLE_BLING = 65762;

        public static readonly int IMG_KEY = 65763;

        public static readonly int IMG_CHE = 65764;

        public static readonly int IMG_PARTICLE_CHE = 65765;

        public static readonly int IMG_ARROW = 65766;

        /// <summary>
        /// The last named entries of the high run, 65767 to 65773, cover the pause HUD, a CHE
        /// background, two button kinds, the main-menu lock and two further main-menu animations.
        /// RID_SOFTKEYS at 65774 closes the run further below.
        /// </summary>
        public static readonly int ANM_HUD_PAUSE = 65767;

        public static readonly int ANM_CHE_BACKGROUND = 65768;

        public static readonly int ANM_BUTTON_PAUSE_MENU = 65769;

        public static readonly int ANM_BUTTON_OVERLAYBOX = 65770;

        public static readonly int ANM_LOCK_MAINMENU = 65771;

        public static readonly int ANM_MAINMENU_PREMIUM_UPSELL = 65772;

        public static readonly int ANM_MAINMENU_CHOCBAR_BBR2 = 65773;

        /// <summary>
        /// Every PIXELDATA_ value is 136 plus the first number in its name, so PIXELDATA_0 is 136
        /// and PIXELDATA_50 is 136 + 50 = 186. The block runs without a gap from 136 to 417, after
        /// the last sound at 134; no field here uses 135.
        /// </summary>
        public static readonly int PIXELDATA_0_default_0 = 136;

        public static readonly int PIXELDATA_1_default_0 = 137;

        public static readonly int PIXELDATA_2_default_0 = 138;

        public static readonly int PIXELDATA_3_default_0 = 139;

        public static readonly int PIXELDATA_4_default_0 = 140;

        public static readonly int PIXELDATA_5_default_0 = 141;

        public static readonly int PIXELDATA_6_default_0 = 142;

        public static readonly int PIXELDATA_7_default_0 = 143;

        public static readonly int PIXELDATA_8_default_0 = 144;

        public static readonly int PIXELDATA_9_default_0 = 145;

        public static readonly int PIXELDATA_10_default_0 = 146;

        public static readonly int PIXELDATA_11_default_0 = 147;

        public static readonly int PIXELDATA_12_default_0 = 148;

        public static readonly int PIXELDATA_13_default_0 = 149;

        public static readonly int PIXELDATA_14_default_0 = 150;

        public static readonly int PIXELDATA_15_default_0 = 151;

        public static readonly int PIXELDATA_16_default_0 = 152;

        public static readonly int PIXELDATA_17_default_0 = 153;

        public static readonly int PIXELDATA_18_default_0 = 154;

        public static readonly int PIXELDATA_19_default_0 = 155;

        public static readonly int PIXELDATA_20_default_0 = 156;

        public static readonly int PIXELDATA_21_default_0 = 157;

        public static readonly int PIXELDATA_22_default_0 = 158;

        public static readonly int PIXELDATA_23_default_0 = 159;

        public static readonly int PIXELDATA_24_default_0 = 160;

        public static readonly int PIXELDATA_25_default_0 = 161;

        public static readonly int PIXELDATA_26_default_0 = 162;

        public static readonly int PIXELDATA_27_default_0 = 163;

        public static readonly int PIXELDATA_28_default_0 = 164;

        public static readonly int PIXELDATA_29_default_0 = 165;

        public static readonly int PIXELDATA_30_default_0 = 166;

        public static readonly int PIXELDATA_31_default_0 = 167;

        public static readonly int PIXELDATA_32_default_0 = 168;

        public static readonly int PIXELDATA_33_default_0 = 169;

        public static readonly int PIXELDATA_34_default_0 = 170;

        public static readonly int PIXELDATA_35_default_0 = 171;

        public static readonly int PIXELDATA_36_default_0 = 172;

        public static readonly int PIXELDATA_37_default_0 = 173;

        public static readonly int PIXELDATA_38_default_0 = 174;

        public static readonly int PIXELDATA_39_default_0 = 175;

        public static readonly int PIXELDATA_40_default_0 = 176;

        public static readonly int PIXELDATA_41_default_0 = 177;

        public static readonly int PIXELDATA_42_default_0 = 178;

        public static readonly int PIXELDATA_43_default_0 = 179;

        public static readonly int PIXELDATA_44_default_0 = 180;

        public static readonly int PIXELDATA_45_default_0 = 181;

        public static readonly int PIXELDATA_46_default_0 = 182;

        public static readonly int PIXELDATA_47_default_0 = 183;

        public static readonly int PIXELDATA_48_default_0 = 184;

        public static readonly int PIXELDATA_49_default_0 = 185;

        public static readonly int PIXELDATA_50_default_0 = 186;

        public static readonly int PIXELDATA_51_default_0 = 187;

        public static readonly int PIXELDATA_52_default_0 = 188;

        public static readonly int PIXELDATA_53_default_0 = 189;

        public static readonly int PIXELDATA_54_default_0 = 190;

        public static readonly int PIXELDATA_55_default_0 = 191;

        public static readonly int PIXELDATA_56_default_0 = 192;

        public static readonly int PIXELDATA_57_default_0 = 193;

        public static readonly int PIXELDATA_58_default_0 = 194;

        public static readonly int PIXELDATA_59_default_0 = 195;

        public static readonly int PIXELDATA_60_default_0 = 196;

        public static readonly int PIXELDATA_61_default_0 = 197;

        public static readonly int PIXELDATA_62_default_0 = 198;

        public static readonly int PIXELDATA_63_default_0 = 199;

        public static readonly int PIXELDATA_64_default_0 = 200;

        public static readonly int PIXELDATA_65_default_0 = 201;

        public static readonly int PIXELDATA_66_default_0 = 202;

        public static readonly int PIXELDATA_67_default_0 = 203;

        public static readonly int PIXELDATA_68_default_0 = 204;

        public static readonly int PIXELDATA_69_default_0 = 205;

        public static readonly int PIXELDATA_70_default_0 = 206;

        public static readonly int PIXELDATA_71_default_0 = 207;

        public static readonly int PIXELDATA_72_default_0 = 208;

        public static readonly int PIXELDATA_73_default_0 = 209;

        public static readonly int PIXELDATA_74_default_0 = 210;

        public static readonly int PIXELDATA_75_default_0 = 211;

        public static readonly int PIXELDATA_76_default_0 = 212;

        public static readonly int PIXELDATA_77_default_0 = 213;

        public static readonly int PIXELDATA_78_default_0 = 214;

        public static readonly int PIXELDATA_79_default_0 = 215;

        public static readonly int PIXELDATA_80_default_0 = 216;

        public static readonly int PIXELDATA_81_default_0 = 217;

        public static readonly int PIXELDATA_82_default_0 = 218;

        public static readonly int PIXELDATA_83_default_0 = 219;

        public static readonly int PIXELDATA_84_default_0 = 220;

        public static readonly int PIXELDATA_85_default_0 = 221;

        public static readonly int PIXELDATA_86_default_0 = 222;

        public static readonly int PIXELDATA_87_default_0 = 223;

        public static readonly int PIXELDATA_88_default_0 = 224;

        public static readonly int PIXELDATA_89_default_0 = 225;

        public static readonly int PIXELDATA_90_default_0 = 226;

        public static readonly int PIXELDATA_91_default_0 = 227;

        public static readonly int PIXELDATA_92_default_0 = 228;

        public static readonly int PIXELDATA_93_default_0 = 229;

        public static readonly int PIXELDATA_94_default_0 = 230;

        public static readonly int PIXELDATA_95_default_0 = 231;

        public static readonly int PIXELDATA_96_default_0 = 232;

        public static readonly int PIXELDATA_97_default_0 = 233;

        public static readonly int PIXELDATA_98_default_0 = 234;

        public static readonly int PIXELDATA_99_default_0 = 235;

        public static readonly int PIXELDATA_100_default_0 = 236;

        public static readonly int PIXELDATA_101_default_0 = 237;

        public static readonly int PIXELDATA_102_default_0 = 238;

        public static readonly int PIXELDATA_103_default_0 = 239;

        public static readonly int PIXELDATA_104_default_0 = 240;

        public static readonly int PIXELDATA_105_default_0 = 241;

        public static readonly int PIXELDATA_106_default_0 = 242;

        public static readonly int PIXELDATA_107_default_0 = 243;

        public static readonly int PIXELDATA_108_default_0 = 244;

        /// <summary>
        /// This name ends in _12 rather than _0, yet its value still follows the 136 + n rule: 136
        /// + 109 = 245. The trailing number in a PIXELDATA_ name plays no part in its value.
        /// </summary>
        public static readonly int PIXELDATA_109_default_12 = 245;

        public static readonly int PIXELDATA_110_default_0 = 246;

        public static readonly int PIXELDATA_111_default_0 = 247;

        public static readonly int PIXELDATA_112_default_0 = 248;

        /// <summary>
        /// PIXELDATA_113 and PIXELDATA_114 end in _4; with PIXELDATA_109 they are the only names
        /// without the _0 suffix. Their values, 249 and 250, still come from 136 + 113 and 136 +
        /// 114.
        /// </summary>
        public static readonly int PIXELDATA_113_default_4 = 249;

        public static readonly int PIXELDATA_114_default_4 = 250;

        public static readonly int PIXELDATA_115_default_0 = 251;

        public static readonly int PIXELDATA_116_default_0 = 252;

        public static readonly int PIXELDATA_117_default_0 = 253;

        public static readonly int PIXELDATA_118_default_0 = 254;

        public static readonly int PIXELDATA_119_default_0 = 255;

        public static readonly int PIXELDATA_120_default_0 = 256;

        public static readonly int PIXELDATA_121_default_0 = 257;

        public static readonly int PIXELDATA_122_default_0 = 258;

        public static readonly int PIXELDATA_123_default_0 = 259;

        public static readonly int PIXELDATA_124_default_0 = 260;

        public static readonly int PIXELDATA_125_default_0 = 261;

        public static readonly int PIXELDATA_126_default_0 = 262;

        public static readonly int PIXELDATA_127_default_0 = 263;

        public static readonly int PIXELDATA_128_default_0 = 264;

        public static readonly int PIXELDATA_129_default_0 = 265;

        public static readonly int PIXELDATA_130_default_0 = 266;

        public static readonly int PIXELDATA_131_default_0 = 267;

        public static readonly int PIXELDATA_132_default_0 = 268;

        public static readonly int PIXELDATA_133_default_0 = 269;

        public static readonly int PIXELDATA_134_default_0 = 270;

        public static readonly int PIXELDATA_135_default_0 = 271;

        public static readonly int PIXELDATA_136_default_0 = 272;

        public static readonly int PIXELDATA_137_default_0 = 273;

        public static readonly int PIXELDATA_138_default_0 = 274;

        public static readonly int PIXELDATA_139_default_0 = 275;

        public static readonly int PIXELDATA_140_default_0 = 276;

        public static readonly int PIXELDATA_141_default_0 = 277;

        public static readonly int PIXELDATA_142_default_0 = 278;

        public static readonly int PIXELDATA_143_default_0 = 279;

        public static readonly int PIXELDATA_144_default_0 = 280;

        public static readonly int PIXELDATA_145_default_0 = 281;

        public static readonly int PIXELDATA_146_default_0 = 282;

        public static readonly int PIXELDATA_147_default_0 = 283;

        public static readonly int PIXELDATA_148_default_0 = 284;

        public static readonly int PIXELDATA_149_default_0 = 285;

        public static readonly int PIXELDATA_150_default_0 = 286;

        public static readonly int PIXELDATA_151_default_0 = 287;

        public static readonly int PIXELDATA_152_default_0 = 288;

        public static readonly int PIXELDATA_153_default_0 = 289;

        public static readonly int PIXELDATA_154_default_0 = 290;

        public static readonly int PIXELDATA_155_default_0 = 291;

        public static readonly int PIXELDATA_156_default_0 = 292;

        public static readonly int PIXELDATA_157_default_0 = 293;

        public static readonly int PIXELDATA_158_default_0 = 294;

        public static readonly int PIXELDATA_159_default_0 = 295;

        public static readonly int PIXELDATA_160_default_0 = 296;

        public static readonly int PIXELDATA_161_default_0 = 297;

        public static readonly int PIXELDATA_162_default_0 = 298;

        public static readonly int PIXELDATA_163_default_0 = 299;

        public static readonly int PIXELDATA_164_default_0 = 300;

        public static readonly int PIXELDATA_165_default_0 = 301;

        public static readonly int PIXELDATA_166_default_0 = 302;

        public static readonly int PIXELDATA_167_default_0 = 303;

        public static readonly int PIXELDATA_168_default_0 = 304;

        public static readonly int PIXELDATA_169_default_0 = 305;

        public static readonly int PIXELDATA_170_default_0 = 306;

        public static readonly int PIXELDATA_171_default_0 = 307;

        public static readonly int PIXELDATA_172_default_0 = 308;

        public static readonly int PIXELDATA_173_default_0 = 309;

        public static readonly int PIXELDATA_174_default_0 = 310;

        public static readonly int PIXELDATA_175_default_0 = 311;

        public static readonly int PIXELDATA_176_default_0 = 312;

        public static readonly int PIXELDATA_177_default_0 = 313;

        public static readonly int PIXELDATA_178_default_0 = 314;

        public static readonly int PIXELDATA_179_default_0 = 315;

        public static readonly int PIXELDATA_180_default_0 = 316;

        public static readonly int PIXELDATA_181_default_0 = 317;

        public static readonly int PIXELDATA_182_default_0 = 318;

        public static readonly int PIXELDATA_183_default_0 = 319;

        public static readonly int PIXELDATA_184_default_0 = 320;

        public static readonly int PIXELDATA_185_default_0 = 321;

        public static readonly int PIXELDATA_186_default_0 = 322;

        public static readonly int PIXELDATA_187_default_0 = 323;

        public static readonly int PIXELDATA_188_default_0 = 324;

        public static readonly int PIXELDATA_189_default_0 = 325;

        public static readonly int PIXELDATA_190_default_0 = 326;

        public static readonly int PIXELDATA_191_default_0 = 327;

        public static readonly int PIXELDATA_192_default_0 = 328;

        public static readonly int PIXELDATA_193_default_0 = 329;

        public static readonly int PIXELDATA_194_default_0 = 330;

        public static readonly int PIXELDATA_195_default_0 = 331;

        public static readonly int PIXELDATA_196_default_0 = 332;

        public static readonly int PIXELDATA_197_default_0 = 333;

        public static readonly int PIXELDATA_198_default_0 = 334;

        public static readonly int PIXELDATA_199_default_0 = 335;

        public static readonly int PIXELDATA_200_default_0 = 336;

        public static readonly int PIXELDATA_201_default_0 = 337;

        public static readonly int PIXELDATA_202_default_0 = 338;

        public static readonly int PIXELDATA_203_default_0 = 339;

        public static readonly int PIXELDATA_204_default_0 = 340;

        public static readonly int PIXELDATA_205_default_0 = 341;

        public static readonly int PIXELDATA_206_default_0 = 342;

        /// <summary>
        /// The PIXELDATA_ block covers indices 0 to 281, 282 values in all. That is more than the
        /// 135 other non-negative small IDs combined (0 to 134 less 86 to 88, plus 10000 to 10002).
        /// </summary>
        public static readonly int PIXELDATA_207_default_0 = 343;

        public static readonly int PIXELDATA_208_default_0 = 344;

        public static readonly int PIXELDATA_209_default_0 = 345;

        public static readonly int PIXELDATA_210_default_0 = 346;

        public static readonly int PIXELDATA_211_default_0 = 347;

        public static readonly int PIXELDATA_212_default_0 = 348;

        public static readonly int PIXELDATA_213_default_0 = 349;

        public static readonly int PIXELDATA_214_default_0 = 350;

        public static readonly int PIXELDATA_215_default_0 = 351;

        public static readonly int PIXELDATA_216_default_0 = 352;

        public static readonly int PIXELDATA_217_default_0 = 353;

        public static readonly int PIXELDATA_218_default_0 = 354;

        public static readonly int PIXELDATA_219_default_0 = 355;

        public static readonly int PIXELDATA_220_default_0 = 356;

        public static readonly int PIXELDATA_221_default_0 = 357;

        public static readonly int PIXELDATA_222_default_0 = 358;

        public static readonly int PIXELDATA_223_default_0 = 359;

        public static readonly int PIXELDATA_224_default_0 = 360;

        public static readonly int PIXELDATA_225_default_0 = 361;

        public static readonly int PIXELDATA_226_default_0 = 362;

        public static readonly int PIXELDATA_227_default_0 = 363;

        public static readonly int PIXELDATA_228_default_0 = 364;

        public static readonly int PIXELDATA_229_default_0 = 365;

        public static readonly int PIXELDATA_230_default_0 = 366;

        public static readonly int PIXELDATA_231_default_0 = 367;

        public static readonly int PIXELDATA_232_default_0 = 368;

        public static readonly int PIXELDATA_233_default_0 = 369;

        public static readonly int PIXELDATA_234_default_0 = 370;

        public static readonly int PIXELDATA_235_default_0 = 371;

        public static readonly int PIXELDATA_236_default_0 = 372;

        public static readonly int PIXELDATA_237_default_0 = 373;

        public static readonly int PIXELDATA_238_default_0 = 374;

        public static readonly int PIXELDATA_239_default_0 = 375;

        public static readonly int PIXELDATA_240_default_0 = 376;

        public static readonly int PIXELDATA_241_default_0 = 377;

        public static readonly int PIXELDATA_242_default_0 = 378;

        public static readonly int PIXELDATA_243_default_0 = 379;

        public static readonly int PIXELDATA_244_default_0 = 380;

        public static readonly int PIXELDATA_245_default_0 = 381;

        public static readonly int PIXELDATA_246_default_0 = 382;

        public static readonly int PIXELDATA_247_default_0 = 383;

        public static readonly int PIXELDATA_248_default_0 = 384;

        public static readonly int PIXELDATA_249_default_0 = 385;

        public static readonly int PIXELDATA_250_default_0 = 386;

        public static readonly int PIXELDATA_251_default_0 = 387;

        public static readonly int PIXELDATA_252_default_0 = 388;

        public static readonly int PIXELDATA_253_default_0 = 389;

        public static readonly int PIXELDATA_254_default_0 = 390;

        public static readonly int PIXELDATA_255_default_0 = 391;

        public static readonly int PIXELDATA_256_default_0 = 392;

        public static readonly int PIXELDATA_257_default_0 = 393;

        public static readonly int PIXELDATA_258_default_0 = 394;

        public static readonly int PIXELDATA_259_default_0 = 395;

        public static readonly int PIXELDATA_260_default_0 = 396;

        public static readonly int PIXELDATA_261_default_0 = 397;

        public static readonly int PIXELDATA_262_default_0 = 398;

        public static readonly int PIXELDATA_263_default_0 = 399;

        public static readonly int PIXELDATA_264_default_0 = 400;

        public static readonly int PIXELDATA_265_default_0 = 401;

        public static readonly int PIXELDATA_266_default_0 = 402;

        public static readonly int PIXELDATA_267_default_0 = 403;

        public static readonly int PIXELDATA_268_default_0 = 404;

        public static readonly int PIXELDATA_269_default_0 = 405;

        public static readonly int PIXELDATA_270_default_0 = 406;

        public static readonly int PIXELDATA_271_default_0 = 407;

        public static readonly int PIXELDATA_272_default_0 = 408;

        public static readonly int PIXELDATA_273_default_0 = 409;

        public static readonly int PIXELDATA_274_default_0 = 410;

        public static readonly int PIXELDATA_275_default_0 = 411;

        public static readonly int PIXELDATA_276_default_0 = 412;

        public static readonly int PIXELDATA_277_default_0 = 413;

        public static readonly int PIXELDATA_278_default_0 = 414;

        public static readonly int PIXELDATA_279_default_0 = 415;

        public static readonly int PIXELDATA_280_default_0 = 416;

        /// <summary>
        /// The last PIXELDATA_ entry: 136 + 281 = 417. Apart from the FREE_ sound IDs at 10000 to
        /// 10002, this is the highest value in the small run.
        /// </summary>
        public static readonly int PIXELDATA_281_default_0 = 417;

        /// <summary>
        /// The highest ID in the struct, 65774 = 65536 + 238, one past the last main-menu animation
        /// at 65773. The high run thus holds 239 values from 65536 upward, each used by exactly one
        /// field.
        /// </summary>
        public static readonly int RID_SOFTKEYS = 65774;

        /// <summary>
        /// These are the last two fields that copy RID_INVALID. Like the others, they rely on
        /// RID_INVALID being declared earlier in the file; otherwise they would read the int
        /// default 0.
        /// </summary>
        public static readonly int PALETTE_IDS = RID_INVALID;

        public static readonly int RID_LOCALIZATION_MAPPING = RID_INVALID;

        // ID number of resources.
        public static readonly int NUMBER_OF_RESOURCES = 648;

        /// <summary>
        /// NUMBER_OF_RESOURCES above and this field are plain literals, 648 and 5, that nothing in
        /// the struct computes from the ID fields. Adding, removing or renumbering an entry leaves
        /// both unchanged unless they are edited by hand.
        /// </summary>
        public static readonly int NUMBER_OF_IMAGES = 5;
    }
}
