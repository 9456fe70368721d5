/*
 * Caches downloaded files on disk under persistentDataPath/FileCache. A JSON index file maps each
 * URL to a random GUID file name in a files subfolder. Get looks the URL up in the index and hands
 * back the cached path if that file exists; otherwise it downloads the file, writes it with Set
 * and reports the new path. The byte, Texture2D and Sprite overloads are layered on the path
 * overload, each converting the previous result. The index is read from or written to disk on
 * every access.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class FileCache : MonoBehaviour
{
    static string fileCacheRoot
    {
        get
        {
            DirectoryInfo di = new DirectoryInfo(Application.persistentDataPath + "/FileCache");
            if (!di.Exists)
            {
                di.Create();
            }
            return di.FullName;
        }
    }

    static FileInfo fileDir
    {
        get
        {
            return new FileInfo(fileCacheRoot + "/fileDir");
        }
    }

    static string filesRoot
    {
        get
        {
            DirectoryInfo di = new DirectoryInfo(fileCacheRoot + "/files");
            if (!di.Exists)
            {
                di.Create();
            }
            return di.FullName;
        }
    }

    /// <summary>
    /// The getter returns an empty dictionary when the index file is missing or holds JSON null.
    /// The setter rewrites the index, then deletes every file in the files folder whose name is not
    /// among the values, so any stored file not recorded in the same write is removed.
    /// </summary>
    static Dictionary<string, string> fileDic
    {
        get
        {
            Dictionary<string, string> dic = null;
            if (fileDir.Exists)
            {
                using (var sr = fileDir.OpenText())
                {
                    dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(sr.ReadToEnd());
                }
            }
            if (dic == null)
            {
                dic = new Dictionary<string, string>();
            }
            return dic;
        }
        set
        {
            using (var sw = fileDir.CreateText())
            {
                sw.Write(JsonConvert.SerializeObject(value));
            }
            DirectoryInfo di = new DirectoryInfo(filesRoot);
            List<string> fileList = new List<string>();
            foreach (FileInfo fi in di.GetFiles())
            {
                fileList.Add(fi.Name);
            }
            foreach (var kv in value)
            {
                fileList.Remove(kv.Value);
            }
            foreach (var name in fileList)
            {
                File.Delete(filesRoot + "/" + name);
            }
        }
    }

    static string Set(string key, byte[] bytes)
    {
        string fileName = Guid.NewGuid().ToString();
        string path = filesRoot + "/" + fileName;
        File.WriteAllBytes(path, bytes);
        // An empty download is written but not indexed, so the next index write deletes it; its
        // path is still returned to the caller.
        if (bytes.Length > 0)
        {
            var dict = fileDic;
            dict[key] = fileName;
            fileDic = dict;
        }
        return path;
    }

    public static void Get(string url, Action<string> action)
    {
        var dict = fileDic;
        string path = filesRoot + "/";
        // For an unknown or empty URL the path stays the folder path. File.Exists is false for a
        // directory, so control falls through to a download.
        if (!string.IsNullOrEmpty(url) && dict.ContainsKey(url))
        {
            path += dict[url];
        }
        if (File.Exists(path))
        {
            if (action != null)
            {
                action(path);
            }
        }
        else
        {
            UnityWebRequestHelper.Get(url, res =>
            {
                if (action != null)
                {
                    path = Set(url, res.downloadHandler.data);
                    action(path);
                }
            }
            );
        }
    }

    public static void Get(string url, Action<byte[]> action)
    {
        Get(url, path =>
        {
            if (action != null)
            {
                byte[] bytes = File.ReadAllBytes(path);
                action(bytes);
            }
        });
    }

    public static void Get(string url, Action<Texture2D> action)
    {
        Get(url, bytes =>
        {
            if (action != null)
            {
                Texture2D texture = new Texture2D(0, 0);
                texture.LoadImage(bytes);
                action(texture);
            }
        });
    }

    public static void Get(string url, Action<Sprite> action)
    {
        Get(url, texture =>
        {
            if (action != null)
            {
                action(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero));
            }
        });
    }
}
