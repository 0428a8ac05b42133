/*
 * Drives a setup screen. On awake it makes sure the application core scene is loaded and forces a
 * 1136x640 windowed resolution. On start it fills the scene-data popup from a resource list and
 * sets default choices. The start button packs the chosen values into a settings object, hands it
 * to BaseballSettingsProxy, then fades out and loads the playback bootstrap scene. A parse failure
 * in the button handler is logged, and the scene change is skipped.
 */
namespace Zentenix
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	
	public class BaseballSceneSelector : MonoBehaviour
	{
		/// <summary>
		/// シーンデータ対象のリスト.
		/// </summary>
		[SerializeField] private UIPopupList sceneDataList;

		/// <summary>
		/// スタジアム種別のリスト.
		/// </summary>
		[SerializeField] private UIPopupList stadiumTypeList;

		/// <summary>
		/// 時間帯[ナイトゲーム/デイゲーム]の切替.
		/// </summary>
		[SerializeField] private UIPopupList dayTypeList;

		/// <summary>
		/// モード切替.
		/// </summary>
		[SerializeField] private UIPopupList playModeList;
		
		/// <summary>
		/// 審判のスタンスタイプ切替.
		/// </summary>
		[SerializeField] private UIPopupList umpireStanceTypeList;

		/// <summary>
		/// ギャラリー人数.
		/// </summary>
		[SerializeField] private UIInput galleryNumInput;

		/// <summary>
		/// リビジョンラベル.
		/// </summary>
		[SerializeField] private UILabel revision;

		void Awake()
	    {
	        // ApplicationCore　が存在していない場合は読み込む.
	        if (MonoBehaviourSingleton<ApplicationCore>.IsExist != true)
	        {
	            SceneManager.AddScene(ScenePattern.ApplicationCore);
	        }
	
			// 解像度
			var currentResolutionWidth = 1136;
			var currentResolutionHeight = 640;
			// The resolution is changed only when the screen differs, so a matching size causes no
			// reset and no warning.
			if (currentResolutionWidth != Screen.width || currentResolutionHeight != Screen.height)
			{
				Screen.SetResolution(currentResolutionWidth, currentResolutionHeight, false);
				UnityEngine.Debug.LogWarning("Change Resolution (" + currentResolutionWidth + "," + currentResolutionHeight + ")");
			}
	    }

		void Start()
		{
			// リソースフォルダからテストファイルのコンテンツを読み込む（リストを更新）
			var testFiles = Resources.Load<TextAsset>("TestData/TestFiles");
			if (testFiles != null)
			{
				// ポップアップリストに追加
				var fileNameList = testFiles.text.Split('\n');
				foreach (var fileName in fileNameList)
				{
					var searchFileName = fileName.Trim();
					if (!string.IsNullOrEmpty(searchFileName))
					{
						this.sceneDataList.AddItem(searchFileName);
					}
				}

				// Preselects the first listed file so the start button has a value to load.
				if (this.sceneDataList.items.Count > 0)
				{
					this.sceneDataList.value = this.sceneDataList.items[0];
				}
			}

			// svnヘッダ用データ読み込み(リビジョン)
			var svnVersion = Resources.Load("svnversion") as TextAsset;
			if (svnVersion != null)
			{
				this.revision.text = "rev " + svnVersion.text.Trim();
			}
			else
			{
				this.revision.text = string.Empty;
			}
			
			// stadium 4
			this.stadiumTypeList.value = "4";

			// NightGame | DayGame
			this.dayTypeList.value = "DayGame";

			// Normal | Collabo | Sns1 | Sns2
			this.playModeList.value = "Normal";

			// None | Strike | Ball
			this.umpireStanceTypeList.value = "None";
		}

		// Update is called once per frame
		void Update()
		{
		}

		public void OnClickStartButton()
		{
			try
			{
				// The popup value is used as a path under TestData; if that resource is missing,
				// the method returns without changing scene.
				var testData = Resources.Load<TextAsset>("TestData/" + this.sceneDataList.value);		
				if (testData == null)
				{
					return;
				}

				BaseballSettingsScriptableObject settings = ScriptableObject.CreateInstance<BaseballSettingsScriptableObject>();
				settings.sceneData = testData;
				settings.sceneFileName = this.sceneDataList.value;
				// int.Parse and Enum.Parse throw on text that doesn't match, and the catch below
				// logs it; the gallery count is floored at 0, so "-5" becomes 0.
				settings.stadiumLevel = int.Parse(this.stadiumTypeList.value);
				settings.isNightGame = this.dayTypeList.value.Equals("NightGame");
				settings.sceneType = (UIBaseballHelper.SceneType)System.Enum.Parse(typeof(UIBaseballHelper.SceneType), this.playModeList.value);
				settings.numGallery = Mathf.Max(0, int.Parse(this.galleryNumInput.value));
				settings.umpireVoiceType = 1;
				settings.umpireStanceType = (Zentenix.Baseball.ConstBaseballScene.UmpireStanceType)System.Enum.Parse(typeof(Zentenix.Baseball.ConstBaseballScene.UmpireStanceType), this.umpireStanceTypeList.value);
				BaseballSettingsProxy.Settings = settings;

				this.StartCoroutine(this.CoLoadLevel());
			}
			catch (System.Exception e)
			{
				UnityEngine.Debug.LogError(e);
			}
		}

		IEnumerator CoLoadLevel()
		{
			// Waits for the fade-out to finish before loading, so the scene changes behind a fully
			// covered screen.
			yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeOut(0.4f));
			Application.LoadLevel("BaseballPlaybackBootstrap");
		}
	}
}
