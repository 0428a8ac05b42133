/*
 * Shows one of two sub-panels in the event top window: one for a rival team that has appeared, and
 * one for when no rival has appeared or the event has ended. InitializeUI finds both panels and
 * their buttons, logo, name and backgrounds by child name. ShowPanel switches visibility and texts
 * according to the panel type. The logo texture is taken from the parent GekitoJapanTopWindow.
 */
using System;
using UnityEngine;
using CommonDefine = Zentenix.Define.CommonDefine;

namespace Zentenix
{
    /// <summary>
    /// Built with its parent control and root object, and InitializeUI runs from the constructor.
    /// </summary>
    public class GekitoJapanEnemyTeamPanel : AppUIPanel
    {
        public enum PanelType
        {
            EnemyNone,                      // 強敵未出現時
            EnemyAppear,                    // 強敵出現時
            EventGrace                      // 激闘イベント終了後
        }

        GekitoJapanSceneManager m_gekitoJapanSceneManager;
        AppUIPanel m_enemyNonePanel;            // 強敵未出現時のパネル
        AppUIPanel m_enemyAppearPanel;          // 強敵出現時のパネル
        AppUIButton m_startButton;              // 強敵出現時のスタートボタン
        AppUIButton m_closeButton;              // 強敵未出現時の閉じるボタン
        UITexture m_textureTeamLogo;            // 強敵の所属球団ロゴ
        UILabel m_labelTeamName;                // 強敵の所属球団名
        GameObject m_rivalBgNormalObject;       // 通常強敵時の背景
        GameObject m_rivalBgRareObject;         // 激レア強敵時の背景

        GameObject m_FindRivalTextObject;       // 強敵を探しています系
        GameObject m_EventEndTextObject;        // イベント終了しました系

        public GekitoJapanEnemyTeamPanel(AppUIControl parent, GameObject rootObject) : base(parent, rootObject)
        {
            InitializeUI();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Searches the root for Enemy_On and Enemy_Off. Any child that is not found leaves its
        /// field null, and the later steps check those fields.
        /// </summary>
        public void InitializeUI()
        {
            GekitoJapanTopWindow window = Parent as GekitoJapanTopWindow;
            {
                GameObject enemyOn = UnityExtention.FindChild(this.gameObject, "Enemy_On", true);
                if (enemyOn != null)
                {
                    // Children such as the start button are added to this sub-panel, so they
                    // follow its Visible state.
                    m_enemyAppearPanel = new AppUIPanel(this, enemyOn);
                    GameObject obj = UnityExtention.FindChild(enemyOn, "Button_Start", true);
                    if (obj != null)
                    {
                        m_startButton = new AppUIButton(obj, AppUIButton.Type.None);
                        m_startButton.onClick += OnClickStartButton;
                        m_enemyAppearPanel.AddChild(m_startButton);
                    }
                    obj = UnityExtention.FindChild(enemyOn, "Team_Logo", true);
                    if (obj != null)
                    {
                        m_textureTeamLogo = obj.GetComponent<UITexture>();
                    }
                    obj = UnityExtention.FindChild(enemyOn, "Label_Team_Name", true);
                    if (obj != null)
                    {
                        m_labelTeamName = obj.GetComponent<UILabel>();
                    }

                    m_rivalBgNormalObject = UnityExtention.FindChild(enemyOn, "BG_Normal", true);
                    m_rivalBgRareObject = UnityExtention.FindChild(enemyOn, "BG_Rare", true);
                }
            }

            {
                GameObject enemyOff = UnityExtention.FindChild(this.gameObject, "Enemy_Off", true);
                if (enemyOff != null )
                {
                    m_enemyNonePanel = new AppUIPanel(this, enemyOff);
                    GameObject obj = UnityExtention.FindChild(enemyOff, "Button_Close", true);
                    if (obj != null)
                    {
                        m_closeButton = new AppUIButton(obj, AppUIButton.Type.None);
                        {
                            // The close button label comes from TextManager and is set only when
                            // Button_Close exists.
                            m_closeButton.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_FIGHTING_TOP_TO_EXCITE, false);
                        }
                        m_closeButton.onClick += OnClickCloseButton;
                        m_enemyNonePanel.AddChild(m_closeButton);

                        // Both caption objects are looked up only when Button_Close exists.
                        // Otherwise they stay null, and ShowPanel skips them.
                        m_FindRivalTextObject = UnityExtention.FindChild(enemyOff, "Label_Caption", true );
                        m_EventEndTextObject = UnityExtention.FindChild(enemyOff, "Label_Event_End", true);
                    }
                }
            }
        }
        /// <summary>
        /// Both sub-panels must have been found, because every case sets their Visible without a
        /// null check. npbTeamId and isRare are used only for EnemyAppear.
        /// </summary>
        public void ShowPanel(PanelType type, int npbTeamId = -1, bool isRare = false)
        {
            // isOK is always true, so the checks below reduce to !isRare for the normal background
            // and isRare for the rare background.
            bool isOK = true;
            switch (type)
            {
                case PanelType.EnemyNone:
                    m_enemyNonePanel.Visible = true;
                    m_enemyAppearPanel.Visible = false;

                    if(m_FindRivalTextObject != null)
                    {
                        m_FindRivalTextObject.SetActive(true);
                    }
                    if (m_EventEndTextObject != null)
                    {
                        m_EventEndTextObject.SetActive(false);
                    }

                    break;
                case PanelType.EnemyAppear:
                    m_enemyNonePanel.Visible = false;
                    m_enemyAppearPanel.Visible = true;
                    if (m_labelTeamName != null)
                    {
                        m_labelTeamName.text = TextManager.GetNPBTeamName((CommonDefine.BaseballTeamType)npbTeamId);
                    }
                    if (m_textureTeamLogo != null)
                    {
                        GekitoJapanTopWindow window = Parent as GekitoJapanTopWindow;
                        if(window != null)
                        {
                            // Shows whatever texture the top window holds at this moment. If the
                            // parent is not a GekitoJapanTopWindow, the logo is left unchanged.
                            m_textureTeamLogo.mainTexture = window.NpbTeamLogoMiddleTexture;
                        }
                    }
                    if (m_rivalBgNormalObject != null)
                    {
                        // Example: with isRare false, isRare != true is true, so the normal
                        // background is shown and the rare background is hidden.
                        m_rivalBgNormalObject.SetActive(isRare != isOK);
                    }
                    if (m_rivalBgRareObject != null)
                    {
                        m_rivalBgRareObject.SetActive(isRare == isOK);
                    }

                    break;

                // 激闘イベント終了系
                case PanelType.EventGrace:
                    {
                        // Uses the same panel as EnemyNone, but shows the event-end caption
                        // instead of the searching caption.
                        m_enemyNonePanel.Visible = true;
                        m_enemyAppearPanel.Visible = false;

                        if (m_FindRivalTextObject != null)
                        {
                            m_FindRivalTextObject.SetActive(false);
                        }
                        if (m_EventEndTextObject != null)
                        {
                            m_EventEndTextObject.SetActive(true);
                        }
                    }
                    break;

                // Other values change nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// Applies a loaded logo texture and ignores null or a missing logo widget.
        /// </summary>
        private void OnLoadedNpbTeamLogoTexture(object sender, object args)
        {
            UnityEngine.Texture texture = (UnityEngine.Texture)args;
            if (texture != null && m_textureTeamLogo != null)
            {
                m_textureTeamLogo.mainTexture = texture;
            }
        }

        void OnClickStartButton(object sender, object args)
        {
        }

        void OnClickCloseButton(object sender, object args)
        {
        }
    }
}
