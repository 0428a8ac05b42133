using System.Globalization;

namespace com.dorbetor.Unity.Utility {
	/// <summary> プラットフォームに依存するユーティリティー機能のインターフェース </summary>
	public interface ICommonPlatformUtility {
		/// <summary> OSバージョン </summary>
		string OsVersion { get; }

		/// <summary> カルチャー情報 </summary>
		CultureInfo Culture { get; }

		/// <summary> タイムゾーン </summary>
		System.TimeZone TimeZone { get; }

		/// <summary> デバイストークン </summary>
		string DeviceToken { get; }

		/// <summary> ユニークIDを取得する </summary>
		bool GetUniqueIdentifier(out string uid);

		/// <summary> ユニークIDを生成する </summary>
		string GenerateUniqueIdentifier();

		/// <summary> ユニークIDを削除する </summary>
		bool DeleteUniqueIdentifier();

		/// <summary> デバイストークンが有効かどうか </summary>
		bool IsAvailableDeviceToken();

		/// <summary> デバイストークンを取得する </summary>
		string GetDeviceToken();

		/// <summary> URLスキームを取得する </summary>
		string GetUrlScheme();

		/// <summary> 現在のボリュームを取得する </summary>
		float GetSoundVolume();

		/// <summary> スクリーンショットを撮る </summary>
		/// <param name="path">ローカルで使用するパス</param>
		void CaptureScreenshot(string path);
	}
}
