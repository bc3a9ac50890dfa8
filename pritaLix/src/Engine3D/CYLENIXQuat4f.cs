using System;

namespace Engine3D {
    public class CYLENIXQuat4f {
        internal float x;
        internal float y;
        internal float z;
        internal float w;

        internal CYLENIXQuat4f() {
        }

        internal CYLENIXQuat4f(float qx, float qy, float qz, float qw) {
            x = qx;
            y = qy;
            z = qz;
            w = qw;
        }

        internal CYLENIXQuat4f(float[] vec) {
            set_Renamed(vec);
        }

        internal CYLENIXQuat4f(CYLENIXQuat4f other) {
            set_Renamed(other);
        }

        internal virtual void print() {
            Console.Out.Write("(" + (int) (x * 1000) + " " + (int) (y * 1000) + " " + (int) (z * 1000) + " " + (int) (w * 1000) + ")");
        }

        internal void set_Renamed(float[] vec) {
            if (vec.Length != 4) {
                throw new Exception("Invalid number of components for quaternion");
            }

            this.x = vec[0];
            this.y = vec[1];
            this.z = vec[2];
            this.w = vec[3];
        }

        internal void set_Renamed(CYLENIXQuat4f other) {
            this.x = other.x;
            this.y = other.y;
            this.z = other.z;
            this.w = other.w;
        }

        /**
         * Sets value of this quaternion to the identity quaternion.
         */
        internal void setIdentity() {
            x = y = z = 0;
            w = 1;
        }

        /**
         * Normalizes this quaternion
         */
        internal void normalize() {
            float norm;
            norm = x * x + y * y + z * z + w * w;
            // A near-zero norm resets the quaternion to identity instead of dividing.
            if (norm > 1e-05f) {
                norm = 1 / (float) Math.Sqrt(norm);
                x *= norm;
                y *= norm;
                z *= norm;
                w *= norm;
            } else {
                x = y = z = 0;
                w = 1;
            }
        }

        /**
         * Sets the value of this quaternion to the rotation of angle degrees about the axis defined by the
         *  axis vector (ax, ay, az). Axis need not be normalized.
         * @param angle Angle in degrees
         * @param ax Axis X
         * @param ay Axis Y
         * @param az Axis Z
         */
        internal void setAngleAxis(float angle, float ax, float ay, float az) {
            CYLENIXVec4f axis = new CYLENIXVec4f(ax, ay, az, 0);
            axis.normalize();
            // 0.017453292 is pi / 180, and the angle is halved. For example, 180 degrees gives w =
            // 0 with xyz equal to the unit axis.
            float value = (float) Math.Sin(0.5f * angle * 0.017453292f);
            x = value * axis.x;
            y = value * axis.y;
            z = value * axis.z;
            w = (float) Math.Cos(0.5f * angle * 0.017453292f);
        }

        /**
         * Converts this quaternion to an angle (in degrees) and an axis.
         * @param angleAxis Converted angle in degrees in [0] and axis in [1], [2], [3]
         */
        internal void getAngleAxis(float[] angleAxis) {
            float mag = (float) Math.Sqrt((x * x) + (y * y) + (z * z));

            if (mag > 1e-05f) {
                angleAxis[1] = x / mag;
                angleAxis[2] = y / mag;
                angleAxis[3] = z / mag;
            } else {
                angleAxis[1] = angleAxis[2] = 0;
                angleAxis[3] = 1.0f;
            }
            // 114.59155 is 360 / pi, so this is 2 * acos(w) in degrees. |w| must be at most 1 or
            // the result is NaN. For example, w = 0 gives 180.
            angleAxis[0] = 114.59155f * (float) Math.Acos(w);
        }

        /**
         * Sets this quaternion to this quaternion multiplied by the other one.
         *  @param other the other quaternion
         */
        internal void mul(CYLENIXQuat4f other) {
            // The old components are copied because w is overwritten first while later lines still
            // need the old w. The product is this * other.
            CYLENIXQuat4f q1 = new CYLENIXQuat4f(this);
            w = q1.w * other.w - q1.x * other.x - q1.y * other.y - q1.z * other.z;
            x = q1.w * other.x + q1.x * other.w + q1.y * other.z - q1.z * other.y;
            y = q1.w * other.y - q1.x * other.z + q1.y * other.w + q1.z * other.x;
            z = q1.w * other.z + q1.x * other.y - q1.y * other.x + q1.z * other.w;
        }

        /**
         * Performs component-wise multiplication of this quaternion by the given scalar.
         * @param s the scalar
         */
        internal void mul(float s) {
            this.x = this.x * s;
            this.y = this.y * s;
            this.z = this.z * s;
            this.w = this.w * s;
        }

