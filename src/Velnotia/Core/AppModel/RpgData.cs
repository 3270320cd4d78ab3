namespace Velnotia.Core.AppModel
{
    public static class RpgData
    {
        /// <summary>
        /// Set by the tutorial while it runs; other windows stay away meanwhile.
        /// </summary>
        public static bool ShowTutorial;
    }
}
