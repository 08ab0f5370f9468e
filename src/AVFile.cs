using System.Collections.Generic;


/// <summary>
/// Writes only go to a static in-memory dictionary that lasts for the process, while reads load
/// from Resources instead.
/// </summary>
public class AVFile
{
    static Dictionary<string, string> m_FakeFileIO = new Dictionary<string, string>();

    public static void WriteAllText(string path, string contents)
    {
        // Writing an existing path replaces its contents.
        if (m_FakeFileIO.ContainsKey(path))
        {
            m_FakeFileIO[path] = contents;
        }
        else
        {
            m_FakeFileIO.Add(path, contents);
        }
    }
    public static string ReadAllText(string path)
    {
        // Resources.Load takes a path relative to a Resources folder without extension, and
        // returns null if nothing is found there; so does this.
        UnityEngine.TextAsset asset = UnityEngine.Resources.Load(path) as UnityEngine.TextAsset;
        if (asset == null)
        {
            return null;
        }
        UnityEngine.Debug.Log(asset.text);
        return asset.text;
    }

    /// <summary>
    /// Reports only paths written through WriteAllText in this session.
    /// </summary>
    public static bool Exists(string path)
    {
        return m_FakeFileIO.ContainsKey(path);
    }
}
