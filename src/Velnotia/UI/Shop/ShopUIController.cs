using System.Collections;
using System.Linq;
using Velnotia.Shop;

namespace Velnotia.UI.Shop
{
    /// <summary>
    /// The shop window: shows one category page at a time.
    /// </summary>
    public class ShopUIController : AbstractUIController
    {
        public static ShopUIController I { get; private set; }

        void Awake()
        {
            I = this;
        }

        void Start()
        {
            StartCoroutine(C_InitBestCategory());
        }

        /// <summary>
        /// Waits a frame, so that the Best tab's decorator has run its Start before its Init.
        /// </summary>
        IEnumerator C_InitBestCategory()
        {
            yield return null;

            var bestCategory = GetComponentsInChildren<CategoryContent>(true).First(x => x.ShopCategory == ShopCategory.Best);
            GetComponentInChildren<BestItemCategoryItemViewDecorator>(true).Init(bestCategory);
        }

        public void Open(ShopCategory category)
        {
            Open();

            foreach (var content in GetComponentsInChildren<CategoryContent>(true))
            {
                content.Activate(content.ShopCategory == category);
            }
        }
    }
}
