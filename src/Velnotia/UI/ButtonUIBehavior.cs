/*
 * Shrinks the button to _activeScale while a pointer is down and restores its Awake-time scale on
 * release. The Button's own press handling runs first, and the two virtual decoration hooks let
 * subclasses change the effect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace Velnotia.UI
{
	/// <summary>
	/// Button that scales down while pressed and back when released.
	/// </summary>
	public class ButtonUIBehavior : Button
	{
		[SerializeField]
		protected Vector3 _activeScale = new Vector3( 0.9f, 0.9f, 0.9f);

		protected Vector3 _initScale;


		protected override void Awake()
		{
			// The scale is captured only once, so a scale set after Awake is overwritten by the
			// first release.
			_initScale = transform.localScale;
		}


		public override void OnPointerDown( PointerEventData eventData)
		{
			base.OnPointerDown( eventData);

			OnPointerDownDecoration();
		}


		public override void OnPointerUp( PointerEventData eventData)
		{
			base.OnPointerUp( eventData);

			OnPointerUpDecoration();
		}


		protected virtual void OnPointerDownDecoration()
		{
			transform.localScale = _activeScale;
		}


		protected virtual void OnPointerUpDecoration()
		{
			transform.localScale = _initScale;
		}
	}
}
