/*
 * Shared 3D constants: unit axis vectors with w zero, an origin point with w one, and angle and
 * tolerance values derived from PI.
 */
namespace Engine3D
{

	public class CYLENIXDefs
	{
		public static readonly CYLENIXVec4f X_AXIS = new CYLENIXVec4f(1.0f, 0.0f, 0.0f, 0.0f);
		public static readonly CYLENIXVec4f Y_AXIS = new CYLENIXVec4f(0.0f, 1.0f, 0.0f, 0.0f);
		public static readonly CYLENIXVec4f Z_AXIS = new CYLENIXVec4f(0.0f, 0.0f, 1.0f, 0.0f);
		public static readonly CYLENIXVec4f ORIGIN = new CYLENIXVec4f(0.0f, 0.0f, 0.0f, 1.0f);
		public const float PI = 3.1415926535897931f;
		public const float HALF_PI = PI / 2.0f;
		public const float TWO_PI = PI * 2.0f;
		public const float DEG2RAD = PI / 180.0f;
		/// <summary>
		/// CYLENIXVec4f.normalize compares the squared length with this, so vectors shorter than
		/// about 0.0032 are refused.
		/// </summary>
		public const float EPSILON = 1.0e-5f;
		public const float INV_256 = 1.0f / 256.0f;
	}
}
