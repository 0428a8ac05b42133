/*
 * Shows a titled single-column picker built from an id-to-text dictionary and reports the chosen
 * id back through Close. The constructor wires the OK and Cancel buttons and attaches a
 * UIDrumrollWindow component to the panel, giving it the title label, the scroll view and the row
 * prefab. Open takes a Parameter, rebuilds the drum's rows from its dictionary, and a coroutine
 * then moves the drum to the preselected id and shows the window after a short delay. Closing
 * passes an object array of status and id, which callers read in their onClose handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Yaml = Zentenix;
using Zentenix;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// ドラムロールウィンドウ.
    /// </summary>
    public class OwnerGuildDrumRollWindow : AppUIWindow
    {
        // ======================================================
        // enum

        /// <summary>
        /// ドラムロール閉じた時の列挙.
        /// </summary>
        public enum CloseStatus
        {
            /// <summary>
            /// Sent as element 0 of the close arguments; on Cancel element 1 is always 0, so a
            /// caller must check the status before using the id.
            /// </summary>
            Cancel,     // キャンセルで閉じた.
            OK,         // OKで閉じた.
        }

        // ======================================================
        // struct

        /// <summary>
        /// 引数管理用.
        /// </summary>
        public class Parameter
        {
            public string m_titleString;
            /// <summary>
            /// Keys become the ids returned on OK; values are shown as they are, or used as text
            /// keys for GetText when m_useTextManager is set.
            /// </summary>
            public Dictionary<int, string> m_itemDic;
            /// <summary>
            /// An id (a dictionary key) to preselect and scroll to, not a position in the row list.
            /// </summary>
            public int m_selectIndex;
            public bool m_useTextManager;
        }

        // ======================================================
        // private

        /// <summary>
        /// 引数管理用.
        /// </summary>
        private Parameter m_parameter;

        /// <summary>
        /// キャンセルボタン.
        /// </summary>
        private AppUIButton m_cancelButton;

        /// <summary>
        /// OKボタン.
        /// </summary>
        private AppUIButton m_okButton;

        /// <summary>
        /// ラベル.
        /// </summary>
        private AppUILabel m_titleLabel;

        /// <summary>
        /// ドラムロール.
        /// </summary>
        private UIDrumrollWindow m_drumRoll;

        // ======================================================
        // AppUIWindow

        public OwnerGuildDrumRollWindow(AppUIControl parent, GameObject go, GameObject prefab)
                : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI(prefab);
        }

        /// <summary>
        /// Each call adds another UIDrumrollWindow component and another pair of click handlers, so
        /// it runs once, from the constructor; Open only refreshes content.
        /// </summary>
        public void InitializeUI(GameObject prefab)
        {
            m_cancelButton = GetButton("Panel_Drumroll_Window/Button_Cancel");
            if (m_cancelButton != null)
            {
                m_cancelButton.onClick += OnClickCancel;
            }

            m_okButton = GetButton("Panel_Drumroll_Window/Button_OK");
            if (m_okButton != null)
            {
                m_okButton.onClick += OnClickOK;
            }

            m_titleLabel = GetLabel("Panel_Drumroll_Window/Label_Title");

            m_drumRoll = PanelRoot.AddComponent<UIDrumrollWindow>();
            // The same title object is also handed to the drum as an NGUI label, while
            // m_titleLabel wraps it for setting text.
            var label = GetNGUILabel("Panel_Drumroll_Window/Label_Title");
            GameObject selectReward = this.GetGameObjectFromPath("Panel_Drumroll_Window/Scroll View");
            m_drumRoll.Initialize(label, selectReward);
            m_drumRoll.SetPanel(PanelRoot.GetComponent<UIPanel>());
            m_drumRoll.DrumrollListPrefab = prefab;

            AutoVisibleControlEnabled = false;
            Visible = true;
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        public override void Open(System.Object args)
        {
            // args must be a Parameter: any other type throws InvalidCastException here, and null
            // fails inside Setup.
            var param = (Parameter)args;
            Setup(param);
        }

        private void Setup(Parameter param)
        {
            m_parameter = param;

            if (m_titleLabel != null)
            {
                m_titleLabel.Text = m_parameter.m_titleString;
            }

            // Rows follow the dictionary's enumeration order; for example {1:"A", 2:"B"} without
            // the text manager gives elements (1,"A") and (2,"B").
            List<DrumrollElementInfo> list = new List<DrumrollElementInfo>();
            foreach (KeyValuePair<int, string> item in m_parameter.m_itemDic)
            {
                if (m_parameter.m_useTextManager)
                {
                    list.Add(new DrumrollElementInfo(item.Key, GetText(item.Value)));
                }
                else
                {
                    list.Add(new DrumrollElementInfo(item.Key, item.Value));
                }
            }
            // Rows left over from the previous open are destroyed first so repeated opens do not
            // stack them; only drum 0 is used.
            NGUITools.DestroyChildren(m_drumRoll.GetDrum(0).transform);
            GameObject drum = m_drumRoll.GetDrum(0);
            if (drum != null)
            {
                UIGrid grid = drum.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.enabled = true;
                }
            }
            // The list is filled before the coroutine moves the drum, so the preselected id
            // already has a row to target.
            m_drumRoll.SetDrumrollList(list, m_parameter.m_selectIndex);

            // StartCoroutine needs a MonoBehaviour, which the ApplicationModel singleton supplies.
            MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(CoOpen());
        }

        private IEnumerator CoOpen()
        {
            m_drumRoll.SetSelectedId(m_parameter.m_selectIndex);
            m_drumRoll.SetTarget(m_parameter.m_selectIndex);
            // The drum is positioned first and the window is shown 0.1 seconds later through the
            // parameterless Open.
            yield return new WaitForSeconds(0.1f);
            this.Open();
        }

        private void OnClickCancel(object sender, object args)
        {
            object[] obj = new object[2];
            obj[0] = CloseStatus.Cancel;
            obj[1] = 0;
            Close(obj);
        }

        private void OnClickOK(object sender, object args)
        {
            object[] obj = new object[2];
            obj[0] = CloseStatus.OK;
            // The id of the chosen row, which is the dictionary key passed in m_itemDic.
            obj[1] = (int)m_drumRoll.GetSelectedID(0);
            Close(obj);
        }
    }
}
