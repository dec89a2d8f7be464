using System;
using Xunit;

// getResourceAsStream and colorFromArgb need a WPF/Silverlight host and are not run here.
public class CSharpUtilsTests
{
    [Fact]
    public void HelpersRunWithoutAHost()
    {
        Assert.Equal(new byte[] { 104, 0xc3, 0xa9 }, CSharpUtils.string_toByteArray("h\u00e9"));
        Assert.Equal(Math.PI, CSharpUtils.DegreeToRadian(180), 12);
        Assert.Equal("FF", CSharpUtils.IntToHex(255));
        Assert.Equal("1F0", CSharpUtils.IntToHex(0x1F0));
        Assert.Equal("0", CSharpUtils.IntToHex(0));
    }
}
