// Stand-in for DotSpatial.Data's feature sets: features with a DataTable row each, read from
// and written to shapefiles through NetTopologySuite.IO.Esri.Shapefile.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DotSpatial.Topology;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using Nts = NetTopologySuite.Geometries;

namespace DotSpatial.Data
{
    public enum FeatureType
    {
        Unspecified,
        Point,
        Line
    }

    public interface IProgressHandler
    {
    }

    public interface IFeature
    {
        IList<Coordinate> Coordinates { get; }
        DataRow DataRow { get; }
    }

    public class Feature : IFeature
    {
        public Feature(IList<Coordinate> coordinates, DataRow dataRow)
        {
            Coordinates = coordinates;
            DataRow = dataRow;
        }

        public IList<Coordinate> Coordinates { get; private set; }
        public DataRow DataRow { get; private set; }
    }

    public class Extent
    {
        public double MinX, MinY, MaxX, MaxY;

        public Extent(double minX, double minY, double maxX, double maxY)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
        }

        public double Width { get { return MaxX - MinX; } }
        public double Height { get { return MaxY - MinY; } }
    }

    public class FeatureSet
    {
        public FeatureSet() : this(FeatureType.Unspecified)
        {
        }

        public FeatureSet(FeatureType featureType)
        {
            FeatureType = featureType;
            Features = new List<IFeature>();
            DataTable = new DataTable();
        }

        public FeatureType FeatureType { get; private set; }
        public List<IFeature> Features { get; private set; }
        public DataTable DataTable { get; private set; }
        public string Projection { get; set; }
        public string Filename { get; set; }

        /// <summary>
        /// Adds the geometry with a new row of DataTable, which carries the columns that exist now.
        /// </summary>
        public IFeature AddFeature(Geometry geometry)
        {
            DataRow row = DataTable.NewRow();
            DataTable.Rows.Add(row);
            var feature = new Feature(geometry.Coordinates, row);
            Features.Add(feature);
            return feature;
        }

        /// <summary>
        /// Replaces this set's features and table with those of a point or line shapefile.
        /// </summary>
        public void Open(string fileName)
        {
            Features.Clear();
            DataTable = new DataTable();
            using (var reader = Shapefile.OpenRead(fileName))
            {
                var type = reader.ShapeType;
                // Polygons and multipoints are taken as lines here; DotSpatial gives them their
                // own feature types.
                FeatureType = type == ShapeType.Point || type == ShapeType.PointM || type == ShapeType.PointZM ? FeatureType.Point : FeatureType.Line;
                foreach (var field in reader.Fields)
                {
                    DataTable.Columns.Add(field.Name, field.FieldType == DbfType.Character ? typeof(string)
                        : field.FieldType == DbfType.Logical ? typeof(bool)
                        : field.FieldType == DbfType.Date ? typeof(DateTime) : typeof(double));
                }
                while (reader.Read())
                {
                    var points = reader.Geometry.Coordinates.Select(c => new Point(c.X, c.Y, c.Z)).ToArray();
                    IFeature feature = AddFeature(FeatureType == FeatureType.Point ? points[0] : (Geometry)new LineString(points));
                    for (int i = 0; i < reader.Fields.Count; i++)
                    {
                        feature.DataRow[i] = reader.Fields[i].Value ?? DBNull.Value;
                    }
                }
            }
            // This stub neither reads nor writes a .prj file, so Projection is left as it was;
            // DotSpatial loads it with the shapefile.
            Filename = fileName;
        }

        /// <summary>
        /// Writes .shp, .shx and .dbf with DataTable's columns; points and lines keep their Z.
        /// </summary>
        public void SaveAs(string fileName, bool overwrite)
        {
            if (!overwrite && System.IO.File.Exists(fileName)) throw new System.IO.IOException(fileName + " exists.");
            var options = new ShapefileWriterOptions(FeatureType == FeatureType.Line ? ShapeType.PolyLineZM : ShapeType.PointZM);
            foreach (DataColumn column in DataTable.Columns)
            {
                options.AddField(column.ColumnName, column.DataType);
            }
            using (var writer = Shapefile.OpenWrite(fileName, options))
            {
                foreach (var feature in Features)
                {
                    var coordinates = feature.Coordinates.Select(c => new Nts.CoordinateZ(c.X, c.Y, c.Z)).ToArray();
                    writer.Geometry = FeatureType == FeatureType.Line ? new Nts.LineString(coordinates) : (Nts.Geometry)new Nts.Point(coordinates[0]);
                    for (int i = 0; i < DataTable.Columns.Count; i++)
                    {
                        object value = feature.DataRow[i];
                        writer.Fields[i].Value = value == DBNull.Value ? null : value;
                    }
                    writer.Write();
                }
            }
            Filename = fileName;
        }
    }
}
