// Stand-in for DotSpatial.Data's rasters: a grid read from an ESRI ASCII grid file (.asc).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DotSpatial.Topology;

namespace DotSpatial.Data
{
    public interface IRaster
    {
    }

    public struct RcIndex
    {
        public int Row;
        public int Column;
    }

    public class RasterBounds
    {
        private readonly Extent extent;
        private readonly double cellWidth;

        public RasterBounds(Extent extent, double cellWidth)
        {
            this.extent = extent;
            this.cellWidth = cellWidth;
        }

        /// <summary>
        /// The cell under the coordinate; row 0 is the northern row. Outside the grid it gives
        /// an index outside it.
        /// </summary>
        public RcIndex ProjToCell(Coordinate location)
        {
            return new RcIndex
            {
                Row = (int)Math.Floor((extent.MaxY - location.Y) / cellWidth),
                Column = (int)Math.Floor((location.X - extent.MinX) / cellWidth)
            };
        }
    }

    public class Raster : IRaster
    {
        public Raster()
        {
            Value = new double[0, 0];
        }

        /// <summary>
        /// Value[row, column], row 0 the northern row; a cell outside the grid throws.
        /// </summary>
        public double[,] Value { get; private set; }
        public int NumRows { get { return Value.GetLength(0); } }
        public int NumColumns { get { return Value.GetLength(1); } }
        public double CellWidth { get; private set; }
        public double Xllcenter { get; private set; }
        public double Yllcenter { get; private set; }
        public double NoDataValue { get; private set; }
        public double Maximum { get; private set; }
        public double Minimum { get; private set; }
        public string Projection { get; set; }
        public string Filename { get; private set; }

        public Extent Extent
        {
            get
            {
                double minX = Xllcenter - CellWidth / 2, minY = Yllcenter - CellWidth / 2;
                return new Extent(minX, minY, minX + NumColumns * CellWidth, minY + NumRows * CellWidth);
            }
        }

        public RasterBounds Bounds { get { return new RasterBounds(Extent, CellWidth); } }

        /// <summary>
        /// Reads an ESRI ASCII grid: its header lines, then the rows from north to south.
        /// </summary>
        public void Open(string fileName)
        {
            // This stub reads only ESRI ASCII grids; DotSpatial picks a data provider by the
            // file's extension.
            var header = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase) { { "nodata_value", double.NaN } };
            var tokens = File.ReadAllText(fileName).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int t = 0;
            for (; t + 1 < tokens.Length && char.IsLetter(tokens[t][0]); t += 2)
            {
                header[tokens[t]] = double.Parse(tokens[t + 1], System.Globalization.CultureInfo.InvariantCulture);
            }
            CellWidth = header["cellsize"];
            Xllcenter = header.ContainsKey("xllcenter") ? header["xllcenter"] : header["xllcorner"] + CellWidth / 2;
            Yllcenter = header.ContainsKey("yllcenter") ? header["yllcenter"] : header["yllcorner"] + CellWidth / 2;
            NoDataValue = header["nodata_value"];
            Value = new double[(int)header["nrows"], (int)header["ncols"]];
            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    Value[row, column] = double.Parse(tokens[t++], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            var data = Value.Cast<double>().Where(v => v != NoDataValue).DefaultIfEmpty().ToList();
            Maximum = data.Max();
            Minimum = data.Min();
            Filename = fileName;
        }
    }
}
