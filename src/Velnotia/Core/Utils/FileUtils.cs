using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Velnotia.Core.Utils
{
    /// <summary>
    /// JSON files. The bool of each call says whether the path is under persistentDataPath;
    /// otherwise it is used as it is (for a Resources file, its path in Resources).
    /// </summary>
    public static class FileUtils
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager();

        private static string FullPath(string path, bool persistent)
        {
            return persistent ? Path.Combine(Application.persistentDataPath, path) : path;
        }

        public static bool FileExists(string path, bool persistent)
        {
            return File.Exists(FullPath(path, persistent));
        }

        public static T DeserializeFromJson<T>(string path, bool persistent)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(FullPath(path, persistent)));
        }

        public static void SerializeToJson(object obj, string path, bool persistent)
        {
            path = FullPath(path, persistent);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonConvert.SerializeObject(obj, Formatting.Indented));
        }

        public static T DeserializeFromResourcesFile<T>(string path, bool persistent)
        {
            return JsonConvert.DeserializeObject<T>(ResourceManager.LoadTextAsset(FullPath(path, persistent)));
        }
    }
}
