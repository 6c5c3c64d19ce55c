// Stand-in for DotSpatial.Symbology: the raster symbolizer settings that the program sets.
namespace DotSpatial.Symbology
{
    public class ShadedRelief
    {
        public bool IsUsed { get; set; }
        public float ElevationFactor { get; set; }
    }

    public class RasterSymbolizer
    {
        public RasterSymbolizer()
        {
            ShadedRelief = new ShadedRelief();
        }

        public ShadedRelief ShadedRelief { get; private set; }
    }
}
