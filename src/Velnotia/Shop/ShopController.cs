using System;
using System.Collections.Generic;
using Assets.Scripts.MVVM.Contexts;
using Assets.Scripts.RandomGift;
using UltimateSurvival;
using UnityEngine;
using Velnotia.Notifications;

namespace Velnotia.Shop
{
    /// <summary>
    /// Keeps the inbox: the daily and random gift rewards wait here until the player takes them
    /// into the inventory.
    /// </summary>
    public class ShopController : MonoBehaviour
    {
        public static ShopController I { get; private set; }

        public event Action<InboxItemDto> OnAddedToInbox;
        public event Action<InboxItemDto> OnTakeFromInbox;

        private readonly List<InboxItemDto> _inbox = new List<InboxItemDto>();
        private int _lastId;

        void Awake()
        {
            I = this;
            DailyRewardContext.OnDailyRewardClaimed += AddToInbox;
            RandomGiftContext.OnGetReward += AddToInbox;
        }

        void OnDestroy()
        {
            DailyRewardContext.OnDailyRewardClaimed -= AddToInbox;
            RandomGiftContext.OnGetReward -= AddToInbox;
        }

        void AddToInbox(string itemName, int count)
        {
            var item = new InboxItemDto { Id = ++_lastId, ItemName = itemName, ItemCount = count };
            _inbox.Add(item);
            OnAddedToInbox?.Invoke(item);
        }

        /// <summary>
        /// Moves what fits of the entry into the inventory; an entry at 0 is used up and leaves
        /// the inbox. False when nothing fits.
        /// </summary>
        public bool Take(InboxItemDto item)
        {
            var added = MonoSingleton<InventoryController>.Instance.AddItem(item.ItemName, item.ItemCount);
            if (added == 0)
            {
                return false;
            }

            item.ItemCount -= added;
            if (item.ItemCount == 0)
            {
                _inbox.Remove(item);
            }

            OnTakeFromInbox?.Invoke(item);
            return true;
        }
    }
}
