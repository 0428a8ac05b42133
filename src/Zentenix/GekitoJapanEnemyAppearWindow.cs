/*
 * Shows a pop-up that announces a rival baseball team with a normal or rare effect, and optionally
 * a victory road title. The constructor finds the widgets once through fixed hierarchy paths and
 * subscribes to the scene manager's logo-loaded event. Open then applies the team, rarity and
 * victory flags through setupUI, asks the scene manager to load the middle logo, and starts the
 * sound effects. The logo arrives later through OnLoadedNpbTeamLogoTexture. Closing stops the
 * stored rival sound and hides the flash-line renderer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Define;

namespace Zentenix
{
    /// <summary>
    /// Both buttons close the window. The event button also reopens the top window of the parent
    /// scene.
    /// </summary>
    public class GekitoJapanEnemyAppearWindow : AppUIWindow
    {
        private enum State 
        {
            None,
            Idle,
            Sleep,
            LoadingNpbTexture,
        }

        private GekitoJapanSceneManager         m_gekitoJapanSceneManager;
        private AppUIButton                     m_buttonGotoEvent;          // イベントトップ画面へボタン
        private AppUIButton                     m_buttonCancel;             // キャンセルボタン
        private UILabel                         m_labelTeamName;            // チーム名ラベル
        private UnityEngine.GameObject          m_teamLogoObject;           // NPBチームロゴオブジェクト
        private UITexture                       m_uiTextureTeamLogo;        // NPBチームロゴテクスチャ
        private UnityEngine.GameObject          m_rivalNormalEffectObject;  // 強敵出現エフェクト（通常）
        private UnityEngine.GameObject          m_rivalRareEffectObject;    // 強敵出現エフェクト（激レア）
        private UnityEngine.GameObject          m_rivalRareTextObject;      // 強敵出現テキスト（激レア）

        // 激レア背景エフェクトのFlash Line用のフィールド
        private UnityEngine.GameObject m_rareEffectFlashLineObject;
        private UnityEngine.ParticleSystemRenderer m_rareEffectFlashLineParticleSystemRenderer;
        private UnityEngine.ParticleSystem m_rareEffectFlashLineParticleSystem;

        private CommonDefine.BaseballTeamType             m_npbTeamId;                // 出現させるNPBのチームID
        private bool                    m_isRare;                   // 激レアで出現させるかどうか
        private bool                    m_isVictoryRoad;            // ビクトリーロードで出現させるかどうか
        private AssetLoader             m_npbTeamLogoLoader;        // NPBチームロゴの取得用ローダー管理クラス
        private UnityEngine.Texture     m_npbTeamLogoTexture;       // NPBチームロゴテクスチャ

        /// <summary>
        /// Buffer filled by GetComponents with the flash-line object's components during
        /// InitializeUI.
        /// </summary>
        private List<UnityEngine.Component> m_componentList = new List<UnityEngine.Component>();

        private UnityEngine.GameObject m_victoryRoadTitle;              // ビクトリーロードタイトル
        private UITweener[] m_victoryRoadStartTweeners;                  // ビクトリーロードタイトルのトゥイーナー

        /// <summary>
        /// -1 means no rival sound is tracked. Open stores the played ID, and OnCloseWindow stops
        /// it and resets the field to -1.
        /// </summary>
        private int m_rivalAppearSeId = -1;

        /// <summary>
        /// The base class is built as a PopUp, then WindowType is set to None. The logo handler is
        /// attached only when the parent scene is a GekitoJapanSceneManager.
        /// </summary>
        public GekitoJapanEnemyAppearWindow(AppUIControl parent, UnityEngine.GameObject go) : base(parent, go, AppUIWindow.Type.PopUp, false, true)
        {
            m_gekitoJapanSceneManager = ParentScene as GekitoJapanSceneManager;
            if (m_gekitoJapanSceneManager != null )
            {
                m_gekitoJapanSceneManager.onLoadedNpbTeamLogoMiddleTexture += OnLoadedNpbTeamLogoTexture;
            }

            WindowType = AppUIWindow.Type.None;
            InitializeUI(gameObject);
            onClose += OnCloseWindow;
            
        }

        /// <summary>
        /// Detaches the close handler added in the constructor before base disposal.
        /// </summary>
        public override void Dispose()
        {
            onClose -= OnCloseWindow;
            base.Dispose();
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        // NPBチームロゴの中サイズテクスチャを取得した場合のイベントハンドラ
        void OnLoadedNpbTeamLogoTexture(object sender, object args)
        {
            // Args must be a Texture or null. A null texture or a missing logo widget leaves the
            // current logo unchanged.
            UnityEngine.Texture texture = (UnityEngine.Texture)args;
            if (texture != null && m_uiTextureTeamLogo != null)
            {
                m_uiTextureTeamLogo.mainTexture = texture;
            }
        }

        /// <summary>
        /// Args must be an object[] of team ID as a boxed int, the rare flag and the victory road
        /// flag. Null args skip setup, sound and base.Open. A missing scene manager makes the logo
        /// load call throw.
        /// </summary>
        public override void Open(object args)
        {
            object[] objects = (object[])args;
            if (objects != null )
            {
                // Unboxed as int first and then cast, because a boxed int cannot be unboxed
                // directly as the enum type.
                m_npbTeamId = (CommonDefine.BaseballTeamType)(int)objects[0];
                m_isRare = (bool)objects[1];
                m_isVictoryRoad = (bool)objects[2];

                // The UI is set up before the logo load. The texture is applied when the scene
                // manager raises its loaded event.
                setupUI(m_npbTeamId, m_isRare, m_isVictoryRoad);

                // NPBチームロゴの中サイズテクスチャを読み込む。
                m_gekitoJapanSceneManager.LoadNpbTeamLogoMiddle(m_npbTeamId);

                // ビクトリーロード出現時、SEが違うので
                if( m_isVictoryRoad)
                {
                    // Plays an extra sound only for victory road. Its ID is not stored, so
                    // OnCloseWindow does not stop it.
                    PlaySE(222);
                }

                // Only this rival sound ID is kept for stopping on close.
                m_rivalAppearSeId = m_isRare? (177) : (176);
                PlaySE(m_rivalAppearSeId);

                base.Open(args);
            }
        }

        /// <summary>
        /// Runs once from the constructor. The team name set here uses the default m_npbTeamId, and
        /// setupUI replaces it on every Open.
        /// </summary>
        private void InitializeUI(UnityEngine.GameObject root)
        {
            m_buttonGotoEvent = GetButton("Panel_Enemy_Appear/Button/Button_Event");
            if (m_buttonGotoEvent != null)
            {
                m_buttonGotoEvent.onClick += OnClickGotoEventButton;
            }

            m_buttonCancel = GetButton("Panel_Enemy_Appear/Button/Button_Cancel");
            if( m_buttonCancel != null)
            {
                m_buttonCancel.onClick += OnClickCancelButton;
            }

            m_labelTeamName = GetNGUILabel("Panel_Enemy_Appear/Team/Label_Team_Name");
            if( m_labelTeamName != null )
            {
                m_labelTeamName.text = TextManager.GetNPBTeamName(m_npbTeamId);
            }

            m_teamLogoObject = GetGameObjectFromPath("Panel_Enemy_Appear/Team/Team_Logo");
            if( m_teamLogoObject != null )
            {
                m_uiTextureTeamLogo = m_teamLogoObject.GetComponent<UITexture>();
            }

            m_rivalNormalEffectObject = GetGameObjectFromPath("Panel_Enemy_Appear/Normal");
            m_rivalRareEffectObject = GetGameObjectFromPath("Panel_Enemy_Appear/Rare");

            if (m_rivalRareEffectObject != null)
            {
                // 激レア背景エフェクトのゲームオブジェクトをアクティブにしておかないと
                // 内部にあるパーティクルシステムの Flash Line 描画がおかしくなる
                m_rivalRareEffectObject.SetActive(true);
            }

            m_rivalRareTextObject = GetGameObjectFromPath("Panel_Enemy_Appear/Rare/Text");

            // Flash Line のゲームオブジェクト・パーティクルシステム・レンダラーを取得する
            m_rareEffectFlashLineObject = GetGameObjectFromPath("Panel_Enemy_Appear/Rare/Effect_Flash_Line");
            if (m_rareEffectFlashLineObject != null)
            {
                // コンポーネント全体を取得する
                m_rareEffectFlashLineObject.GetComponents(m_componentList);

                // パーティクルシステムレンダラーは直接アタッチされているので直接コンポーネント取得する
                m_rareEffectFlashLineParticleSystem = m_rareEffectFlashLineObject.GetComponent<UnityEngine.ParticleSystem>();
                // The renderer is kept so that rare flashes can be turned on and off through
                // renderer.enabled while the object stays active.
                m_rareEffectFlashLineParticleSystemRenderer = m_rareEffectFlashLineObject.GetComponent<UnityEngine.ParticleSystemRenderer>();
            }

            // ビクトリーロードタイトルオブジェクトを取得する
            m_victoryRoadTitle = GetGameObjectFromPath("Panel_Enemy_Appear/VictoryRoad_Title1");
            if ( m_victoryRoadTitle != null )
            {
                // The title is activated here, and setupUI then shows or hides it on each Open.
                m_victoryRoadTitle.SetActive(true);
            }

            UnityEngine.GameObject tweenObject = null;
            tweenObject = GetGameObjectFromPath("Panel_Enemy_Appear/VictoryRoad_Title1/VictoryRoad_Start");
            if (tweenObject != null)
            {
                // If VictoryRoad_Start is missing, the array stays null.
                m_victoryRoadStartTweeners = tweenObject.GetComponents<UITweener>();
            }
            tweenObject = GetGameObjectFromPath("Panel_Enemy_Appear/VictoryRoad_Title1/VictoryRoad_Start2");
            if (tweenObject != null)
            {
                // Appends the second title's tweeners, so one loop in setupUI restarts both
                // animations.
                m_victoryRoadStartTweeners = m_victoryRoadStartTweeners.Concat(tweenObject.GetComponents<UITweener>()).ToArray();
            }

        }

        /// <summary>
        /// Applies the per-open state. Normal effect and rare text are shown for opposite values of
        /// isRare.
        /// </summary>
        private void setupUI(CommonDefine.BaseballTeamType npbTeamId, bool isRare, bool isVictory)
        {
            if (m_labelTeamName != null)
            {
                m_labelTeamName.text = TextManager.GetNPBTeamName(npbTeamId);
            }
            if (m_rivalNormalEffectObject != null)
            {
                // Example: with isRare true, the normal effect is hidden and the rare text is
                // shown.
                m_rivalNormalEffectObject.SetActive(!isRare);
            }
            if( m_rivalRareTextObject != null )
            {
                m_rivalRareTextObject.SetActive(isRare);
            }

            // 激レアであるならば、Flash Line を有効にし、激レアでないならば無効にする
            // ※激レアのゲームオブジェクト・パーティクルシステムがアクティブになっていてもエフェクトを消すことができる
            if(m_rareEffectFlashLineParticleSystemRenderer != null)
            {
                m_rareEffectFlashLineParticleSystemRenderer.enabled = isRare;
            }

            // ビクトリーロードタイトルオブジェクトのアクティブ状態を設定する
            if( m_victoryRoadTitle != null )
            {
                // The tweeners restart only when the title object exists, and this happens even
                // when isVictory is false.
                m_victoryRoadTitle.SetActive(isVictory);

                foreach (UITweener tweener in m_victoryRoadStartTweeners)
                {
                    // Resetting before PlayForward makes each Open replay the title animation from
                    // the start.
                    tweener.StopAndReset();
                    tweener.PlayForward();
                }
            }
        }


        void OnClickCancelButton(object sender, object args)
        {
            Close();
        }

        void OnClickGotoEventButton(object sender, object args)
        {
            // Closes first, then opens the top window when the parent scene and top window exist.
            Close();

            GekitoJapanSceneManager scene = ParentScene as GekitoJapanSceneManager;
            if( scene != null)
            {
                GekitoJapanTopWindow window = scene.GetWindow(GekitoJapanSceneManager.WindowType.Top) as GekitoJapanTopWindow;
                if( window != null)
                {
                    window.Open();
                }
            }
        }

        /// <summary>
        /// Runs on every close, whichever button caused it. The rare flash is hidden here because
        /// the rare effect object is kept active.
        /// </summary>
        private void OnCloseWindow(object sender, object args)
        {
            if (m_rivalAppearSeId >= 0)
            {
                SeHandler.Stop(m_rivalAppearSeId);
                m_rivalAppearSeId = -1;
            }
            if (m_rareEffectFlashLineParticleSystemRenderer != null)
            {
                m_rareEffectFlashLineParticleSystemRenderer.enabled = false;    // パースティクルシステムレンダラーを無効にすることでFlash Lineの表示をOFFにする
            }
        }
    }
}
