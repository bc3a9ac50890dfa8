/*
 * Tracks the game's fixed list of achievements. Each row of smAchievements gives a type, a target
 * and two text ids, and smAchievementState holds one completion flag per row; XBOX_ACHIEVEMENTS
 * and XBOX_ACHIEVEMENTS_COST are parallel arrays indexed the same way. After stats change, game
 * code calls checkAndAddAchievement or checkAchievementsPerType with a type. Each matching
 * incomplete row is then tested in checkSpecificAchiement against GameEngine counters, and once
 * met it is reported through LiveFeature, flagged complete and saved. The other methods read the
 * same arrays for menus: counts, cost totals, localized names and descriptions, and progress text
 * with digits grouped by formatNumber.
 */
using System;
using evdelix.javax.microedition.rms;

public class Achievements
{
	public const int EVENT_NONE = 0x00;
	public const int EVENT_COMPLETED = 0x01;
	public const int EVENT_BACK = 0x02;
	
	
	/// <summary>
	/// Column positions inside each smAchievements row. checkAchievementsPerType and
	/// isAchievementTypeCompleted read column 0 directly rather than through
	/// ACHIEVEMENT_TYPE_INDEX.
	/// </summary>
	private const int ACHIEVEMENT_TYPE_INDEX = 0;
	private const int ACHIEVEMENT_TARGET_INDEX = 1;
	private const int ACHIEVEMENT_NAME_INDEX = 2;
	private const int ACHIEVEMENT_INFO_INDEX = 3;
	
	/// <summary>
	/// Values stored in smAchievementState. The checks test &gt; 0 or != INCOMPLETE, so any
	/// non-zero value counts as completed.
	/// </summary>
	public const int ACHIEVEMENT_STATE_INCOMPLETE = 0x00;
	public const int ACHIEVEMENT_STATE_COMPLETE = 0x01;
	
	/// <summary>
	/// Wildcard for checkAchievementsPerType: it tests every row except those of type
	/// ACHIEVENT_TYPE_FINISH_CLASSIC.
	/// </summary>
	public const int ACHIEVEMENT_TYPE_ANY_TYPE = -1;
	public const int ACHIEVENT_TYPE_CLASSIC_LEVELS = 0x00;
	public const int ACHIEVENT_TYPE_CLASSIC_POINTS = 0x01;
	public const int ACHIEVENT_TYPE_BONUS_LEVELS = 0x02;
	public const int ACHIEVENT_TYPE_EXTRA_PADDLES = 0x03;
	public const int ACHIEVENT_TYPE_BOSSES = 0x04;
	
	public const int ACHIEVENT_TYPE_REVOLUTION_LEVELS = 0x05;
	public const int ACHIEVENT_TYPE_NUKES = 0x06;
	public const int ACHIEVENT_TYPE_REVOLUTION_POINTS = 0x07;
	
	public const int ACHIEVENT_TYPE_ROCK_BRICKS = 0x08;
	public const int ACHIEVENT_TYPE_BASIC_BRICKS = 0x09;
	public const int ACHIEVENT_TYPE_LOST_PADDLES = 0x0A;
	public const int ACHIEVENT_TYPE_METAL_BRICKS = 0x0B;
	public const int ACHIEVENT_TYPE_UNBREAKABLE_BRICKS = 0x0C;
	
	public const int ACHIEVENT_TYPE_TIME_ATTACK_TIME_LEFT_IN_LEVEL = 0x0D;
	public const int ACHIEVENT_TYPE_FINISH_CLASSIC = 0x0E;
	
