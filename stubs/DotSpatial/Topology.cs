// Stand-in for DotSpatial.Topology: the coordinates and geometries that the program builds.
using System.Collections.Generic;
using System.Linq;

namespace DotSpatial.Topology
{
    public class Coordinate
    {
        public double X;
        public double Y;
        public double Z;

        public Coordinate(double x, double y, double z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// What FeatureSet.AddFeature takes: a geometry is its list of coordinates.
    /// </summary>
    public abstract class Geometry
    {
        public IList<Coordinate> Coordinates { get; protected set; }
    }

    public class Point : Geometry
    {
        public Point() : this(new Coordinate(0, 0))
        {
        }

        public Point(double x, double y, double z) : this(new Coordinate(x, y, z))
        {
        }

        public Point(Coordinate coordinate)
        {
            Coordinates = new[] { coordinate };
        }

        public double X { get { return Coordinates[0].X; } set { Coordinates[0].X = value; } }
        public double Y { get { return Coordinates[0].Y; } set { Coordinates[0].Y = value; } }
        public double Z { get { return Coordinates[0].Z; } set { Coordinates[0].Z = value; } }
    }

    public class LineString : Geometry
    {
        public LineString(IEnumerable<Point> points)
        {
            Coordinates = points.Select(p => p.Coordinates[0]).ToList();
        }
    }
}
