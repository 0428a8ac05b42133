/*
 * Shows shared loading indicators by moving scene objects between the origin and a standby point
 * far above it, instead of activating and deactivating them. A reference count lets several
 * callers nest BeginLoading and EndLoading, so the connecting icon (and the progress bar when
 * asked for) stays on screen until the last caller ends. InitProgress sets the totals that
 * SetProgressValue later uses for the label and slider, so it should run first. The static
 * wrappers reach the singleton instance and do nothing, or report false, when no instance is in
 * the scene.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
		/// <summary>
		/// 通信中などのプログレスを
		/// ＫＶＰやイベントやユニークからコールするためのユーティリティクラス
		/// 利用する際は必ずシーンにこのコンポーネントが必要です。
		/// </summary>
		public class ProgressHelper : MonoBehaviourSingleton<ProgressHelper>
		{
				#region Field(s) definition
				// 左上アイコン表示用Obj
				[SerializeField]
				private UnityEngine.GameObject uiConnecting;
				[SerializeField]
				private UILabel uiConnectingLabel;          // 左上アイコンのテキストlabel

				// プログレスバー表示用Obj
				[SerializeField]
				private UnityEngine.GameObject uiDownloading;
				[SerializeField]
				private BoxCollider uiDownloadingCollider;   // プログレスバーにアタッチしてるcollider
				[SerializeField]
				private UILabel uiLabelDownloadingSize;      // プログレスバーのテキストlabel
				[SerializeField]
				private UILabel uiLabelCaption;              // 「ダウンロード中」プログレスキャプション
				[SerializeField]
				private TipsHelper uiTips;                   // プログレス時に呼び出される場面ごとにランダムで読み込まれるTips

				// ロードアイコン関連
				private int iconReferenceCount = 0;
				private int connectingRefCount = 0;

				// プログレスバー関連
				private int progressBarTotalSize = 0;     // プログレスbarのサイズ
				/// <summary>
				/// Both totals are set only by InitProgress; the size drives the slider, while this
				/// count appears only in the label text.
				/// </summary>
				private int progressBarTotalCount = 0;    // プログレスbarのカウント

				public UnityEngine.GameObject ProgressMiniIcon;

				/// <summary>
				/// Hidden objects are parked at this point and shown again by moving them to
				/// Vector3.zero; they are never deactivated.
				/// </summary>
				private Vector3 standbyPosition = new Vector3(0f, 1000f, 0f);
				#endregion // Field(s) definition END

				#region Inner method(s) definition

				/// <summary>
				/// Start関数
				/// </summary>
				private void Start()
				{
						// Both indicators start parked and the connecting label starts inactive,
						// so nothing is visible until a Show call.
						uiConnecting.transform.position = standbyPosition;
						uiDownloading.transform.position = standbyPosition;
						uiConnectingLabel.gameObject.SetActive(false);
				}
				/// <summary>
				/// Update関数
				/// </summary>
				private void Update()
				{
				}
				/// <summary>
				/// ローディングアイコン追加
				/// </summary>
				public void ShowConnecting()
				{
						// Not reference counted: it places the icon and label without touching
						// iconReferenceCount.
						uiConnecting.transform.position = Vector3.zero;
						uiConnectingLabel.gameObject.SetActive(true);
				}
				/// <summary>
				/// ローディングアイコン削除
				/// </summary>
				public void HideConnecting()
				{
						//全体共有の方の参照が消えた時だけ待機位置に戻す
						if (0 >= this.iconReferenceCount)
								this.uiConnecting.transform.position = standbyPosition;

						// The label is switched off in every case, but the icon above is parked
						// only when no loading reference is open, so ending the connecting state
						// cannot hide an icon still held by BeginLoading.
						uiConnectingLabel.gameObject.SetActive(false);
				}
				/// <summary>
				/// ロード中アイコン表示
				/// </summary>
				public void ShowLoading(bool showProgressBar = false)
				{
						this.ShowIcon(showProgressBar);
				}
				/// <summary>
				/// ロード中アイコン消去
				/// </summary>
				public void HideLoading()
				{
						this.HideIcon();
				}
				/// <summary>
				/// ロード中に渡すか
				/// </summary>
				public bool isLoading()
				{
						// True while at least one ShowIcon call has no matching HideIcon.
						if (this.iconReferenceCount > 0)
								return true;

						return false;
				}
				/// <summary>
				/// プログレスバー初期化
				/// </summary>
				public void InitProgress(int total_size, int total_count)
				{
						uiLabelCaption.text = GetText(TextId.TITLE_DOWNLOAD_NOW);
						progressBarTotalSize = total_size;
						progressBarTotalCount = total_count;

						// Resets the label to 0 of total_count and, when total_size is above 0,
						// the slider to 0.
						this.SetProgressValue(0, 0);
				}
				/// <summary>
				/// プログレスバー値反映
				/// loaded_size :ロードしたバイト数
				/// loaded_count:ロードした件数
				/// </summary>
				public void SetProgressValue(int loaded_size, int loaded_count)
				{
						// The label shows item counts, not bytes: the current and total counts
						// fill the two wildcards of the progress text.
						if (this.uiLabelDownloadingSize != null)
						{
								string count = loaded_count.ToString();
								string maxCount = progressBarTotalCount.ToString();

								var dict = new Dictionary<TextWildCard, string>()
								{
										{ TextWildCard.DownloadProgressCurrent, count},
										{ TextWildCard.DownloadProgressTotal, maxCount},
								};

								this.uiLabelDownloadingSize.text = GetText(TextId.TITLE_DOWNLOAD_PROGRESS, dict);
						}

						// The slider is looked up under uiDownloading on every call; with no
						// slider, or a total size of 0 or less, it is left unchanged, which also
						// avoids dividing by zero.
						var slider = uiDownloading.GetComponentInChildren<UISlider>();
						if (slider != null && this.progressBarTotalSize > 0)
						{
								// An exact match sets exactly 1 and returns, so a finished load
								// fills the bar without relying on the float division.
								if (loaded_size == progressBarTotalSize)
								{
										slider.value = 1.0f;
										return;
								}

								// Example: 512 of 2048 bytes gives 0.25. No clamping is done here,
								// so a loaded size above the total gives a value above 1.
								float progress = (float)loaded_size / (float)progressBarTotalSize;
								slider.value = progress;
						}
				}
				/// <summary>
				/// tips表示アニメ開始
				/// </summary>
				public void ShopTips()
				{
						uiTips.ShowTips();
				}
				/// <summary>
				/// tips表示アニメ終了
				/// </summary>
				public void HideTips()
				{
						uiTips.HideTips();
				}
				#endregion // Inner method(s) definition END

				#region Inter method(s) definition
				// ローディングアイコン表示
				private void ShowIcon(bool showProgressBar = false)
				{
						// Each call adds one reference that a HideIcon must release; the icons
						// return to standby only when the count falls back to 0. Example: two
						// BeginLoading calls and one EndLoading leave it at 1, so the icon stays.
						++this.iconReferenceCount;

						this.uiConnecting.transform.position = Vector3.zero;
						if (showProgressBar)
								this.uiDownloading.transform.position = Vector3.zero;
				}
				// ローディングアイコン消去
				private void HideIcon()
				{
						--this.iconReferenceCount;

						// More hides than shows: the mismatch is logged and nothing is moved.
						if (0 > this.iconReferenceCount)
						{
								Debug.LogError("ShowIconとHideIconの呼び出し回数が一致しない");
								return;
						}

						// Only the last release parks the icon and the progress bar; the bar is
						// parked here whether or not any caller asked for it.
						if (0 == this.iconReferenceCount)
						{
								uiConnecting.transform.position = standbyPosition;
								uiDownloading.transform.position = standbyPosition;
						}
				}
				#endregion // Inter method(s) definition END

				#region Static access method(s) definition
				/// <summary>
				/// tips表示アニメ開始
				/// </summary>
				public static void BeginTips()
				{
						// Each static wrapper forwards to the scene instance and silently does
						// nothing when none exists.
						if (MonoBehaviourSingleton<ProgressHelper>.Instance != null)
						{
								MonoBehaviourSingleton<ProgressHelper>.Instance.ShopTips();
						}
				}
				/// <summary>
				/// tips表示アニメ終了
				/// </summary>
				public static void EndTips()
				{
						if (MonoBehaviourSingleton<ProgressHelper>.Instance != null)
						{
								MonoBehaviourSingleton<ProgressHelper>.Instance.HideTips();
						}
				}
				/// <summary>
				/// ロード中アイコン表示
				/// </summary> 
				public static void BeginLoading(bool showProgressBar = false)
				{
						if (MonoBehaviourSingleton<ProgressHelper>.Instance != null)
						{
								// プログレスバーフラグも引数で渡す
								MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(showProgressBar);
						}
				}
				/// <summary>
				/// ロード中アイコン消去
				/// </summary>
				public static void EndLoading()
				{
						if (MonoBehaviourSingleton<ProgressHelper>.Instance != null)
								MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
				}

				/// <summary>
				/// ロード中に渡すか
				/// </summary>
				public static bool IsLoading()
				{
						// With no instance in the scene this reports not loading.
						if (MonoBehaviourSingleton<ProgressHelper>.Instance != null)
						{
								return MonoBehaviourSingleton<ProgressHelper>.Instance.isLoading();
						}

						return false;
				}
				/// <summary>
				/// プログレスバー初期化
				/// </summary>
				public static void InitProgressBar(int total_size, int total_count)
				{
						if (MonoBehaviourSingleton<ProgressHelper>.Instance != null)
						{
								MonoBehaviourSingleton<ProgressHelper>.Instance.InitProgress(total_size, total_count);
						}
				}
				/// <summary>
				/// プログレスバー値反映
				/// loaded_size :ロードしたバイト数
				/// loaded_count:ロードした件数
				/// </summary>
				public static void SetProgressBarValue(int loaded_size, int loaded_count)
				{
						if (MonoBehaviourSingleton<ProgressHelper>.Instance != null)
						{
								MonoBehaviourSingleton<ProgressHelper>.Instance.SetProgressValue(loaded_size, loaded_count);
						}
				}
				#endregion // Static access method(s) definition END

		}
}
