/*
 * Loads a named text file from one of three places, chosen by ReaderType: the app's persistent
 * data folder, Unity Resources, or the "gametext" asset bundle. Each returns the whole content
 * split by a separator string, or null when the file cannot be found.
 */
using System.IO;
using UnityEngine;

public class TxtReader : MonoBehaviour
{
    public enum ReaderType
    {
        outResource,
        inResource,
        assetbundle
    }


	public static string[] Read(string path, string filename, ReaderType type)
	{
		return Read(path, filename, "\n", type);
	}

	public static string[] Read(string path, string filename, string split, ReaderType type)
    {
		string[] ret = null;
		// An unmatched type leaves the result null.
		switch (type)
		{


            case ReaderType.outResource:
			ret = DataFromAppPath(path, filename, split);
			break;
            case ReaderType.inResource:
			ret = DataFromResourcePath(path, filename, split);
			break;
            case ReaderType.assetbundle:
			ret = DataFromAssetBundlePath(path, filename, split);
			break;
		}
		return ret;
	}

	/// <summary>
	/// Reads everything and closes the reader. An empty separator returns the content as one
	/// element. Empty pieces are kept, so text ending in "\n" yields a final empty string.
	/// </summary>
	private static string[] GetContent(StreamReader sr, string SplitText)
	{
		string content = sr.ReadToEnd();
		sr.Close();

		string[] ret = { content };
		if (SplitText.Length > 0)
		{
			ret = content.Split(new string[] { SplitText }, System.StringSplitOptions.None);
		}

		return ret;
	}


	/// <summary>
	/// txt 在手機端，是放在 Application.persistentDataPath 
	/// </summary>
	static string[] DataFromAppPath(string path, string filename, string split)
	{
		string DataPath = "";      // 指向存取 檔案在 Android 的路徑
		
		DataPath = Application.persistentDataPath + "/";
		// For example, path "Cfg/" and name "a" give persistentDataPath + "/Cfg/a.txt".
		DataPath += path + filename + ".txt";
		
		if (!File.Exists(DataPath))
		{
			Debug.Log("file not exists");
			return null;
		}
		
		StreamReader sr = new StreamReader(DataPath);
		return GetContent(sr, split);
	}


	/// <summary>
	/// txt 在手機端，是放在 Resource 路徑底下
	/// </summary>
	static string[] DataFromResourcePath(string path, string filename, string split)
	{
		// Resources.Load takes the path without an extension, unlike the other two sources, which
		// add ".txt".
		path += filename;

		TextAsset resource = (TextAsset)Resources.Load(path);

		if (resource == null)
		{
			Debug.LogWarning("* file path not found - " + path);
			return null;
		}

		StreamReader sr = new StreamReader(new MemoryStream(resource.bytes));
		return GetContent(sr, split);
	}


    /// <summary>
    /// txt 在手機端，是放在 AssetBundle 路徑底下
    /// </summary>
    static string[] DataFromAssetBundlePath(string path, string filename, string split)
    {
        path = string.Format("{0}{1}.txt", path, filename);

        // The bundle is loaded on first need and left loaded for later reads.
        if (!MyAssetBundle.IsLoad("gametext"))
        {
            MyAssetBundle.LoadAssetBundleFromBytes("gametext");
        }

        TextAsset resource = MyAssetBundle.Load<TextAsset>("gametext",path);

        if (resource == null)
        {
            Debug.LogWarning("* file path not found - " + path);
            return null;
        }

        StreamReader sr = new StreamReader(new MemoryStream(resource.bytes));
        return GetContent(sr, split);
    }

}