	/// <summary>
	/// These names equal type codes, not row indexes of smAchievements. Passing one to an
	/// index-based method such as isAchievementCompleted addresses whichever row has that position.
	/// </summary>
	public const int WORKING_ON_IT = ACHIEVENT_TYPE_REVOLUTION_LEVELS;
	public const int ON_A_ROLL = ACHIEVENT_TYPE_TIME_ATTACK_TIME_LEFT_IN_LEVEL;
	public const int SHOCK__AW = ACHIEVENT_TYPE_BASIC_BRICKS;
	public const int ROCK_SOLID = ACHIEVENT_TYPE_ROCK_BRICKS;
	public const int MET_YOUR_MATCH = ACHIEVENT_TYPE_METAL_BRICKS;
	public const int UNBREAKABLE = ACHIEVENT_TYPE_UNBREAKABLE_BRICKS;
	public const int NUMBERS_MAKE_QUITE_A_STORY = ACHIEVENT_TYPE_REVOLUTION_POINTS;
	public const int WORKING_NINE_TO_FIVE = ACHIEVENT_TYPE_CLASSIC_POINTS;
	public const int BOSS_BATTLER = ACHIEVENT_TYPE_BOSSES;
	public const int ON_CHECK_WITH_CLASSIC = ACHIEVENT_TYPE_FINISH_CLASSIC;


	
	/// <summary>
	/// Identifiers passed to LiveFeature when a row is completed. Entry i belongs to smAchievements
	/// row i, so this table, the cost table and smAchievements must keep the same order and length
	/// (20 each).
	/// </summary>
	public static readonly string[] XBOX_ACHIEVEMENTS = new string[]{
		"APPRENTICEREVOLUTIONARY", // 0
		"MASTERCLASSICIST",// 1
		"KNOWYOURPLACE",// 2
		"SCORESCAVENGER",// 3
		"SCOREMILLIONAIRE",// 4
		"IMMORTAL",// 5
		"BOSSBREAKERJR",// 6
		"BOSSBREAKERPRO",// 7
		"VETERANBOSSBREAKER",// 8
		"SUPERBOSSBREAKER",// 9
		"MEGABOSSBREAKER",// 10
		"DRSTRANGELOVE",// 11
		"MIGHTYLABORER",// 12
		"BLUECOLLARMILLIONAIRE",// 13
		"BRICKBASHER",// 14
		"STONECUTTER",// 15
		"VIRTUALBLACKSMITH",// 16
		"LOSEALIFE",// 17
		"BONUSCHAMPION",// 18
		"BARELYMADEIT"// 19
		
	};	
		
	/// <summary>
	/// Points per achievement, indexed like smAchievements. With the current twenty entries of 10,
	/// getTotalAchievementCost returns 200.
	/// </summary>
	public static readonly int[] XBOX_ACHIEVEMENTS_COST = new int[]{
		10,  // 0
		10,// 1
		10,// 2
		10,// 3
		10,// 4
		10,// 5
		10,// 6
		10,// 7
		10,// 8
		10,// 9
		10,// 10
		10,// 11
		10,// 12
		10,// 13
		10,// 14
		10,// 15
		10,// 16
		10,// 17
		10,// 18
		10// 19
	};
	
