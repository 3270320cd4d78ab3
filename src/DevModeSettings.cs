/*
 * Defines the dev-mode feature flags and a ScriptableObject asset, made from the editor's Create
 * menu, whose array lists the enabled flags.
 */
using UnityEngine;

#region ENUMS
public enum DevModeFeature
{
    UnlockSkills,
    AlwaysShowAds,
    MakeCubWithoutMate,
    UltimateCoins,
    UltimateMana,
    UltimateHealth,
    NoSound,
    NoAds,
    OverrideGameState,
    SkipTutorial,
    PhotonDevOnly,
    SkipConstruction,
    FakeEventTime
}
#endregion

[CreateAssetMenu(fileName = "DevModeSettings", menuName = "Scriptables/DevModeSettings", order = 10)]
[System.Serializable]
public class DevModeSettings : ScriptableObject
{
    /// <summary>
    /// A feature counts as enabled if it appears here at least once.
    /// </summary>
    public DevModeFeature[] EnabledFeatures;
}
