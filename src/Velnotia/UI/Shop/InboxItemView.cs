/*
 * Displays one inbox item as an icon, a count, localized text and a take button, and asks the shop
 * to take the item when the button is pressed. Init fills the view and must receive an item before
 * Id or the take button are used. The text is refreshed again on every language change.
 */
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using UnityLogger;
using Velnotia.Localization;
using Velnotia.Core.AppModel;
using I2.Loc;
using Velnotia.Shop;
using Velnotia.Notifications;

namespace Velnotia.UI.Shop
{
    public class InboxItemView : ShopItem
    {
        private static ILog Log = LogManager.GetLogger(nameof(InboxItemView));

        /// <summary>
        /// The static field initializer runs before this body, so Log is already set here.
        /// </summary>
        static InboxItemView()
        {
            Log.Color = Color.cyan;
        }

        [SerializeField]
        Image _icon = null;
        [SerializeField]
        TextMeshProUGUI _count = null;
        [SerializeField]
        TextMeshProUGUI _description = null;
        [SerializeField]
        GameObject _inventoryFull = null;
        [SerializeField]
        Button _button = null;
        [SerializeField]
        Localize _buttonLocalize = null;

        Animator _animator = null;
        InboxItemDto _currentItem;

        public int Id
        {
            get
            {
                return _currentItem.Id;
            }
        }

        void Start()
        {
            _button.onClick.AddListener(OnTakeAction);

            // The animator is looked up only here, so OnTakeAction needs Start to have run.
            _animator = _inventoryFull.GetComponent<Animator>();

            LocalizationManager.OnLocalizeEvent += OnLocalize;
        }

        void OnDestroy()
        {
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        public void Init(InboxItemDto item)
        {
            if (item == null)
            {
                // A null item is logged, and the previously shown item stays in place.
                Log.Err("ItemData can't be null");
                return;
            }

            _currentItem = item;

            ItemData itemData;
            // The icon comes from the inventory database entry found by the item's name.
            MonoSingleton<InventoryController>.Instance.Database.FindItemByName(_currentItem.ItemName, out itemData);
            _icon.sprite = itemData.Icon;

            _count.text = _currentItem.ItemCount.ToString();

            OnLocalize();
        }

        void OnLocalize()
        {
            if (_currentItem == null)
            {
                return;
            }

            var titleAndDesc = _currentItem.ItemName.GetTitleAndDesc();
            // Packs show their title and the "OpenKey" button term; other items show their
            // description and "TakeKey".
            if( GameState.PackConfig.IsPack( _currentItem.ItemName))
            {
                _description.text = titleAndDesc.Title;
                _buttonLocalize.SetTerm( "OpenKey");
            }
            else
            {
                _description.text = titleAndDesc.Desc;
                _buttonLocalize.SetTerm( "TakeKey");
            }
        }

        /// <summary>
        /// When nothing could be added, the inventory-full animation plays.
        /// </summary>
        void OnTakeAction()
        {
            var isAdded = ShopController.I.Take(_currentItem);
            if (!isAdded)
            {
                Log.Info("OnTakeAction added false");

                _animator.SetTrigger("Show");
            }
        }

    }
}
