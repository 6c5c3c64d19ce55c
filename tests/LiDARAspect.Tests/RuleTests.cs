/*
 * Checks Node's bearing and slope rules and that LASReader reads back point records from a small
 * format 0 file written by Input.Las, with Input.Close comparing the coordinates.
 */
using Xunit;

namespace LiDARAspect.Tests
{
    /// <summary>
    /// The rules the jobs rest on: a node's slope and aspect, and the LAS point records.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Bearings run clockwise from +Y: offset (2, 1) gives atan2(2, 1) = 63.4349, and (2, -1)
        /// gives 180 - 63.4349; a zero offset gives 0.
        /// </summary>
        [Theory]
        [InlineData(2, 1, 63.4349)]
        [InlineData(2, -1, 116.5651)]
        [InlineData(-2, -1, 243.4349)]
        [InlineData(-2, 1, 296.5651)]
        [InlineData(0, 1, 0)]
        [InlineData(0, 0, 0)]
        public void GetAspectIsTheBearingToTheDownNode(double dx, double dy, double aspect)
        {
            var node = new Node { X = 10, Y = 20, Z = 5 };
            Assert.Equal(aspect, node.GetAspect(new Node { X = 10 + dx, Y = 20 + dy, Z = 1 }), 4);
        }

        [Fact]
        public void SlopeAndAspectFollowTheDownNode()
        {
            var node = new Node { X = 0, Y = 0, Z = 5 };
            // With no DownNode set, both Slope and Aspect are 0.
            Assert.Equal(0, node.Slope());
            Assert.Equal(0, node.Aspect());
            node.DownNode = new Node { X = 0, Y = -4, Z = 3 };
            // Drop 5 - 3 = 2 over a run of 4 gives 0.5, and a node due south gives 180.
            Assert.Equal(0.5, node.Slope(), 9);
            Assert.Equal(180, node.Aspect(), 9);
        }

        [Fact]
        public void LASReaderReadsFormatZeroWithoutGPSTime()
        {
            string las = Input.Las(Input.Folder(), 0, new[] { new[] { 1000.25, 2001.5, 40.0 }, new[] { 999.99, 2002.0, 60.01 } });
            var reader = new LASReader(las);
            Assert.Equal(2u, reader.header.NumberOfPointRecords);
            LASPointRecord second = reader.GetPointN(1);
            Assert.Equal(new[] { 999.99, 2002.0, 60.01 }, new[] { second.GetX(), second.GetY(), second.GetZ() }, new Input.Close());
            // Point format 0 holds no GPS time, so 0 is expected.
            Assert.Equal(0, second.GetGPSTime());
            Assert.Equal(-14, (int)second.GetScanAngle());
        }
    }
}
