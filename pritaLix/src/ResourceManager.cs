/*
 * Loads and frees packed images by loading state, and builds sprite animations from one packed
 * resource file. Callers take getLoadingCount for a state, then call doLoadingStep for each step
 * from zero up to that count; freeResources releases the same images. readAllAnimations fills the
 * static animation table that getAnimation and both multi-animation builders read, so it must run
 * first. getAnimationWithRids maps arrow resource IDs to animation indexes, and
 * getMultipleAnimations merges the first animation data of each into one sprite.
 */
using System;

public class ResourceManager
{
		private const string ANIMATION_FILE_NAME = "anim";

		// States for resource loading
		public const int INITIAL_LOADING = 0;
		public const int HINTS_LOADING = 1;

		public const int MENU_LOADING = 2;
		public const int TROPHY_LOADING = 3;
		public const int SHOP_LOADING = 4;
		public const int MATCH3_LOADING = 5;
		public const int CALENDAR_LOADING = 6;
		public const int INTRO_LOADING = 7;
		public const int OUTRO_LOADING = 8;
		public const int HELP_LOADING = 9;
		public const int SPLASH_LOADING = 10;
		public const int RID_INVALID = -1;
		public const int NUMBER_OF_RES_LOADED_IN_ONE_STEP = 100;

		/// <summary>
		/// The row index is the loading state constant, and each row lists the packed image IDs
		/// loaded one per step, so SHOP_LOADING (4) takes four steps.
		/// </summary>
		private static readonly int[][] TEXTURES_PER_STATE = new int[][] {
			/*INITIAL_LOADING*/ new int[] {0, 1, 2},
			/*HINTS_LOADING*/ new int[0], /*MENU_LOADING*/ new int[0], /*TROPHY_LOADING*/ new int[] {3},
			/*SHOP_LOADING*/ new int[] {4, 5, 6, 7},
			/*MATCH3_LOADING*/ new int[] {8, 9}, /*CALENDAR_LOADING*/ new int[] {10, 11},
			/*INTRO_LOADING*/ new int[] {12, 13, 14}, /*OUTRO_LOADING*/ new int[] {15, 16, 17}, /*HELP_LOADING*/ new int[] {18, 19}, new int[] {
					/*SPLASH_LOADING*/20}};
		
		/// <summary>
		/// Pairs: each even position holds an animation index, and the odd position after it holds
		/// the resource ID that selects it.
		/// </summary>
		private static readonly int[] MENU_ANIMATIONS = new int[] {29, ResourceIDs_Fields.ANM_ARROW_RIGHT1, 
			30, ResourceIDs_Fields.ANM_ARROW_UP1, 32, ResourceIDs_Fields.ANM_ARROW_LEFT1, 33, ResourceIDs_Fields.ANM_ARROW_DOWN1};
		
		/// <summary>
		/// Slots that are already filled are kept when readAllAnimations runs again.
		/// </summary>
		private static readonly SpriteObject[] mAnimationList = new SpriteObject[65];
		
		private static sbyte[] mAnimationBytes;

		public static int getLoadingCount(int loadingState)
		{
			return TEXTURES_PER_STATE[loadingState].Length;
		}

		public static void doLoadingStep(int loadingState, int step)
		{
			int[] textureIds = TEXTURES_PER_STATE[loadingState];
			iWrapper.loadPackedImage(textureIds[step]);
		}

		public static void freeResources(int loadingState)
		{
			int[] textureIds = TEXTURES_PER_STATE[loadingState];
			foreach (int textureId in textureIds)
			{
				iWrapper.freePackedImage(textureId);
			}
		}

		public static SpriteObject getAnimation(int idx)
		{
			return idx == -1 ? null : mAnimationList[idx];
		}

		public static SpriteObject getMultipleAnimations(int[] rid)
		{
			short[][] aniData = new short[rid.Length][];
			for (int i = 0; i < rid.Length; i++)
			{
				if (rid[i] != ResourceIDs_Fields.RID_INVALID)
				{
					SpriteObject ani = getAnimation(rid[i]);
					short[][] aniDatas = ani.AllAnimationData;
					// Only the first animation of each source sprite goes into the merged sprite.
					aniData[i] = aniDatas[0];
				}
			}
			SpriteObject res = new SpriteObject(aniData, true);
			return res;
		}

		public static void readAllAnimations()
		{

			mAnimationBytes = iWrapper.readResourceBytes(ANIMATION_FILE_NAME);
			// Layout: an int count, then a six-byte entry for each animation (an int start offset
			// and a short length) pointing into the same buffer.
			int numberOfAnimations = iWrapper.readInt(mAnimationBytes, 0);
			int offset = sizeof(int);

			for (int i = 0; i < numberOfAnimations; i++)
			{
				int startOfAnimation = iWrapper.readInt(mAnimationBytes, offset);
				offset += sizeof(int);

				int lengthOfAnimation = iWrapper.readShort(mAnimationBytes, offset);
				offset += sizeof(short);

				if (mAnimationList[i] == null)
				{
					sbyte[] animData = new sbyte[lengthOfAnimation];
					Array.Copy(mAnimationBytes, startOfAnimation, animData, 0, lengthOfAnimation);
					mAnimationList[i] = new SpriteObject(VelronoUtilities.loadAnimation(animData), true);
					if (noLooping(i))
					{
						mAnimationList[i].setAnimation(0, 1, false);
					}
				}
			}
			// Each animation now holds its own copy, so the raw buffer is no longer needed.
			mAnimationBytes = null;
		}

		private static bool noLooping(int animation)
		{
			switch (animation)
			{
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 63:
				return true;
			}

			return false;
		}

		public static SpriteObject getAnimationWithRids(int[] rids)
		{
			if (rids == null)
			{
				return null;
			}
			int rlength = rids.Length;
			// New arrays are zero-filled, so a rid with no match maps to animation 0, not
			// RID_INVALID.
			int[] animIndex = new int[rlength];
			for (int i = 0; i < rlength; i++)
			{
				//search index
				for (int j = 1, length = MENU_ANIMATIONS.Length; j < length; j += 2)
				{
					if (MENU_ANIMATIONS[j] == rids[i])
					{
						animIndex[i] = MENU_ANIMATIONS[j - 1];
						break;
					}
				}
			}
			return getMultipleAnimations(animIndex);
		}
}
