/*
 * Xbox Live support for the game: it follows sign-in through a chain of asynchronous callbacks,
 * reads and writes three leaderboards, copies earned achievements into
 * Achievements.smAchievementState, awards new ones and downloads the gamer's avatar picture. Each
 * callback returns early once the inherited signinStatus is TimeOut. Leaderboard reads happen in
 * two halves: startReadingLeaderBoard sets the mode's l_status slot to StartedRead, and
 * LeaderboardReadCallback fills hiScoresTables and sets ReadSuccess or ReadFail, so callers poll
 * getLeaderBoardStatus before calling getHiScores. A GameUpdateRequiredException is always passed
 * to XBOXLive.HandleGameUpdateRequired.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

public class LiveFeature : XBOXLive
{
		/// <summary>
		/// Set when a gamer signs in and used for achievements and the avatar; stays null until
		/// then.
		/// </summary>
		private Microsoft.Xna.Framework.GamerServices.SignedInGamer gamer = null;
		/// <summary>
		/// Filled by GetProfileCallback only when profile viewing is allowed.
		/// </summary>
		private Microsoft.Xna.Framework.GamerServices.GamerProfile profile = null;

		private static LiveFeature instance;
		public enum LBStatus
		{
				NotRead = 0,
				StartedRead = 1,
				ReadSuccess = 2,
				ReadFail = 3,
		}

		public struct HISCORE_ENTRY
		{
				public bool isMe;
				public string name;
				public int scores;
		}

		/// <summary>
		/// One table per mode 0 to 2; each stays null until a read for that mode succeeds, and
		/// clearHiScores sets it back to null.
		/// </summary>
		private LiveFeature.HISCORE_ENTRY[][] hiScoresTables = new LiveFeature.HISCORE_ENTRY[3][];

		private evdelix.javax.microedition.lcdui.Image avatarPicture = null;

		/// <summary>
		/// Static, so the latest reader outlives this instance; every successful read overwrites
		/// it.
		/// </summary>
		static Microsoft.Xna.Framework.GamerServices.LeaderboardReader lreader;
		/// <summary>
		/// Read state per mode, indexed the same way as hiScoresTables.
		/// </summary>
		private LiveFeature.LBStatus[] l_status = null;

		/// <summary>
		/// Mode of the latest startReadingLeaderBoard call. The failure paths of the read callback
		/// use it because they cannot reach the reader's own mode, so when reads overlap a failure
		/// is recorded against the one started last.
		/// </summary>
		private int modeStarted = -1;

		public LiveFeature()
		{
				// A GameUpdateRequiredException goes to the update handler and any other failure
				// sets status Fail; in both cases the instance is still registered below.
				try {
						l_status = new LiveFeature.LBStatus[3];
						signinStatus = XBOXLive.SigninStatus.Deferred;
						XBOXLive.isTrial(true);
						// Sign-ins are reported through GamerSignedInCallback, which starts the
						// rest of the chain.
						Microsoft.Xna.Framework.GamerServices.SignedInGamer.SignedIn += new EventHandler<Microsoft.Xna.Framework.GamerServices.SignedInEventArgs>(GamerSignedInCallback);
						// The gamer services component is added to the running game's component
						// list so that XNA updates it along with the game.
						gameService = new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(evdelix.J2MEStart.instance);
						evdelix.J2MEStart.instance.Components.Add(gameService);
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException e) {
						XBOXLive.HandleGameUpdateRequired(e);
				} catch (Exception ex) {
						signinStatus = XBOXLive.SigninStatus.Fail;
				}

				// Both the class singleton and the base XBOXLive instance point here, even when
				// the constructor caught an exception.
				instance = this;
				XBOXLive.instanceXBOX = this;
		}

		private void GamerSignedInCallback(object sender, Microsoft.Xna.Framework.GamerServices.SignedInEventArgs args)
		{
				XBOXLive.isTrial(true);
				try {
						if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
								return;
						}
						Microsoft.Xna.Framework.GamerServices.SignedInGamer player = args.Gamer;
						// A null gamer leaves the status and fields as they were.
						if (player != null) {
								gamer = player;
								// Achievements are requested only outside trial mode, and that
								// request runs alongside the profile chain below.
								if (!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode) {
										gamer.BeginGetAchievements(new AsyncCallback(GetAchievementsCallback), gamer);
								}
								// Live accounts move to LoadandChkAchievements and finish in
								// GetProfileCallback when profile viewing is allowed for Everyone
								// or FriendsOnly; otherwise, and for local profiles, sign-in ends
								// at once with Success.
								if (gamer.IsSignedInToLive) {
										signinStatus = XBOXLive.SigninStatus.LoadandChkAchievements;
										Microsoft.Xna.Framework.GamerServices.GamerPrivilegeSetting authView = gamer.Privileges.AllowProfileViewing;
										if (authView == Microsoft.Xna.Framework.GamerServices.GamerPrivilegeSetting.Everyone || authView == Microsoft.Xna.Framework.GamerServices.GamerPrivilegeSetting.FriendsOnly) {
												gamer.BeginGetProfile(new AsyncCallback(GetProfileCallback), gamer);
										} else {
												signinStatus = XBOXLive.SigninStatus.Success;
										}
								} else {
										signinStatus = XBOXLive.SigninStatus.Success;
								}
						}
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException e) {
						XBOXLive.HandleGameUpdateRequired(e);
				} catch (Exception ex) {
						signinStatus = XBOXLive.SigninStatus.Fail;
				}
		}

		private void GetProfileCallback(IAsyncResult result)
		{
				try {
						if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
								return;
						}

						Microsoft.Xna.Framework.GamerServices.SignedInGamer player = result.AsyncState as Microsoft.Xna.Framework.GamerServices.SignedInGamer;
						if (player != null) {
								profile = player.EndGetProfile(result);
						}
						// Success is set even when the async state is not a gamer; if
						// EndGetProfile throws, the status stays LoadandChkAchievements.
						signinStatus = XBOXLive.SigninStatus.Success;
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException ex) {
						XBOXLive.HandleGameUpdateRequired(ex);
				} catch (Exception ex) {
				}
		}

		/// <summary>
		/// Returns null for a type outside 0 to 2, and also for a valid type whose table has not
		/// been read yet, because the table is filled before ReadSuccess is set.
		/// </summary>
		public LiveFeature.HISCORE_ENTRY[] getHiScores(int type)
		{
				if (type >= 0 && type <= 2) {//3-well we have 3 score types for now
						return hiScoresTables[type];
				} else {
						return null;
				}
		}

		/// <summary>
		/// There is no range check, so an index outside 0 to 2 throws IndexOutOfRangeException.
		/// </summary>
		public LiveFeature.LBStatus getLeaderBoardStatus(int index)
		{
				return l_status[index];
		}

		public void startReadingLeaderBoard(int mode)
		{
				// Recorded before anything else so that later failures can be charged to this
				// mode.
				modeStarted = mode;
				try {
						if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
								// Under TimeOut the read is marked failed without contacting the
								// service.
								l_status[mode] = LiveFeature.LBStatus.ReadFail;
								return;
						}

						// Uses the first signed-in gamer; if none is there, the read ends as
						// ReadFail either here or in the generic catch.
						Microsoft.Xna.Framework.GamerServices.SignedInGamer player = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[0];
						if (player != null) {
								Microsoft.Xna.Framework.GamerServices.LeaderboardIdentity lId;
								// Mode 2 reads the best-time board and every other mode the
								// best-score board; the mode is also passed as the game mode,
								// which the callback reads back to choose the table.
								if (mode == 2) {
										lId = Microsoft.Xna.Framework.GamerServices.LeaderboardIdentity.Create(Microsoft.Xna.Framework.GamerServices.LeaderboardKey.BestTimeLifeTime, mode);
								} else {
										lId = Microsoft.Xna.Framework.GamerServices.LeaderboardIdentity.Create(Microsoft.Xna.Framework.GamerServices.LeaderboardKey.BestScoreLifeTime, mode);
								}
								// Asks for a page of 10 entries with the signed-in gamer as pivot;
								// StartedRead is set only after BeginRead returns without
								// throwing.
								Microsoft.Xna.Framework.GamerServices.LeaderboardReader.BeginRead(lId, player, 10, new AsyncCallback(LeaderboardReadCallback), player);
								l_status[mode] = LiveFeature.LBStatus.StartedRead;
						} else {
								l_status[mode] = LiveFeature.LBStatus.ReadFail;
						}
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException ex) {
						l_status[mode] = LiveFeature.LBStatus.ReadFail;
						XBOXLive.HandleGameUpdateRequired(ex);
				} catch (Exception ex) {
						l_status[mode] = LiveFeature.LBStatus.ReadFail;
				}
		}

		private void LeaderboardReadCallback(IAsyncResult result)
		{
				try {
						// A timeout fails all three modes, since before EndRead the callback
						// cannot tell which read it belongs to.
						if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
								l_status[0] = LiveFeature.LBStatus.ReadFail;
								l_status[1] = LiveFeature.LBStatus.ReadFail;
								l_status[2] = LiveFeature.LBStatus.ReadFail;
								return;
						}

						Microsoft.Xna.Framework.GamerServices.SignedInGamer player = result.AsyncState as Microsoft.Xna.Framework.GamerServices.SignedInGamer;
						if (player != null) {
								lreader = Microsoft.Xna.Framework.GamerServices.LeaderboardReader.EndRead(result);
								Microsoft.Xna.Framework.GamerServices.LeaderboardReader lrdr = lreader;
								// The table slot comes from the reader's identity, not from
								// modeStarted, so concurrent reads for different modes fill their
								// own tables.
								int mode = lrdr.LeaderboardIdentity.GameMode;
								// The table is replaced rather than appended to and is sized to
								// the entries returned; for example, 7 entries give a 7-slot
								// table.
								hiScoresTables[mode] = new LiveFeature.HISCORE_ENTRY[lrdr.Entries.Count];
								int i;
								for (i = 0; i < lrdr.Entries.Count; i++) {
										Microsoft.Xna.Framework.GamerServices.LeaderboardEntry lEntry = lrdr.Entries[i];
										bool isMe = (lEntry.Gamer.Gamertag == player.Gamertag);
										hiScoresTables[mode][i].isMe = isMe;
										hiScoresTables[mode][i].name = lEntry.Gamer.Gamertag;

										// Mode 2 stores the Time column and other modes the Score
										// column, the same columns saveLeaderBoardScore writes.
										if (mode == 2) {
												hiScoresTables[mode][i].scores = lEntry.Columns.GetValueInt32("Time");
										} else {
												hiScoresTables[mode][i].scores = lEntry.Columns.GetValueInt32("Score");
										}
								}
								l_status[mode] = LiveFeature.LBStatus.ReadSuccess;
						} else {
								// Without the gamer in the async state the reader is never ended,
								// so the failure goes against modeStarted.
								l_status[modeStarted] = LiveFeature.LBStatus.ReadFail;
						}
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException e) {
						l_status[modeStarted] = LiveFeature.LBStatus.ReadFail;
						XBOXLive.HandleGameUpdateRequired(e);
				} catch (Exception ex) {
						l_status[modeStarted] = LiveFeature.LBStatus.ReadFail;
				}
		}

		public void saveLeaderBoardScore(int mode, int scores)
		{
				if (XBOXLive.isTrial())
						return;//no score in trial mode

				try {
						if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
								return;
						}

						Microsoft.Xna.Framework.GamerServices.SignedInGamer player = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[0];
						// Resets the mode's read status to NotRead before writing, even when no
						// gamer is found; the old table stays until a new read replaces it.
						l_status[mode] = LiveFeature.LBStatus.NotRead;
						if (player != null) {
								// Both branches set Rating and the board's column to the same
								// value and add a TimeStamp; for example, mode 0 with 1200 gives
								// Rating 1200 and Score 1200, while mode 2 writes Time instead.
								if (mode == 2) {
										//Best time
										Microsoft.Xna.Framework.GamerServices.LeaderboardIdentity lId = Microsoft.Xna.Framework.GamerServices.LeaderboardIdentity.Create(Microsoft.Xna.Framework.GamerServices.LeaderboardKey.BestTimeLifeTime, mode);
										Microsoft.Xna.Framework.GamerServices.LeaderboardEntry lentry = player.LeaderboardWriter.GetLeaderboard(lId);
										lentry.Rating = scores;
										lentry.Columns.SetValue("Time", scores);
										lentry.Columns.SetValue("TimeStamp", System.DateTime.Now);
								} else {
										//others
										Microsoft.Xna.Framework.GamerServices.LeaderboardIdentity lId = Microsoft.Xna.Framework.GamerServices.LeaderboardIdentity.Create(Microsoft.Xna.Framework.GamerServices.LeaderboardKey.BestScoreLifeTime, mode);
										Microsoft.Xna.Framework.GamerServices.LeaderboardEntry lentry = player.LeaderboardWriter.GetLeaderboard(lId);
										lentry.Rating = scores;
										lentry.Columns.SetValue("Score", scores);
										lentry.Columns.SetValue("TimeStamp", System.DateTime.Now);
								}
						}
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException e) {
						XBOXLive.HandleGameUpdateRequired(e);
				} catch (Exception ex) {
				}
		}

		/// <summary>
		/// Creates the shared instance lazily; because the constructor also stores itself,
		/// constructing directly replaces it as well.
		/// </summary>
		public static LiveFeature getInstance()
		{
				if (instance == null) {
						instance = new LiveFeature();
				}
				return instance;
		}

		private void GetAchievementsCallback(IAsyncResult result)
		{
				try {
						if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
								return;
						}

						Microsoft.Xna.Framework.GamerServices.SignedInGamer player = result.AsyncState as Microsoft.Xna.Framework.GamerServices.SignedInGamer;
						if (player != null) {
								Microsoft.Xna.Framework.GamerServices.AchievementCollection achievs = player.EndGetAchievements(result);

								// Each earned achievement is matched by key against
								// Achievements.XBOX_ACHIEVEMENTS, and every matching slot of
								// smAchievementState is set to 1; unmatched keys are ignored and
								// unearned achievements never clear a slot.
								foreach (Microsoft.Xna.Framework.GamerServices.Achievement achieve in achievs) {
										if (achieve.IsEarned) {
												string achievementKey = achieve.Key;
												for (int i = 0; i < Achievements.XBOX_ACHIEVEMENTS.Length; i++) {
														if (Achievements.XBOX_ACHIEVEMENTS[i] == achievementKey) {
																Achievements.smAchievementState[i] = 1;
														}
												}
										}
								}
						}
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException e) {
						XBOXLive.HandleGameUpdateRequired(e);
				} catch (Exception ex) {
				}
		}

		/// <summary>
		/// Returns true once the award request has been started, not when it completes; returns
		/// false under TimeOut, without a gamer, in trial mode or when starting the request throws.
		/// </summary>
		public bool GotAchievment(string achievementKey)
		{
				try {
						if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
								return false;
						}

						if (gamer != null && !XBOXLive.isTrial()) {
								gamer.BeginAwardAchievement(achievementKey, new AsyncCallback(AwardAchievementCallback), gamer);
								return true;
						}
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException e) {
						XBOXLive.HandleGameUpdateRequired(e);
				} catch (Exception ex) {
				}
				return false;
		}

		/// <summary>
		/// Completes the award; errors from EndAwardAchievement are dropped, and the true already
		/// returned by GotAchievment is not revised.
		/// </summary>
		private void AwardAchievementCallback(IAsyncResult result)
		{
				try {
						if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
								return;
						}

						Microsoft.Xna.Framework.GamerServices.SignedInGamer player = result.AsyncState as Microsoft.Xna.Framework.GamerServices.SignedInGamer;
						if (player != null) {
								player.EndAwardAchievement(result);
						}
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException e) {
						XBOXLive.HandleGameUpdateRequired(e);
				} catch (Exception ex) {
				}
		}

		public void LoadAvatarImage()
		{
				// A loaded picture is kept for good; while a request is pending avatarPicture is
				// still null, so another call starts a second request.
				if (avatarPicture != null) {
						return;
				}

				if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
						return;
				}

				// Only gamers signed in to Live get an avatar; the request address is built from
				// the gamertag and fetched asynchronously.
				if (gamer != null && gamer.IsSignedInToLive) {
						try {
								string url = "http://avatar.xboxlive.com/avatar/" + gamer.Gamertag + "/avatarpic-l.png";
								System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
								req.BeginGetResponse(new AsyncCallback(GetAvatarImageCallback), req);
						} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException e) {
								XBOXLive.HandleGameUpdateRequired(e);
						} catch (Exception ex) {
						}
				}
		}

		private void GetAvatarImageCallback(IAsyncResult result)
		{
				try {
						if (signinStatus == XBOXLive.SigninStatus.TimeOut) {
								return;
						}

						System.Net.HttpWebRequest req = result.AsyncState as System.Net.HttpWebRequest;
						if (req != null) {
								System.Net.WebResponse resp = req.EndGetResponse(result);
								// The response stream is wrapped in a DataInputStream for the J2ME
								// Image decoder; any failure leaves avatarPicture null, so a later
								// LoadAvatarImage call tries again.
								avatarPicture = evdelix.javax.microedition.lcdui.Image.createImage(new evdelix.java.io.DataInputStream(resp.GetResponseStream()));
						}
				} catch (Microsoft.Xna.Framework.GamerServices.GameUpdateRequiredException e) {
						XBOXLive.HandleGameUpdateRequired(e);
				} catch (Exception ex) {
				}
		}

		/// <summary>
		/// Null until the download has completed.
		/// </summary>
		public evdelix.javax.microedition.lcdui.Image getAvatar()
		{
				return avatarPicture;
		}

		/// <summary>
		/// Returns every mode to NotRead with no table, so getHiScores yields null until the next
		/// read.
		/// </summary>
		public void clearHiScores()
		{
				for (int i = 0; i < 3; i++) {
						l_status[i] = LiveFeature.LBStatus.NotRead;
						hiScoresTables[i] = null;
				}
		}

		#region dialog

		/// <summary>
		/// Fills the yes, no, caption and text of the base class's dialog with the update strings
		/// from pritaLix.Strings.
		/// </summary>
		public override void _initTextDialog(out string dlgYes, out string dlgNo, out string dlgCaption, out string dlgText)
		{
				dlgYes = pritaLix.Strings.TID_GEN_SK_YES;
				dlgNo = pritaLix.Strings.TID_GEN_SK_NO;
				dlgCaption = pritaLix.Strings.TID_UPDATE_CAPTION;
				dlgText = pritaLix.Strings.TID_UPDATE_TXT;
		}

		#endregion

}
