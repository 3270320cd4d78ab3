/*
 * Each public method hands one of four inspector-assigned windows to Open. Open closes the window
 * this class opened last, opens the new one and records it in _opened. Windows opened by other
 * code are not tracked here.
 */
using UnityEngine;


namespace Velnotia.UI
{
	/// <summary>
	/// Opens one of the game's windows at a time: the one open before is closed.
	/// </summary>
	public class WindowsUIConroller : MonoBehaviour
	{
		public static WindowsUIConroller I;

		[SerializeField]
		private AbstractUIController _inventory = null;
		[SerializeField]
		private AbstractUIController _crafting = null;
		[SerializeField]
		private AbstractUIController _shop = null;
		[SerializeField]
		private AbstractUIController _buildable = null;

		private AbstractUIController _opened;


		void Awake()
		{
			I = this;
		}


		public void OpenInventory()
		{
			Open( _inventory);
		}


		public void OpenCrafting()
		{
			Open( _crafting);
		}


		public void OpenShop()
		{
			Open( _shop);
		}


		public void OpenBuildable()
		{
			Open( _buildable);
		}


		void Open( AbstractUIController window)
		{
			// Reopening the window that is already open skips Close, so that window only gets Open
			// again.
			if( _opened != null && _opened != window)
			{
				_opened.Close();
			}

			window.Open();
			_opened = window;
		}
	}
}
