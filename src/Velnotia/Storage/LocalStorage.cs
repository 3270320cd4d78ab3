/*
 * Static wrappers over PlayerPrefs for ints, floats and longs, where each Get returns the given
 * default when the key is absent. For a long, the default is formatted and parsed back the same
 * way as a stored value, in invariant culture, so a number like 5000000000, beyond int range,
 * reads the same in every locale. A key whose text is not a number makes GetLong throw.
 */
using System.Globalization;
using UnityEngine;

namespace Velnotia.Storage
{
    /// <summary>
    /// Values kept across restarts, over PlayerPrefs; a long is kept as text since PlayerPrefs has
    /// no long.
    /// </summary>
    public static class LocalStorage
    {
        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static long GetLong(string key, long defaultValue)
        {
            return long.Parse(PlayerPrefs.GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }

        public static void SetLong(string key, long value)
        {
            PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
