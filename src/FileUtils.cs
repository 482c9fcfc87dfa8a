using System.IO;
using System.Text;
using Plugins;
using UnityEngine;

/// <summary>
/// File helpers over the game's writable folders: root is the persistent data folder, resRoot the
/// folder under it that hot updates write resources into.
/// </summary>
public class FileUtils
{
    public static string root
    {
        get { return Application.persistentDataPath; }
    }

    public static string resRoot
    {
        get { return root + "/res"; }
    }

    public static string GetFileDir(string path)
    {
        return Path.GetDirectoryName(path);
    }

    public static void MakeSureDirExists(string dir)
    {
        Directory.CreateDirectory(dir);
    }

    public static bool IsFileExists(string path)
    {
        return File.Exists(path);
    }

    /// <summary>
    /// A file-name-safe key for a URL: the MD5 of its ASCII bytes as upper-case hex.
    /// </summary>
    public static string GetMd5ByUrl(string url)
    {
        return Zero.Utils.LuaUtils.instance.GetMd5ByUrl(url);
    }

    public static bool DeleteFile(string path)
    {
        if (!File.Exists(path))
        {
            return false;
        }
        File.Delete(path);
        return true;
    }

    public static bool DeleteDir(string path, bool recursive)
    {
        if (!Directory.Exists(path))
        {
            return false;
        }
        Directory.Delete(path, recursive);
        return true;
    }

    /// <summary>
    /// Empties the folder and keeps it.
    /// </summary>
    public static bool ClearDir(string path)
    {
        if (!Directory.Exists(path))
        {
            return false;
        }
        foreach (string file in Directory.GetFiles(path))
        {
            File.Delete(file);
        }
        foreach (string dir in Directory.GetDirectories(path))
        {
            Directory.Delete(dir, true);
        }
        return true;
    }

    public static void CreateOrWriteTxtFile(string path, string content)
    {
        MakeSureDirExists(GetFileDir(path));
        File.WriteAllText(path, content, new UTF8Encoding(false));
    }

    /// <summary>
    /// The file's text, or null when there is no such file.
    /// </summary>
    public static string ReadTxtFromFile(string path)
    {
        return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null;
    }

    public static bool CreateBinFile(string path, byte[] data)
    {
        try
        {
            MakeSureDirExists(GetFileDir(path));
            File.WriteAllBytes(path, data);
            return true;
        }
        catch (IOException e)
        {
            Debug.LogError("CreateBinFile " + path + ": " + e.Message);
            return false;
        }
    }

    public static string GenFileMD5(string path)
    {
        return File.Exists(path) ? MD5Hash.Get(File.ReadAllBytes(path)) : null;
    }

    /// <summary>
    /// Size in bytes, 0 when there is no such file.
    /// </summary>
    public static float GetFileSize(string path)
    {
        return File.Exists(path) ? new FileInfo(path).Length : 0;
    }
}
