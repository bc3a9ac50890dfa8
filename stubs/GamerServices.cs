// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox Live sign-in, leaderboards, achievements, store,
// Guide), which MonoGame does not have. Only the members the game calls. It answers as a phone with no Live account
// and an unpaid game: nobody ever signs in (SignedIn never fires, SignedInGamers[0] is null), leaderboard reads fail,
// no message box or marketplace opens, Guide.IsVisible is false, and the store says trial (Guide.IsTrialMode) unless
// a test sets Guide.SimulateTrialMode to false. The game never writes SimulateTrialMode.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
	public static class Guide
	{
		public static bool SimulateTrialMode = true;
		public static bool IsTrialMode { get { return SimulateTrialMode; } }
		public static bool IsVisible { get { return false; } }
		public static void ShowMarketplace(PlayerIndex player) { }
		public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state) { return null; }
		public static int? EndShowMessageBox(IAsyncResult result) { return null; }
	}

	public enum MessageBoxIcon { Alert }

	public class GameUpdateRequiredException : Exception { }

	public class GamerServicesComponent : GameComponent
	{
		public GamerServicesComponent(Microsoft.Xna.Framework.Game game) : base(game) { }
	}

	public class Gamer
	{
		public static SignedInGamerCollection SignedInGamers { get { return new SignedInGamerCollection(); } }
		public string Gamertag { get { return null; } }
	}

	public class SignedInGamerCollection
	{
		public SignedInGamer this[int index] { get { return null; } }
	}

	public class SignedInGamer : Gamer
	{
		public static event EventHandler<SignedInEventArgs> SignedIn { add { } remove { } }
		public bool IsSignedInToLive { get { return false; } }
		public GamerPrivileges Privileges { get { return null; } }
		public LeaderboardWriter LeaderboardWriter { get { return null; } }
		public IAsyncResult BeginGetAchievements(AsyncCallback callback, object state) { return null; }
		public AchievementCollection EndGetAchievements(IAsyncResult result) { return null; }
		public IAsyncResult BeginGetProfile(AsyncCallback callback, object state) { return null; }
		public GamerProfile EndGetProfile(IAsyncResult result) { return null; }
		public IAsyncResult BeginAwardAchievement(string achievementKey, AsyncCallback callback, object state) { return null; }
		public void EndAwardAchievement(IAsyncResult result) { }
	}

	public class SignedInEventArgs : EventArgs
	{
		public SignedInGamer Gamer { get { return null; } }
	}

	public enum GamerPrivilegeSetting { Blocked, Everyone, FriendsOnly }

	public class GamerPrivileges
	{
		public GamerPrivilegeSetting AllowProfileViewing { get { return GamerPrivilegeSetting.Blocked; } }
	}

	public class GamerProfile { }

	public class Achievement
	{
		public string Key { get { return null; } }
		public bool IsEarned { get { return false; } }
	}

	public class AchievementCollection : List<Achievement> { }

	public enum LeaderboardKey { BestScoreLifeTime, BestTimeLifeTime }

	public struct LeaderboardIdentity
	{
		public int GameMode;
		public static LeaderboardIdentity Create(LeaderboardKey key, int gameMode) { return new LeaderboardIdentity { GameMode = gameMode }; }
	}

	public class LeaderboardReader
	{
		public static IAsyncResult BeginRead(LeaderboardIdentity identity, SignedInGamer pivotGamer, int pageSize, AsyncCallback callback, object state) { throw new InvalidOperationException(); }
		public static LeaderboardReader EndRead(IAsyncResult result) { return null; }
		public LeaderboardIdentity LeaderboardIdentity { get { return default(LeaderboardIdentity); } }
		public IList<LeaderboardEntry> Entries { get { return null; } }
	}

	public class LeaderboardWriter
	{
		public LeaderboardEntry GetLeaderboard(LeaderboardIdentity identity) { return null; }
	}

	public class LeaderboardEntry
	{
		public Gamer Gamer { get { return null; } }
		public long Rating { get { return 0; } set { } }
		public PropertyDictionary Columns { get { return null; } }
	}

	public class PropertyDictionary
	{
		public int GetValueInt32(string key) { return 0; }
		public void SetValue(string key, int value) { }
		public void SetValue(string key, DateTime value) { }
	}
}
