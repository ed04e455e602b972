// Stand-in for the Unity engine (UnityEngine): Quaternion. Part of stubs/, see README.md.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion
    {
        public const float kEpsilon = 1E-06f;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public Vector3 eulerAngles
        {
            get { return ToEulerAngles(this); }
            set { this = Euler(value); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * (Math.PI / 360.0);
            double hy = y * (Math.PI / 360.0);
            double hz = z * (Math.PI / 360.0);
            double sx = Math.Sin(hx), cx = Math.Cos(hx);
            double sy = Math.Sin(hy), cy = Math.Cos(hy);
            double sz = Math.Sin(hz), cz = Math.Cos(hz);
            return new Quaternion(
                (float)(sx * cy * cz + cx * sy * sz),
                (float)(cx * sy * cz - sx * cy * sz),
                (float)(cx * cy * sz - sx * sy * cz),
                (float)(cx * cy * cz + sx * sy * sz));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            float forwardMag = forward.magnitude;
            if (forwardMag < Vector3.kEpsilon) return identity;
            Vector3 vz = forward / forwardMag;
            Vector3 vx = Vector3.Cross(upwards, vz);
            float xMag = vx.magnitude;
            if (xMag < Vector3.kEpsilon) return FromForwardAxis(vz);
            vx = vx / xMag;
            Vector3 vy = Vector3.Cross(vz, vx);
            return FromBasis(vx, vy, vz);
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
        }

        public static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            Quaternion q;
            if (Dot(a, b) < 0f)
                q = new Quaternion(a.x + t * (-b.x - a.x), a.y + t * (-b.y - a.y), a.z + t * (-b.z - a.z), a.w + t * (-b.w - a.w));
            else
                q = new Quaternion(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), a.z + t * (b.z - a.z), a.w + t * (b.w - a.w));
            return Normalized(q);
        }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float x2 = rotation.x * 2f;
            float y2 = rotation.y * 2f;
            float z2 = rotation.z * 2f;
            float xx = rotation.x * x2;
            float yy = rotation.y * y2;
            float zz = rotation.z * z2;
            float xy = rotation.x * y2;
            float xz = rotation.x * z2;
            float yz = rotation.y * z2;
            float wx = rotation.w * x2;
            float wy = rotation.w * y2;
            float wz = rotation.w * z2;
            return new Vector3(
                (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
                (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
                (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
        }

        public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }
        public override bool Equals(object other) { return other is Quaternion q && Equals(q); }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

        public override string ToString() { return ToString("F1"); }

        public string ToString(string format)
        {
            return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", "
                + y.ToString(format, CultureInfo.InvariantCulture) + ", "
                + z.ToString(format, CultureInfo.InvariantCulture) + ", "
                + w.ToString(format, CultureInfo.InvariantCulture) + ")";
        }

        static Quaternion Normalized(Quaternion q)
        {
            float mag = (float)Math.Sqrt(Dot(q, q));
            if (mag < Mathf.Epsilon) return identity;
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }

        static Quaternion FromForwardAxis(Vector3 to)
        {
            float d = to.z;
            if (d < -1f + kEpsilon) return new Quaternion(1f, 0f, 0f, 0f);
            Vector3 axis = Vector3.Cross(Vector3.forward, to);
            return Normalized(new Quaternion(axis.x, axis.y, axis.z, 1f + d));
        }

        static Quaternion FromBasis(Vector3 vx, Vector3 vy, Vector3 vz)
        {
            float m00 = vx.x, m01 = vy.x, m02 = vz.x;
            float m10 = vx.y, m11 = vy.y, m12 = vz.y;
            float m20 = vx.z, m21 = vy.z, m22 = vz.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float root = (float)Math.Sqrt(trace + 1f);
                float f = 0.5f / root;
                q = new Quaternion((m21 - m12) * f, (m02 - m20) * f, (m10 - m01) * f, 0.5f * root);
            }
            else if (m00 >= m11 && m00 >= m22)
            {
                float root = (float)Math.Sqrt(m00 - m11 - m22 + 1f);
                float f = 0.5f / root;
                q = new Quaternion(0.5f * root, (m10 + m01) * f, (m20 + m02) * f, (m21 - m12) * f);
            }
            else if (m11 >= m22)
            {
                float root = (float)Math.Sqrt(m11 - m22 - m00 + 1f);
                float f = 0.5f / root;
                q = new Quaternion((m01 + m10) * f, 0.5f * root, (m21 + m12) * f, (m02 - m20) * f);
            }
            else
            {
                float root = (float)Math.Sqrt(m22 - m00 - m11 + 1f);
                float f = 0.5f / root;
                q = new Quaternion((m02 + m20) * f, (m12 + m21) * f, 0.5f * root, (m10 - m01) * f);
            }
            return Normalized(q);
        }

        static Vector3 ToEulerAngles(Quaternion q)
        {
            double len = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
            if (len < kEpsilon) return Vector3.zero;
            double x = q.x / len, y = q.y / len, z = q.z / len, w = q.w / len;
            double m00 = 1.0 - 2.0 * (y * y + z * z);
            double m02 = 2.0 * (x * z + w * y);
            double m10 = 2.0 * (x * y + w * z);
            double m11 = 1.0 - 2.0 * (x * x + z * z);
            double m12 = 2.0 * (y * z - w * x);
            double m20 = 2.0 * (x * z - w * y);
            double m22 = 1.0 - 2.0 * (x * x + y * y);
            double ex, ey, ez;
            if (m12 < 0.999999 && m12 > -0.999999)
            {
                ex = Math.Asin(-m12);
                ey = Math.Atan2(m02, m22);
                ez = Math.Atan2(m10, m11);
            }
            else
            {
                ex = m12 <= -0.999999 ? Math.PI * 0.5 : -Math.PI * 0.5;
                ey = Math.Atan2(-m20, m00);
                ez = 0.0;
            }
            return new Vector3(MakePositive(ex), MakePositive(ey), MakePositive(ez));
        }

        static float MakePositive(double radians)
        {
            const float negativeFlip = -0.0001f * Mathf.Rad2Deg;
            const float positiveFlip = 360f + negativeFlip;
            float degrees = (float)(radians * (180.0 / Math.PI));
            if (degrees < negativeFlip) degrees += 360f;
            else if (degrees > positiveFlip) degrees -= 360f;
            return degrees + 0f;
        }
    }
}