        /**
         * Adds the given quaternion to this quaternion.
         * @param other Other quaternion to be added
         */
        internal void add(CYLENIXQuat4f other) {
            this.x = this.x + other.x;
            this.y = this.y + other.y;
            this.z = this.z + other.z;
            this.w = this.w + other.w;
        }

        /**
         * Subtracts the given quaternion from this quaternion.
         * @param other Other quaternion to be subtracted
         */
        internal void sub(CYLENIXQuat4f other) {
            this.x = this.x - other.x;
            this.y = this.y - other.y;
            this.z = this.z - other.z;
            this.w = this.w - other.w;
        }

        /**
         * Set the value of this quaternion to the conjugate of the quaternion other.
         * @param other
         */
        internal void conjugate(CYLENIXQuat4f other) {
            this.x = -other.x;
            this.y = -other.y;
            this.z = -other.z;
            this.w = other.w;
        }

        /**
         * Returns the dot product of this quaternion with the other quaternion.
         * @param  other the quaternion
         * @return       this dot other
         */
        internal float dot(CYLENIXQuat4f other) {
            return this.x * other.x + this.y * other.y + this.z * other.z + this.w * other.w;
        }

        /**
         * If the dot product of this quaternion with the target quaternion
         * is negative, replaces this quaternion with its negative.
         * @param target the quaternion
         */
        internal void pickClosest(CYLENIXQuat4f target) {
            // q and -q give the same rotation, so flipping here makes a following slerp take the
            // shorter arc. slerp itself does not flip.
            if (this.dot(target) < 0.0f) {
                x = -x;
                y = -y;
                z = -z;
                w = -w;
            }
        }

        /**
         * Sets the value of this quaternion to the quaternion logarithm of quaternion other.
         * @param other The quaternion to be associated with the value of this quaternion
         */
        internal void log(CYLENIXQuat4f other) {
            float mag = (float) Math.Sqrt((other.x * other.x) +
                    (other.y * other.y) + (other.z * other.z));

            if (mag > 1e-05f) {
                // atan2 gives the half angle in [0, pi]. For example, a 90-degree turn about z,
                // (0, 0, .7071, .7071), gives z = pi / 4.
                float tt = (float) Math.Atan2(mag, other.w) / mag;
                x = tt * other.x;
                y = tt * other.y;
                z = tt * other.z;
            } else {
                x = y = z = 0;
            }
            w = 0;
        }

        /**
         * Sets the value of this quaternion to the quaternion exponential of quaternion other.
         * @param other The quaternion to be associated with the value of this quaternion
         */
        internal void exp(CYLENIXQuat4f other) {
            float mag = (float) Math.Sqrt((other.x * other.x) +
                    (other.y * other.y) + (other.z * other.z));

            if (mag > 1e-05f) {
                float tt = (float) Math.Sin(mag) / mag;
                x = tt * other.x;
                y = tt * other.y;
                z = tt * other.z;
                w = (float) Math.Cos(mag);
            } else {
                x = y = z = 0;
                w = 1;
            }
        }

        /**
         * Sets the value of this quaternion to the quaternion log difference between quaternion 'from' and quaternion 'to',
         * that is, logDiff(q1, q2) = log(q1^{-1} * q2).
         * @param from the quaternion whose conjugate will be multiplied
         * @param to the quaternion
         */
        internal void logDiff(CYLENIXQuat4f from, CYLENIXQuat4f to) {
            this.set_Renamed(from);
            // Passing this as other works in conjugate and log because each component is read
            // before it is written. The conjugate is the inverse only for unit quaternions.
            this.conjugate(this);
            this.mul(to);
            this.log(this);
        }

        /**
         * Sets the value of this quaternion to the spherical linear interpolation between quaternion q0 and q1
         * by interpolation parameter s (0 &lt;= s &lt;= 1).
         * @param s Interpolation parameter, between 0 and 1
         * @param q0 First quaternion
         * @param q1 Second quaternion
         */
        internal void slerp(float s, CYLENIXQuat4f q0, CYLENIXQuat4f q1) {
            float K = q0.dot(q1);
            float sa, sb;

            // For K near -1 the ends are opposite. For K near 1 the code falls back to linear
            // weights, because sin(theta) would be close to zero.
            if (K + 1 > 1e-05f) {
                if (1 - K > 1e-05f) {
                    float thetaSin, theta = (float) Math.Acos(K);
                    thetaSin = (float) Math.Sin(theta);
                    sa = (float) Math.Sin(((1 - s) * theta)) / thetaSin;
                    sb = (float) Math.Sin((s * theta)) / thetaSin;
                } else {
                    sa = 1.0f - s;
                    sb = s;
                }
                this.x = sa * q0.x + sb * q1.x;
                this.y = sa * q0.y + sb * q1.y;
                this.z = sa * q0.z + sb * q1.z;
                this.w = sa * q0.w + sb * q1.w;
            } else {
                // q0 ~ -q1
                this.x = -q0.y;
                this.y = q0.x;
                this.z = -q0.w;
                this.w = q0.z;
                sa = (float) Math.Sin((1 - s) * (float) (Math.PI / 2.0));
                sb = (float) Math.Sin(s * (float) (Math.PI / 2.0));
                this.x = sa * q0.x + sb * x;
                this.y = sa * q0.y + sb * y;
                this.z = sa * q0.z + sb * z;
                this.w = sa * q0.w + sb * w;
            }
        }

