/*
 * Wraps Resources.Load with path prefixes, error logging and an optional per-instance cache. Load
 * is the core method, and LoadPrefab prefixes "Prefabs" before calling it. LoadScriptableObject
 * and LoadTextAsset load directly and never use the cache.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityLogger;

namespace Velnotia
{
    public class ResourceManager
    {
        private static ILog Log = LogManager.GetLogger("ResourceManager");
        private readonly string ScriptablesFolder = "Scriptables";
        private Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        private const string PrefabFolder = "Prefabs";

        public T LoadScriptableObject<T>(string resourceName) where T : Object
        {
            var obj = Resources.Load<T>(Path.Combine(ScriptablesFolder, resourceName));
            if (obj == null)
            {
                // The error is logged, but obj is still returned, so callers receive null.
                Log.ErrF("Scriptable object not found: {0}", resourceName);
            }

            return obj;
        }

        public string LoadTextAsset(string path)
        {
            var textAsset = Resources.Load<TextAsset>(path);
            if (textAsset == null)
            {
                Log.ErrF("Text asset not found: {0}", path);
                return null;
            }
            return textAsset.text;
        }

        public T Load<T>(string path, bool cache = false) where T : Object 
        {
            // A cache hit is cast to T, so a path cached earlier under a different type throws an
            // InvalidCastException here.
            if (cache && _cache.ContainsKey(path))
            {
                return (T) _cache[path];
            }

            var t = Resources.Load<T>(path);
            if (t == null)
            {
                Log.ErrF("Failed to load resousrce {0}", path);
                // Failed loads are not cached, so a missing path is retried and logged on every
                // call.
                return null;
            }

            if (cache)
            {
                _cache[path] = t;
            }
            return t;
        }

        public T LoadPrefab<T>(string path, bool cache = false) where T : Object
        {
            return Load<T>(ConcatPath(PrefabFolder, path), cache);
        }

        private string ConcatPath(string a, string b)
        {
            // Joins with "/", so "Prefabs" and "Player" give "Prefabs/Player".
            return string.Format("{0}/{1}", a, b);
        }
    }
}