	/// <summary>
	/// Each row is {type, target amount, name text id, info text id}. Several rows may share a
	/// type, such as the five boss rows with targets 1, 50, 100, 200 and 300, so one check of that
	/// type can complete more than one row.
	/// </summary>
	public static readonly int[][] smAchievements = new int[][]{
		new int[]{ACHIEVENT_TYPE_REVOLUTION_LEVELS, 5, 2, 3},// "APPRENTICEREVOLUTIONARY"
		new int[]{ACHIEVENT_TYPE_CLASSIC_LEVELS, 30, 58, 59},// "MASTERCLASSICIST"
		new int[]{ACHIEVENT_TYPE_FINISH_CLASSIC, 1, 60, 61},// "KNOWYOURPLACE"
		new int[]{ACHIEVENT_TYPE_CLASSIC_POINTS, 100000, 64, 65},// "SCORESCAVENGER"
		new int[]{ACHIEVENT_TYPE_CLASSIC_POINTS, 1000000, 6, 7},// "SCOREMILLIONAIRE"
		new int[]{ACHIEVENT_TYPE_EXTRA_PADDLES, 100, 10, 11},// "IMMORTAL"
		new int[]{ACHIEVENT_TYPE_BOSSES, 1, 12, 13},// "BOSSBREAKERJR"
		new int[]{ACHIEVENT_TYPE_BOSSES, 50, 14, 15},// "BOSSBREAKERPRO"
		new int[]{ACHIEVENT_TYPE_BOSSES, 100, 16, 17},// "VETERANBOSSBREAKER"
		new int[]{ACHIEVENT_TYPE_BOSSES, 200, 18, 19},// "SUPERBOSSBREAKER"
		new int[]{ACHIEVENT_TYPE_BOSSES, 300, 20, 21},// "MEGABOSSBREAKER"
		new int[]{ACHIEVENT_TYPE_NUKES, 50, 36, 37},// "DRSTRANGELOVE"
		new int[]{ACHIEVENT_TYPE_REVOLUTION_POINTS, 500000, 38, 39},// "MIGHTYLABORER"
		new int[]{ACHIEVENT_TYPE_REVOLUTION_POINTS, 1000000, 40, 41},// "BLUECOLLARMILLIONAIRE"
		new int[]{ACHIEVENT_TYPE_BASIC_BRICKS, 5000, 44, 45},// "BRICKBASHER"
		new int[]{ACHIEVENT_TYPE_ROCK_BRICKS, 1000, 46, 47},// "STONECUTTER"
		new int[]{ACHIEVENT_TYPE_METAL_BRICKS, 500, 48, 49},// "VIRTUALBLACKSMITH"
		new int[]{ACHIEVENT_TYPE_LOST_PADDLES, 50, 52, 53},// "LOSEALIFE"
		new int[]{ACHIEVENT_TYPE_BONUS_LEVELS, 100, 56, 57},// "BONUSCHAMPION"
		new int[]{ACHIEVENT_TYPE_TIME_ATTACK_TIME_LEFT_IN_LEVEL, 4, 42, 43},// "BARELYMADEIT"
	};
	
	/// <summary>
	/// One flag per row, starting at ACHIEVEMENT_STATE_INCOMPLETE (0). checkSpecificAchiement sets
	/// a flag and then calls Game.saveGame.
	/// </summary>
	public static int[] smAchievementState = new int[smAchievements.Length];
	
	public static int smNextAction = 0;
	
	
	/// <summary>
	/// '\0' means not yet read, and the first formatNumber call replaces it through
	/// initDigitSeparator. ' ' means digits are not grouped.
	/// </summary>
	private static char smDigitSeparator = '\0';
	
	
	public static int getTotalAchievementCost()
	{
		int cost = 0;
		for (int i = 0; i < XBOX_ACHIEVEMENTS_COST.Length; i++)
		{
			cost += XBOX_ACHIEVEMENTS_COST[i];
		}
		
		return cost;
	}
	
	public static int getAchievementCost(int index)
	{
		return XBOX_ACHIEVEMENTS_COST[index];
	}
	
	/// <summary>
	/// Sums the costs of completed rows only. The loop runs over the cost array, so it relies on
	/// that array matching smAchievementState in length.
	/// </summary>
	public static int getOpenedAchievementCost()
	{
		int cost = 0;
		for (int i = 0; i < XBOX_ACHIEVEMENTS_COST.Length; i++)
		{
			if (isAchievementCompleted(i))
			{
				cost += XBOX_ACHIEVEMENTS_COST[i];
			}
		}
		
		return cost;
	}
	
