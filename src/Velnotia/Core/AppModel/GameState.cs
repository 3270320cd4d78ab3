/*
 * Loads the PackConfig and PlayerConfig assets by name through a shared ResourceManager on first
 * read and keeps each in a static field, so later reads return the same object. If a load gives
 * null, the next read tries again.
 */
namespace Velnotia.Core.AppModel
{
    /// <summary>
    /// The game's configuration assets, each loaded once from Scriptables.
    /// </summary>
    public static class GameState
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager();

        private static PackConfig _packConfig;
        private static PlayerConfig _playerConfig;

        public static PackConfig PackConfig
        {
            get { return _packConfig ?? (_packConfig = ResourceManager.LoadScriptableObject<PackConfig>("PackConfig")); }
        }

        public static PlayerConfig PlayerConfig
        {
            get { return _playerConfig ?? (_playerConfig = ResourceManager.LoadScriptableObject<PlayerConfig>("PlayerConfig")); }
        }
    }
}
