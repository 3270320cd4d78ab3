using System.Collections.Generic;
using UnityEngine;

namespace Velnotia.Core.AppModel
{
    /// <summary>
    /// The items that are packs: they are opened rather than taken as they are.
    /// </summary>
    [CreateAssetMenu(fileName = "PackConfig", menuName = "Scriptables/Pack Config", order = 2)]
    public class PackConfig : ScriptableObject
    {
        public List<string> Packs;

        public bool IsPack(string itemName)
        {
            return Packs.Contains(itemName);
        }
    }
}
