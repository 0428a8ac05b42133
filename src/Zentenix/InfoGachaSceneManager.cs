/*
 * Builds and runs a gacha information UI scene. CreateSceneManager passes the root prefab name and
 * every list-item prefab name to the base scene loader. When the base raises onAssetInitialized
 * with the loaded object, InitializeUI hides the scene camera and wraps the "Panel_Set_InfoGacha"
 * panel set in a popup top window. It then loads the mini-card prefab asynchronously and raises
 * onInitialized once it arrives, after which callers use Start to open the window. Closing that
 * window removes this scene from the app UI system and raises onClosed, while Dispose drops the
 * mini-card reference and destroys the scene root.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// InfoGachaシーン
	/// </summary>
	public class InfoGachaSceneManager : AppUIScene
	{
		// ルート
		public const string m_uiRootInfoGachaPrefabName = "ui_root_infogacha";

		// テキスト
		public const string m_uiLabel_Listitem_ExplanatoryText = "label_listitem_explanatorytext";

		// 12人手動オーナーチームのボタン
		public const string m_uiListitem_Set_12TeamButton = "listitem_set_12teambutton";

		// 判別方法のボタン(オーナー)
		public const string m_uiListitem_Set_CategoryButton = "listitem_set_categorybutton";

		// 判別方法のボタン(監督)
		public const string m_uiListitem_Set_Manager = "listitem_set_manager";

		// おまけ 共通ボタン
		public const string m_uiListitem_Set_Omake = "listitem_set_omake";
		
		// 判別方法のボタン(プレイヤー)
		public const string m_uiListitem_Set_Player = "listitem_set_player";

		// 忠実再現・新ガチャ共通テーブル
		public const string m_uiListitem_Set_Table_FanteamGacha = "listitem_set_table_fanteamgacha";

		// 大見出し
		public const string m_uiListitem_Title = "listitem_title";

		// 中見出し
		public const string m_uiListitem_Title_mid = "listitem_title_mid";

		// 小見出し
		public const string m_uiListitem_Title_small = "listitem_title_small";

		// ガチャ
		public const string m_uiListitem_Table_Gacha = "listitem_table_gacha";

		// ガチャ比率
		public const string m_uiListitem_Table_GachaRatio = "listitem_table_gacharatio";

		// ガチャ比率タイトル
		public const string m_uiListitem_Table_GachaRatioTitle = "listitem_table_gacharatiotitle";

		// ガチャタイトル
		public const string m_uiListitem_Table_GachaTitle = "listitem_table_gachatitle";

		// アイテム
		public const string m_uiListitem_Table_Item = "listitem_table_item";

		// アイテムタイトル
		public const string m_uiListitem_Table_ItemTitle = "listitem_table_itemtitle";

		// 監督
		public const string m_uiListitem_Table_Manager = "listitem_table_manager";

		// 監督タイトル
		public const string m_uiListitem_Table_ManagerTitle = "listitem_table_managertitle";

		// プレイヤー
		public const string m_uiListitem_Table_Player = "listitem_table_player";

		// プレイヤータイトル
		public const string m_uiListitem_Table_PlayerTitle = "listitem_table_playertitle";

		// ステップアップタイトル
		public const string m_uiListitem_Table_StepupTitle = "listitem_table_stepupTitle";

		// ブランク
		public const string m_uiListitem_Blank_24 = "listitem_blank_24";

		// ブランク
		public const string m_uiListitem_Blank_60 = "listitem_blank_60";
		
		/// <summary>
		/// ウインドウの種類
		/// </summary>
		public enum WindowType
		{
			/// <summary>
			/// 最上部
			/// </summary>
			Top = 0
		}

		// 最上部ウインドウ
		private InfoGachaTopWindow m_topWindow;
		/// <summary>
		/// Assigned only in the mini-card load callback in InitializeUI, moved to the "NGUI :
		/// UITop" layer there, and set back to null in Dispose.
		/// </summary>
		public GameObject m_miniCardPrefab;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InfoGachaSceneManager(GameObject go) : base(go)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InfoGachaSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList) 
			: base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
		{
			// Only this constructor hooks the asset-ready callback, so a manager built with the
			// GameObject-only constructor never reaches InitializeUI through it.
			onAssetInitialized += OnAssetInitialized;
		}

		/// <summary>
		/// 初期化が完了した際に呼び出される
		/// </summary>
		public event AppUIEventHandler onInitialized;

		/// <summary>
		/// 閉じた際に呼び出される
		/// </summary>
		public event AppUIEventHandler onClosed;

		/// <summary>
		/// シーンマネージャ作成
		/// </summary>
		public static InfoGachaSceneManager CreateSceneManager( GameObject parentObject)
		{
			// Each list-item prefab named by the constants above is handed to the base class as an
			// extra prefab alongside the root prefab.
			string[] etcPrefabNameList = { 
											 m_uiLabel_Listitem_ExplanatoryText
											,m_uiListitem_Set_12TeamButton
											,m_uiListitem_Set_CategoryButton 
											,m_uiListitem_Set_Manager
											,m_uiListitem_Set_Omake
											,m_uiListitem_Set_Player
											,m_uiListitem_Set_Table_FanteamGacha
											,m_uiListitem_Title
											,m_uiListitem_Title_mid
											,m_uiListitem_Title_small
											,m_uiListitem_Table_Gacha
											,m_uiListitem_Table_GachaRatio
											,m_uiListitem_Table_GachaRatioTitle
											,m_uiListitem_Table_GachaTitle
											,m_uiListitem_Table_Item
											,m_uiListitem_Table_ItemTitle
											,m_uiListitem_Table_Manager
											,m_uiListitem_Table_ManagerTitle
											,m_uiListitem_Table_Player
											,m_uiListitem_Table_PlayerTitle
											,m_uiListitem_Table_StepupTitle
											,m_uiListitem_Blank_24
											,m_uiListitem_Blank_60
										};
			
			// The returned manager is not ready for Start yet, because the top window and
			// mini-card prefab are set up later in the asset and load callbacks.
			InfoGachaSceneManager sceneManager = new InfoGachaSceneManager(parentObject
				, AssetLoader.Type.InfoGacha, m_uiRootInfoGachaPrefabName, etcPrefabNameList
			);
			
			return sceneManager;
		}

		/// <summary>
		/// アセットの初期化が完了した際に呼び出される
		/// </summary>
		private void OnAssetInitialized(object sender, object args)
		{
			// The base passes the loaded scene object as args. If it is null, UI setup is skipped,
			// so onInitialized is never raised for this manager.
			GameObject objInfoGacha = (GameObject)args;
            if (objInfoGacha != null)
            {
				InitializeUI();
            }
		}

		/// <summary>
		/// 解放
		/// </summary>
		public override void Dispose()
		{
			m_miniCardPrefab = null;
			// SceneRoot is destroyed here before base.Dispose runs its own cleanup.
			UnityEngine.Object.Destroy( SceneRoot );

			base.Dispose();
		}

		/// <summary>
		/// UIの初期化
		/// </summary>
		public void InitializeUI()
		{
			// 表示用カメラをオフ
			GameObject cameraObject = UnityExtention.FindChildPath(SceneRoot, "Camera");
			// A missing Camera child is simply skipped, so scenes without one still initialize.
			if( cameraObject != null )
			{
				cameraObject.SetActive( false );
			}

			// ガチャ情報パネル
			GameObject panelSetObject = GetPanelSetObject( "Panel_Set_InfoGacha" );
			// If the panel set is not found, m_topWindow stays null, and GetWindow returns null
			// for Top.
			if( panelSetObject != null )
			{
				m_topWindow = new InfoGachaTopWindow( this, panelSetObject );
				m_topWindow.onClose += OnCloseTop;
				// The window is shown as a popup and plays no sound effect when it closes.
				m_topWindow.WindowType = AppUIWindow.Type.PopUp;
				m_topWindow.CloseSeEnabled = false;
			}

			// onInitialized is raised from inside this callback, so listeners run only after
			// m_miniCardPrefab is set and moved to the UITop layer.
			MiniCardUtility.LoadAsync( ( GameObject g ) => {
				m_miniCardPrefab = g;
				NGUITools.SetLayer(m_miniCardPrefab, LayerMask.NameToLayer("NGUI : UITop") );
				onInitialized(this, null);
			});
		}
		
		/// <summary>
		/// 表示開始
		/// </summary>
		public void Start(object args)
		{
			// args goes straight to the window's Open. m_topWindow exists only after InitializeUI
			// has found the panel set, so Start must follow initialization.
			m_topWindow.Open( args );
		}

		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="elapsedTime">前回更新されてからの経過時間</param>
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/// <summary>
		/// アプリのUIを閉じた際に呼び出されます
		/// </summary>
		private void OnCloseTop(object sender, object args)
		{
			// ガチャアセット開放
			AppUISystem appUI = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			// The scene is removed from the app UI system only when that system is available,
			// while onClosed below is raised in either case.
			if( appUI != null )
			{
				appUI.RemoveUIScene( this );
			}

			// The args received from the window's close are forwarded unchanged to onClosed
			// listeners.
			if (onClosed != null) onClosed(this, args);
		}
		
		/// <summary>
		/// ウインドウを取得
		/// </summary>
		/// <param name="type">ウインドウの種類</param>
		public AppUIWindow GetWindow(WindowType type)
		{
			AppUIWindow window = null;
			// Top is the only WindowType value, so any other value returns null.
			switch (type)
			{
				case WindowType.Top:
					window = m_topWindow;
					break;
			}
			return window;
		}
	}
}
