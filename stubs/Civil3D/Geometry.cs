// Stand-in for the host's Autodesk.AutoCAD.Geometry: points, vectors, matrices and tolerances.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Tolerance
    {
        public Tolerance(double equalVector, double equalPoint)
        {
            EqualVector = equalVector;
            EqualPoint = equalPoint;
        }

        public double EqualVector { get; }
        public double EqualPoint { get; }

        public static Tolerance Global => new Tolerance(1e-12, 1e-10);
    }

    public partial struct Vector3d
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
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);

        public Vector3d MultiplyBy(double value) => new Vector3d(X * value, Y * value, Z * value);
        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public Vector3d GetNormal() => MultiplyBy(1 / Length);

        public static Vector3d operator *(Vector3d v, double value) => v.MultiplyBy(value);
        public static Vector3d operator /(Vector3d v, double value) => v.MultiplyBy(1 / value);
        public static Vector3d operator -(Vector3d v) => v.MultiplyBy(-1);
    }

    public partial struct Vector2d
    {
        public Vector2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        // angle from the X axis, 0 to 2 pi
        public double Angle
        {
            get
            {
                double angle = Math.Atan2(Y, X);
                return angle < 0 ? angle + 2 * Math.PI : angle;
            }
        }
    }

    public partial struct Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public Vector2d GetVectorTo(Point2d point) => new Vector2d(point.X - X, point.Y - Y);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
    }

    public partial class Plane
    {
        public Plane(Point3d origin, Vector3d normal)
        {
            PointOnPlane = origin;
            Normal = normal.GetNormal();
        }

        public Point3d PointOnPlane { get; }
        public Vector3d Normal { get; }
    }

    public partial struct Point3d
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

        public static Point3d Origin => new Point3d(0, 0, 0);

        public double DistanceTo(Point3d point) => (point - this).Length;

        public bool IsEqualTo(Point3d point, Tolerance tolerance) => DistanceTo(point) <= tolerance.EqualPoint;

        public Point3d TransformBy(Matrix3d matrix) => matrix.Apply(this);

        public Vector3d GetVectorTo(Point3d point) => point - this;

        // the point moved along the direction onto the plane
        public Point3d Project(Plane plane, Vector3d direction)
        {
            double t = (plane.PointOnPlane - this).DotProduct(plane.Normal) / direction.DotProduct(plane.Normal);
            return this + direction * t;
        }

        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator +(Point3d a, Vector3d v) => new Point3d(a.X + v.X, a.Y + v.Y, a.Z + v.Z);
        public static Point3d operator -(Point3d a, Vector3d v) => new Point3d(a.X - v.X, a.Y - v.Y, a.Z - v.Z);
        public static bool operator ==(Point3d a, Point3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Point3d p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 17);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);

        // "x,y" or "x,y,z": the form of a point in a drawing file and in a prompt answer
        public static Point3d Parse(string text)
        {
            string[] parts = text.Trim().Trim('(', ')').Split(',');
            if (parts.Length < 2 || parts.Length > 3)
            {
                throw new FormatException("Not a point: " + text);
            }
            double[] values = new double[3];
            for (int i = 0; i < parts.Length; i++)
            {
                values[i] = double.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            return new Point3d(values[0], values[1], values[2]);
        }
    }

    // a 4x4 transformation, row by row
    public partial struct Matrix3d
    {
        private readonly double[] m;

        private Matrix3d(double[] values)
        {
            m = values;
        }

        private double[] Values => m ?? Identity.m;

        public static Matrix3d Identity => new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });

        public static Matrix3d Displacement(Vector3d vector) =>
            new Matrix3d(new double[] { 1, 0, 0, vector.X, 0, 1, 0, vector.Y, 0, 0, 1, vector.Z, 0, 0, 0, 1 });

        // rotation by the angle about the axis through the center (right hand rule)
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d u = axis.GetNormal();
            double c = Math.Cos(angle);
            double s = Math.Sin(angle);
            double t = 1 - c;
            Matrix3d rotation = new Matrix3d(new double[]
            {
                t * u.X * u.X + c, t * u.X * u.Y - s * u.Z, t * u.X * u.Z + s * u.Y, 0,
                t * u.X * u.Y + s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z - s * u.X, 0,
                t * u.X * u.Z - s * u.Y, t * u.Y * u.Z + s * u.X, t * u.Z * u.Z + c, 0,
                0, 0, 0, 1
            });
            return Displacement(center - Point3d.Origin) * rotation * Displacement(Point3d.Origin - center);
        }

        // from the coordinates of a plane with this normal (arbitrary axis rule) to the world
        public static Matrix3d PlaneToWorld(Vector3d normal)
        {
            Vector3d z = normal.GetNormal();
            Vector3d x = (Math.Abs(z.X) < 1.0 / 64 && Math.Abs(z.Y) < 1.0 / 64 ? Vector3d.YAxis : Vector3d.ZAxis).CrossProduct(z).GetNormal();
            return Axes(Point3d.Origin, x, z.CrossProduct(x), z);
        }

        public static Matrix3d AlignCoordinateSystem(Point3d fromOrigin, Vector3d fromXAxis, Vector3d fromYAxis, Vector3d fromZAxis,
            Point3d toOrigin, Vector3d toXAxis, Vector3d toYAxis, Vector3d toZAxis) =>
            Axes(toOrigin, toXAxis, toYAxis, toZAxis) * Axes(fromOrigin, fromXAxis, fromYAxis, fromZAxis).Inverse();

        private static Matrix3d Axes(Point3d origin, Vector3d x, Vector3d y, Vector3d z) =>
            new Matrix3d(new double[] { x.X, y.X, z.X, origin.X, x.Y, y.Y, z.Y, origin.Y, x.Z, y.Z, z.Z, origin.Z, 0, 0, 0, 1 });

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            double[] r = new double[16];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        r[i * 4 + j] += a.Values[i * 4 + k] * b.Values[k * 4 + j];
                    }
                }
            }
            return new Matrix3d(r);
        }

        // Gauss-Jordan elimination
        public Matrix3d Inverse()
        {
            double[] a = (double[])Values.Clone();
            double[] r = (double[])Identity.m.Clone();
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < 4; row++)
                {
                    if (Math.Abs(a[row * 4 + col]) > Math.Abs(a[pivot * 4 + col]))
                    {
                        pivot = row;
                    }
                }
                for (int k = 0; k < 4; k++)
                {
                    Swap(a, col * 4 + k, pivot * 4 + k);
                    Swap(r, col * 4 + k, pivot * 4 + k);
                }
                double d = a[col * 4 + col];
                for (int k = 0; k < 4; k++)
                {
                    a[col * 4 + k] /= d;
                    r[col * 4 + k] /= d;
                }
                for (int row = 0; row < 4; row++)
                {
                    double f = a[row * 4 + col];
                    if (row != col && f != 0)
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            a[row * 4 + k] -= f * a[col * 4 + k];
                            r[row * 4 + k] -= f * r[col * 4 + k];
                        }
                    }
                }
            }
            return new Matrix3d(r);
        }

        private static void Swap(double[] values, int i, int j)
        {
            double t = values[i];
            values[i] = values[j];
            values[j] = t;
        }

        internal Point3d Apply(Point3d p)
        {
            double[] a = Values;
            return new Point3d(
                a[0] * p.X + a[1] * p.Y + a[2] * p.Z + a[3],
                a[4] * p.X + a[5] * p.Y + a[6] * p.Z + a[7],
                a[8] * p.X + a[9] * p.Y + a[10] * p.Z + a[11]);
        }
    }
}
