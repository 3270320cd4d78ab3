using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Velnotia.Localization;


namespace Velnotia.UI
{
	/// <summary>
	/// Panel with an item's title and description, shown at the slot that is pressed.
	/// </summary>
	public class ItemInspectorUIController : AbstractUIController
	{
		public static ItemInspectorUIController I;

		[SerializeField]
		private TextMeshProUGUI _title = null;
		[SerializeField]
		private TextMeshProUGUI _description = null;


		void Awake()
		{
			I = this;
		}


		public void Show( RectTransform rect, PointerEventData eventData, string itemName)
		{
			var titleAndDesc = itemName.GetTitleAndDesc();
			_title.text = titleAndDesc.Title;
			_description.text = titleAndDesc.Desc;

			transform.position = rect.position;
			Open();
		}
	}
}
