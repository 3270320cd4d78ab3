/*
 * Settings window; Awake stores the instance in the static I.
 */
namespace Velnotia.UI
{
	public class SettingsUIController : AbstractUIController
	{
		public static SettingsUIController I;


		void Awake()
		{
			I = this;
		}
	}
}
