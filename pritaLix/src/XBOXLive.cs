/*
 * Wraps gamer-services calls for trial status, the marketplace and a required-update prompt. The
 * trial flag is a cached static that starts true and changes only when isTrial(true) reads the
 * Guide. HandleGameUpdateRequired needs instanceXBOX set to a subclass first, because that
 * subclass supplies the dialog texts.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

public abstract class XBOXLive
{
		public enum SigninStatus
		{
				Deferred,
				LoadandChkAchievements,
				Success,
				Fail,
				TimeOut,
		}

		protected XBOXLive.SigninStatus signinStatus;
		protected GamerServicesComponent gameService;

		public static XBOXLive instanceXBOX;

		private static bool trialMode = true;

		public static bool isTrial(bool refresh)
		{
				if (refresh) {
						trialMode = Guide.IsTrialMode;
				}
				return trialMode;
		}

		public static bool isTrial()
		{
				return trialMode;
		}

		public static void showGuide()
		{
				Guide.ShowMarketplace(PlayerIndex.One);
		}

		public static void HandleGameUpdateRequired(GameUpdateRequiredException e)
		{
				string dlgYes, dlgNo, dlgCaption, dlgText;
				instanceXBOX._initTextDialog(out dlgYes, out dlgNo, out dlgCaption, out dlgText);
				Guide.BeginShowMessageBox(dlgCaption, dlgText, new string[] { dlgYes, dlgNo }, 0, MessageBoxIcon.Alert, new AsyncCallback(UpdateDialogCallback), null);
		}

		private static void UpdateDialogCallback(IAsyncResult result)
		{
				// Result 0 is the first button, dlgYes, so only that answer opens the marketplace;
				// any other answer does nothing.
				if (Guide.EndShowMessageBox(result) == 0) {
						Guide.ShowMarketplace(PlayerIndex.One);
				}
		}

		public abstract void _initTextDialog(out string dlgYes, out string dlgNo, out string dlgCaption, out string dlgText);
}
