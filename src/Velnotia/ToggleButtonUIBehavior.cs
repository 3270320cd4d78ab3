/*
 * Makes a button toggle on each press: every pointer-down swaps between the active and initial
 * scales, and pointer-up leaves the scale alone.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Velnotia.UI;

namespace Velnotia
{
	public class ToggleButtonUIBehavior : ButtonUIBehavior
	{
        /// <summary>
        /// Starts false, so the first press applies _activeScale.
        /// </summary>
        bool _isPressed = false;

        /// <summary>
        /// Left empty so that releasing the pointer keeps the scale set on press.
        /// </summary>
        protected override void OnPointerUpDecoration()
        {
		}

		protected override void OnPointerDownDecoration()
		{
            if (!_isPressed)
            {
                gameObject.transform.localScale = _activeScale;
                _isPressed = true;
            }
            else
            {
                gameObject.transform.localScale = _initScale;
                _isPressed = false;
            }
        }
	}
}
