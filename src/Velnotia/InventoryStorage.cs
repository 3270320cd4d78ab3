using UltimateSurvival;
using Velnotia.Core.Utils;

namespace Velnotia
{
    /// <summary>
    /// Writes the inventory's items to Inventory.json under persistentDataPath.
    /// </summary>
    public class InventoryStorage
    {
        public static readonly InventoryStorage I = new InventoryStorage();

        private const string FileName = "Inventory.json";

        public void Save()
        {
            FileUtils.SerializeToJson(MonoSingleton<InventoryController>.Instance.Items, FileName, true);
        }
    }
}
