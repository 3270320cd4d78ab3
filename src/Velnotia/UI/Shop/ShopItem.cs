using UnityEngine;

namespace Velnotia.UI.Shop
{
    /// <summary>
    /// Base of the item views on the shop's pages.
    /// </summary>
    public class ShopItem : MonoBehaviour
    {
    }
}
