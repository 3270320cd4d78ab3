// Stand-in for the Unity engine (UnityEngine): Resources, assets and stored data.
// Resources.Load reads `<path>.json` from the Resources folder beside this assembly (a
// ScriptableObject asset names its class in m_Script), or a prefab handed over by Host.AddAsset.
// A Sprite is only a name. PlayerPrefs lives in PlayerPrefs.json under persistentDataPath, which
// is the folder in the environment variable VELNOTIA_DATA_PATH, else a folder in the user's data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public static implicit operator Sprite(string name)
        {
            return new Sprite { name = name };
        }

        /// <summary>
        /// Gives only the name, whereas Unity's Object.ToString adds the type in parentheses after
        /// it.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        static Object Load(string path, Type type)
        {
            Object asset;
            if ((Host.Assets.TryGetValue(path, out asset) || Loaded.TryGetValue(path, out asset)) && (type == null || type.IsInstanceOfType(asset)))
                return asset;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var text = File.ReadAllText(file);
            // A TextAsset is built anew from the file on every call and never cached, whereas
            // Unity returns the same loaded asset each time.
            if (type == typeof(TextAsset))
                return new TextAsset { name = path, text = text };
            var json = JObject.Parse(text);
            var script = (string)json["m_Script"];
            if (script != null)
                type = Type.GetType(script);
            if (type == null) return null;
            asset = (Object)json.ToObject(type);
            asset.name = path;
            return Loaded[path] = asset;
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("VELNOTIA_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Velnotia");
            }
        }
    }

    public static class PlayerPrefs
    {
        static string _file;
        static Dictionary<string, string> _values;

        static Dictionary<string, string> Values
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file != _file)
                {
                    _file = file;
                    _values = File.Exists(file)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Writes the whole file on every set, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or application quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, JsonConvert.SerializeObject(_values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return float.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
