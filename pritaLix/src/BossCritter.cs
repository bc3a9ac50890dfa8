/*
 * Mutable record for one boss critter, holding two eight-int arrays, a respawn timer starting at
 * zero and an active flag starting true.
 */
using evdelix.J2MECollections;
using evdelix.OpenSource;
using evdelix.velrono;
using evdelix.velrono.VelronoXML;
using evdelix.Support;
using evdelix.jungle;

public class BossCritter
{
		public int[] mBoundingRect;
		public int[] mMotion;
		public int mRespawnTimer;
		public bool mActive;

		internal BossCritter()
		{
				mBoundingRect = new int[8];
				mMotion = new int[8];
				mRespawnTimer = 0;
				mActive = true;
		}
}
