/*
 * Keeps one text file, Data.txt, in a folder chosen per platform. WriteData replaces its contents
 * with a single line. ParseData() returns the last line read, and ParseData(int) returns one
 * comma-separated field of that last line. Both readers return null when the file does not exist.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class FileIOMgr : MonoBehaviour
{
    public static FileIOMgr ins = null;

    void Awake()
    {
        ins = this;
    }

    public void WriteData(string strData)
    {
        string path = PathGeustInfoFile("Data.txt");
        Debug.Log(path);

        // FileMode.Create truncates any existing file, so each call keeps only the newest data.
        FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
        StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
        sw.WriteLine(strData);
        sw.Close();
        fs.Close();
    }

    public string ParseData()
    {
        string path = PathGeustInfoFile("Data.txt");

        if (File.Exists(path))
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);

            string data = sr.ReadLine();
            string last = null;
            while (data != null)
            {
                string[] s = data.Split(',');
                if (s.Length == 0)
                {
                    sr.Close();
                    return data;
                }
                // last holds the most recent line, so an empty file leaves it null and null is
                // returned.
                last = data;
                data = sr.ReadLine();
            }
            sr.Close();
            // 마지막 줄
            return last;
        }
        // 파일이 없는 경우
        return null;
    }

    public string ParseData(int num)
    {
        string path = PathGeustInfoFile("Data.txt");

        if (File.Exists(path))
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);

            string data = sr.ReadLine();
            string[] s = null;
            while (data != null)
            {
                // Only the split of the final line survives the loop; for a last line "3,7,9", num
                // 1 returns "7".
                s = data.Split(',');
                if (s.Length == 0)
                {
                    sr.Close();
                    return data;
                }
                data = sr.ReadLine();
            }
            sr.Close();
            // 마지막 줄
            return s[num];
        }
        // 파일이 없는 경우
        return null;
    }

    /// <summary>
    /// 파일경로 세팅
    /// </summary>
    /// <returns></returns>
    public string PathGeustInfoFile(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Application.persistentDataPath + "/" + filename;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            // Drops the final path segment of persistentDataPath, so the file goes in its parent
            // folder.
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
            string path = Application.dataPath;
            // Uses the folder above dataPath, e.g. a dataPath ending in /Game/Assets gives
            // /Game/Data.txt.
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }
}
