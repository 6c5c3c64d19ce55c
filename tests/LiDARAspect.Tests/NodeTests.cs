using LiDARAspect;
using Xunit;

public class NodeTests
{
    [Fact]
    public void GetSlopeIsRiseOverRun()
    {
        var high = new Node { X = 0, Y = 0, Z = 5 };
        Assert.Equal(0.5, high.GetSlope(new Node { X = 4, Y = 0, Z = 3 }), 9);
    }
}
