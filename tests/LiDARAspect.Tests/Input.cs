using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;

namespace LiDARAspect.Tests
{
    /// <summary>
    /// The tests' own input files, and a user's answers to the program's file dialogs.
    /// </summary>
    internal static class Input
    {
        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// 20 columns by 10 rows of 10 m from (1000, 2000), falling to the east; each cell differs.
        /// </summary>
        public static string Grid(string folder)
        {
            string path = Path.Combine(folder, "dem.asc");
            var rows = Enumerable.Range(0, 10).Select(r => string.Join(" ", Enumerable.Range(0, 20).Select(c => (500 - c - r / 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture))));
            File.WriteAllText(path, "ncols 20\nnrows 10\nxllcorner 1000\nyllcorner 2000\ncellsize 10\nNODATA_value -9999\n" + string.Join("\n", rows));
            return path;
        }

        /// <summary>
        /// n by n points 1 m apart on a plane falling 1 m a metre to the east, the first at the east.
        /// </summary>
        public static double[][] Plane(int n)
        {
            return Enumerable.Range(0, n * n).Select(i => new double[] { 1000 + n - 1 - i % n, 2000 + i / n, 100 - (n - 1 - i % n) }).ToArray();
        }

        public static string Points(string folder, string name, IEnumerable<double[]> points)
        {
            string path = Path.Combine(folder, name + ".shp");
            Shapefile.WriteAllFeatures(points.Select(p => (IFeature)new Feature(new Point(new CoordinateZ(p[0], p[1], p[2])), new AttributesTable { { "Id", 1 } })), path);
            return path;
        }

        /// <summary>
        /// A LAS 1.2 file of point format 0 or 1: scale 0.01, offset (1000, 2000, 50), GPS time
        /// 1000.5 + i and scan angle i % 30 - 15 for point i.
        /// </summary>
        public static string Las(string folder, byte format, double[][] points)
        {
            string path = Path.Combine(folder, "points.las");
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write("LASF".ToCharArray());
                writer.Write(new byte[20]);
                writer.Write(new byte[] { 1, 2 });
                writer.Write(new byte[68]);
                writer.Write((ushort)227);
                writer.Write(227u);
                writer.Write(0u);
                writer.Write(format);
                writer.Write((ushort)(format == 1 ? 28 : 20));
                writer.Write((uint)points.Length);
                writer.Write(new byte[20]);
                foreach (double value in new[] { 0.01, 0.01, 0.01, 1000, 2000, 50 }) writer.Write(value);
                writer.Write(new byte[48]);
                for (int i = 0; i < points.Length; i++)
                {
                    writer.Write((int)Math.Round((points[i][0] - 1000) / 0.01));
                    writer.Write((int)Math.Round((points[i][1] - 2000) / 0.01));
                    writer.Write((int)Math.Round((points[i][2] - 50) / 0.01));
                    writer.Write(new byte[4]);
                    writer.Write((sbyte)(i % 30 - 15));
                    writer.Write(new byte[3]);
                    if (format == 1) writer.Write(1000.5 + i);
                }
            }
            return path;
        }

        public static double Median(IEnumerable<double> values)
        {
            var sorted = values.OrderBy(v => v).ToList();
            return sorted[sorted.Count / 2];
        }

        public class Close : IEqualityComparer<double>
        {
            public bool Equals(double a, double b) { return Math.Abs(a - b) < 1e-6; }
            public int GetHashCode(double value) { return 0; }
        }

        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Clicks a menu item of the form and answers each file dialog it opens with the next
        /// path, as a user types it into the file-name box and presses Open.
        /// </summary>
        public static void Click(Form form, string item, params string[] paths)
        {
            var answers = new Queue<string>(paths);
            var answered = new HashSet<Form>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible && !answered.Contains(f));
                    if (dialog == null || answers.Count == 0) return;
                    answered.Add(dialog);
                    All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = answers.Dequeue();
                    All(dialog).OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
                };
                timer.Start();
                form.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
            }
        }
    }
}
