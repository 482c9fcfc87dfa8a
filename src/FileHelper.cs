using System.IO;

/// <summary>
/// Whole-file reads and writes for the resource file cache.
/// </summary>
public class FileHelper
{
    public static void CreateDir(string dir)
    {
        FileUtils.MakeSureDirExists(dir);
    }

    /// <summary>
    /// The file's bytes, or null when there is no such file.
    /// </summary>
    public static byte[] ReadBinFile(string path)
    {
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    public static bool WriteBinFile(string path, byte[] content)
    {
        return FileUtils.CreateBinFile(path, content);
    }
}
