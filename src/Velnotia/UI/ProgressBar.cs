using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Velnotia.Core;
using UltimateSurvival;
using System;


namespace Velnotia.UI
{
	/// <summary>
	/// Fill coroutines run on the shared CoroutineLauncher, so they keep running even if this
	/// object is disabled.
	/// </summary>
	public class ProgressBar : MonoBehaviour
	{
		#region INTERNAL

		private Action _onFilled = null;

		[SerializeField]
		private Image _bg = null;
		[SerializeField]
		private Image _progress = null;

		private float _fillTime = 0f;

		private Coroutine _coroutine;

		#endregion




		#region PUBLIC

		/// <summary>
		/// startValue is clamped to 0..1; fillTime and the callback are only used by StartFill.
		/// </summary>
		public void Init( float startValue, float fillTime, Action OnFilled = null)
		{
			_progress.fillAmount = Mathf.Clamp01( startValue);
			_fillTime = fillTime;

			_onFilled = OnFilled;
		}


		public void SetProgress( float value)
		{
			_progress.fillAmount = Mathf.Clamp01( value);
		}


		public void StartFill()
		{
			// Calling this again without StopFill starts a second coroutine and loses the handle
			// to the first.
			_coroutine = MonoSingleton<CoroutineLauncher>.Instance.StartCoroutine( C_FillProgress( _fillTime));
		}


		public void StopFill()
		{
			MonoSingleton<CoroutineLauncher>.Instance.StopCoroutine( _coroutine);
		}

		#endregion




		#region LOGIC

		/// <summary>
		/// The bar fills from its start value to full over fillTime seconds, then the callback runs.
		/// </summary>
		IEnumerator C_FillProgress( float fillTime)
		{
			float timePassed = 0;
			// Step is the share of the bar left to fill per second, e.g. from 0.5 with fillTime 2
			// it is 0.25 per second.
			float step = ( 1f - _progress.fillAmount) / fillTime;

			float animationValue = _progress.fillAmount;

			while( timePassed < fillTime)
			{
				animationValue += step * Time.deltaTime;
				timePassed += Time.deltaTime;

				_progress.fillAmount = animationValue;

				yield return null;
			}

			_onFilled.TryInvoke();
		}

		#endregion
	}
}
