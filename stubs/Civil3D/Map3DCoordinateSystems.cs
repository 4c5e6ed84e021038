// Stand-in for MapGuide's coordinate systems (OSGeo.MapGuide): the catalog read from CoordinateSystems.csv beside this assembly,
// each system's description and WKT, and transforms between them through longitude and latitude (GRS 1980, no datum shift).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace OSGeo.MapGuide
{
    public partial class MgCoordinate : MgDisposable
    {
        internal MgCoordinate(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public partial class MgCoordinateSystemFactory : MgDisposable
    {
        public MgCoordinateSystemTransform GetTransform(MgCoordinateSystem source, MgCoordinateSystem target) => new MgCoordinateSystemTransform(source, target);

        public string ConvertCoordinateSystemCodeToWkt(string csCode) => GetCatalog().GetCoordinateSystemDictionary().GetCoordinateSystem(csCode).Wkt;

        public string ConvertEpsgCodeToWkt(int epsgCode) =>
            (MgCoordinateSystemCatalog.Systems.Values.FirstOrDefault(s => s.EpsgCode == epsgCode) ?? throw new ArgumentException("No coordinate system of EPSG code " + epsgCode + " in the catalog.")).Wkt;

        public string ConvertWktToCoordinateSystemCode(string wkt) =>
            (MgCoordinateSystemCatalog.Systems.Values.FirstOrDefault(s => s.Wkt == wkt) ?? throw new ArgumentException("No coordinate system of that WKT in the catalog.")).Code;
    }

    public partial class MgCoordinateSystemCatalog : MgDisposable
    {
    }

    public partial class MgCoordinateSystemDictionary : MgDisposable
    {
    }

    // a system of the catalog: geographic (LL), pseudo Mercator (MRCAT) or transverse Mercator (TM)
    public partial class MgCoordinateSystem : MgDisposable
    {
        /// <summary>
        /// Every system uses the GRS 1980 ellipsoid in this stub, whatever its datum, and no datum
        /// shift is made, whereas MapGuide takes the datum and ellipsoid from each system's
        /// definition.
        /// </summary>
        private const double A = 6378137.0;
        private const double F = 1 / 298.257222101;
        private string projection;
        private double lon0, lat0, k0, falseEasting, falseNorthing, unit;

        // the catalog's systems by code, from CoordinateSystems.csv
        internal static Dictionary<string, MgCoordinateSystem> ReadCatalog() => File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(MgCoordinateSystem).Assembly.Location), "CoordinateSystems.csv"))
            .Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => new MgCoordinateSystem(l.Split(new[] { ',' }, 11)))
            .ToDictionary(s => s.Code, StringComparer.OrdinalIgnoreCase);

        private MgCoordinateSystem(string[] fields)
        {
            double[] values = fields.Skip(3).Take(6).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            Code = fields[0];
            EpsgCode = int.Parse(fields[1], CultureInfo.InvariantCulture);
            projection = fields[2];
            lon0 = values[0];
            lat0 = values[1];
            k0 = values[2];
            falseEasting = values[3];
            falseNorthing = values[4];
            unit = values[5];
            Description = fields[9];
            Category = fields[10];
        }

        public int EpsgCode { get; }
        internal string Category { get; }

        internal string Wkt
        {
            get
            {
                // Every WKT here names the NAD83 datum, whatever the system's definition, whereas
                // MapGuide writes the system's own datum.
                string geographic = "GEOGCS[\"LL83\",DATUM[\"NAD83\",SPHEROID[\"GRS1980\",6378137.000,298.25722210]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.017453292519943295]]";
                if (projection == "LL")
                {
                    return geographic.Replace("LL83", Code);
                }
                string name = projection == "TM" ? "Transverse_Mercator" : "Popular_Visualisation_Pseudo_Mercator";
                return FormattableString.Invariant($"PROJCS[\"{Code}\",{geographic},PROJECTION[\"{name}\"],PARAMETER[\"false_easting\",{falseEasting / unit}],PARAMETER[\"false_northing\",{falseNorthing / unit}],PARAMETER[\"scale_factor\",{k0}],PARAMETER[\"central_meridian\",{lon0}],PARAMETER[\"latitude_of_origin\",{lat0}],UNIT[\"{(unit == 1 ? "Meter" : "Foot_US")}\",{unit}]]");
            }
        }

        public MgCoordinate ConvertToLonLat(double x, double y)
        {
            double e = (x - falseEasting) * unit;
            double n = (y - falseNorthing) * unit;
            switch (projection)
            {
                case "LL":
                    return new MgCoordinate(x, y);
                case "MRCAT":
                    return new MgCoordinate(e / A * 180 / Math.PI, (2 * Math.Atan(Math.Exp(n / A)) - Math.PI / 2) * 180 / Math.PI);
                default:
                    return TransverseMercatorInverse(e, n);
            }
        }

        public MgCoordinate ConvertFromLonLat(double longitude, double latitude)
        {
            double lon = longitude * Math.PI / 180;
            double lat = latitude * Math.PI / 180;
            switch (projection)
            {
                case "LL":
                    return new MgCoordinate(longitude, latitude);
                case "MRCAT":
                    // the projection's square ends at 85.05 degrees of latitude
                    if (Math.Abs(latitude) > 85.0511287798 || Math.Abs(longitude) > 180)
                    {
                        throw new ArgumentOutOfRangeException(nameof(latitude), "Outside of the coordinate system's range.");
                    }
                    return Projected(A * lon, A * Math.Log(Math.Tan(Math.PI / 4 + lat / 2)));
                default:
                    return TransverseMercatorForward(lon, lat);
            }
        }

        private MgCoordinate Projected(double e, double n) => new MgCoordinate(e / unit + falseEasting, n / unit + falseNorthing);

        private static double E2 => F * (2 - F);

        // the meridian's length from the equator to the latitude
        private static double MeridianArc(double lat)
        {
            double e2 = E2, e4 = e2 * e2, e6 = e4 * e2;
            return A * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * lat - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * Math.Sin(2 * lat)
                + (15 * e4 / 256 + 45 * e6 / 1024) * Math.Sin(4 * lat) - 35 * e6 / 3072 * Math.Sin(6 * lat));
        }

        // Snyder's series (USGS Professional Paper 1395, 8-9 and 8-10)
        private MgCoordinate TransverseMercatorForward(double lon, double lat)
        {
            double ep2 = E2 / (1 - E2);
            double n = A / Math.Sqrt(1 - E2 * Math.Sin(lat) * Math.Sin(lat));
            double t = Math.Tan(lat) * Math.Tan(lat);
            double c = ep2 * Math.Cos(lat) * Math.Cos(lat);
            double a = (lon - lon0 * Math.PI / 180) * Math.Cos(lat);
            double m = MeridianArc(lat), m0 = MeridianArc(lat0 * Math.PI / 180);
            double x = k0 * n * (a + (1 - t + c) * Math.Pow(a, 3) / 6 + (5 - 18 * t + t * t + 72 * c - 58 * ep2) * Math.Pow(a, 5) / 120);
            double y = k0 * (m - m0 + n * Math.Tan(lat) * (a * a / 2 + (5 - t + 9 * c + 4 * c * c) * Math.Pow(a, 4) / 24 + (61 - 58 * t + t * t + 600 * c - 330 * ep2) * Math.Pow(a, 6) / 720));
            return Projected(x, y);
        }

        private MgCoordinate TransverseMercatorInverse(double x, double y)
        {
            double ep2 = E2 / (1 - E2);
            double m = MeridianArc(lat0 * Math.PI / 180) + y / k0;
            double mu = m / (A * (1 - E2 / 4 - 3 * E2 * E2 / 64 - 5 * Math.Pow(E2, 3) / 256));
            double e1 = (1 - Math.Sqrt(1 - E2)) / (1 + Math.Sqrt(1 - E2));
            double lat1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + 151 * Math.Pow(e1, 3) / 96 * Math.Sin(6 * mu) + 1097 * Math.Pow(e1, 4) / 512 * Math.Sin(8 * mu);
            double c1 = ep2 * Math.Cos(lat1) * Math.Cos(lat1);
            double t1 = Math.Tan(lat1) * Math.Tan(lat1);
            double n1 = A / Math.Sqrt(1 - E2 * Math.Sin(lat1) * Math.Sin(lat1));
            double r1 = A * (1 - E2) / Math.Pow(1 - E2 * Math.Sin(lat1) * Math.Sin(lat1), 1.5);
            double d = x / (n1 * k0);
            double lat = lat1 - n1 * Math.Tan(lat1) / r1 * (d * d / 2 - (5 + 3 * t1 + 10 * c1 - 4 * c1 * c1 - 9 * ep2) * Math.Pow(d, 4) / 24
                + (61 + 90 * t1 + 298 * c1 + 45 * t1 * t1 - 252 * ep2 - 3 * c1 * c1) * Math.Pow(d, 6) / 720);
            double lon = lon0 * Math.PI / 180 + (d - (1 + 2 * t1 + c1) * Math.Pow(d, 3) / 6 + (5 - 2 * c1 + 28 * t1 - 3 * c1 * c1 + 8 * ep2 + 24 * t1 * t1) * Math.Pow(d, 5) / 120) / Math.Cos(lat1);
            return new MgCoordinate(lon * 180 / Math.PI, lat * 180 / Math.PI);
        }
    }

    // from one system of the catalog to another, through longitude and latitude (a point outside the target's range throws)
    public partial class MgTransform : MgDisposable
    {
        private readonly MgCoordinateSystem source;
        private readonly MgCoordinateSystem target;

        internal MgTransform(MgCoordinateSystem source, MgCoordinateSystem target)
        {
            this.source = source;
            this.target = target;
        }

        public MgCoordinate Transform(double x, double y)
        {
            MgCoordinate lonLat = source.ConvertToLonLat(x, y);
            return target.ConvertFromLonLat(lonLat.X, lonLat.Y);
        }
    }

    public partial class MgCoordinateSystemTransform : MgTransform
    {
        internal MgCoordinateSystemTransform(MgCoordinateSystem source, MgCoordinateSystem target) : base(source, target)
        {
        }
    }

    // geometry: the polygons a transform carries, and their envelopes
    public partial class MgGeometryFactory : MgDisposable
    {
        public MgCoordinate CreateCoordinateXY(double x, double y) => new MgCoordinate(x, y);

        public MgLinearRing CreateLinearRing(MgCoordinateCollection coordinates) => new MgLinearRing(coordinates);

        /// <summary>
        /// This stub drops the inner rings, so a polygon has no holes, whereas MapGuide keeps them
        /// as the polygon's interior rings.
        /// </summary>
        public MgPolygon CreatePolygon(MgLinearRing outerRing, MgLinearRingCollection innerRings) => new MgPolygon(outerRing);
    }

    public partial class MgCoordinateCollection : List<MgCoordinate>
    {
    }

    public partial class MgLinearRing : MgDisposable
    {
        internal MgLinearRing(IEnumerable<MgCoordinate> coordinates)
        {
            Points = coordinates.ToList();
        }

        internal List<MgCoordinate> Points { get; }
    }

    public partial class MgLinearRingCollection : List<MgLinearRing>
    {
    }

    public partial class MgPolygon : MgDisposable
    {
        private readonly MgLinearRing ring;

        internal MgPolygon(MgLinearRing ring)
        {
            this.ring = ring;
        }

        public MgCoordinateIterator Coordinates => new MgCoordinateIterator(ring.Points);

        public MgPolygon Transform(MgTransform transform) => new MgPolygon(new MgLinearRing(ring.Points.Select(p => transform.Transform(p.X, p.Y))));

        public MgEnvelope Envelope() => new MgEnvelope(ring.Points.Min(p => p.X), ring.Points.Min(p => p.Y), ring.Points.Max(p => p.X), ring.Points.Max(p => p.Y));
    }

    public partial class MgCoordinateIterator : MgDisposable
    {
        private readonly IEnumerator<MgCoordinate> points;

        internal MgCoordinateIterator(IEnumerable<MgCoordinate> points)
        {
            this.points = points.GetEnumerator();
        }

        public bool MoveNext() => points.MoveNext();

        public MgCoordinate GetCurrent() => points.Current;
    }

    public partial class MgEnvelope : MgDisposable
    {
        public MgEnvelope(double xMin, double yMin, double xMax, double yMax)
        {
            LowerLeftCoordinate = new MgCoordinate(xMin, yMin);
            UpperRightCoordinate = new MgCoordinate(xMax, yMax);
        }

        public MgCoordinate LowerLeftCoordinate { get; }
        public MgCoordinate UpperRightCoordinate { get; }
    }
}
