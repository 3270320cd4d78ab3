/*
 * Shows one required item of a recipe as an icon with its held and required counts. While the slot
 * is pressed it shows the item inspector for that item, and it closes the inspector on release.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using TMPro;
using UnityLogger;
using UltimateSurvival;
using UnityEngine.EventSystems;


namespace Velnotia.UI
{
	public class RequiredItemSlot : Button
	{
		private static ILog Log = LogManager.GetLogger( "RequiredItemSlot");

		public static Action<RectTransform, PointerEventData, string> OnPointerDownAction;

		[SerializeField]
		protected Image _image = null;
		[SerializeField]
		protected TextMeshProUGUI _text = null;

		protected string _name;


		/// <summary>
		/// Rich-text format that colours the held count red when too few are held.
		/// </summary>
		const string NeedMoreText = "<color=\"red\">{0}</color>/{1}";
		const string NormalText = "{0}/{1}";

		private RequiredItem _requiredItem;

		private RectTransform _rectTransform;

		protected override void Awake()
		{
			_rectTransform = GetComponent<RectTransform>();
		}


		public void Init( RequiredItem reqItem, ItemData itemData, int holdedNumb)
		{
			_requiredItem = reqItem;

			_name = _requiredItem.Name;
			_image.sprite = itemData.Icon;

			// With 2 held and 5 required the text reads "2/5" with the 2 in red; with 5 or more
			// held it is plain.
			_text.text = string.Format( holdedNumb >= reqItem.Amount ? NormalText : NeedMoreText, holdedNumb, reqItem.Amount);
		}


		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);

            // _name is set in Init, so the inspector needs Init to have run first.
            ItemInspectorUIController.I.Show( _rectTransform, eventData, _name);
		}


		public override void OnPointerUp( PointerEventData eventData)
		{
			base.OnPointerUp( eventData);

            ItemInspectorUIController.I.Close();
		}
	}
}
