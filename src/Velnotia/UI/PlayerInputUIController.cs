/*
 * Forwards player UI button presses to the matching windows, and keeps one instance reachable
 * through I.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Velnotia;
using Velnotia.Notifications;
using TMPro;


namespace Velnotia.UI
{
	public class PlayerInputUIController : AbstractUIController
	{
		public static PlayerInputUIController I;


		void Awake()
		{
			if( I != null && I != this)
			{
				// A second instance removes only this component, leaving its GameObject in place,
				// and the first instance stays as I.
				Destroy( this);
				return;
			}

			I = this;
		}


		public void OnSettings()
		{
			SettingsUIController.I.Open();
			// Opening the settings also saves the inventory.
			InventoryStorage.I.Save();
		}


		public void OnOpenInventory()
		{
			WindowsUIConroller.I.OpenInventory();
		}


		public void OnOpenCrafting()
		{
			WindowsUIConroller.I.OpenCrafting();
		}


		public void OnOpenShop()
		{
			WindowsUIConroller.I.OpenShop();
		}


		public void OnOpenBuildable()
		{
			WindowsUIConroller.I.OpenBuildable();
		}
	}
}
