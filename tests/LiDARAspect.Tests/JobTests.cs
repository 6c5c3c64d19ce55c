using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;
using Xunit;

namespace LiDARAspect.Tests
{
    /// <summary>
    /// One test a menu job, run from the main window as a user runs it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and a fresh
        /// main window.
        /// </summary>
        private readonly string folder = Input.Folder();
        private readonly LiDARAspect form = new LiDARAspect();

        private Map Map { get { return Input.All(form).OfType<Map>().Single(); } }

        [Fact]
        public void StartShowsTheMenuAndTheMapCoordinatesUnderTheMouse()
        {
            Assert.Equal(new[] { "Load DEM", "Add Outlet", "Add LiDAR Shp", "Slope Delineation", "Creat Synthetic Points", "Aspect Show", "Load LiDAR Point" },
                form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            // OnMouseMove is protected, so reflection raises it to stand in for a real mouse over
            // the map.
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Map, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 20, 0) });
            // The status bar shows Y counted up from the map's bottom edge, so pixel row 20 on a
            // 300-high map reads Y: 280.
            Assert.Equal("X: 10, Y: " + (Map.Height - 20), Input.All(form).OfType<StatusStrip>().Single().Items[0].Text);
        }

        [Fact]
        public void LoadDemOpensTheGridAsARasterLayer()
        {
            string grid = Input.Grid(folder);
            Input.Click(form, "Load DEM", grid);
            Assert.Equal(grid, form.GridFile.Filename);
            Assert.Equal(499.99, form.GridFile.Value[1, 0], 9);
            Assert.Single(Map.Layers.OfType<IMapRasterLayer>());
        }

        [Fact]
        public void AddOutletReadsTheOutletPoints()
        {
            Input.Click(form, "Add Outlet", Input.Points(folder, "outlet", new[] { new double[] { 1195, 2050, 0 }, new double[] { 1195, 2070, 0 } }));
            Assert.Equal(new[] { 2050.0, 2070.0 }, form.OutLet.Features.Select(f => f.Coordinates[0].Y));
            Assert.Single(Map.Layers);
        }

        [Fact]
        public void AddLiDARShpPutsTheOutletsFirstThenThePointsWithTheirZ()
        {
            double[][] plane = Input.Plane(9);
            Input.Click(form, "Add LiDAR Shp", Input.Points(folder, "outlet", new[] { new double[] { 1020, 2004, 0 } }), Input.Points(folder, "lidar", plane));
            // 82 is the one outlet plus the 81 points of a 9 by 9 plane.
            Assert.Equal(82, form.Nodes.Length);
            Assert.Equal(new[] { 1020.0, 2004.0 }, new[] { form.Nodes[0].X, form.Nodes[0].Y });
            // Summing each point's coordinates checks that the points keep their file order after
            // the outlet.
            Assert.Equal(plane.Select(p => p[0] + p[1] + p[2]), form.Nodes.Skip(1).Select(n => n.X + n.Y + n.Z));
            Assert.Equal("SyntheticPoints", Map.Layers.Last().Name);
        }

        [Fact]
        public void CreatSyntheticPointsSpreadsNodesOverTheGridWithItsZ()
        {
            Input.Click(form, "Creat Synthetic Points");
            // Without a loaded DEM the job leaves Nodes null.
            Assert.Null(form.Nodes);
            Input.Click(form, "Load DEM", Input.Grid(folder));
            Input.Click(form, "Add Outlet", Input.Points(folder, "outlet", new[] { new double[] { 1195, 2050, 0 } }));
            form.nNodes = 400;
            // The job runs twice: 400 nodes plus the outlet must still give 401, so a second run
            // replaces the nodes rather than adding to them.
            Input.Click(form, "Creat Synthetic Points");
            Input.Click(form, "Creat Synthetic Points");
            Assert.Equal(401, form.Nodes.Length);
            Assert.Equal(401, form.SyntheticPoints.Features.Count);
            Assert.All(form.Nodes, n => Assert.True(n.X >= 1005 && n.X < 1205 && n.Y >= 2005 && n.Y < 2105));
            // At least one node lies near the far X edge, so the nodes are spread out rather than
            // bunched at the start.
            Assert.True(form.Nodes.Skip(1).Max(n => n.X) > 1150);
            foreach (Node node in form.Nodes.Where(n => n.X < 1200 && n.Y < 2100))
            {
                RcIndex cell = form.GridFile.Bounds.ProjToCell(new DotSpatial.Topology.Coordinate(node.X, node.Y));
                Assert.Equal(form.GridFile.Value[cell.Row, cell.Column], node.Z);
            }
        }

        [Fact]
        public void SlopeDelineationDrawsLinesDownhill()
        {
            Input.Click(form, "Add LiDAR Shp", Input.Points(folder, "outlet", new[] { new double[] { 1072, 2035, 0 } }), Input.Points(folder, "lidar", Input.Plane(20)));
            Input.Click(form, "Slope Delineation");
            Assert.Equal("Stream Network", Map.Layers.Last().Name);
            Assert.NotEmpty(form.NetLine.Features);
            // Each line's first point is higher than its second, so every line runs downhill.
            Assert.All(form.NetLine.Features, f => Assert.True(f.Coordinates[0].Z > f.Coordinates[1].Z));
        }

        [Fact]
        public void AspectShowGivesTheDownhillBearing()
        {
            Input.Click(form, "Add LiDAR Shp", Input.Points(folder, "outlet", new[] { new double[] { 1012, 2005, 0 } }), Input.Points(folder, "lidar", Input.Plane(12)));
            Input.Click(form, "Aspect Show");
            Input.Click(form, "Aspect Show");
            var aspects = form.AspectPoint.DataTable.Rows.Cast<DataRow>().Where(r => r["Aspect"] != System.DBNull.Value).Select(r => (double)r["Aspect"]).ToList();
            // The median of 90 puts the downhill neighbour to the east, and a few odd edge nodes
            // cannot shift it.
            Assert.Equal(90, Input.Median(aspects), 6);
        }

        [Fact]
        public void LoadLiDARPointWritesThePointsAndTheirAspect()
        {
            double[][] plane = Input.Plane(10);
            string las = Input.Las(folder, 1, plane);
            Input.Click(form, "Load LiDAR Point", las);

            var points = new FeatureSet();
            points.Open(las + ".shp");
            Assert.Equal(100, points.Features.Count);
            for (int i = 0; i < 100; i++)
            {
                DataRow row = points.Features[i].DataRow;
                // Close allows small differences, since LAS stores coordinates as scaled integers.
                Assert.Equal(plane[i], new[] { (double)row["X"], (double)row["Y"], (double)row["Z"] }, new Input.Close());
                Assert.Equal(1000.5 + i, (double)row["GPSTime"]);
                // ScanAngle is stored as text and cycles from -15 to 14 with the record index.
                Assert.Equal((i % 30 - 15).ToString(), row["ScanAngle"]);
            }
            var aspect = new FeatureSet();
            aspect.Open(las + "Aspect.shp");
            var written = aspect.DataTable.Rows.Cast<DataRow>().Where(r => r["Aspect"] != System.DBNull.Value).ToList();
            Assert.Equal(100, written.Count);
            Assert.All(aspect.Features, f => Assert.True(f.Coordinates[0].X >= 1000));
            // Only sloped rows count, because a point with no down node gets an aspect of 0.
            Assert.Equal(90, Input.Median(written.Where(r => (double)r["Slope"] > 0).Select(r => (double)r["Aspect"])), 6);
            Assert.Equal(2, Map.Layers.Count);

            string second = Input.Las(Input.Folder(), 1, Input.Plane(12));
            Input.Click(form, "Load LiDAR Point", second);
            points.Open(second + ".shp");
            // points is reopened on the second file, and 144 is 12 by 12, so that file holds only
            // the second cloud.
            Assert.Equal(144, points.Features.Count);
        }
    }
}