        /**
         * Given a unit quaternion that defines a starting orientation, q0; a unit quaternion that defines a finishing
         *  orientation, q1; and two other intermediate unit quaternions, a and b; the method calculates a quaternion which
         *  represents an orientation smoothly interpolated between q0 and q1.
         * @param s Interpolation parameter, between 0 and 1
         * @param q0 Starting orientation
         * @param a First intermediate orientation
         * @param b Second intermediate orientation
         * @param q1 Last orientation
         */
        internal void squad(float s, CYLENIXQuat4f q0, CYLENIXQuat4f a, CYLENIXQuat4f b, CYLENIXQuat4f q1) {
            CYLENIXQuat4f slerp1 = new CYLENIXQuat4f();
            CYLENIXQuat4f slerp2 = new CYLENIXQuat4f();

            slerp1.slerp(s, q0, q1);
            slerp2.slerp(s, a, b);
            // The weight 2s(1 - s) is 0 at both ends and 0.5 at s = 0.5, so the result passes
            // through q0 and q1.
            this.slerp(2 * s * (1 - s), slerp1, slerp2);
        }

        /**
         * Sets the value of this quaternion to the rotation that turns vector 'from'
         * into vector 'to'. If an axis is given, both vectors are first projected
         * onto the plane perpendicular to it.
         * @param from First vector
         * @param to Second vector
         * @param axis Optional rotation axis
         */
        internal void setRotation(CYLENIXVec4f from, CYLENIXVec4f to, CYLENIXVec4f axis) {
            // Only direction vectors (w = 0) are accepted.
            if (from.w != 0.0f || to.w != 0.0f) {
                throw new Exception();
            }

            CYLENIXVec4f a = new CYLENIXVec4f(from);
            CYLENIXVec4f b = new CYLENIXVec4f(to);

            if (axis != null) {
                CYLENIXVec4f n = new CYLENIXVec4f(axis);
                n.normalize();
                // project A, B onto plane whose normal is n
                a.normalize();
                float nDotA = a.dot(n);
                n.mul(nDotA);
                a.sub(n);

                // n is rebuilt from axis because mul changed it.
                n.set_Renamed(axis);
                n.normalize();
                b.normalize();
                float nDotB = b.dot(n);
                n.mul(nDotB);
                b.sub(n);
            }

            // After projection, a and b are no longer unit length. A zero-length result leads to
            // identity.
            if (!(a.normalize() && b.normalize())) { // division by 0
                setIdentity();
                return;
            }

            float d = a.dot(b);

            // If dot == 1 or dot == -1, vectors are parallel
            // vectors are same
            if (d > .99999f) {
                setIdentity();
                return;
            }

            // vectors are opposite
            if (d < -.99999f) {
                // This picks the coordinate axis along which a has the smallest component, then
                // removes its component along a so the axis is perpendicular to a.
                if (axis == null) { // pick an arbitrary axis
                    axis = new CYLENIXVec4f();
                    // take coord axis closest to a
                    float absA = Math.Abs(a.x);
                    float absB = Math.Abs(a.y);
                    float absC = Math.Abs(a.z);
                    if (absA <= absB && absA <= absC) {
                        axis.set_Renamed(1, 0, 0, 0);
                    } else if (absB <= absA && absB <= absC) {
                        axis.set_Renamed(0, 1, 0, 0);
                    } else {
                        axis.set_Renamed(0, 0, 1, 0);
                    }
                    // projection onto plane whose
                    //normal is vector a
                    float axisDotA = axis.dot(a);
                    a.mul(axisDotA);
                    axis.sub(a);
                }
                setAngleAxis(180.0f, axis.x, axis.y, axis.z);
                return;
            }

            // General case
            axis = new CYLENIXVec4f();
            // a x b is the axis that turns a toward b, right-handed.
            axis.cross(a, b);
            // Dividing by pi / 180 converts to degrees for setAngleAxis. For example, d = 0 gives
            // 90.
            setAngleAxis((float) Math.Acos(d) / 0.017453292f, axis.x, axis.y, axis.z);
        }
    }
}
