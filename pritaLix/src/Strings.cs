/*
 * Exposes each localized text entry of the embedded resource set "pritaLix.Strings" as a static
 * string property, so callers write Strings.TID_GEN_PLAY instead of passing key literals around.
 * Every property goes through one shared ResourceManager, which is created on first use and bound
 * to this class's assembly, and each passes the shared resourceCulture to GetString. Setting
 * Culture once therefore redirects every later read. Nothing is cached here except the manager
 * itself, so each property read is a fresh lookup, and a culture change shows up on the next read.
 * A key that no culture in the fallback chain defines comes back as null rather than throwing.
 */
namespace pritaLix {
    /// <summary>
    /// DebuggerNonUserCode makes a debugger with Just My Code enabled step over these members, so
    /// when a string comes back wrong or null, set the breakpoint in the calling code rather than
    /// inside a property here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        /// <summary>
        /// Holds the one manager for this resource set after the ResourceManager getter has built
        /// it. It is null until the first read of that getter or of any text property, since every
        /// property goes through that getter. Other code should use the property, never this field
        /// directly, because the field may still be null.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture handed to every GetString call. It starts null, which ResourceManager treats as
        /// the calling thread's CurrentUICulture, so by default text follows the UI culture of
        /// whichever thread reads it. Because the field is static, one assignment through Culture
        /// changes the result of every property for all callers in the process.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and empty, and every member is static, so no instance is
        /// ever needed. The suppression attribute silences the analyzer rule about private code
        /// that is never called, which this constructor would otherwise trigger.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        /// Public but marked EditorBrowsableState.Advanced, so it stays out of ordinary completion
        /// lists. It still lets other code call GetString on the same manager with keys that have
        /// no property below, and with the same culture rules, as long as it passes Culture in
        /// explicitly.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Lazy creation: the first caller finds the field null and builds the manager, and
                // later callers reuse it. ReferenceEquals is used so the test is a plain reference
                // comparison that no overloaded equality operator can change.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the embedded resource:
                    // namespace plus file name, without culture or extension. For a culture such
                    // as "de", the manager looks for a satellite assembly holding
                    // pritaLix.Strings.de.resources. If the name or assembly is wrong, this
                    // construction still succeeds, but the first GetString that finds no resource
                    // set throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("pritaLix.Strings", typeof(Strings).Assembly);
                    // Building into a local first and then storing means the field only ever
                    // receives a fully constructed manager, never a partly initialized one.
                    resourceMan = temp;
                }
                // Every text property below reads through this return value, so the manager is
                // created before the first key lookup, whichever property triggers it.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Same Advanced visibility as ResourceManager. This is the one switch that changes which
        /// translation every property below returns, without touching the thread's UI culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns exactly what was last assigned, or null if nothing was. A null result
                // means "follow the thread's UI culture", not "no culture", so callers comparing
                // against a specific CultureInfo must treat null as a separate case.
                return resourceCulture;
            }
            set {
                // The value is stored without validation, so any CultureInfo is accepted,
                // including InvariantCulture, which resolves directly to the neutral resources.
                // Assigning null restores the default of following CurrentUICulture. Example: with
                // fr-CA set, reading TID_GEN_PLAY tries fr-CA, then fr, then the neutral set, and
                // returns the first hit. Strings that callers already read keep their old text, so
                // they must be read again after a change.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// First of the achievement keys. Each numbered key pairs with an _INFO key of the same
        /// stem. Properties are ordered by key with digits compared as text, so _10 through _27
        /// come before _4, and _45 to _50 sit between _4 and _5. The numbers also skip values:
        /// there is no _2, _3, _25 or _28 to _44. Code must not build these keys from a contiguous
        /// numeric range.
        /// </summary>
        public static string TID_ACHIEVEMENT_1 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Detail partner of TID_ACHIEVEMENT_1. Nothing in this class ties the two together; they
        /// match only by sharing a stem. Renaming one resource entry without the other puts the
        /// pair out of step, and the renamed side then returns null.
        /// </summary>
        public static string TID_ACHIEVEMENT_1_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_1_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// ResourceManager matches keys case-sensitively unless its IgnoreCase property is turned
        /// on, and it is off by default. The literal here must therefore match the resource entry's
        /// letter case exactly, or the lookup finds nothing.
        /// </summary>
        public static string TID_ACHIEVEMENT_10 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_10", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every _INFO key, this resolves independently of its title. If a satellite culture
        /// translates TID_ACHIEVEMENT_10 but not this entry, fallback is per key, so the title
        /// comes back translated while this text comes from the parent or neutral culture.
        /// </summary>
        public static string TID_ACHIEVEMENT_10_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_10_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_11 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_11", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_11_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_11_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_12 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_12", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_12_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_12_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString throws InvalidOperationException if the entry under this name is not a string,
        /// for example if it was stored as a file or binary resource. Each property here assumes a
        /// plain string entry.
        /// </summary>
        public static string TID_ACHIEVEMENT_13 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_13", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_13_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_13_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_14 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_14", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_14_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_14_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_15 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_15", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_15_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_15_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_16 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_16", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_16_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_16_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// 16A and 16B share the stem 16 plus a letter suffix. They are entries separate from
        /// TID_ACHIEVEMENT_16, each with its own _INFO, and a lookup of TID_ACHIEVEMENT_16 never
        /// falls back to either of them.
        /// </summary>
        public static string TID_ACHIEVEMENT_16A {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_16A", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_16A_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_16A_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// Second lettered variant. Its position after 16A and before 17 comes from the textual key
        /// ordering, not from any numbering rule.
        /// </summary>
        public static string TID_ACHIEVEMENT_16B {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_16B", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_16B_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_16B_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_17 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_17", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_17_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_17_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_18 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_18", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_18_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_18_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_19 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_19", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_19_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_19_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// _20 comes directly after _19_INFO. From here the two-digit keys run unbroken to _24.
        /// </summary>
        public static string TID_ACHIEVEMENT_20 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_20", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_20_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_20_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_21 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_21", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_21_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_21_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_22 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_22", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_22_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_22_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_23 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_23", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_23_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_23_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_24 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_24", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_24_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_24_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// The sequence jumps from 24 to 26. No property exists for 25, and
        /// GetString("TID_ACHIEVEMENT_25") returns null unless the resource file defines that
        /// entry.
        /// </summary>
        public static string TID_ACHIEVEMENT_26 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_26", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_26_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_26_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_27 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_27", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_27_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_27_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// Placed after _27 only because the keys are ordered as text. Single-digit achievements 4
        /// to 9 appear here and below, each still paired with an _INFO key.
        /// </summary>
        public static string TID_ACHIEVEMENT_4 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_4", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_4_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_4_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// The 40s block starts at 45 and runs to 49, with _50 after _5. Under textual ordering
        /// these sit between _4 and _6 rather than after _27.
        /// </summary>
        public static string TID_ACHIEVEMENT_45 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_45", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_45_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_45_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_46 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_46", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_46_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_46_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_47 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_47", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_47_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_47_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_48 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_48", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_48_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_48_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_49 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_49", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_49_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_49_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_5 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_5", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_5_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_5_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// _50 sorts after _5_INFO and before _6 because the comparison is by text. It is the
        /// highest achievement number with a property here.
        /// </summary>
        public static string TID_ACHIEVEMENT_50 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_50", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_50_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_50_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_6 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_6", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_6_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_6_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_7 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_7", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_7_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_7_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_8 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_8", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_8_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_8_INFO", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_9 {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_9", resourceCulture);
            }
        }
        
        public static string TID_ACHIEVEMENT_9_INFO {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_9_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the only achievement key without a number, and the only one with no _INFO
        /// partner in this class. Code that builds an _INFO key by adding a suffix would get null
        /// for this one.
        /// </summary>
        public static string TID_ACHIEVEMENT_TUTORIAL {
            get {
                return ResourceManager.GetString("TID_ACHIEVEMENT_TUTORIAL", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_AI_ keys combine a mode word (CLASSIC, FREE, REVOLUTION, TIME_ATTACK) with a moment
        /// word such as INTRO or GAMEOVER. The same moment word under different modes is a distinct
        /// entry, so a REVOLUTION read never returns CLASSIC text, even through fallback.
        /// </summary>
        public static string TID_AI_CLASSIC_BEFORE_BOSS {
            get {
                return ResourceManager.GetString("TID_AI_CLASSIC_BEFORE_BOSS", resourceCulture);
            }
        }
        
        public static string TID_AI_CLASSIC_CONTINUE_FROM_MENU {
            get {
                return ResourceManager.GetString("TID_AI_CLASSIC_CONTINUE_FROM_MENU", resourceCulture);
            }
        }
        
        public static string TID_AI_CLASSIC_GAMEOVER {
            get {
                return ResourceManager.GetString("TID_AI_CLASSIC_GAMEOVER", resourceCulture);
            }
        }
        
        /// <summary>
        /// CLASSIC is the only mode with a GAMEWON key among the AI entries shown. A REVOLUTION or
        /// TIME_ATTACK equivalent would have to be added as a new resource entry and property.
        /// </summary>
        public static string TID_AI_CLASSIC_GAMEWON {
            get {
                return ResourceManager.GetString("TID_AI_CLASSIC_GAMEWON", resourceCulture);
            }
        }
        
        public static string TID_AI_CLASSIC_INTRO {
            get {
                return ResourceManager.GetString("TID_AI_CLASSIC_INTRO", resourceCulture);
            }
        }
        
        /// <summary>
        /// The FREE entries cover an intro for CLASSIC and one for REVOLUTION, plus one shared
        /// GAMEOVER. They have no counterpart for GAMEWON, BEFORE_BOSS or CONTINUE_FROM_MENU.
        /// </summary>
        public static string TID_AI_FREE_CLASSIC_INTRO {
            get {
                return ResourceManager.GetString("TID_AI_FREE_CLASSIC_INTRO", resourceCulture);
            }
        }
        
        public static string TID_AI_FREE_GAMEOVER {
            get {
                return ResourceManager.GetString("TID_AI_FREE_GAMEOVER", resourceCulture);
            }
        }
        
        public static string TID_AI_FREE_REVOLUTION_INTRO {
            get {
                return ResourceManager.GetString("TID_AI_FREE_REVOLUTION_INTRO", resourceCulture);
            }
        }
        
        /// <summary>
        /// The GAMEOVER quote numbers are sparse: 2, 3, 6, 7, 15 to 17, 20 to 28, 33, 35, 36, 41 to
        /// 43, 48, 49, 54, 55, 57, 58, 60 and 64, thirty keys in all. Code that builds one of these
        /// keys from a number must draw from this set; any other number gives null from GetString.
        /// </summary>
        public static string TID_AI_GAMEOVER_QUOTE_15 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_15", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_16 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_16", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_17 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_17", resourceCulture);
            }
        }
        
        /// <summary>
        /// Textual ordering puts _2 after _17 and before _20. The single-digit quotes _3, _6 and _7
        /// are placed the same way further down, so read the list by key text, not by number.
        /// </summary>
        public static string TID_AI_GAMEOVER_QUOTE_2 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_2", resourceCulture);
            }
        }

        public static string TID_AI_GAMEOVER_QUOTE_20 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_20", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_21 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_21", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_22 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_22", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_23 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_23", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_24 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_24", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_25 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_25", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_26 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_26", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_27 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_27", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_28 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_28", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_3 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The run jumps from 28 to 33, with no 29 to 32. The gaps that follow (34, 37 to 40 and
        /// others) mean adjacent properties do not imply adjacent numbers.
        /// </summary>
        public static string TID_AI_GAMEOVER_QUOTE_33 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_33", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_35 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_35", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_36 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_36", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_41 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_41", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_42 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_42", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_43 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_43", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_48 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_48", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_49 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_49", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_54 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_54", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_55 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_55", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_57 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_57", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_58 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_58", resourceCulture);
            }
        }
        
        /// <summary>
        /// _6 sits after _58 and before _60 in textual order, and _7 after _64. This is the last of
        /// the GAMEOVER quotes.
        /// </summary>
        public static string TID_AI_GAMEOVER_QUOTE_6 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_6", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_60 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_60", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_64 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_64", resourceCulture);
            }
        }
        
        public static string TID_AI_GAMEOVER_QUOTE_7 {
            get {
                return ResourceManager.GetString("TID_AI_GAMEOVER_QUOTE_7", resourceCulture);
            }
        }
        
        /// <summary>
        /// GENERAL quotes are numbered on their own: 6, 8, 9, 11, 12, 14, 15, 18, 19, 24, 26, 28,
        /// 30, 37, 39, 41 to 44, 46, 47, 49 to 51, 56 to 58, 60, 68 and 73. Several numbers, such
        /// as 15, 24 and 26, also exist as GAMEOVER quotes, but those are different entries with
        /// independent text.
        /// </summary>
        public static string TID_AI_GENERAL_QUOTE_11 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_11", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_12 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_12", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_14 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_14", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_AI_GENERAL_QUOTE_15 and TID_AI_GAMEOVER_QUOTE_15 differ only in the family word.
        /// Swapping one literal for the other compiles and runs, but returns text from the other
        /// family.
        /// </summary>
        public static string TID_AI_GENERAL_QUOTE_15 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_15", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_18 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_18", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_19 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_19", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_24 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_24", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_26 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_26", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_28 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_28", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_30 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_30", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_37 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_37", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_39 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_39", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_41 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_41", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_42 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_42", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_43 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_43", resourceCulture);
            }
        }
        
        /// <summary>
        /// Part of the unbroken 41 to 44 run, one of the few stretches in this family where
        /// consecutive numbers all have properties.
        /// </summary>
        public static string TID_AI_GENERAL_QUOTE_44 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_44", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_46 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_46", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_47 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_47", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_49 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_49", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_50 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_50", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_51 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_51", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_56 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_56", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_57 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_57", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_58 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_58", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_6 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_6", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_60 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_60", resourceCulture);
            }
        }
        
        /// <summary>
        /// 68 and 73 are the two highest GENERAL quote numbers. Nothing between 60 and 68 or
        /// between 68 and 73 has a property.
        /// </summary>
        public static string TID_AI_GENERAL_QUOTE_68 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_68", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_73 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_73", resourceCulture);
            }
        }
        
        /// <summary>
        /// _8 and _9 come after _73 under textual ordering, so they close the GENERAL quote family
        /// even though they are numerically the smallest except _6.
        /// </summary>
        public static string TID_AI_GENERAL_QUOTE_8 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_8", resourceCulture);
            }
        }
        
        public static string TID_AI_GENERAL_QUOTE_9 {
            get {
                return ResourceManager.GetString("TID_AI_GENERAL_QUOTE_9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The REVOLUTION entries include IN_BETWEEN, which has no CLASSIC or FREE equivalent among
        /// these keys, and CONTINUE_FROM_MENU, which matches the CLASSIC key of the same suffix.
        /// </summary>
        public static string TID_AI_REVOLUTION_CONTINUE_FROM_MENU {
            get {
                return ResourceManager.GetString("TID_AI_REVOLUTION_CONTINUE_FROM_MENU", resourceCulture);
            }
        }
        
        public static string TID_AI_REVOLUTION_GAMEOVER {
            get {
                return ResourceManager.GetString("TID_AI_REVOLUTION_GAMEOVER", resourceCulture);
            }
        }
        
        public static string TID_AI_REVOLUTION_IN_BETWEEN {
            get {
                return ResourceManager.GetString("TID_AI_REVOLUTION_IN_BETWEEN", resourceCulture);
            }
        }
        
        public static string TID_AI_REVOLUTION_INTRO {
            get {
                return ResourceManager.GetString("TID_AI_REVOLUTION_INTRO", resourceCulture);
            }
        }
        
        /// <summary>
        /// SK keys appear under both TID_AI_ and TID_GEN_; for example TID_AI_SK_CONTINUE and
        /// TID_GEN_SK_CONTINUE are separate entries. Fixing a translation in one does not change
        /// the other.
        /// </summary>
        public static string TID_AI_SK_CONTINUE {
            get {
                return ResourceManager.GetString("TID_AI_SK_CONTINUE", resourceCulture);
            }
        }
        
        public static string TID_AI_SK_NEW_GAME {
            get {
                return ResourceManager.GetString("TID_AI_SK_NEW_GAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// TIME_ATTACK has only GAMEOVER and INTRO under TID_AI_. Related text lives under the
        /// TID_TIME_ATTACK_ and TID_LOCKED_TIME_ATTACK keys further down, which are separate
        /// entries.
        /// </summary>
        public static string TID_AI_TIME_ATTACK_GAMEOVER {
            get {
                return ResourceManager.GetString("TID_AI_TIME_ATTACK_GAMEOVER", resourceCulture);
            }
        }
        
        public static string TID_AI_TIME_ATTACK_INTRO {
            get {
                return ResourceManager.GetString("TID_AI_TIME_ATTACK_INTRO", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TID_FREE_ keys form their own prefix group, separate from TID_AI_FREE_. Reading a
        /// TID_FREE_ property never returns a TID_AI_FREE_ entry.
        /// </summary>
        public static string TID_FREE_CHOCOLATE_CLUB_CONFIRMATION {
            get {
                return ResourceManager.GetString("TID_FREE_CHOCOLATE_CLUB_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string TID_FREE_GET_PREMIUM {
            get {
                return ResourceManager.GetString("TID_FREE_GET_PREMIUM", resourceCulture);
            }
        }
        
        public static string TID_FREE_MENU_TOUCH_TO_CONTINUE {
            get {
                return ResourceManager.GetString("TID_FREE_MENU_TOUCH_TO_CONTINUE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, this returns null rather than an empty string when no culture
        /// defines the key. Callers that concatenate or measure the text should allow for a null
        /// result.
        /// </summary>
        public static string TID_FREE_PLAY_LOCKED {
            get {
                return ResourceManager.GetString("TID_FREE_PLAY_LOCKED", resourceCulture);
            }
        }
        
        public static string TID_FREE_UNLOCK_REVOLUTION {
            get {
                return ResourceManager.GetString("TID_FREE_UNLOCK_REVOLUTION", resourceCulture);
            }
        }
        
        public static string TID_FREE_WHAT_IS_PREMIUM {
            get {
                return ResourceManager.GetString("TID_FREE_WHAT_IS_PREMIUM", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TID_GAME_ group is small: a high score table label, a title and two tutorial keys.
        /// It is distinct from the larger TID_GEN_ and TID_MENU_ groups that follow.
        /// </summary>
        public static string TID_GAME_HIGH_SCORE_TABLE {
            get {
                return ResourceManager.GetString("TID_GAME_HIGH_SCORE_TABLE", resourceCulture);
            }
        }
        
        public static string TID_GAME_TITLE {
            get {
                return ResourceManager.GetString("TID_GAME_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_GAME_USE_TUTORIAL_TEXT and TID_GAME_USE_TUTORIALS differ only in suffix and sort
        /// next to each other here. Confusing the two literals still yields valid, but different,
        /// text.
        /// </summary>
        public static string TID_GAME_USE_TUTORIAL_TEXT {
            get {
                return ResourceManager.GetString("TID_GAME_USE_TUTORIAL_TEXT", resourceCulture);
            }
        }
        
        public static string TID_GAME_USE_TUTORIALS {
            get {
                return ResourceManager.GetString("TID_GAME_USE_TUTORIALS", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_GEN_ABOUT_TEXT, TID_GEN_ABOUT_TEXT_2, TID_GEN_ABOUT_TEXT_FREE_TRIAL and
        /// TID_MENU_ABOUT_TEXT_TRIAL further down are four independent keys. Nothing here chooses
        /// between them; each property returns only its own entry.
        /// </summary>
        public static string TID_GEN_ABOUT {
            get {
                return ResourceManager.GetString("TID_GEN_ABOUT", resourceCulture);
            }
        }
        
        public static string TID_GEN_ABOUT_TEXT {
            get {
                return ResourceManager.GetString("TID_GEN_ABOUT_TEXT", resourceCulture);
            }
        }
        
        public static string TID_GEN_ABOUT_TEXT_2 {
            get {
                return ResourceManager.GetString("TID_GEN_ABOUT_TEXT_2", resourceCulture);
            }
        }
        
        public static string TID_GEN_ABOUT_TEXT_FREE_TRIAL {
            get {
                return ResourceManager.GetString("TID_GEN_ABOUT_TEXT_FREE_TRIAL", resourceCulture);
            }
        }
        
        /// <summary>
        /// Short label for a ball item. The matching POWERUP key spells its stem differently
        /// (TID_GEN_POWERUP_BIGBALL, with no underscore), so deriving one key from the other by
        /// inserting POWERUP_ fails for this pair.
        /// </summary>
        public static string TID_GEN_BIG_BALL {
            get {
                return ResourceManager.GetString("TID_GEN_BIG_BALL", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here the two forms line up: TID_GEN_BIG_PADDLE and TID_GEN_POWERUP_BIG_PADDLE share the
        /// stem BIG_PADDLE. Some pairs share their stem and others do not, so each must be checked.
        /// </summary>
        public static string TID_GEN_BIG_PADDLE {
            get {
                return ResourceManager.GetString("TID_GEN_BIG_PADDLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The label key TID_GEN_BONUS has no POWERUP counterpart. The related tutorial keys are
        /// TID_GEN_TUTORIAL_BONUS_BRICK and TID_GEN_TUTORIAL_BONUSLEVEL, which differ in their own
        /// underscore use.
        /// </summary>
        public static string TID_GEN_BONUS {
            get {
                return ResourceManager.GetString("TID_GEN_BONUS", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bosses are numbered 1 to 7 with no gaps, each with a _DESC partner. Unlike the
        /// achievement numbers, these stay in numeric order because every number is a single digit.
        /// </summary>
        public static string TID_GEN_BOSS1 {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS1", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS1_DESC {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS1_DESC", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS2 {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS2", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS2_DESC {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS2_DESC", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS3 {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS3", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS3_DESC {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS3_DESC", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS4 {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS4", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS4_DESC {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS4_DESC", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS5 {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS5", resourceCulture);
            }
        }
        
        /// <summary>
        /// BOSS5_DESC resolves on its own like every _DESC key. A satellite that translates the
        /// name but not the description gives mixed-language output through per-key fallback.
        /// </summary>
        public static string TID_GEN_BOSS5_DESC {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS5_DESC", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS6 {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS6", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS6_DESC {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS6_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        /// BOSS7 and its _DESC are the highest boss keys. A BOSS8 would need both a resource entry
        /// and a new property, since nothing here generates the key from a number.
        /// </summary>
        public static string TID_GEN_BOSS7 {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS7", resourceCulture);
            }
        }
        
        public static string TID_GEN_BOSS7_DESC {
            get {
                return ResourceManager.GetString("TID_GEN_BOSS7_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        /// A plain label lookup. Any condition under which it is shown lies outside this class,
        /// which only returns the text.
        /// </summary>
        public static string TID_GEN_CHEATS_ENABLED {
            get {
                return ResourceManager.GetString("TID_GEN_CHEATS_ENABLED", resourceCulture);
            }
        }
        
        public static string TID_GEN_CONTINUE {
            get {
                return ResourceManager.GetString("TID_GEN_CONTINUE", resourceCulture);
            }
        }
        
        public static string TID_GEN_CONTROLS {
            get {
                return ResourceManager.GetString("TID_GEN_CONTROLS", resourceCulture);
            }
        }
        
        public static string TID_GEN_DISCLAIMER {
            get {
                return ResourceManager.GetString("TID_GEN_DISCLAIMER", resourceCulture);
            }
        }
        
        /// <summary>
        /// The label key DOUBLE pairs with TID_GEN_POWERUP_DOUBLE_SCORE, whose stem carries an
        /// extra _SCORE. TID_GEN_QUAD and TID_GEN_POWERUP_QUAD_SCORE follow the same pattern.
        /// </summary>
        public static string TID_GEN_DOUBLE {
            get {
                return ResourceManager.GetString("TID_GEN_DOUBLE", resourceCulture);
            }
        }
        
        public static string TID_GEN_ENABLE_SOUNDS {
            get {
                return ResourceManager.GetString("TID_GEN_ENABLE_SOUNDS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The EPILEPSY_TEXT and EPILEPSY_WARNING keys under TID_GEN_ are entries distinct from
        /// TID_MENU_EPILEPSY_HEADER and TID_MENU_EPILEPSY_WARNING. The two WARNING keys share a
        /// suffix but are separate lookups.
        /// </summary>
        public static string TID_GEN_EPILEPSY_TEXT {
            get {
                return ResourceManager.GetString("TID_GEN_EPILEPSY_TEXT", resourceCulture);
            }
        }
        
        public static string TID_GEN_EPILEPSY_WARNING {
            get {
                return ResourceManager.GetString("TID_GEN_EPILEPSY_WARNING", resourceCulture);
            }
        }
        
        public static string TID_GEN_EXIT_CONFIRMATION {
            get {
                return ResourceManager.GetString("TID_GEN_EXIT_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string TID_GEN_EXTRA_LIFE {
            get {
                return ResourceManager.GetString("TID_GEN_EXTRA_LIFE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The label FAST_BALL and the key TID_GEN_POWERUP_BALL_FAST use the same two words in
        /// reverse order; TID_GEN_SLOW_BALL and TID_GEN_POWERUP_BALL_SLOW do the same. Key names
        /// cannot be derived mechanically across these two groups.
        /// </summary>
        public static string TID_GEN_FAST_BALL {
            get {
                return ResourceManager.GetString("TID_GEN_FAST_BALL", resourceCulture);
            }
        }
        
        /// <summary>
        /// The FREE_ tutorial objective key is separate from TID_GEN_TUTORIAL_OBJECTIVES_CLASSIC
        /// further down. Each resolves its own entry with no fallback between them.
        /// </summary>
        public static string TID_GEN_FREE_TUTORIAL_OBJECTIVES_CLASSIC {
            get {
                return ResourceManager.GetString("TID_GEN_FREE_TUTORIAL_OBJECTIVES_CLASSIC", resourceCulture);
            }
        }
        
        public static string TID_GEN_GAME_RULES {
            get {
                return ResourceManager.GetString("TID_GEN_GAME_RULES", resourceCulture);
            }
        }
        
        /// <summary>
        /// GRENADE is one of the label keys whose stem matches its POWERUP partner exactly
        /// (TID_GEN_POWERUP_GRENADE). GUNS, JUMP, LASER, MAGNET, MINE, MIXUP, MULTIBALL, NUKE,
        /// ROCKET, SMARTBOMB, UNSTOPPABLE and VISIONTWIST match the same way.
        /// </summary>
        public static string TID_GEN_GRENADE {
            get {
                return ResourceManager.GetString("TID_GEN_GRENADE", resourceCulture);
            }
        }
        
        public static string TID_GEN_GUNS {
            get {
                return ResourceManager.GetString("TID_GEN_GUNS", resourceCulture);
            }
        }
        
        public static string TID_GEN_HINTS {
            get {
                return ResourceManager.GetString("TID_GEN_HINTS", resourceCulture);
            }
        }
        
        public static string TID_GEN_INSTRUCTIONS {
            get {
                return ResourceManager.GetString("TID_GEN_INSTRUCTIONS", resourceCulture);
            }
        }
        
        public static string TID_GEN_JUMP {
            get {
                return ResourceManager.GetString("TID_GEN_JUMP", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_GEN_LANGUAGE is distinct from TID_MENU_LANGUAGE and from the TID_LANGUAGE_CODE and
        /// TID_LANGUAGE_NAME keys further down. All four resolve under the same Culture, so they
        /// change together when it is set.
        /// </summary>
        public static string TID_GEN_LANGUAGE {
            get {
                return ResourceManager.GetString("TID_GEN_LANGUAGE", resourceCulture);
            }
        }
        
        public static string TID_GEN_LASER {
            get {
                return ResourceManager.GetString("TID_GEN_LASER", resourceCulture);
            }
        }
        
        public static string TID_GEN_MAGNET {
            get {
                return ResourceManager.GetString("TID_GEN_MAGNET", resourceCulture);
            }
        }
        
        public static string TID_GEN_MINE {
            get {
                return ResourceManager.GetString("TID_GEN_MINE", resourceCulture);
            }
        }
        
        public static string TID_GEN_MIXUP {
            get {
                return ResourceManager.GetString("TID_GEN_MIXUP", resourceCulture);
            }
        }
        
        public static string TID_GEN_MULTIBALL {
            get {
                return ResourceManager.GetString("TID_GEN_MULTIBALL", resourceCulture);
            }
        }
        
        public static string TID_GEN_MUSIC {
            get {
                return ResourceManager.GetString("TID_GEN_MUSIC", resourceCulture);
            }
        }
        
        public static string TID_GEN_NEW_GAME {
            get {
                return ResourceManager.GetString("TID_GEN_NEW_GAME", resourceCulture);
            }
        }
        
        public static string TID_GEN_NUKE {
            get {
                return ResourceManager.GetString("TID_GEN_NUKE", resourceCulture);
            }
        }
        
        /// <summary>
        /// OFF and ON are two separate lookups. A toggle display that reads both gets them from the
        /// same culture only if Culture does not change between the two reads.
        /// </summary>
        public static string TID_GEN_OFF {
            get {
                return ResourceManager.GetString("TID_GEN_OFF", resourceCulture);
            }
        }
        
        public static string TID_GEN_ON {
            get {
                return ResourceManager.GetString("TID_GEN_ON", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is distinct from TID_GEN_EXIT_CONFIRMATION above and from TID_MENU_REALLY_EXIT
        /// below. Three separate exit-related entries exist, and each property returns only its
        /// own.
        /// </summary>
        public static string TID_GEN_PAUSE_MENU_EXIT_CONFIRMATION {
            get {
                return ResourceManager.GetString("TID_GEN_PAUSE_MENU_EXIT_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string TID_GEN_PLAY {
            get {
                return ResourceManager.GetString("TID_GEN_PLAY", resourceCulture);
            }
        }
        
        public static string TID_GEN_PLEASE_CONFIRM {
            get {
                return ResourceManager.GetString("TID_GEN_PLEASE_CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        /// First of the POWERUP keys. Only the general key below has a _TITLE partner
        /// (TID_GEN_POWERUP_GENERAL_TITLE); the item keys have no title variants.
        /// </summary>
        public static string TID_GEN_POWERUP_BALL_FAST {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_BALL_FAST", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_BALL_SLOW {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_BALL_SLOW", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_BIG_PADDLE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_BIG_PADDLE", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_BIGBALL {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_BIGBALL", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_DOUBLE_SCORE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_DOUBLE_SCORE", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_EXTRA_LIFE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_EXTRA_LIFE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_GEN_POWERUP_GENERAL and TID_GEN_POWERUP_GENERAL_TITLE are a text-and-heading pair.
        /// They resolve independently, so a satellite can supply one and fall back for the other.
        /// </summary>
        public static string TID_GEN_POWERUP_GENERAL {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_GENERAL", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_GENERAL_TITLE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_GENERAL_TITLE", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_GRENADE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_GRENADE", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_GUNS {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_GUNS", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_JUMP {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_JUMP", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_LASER {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_LASER", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_MAGNET {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_MAGNET", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_MINE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_MINE", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_MIXUP {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_MIXUP", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_MULTIBALL {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_MULTIBALL", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_NUKE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_NUKE", resourceCulture);
            }
        }
        
        /// <summary>
        /// QUAD_SCORE has no label-key equivalent with the same stem: the label is TID_GEN_QUAD.
        /// RANDOM is the reverse case, where TID_GEN_RANDOM and TID_GEN_POWERUP_RANDOM do match.
        /// </summary>
        public static string TID_GEN_POWERUP_QUAD_SCORE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_QUAD_SCORE", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_RANDOM {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_RANDOM", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_ROCKET {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_ROCKET", resourceCulture);
            }
        }
        
        /// <summary>
        /// SMALL_PADDLE matches TID_GEN_SMALL_PADDLE exactly, like BIG_PADDLE. Only the ball and
        /// score keys break the pattern.
        /// </summary>
        public static string TID_GEN_POWERUP_SMALL_PADDLE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_SMALL_PADDLE", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_SMARTBOMB {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_SMARTBOMB", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_UNSTOPPABLE {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_UNSTOPPABLE", resourceCulture);
            }
        }
        
        public static string TID_GEN_POWERUP_VISIONTWIST {
            get {
                return ResourceManager.GetString("TID_GEN_POWERUP_VISIONTWIST", resourceCulture);
            }
        }
        
        public static string TID_GEN_QUAD {
            get {
                return ResourceManager.GetString("TID_GEN_QUAD", resourceCulture);
            }
        }
        
        public static string TID_GEN_RANDOM {
            get {
                return ResourceManager.GetString("TID_GEN_RANDOM", resourceCulture);
            }
        }
        
        /// <summary>
        /// RESET_GAME and RESET_GAME_CONFIRMATION are a label and prompt pair.
        /// TID_MENU_SETTINGS_RESET and its _CONFIRMATION further down form a second, unrelated
        /// pair.
        /// </summary>
        public static string TID_GEN_RESET_GAME {
            get {
                return ResourceManager.GetString("TID_GEN_RESET_GAME", resourceCulture);
            }
        }
        
        public static string TID_GEN_RESET_GAME_CONFIRMATION {
            get {
                return ResourceManager.GetString("TID_GEN_RESET_GAME_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string TID_GEN_ROCKET {
            get {
                return ResourceManager.GetString("TID_GEN_ROCKET", resourceCulture);
            }
        }
        
        public static string TID_GEN_SETTINGS {
            get {
                return ResourceManager.GetString("TID_GEN_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TID_GEN_SK_ group runs from BACK to YES, in alphabetical order. Each key is a single
        /// short entry, and CONTINUE here is a different key from TID_AI_SK_CONTINUE.
        /// </summary>
        public static string TID_GEN_SK_BACK {
            get {
                return ResourceManager.GetString("TID_GEN_SK_BACK", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_CANCEL {
            get {
                return ResourceManager.GetString("TID_GEN_SK_CANCEL", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_CHANGE {
            get {
                return ResourceManager.GetString("TID_GEN_SK_CHANGE", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_CONTINUE {
            get {
                return ResourceManager.GetString("TID_GEN_SK_CONTINUE", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_DONE {
            get {
                return ResourceManager.GetString("TID_GEN_SK_DONE", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_EDIT {
            get {
                return ResourceManager.GetString("TID_GEN_SK_EDIT", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_ERASE {
            get {
                return ResourceManager.GetString("TID_GEN_SK_ERASE", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_EXIT {
            get {
                return ResourceManager.GetString("TID_GEN_SK_EXIT", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_MENU {
            get {
                return ResourceManager.GetString("TID_GEN_SK_MENU", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_NEXT {
            get {
                return ResourceManager.GetString("TID_GEN_SK_NEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// NO and YES are separate lookups several properties apart in this list. A confirmation
        /// prompt needs both read under the same Culture to show one language.
        /// </summary>
        public static string TID_GEN_SK_NO {
            get {
                return ResourceManager.GetString("TID_GEN_SK_NO", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_OK {
            get {
                return ResourceManager.GetString("TID_GEN_SK_OK", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_PAUSE {
            get {
                return ResourceManager.GetString("TID_GEN_SK_PAUSE", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_REGISTER {
            get {
                return ResourceManager.GetString("TID_GEN_SK_REGISTER", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_SELECT {
            get {
                return ResourceManager.GetString("TID_GEN_SK_SELECT", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_SEND {
            get {
                return ResourceManager.GetString("TID_GEN_SK_SEND", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_SKIP {
            get {
                return ResourceManager.GetString("TID_GEN_SK_SKIP", resourceCulture);
            }
        }
        
        public static string TID_GEN_SK_YES {
            get {
                return ResourceManager.GetString("TID_GEN_SK_YES", resourceCulture);
            }
        }
        
        public static string TID_GEN_SLOW_BALL {
            get {
                return ResourceManager.GetString("TID_GEN_SLOW_BALL", resourceCulture);
            }
        }
        
        public static string TID_GEN_SMALL_PADDLE {
            get {
                return ResourceManager.GetString("TID_GEN_SMALL_PADDLE", resourceCulture);
            }
        }
        
        public static string TID_GEN_SMARTBOMB {
            get {
                return ResourceManager.GetString("TID_GEN_SMARTBOMB", resourceCulture);
            }
        }
        
        public static string TID_GEN_SOUND {
            get {
                return ResourceManager.GetString("TID_GEN_SOUND", resourceCulture);
            }
        }
        
        public static string TID_GEN_SOUND_EFFECTS {
            get {
                return ResourceManager.GetString("TID_GEN_SOUND_EFFECTS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TUTORIAL keys under TID_GEN_ have no numbering. Each names its own topic, so adding
        /// a topic means adding a resource entry and a matching property.
        /// </summary>
        public static string TID_GEN_TUTORIAL_BALL_LAUNCH {
            get {
                return ResourceManager.GetString("TID_GEN_TUTORIAL_BALL_LAUNCH", resourceCulture);
            }
        }
        
        public static string TID_GEN_TUTORIAL_BONUS_BRICK {
            get {
                return ResourceManager.GetString("TID_GEN_TUTORIAL_BONUS_BRICK", resourceCulture);
            }
        }
        
        public static string TID_GEN_TUTORIAL_BONUSLEVEL {
            get {
                return ResourceManager.GetString("TID_GEN_TUTORIAL_BONUSLEVEL", resourceCulture);
            }
        }
        
        public static string TID_GEN_TUTORIAL_KEY {
            get {
                return ResourceManager.GetString("TID_GEN_TUTORIAL_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_GEN_TUTORIAL_OBJECTIVES_CLASSIC and TID_GEN_TUTORIAL_OBJECTIVES_ULTIMATE differ only
        /// in their final word. TID_MENU_CLASSIC and TID_MENU_ULTIMATE below use the same two
        /// words.
        /// </summary>
        public static string TID_GEN_TUTORIAL_OBJECTIVES_CLASSIC {
            get {
                return ResourceManager.GetString("TID_GEN_TUTORIAL_OBJECTIVES_CLASSIC", resourceCulture);
            }
        }
        
        public static string TID_GEN_TUTORIAL_OBJECTIVES_ULTIMATE {
            get {
                return ResourceManager.GetString("TID_GEN_TUTORIAL_OBJECTIVES_ULTIMATE", resourceCulture);
            }
        }
        
        public static string TID_GEN_TUTORIAL_PADDLE_MOVEMENT {
            get {
                return ResourceManager.GetString("TID_GEN_TUTORIAL_PADDLE_MOVEMENT", resourceCulture);
            }
        }
        
        public static string TID_GEN_TUTORIAL_PAUSING {
            get {
                return ResourceManager.GetString("TID_GEN_TUTORIAL_PAUSING", resourceCulture);
            }
        }
        
        public static string TID_GEN_TUTORIAL_USING_POWERUPS {
            get {
                return ResourceManager.GetString("TID_GEN_TUTORIAL_USING_POWERUPS", resourceCulture);
            }
        }
        
        public static string TID_GEN_UNSTOPPABLE {
            get {
                return ResourceManager.GetString("TID_GEN_UNSTOPPABLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// VIBRATION is a separate key from the sound and music keys (TID_GEN_SOUND, TID_GEN_MUSIC,
        /// TID_GEN_SOUND_EFFECTS, TID_GEN_VOLUME). Each setting label resolves on its own.
        /// </summary>
        public static string TID_GEN_VIBRATION {
            get {
                return ResourceManager.GetString("TID_GEN_VIBRATION", resourceCulture);
            }
        }
        
        public static string TID_GEN_VISIONTWIST {
            get {
                return ResourceManager.GetString("TID_GEN_VISIONTWIST", resourceCulture);
            }
        }
        
        public static string TID_GEN_VOLUME {
            get {
                return ResourceManager.GetString("TID_GEN_VOLUME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TID_GMG_ group holds confirmation, error, title and multi-link confirmation keys.
        /// Its two confirmation keys are distinct and are never substituted for each other.
        /// </summary>
        public static string TID_GMG_CONFIRMATION {
            get {
                return ResourceManager.GetString("TID_GMG_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string TID_GMG_ERROR {
            get {
                return ResourceManager.GetString("TID_GMG_ERROR", resourceCulture);
            }
        }
        
        public static string TID_GMG_GET_MORE_GAMES {
            get {
                return ResourceManager.GetString("TID_GMG_GET_MORE_GAMES", resourceCulture);
            }
        }
        
        public static string TID_GMG_MULTI_LINK_CONFIRMATION {
            get {
                return ResourceManager.GetString("TID_GMG_MULTI_LINK_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Five table-name keys numbered 1 to 5, with the number placed mid-key before _NAME. Code
        /// that indexes tables from zero must add one: index 0 maps to TID_HIGHSCORE_TABLE1_NAME,
        /// and index 5 has no key.
        /// </summary>
        public static string TID_HIGHSCORE_TABLE1_NAME {
            get {
                return ResourceManager.GetString("TID_HIGHSCORE_TABLE1_NAME", resourceCulture);
            }
        }
        
        public static string TID_HIGHSCORE_TABLE2_NAME {
            get {
                return ResourceManager.GetString("TID_HIGHSCORE_TABLE2_NAME", resourceCulture);
            }
        }
        
        public static string TID_HIGHSCORE_TABLE3_NAME {
            get {
                return ResourceManager.GetString("TID_HIGHSCORE_TABLE3_NAME", resourceCulture);
            }
        }
        
        public static string TID_HIGHSCORE_TABLE4_NAME {
            get {
                return ResourceManager.GetString("TID_HIGHSCORE_TABLE4_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// TABLE5 is the highest table key. TID_GAME_HIGH_SCORE_TABLE, TID_HS_HIGH_SCORES,
        /// TID_MENU_HIGHSCORES and TID_NEW_HIGHSCORE are other, independent high-score entries.
        /// </summary>
        public static string TID_HIGHSCORE_TABLE5_NAME {
            get {
                return ResourceManager.GetString("TID_HIGHSCORE_TABLE5_NAME", resourceCulture);
            }
        }
        
        public static string TID_HS_HIGH_SCORES {
            get {
                return ResourceManager.GetString("TID_HS_HIGH_SCORES", resourceCulture);
            }
        }
        
        public static string TID_INFINITE_MODE_HEADER {
            get {
                return ResourceManager.GetString("TID_INFINITE_MODE_HEADER", resourceCulture);
            }
        }
        
        public static string TID_INFINITE_MODE_TEXT {
            get {
                return ResourceManager.GetString("TID_INFINITE_MODE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fallback is per key. If a satellite omits this entry, the value comes from the parent or
        /// neutral culture, so it describes the resource set actually used only if every satellite
        /// defines it.
        /// </summary>
        public static string TID_LANGUAGE_CODE {
            get {
                return ResourceManager.GetString("TID_LANGUAGE_CODE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same per-key fallback as TID_LANGUAGE_CODE. A satellite that translates other text but
        /// not this key shows the parent culture's language name.
        /// </summary>
        public static string TID_LANGUAGE_NAME {
            get {
                return ResourceManager.GetString("TID_LANGUAGE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TID_LEADERBOARD_ and TID_LIVE_ groups are separate. The LIVE set carries player,
        /// score and time column keys plus connect, wait and none states, each a single entry.
        /// </summary>
        public static string TID_LEADERBOARD_OFFLINE {
            get {
                return ResourceManager.GetString("TID_LEADERBOARD_OFFLINE", resourceCulture);
            }
        }
        
        public static string TID_LEADERBOARD_UPDATE {
            get {
                return ResourceManager.GetString("TID_LEADERBOARD_UPDATE", resourceCulture);
            }
        }
        
        public static string TID_LIVE_CONNECT_LEADERBOARDS {
            get {
                return ResourceManager.GetString("TID_LIVE_CONNECT_LEADERBOARDS", resourceCulture);
            }
        }
        
        public static string TID_LIVE_LEADERBOARD_PLAYER {
            get {
                return ResourceManager.GetString("TID_LIVE_LEADERBOARD_PLAYER", resourceCulture);
            }
        }
        
        public static string TID_LIVE_LEADERBOARD_SCORE {
            get {
                return ResourceManager.GetString("TID_LIVE_LEADERBOARD_SCORE", resourceCulture);
            }
        }
        
        public static string TID_LIVE_LEADERBOARD_TIME {
            get {
                return ResourceManager.GetString("TID_LIVE_LEADERBOARD_TIME", resourceCulture);
            }
        }
        
        public static string TID_LIVE_LEADERBOARDS {
            get {
                return ResourceManager.GetString("TID_LIVE_LEADERBOARDS", resourceCulture);
            }
        }
        
        public static string TID_LIVE_NO_LEADERBOARDS {
            get {
                return ResourceManager.GetString("TID_LIVE_NO_LEADERBOARDS", resourceCulture);
            }
        }
        
        public static string TID_LIVE_WAIT_LEADERBOARDS {
            get {
                return ResourceManager.GetString("TID_LIVE_WAIT_LEADERBOARDS", resourceCulture);
            }
        }
        
        /// <summary>
        /// A locked-state key under its own prefix. It is distinct from TID_MENU_TIME_ATTACK and
        /// TID_UNLOCK_TIME, so the lock and unlock text come from different entries.
        /// </summary>
        public static string TID_LOCKED_TIME_ATTACK {
            get {
                return ResourceManager.GetString("TID_LOCKED_TIME_ATTACK", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of the TID_MENU_ keys, the largest prefix group here. Many pair a heading key with
        /// a _TEXT key, such as GAME_MODES, HOWTOPLAY, POWERUPS, SCORING, SKILL_LEVEL and TIPS, and
        /// each half resolves independently.
        /// </summary>
        public static string TID_MENU_ABOUT_TEXT_TRIAL {
            get {
                return ResourceManager.GetString("TID_MENU_ABOUT_TEXT_TRIAL", resourceCulture);
            }
        }
        
        public static string TID_MENU_ACCEL {
            get {
                return ResourceManager.GetString("TID_MENU_ACCEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// The AFTER_SEGMENT keys share one prefix but form several pairs: BRICKPILE with _TITLE,
        /// and CONTINUE with _CONTINUE, _QUIT and _TEXT. TID_MENU_AFTER_SEGMENT_CONTINUE_CONTINUE
        /// repeats the word by name and is a key in its own right.
        /// </summary>
        public static string TID_MENU_AFTER_SEGMENT_BRICKPILE {
            get {
                return ResourceManager.GetString("TID_MENU_AFTER_SEGMENT_BRICKPILE", resourceCulture);
            }
        }
        
        public static string TID_MENU_AFTER_SEGMENT_BRICKPILE_TITLE {
            get {
                return ResourceManager.GetString("TID_MENU_AFTER_SEGMENT_BRICKPILE_TITLE", resourceCulture);
            }
        }
        
        public static string TID_MENU_AFTER_SEGMENT_CONTINUE {
            get {
                return ResourceManager.GetString("TID_MENU_AFTER_SEGMENT_CONTINUE", resourceCulture);
            }
        }
        
        public static string TID_MENU_AFTER_SEGMENT_CONTINUE_CONTINUE {
            get {
                return ResourceManager.GetString("TID_MENU_AFTER_SEGMENT_CONTINUE_CONTINUE", resourceCulture);
            }
        }
        
        public static string TID_MENU_AFTER_SEGMENT_CONTINUE_QUIT {
            get {
                return ResourceManager.GetString("TID_MENU_AFTER_SEGMENT_CONTINUE_QUIT", resourceCulture);
            }
        }
        
        public static string TID_MENU_AFTER_SEGMENT_CONTINUE_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_AFTER_SEGMENT_CONTINUE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// SCORE under AFTER_SEGMENT is separate from TID_MENU_SCORE and TID_MENU_SCORE_HIGH_SCORE
        /// further down. Three score-related menu keys exist, and none falls back to another.
        /// </summary>
        public static string TID_MENU_AFTER_SEGMENT_SCORE {
            get {
                return ResourceManager.GetString("TID_MENU_AFTER_SEGMENT_SCORE", resourceCulture);
            }
        }
        
        public static string TID_MENU_BACK {
            get {
                return ResourceManager.GetString("TID_MENU_BACK", resourceCulture);
            }
        }
        
        public static string TID_MENU_CLASSIC {
            get {
                return ResourceManager.GetString("TID_MENU_CLASSIC", resourceCulture);
            }
        }
        
        public static string TID_MENU_CLASSIC_CONTINUE {
            get {
                return ResourceManager.GetString("TID_MENU_CLASSIC_CONTINUE", resourceCulture);
            }
        }
        
        public static string TID_MENU_CONGRATULATIONS {
            get {
                return ResourceManager.GetString("TID_MENU_CONGRATULATIONS", resourceCulture);
            }
        }
        
        public static string TID_MENU_CONGRATULATIONS_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_CONGRATULATIONS_TEXT", resourceCulture);
            }
        }
        
        public static string TID_MENU_CONTINUE_NEWGAME {
            get {
                return ResourceManager.GetString("TID_MENU_CONTINUE_NEWGAME", resourceCulture);
            }
        }
        
        public static string TID_MENU_CONTINUE_REVOLUTION {
            get {
                return ResourceManager.GetString("TID_MENU_CONTINUE_REVOLUTION", resourceCulture);
            }
        }
        
        public static string TID_MENU_DIFFICULTY_CONTINUE {
            get {
                return ResourceManager.GetString("TID_MENU_DIFFICULTY_CONTINUE", resourceCulture);
            }
        }
        
        public static string TID_MENU_EPILEPSY_HEADER {
            get {
                return ResourceManager.GetString("TID_MENU_EPILEPSY_HEADER", resourceCulture);
            }
        }
        
        public static string TID_MENU_EPILEPSY_WARNING {
            get {
                return ResourceManager.GetString("TID_MENU_EPILEPSY_WARNING", resourceCulture);
            }
        }
        
        public static string TID_MENU_GAME_MODES {
            get {
                return ResourceManager.GetString("TID_MENU_GAME_MODES", resourceCulture);
            }
        }
        
        public static string TID_MENU_GAME_MODES_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_GAME_MODES_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// GAME_OVER and GAME_OVER_TEXT are a heading and body pair. They are unrelated to the
        /// TID_AI_ GAMEOVER keys, which are spelled without the underscore.
        /// </summary>
        public static string TID_MENU_GAME_OVER {
            get {
                return ResourceManager.GetString("TID_MENU_GAME_OVER", resourceCulture);
            }
        }
        
        public static string TID_MENU_GAME_OVER_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_GAME_OVER_TEXT", resourceCulture);
            }
        }
        
        public static string TID_MENU_HIGHSCORES {
            get {
                return ResourceManager.GetString("TID_MENU_HIGHSCORES", resourceCulture);
            }
        }
        
        public static string TID_MENU_HINTS {
            get {
                return ResourceManager.GetString("TID_MENU_HINTS", resourceCulture);
            }
        }
        
        public static string TID_MENU_HOWTOPLAY {
            get {
                return ResourceManager.GetString("TID_MENU_HOWTOPLAY", resourceCulture);
            }
        }
        
        public static string TID_MENU_HOWTOPLAY_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_HOWTOPLAY_TEXT", resourceCulture);
            }
        }
        
        public static string TID_MENU_INFO {
            get {
                return ResourceManager.GetString("TID_MENU_INFO", resourceCulture);
            }
        }
        
        public static string TID_MENU_INSTRUCTIONS {
            get {
                return ResourceManager.GetString("TID_MENU_INSTRUCTIONS", resourceCulture);
            }
        }
        
        public static string TID_MENU_LANGUAGE {
            get {
                return ResourceManager.GetString("TID_MENU_LANGUAGE", resourceCulture);
            }
        }
        
        public static string TID_MENU_MILESTONE {
            get {
                return ResourceManager.GetString("TID_MENU_MILESTONE", resourceCulture);
            }
        }
        
        public static string TID_MENU_MORE {
            get {
                return ResourceManager.GetString("TID_MENU_MORE", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_MENU_MUSIC and TID_MENU_MUSIC_PHONE are distinct entries. Any choice between them
        /// happens outside this class.
        /// </summary>
        public static string TID_MENU_MUSIC {
            get {
                return ResourceManager.GetString("TID_MENU_MUSIC", resourceCulture);
            }
        }
        
        public static string TID_MENU_MUSIC_PHONE {
            get {
                return ResourceManager.GetString("TID_MENU_MUSIC_PHONE", resourceCulture);
            }
        }
        
        public static string TID_MENU_NEW_GAME {
            get {
                return ResourceManager.GetString("TID_MENU_NEW_GAME", resourceCulture);
            }
        }
        
        public static string TID_MENU_PAUSE {
            get {
                return ResourceManager.GetString("TID_MENU_PAUSE", resourceCulture);
            }
        }
        
        public static string TID_MENU_PAUSE_RESUME {
            get {
                return ResourceManager.GetString("TID_MENU_PAUSE_RESUME", resourceCulture);
            }
        }
        
        public static string TID_MENU_PLAY {
            get {
                return ResourceManager.GetString("TID_MENU_PLAY", resourceCulture);
            }
        }
        
        public static string TID_MENU_PLEASE_RESTART {
            get {
                return ResourceManager.GetString("TID_MENU_PLEASE_RESTART", resourceCulture);
            }
        }
        
        public static string TID_MENU_POWERUPS {
            get {
                return ResourceManager.GetString("TID_MENU_POWERUPS", resourceCulture);
            }
        }
        
        public static string TID_MENU_POWERUPS_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_POWERUPS_TEXT", resourceCulture);
            }
        }
        
        public static string TID_MENU_PROFILE {
            get {
                return ResourceManager.GetString("TID_MENU_PROFILE", resourceCulture);
            }
        }
        
        public static string TID_MENU_PROGRESS_CHART {
            get {
                return ResourceManager.GetString("TID_MENU_PROGRESS_CHART", resourceCulture);
            }
        }
        
        public static string TID_MENU_REALLY_EXIT {
            get {
                return ResourceManager.GetString("TID_MENU_REALLY_EXIT", resourceCulture);
            }
        }
        
        public static string TID_MENU_SCORE {
            get {
                return ResourceManager.GetString("TID_MENU_SCORE", resourceCulture);
            }
        }
        
        public static string TID_MENU_SCORE_HIGH_SCORE {
            get {
                return ResourceManager.GetString("TID_MENU_SCORE_HIGH_SCORE", resourceCulture);
            }
        }
        
        public static string TID_MENU_SCORING {
            get {
                return ResourceManager.GetString("TID_MENU_SCORING", resourceCulture);
            }
        }
        
        public static string TID_MENU_SCORING_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_SCORING_TEXT", resourceCulture);
            }
        }
        
        public static string TID_MENU_SETTINGS {
            get {
                return ResourceManager.GetString("TID_MENU_SETTINGS", resourceCulture);
            }
        }
        
        public static string TID_MENU_SETTINGS_RESET {
            get {
                return ResourceManager.GetString("TID_MENU_SETTINGS_RESET", resourceCulture);
            }
        }
        
        /// <summary>
        /// The confirmation key for the settings reset. It is separate from
        /// TID_GEN_RESET_GAME_CONFIRMATION even though both keys end in RESET…CONFIRMATION.
        /// </summary>
        public static string TID_MENU_SETTINGS_RESET_CONFIRMATION {
            get {
                return ResourceManager.GetString("TID_MENU_SETTINGS_RESET_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string TID_MENU_SKILL_LEVEL {
            get {
                return ResourceManager.GetString("TID_MENU_SKILL_LEVEL", resourceCulture);
            }
        }
        
        public static string TID_MENU_SKILL_LEVEL_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_SKILL_LEVEL_TEXT", resourceCulture);
            }
        }
        
        public static string TID_MENU_STATISTICS {
            get {
                return ResourceManager.GetString("TID_MENU_STATISTICS", resourceCulture);
            }
        }
        
        public static string TID_MENU_TIME_ATTACK {
            get {
                return ResourceManager.GetString("TID_MENU_TIME_ATTACK", resourceCulture);
            }
        }
        
        public static string TID_MENU_TIPS {
            get {
                return ResourceManager.GetString("TID_MENU_TIPS", resourceCulture);
            }
        }
        
        public static string TID_MENU_TIPS_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_TIPS_TEXT", resourceCulture);
            }
        }
        
        public static string TID_MENU_TOUCH_TO_SKIP {
            get {
                return ResourceManager.GetString("TID_MENU_TOUCH_TO_SKIP", resourceCulture);
            }
        }
        
        public static string TID_MENU_ULTIMATE {
            get {
                return ResourceManager.GetString("TID_MENU_ULTIMATE", resourceCulture);
            }
        }
        
        /// <summary>
        /// WARNING_GAME and WARNING_GAME_TEXT form the last heading and body pair in the MENU
        /// group. Like the others, each side falls back on its own.
        /// </summary>
        public static string TID_MENU_WARNING_GAME {
            get {
                return ResourceManager.GetString("TID_MENU_WARNING_GAME", resourceCulture);
            }
        }
        
        public static string TID_MENU_WARNING_GAME_TEXT {
            get {
                return ResourceManager.GetString("TID_MENU_WARNING_GAME_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of the TID_ML_ group. Many entries come as a heading plus a _BODY key, such as
        /// ERROR, HELP, LOGIN_EXPLAIN, LOGOFF, REGISTER_EXPLAIN and REGLOG_EXPLAIN.
        /// </summary>
        public static string TID_ML_ALL_CHIPS {
            get {
                return ResourceManager.GetString("TID_ML_ALL_CHIPS", resourceCulture);
            }
        }
        
        public static string TID_ML_CHIPS {
            get {
                return ResourceManager.GetString("TID_ML_CHIPS", resourceCulture);
            }
        }
        
        public static string TID_ML_CHIPS_LEADERS {
            get {
                return ResourceManager.GetString("TID_ML_CHIPS_LEADERS", resourceCulture);
            }
        }
        
        public static string TID_ML_ERROR {
            get {
                return ResourceManager.GetString("TID_ML_ERROR", resourceCulture);
            }
        }
        
        public static string TID_ML_ERROR_BODY {
            get {
                return ResourceManager.GetString("TID_ML_ERROR_BODY", resourceCulture);
            }
        }
        
        public static string TID_ML_GET_SCORES_OK {
            get {
                return ResourceManager.GetString("TID_ML_GET_SCORES_OK", resourceCulture);
            }
        }
        
        public static string TID_ML_HELP {
            get {
                return ResourceManager.GetString("TID_ML_HELP", resourceCulture);
            }
        }
        
        public static string TID_ML_HELP_BODY {
            get {
                return ResourceManager.GetString("TID_ML_HELP_BODY", resourceCulture);
            }
        }
        
        public static string TID_ML_INPUT_NAME {
            get {
                return ResourceManager.GetString("TID_ML_INPUT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_ML_INPUT_PHONE_NUMBER is a different key from TID_TAF_PHONE_NUMBER below. The two
        /// prompts resolve separately and may be translated differently.
        /// </summary>
        public static string TID_ML_INPUT_PHONE_NUMBER {
            get {
                return ResourceManager.GetString("TID_ML_INPUT_PHONE_NUMBER", resourceCulture);
            }
        }
        
        public static string TID_ML_INPUT_PIN {
            get {
                return ResourceManager.GetString("TID_ML_INPUT_PIN", resourceCulture);
            }
        }
        
        public static string TID_ML_LOGIN_EXPLAIN {
            get {
                return ResourceManager.GetString("TID_ML_LOGIN_EXPLAIN", resourceCulture);
            }
        }
        
        public static string TID_ML_LOGIN_EXPLAIN_BODY {
            get {
                return ResourceManager.GetString("TID_ML_LOGIN_EXPLAIN_BODY", resourceCulture);
            }
        }
        
        public static string TID_ML_LOGIN_OK {
            get {
                return ResourceManager.GetString("TID_ML_LOGIN_OK", resourceCulture);
            }
        }
        
        /// <summary>
        /// Some _BODY keys have no matching heading key: LOGIN_PLEASE_WAIT_BODY and
        /// REGISTER_PLEASE_WAIT_BODY stand alone, and TID_ML_PLEASE_WAIT_BODY is a third, separate
        /// entry.
        /// </summary>
        public static string TID_ML_LOGIN_PLEASE_WAIT_BODY {
            get {
                return ResourceManager.GetString("TID_ML_LOGIN_PLEASE_WAIT_BODY", resourceCulture);
            }
        }
        
        public static string TID_ML_LOGOFF {
            get {
                return ResourceManager.GetString("TID_ML_LOGOFF", resourceCulture);
            }
        }
        
        public static string TID_ML_LOGOFF_BODY {
            get {
                return ResourceManager.GetString("TID_ML_LOGOFF_BODY", resourceCulture);
            }
        }
        
        public static string TID_ML_MEMBER_NAME {
            get {
                return ResourceManager.GetString("TID_ML_MEMBER_NAME", resourceCulture);
            }
        }
        
        public static string TID_ML_MOBILE_LEAGUE {
            get {
                return ResourceManager.GetString("TID_ML_MOBILE_LEAGUE", resourceCulture);
            }
        }
        
        public static string TID_ML_MY_SCORES {
            get {
                return ResourceManager.GetString("TID_ML_MY_SCORES", resourceCulture);
            }
        }
        
        public static string TID_ML_PLEASE_WAIT {
            get {
                return ResourceManager.GetString("TID_ML_PLEASE_WAIT", resourceCulture);
            }
        }
        
        public static string TID_ML_PLEASE_WAIT_BODY {
            get {
                return ResourceManager.GetString("TID_ML_PLEASE_WAIT_BODY", resourceCulture);
            }
        }
        
        public static string TID_ML_REGISTER_EXPLAIN {
            get {
                return ResourceManager.GetString("TID_ML_REGISTER_EXPLAIN", resourceCulture);
            }
        }
        
        public static string TID_ML_REGISTER_EXPLAIN_BODY {
            get {
                return ResourceManager.GetString("TID_ML_REGISTER_EXPLAIN_BODY", resourceCulture);
            }
        }
        
        /// <summary>
        /// REGISTER_EXPLAIN_PIN_SMS extends the REGISTER_EXPLAIN stem, and this heading has its own
        /// _BODY partner. Neither member of the pair falls back to the shorter REGISTER_EXPLAIN
        /// keys.
        /// </summary>
        public static string TID_ML_REGISTER_EXPLAIN_PIN_SMS {
            get {
                return ResourceManager.GetString("TID_ML_REGISTER_EXPLAIN_PIN_SMS", resourceCulture);
            }
        }
        
        public static string TID_ML_REGISTER_EXPLAIN_PIN_SMS_BODY {
            get {
                return ResourceManager.GetString("TID_ML_REGISTER_EXPLAIN_PIN_SMS_BODY", resourceCulture);
            }
        }
        
        public static string TID_ML_REGISTER_PLEASE_WAIT_BODY {
            get {
                return ResourceManager.GetString("TID_ML_REGISTER_PLEASE_WAIT_BODY", resourceCulture);
            }
        }
        
        public static string TID_ML_REGLOG_EXPLAIN {
            get {
                return ResourceManager.GetString("TID_ML_REGLOG_EXPLAIN", resourceCulture);
            }
        }
        
        public static string TID_ML_REGLOG_EXPLAIN_BODY {
            get {
                return ResourceManager.GetString("TID_ML_REGLOG_EXPLAIN_BODY", resourceCulture);
            }
        }
        
        public static string TID_ML_SEND_VIEW_SCORES {
            get {
                return ResourceManager.GetString("TID_ML_SEND_VIEW_SCORES", resourceCulture);
            }
        }
        
        public static string TID_ML_SUBMIT_SCORES_OK {
            get {
                return ResourceManager.GetString("TID_ML_SUBMIT_SCORES_OK", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_ML_UNSENT_CHIPS, TID_ML_YOUR_CHIPS, TID_ML_CHIPS, TID_ML_ALL_CHIPS and
        /// TID_ML_CHIPS_LEADERS are five separate chip-related keys. Each property returns only its
        /// own entry.
        /// </summary>
        public static string TID_ML_UNSENT_CHIPS {
            get {
                return ResourceManager.GetString("TID_ML_UNSENT_CHIPS", resourceCulture);
            }
        }
        
        public static string TID_ML_YOUR_CHIPS {
            get {
                return ResourceManager.GetString("TID_ML_YOUR_CHIPS", resourceCulture);
            }
        }
        
        public static string TID_ML_YOUR_RANK {
            get {
                return ResourceManager.GetString("TID_ML_YOUR_RANK", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled CAPTON, and the property name and the literal use that same spelling.
        /// The resource entry must use it too, so correcting the spelling in only one place makes
        /// GetString return null. TID_UPDATE_CAPTION further down uses the other spelling.
        /// </summary>
        public static string TID_MUSIC_INTERRUPT_CAPTON {
            get {
                return ResourceManager.GetString("TID_MUSIC_INTERRUPT_CAPTON", resourceCulture);
            }
        }
        
        public static string TID_MUSIC_INTERRUPT_TEXT {
            get {
                return ResourceManager.GetString("TID_MUSIC_INTERRUPT_TEXT", resourceCulture);
            }
        }
        
        public static string TID_NEW_ACHIEVEMENTS {
            get {
                return ResourceManager.GetString("TID_NEW_ACHIEVEMENTS", resourceCulture);
            }
        }
        
        public static string TID_NEW_ACHIEVEMENTS_TEXT {
            get {
                return ResourceManager.GetString("TID_NEW_ACHIEVEMENTS_TEXT", resourceCulture);
            }
        }
        
        public static string TID_NEW_HIGHSCORE {
            get {
                return ResourceManager.GetString("TID_NEW_HIGHSCORE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as a string, not a char, and resolved per culture. Nothing here limits its
        /// length, so code that groups digits with it must handle an empty, multi-character or null
        /// result.
        /// </summary>
        public static string TID_NUMBER_DIGIT_SEPARATOR {
            get {
                return ResourceManager.GetString("TID_NUMBER_DIGIT_SEPARATOR", resourceCulture);
            }
        }
        
        public static string TID_POINTS {
            get {
                return ResourceManager.GetString("TID_POINTS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The TID_TAF_ keys cover confirmation, error, message, sent, number-entry, title and wait
        /// states. Each is a standalone entry with no _BODY partner, unlike the ML group.
        /// </summary>
        public static string TID_TAF_CONFIRMATION {
            get {
                return ResourceManager.GetString("TID_TAF_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string TID_TAF_ERROR {
            get {
                return ResourceManager.GetString("TID_TAF_ERROR", resourceCulture);
            }
        }
        
        public static string TID_TAF_MESSAGE {
            get {
                return ResourceManager.GetString("TID_TAF_MESSAGE", resourceCulture);
            }
        }
        
        public static string TID_TAF_MESSAGE_SENT {
            get {
                return ResourceManager.GetString("TID_TAF_MESSAGE_SENT", resourceCulture);
            }
        }
        
        public static string TID_TAF_NO_NUMBER {
            get {
                return ResourceManager.GetString("TID_TAF_NO_NUMBER", resourceCulture);
            }
        }
        
        public static string TID_TAF_PHONE_NUMBER {
            get {
                return ResourceManager.GetString("TID_TAF_PHONE_NUMBER", resourceCulture);
            }
        }
        
        public static string TID_TAF_TELL_A_FRIEND {
            get {
                return ResourceManager.GetString("TID_TAF_TELL_A_FRIEND", resourceCulture);
            }
        }
        
        public static string TID_TAF_WAIT {
            get {
                return ResourceManager.GetString("TID_TAF_WAIT", resourceCulture);
            }
        }
        
        /// <summary>
        /// TID_TEXT_TIME stands apart from the time attack keys below and from
        /// TID_LIVE_LEADERBOARD_TIME. Three time-labelled entries resolve independently.
        /// </summary>
        public static string TID_TEXT_TIME {
            get {
                return ResourceManager.GetString("TID_TEXT_TIME", resourceCulture);
            }
        }
        
        public static string TID_TIME_ATTACK_END_TEXT {
            get {
                return ResourceManager.GetString("TID_TIME_ATTACK_END_TEXT", resourceCulture);
            }
        }
        
        public static string TID_TIME_ATTACK_HEADER {
            get {
                return ResourceManager.GetString("TID_TIME_ATTACK_HEADER", resourceCulture);
            }
        }
        
        public static string TID_TOTAL_BRICKS {
            get {
                return ResourceManager.GetString("TID_TOTAL_BRICKS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The UNLOCK keys name three difficulty words (EXPERT, HARD, MEDIUM) plus TIME and a
        /// HEADER. They are ordered alphabetically, not by difficulty, so their position in this
        /// list says nothing about rank.
        /// </summary>
        public static string TID_UNLOCK_EXPERT {
            get {
                return ResourceManager.GetString("TID_UNLOCK_EXPERT", resourceCulture);
            }
        }
        
        public static string TID_UNLOCK_HARD {
            get {
                return ResourceManager.GetString("TID_UNLOCK_HARD", resourceCulture);
            }
        }
        
        public static string TID_UNLOCK_HEADER {
            get {
                return ResourceManager.GetString("TID_UNLOCK_HEADER", resourceCulture);
            }
        }
        
        public static string TID_UNLOCK_MEDIUM {
            get {
                return ResourceManager.GetString("TID_UNLOCK_MEDIUM", resourceCulture);
            }
        }
        
        public static string TID_UNLOCK_TIME {
            get {
                return ResourceManager.GetString("TID_UNLOCK_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last pair in the class, a caption and text key under TID_UPDATE_. Both go through
        /// the same ResourceManager and Culture as every other property, so they change language
        /// together when Culture is set.
        /// </summary>
        public static string TID_UPDATE_CAPTION {
            get {
                return ResourceManager.GetString("TID_UPDATE_CAPTION", resourceCulture);
            }
        }
        
        public static string TID_UPDATE_TXT {
            get {
                return ResourceManager.GetString("TID_UPDATE_TXT", resourceCulture);
            }
        }
    }
}
