using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Zentenix.Define;
using IAP = Zentenix.Define.IAP;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// In-app purchase of tsukutama. ApplicationCore adds it on mobile; it drives the platform
	/// behaviour (IAPAndroidBehaviour / IAPiOSBehaviour, which talk to the store through Binding),
	/// has every store receipt checked by the server (GooglePlayVerify / ITunesRegistReceipt) and
	/// only then finishes the store transaction. A purchase the app could not deliver stays pending
	/// and is delivered by Retry. The shop screens share the purchase state through the statics.
	/// </summary>
	public class IAPHelper : MonoBehaviour
	{
		/// <summary>A purchase (or the shop opening) is running; the shop ignores input meanwhile.</summary>
		public static bool isBusy;
		/// <summary>Amount a minor may still spend this month / at most (from GetShopSCList).</summary>
		public static int possibleCharge;
		public static int possibleMaxCharge;
		/// <summary>Price of the item being bought.</summary>
		public static int buyItemPrice;

		static IAPHelper instance;
		IAPAndroidBehaviour android;
		IAPiOSBehaviour ios;

		void Awake()
		{
			instance = this;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				ios = gameObject.AddComponent<IAPiOSBehaviour>();
				ios.CreateInAppPurchase();
			}
			else
			{
				android = gameObject.AddComponent<IAPAndroidBehaviour>();
				android.CreateInAppPurchase();
			}
		}

		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		/// <summary>Buys a product; onEnd gets Success once the server has delivered it, else the store's result or Error.</summary>
		public static void BuyProduct(string productId, Action<IAP.Result> onEnd)
		{
			if (instance == null)
			{
				if (onEnd != null) onEnd(IAP.Result.Error);
				return;
			}
			Action<IAP.Result, string, string, string> callback = (result, transactionId, storeProductId, receipt) => {
				if (result == IAP.Result.Purchasing)
				{
					return;
				}
				if (result != IAP.Result.Purchase)
				{
					if (onEnd != null) onEnd(result);
					return;
				}
				instance.StartCoroutine(instance.CoDeliver(transactionId, string.IsNullOrEmpty(storeProductId) ? productId : storeProductId, receipt, onEnd));
			};
			if (instance.ios != null)
			{
				instance.ios.BuyProduct(productId, callback);
			}
			else
			{
				instance.android.BuyProduct(productId, callback);
			}
		}

		/// <summary>Delivers purchases that were paid but not yet delivered, then calls onEnd.</summary>
		public static void Retry(Action onEnd)
		{
			if (instance == null)
			{
				if (onEnd != null) onEnd();
				return;
			}
			if (instance.ios != null)
			{
				instance.ios.RetryBuyProduct((result, transactionId, productId, receipt) => {
					if (result == IAP.Result.Purchase)
					{
						instance.StartCoroutine(instance.CoDeliver(transactionId, productId, receipt, r => { if (onEnd != null) onEnd(); }));
					}
					else if (onEnd != null)
					{
						onEnd();
					}
				});
			}
			else
			{
				instance.android.RetryBuyProduct((result, transactionId, productId, receipt) => {
					instance.StartCoroutine(instance.CoRetryAndroid(onEnd));
				});
			}
		}

		IEnumerator CoRetryAndroid(Action onEnd)
		{
			string[] receipts = android.GetReceipt();
			if (receipts != null)
			{
				foreach (string receipt in receipts)
				{
					if (string.IsNullOrEmpty(receipt)) continue;
					yield return StartCoroutine(CoDeliver(string.Empty, null, receipt, null));
				}
			}
			if (onEnd != null) onEnd();
		}

		/// <summary>Has the server check the receipt and credit the purchase; finishes the store transaction when it did.</summary>
		IEnumerator CoDeliver(string transactionId, string productId, string receipt, Action<IAP.Result> onEnd)
		{
			ProtocolServiceBase service;
			if (ios != null)
			{
				var itunes = new ITunesRegistReceipt();
				itunes.request.receipt_data = receipt;
				itunes.request.productid = productId;
				service = itunes;
			}
			else
			{
				// "userId,<signed data>,<signature>"
				string body = receipt ?? string.Empty;
				int first = body.IndexOf(',');
				int last = body.LastIndexOf(',');
				var google = new GooglePlayVerify();
				google.request.signeddata = (first >= 0 && last > first) ? body.Substring(first + 1, last - first - 1) : body;
				google.request.signature = last >= 0 ? body.Substring(last + 1) : string.Empty;
				google.request.productid = productId ?? ProductIdOf(google.request.signeddata);
				service = google;
			}
			yield return ProtocolManager.Request(service);

			int status = -1;
			if (service is ITunesRegistReceipt)
			{
				var response = ((ITunesRegistReceipt)service).response;
				if (response != null) status = response.status;
			}
			else
			{
				var response = ((GooglePlayVerify)service).response;
				if (response != null) status = response.status;
			}

			if (status == 0)
			{
				if (ios != null)
				{
					ios.BoughtProduct(transactionId);
				}
				else
				{
					android.BoughtProduct(transactionId);
					android.DeleteReceipt(receipt);
				}
				AppAdUtility.SendLtv(AppAdUtility.Ltv.PurchaseTsukutama, buyItemPrice);
				AppAdUtility.SendEventPurchase(AppAdUtility.EventPurchase.PurchaseTsukutama, buyItemPrice);
				if (onEnd != null) onEnd(IAP.Result.Success);
			}
			else
			{
				// 未反映のレシートは残し、次回の Retry で再送する
				if (onEnd != null) onEnd(IAP.Result.Error);
			}
		}

		static string ProductIdOf(string signedData)
		{
			var m = Regex.Match(signedData ?? string.Empty, "\"productId\"\\s*:\\s*\"([^\"]+)\"");
			return m.Success ? m.Groups[1].Value : string.Empty;
		}
	}
}
