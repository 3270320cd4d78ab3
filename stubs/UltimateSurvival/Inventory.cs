// Stand-ins for the UltimateSurvival asset's items and inventory: an item database read from the
// Resources asset ItemDatabase, and an inventory of a fixed number of slots that each hold one item
// up to its stack size.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UltimateSurvival
{
    public class ItemData
    {
        public string Name;
        public Sprite Icon;
        public int StackSize = 1;
    }

    public class ItemDatabase : ScriptableObject
    {
        public List<ItemData> Items;

        public bool FindItemByName(string name, out ItemData itemData)
        {
            itemData = Items.FirstOrDefault(x => x.Name == name);
            return itemData != null;
        }
    }

    public class InventoryController : MonoSingleton<InventoryController>
    {
        public class Slot
        {
            public string Name;
            public int Count;
        }

        [SerializeField]
        int _slotCount = 4;

        public readonly List<Slot> Items = new List<Slot>();

        public ItemDatabase Database
        {
            get { return Resources.Load<ItemDatabase>("ItemDatabase"); }
        }

        /// <summary>Fills the item's stacks, then empty slots; returns how many fit.</summary>
        public int AddItem(string name, int count)
        {
            ItemData itemData;
            if (!Database.FindItemByName(name, out itemData)) return 0;
            var left = count;
            foreach (var slot in Items.Where(x => x.Name == name))
            {
                var added = Math.Min(left, itemData.StackSize - slot.Count);
                slot.Count += added;
                left -= added;
            }
            for (; left > 0 && Items.Count < _slotCount; left -= Items.Last().Count)
                Items.Add(new Slot { Name = name, Count = Math.Min(left, itemData.StackSize) });
            return count - left;
        }
    }
}
