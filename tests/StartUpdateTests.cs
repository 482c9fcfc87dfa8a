using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Game.UpdateSys;
using Plugins;
using Xunit;

/// The game's start as the host runs it (`host main --server`) in a process of its own, with an update to
/// make: the settings (a copy of the host's Resources, moved in with UNITY_RESOURCES_PATH as a device's build
/// would ship them) point the update URLs at a CDN folder whose version list differs from the shipped one by
/// one single file and one update package. The start downloads and applies both, then goes on to the Lua
/// layer's `GameCourse.OnAppInited` and exits 0 at its frame limit.
public class StartUpdateTests
{
    [Fact]
    public void TheStartUpdatesOnePackageAndOneFileFromTheCdnFolderThenGoesOn()
    {
        string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../host/bin/Release/net48"));
        string host = Path.Combine(bin, "host.exe");
        string streaming = Path.Combine(bin, "StreamingAssets");
        string temp = Path.Combine(Path.GetTempPath(), "startupd-" + Guid.NewGuid().ToString("N"));
        string data = Path.Combine(temp, "data"), cdn = Path.Combine(temp, "cdn"), resources = Path.Combine(temp, "Resources");
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(data, "dev"), "{\"loglevel\":62}");

        // The CDN folder. The single file and the package's file are shipped bundles given new bytes (a zip
        // comment), so they still load as bundles when the start goes on with the updated copies.
        string single = "MELRAVO/Xml/GlobalResConfig.assetbundle", inPkg = "Zero/Lua/lua.assetbundle";
        string pkg = "updatePackage_1/p1.zip", pkgVer = "updatePackage_1/p1.txt";
        byte[] singleBytes = Recommented(File.ReadAllBytes(Path.Combine(streaming, single)));
        byte[] inPkgBytes = Recommented(File.ReadAllBytes(Path.Combine(streaming, inPkg)));
        string inPkgLine = $"{inPkg},{MD5Hash.Get(inPkgBytes)},{inPkgBytes.Length},2";
        byte[] pkgBytes;
        using (var ms = new MemoryStream())
        using (var zip = new Ionic.Zip.ZipFile())
        {
            zip.AddEntry(inPkg, inPkgBytes);
            zip.AddEntry(pkgVer, Encoding.ASCII.GetBytes(inPkgLine + "\n"));
            zip.Save(ms);
            pkgBytes = ms.ToArray();
        }
        WriteFile(Path.Combine(cdn, single), singleBytes);
        WriteFile(Path.Combine(cdn, pkg), pkgBytes);
        string shipped = File.ReadAllText(Path.Combine(streaming, "GameVersion.txt"));
        var server = new StringBuilder();
        foreach (string line in shipped.Split('\n').Where(l => l.Length > 0))
        {
            if (line.StartsWith(single + ",")) server.Append($"{single},{MD5Hash.Get(singleBytes)},{singleBytes.Length},2\n");
            else if (line.StartsWith(inPkg + ",")) server.Append(inPkgLine + "\n");
            else server.Append(line + "\n");
        }
        Assert.Contains("#version,1,0,0", shipped);
        server.Append($"#{pkg},{MD5Hash.Get(pkgBytes)},{pkgBytes.Length}\n");
        WriteFile(Path.Combine(cdn, "GameVersion.txt"), Encoding.ASCII.GetBytes(server.ToString()));

        // The build's settings, with both update URLs at the CDN folder.
        CopyFolder(Path.Combine(bin, "Resources"), resources);
        string settings = Path.Combine(resources, "Settings/Global.json");
        string url = new Uri(cdn).AbsoluteUri;
        string json = Regex.Replace(File.ReadAllText(settings), "\"(updateUrl|updatePacakgeUrl)\"\\s*:\\s*\"[^\"]*\"", m => $"\"{m.Groups[1].Value}\": \"{url}\"");
        Assert.Equal(2, Regex.Matches(json, Regex.Escape(url)).Count);
        File.WriteAllText(settings, json);

        // One stream, so that the log's warnings and errors keep their place among its other lines.
        var info = new ProcessStartInfo("sh", "-c 'exec mono \"" + host + "\" main --server --frames 150 --data \"" + data + "\" 2>&1'")
        {
            UseShellExecute = false, RedirectStandardOutput = true,
        };
        info.EnvironmentVariables["UNITY_RESOURCES_PATH"] = resources;
        string log, local;
        byte[] singleGot, inPkgGot;
        using (var p = Process.Start(info))
        {
            log = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000));
            Assert.True(p.ExitCode == 0, "exit " + p.ExitCode + "\n" + log);
        }
        try
        {
            local = File.ReadAllText(Path.Combine(data, "res/GameVersion_local.txt"));
            singleGot = File.ReadAllBytes(Path.Combine(data, "res", single));
            inPkgGot = File.ReadAllBytes(Path.Combine(data, "res", inPkg));
            Assert.False(File.Exists(Path.Combine(data, "res", pkgVer)));
        }
        finally
        {
            Directory.Delete(temp, true);
        }

        Assert.DoesNotContain("[Exception]", log);
        Assert.Equal(singleBytes, singleGot);
        Assert.Equal(inPkgBytes, inPkgGot);
        // The local version list now has the server's versions: every file and the package.
        GameVersionEntryUtils.LoadVersionsInfoFromStr(server.ToString(), out GameMajorVersion serverMajor, out var serverRes, out var serverPkgs);
        GameVersionEntryUtils.LoadVersionsInfoFromStr(local, out GameMajorVersion localMajor, out var localRes, out var localPkgs);
        Assert.True(serverMajor.IsTheSameVersionWith(localMajor), local);
        Assert.Equal(serverRes.Keys.OrderBy(k => k), localRes.Keys.OrderBy(k => k));
        foreach (var entry in serverRes.Values) Assert.True(entry.IsTheSameVersionWith(localRes[entry.filePath]), entry.filePath + "\n" + local);
        Assert.Equal(new[] { pkg }, localPkgs.Keys);
        Assert.True(serverPkgs[pkg].IsTheSameVersionWith(localPkgs[pkg]), local);

        string[] steps = { "Raw dir exports finished", "APM error 20003", "APM error 20004", url + "/" + pkg + "?v=" + MD5Hash.Get(pkgBytes),
            "APM error 20005", url + "/" + single + "?v=" + MD5Hash.Get(singleBytes), "APM error 20006", "shader name: Custom/TransparentAlphaPattern",
            "加载公共图集成功", "加载lua文件成功", "[Lua] Main: the Lua layer is up", "callback_login", "[Lua] GameCourse.OnAppInited", "ran 150 frames" };
        int at = 0;
        foreach (string step in steps)
        {
            int found = log.IndexOf(step, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "step not reached in order: " + step + "\n" + log);
            at = found;
        }
        Assert.DoesNotContain("APM error 20007", log);
    }

    /// The bundle's zip with a comment: new bytes, the same entries.
    static byte[] Recommented(byte[] bundle)
    {
        using (var zip = Ionic.Zip.ZipFile.Read(new MemoryStream(bundle)))
        using (var ms = new MemoryStream())
        {
            zip.Comment = "hot update";
            zip.Save(ms);
            return ms.ToArray();
        }
    }

    static void WriteFile(string path, byte[] content)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, content);
    }

    static void CopyFolder(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            WriteFile(Path.Combine(to, file.Substring(from.Length + 1)), File.ReadAllBytes(file));
    }
}