	/// <summary>
	/// True if at least one row of the given type is completed. For bosses it turns true once the
	/// first boss row (target 1) is done.
	/// </summary>
	public static bool isAchievementTypeCompleted(int type)
	{
		for (int i = 0; i < smAchievements.Length; i++)
		{
			if (smAchievements[i][0] == type && smAchievementState[i] > 0)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Discards the index returned by checkAchievementsPerType, for callers that only need its side
	/// effects.
	/// </summary>
	public static void  checkAndAddAchievement(int type)
	{
		
		checkAchievementsPerType(type);
	}
	
	/// <summary>
	/// Returns the index of the last row completed during this call, or -1 when none completed or
	/// Statics.FREE_IPHONE_VERSION is set. If three boss rows are met at once, all three are
	/// flagged but only the highest index is returned.
	/// </summary>
	public static int checkAchievementsPerType(int type)
	{
		// Disable achievements on free version
		if (Statics.FREE_IPHONE_VERSION)
		{
			return - 1;
		}
		
		
		int justCompletedAchievement = - 1;
		
		for (int i = 0; i < smAchievements.Length; i++)
		{
			int achType = smAchievements[i][0];
			
			// FINISH_CLASSIC is left out of the wildcard because its check only requires classic
			// mode, so any general check during a classic game would grant it. It is only tested
			// when requested by its own type.
			if (achType == type || (type == ACHIEVEMENT_TYPE_ANY_TYPE && achType != ACHIEVENT_TYPE_FINISH_CLASSIC))
			{
				if (checkSpecificAchiement(i))
				{
					justCompletedAchievement = i;
				}
			}
		}
		
		return justCompletedAchievement;
	}
	
	/// <summary>
	/// A row that is already completed returns false at once, so a row is reported, flagged and
	/// saved only on the call that first finds it met.
	/// </summary>
	public static bool checkSpecificAchiement(int achievement)
	{
		if (smAchievementState[achievement] != ACHIEVEMENT_STATE_INCOMPLETE)
		{
			return false;
		}
		
		int neededAmount = smAchievements[achievement][ACHIEVEMENT_TARGET_INDEX];
		
		bool accomplished = false;
		
		// Revolution progress is measured by tower size. The +1 below lets a tower of size 4 meet
		// the target of 5.
		int towerSize= GameEngine.smTowerBaseHeight + GameEngine.smSOI;
		
		switch (smAchievements[achievement][ACHIEVEMENT_TYPE_INDEX])
		{
			
			case ACHIEVENT_TYPE_REVOLUTION_LEVELS:
				accomplished = (GameEngine.sm_currentGameMode == GameEngine.GAME_MODE_REVOLUTION && towerSize+1 >= neededAmount);
				break;
			
			case ACHIEVENT_TYPE_CLASSIC_LEVELS:
				accomplished = (GameEngine.sm_currentGameMode == GameEngine.GAME_MODE_CLASSIC && GameEngine.sm_currentLevel >= neededAmount);
				break;
			
			case ACHIEVENT_TYPE_CLASSIC_POINTS:
				accomplished = (GameEngine.sm_currentGameMode == GameEngine.GAME_MODE_CLASSIC && GameEngine.smPoints >= neededAmount);
				break;
			
			case ACHIEVENT_TYPE_BONUS_LEVELS:
				accomplished = (GameEngine.sm_currentGameMode == GameEngine.GAME_MODE_REVOLUTION && GameEngine.sm_bonusLevelsCompleted >= neededAmount);
				break;
			
			case ACHIEVENT_TYPE_EXTRA_PADDLES:
				accomplished = (GameEngine.sm_extraPaddles >= neededAmount);
				break;
			
			case ACHIEVENT_TYPE_BOSSES:
				accomplished = (GameEngine.sm_currentGameMode == GameEngine.GAME_MODE_REVOLUTION && GameEngine.sm_bossesDestroyed >= neededAmount);
				break;
			case ACHIEVENT_TYPE_FINISH_CLASSIC:
				accomplished = GameEngine.sm_currentGameMode == GameEngine.GAME_MODE_CLASSIC ;
				break;
			
			case ACHIEVENT_TYPE_NUKES:
				accomplished = (GameEngine.sm_timesNuked >= neededAmount);
				break;

			case ACHIEVENT_TYPE_REVOLUTION_POINTS:
				accomplished = (GameEngine.sm_currentGameMode == GameEngine.GAME_MODE_REVOLUTION && GameEngine.smPoints >= neededAmount);
				break;

			case ACHIEVENT_TYPE_ROCK_BRICKS:
				accomplished = (GameEngine.sm_rockBricksDestroyed >= neededAmount);
				break;

			case ACHIEVENT_TYPE_BASIC_BRICKS:
				accomplished = (GameEngine.sm_basicBricksDestroyed >= neededAmount);
				break;

			case ACHIEVENT_TYPE_LOST_PADDLES:
				accomplished = (GameEngine.sm_paddlesLost >= neededAmount);
				break;

			case ACHIEVENT_TYPE_METAL_BRICKS:
				accomplished = (GameEngine.sm_metalBricksDestroyed >= neededAmount);
				break;
				
			case ACHIEVENT_TYPE_UNBREAKABLE_BRICKS:
				accomplished = (GameEngine.sm_unbreakableBricksDestroyed >= neededAmount);
				break;
				
			case ACHIEVENT_TYPE_TIME_ATTACK_TIME_LEFT_IN_LEVEL:
				// Met only while a time attack game is still running and smTime is below four
				// times the target. With target 4 that means smTime < 16.
				accomplished = (GameEngine.sm_currentGameMode == GameEngine.GAME_MODE_TIME_ATTACK && !GameEngine.smIsGameOver && GameEngine.smTime < (4 * neededAmount));
				break;
		}
		
		if (accomplished)
		{
			
			// The LiveFeature result only decides whether the in-game text box is shown. The row
			// is flagged and the game saved even when GotAchievment returns false.
			bool ok= LiveFeature.getInstance().GotAchievment(XBOX_ACHIEVEMENTS[achievement]);
			smAchievementState[achievement] = ACHIEVEMENT_STATE_COMPLETE;
			
			Game.saveGame();
			if (ok)	
				GameEngine.AchievementTextBox= achievement;
		}
		
		return accomplished;
	}
	
	/// <summary>
	/// Returns the live counter for count-based types. Completed rows and types bound to a game
	/// mode, such as levels and points, give -1, which callers treat as no progress to show.
	/// </summary>
	private static int getAchievementCurrentProgress(int index)
	{
		if (smAchievementState[index] != ACHIEVEMENT_STATE_INCOMPLETE)
		{
			return - 1;
		}
		
		int currentAmount = - 1;
		switch (smAchievements[index][ACHIEVEMENT_TYPE_INDEX])
		{
			case ACHIEVENT_TYPE_BONUS_LEVELS:
				currentAmount = GameEngine.sm_bonusLevelsCompleted;
				break;
			case ACHIEVENT_TYPE_EXTRA_PADDLES:
				currentAmount = GameEngine.sm_extraPaddles;
				break;
			case ACHIEVENT_TYPE_BOSSES:
				currentAmount = GameEngine.sm_bossesDestroyed;
				break;
			case ACHIEVENT_TYPE_NUKES:
				currentAmount = GameEngine.sm_timesNuked;
				break;
			case ACHIEVENT_TYPE_ROCK_BRICKS:
				currentAmount = GameEngine.sm_rockBricksDestroyed;
				break;
			case ACHIEVENT_TYPE_BASIC_BRICKS:
				currentAmount = GameEngine.sm_basicBricksDestroyed;
				break;
			case ACHIEVENT_TYPE_LOST_PADDLES:
				currentAmount = GameEngine.sm_paddlesLost;
				break;
			case ACHIEVENT_TYPE_METAL_BRICKS:
				currentAmount = GameEngine.sm_metalBricksDestroyed;
				break;
			case ACHIEVENT_TYPE_UNBREAKABLE_BRICKS:
				currentAmount = GameEngine.sm_unbreakableBricksDestroyed;
				break;
			default:
				return - 1;
		}
		return currentAmount;
	}
	
	
	/// <summary>
	/// Builds text such as (1,234/5,000) for BRICKBASHER after 1234 basic bricks, when the
	/// separator is a comma. Returns null for completed rows and for types without a counter.
	/// </summary>
	public static string getAchievementProgressString(int index)
	{
		if (smAchievementState[index] != ACHIEVEMENT_STATE_INCOMPLETE)
		{
			return null;
		}
		
		int neededAmount = smAchievements[index][ACHIEVEMENT_TARGET_INDEX];
		int currentAmount = getAchievementCurrentProgress(index);
		
		if (currentAmount == - 1)
		{
			return null;
		}
		
		return " (" + formatNumber(currentAmount) + "/" + formatNumber(neededAmount) + ")";
	}
	
	/// <summary>
	/// Progress is scaled so that 1000 means the target is reached: 250 of 500 metal bricks gives
	/// 500. Completed rows and types without a counter give 0.
	/// </summary>
	public static int getAchievementCurrentProgressPct(int index)
	{
		if (smAchievementState[index] != ACHIEVEMENT_STATE_INCOMPLETE)
		{
			return 0;
		}
		
		int neededAmount = smAchievements[index][ACHIEVEMENT_TARGET_INDEX];
		int currentAmount = getAchievementCurrentProgress(index);
		
		if (currentAmount == - 1)
		{
			return 0;
		}
		
		return (int) ((currentAmount * 1000) / neededAmount);
	}
	
	public static int numOfAccomplishedAchievements()
	{
		int count = 0;
		for (int i = 0; i < smAchievements.Length; i++)
		{
			if (smAchievementState[i] > ACHIEVEMENT_STATE_INCOMPLETE)
			{
				count++;
			}
		}
		
		return count;
	}
	
	private static char[] smCharBuffer = new char[16];
	
	/// <summary>
	/// Takes the first character of text entry 381 as the group separator. A null, empty or
	/// single-space entry selects ' ', which formatNumber treats as no grouping.
	/// </summary>
	public static void initDigitSeparator()
	{
		string separator = Toolkit.getText(381);
		if (separator == null || separator == String.Empty || separator == " ")
		{
			smDigitSeparator = ' ';
		}
		else
		{
			smDigitSeparator = separator[0];
		}
	}
	
	
	/// <summary>
	/// Initializes the separator lazily, then writes digits right to left into the shared 16-char
	/// buffer. A separator is inserted whenever index reaches a multiple of 4 (12, 8, 4), which
	/// happens after every third digit.
	/// </summary>
	public static string formatNumber(int number)
	{
		if (smDigitSeparator == '\0')
		{
			initDigitSeparator();
		}
		
		// Values under 1000, which includes all negative numbers, and the no-grouping separator
		// skip the buffer and use plain conversion.
		if (smDigitSeparator == ' ' || number < 1000)
		{
			String str = System.Convert.ToString(number);
			return str;
		}
		else
		{
			for (int i = 0; i < smCharBuffer.Length; i++)
			{
				smCharBuffer[i] = ' ';
			}
		}
		int index = smCharBuffer.Length - 1;
		sbyte digit;
		
		do 
		{
			digit = (sbyte) (number % 10);
			smCharBuffer[index--] = (char) ('0' + digit);
			number /= 10;
			if (index % 4 == 0)
			{
				smCharBuffer[index--] = smDigitSeparator;
			}
		}
		while (number > 0);

		// Trace for 123456: digits land at 15..13, a separator at 12, digits at 11..9, a separator
		// at 8, and the loop ends with index 7. The increment gives 8, which holds a leading
		// separator and is skipped, so the result is 123,456 read from index 9. For 1234567 the
		// last digit lands at 7 and nothing is skipped.
		index++;
		if (smCharBuffer[index] == smDigitSeparator)
		{
			index++;
		}
		String result = new String(smCharBuffer, index, (smCharBuffer.Length - index));
		return result;
	}
	
	public static bool isAchievementCompleted(int idx)
	{
		return smAchievementState[idx] > 0;
	}
	
	public static string getAchievementName(int idx)
	{
		return Toolkit.getText(smAchievements[idx][ACHIEVEMENT_NAME_INDEX]);
	}
	
	/// <summary>
	/// Fills the info text's parameter with the formatted target, so the description shows the same
	/// grouped number as the progress string.
	/// </summary>
	public static string getAchievementInfo(int idx)
	{
		string[] subs;
		string[] replacements = new string[]
			{
				formatNumber(smAchievements[idx][ACHIEVEMENT_TARGET_INDEX])
			};
		subs = replacements;
		string achievementString = Toolkit.replaceParameters(Toolkit.getText(smAchievements[idx][ACHIEVEMENT_INFO_INDEX]), subs);
		return achievementString;
	}
}
