/*
 * Loads the dev-mode settings asset from Resources once, in the static constructor, and answers
 * whether a feature appears in its enabled list.
 */
using UnityEngine;
using Velnotia;
using System.Linq;
using UnityLogger;

public static class DevModeController
{
    private static ILog Log;
    private static DevModeSettings _settings;

    static DevModeController()
    {
        Log = LogManager.GetLogger("DevModeController");
        // The as-cast leaves _settings null when the asset is missing or has another type.
        _settings = Resources.Load("Config/DevModeSettings") as DevModeSettings;

        if (_settings == null)
        {
            Log.Err("Settings not found");
        }
    }

    public static bool IsFeatureEnabled(DevModeFeature feature)
    {
        return _settings.EnabledFeatures.Contains(feature);
    }
}
