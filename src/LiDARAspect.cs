/*
 * Loads elevation points from a DEM raster, a point shapefile or a LAS file into the shared Nodes
 * array and a two-dimensional k-d tree keyed on (X, Y). Outlet points from OutLet fill the first
 * slots of Nodes whenever a loader includes them. The delineation and aspect handlers start a
 * recursive walk from a fixed node: each step asks the tree for K nearest neighbours and, for
 * every higher one, may point that neighbour's DownNode at the current node before recursing
 * uphill. Nodes that end with a DownNode are then written out as line segments or as points with
 * Aspect (and Slope) attributes. The walks need a loader to have filled Nodes and _tree first.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DotSpatial.Controls;
using DotSpatial.Topology;
using DotSpatial.Data;
using DotSpatial.Symbology;
using System.IO;
using System.Collections;
using DotSpatial.Topology.KDTree;

namespace LiDARAspect
{
    public partial class LiDARAspect : Form
    {
        /// <summary>
        /// Only its Projection is set, in the DEM loader; elevations are sampled from GridFile
        /// instead.
        /// </summary>
        public Raster DEMRaster = new Raster();
        /// <summary>
        /// Each loader replaces this tree, so neighbour searches see only the most recently loaded
        /// node set.
        /// </summary>
        public KdTree _tree = new KdTree(2);
        public FeatureSet LiDARFeatureSet = new FeatureSet(FeatureType.Point);
        private SpatialToolStrip spatialToolStrip1;
        private Map map1;
        private Legend legend1;
        /// <summary>
        /// Stays null until a DEM loads as a Raster; the synthetic-point handler returns early
        /// while it is null.
        /// </summary>
        public Raster GridFile;
        /// <summary>
        /// Only the first coordinate of each outlet feature is used, and outlets occupy Nodes[0] to
        /// Nodes[count - 1].
        /// </summary>
        public FeatureSet OutLet = new FeatureSet();
        public FeatureSet SyntheticPoints = new FeatureSet(FeatureType.Point);
        public FeatureSet SlopePoint = new FeatureSet(FeatureType.Point);
        public FeatureSet AspectPoint = new FeatureSet(FeatureType.Point);
        public FeatureSet LASPoint = new FeatureSet(FeatureType.Point);
        public FeatureSet NetLine = new FeatureSet(FeatureType.Line);
        /// <summary>
        /// Number of random points to generate; the LiDAR shapefile loader overwrites it with its
        /// point count plus the outlet count, and a later synthetic run then uses that value.
        /// </summary>
        public int nNodes = 100000;
        public int numofshape;
        /// <summary>
        /// Read by both walk handlers and replaced as a whole by every loader.
        /// </summary>
        public Node[] Nodes;
        public ArrayList randomList = new ArrayList();

        public LiDARAspect()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent so map1 exists; the handler writes the cursor's
            // geographic X and Y to the status label.
            map1.GeoMouseMove += Map_GeoMouseMove;
        }

        private void Map_GeoMouseMove(object sender, GeoMouseArgs e)
        {
            tssCoordinateLabel.Text = string.Format("X: {0}, Y: {1}", e.GeographicLocation.X, e.GeographicLocation.Y);
        }

        private void loadDEMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Replaces the designer's Prompt setting before the raster is added, so the
            // define-projection action is taken without prompting.
            map1.ProjectionModeDefine = ActionMode.Always;
            IMapRasterLayer layer = map1.AddRasterLayer();
            // A null layer leaves GridFile unchanged and skips the symbology changes below.
            if (layer == null)
            {
                MessageBox.Show("Please select a raster layer.");
                return;
            }
            else
            {
                IRaster dataSet = layer.DataSet;
                // GridFile becomes null if the data set is not a Raster instance.
                GridFile = dataSet as Raster;
            }

            DEMRaster.Projection = map1.Projection;
            // Shaded relief with an elevation factor of -4 affects only drawing, not the cell
            // values read later.
            layer.Symbolizer.ShadedRelief.IsUsed = true;
            layer.Symbolizer.ShadedRelief.ElevationFactor = -4;
            layer.WriteBitmap();
        }

        private void addOutletToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = @"SHP|*.shp" };
            if (dialog.ShowDialog() != DialogResult.OK) return;
            // OutLet is the set node construction reads; the map gets its own layer from the same
            // file.
            OutLet.Open(dialog.FileName);
            map1.AddLayer(dialog.FileName);
        }

        private void creatSyntheticPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GridFile == null) return;

            //处理随机数
            var rd = new Random();
            randomList.Clear();
            // Fresh tree and feature set so repeated runs do not mix in points from an earlier
            // run.
            _tree = new KdTree(2);
            SyntheticPoints = new FeatureSet(FeatureType.Point);
            var al = new ArrayList(nNodes);
            for (var i = 0; i < nNodes; i++)
            {
                al.Add(i);
            }
            // This draws without replacement from al, so randomList ends up as a shuffled
            // permutation of 0..nNodes-1 with no repeats.
            for (var i = 0; i < nNodes; i++)
            {
                int index = rd.Next(0, al.Count);
                randomList.Add(al[index]);
                al.RemoveAt(index);
            }
            //初始化节点                        
            Nodes = new Node[nNodes + OutLet.Features.Count];
            double[] pts = new double[2];

            // Nodes holds outlets first, then synthetic points: with 3 outlets and 100000 points,
            // indices 0 to 2 are outlets and 3 to 100002 use randomList[0] to randomList[99999].
            for (int i = 0; i < Nodes.Length; i++)
            {
                Nodes[i] = new Node();
                if (i < OutLet.Features.Count)
                {
                    Nodes[i].X = OutLet.Features[i].Coordinates[0].X;
                    Nodes[i].Y = OutLet.Features[i].Coordinates[0].Y;
                }
                else
                {
                    // The offset i - OutLet.Features.Count + 1 makes the first non-outlet node use
                    // randomList[0].
                    Nodes[i].X = RandBetween(GridFile.Xllcenter, GridFile.Xllcenter + GridFile.NumColumns * GridFile.CellWidth, i - OutLet.Features.Count + 1);
                    // Y steps evenly with the index. With a height of 1000 and 100000 nodes in all,
                    // each node sits 0.01 above the previous one.
                    Nodes[i].Y = GridFile.Yllcenter + GridFile.Extent.Height / Nodes.Length * i;

                }
                pts[0] = Nodes[i].X;
                pts[1] = Nodes[i].Y;
                Coordinate c = new Coordinate(pts[0], pts[1]);
                Point p = new Point(c);
                // The Node is stored as the tree value, which is why the walks can cast Nearest
                // results to Node.
                _tree.Insert(pts, Nodes[i]);

                p.X = Nodes[i].X;
                p.Y = Nodes[i].Y;
                SyntheticPoints.AddFeature(p);
                // Converts the projected coordinate to a row and column of the DEM.
                var rcI = GridFile.Bounds.ProjToCell(c);
                try
                {
                    Nodes[i].Z = GridFile.Value[rcI.Row, rcI.Column];
                }
                catch
                {
                    // If the cell read throws, the node copies the previous node's Z, or takes 0
                    // when it is the first node.
                    if (i == 0)
                        Nodes[i].Z = 0;
                    else

                        Nodes[i].Z = Nodes[i - 1].Z;
                }//Node 的z值
            }
            SyntheticPoints.Projection = map1.Projection;
            var layer = new MapPointLayer(SyntheticPoints) { Name = "SyntheticPoints" };
            map1.Layers.Add(layer);
        }

        private void addLiDARShpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the outlet handler first, so the user picks an outlet shapefile and then the
            // LiDAR shapefile in a second dialog.
            addOutletToolStripMenuItem_Click(sender, e);
            OpenFileDialog dialog = new OpenFileDialog { Filter = @"SHP|*.shp" };
            if (dialog.ShowDialog() != DialogResult.OK) return;
            LiDARFeatureSet.Open(dialog.FileName);
            _tree = new KdTree(2);
            SyntheticPoints = new FeatureSet(FeatureType.Point);
            // After these two lines nNodes is the total node count, LiDAR points plus outlets.
            nNodes = LiDARFeatureSet.Features.Count;
            nNodes = nNodes + OutLet.Features.Count;
            //初始化节点
            Nodes = new Node[nNodes];
            double[] pts = new double[2];
            for (int i = 0; i < nNodes; i++)
            {
                Nodes[i] = new Node();
                if (i < OutLet.Features.Count)
                {
                    Nodes[i].X = OutLet.Features[i].Coordinates[0].X;
                    Nodes[i].Y = OutLet.Features[i].Coordinates[0].Y;
                }
                else
                {
                    Nodes[i].X = LiDARFeatureSet.Features[i - OutLet.Features.Count].Coordinates[0].X;
                    Nodes[i].Y = LiDARFeatureSet.Features[i - OutLet.Features.Count].Coordinates[0].Y;
                    // Only LiDAR nodes get a Z from their coordinate; outlet nodes get no Z in
                    // this loop.
                    Nodes[i].Z = LiDARFeatureSet.Features[i - OutLet.Features.Count].Coordinates[0].Z;
                }
                pts[0] = Nodes[i].X;
                pts[1] = Nodes[i].Y;
                var c = new Coordinate(pts[0], pts[1]);
                var p = new Point(c);
                // Inserts only when Search returns null for this exact (X, Y), so a repeated
                // location keeps the first node in the tree while every node still goes into Nodes
                // and SyntheticPoints.
                if (_tree.Search(pts) == null)
                {
                    _tree.Insert(pts, Nodes[i]);
                }
                p.X = Nodes[i].X;
                p.Y = Nodes[i].Y;
                p.Z = Nodes[i].Z;
                SyntheticPoints.AddFeature(p);//加载为矢量数据
            }
            SyntheticPoints.Projection = map1.Projection;
            var layer = new MapPointLayer(SyntheticPoints) { Name = "SyntheticPoints" };
            map1.Layers.Add(layer);
        }

        private double RandBetween(double Low, double High, int i)
        {
            // randomList holds each of 0..n-1 exactly once, so a lies in [0, 1). i is 1-based
            // here, so i - 1 indexes the list. With 100000 entries, an entry of 25000 gives a =
            // 0.25, and the result is Low plus a quarter of (High - Low).
            var a = Convert.ToDouble(randomList[i - 1]) / randomList.Count;
            return (High - Low) * a + Low;
        }

        /// <summary>
        /// Depth-first uphill walk: recursion follows only neighbours with strictly greater Z, so
        /// it cannot loop, and its depth can reach the length of the longest rising chain of
        /// neighbours.
        /// </summary>
        private void ProcessSlope(Node CurrentNode, int K)
        {
            //递归
            double hjlslope;
            double[] pts = new double[2];
            pts[0] = CurrentNode.X;
            pts[1] = CurrentNode.Y;
            // If CurrentNode comes back among its own neighbours, the strict Z test below skips
            // it.
            object[] Neighbours = _tree.Nearest(pts, K);
            for (var i = 0; i < Neighbours.Length; i++)
            {
                var neighbour = (Node)Neighbours[i];
                if (neighbour.Z > CurrentNode.Z)
                {
                    var maxSlope = neighbour.Slope();
                    hjlslope = neighbour.GetSlope(CurrentNode);
                    // A neighbour is relinked whenever this comparison succeeds, so with several
                    // lower nodes its DownNode ends as the last one that passed.
                    if (hjlslope > maxSlope)
                    {
                        neighbour.DownNode = CurrentNode;
                    }
                    if (neighbour.Visited == false) ProcessSlope(neighbour, K);
                }
            }

            // Visited is set only after the neighbours are done, so a node reached along two
            // rising paths before it finishes is walked, and added to SlopePoint, more than once.
            CurrentNode.Visited = true;
            var p = new Point();
            p.X = CurrentNode.X;
            p.Y = CurrentNode.Y;
            p.Z = CurrentNode.Z;

            SlopePoint.AddFeature(p);
        }
        private void slopeDelineationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reset so each click draws only the current DownNode links.
            NetLine = new FeatureSet(FeatureType.Line);
            // Starts from Nodes[0], the first outlet when any are loaded, asking for 5000
            // neighbours per step.
            ProcessSlope(Nodes[0], 5000);
            for (var i = 0; i < Nodes.Length; i++)
            {
                // Each linked node becomes one three-dimensional segment from the node to its
                // DownNode.
                if (Nodes[i].DownNode != null)
                {
                    var vertice = new Point[2];
                    vertice[0] = new Point(Nodes[i].X, Nodes[i].Y, Nodes[i].Z);
                    vertice[1] = new Point(Nodes[i].DownNode.X, Nodes[i].DownNode.Y, Nodes[i].DownNode.Z);
                    var l = new LineString(vertice);
                    NetLine.AddFeature(l);
                }
            }
            NetLine.Projection = map1.Projection;
            var layer = new MapLineLayer(NetLine) { Name = "Stream Network" };
            map1.Layers.Add(layer);
        }

        private void aspectShowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AspectPoint = new FeatureSet(FeatureType.Point);
            // Visited flags left by any earlier walk on the same Nodes stay set, so those nodes
            // are not recursed into again; the outlets are then walked with only 8 neighbours
            // each.
            ProcessAspect(Nodes[1], 80);
            for (var j = 0; j < OutLet.Features.Count; j++)
            {
                ProcessAspect(Nodes[j], 8);
            }

            // Points that ProcessAspect appended get no Aspect value; only the loop below fills
            // the column.
            AspectPoint.DataTable.Columns.Add(new DataColumn("Aspect", typeof(Double)));
            for (int i = 0; i < Nodes.Length; i++)
            {
                if (Nodes[i].DownNode != null)
                {
                    Point ptAspect = new Point();
                    ptAspect.X = Nodes[i].X;
                    ptAspect.Y = Nodes[i].Y;
                    ptAspect.Z = Nodes[i].Z;

                    var aspectFeature = AspectPoint.AddFeature(ptAspect);
                    aspectFeature.DataRow.BeginEdit();
                    // Aspect is measured from the node toward its DownNode.
                    aspectFeature.DataRow["Aspect"] = Nodes[i].GetAspect(Nodes[i].DownNode);
                    aspectFeature.DataRow.EndEdit();

                }
            }

            var layer = new MapPointLayer(AspectPoint);
            AspectPoint.Projection = map1.Projection;
            map1.Layers.Add(layer);
        }
        /// <summary>
        /// This mirrors ProcessSlope, comparing against Slope() too, and appends the finished nodes
        /// to AspectPoint.
        /// </summary>
        private void ProcessAspect(Node CurrentNode, int K)
        {
            //递归
            double hjlslope;
            double[] pts = new double[2];
            pts[0] = CurrentNode.X;
            pts[1] = CurrentNode.Y;
            object[] Neighbours = _tree.Nearest(pts, K);
            for (var i = 0; i < Neighbours.Length; i++)
            {
                var neighbour = (Node)Neighbours[i];
                if (neighbour.Z > CurrentNode.Z)
                {
                    // The value returned by Slope() is compared against GetSlope() below.
                    var maxSlope = neighbour.Slope();
                    hjlslope = neighbour.GetSlope(CurrentNode);
                    if (hjlslope > maxSlope)
                    {
                        neighbour.DownNode = CurrentNode;
                    }
                    if (neighbour.Visited == false) ProcessAspect(neighbour, K);
                }
            }

            CurrentNode.Visited = true;
            Point p = new Point();
            p.X = CurrentNode.X;
            p.Y = CurrentNode.Y;
            p.Z = CurrentNode.Z;

            AspectPoint.AddFeature(p);
        }

        //LiDAR Point
        private void loadLiDARPointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = @"LAS|*.las" };
            if (dialog.ShowDialog() != DialogResult.OK) return;
            string path = dialog.FileName;

            LASReader lasReader = new LASReader(path);
            // Nodes is sized to the header's record count cast to int.
            int nNum = (int)lasReader.header.NumberOfPointRecords;
            Nodes = new Node[nNum];
            _tree = new KdTree(2);
            LASPoint = new FeatureSet(FeatureType.Point);
            AspectPoint = new FeatureSet(FeatureType.Point);

            // Columns are added before any feature so every new row carries them; Slope and Aspect
            // stay empty in this table.
            LASPoint.DataTable.Columns.Add(new DataColumn("Id", typeof(String)));
            LASPoint.DataTable.Columns.Add(new DataColumn("X", typeof(Double)));
            LASPoint.DataTable.Columns.Add(new DataColumn("Y", typeof(Double)));
            LASPoint.DataTable.Columns.Add(new DataColumn("Z", typeof(Double)));
            LASPoint.DataTable.Columns.Add(new DataColumn("GPSTime", typeof(Double)));
            LASPoint.DataTable.Columns.Add(new DataColumn("ScanAngle", typeof(String)));
            LASPoint.DataTable.Columns.Add(new DataColumn("Slope", typeof(Double)));
            LASPoint.DataTable.Columns.Add(new DataColumn("Aspect", typeof(Double)));

            for (uint i = 0; i < nNum; i++)
            {
                Point ptData = new Point();
                Nodes[i] = new Node();
                // Chained assignment fills the Node and the display point with the same
                // coordinate.
                Nodes[i].X = ptData.X = lasReader.GetPointN(i).GetX();
                Nodes[i].Y = ptData.Y = lasReader.GetPointN(i).GetY();
                Nodes[i].Z = ptData.Z = lasReader.GetPointN(i).GetZ();
                IFeature pointFeature = LASPoint.AddFeature(ptData);

                pointFeature.DataRow["Id"] = i.ToString();
                pointFeature.DataRow["X"] = ptData.X;
                pointFeature.DataRow["Y"] = ptData.Y;
                pointFeature.DataRow["Z"] = ptData.Z;
                pointFeature.DataRow["GPSTime"] = lasReader.GetPointN(i).GetGPSTime();
                pointFeature.DataRow["ScanAngle"] = lasReader.GetPointN(i).GetScanAngle();
                pointFeature.DataRow.EndEdit();

                double[] pts = new double[2];

                pts[0] = Nodes[i].X;
                pts[1] = Nodes[i].Y;
                // An insert that throws is ignored; that node stays in Nodes and LASPoint but is
                // absent from the tree, so no walk reaches it as a neighbour.
                try
                {
                    _tree.Insert(pts, Nodes[i]);
                }
                catch
                {
                }
            }

            // Saves beside the LAS file with ".shp" appended, for example "a.las" becomes
            // "a.las.shp", overwriting any existing file, then reopens it so Filename names the
            // saved copy.
            string datapath = path + ".shp";
            LASPoint.SaveAs(datapath, true);
            LASPoint.Open(datapath);
            LASPoint.Projection = map1.Projection;
            map1.AddLayer(LASPoint.Filename);

            // Needs at least two points for Nodes[1]. After the aspect walk every node it reached
            // is Visited, so the slope walk only rechecks Nodes[1]'s direct neighbours.
            ProcessAspect(Nodes[1], 80);
            ProcessSlope(Nodes[1], 80);
            // Points the aspect walk appended have these columns empty; the loop adds one more
            // point per node.
            AspectPoint.DataTable.Columns.Add(new DataColumn("Aspect", typeof(Double)));
            AspectPoint.DataTable.Columns.Add(new DataColumn("Slope", typeof(Double)));

            // Every node gets a point: a linked node gets aspect and slope toward its DownNode, an
            // unlinked one gets 0 for both.
            for (int i = 0; i < Nodes.Length; i++)
            {
                if (Nodes[i].DownNode != null)
                {
                    Point ptAspect = new Point();
                    ptAspect.X = Nodes[i].X;
                    ptAspect.Y = Nodes[i].Y;
                    ptAspect.Z = Nodes[i].Z;

                    IFeature aspectFeature = AspectPoint.AddFeature(ptAspect);
                    aspectFeature.DataRow.BeginEdit();
                    aspectFeature.DataRow["Aspect"] = Nodes[i].GetAspect(Nodes[i].DownNode);
                    aspectFeature.DataRow["Slope"] = Nodes[i].GetSlope(Nodes[i].DownNode);
                    aspectFeature.DataRow.EndEdit();
                }
                else
                {
                    Point ptAspect = new Point(Nodes[i].X, Nodes[i].Y, Nodes[i].Z);

                    IFeature aspectFeature = AspectPoint.AddFeature(ptAspect);
                    aspectFeature.DataRow.BeginEdit();
                    aspectFeature.DataRow["Aspect"] = 0;
                    aspectFeature.DataRow["Slope"] = 0;
                    aspectFeature.DataRow.EndEdit();
                }
            }

            // For "a.las" this yields "a.lasAspect.shp".
            string datapath2 = path + "Aspect.shp";
            AspectPoint.SaveAs(datapath2, true);
            AspectPoint.Open(datapath2);
            AspectPoint.Projection = map1.Projection;
            map1.AddLayer(AspectPoint.Filename);
        }
    }
}
