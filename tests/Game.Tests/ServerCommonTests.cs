/*
 * versionValue weights three dotted parts by 1000, 100 and 10 and drops a fourth, so "2.1.3" gives
 * 2130; empty or null gives 0. Md5Sum returns the lowercase hex digest.
 */
using Xunit;

public class ServerCommonTests
{
    [Fact]
    public void VersionValueAndSigningHash()
    {
        Assert.Equal(2130, ServerCommon.versionValue("2.1.3"));
        Assert.Equal(2100, ServerCommon.versionValue("2.1.0.9"));
        Assert.Equal(0, ServerCommon.versionValue(""));
        Assert.Equal(0, ServerCommon.versionValue(null));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", ServerCommon.Md5Sum("abc"));
    }
}
