/*
 * Wraps a passport bonus window in a UI scene built from a single prefab. CreateSceneManager
 * starts loading the prefab. When the base class reports the loaded root through
 * onAssetInitialized, InitializeUI disables the prefab's camera, wraps the passport panel set in a
 * TsukudamaPassportWindow and raises onInitialized. The caller then passes the server response to
 * Start, which opens the window. When the window closes, the scene removes itself from the UI
 * system and raises onClosed.
 */
using UnityEngine;
using System;
using Zentenix;

/// <summary>
/// つくだまっしゅパスポートシーンマネージャクラス
/// </summary>
public class TsukudamaPassportSceneManager : AppUIScene
{
    #region 型定義

    #endregion

    #region 定数

    /// <summary>
    /// Passed both as the scene prefab name and as the only entry of the extra prefab list given to
    /// the base loader.
    /// </summary>
    public const string m_uiRootTsukudamaPassportPrefabName = "ui_root_loginbonustsukutamapass";

    #endregion

    #region メンバ変数

    private TsukudamaPassportWindow m_passportWindow = null;

    #endregion

    #region イベント

    /// <summary>
    /// InitializeUI invokes this without a null check, so a handler must be attached before the
    /// asset finishes loading.
    /// </summary>
    public event AppUIEventHandler onInitialized;
    public event AppUIEventHandler onClosed;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// 初期生成コンストラクタ
    /// </summary>
    /// <param name="go"></param>
    public TsukudamaPassportSceneManager(GameObject go) : base(go)
    {
    }

    /// <summary>
    /// 初期アセット生成コンストラクタ
    /// </summary>
    /// <param name="parentObject"></param>
    /// <param name="assetType"></param>
    /// <param name="scenePrefabName"></param>
    /// <param name="etcPrefabNameList"></param>
    public TsukudamaPassportSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList) : base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
    {
        // アセット初期化イベント
        this.onAssetInitialized += new AppUIEventHandler(OnAssetInitialized);
    }

    #endregion

    #region 生成

    /// <summary>
    /// シーンマネージャ作成
    /// </summary>
    /// <param name="parentObject"></param>
    /// <returns></returns>
    public static TsukudamaPassportSceneManager CreateSceneManager(GameObject parentObject)
    {
        string[] etcPrefabNameList = new string[]{
            m_uiRootTsukudamaPassportPrefabName
        };

        // マネージャ生成
        return new TsukudamaPassportSceneManager(parentObject, AssetLoader.Type.TsukudamaPassport, m_uiRootTsukudamaPassportPrefabName, etcPrefabNameList);
    }

    /// <summary>
    /// アセット初期化後処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void OnAssetInitialized(object sender, object args)
    {
        // args carries the loaded root object: a null value skips UI setup, and any value that is
        // not a GameObject makes this cast throw InvalidCastException.
        GameObject assetObj = (GameObject)args;

        // アセット取得は成功したか
        if (assetObj != null)
        {
            // UI初期化
            InitializeUI();
        }
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public override void Dispose()
    {
        // The instantiated scene hierarchy is destroyed first, and the base cleanup runs after it.
        GameObject.Destroy(this.SceneRoot);
        base.Dispose();
    }

    #endregion

    #region 初期化

    /// <summary>
    /// UI初期化
    /// </summary>
    public void InitializeUI()
    {
        GameObject obj = null;

        // カメラ
        if ((obj = this.SceneRoot.FindChildPath("Camera")) != null)
        {
            // A missing Camera child is skipped; when present, the prefab's own camera is switched
            // off.
            obj.SetActive(false);
        }

        // つくだまっしゅパスポート
        if ((obj = GetPanelSetObject("Panel_Set_TsukutamaPass")) != null)
        {
            // Start depends on this assignment: if the panel set is not found, m_passportWindow
            // stays null and Start throws NullReferenceException.
            m_passportWindow = new TsukudamaPassportWindow(this, obj);
            m_passportWindow.onClose += new AppUIEventHandler(OnClose);
        }

        // 初期化
        this.onInitialized(this, null);
    }

    //--------------
    // 開始
    //
    public void Start(object args)
    {
        // Call this only after InitializeUI. args should be the passport response; the window
        // closes itself when args is anything else.
        m_passportWindow.Open(args);
    }

    #endregion

    #region 更新

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="elapsedTime"></param>
    public override void Update(float elapsedTime)
    {
        base.Update(elapsedTime);
    }

    #endregion

    #region 操作

    /// <summary>
    /// 閉じる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void OnClose(object sender, object args)
    {
        // シーンを削除
        AppUISystem uiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
        // The scene is unregistered before listeners are told of the close. Without a UI system
        // the removal is skipped, but onClosed still fires.
        if (uiSystem != null)
        {
            uiSystem.RemoveUIScene(this);
        }

        if (this.onClosed != null)
        {
            this.onClosed(this, args);
        }
    }

    #endregion
}
