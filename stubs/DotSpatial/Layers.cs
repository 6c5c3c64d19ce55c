// Stand-in for DotSpatial.Controls' map layers: each draws itself simply in the map's view.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using DotSpatial.Data;
using DotSpatial.Symbology;

namespace DotSpatial.Controls
{
    public abstract class Layer
    {
        public string Name { get; set; }

        internal abstract string FileName { get; }
        internal abstract Extent Extent { get; }

        /// <summary>
        /// What the legend shows: the name, else the file's name.
        /// </summary>
        internal string LegendText { get { return Name ?? Path.GetFileName(FileName ?? ""); } }

        internal abstract void Draw(Graphics graphics, Func<double, double, PointF> toScreen);
    }

    public class MapFeatureLayer : Layer
    {
        private readonly FeatureSet featureSet;

        public MapFeatureLayer(FeatureSet featureSet)
        {
            this.featureSet = featureSet;
        }

        internal override string FileName { get { return featureSet.Filename; } }

        internal override Extent Extent
        {
            get
            {
                var all = featureSet.Features.SelectMany(f => f.Coordinates).ToList();
                return all.Count == 0 ? null : new Extent(all.Min(c => c.X), all.Min(c => c.Y), all.Max(c => c.X), all.Max(c => c.Y));
            }
        }

        internal override void Draw(Graphics graphics, Func<double, double, PointF> toScreen)
        {
            foreach (var feature in featureSet.Features)
            {
                var points = feature.Coordinates.Select(c => toScreen(c.X, c.Y)).ToArray();
                if (featureSet.FeatureType == FeatureType.Line) graphics.DrawLines(Pens.Blue, points);
                else graphics.FillRectangle(Brushes.Red, points[0].X - 1, points[0].Y - 1, 3, 3);
            }
        }
    }

    public class MapPointLayer : MapFeatureLayer
    {
        public MapPointLayer(FeatureSet featureSet) : base(featureSet)
        {
        }
    }

    public class MapLineLayer : MapFeatureLayer
    {
        public MapLineLayer(FeatureSet featureSet) : base(featureSet)
        {
        }
    }

    public interface IMapRasterLayer
    {
        IRaster DataSet { get; }
        RasterSymbolizer Symbolizer { get; }
        void WriteBitmap();
    }

    public class MapRasterLayer : Layer, IMapRasterLayer
    {
        private readonly Raster raster;
        private Bitmap bitmap;

        public MapRasterLayer(Raster raster)
        {
            this.raster = raster;
            Symbolizer = new RasterSymbolizer();
        }

        public IRaster DataSet { get { return raster; } }
        public RasterSymbolizer Symbolizer { get; private set; }
        internal override string FileName { get { return raster.Filename; } }
        internal override Extent Extent { get { return raster.Extent; } }

        /// <summary>
        /// Makes the image that the map draws: each cell grey from Minimum (black) to Maximum
        /// (white), NODATA cells left clear.
        /// </summary>
        public void WriteBitmap()
        {
            // Symbolizer is ignored in this stub, so shaded relief never shows; DotSpatial's layer
            // builds the bitmap from its symbolizer.
            bitmap = new Bitmap(raster.NumColumns, raster.NumRows);
            double range = raster.Maximum - raster.Minimum;
            for (int row = 0; row < raster.NumRows; row++)
            {
                for (int column = 0; column < raster.NumColumns; column++)
                {
                    double value = raster.Value[row, column];
                    int grey = range > 0 ? (int)(255 * (value - raster.Minimum) / range) : 128;
                    bitmap.SetPixel(column, row, value == raster.NoDataValue ? Color.Transparent : Color.FromArgb(grey, grey, grey));
                }
            }
        }

        internal override void Draw(Graphics graphics, Func<double, double, PointF> toScreen)
        {
            if (bitmap == null) return;
            Extent extent = raster.Extent;
            PointF topLeft = toScreen(extent.MinX, extent.MaxY), bottomRight = toScreen(extent.MaxX, extent.MinY);
            graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            graphics.DrawImage(bitmap, new RectangleF(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y));
        }
    }
}
