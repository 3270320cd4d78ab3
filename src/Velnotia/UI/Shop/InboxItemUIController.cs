/*
 * Keeps a list of inbox item views in step with the shop inbox. It creates a view under its own
 * transform for each item added, and refreshes or destroys that view when the item is taken. The
 * empty label shows only while no views exist. Events are subscribed in Start and unsubscribed in
 * OnDestroy, so ShopController.I must exist at both points.
 */
using System.Collections.Generic;
using System.Linq;
using Velnotia.Notifications;
using Velnotia.Shop;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    public class InboxItemUIController : MonoBehaviour
    {
        private static ILog Log = LogManager.GetLogger(nameof(InboxItemUIController));

        [SerializeField]
        GameObject _inboxItemPrefab = null;

        [SerializeField]
        TextMeshProUGUI _inboxEmptyLabel = null;

        readonly List<InboxItemView> _inboxItemViews = new List<InboxItemView>();

        void Start()
        {
            ShopController.I.OnAddedToInbox += OnAddedToInbox;
            ShopController.I.OnTakeFromInbox += OnTakeFromInbox;

            _inboxEmptyLabel.gameObject.SetActive(_inboxItemViews.Count == 0);
        }


        void OnDestroy()
        {
            ShopController.I.OnAddedToInbox -= OnAddedToInbox;
            ShopController.I.OnTakeFromInbox -= OnTakeFromInbox;
        }


        void OnAddedToInbox(InboxItemDto itemDto)
        {
            var itemView = CreateInboxItemView(itemDto);
            _inboxItemViews.Add(itemView);

            _inboxEmptyLabel.gameObject.SetActive(_inboxItemViews.Count == 0);
        }


        void OnTakeFromInbox(InboxItemDto itemDto)
        {
            // Views are matched to inbox items by Id; an unknown Id is logged and ignored, leaving
            // the list and the label unchanged.
            var itemView = _inboxItemViews.FirstOrDefault(x => x.Id == itemDto.Id);
            if (itemView == null)
            {
                Log.ErrF("Try to get item with unknown id {0}", itemDto.Id);
                return;
            }

            // Taking all of an item removes and destroys its view; a partial take, for example
            // from 3 down to 2, re-inits the view so it shows the new count.
            if (itemDto.ItemCount == 0)
            {
                _inboxItemViews.Remove(itemView);
                Destroy(itemView.gameObject);
            }
            else
            {
                itemView.Init(itemDto);
            }

            _inboxEmptyLabel.gameObject.SetActive(_inboxItemViews.Count == 0);
        }


        InboxItemView CreateInboxItemView(InboxItemDto itemDto)
        {
            var go = Instantiate(_inboxItemPrefab, transform);
            var inboxItemView = go.GetComponent<InboxItemView>();
            inboxItemView.Init(itemDto);

            return inboxItemView;
        }
    }
}
