using System.Text;
using Game.UpdateSys;
using Xunit;

public class UpdateSysTests
{
    [Fact]
    public void VersionListGivesMajorVersionPackagesAndResources()
    {
        string list = "a/b.assetbundle,abc,10,3\r\n#version,2,0,0\n#updatePackage_2/p1.zip,ff,200\n\n";
        GameVersionEntryUtils.LoadVersionsInfoFromStr(list, out var major, out var reses, out var pkgs);
        Assert.Equal("2", major.version);
        Assert.Equal("abc", reses["a/b.assetbundle"].version);
        Assert.Equal("ff", pkgs["updatePackage_2/p1.zip"].version);
    }

    [Fact]
    public void VersionOfAContentIsItsMd5()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", GameVersionEntryUtils.GenVersion(Encoding.ASCII.GetBytes("abc")));
    }
}
