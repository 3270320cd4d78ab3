using TMPro;
using UnityEngine;

namespace Velnotia.UI.Shop
{
    /// <summary>
    /// A category tab; its badge shows how many things on the page need attention, while above 0.
    /// </summary>
    public class NavigationCategoryItem : MonoBehaviour
    {
        [SerializeField]
        GameObject _badge = null;
        [SerializeField]
        TextMeshProUGUI _badgeCount = null;

        int _count;

        public void IncBadge()
        {
            SetBadge(_count + 1);
        }

        /// <summary>
        /// The count does not go below 0.
        /// </summary>
        public void DecBadge()
        {
            SetBadge(Mathf.Max(_count - 1, 0));
        }

        void SetBadge(int count)
        {
            _count = count;
            _badgeCount.text = _count.ToString();
            _badge.SetActive(_count > 0);
        }
    }
}
