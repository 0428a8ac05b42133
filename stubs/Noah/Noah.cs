// Stand-in for the Noah SDK core (NoahUnity.Noah, NoahUnity.NoahHandlerInterface): plain .NET code so
// the client runs without the native SDK. There is no Noah service here: Connect only keeps the
// callback, no reply ever arrives, offers are off and the Noah id is empty.
using System;
using System.Collections;

namespace NoahUnity
{
	/// <summary>The replies the native SDK sends to the handler object by name.</summary>
	public interface NoahHandlerInterface
	{
		void OnCommit(string arg);
		void OnConnect(string arg);
		void OnDelete(string arg);
		void OnGetPoint(string arg);
		void OnGUID(string arg);
		void OnPurchased(string arg);
		void OnUsedPoint(string arg);
		void OnWidget(string arg);
		void OnBannerView(string arg);
		void OnReview(string arg);
		void OnRewardView(string arg);
		void OnOffer(string arg);
		void OnBannerClickOfferUnity(string arg);
		void OnWidgetOpenUnity(string arg);
		void OnShop(string arg);
		void NoahBannerWallViewControllerDidFnish(string arg);
		void NoahOfferViewControllerDidDisappear(string arg);
	}

	public class Noah
	{
		public enum ResultState
		{
			Success,
			CONNECT_SUCCESS,
			CONNECT_FAILURE,
			CONNECT_IN_PROGRESS,
		}

		public enum Orientation
		{
			NONE = 0,
		}

		public delegate void Callback(Hashtable result);
		public delegate void StringCallback(string result);

		private static readonly Noah instance = new Noah();

		public static Noah Instance
		{
			get { return instance; }
		}

		public static ResultState ConvertResultState(int result)
		{
			return (ResultState)result;
		}

		public Callback commitCallback;
		public Callback connectCallback;
		public Callback deleteCallback;
		public Callback getPointCallback;
		public Callback GUIDCallback;
		public Callback purchasedCallback;
		public Callback usedPointCallback;
		public Callback widgetCallback;
		public Callback getBannerViewCallback;
		public Callback showBannerViewCallback;
		public Callback reviewCallback;
		public Callback getRewardViewCallback;
		public Callback showRewardViewCallback;
		public Callback offerCallback;
		public Callback shopCallback;
		public StringCallback noahBannerWallViewControllerDidFnishCallback;
		public StringCallback noahOfferViewControllerDidDisappearCallback;

		public bool debugMode;
		public string guid;

		public void SetDebugMode(bool debug)
		{
			debugMode = debug;
		}

		public void Connect(string consumerKey, string secretKey, string actionId, Callback connectCallback, Callback commitCallback)
		{
			this.connectCallback = connectCallback;
			this.commitCallback = commitCallback;
		}

		public void Suspend()
		{
		}

		public void Resume()
		{
		}

		public void Close()
		{
		}

		public void CloseBanner()
		{
		}

		public void OfferFromBanner()
		{
		}

		public void WidgetView()
		{
		}

		public void Offer(string guid, Orientation orientation)
		{
		}

		public bool GetOfferFlag()
		{
			return false;
		}

		public string GetNoahID()
		{
			return string.Empty;
		}

		public void SetGUID(string guid)
		{
			this.guid = guid;
		}
	}
}
