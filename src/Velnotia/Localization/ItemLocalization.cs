using I2.Loc;

namespace Velnotia.Localization
{
    public static class ItemLocalization
    {
        /// <summary>
        /// The item's title and description in the current language, from the terms
        /// "{item}_Title" and "{item}_Desc".
        /// </summary>
        public static (string Title, string Desc) GetTitleAndDesc(this string itemName)
        {
            return (LocalizationManager.GetTranslation(itemName + "_Title"), LocalizationManager.GetTranslation(itemName + "_Desc"));
        }
    }
}
