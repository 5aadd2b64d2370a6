// Stand-in for Teigha.Geometry of the Teigha library: points, vectors, and matrices that are
// displacements (the default matrix is the identity).
using System;
using System.Globalization;

namespace Teigha.Geometry
{
    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public struct Matrix3d
    {
        /// <summary>
        /// This stub's matrix holds only a translation, so TransformBy just adds it; Teigha's
        /// Matrix3d is a full transform that also rotates and scales.
        /// </summary>
        public Vector3d Translation { get; private set; }

        public static Matrix3d Displacement(Vector3d vector)
        {
            return new Matrix3d { Translation = vector };
        }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d TransformBy(Matrix3d matrix)
        {
            Vector3d t = matrix.Translation;
            return new Point3d(X + t.X, Y + t.Y, Z + t.Z);
        }

        public Vector3d GetVectorTo(Point3d point)
        {
            return new Vector3d(point.X - X, point.Y - Y, point.Z - Z);
        }

        public bool IsEqualTo(Point3d point)
        {
            Vector3d d = GetVectorTo(point);
            return Math.Sqrt(d.X * d.X + d.Y * d.Y + d.Z * d.Z) <= 1e-10;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
        }
    }
}
