namespace Velnotia.Core.AppModel
{
    /// <summary>
    /// The game's configuration assets, each loaded once from Scriptables.
    /// </summary>
    public static class GameState
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager();

        private static PackConfig _packConfig;

        public static PackConfig PackConfig
        {
            get { return _packConfig ?? (_packConfig = ResourceManager.LoadScriptableObject<PackConfig>("PackConfig")); }
        }
    }
}
