// Stand-in for WPF's System.Windows.Media.Media3D 3-D math (absent under Mono): vectors, points, rotations and affine
// 4x4 matrices with WPF's row-vector convention (v' = v * M; Translate and Rotate append to the matrix).
using System;

namespace System.Windows.Media.Media3D
{
    public struct Vector3D
    {
        public Vector3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public static Vector3D operator *(Vector3D v, Matrix3D m) { return m.Transform(v); }
        public override string ToString() { return string.Format(Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z); }
    }

    /// <summary>A rotation held as a unit quaternion.</summary>
    public struct Quaternion
    {
        /// <summary>A rotation of angleInDegrees about the axis.</summary>
        public Quaternion(Vector3D axisOfRotation, double angleInDegrees)
        {
            double l = Math.Sqrt(axisOfRotation.X * axisOfRotation.X + axisOfRotation.Y * axisOfRotation.Y + axisOfRotation.Z * axisOfRotation.Z);
            if (l == 0) throw new InvalidOperationException("Zero axis of rotation.");
            double half = angleInDegrees * Math.PI / 360, s = Math.Sin(half) / l;
            X = axisOfRotation.X * s; Y = axisOfRotation.Y * s; Z = axisOfRotation.Z * s; W = Math.Cos(half);
        }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double W { get; }
    }

    /// <summary>An affine 4x4 matrix for row vectors; the default value is the identity.</summary>
    public struct Matrix3D
    {
        // The linear part is stored as its difference from the identity, so that default(Matrix3D) is the identity.
        double d11, d12, d13, d21, d22, d23, d31, d32, d33;

        public static Matrix3D Identity { get { return new Matrix3D(); } }
        public void SetIdentity() { this = new Matrix3D(); }

        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public double OffsetZ { get; set; }

        double M(int r, int c)
        {
            switch (r * 3 + c)
            {
                case 0: return d11 + 1; case 1: return d12; case 2: return d13;
                case 3: return d21; case 4: return d22 + 1; case 5: return d23;
                case 6: return d31; case 7: return d32; default: return d33 + 1;
            }
        }

        static Matrix3D From(double[,] m, double ox, double oy, double oz)
        {
            return new Matrix3D
            {
                d11 = m[0, 0] - 1, d12 = m[0, 1], d13 = m[0, 2],
                d21 = m[1, 0], d22 = m[1, 1] - 1, d23 = m[1, 2],
                d31 = m[2, 0], d32 = m[2, 1], d33 = m[2, 2] - 1,
                OffsetX = ox, OffsetY = oy, OffsetZ = oz
            };
        }

        /// <summary>Appends the translation: points are moved by offset after this matrix.</summary>
        public void Translate(Vector3D offset) { OffsetX += offset.X; OffsetY += offset.Y; OffsetZ += offset.Z; }

        /// <summary>Appends the rotation: this = this * R(q).</summary>
        public void Rotate(Quaternion q)
        {
            double n = Math.Sqrt(q.X * q.X + q.Y * q.Y + q.Z * q.Z + q.W * q.W);
            double x = q.X / n, y = q.Y / n, z = q.Z / n, w = q.W / n;
            double[,] r =
            {
                { 1 - 2 * (y * y + z * z), 2 * (x * y + z * w), 2 * (x * z - y * w) },
                { 2 * (x * y - z * w), 1 - 2 * (x * x + z * z), 2 * (y * z + x * w) },
                { 2 * (x * z + y * w), 2 * (y * z - x * w), 1 - 2 * (x * x + y * y) },
            };
            double[,] m = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    for (int k = 0; k < 3; k++) m[i, j] += M(i, k) * r[k, j];
            double[] o = { OffsetX, OffsetY, OffsetZ }, no = new double[3];
            for (int j = 0; j < 3; j++) for (int k = 0; k < 3; k++) no[j] += o[k] * r[k, j];
            this = From(m, no[0], no[1], no[2]);
        }

        /// <summary>Transforms a vector (the offset does not apply to vectors).</summary>
        public Vector3D Transform(Vector3D v)
        {
            return new Vector3D(v.X * M(0, 0) + v.Y * M(1, 0) + v.Z * M(2, 0), v.X * M(0, 1) + v.Y * M(1, 1) + v.Z * M(2, 1), v.X * M(0, 2) + v.Y * M(1, 2) + v.Z * M(2, 2));
        }

        public override string ToString()
        {
            return string.Format(Globalization.CultureInfo.InvariantCulture, "{0},{1},{2},0,{3},{4},{5},0,{6},{7},{8},0,{9},{10},{11},1",
                M(0, 0), M(0, 1), M(0, 2), M(1, 0), M(1, 1), M(1, 2), M(2, 0), M(2, 1), M(2, 2), OffsetX, OffsetY, OffsetZ);
        }
    }
}
