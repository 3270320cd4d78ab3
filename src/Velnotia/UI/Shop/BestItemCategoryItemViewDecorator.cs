/*
 * Keeps the badge of the Best navigation item in step with a free video offer found under the Best
 * category. The badge goes up and a notification shows when the offer becomes available, and the
 * badge goes down when it stops. Init needs Start to have fetched the NavigationCategoryItem
 * first.
 */
using Assets.Scripts.Notifications;
using Velnotia.Shop;
using Velnotia.UI.Shop.Offers;
using UnityEngine;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    /// <summary>
    /// Часть NavigationCategoryItem относяшегося к категории BEST.
    /// Автоматически добавляет NavigationCategoryItem что требуется внимания если открылся бесплатный контент.
    /// </summary>
    public class BestItemCategoryItemViewDecorator : MonoBehaviour
    {
        static BestItemCategoryItemViewDecorator()
        {
            Log = LogManager.GetLogger(nameof(BestItemCategoryItemViewDecorator));
            Log.Color = Color.green;
            Log.Level = LogLevel.Debug;
        }

        private static ILog Log;

        #region Internal

        private CategoryContent _bestCategory;
        private TimedVideoOffer _videoOffer;
        private NavigationCategoryItem _item;
        private bool _inited = false;

        [SerializeField]
        Sprite m_ChestIcon = null;

        #endregion


        void Start()
        {
            _item = GetComponent<NavigationCategoryItem>();
        }


        public void Init(CategoryContent category)
        {
            _bestCategory = category;

            _videoOffer = _bestCategory.GetComponentInChildren<TimedVideoOffer>(true);
            // Runs before _inited is set, so the state at Init only adjusts the badge and shows no
            // notification.
            OnVideoOfferAvalable(_videoOffer.IsActionAvailable);

            _inited = true;

            _videoOffer.OnAvailable += OnVideoOfferAvalable;
        }


        /// <summary>
        /// Called with the offer's availability, once at Init and then on every OnAvailable event.
        /// </summary>
        void OnVideoOfferAvalable(bool state)
        {
            if (state)
            {
                _item.IncBadge();

                if (_inited)
                {
                    // The notification's button opens the shop on the Best category.
                    NotificationContext.I.ShowNotification(
                            "FreeChestReadyKey",
                            m_ChestIcon,
                            "OpenInteractKey", () =>
                            ShopUIController.I.Open(ShopCategory.Best));
                }
            }
            else
            {
                _item.DecBadge();
            }
        }
    }
}
