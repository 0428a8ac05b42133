/*
 * Opens the drum-roll dialog as its own UI scene. A static ShowDialog creates the scene, registers
 * it with the UI system and stores the list, start index and color. When the scene's assets are
 * loaded, InitializeUI builds the dialog from the loaded panel and opens it with those parameters.
 * Closing removes the scene and passes the selected index, or -1, to the caller's handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
		public class SystemDrumrollDialogManager : AppUIScene
		{
				public const string prefabName = "ui_root_commondrumrollwindow";

				public System.Action<int> closeHandler = null;


				private SystemDrumrollDialog drumDialog;
				private SystemDrumrollDialog.Param param;




				public SystemDrumrollDialogManager(GameObject parentObject, AssetLoader.Type assetType, String scenePrefabName, String[] etcPrefabNameList
				)
						: base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
				{
						// リソースのロード完了時のイベントを登録
						onAssetInitialized += OnAssetInitialized;
				}

				/// <summary>
				/// Nothing opens when ApplicationCore has no UI system; this overload uses a fixed
				/// header color.
				/// </summary>
				public static void ShowDialog(List<string> items, int startIndex, System.Action<int> action = null)
				{
						var ui = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
						if (ui != null)
						{
								var instance = CreateSceneManager(null);
								ui.AddUIScene(instance);

								// InitializeUI passes this param to the dialog's Open, so it is
								// read when the asset-loaded event runs.
								instance.param = new SystemDrumrollDialog.Param();
								instance.param.items = items;
								instance.param.startIndex = startIndex;
								instance.param.color = new Color32(224, 139, 18, 255);
								// Combining with a null action leaves closeHandler null, so
								// OnClose then calls nothing.
								instance.closeHandler += action;
						}
				}

				/// <summary>
				/// カラー指定
				/// 指定色　通貨：青 アイテム：黄色　エーテル：緑
				/// </summary>
				public static void ShowDialog(List<string> items, int startIndex, Color32 color, System.Action<int> action = null)
				{
						var ui = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
						if (ui != null)
						{
								var instance = CreateSceneManager(null);
								ui.AddUIScene(instance);

								instance.param = new SystemDrumrollDialog.Param();
								instance.param.items = items;
								instance.param.startIndex = startIndex;
								instance.param.color = color;
								instance.closeHandler += action;
						}
				}

				private static SystemDrumrollDialogManager CreateSceneManager(GameObject parentObject)
				{
						return new SystemDrumrollDialogManager(parentObject, AssetLoader.Type.CommonDrumroll, prefabName, null);
				}

				private void OnAssetInitialized(System.Object sender, System.Object args)
				{
						// The loaded root object arrives as args; when it is null, no dialog is
						// built.
						GameObject mainObject = (GameObject)args;
						if (mainObject != null)
						{
								// UI初期化
								InitializeUI();
						}
				}

				/// <summary>
				/// リソース解放
				/// </summary>
				public override void Dispose()
				{
						// ロードしたアセットを削除して解放
						UnityEngine.Object.Destroy(SceneRoot);

						base.Dispose();
				}

				/// <summary>
				/// UI初期化
				/// </summary>
				public void InitializeUI()
				{
						GameObject dummy = null;

						dummy = GetPanelSetObject("Panel_Set_Drumroll_Window");
						if (dummy != null)
						{
								drumDialog = new SystemDrumrollDialog(this, dummy);
								drumDialog.onClose += OnClose;
								drumDialog.Open(param);
						}
				}

				/// <summary>
				/// 更新処理
				/// </summary>
				/// <param name="elapsedTime">
				/// A <see cref="System.Single"/>
				/// </param>
				public override void Update(float elapsedTime)
				{
						base.Update(elapsedTime);
				}

				private void OnClose(System.Object sender, System.Object args)
				{
						var appIU = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
						if (appIU != null)
						{
								// The scene is removed from the UI system before the handler runs.
								appIU.RemoveUIScene(this);
						}

						if (this.closeHandler != null)
						{
								// args is the value the dialog passed to Close: the 0-based index
								// of the chosen item, or -1.
								int result = (int)args;

								this.closeHandler(result);
						}
				}
		}
}
