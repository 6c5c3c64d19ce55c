// Stand-in for DotSpatial.Controls' map, legend and strips: plain controls, no renderer. The map
// fits all its layers' extents into itself, north up, and draws them in that order.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DotSpatial.Data;
using DotSpatial.Topology;

namespace DotSpatial.Controls
{
    public enum ActionMode
    {
        Prompt,
        Always
    }

    public enum FunctionMode
    {
        None
    }

    public class GeoMouseArgs : MouseEventArgs
    {
        public GeoMouseArgs(MouseEventArgs e, Coordinate geographicLocation) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            GeographicLocation = geographicLocation;
        }

        public Coordinate GeographicLocation { get; private set; }
    }

    public class Map : Control
    {
        private Legend legend;

        public Map()
        {
            DoubleBuffered = true;
            Layers = new ObservableCollection<Layer>();
            Layers.CollectionChanged += (sender, e) =>
            {
                Invalidate();
                if (legend != null) legend.Invalidate();
            };
        }

        public event EventHandler<GeoMouseArgs> GeoMouseMove;

        public ObservableCollection<Layer> Layers { get; private set; }
        public string Projection { get; set; }
        /// <summary>
        /// Stored but never read in this stub, like the settings below; DotSpatial's map acts on
        /// them, for instance by prompting to define a projection.
        /// </summary>
        public ActionMode ProjectionModeDefine { get; set; }
        public ActionMode ProjectionModeReproject { get; set; }
        public FunctionMode FunctionMode { get; set; }
        public IProgressHandler ProgressHandler { get; set; }
        public bool CollectAfterDraw { get; set; }
        public bool CollisionDetection { get; set; }
        public bool ExtendBuffer { get; set; }
        public bool IsBusy { get; set; }
        public bool RedrawLayersWhileResizing { get; set; }
        public bool SelectionEnabled { get; set; }

        public Legend Legend
        {
            get { return legend; }
            set
            {
                legend = value;
                if (legend != null) legend.Map = this;
            }
        }

        /// <summary>
        /// Asks for an ESRI ASCII grid and adds it as a raster layer; null when cancelled.
        /// </summary>
        public IMapRasterLayer AddRasterLayer()
        {
            // Only .asc files can be picked here; DotSpatial's dialog lists every raster format
            // its data providers open.
            var dialog = new OpenFileDialog { Filter = @"ASCII grid|*.asc" };
            if (dialog.ShowDialog() != DialogResult.OK) return null;
            var raster = new Raster();
            raster.Open(dialog.FileName);
            var layer = new MapRasterLayer(raster);
            Layers.Add(layer);
            return layer;
        }

        /// <summary>
        /// Opens a point or line shapefile and adds it as a layer.
        /// </summary>
        public Layer AddLayer(string fileName)
        {
            var featureSet = new FeatureSet();
            featureSet.Open(fileName);
            Layer layer = featureSet.FeatureType == FeatureType.Line ? new MapLineLayer(featureSet) : (Layer)new MapPointLayer(featureSet);
            Layers.Add(layer);
            return layer;
        }

        // The view: the layers' joint extent (or the control itself when there is none), its
        // scale and the margins that centre it.
        private void View(out Extent extent, out double scale, out double left, out double top)
        {
            var extents = Layers.Select(l => l.Extent).Where(e => e != null).ToList();
            extent = extents.Count == 0 ? new Extent(0, 0, Width, Height)
                : new Extent(extents.Min(e => e.MinX), extents.Min(e => e.MinY), extents.Max(e => e.MaxX), extents.Max(e => e.MaxY));
            scale = Math.Min(Width / Math.Max(extent.Width, 1e-9), Height / Math.Max(extent.Height, 1e-9));
            left = (Width - extent.Width * scale) / 2;
            top = (Height - extent.Height * scale) / 2;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Extent extent;
            double scale, left, top;
            View(out extent, out scale, out left, out top);
            foreach (var layer in Layers)
            {
                layer.Draw(e.Graphics, (x, y) => new PointF((float)(left + (x - extent.MinX) * scale), (float)(top + (extent.MaxY - y) * scale)));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Extent extent;
            double scale, left, top;
            View(out extent, out scale, out left, out top);
            var location = new Coordinate(extent.MinX + (e.X - left) / scale, extent.MaxY - (e.Y - top) / scale);
            if (GeoMouseMove != null) GeoMouseMove(this, new GeoMouseArgs(e, location));
        }
    }

    /// <summary>
    /// Lists the names of its map's layers, one a line.
    /// </summary>
    public class Legend : Control
    {
        internal Map Map { get; set; }

        public Rectangle ControlRectangle { get; set; }
        public Rectangle DocumentRectangle { get; set; }
        public bool HorizontalScrollEnabled { get; set; }
        public bool VerticalScrollEnabled { get; set; }
        public int Indentation { get; set; }
        public bool IsInitialized { get; set; }
        public IProgressHandler ProgressHandler { get; set; }
        public bool ResetOnResize { get; set; }
        public Color SelectionFontColor { get; set; }
        public Color SelectionHighlight { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Map == null) return;
            for (int i = 0; i < Map.Layers.Count; i++)
            {
                e.Graphics.DrawString(Map.Layers[i].LegendText, Font, Brushes.Black, Indentation, 4 + i * (Font.Height + 4));
            }
        }
    }

    public class SpatialToolStrip : ToolStrip
    {
        public object ApplicationManager { get; set; }
        public Map Map { get; set; }
    }

    public class SpatialStatusStrip : StatusStrip, IProgressHandler
    {
        public ToolStripProgressBar ProgressBar { get; set; }
        public ToolStripStatusLabel ProgressLabel { get; set; }
    }
}
