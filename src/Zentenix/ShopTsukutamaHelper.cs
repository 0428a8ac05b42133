using System;
using System.Collections;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// Opens the tsukutama (paid currency) shop from anywhere: fetches the offer list
	/// (GetShopSCList) and shows it in the shop panel; with purchases ended it shows the
	/// end-of-service notice instead. onClose gets true when the shop was shown and closed,
	/// false when it could not be shown.
	/// </summary>
	public class ShopTsukutamaHelper : MonoBehaviourSingleton<ShopTsukutamaHelper>
	{
		public ShopTsukutamaPanel Panel;
		public ShopTsukutamaMaintenance Maintenance;

		private Action<bool> onClose;
		private bool isOpen;

		public void Open(Action<bool> onClose)
		{
			if (isOpen)
			{
				return;
			}
			isOpen = true;
			this.onClose = onClose;
			StartCoroutine(CoOpen());
		}

		IEnumerator CoOpen()
		{
			if (!MonoBehaviourSingleton<SystemSetting>.Instance.isPurchaseActive && Maintenance != null)
			{
				Maintenance.onCloseFinish += OnMaintenanceClose;
				Maintenance.Open();
				yield break;
			}

			GetShopSCList.Response response = null;
			if (MonoBehaviourSingleton<SystemSetting>.Instance.isPurchaseActive)
			{
				var service = new GetShopSCList();
				yield return ProtocolManager.Request(service);
				response = service.response;
				if (response == null || response.status != 0)
				{
					if (response != null)
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status, null);
					}
					Finish(false);
					yield break;
				}
			}

			if (Panel == null)
			{
				Finish(false);
				yield break;
			}
			// 購入中の操作を止める（パネルが開き終わると解除される）
			IAPHelper.isBusy = true;
			Panel.onCloseFinish += OnPanelClose;
			Panel.Open(response);
		}

		/// <summary>Reloads the offers of the open shop (after a purchase the limits and offers change).</summary>
		public void Refresh()
		{
			if (isOpen && Panel != null)
			{
				StartCoroutine(CoRefresh());
			}
		}

		IEnumerator CoRefresh()
		{
			var service = new GetShopSCList();
			yield return ProtocolManager.Request(service);
			if (service.response != null && service.response.status == 0 && Panel != null)
			{
				Panel.UpdateWidgets(service.response);
			}
		}

		void OnMaintenanceClose(UIElement element, object arg)
		{
			Maintenance.onCloseFinish -= OnMaintenanceClose;
			Finish(false);
		}

		void OnPanelClose(UIElement element, object arg)
		{
			Panel.onCloseFinish -= OnPanelClose;
			Finish(true);
		}

		void Finish(bool resultOk)
		{
			isOpen = false;
			var callback = onClose;
			onClose = null;
			if (callback != null)
			{
				callback(resultOk);
			}
		}
	}
}
