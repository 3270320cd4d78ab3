/*
 * Wraps one shop category's content panel, showing or hiding it through its CanvasGroup and
 * exposing its RectTransform, CanvasGroup and category.
 */
using UnityEngine;

using TMPro;
using UnityLogger;
using UnityEngine.UI;
using Velnotia.Shop;

namespace Velnotia.UI.Shop
{
    public class CategoryContent : MonoBehaviour
    {
        private static ILog Log = LogManager.GetLogger(nameof(CategoryContent));

        /// <summary>
        /// Defaults to Best unless it is set in the Inspector.
        /// </summary>
        [SerializeField]
        private ShopCategory _category = ShopCategory.Best;

        private CanvasGroup _canvasGroup;

        private RectTransform _rectTransform;

        /// <summary>
        /// Hiding sets alpha to 0 and turns off interaction and raycast blocking, so the panel
        /// keeps its place in the layout but cannot be seen or clicked.
        /// </summary>
        public void Activate(bool state)
        {
            if (state == true)
            {
                CanvasGroup.alpha = 1f;
                CanvasGroup.interactable = true;
                CanvasGroup.blocksRaycasts = true;
            }
            else
            {
                CanvasGroup.alpha = 0f;
                CanvasGroup.interactable = false;
                CanvasGroup.blocksRaycasts = false;
            }
        }


        public RectTransform RectTransform
        {
            get
            {
                // Fetched on first access and cached in the field for later calls.
                return _rectTransform ?? (_rectTransform = GetComponent<RectTransform>());
            }
        }


        public CanvasGroup CanvasGroup
        {
            get
            {
                return _canvasGroup ?? (_canvasGroup = GetComponent<CanvasGroup>());
            }
        }


        public ShopCategory ShopCategory
        {
            get
            {
                return this._category;
            }
        }
    }
}
