using UnityEngine;


namespace Velnotia.UI
{
	/// <summary>
	/// Base of the UI controllers: opens and closes its window. The window is hidden by its
	/// CanvasGroup, not deactivated, so its parts keep running while it is closed.
	/// </summary>
	public class AbstractUIController : MonoBehaviour
	{
		public virtual void Open()
		{
			Show( true);
		}


		public virtual void Close()
		{
			Show( false);
		}


		void Show( bool state)
		{
			var canvasGroup = GetComponent<CanvasGroup>();
			canvasGroup.alpha = state ? 1f : 0f;
			canvasGroup.interactable = canvasGroup.blocksRaycasts = state;
		}
	}
}
