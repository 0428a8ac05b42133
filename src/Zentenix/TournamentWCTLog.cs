/*
 * Shows a window listing tournament history. When opened, it waits for application data, requests
 * the history list from the server, and fills a scroll view with one panel per entry. CoOpen sets
 * the order: create the scroll controller, store the passed results, wait for the request, build
 * the panels, set the help button, then run the base open. The scroll controller is created in
 * Initialize and disposed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using System;

namespace Zentenix
{
    public class TournamentWCTLog : UIElement
    {

        [System.Serializable]
        public class ButtonGroup
        {
            public UIButton Close;
        }

        public ButtonGroup Buttons;
        private List<TournamentGameResult> gameResult;
        [SerializeField]
        // スクロールビューのオブジェクト
        public GameObject scrollView;
        [SerializeField]
        // 履歴情報が入ったパネルのプレハブ
        public GameObject historyPanel;
        private List<TournamentHistoryPanel> historyPanelList;
        private List<TournamentHistoryInfo> tournamentHistoryInfoList = new List<TournamentHistoryInfo>();
        private int blockId;
        private AppUIScrollViewController m_scrollViewController;

        private void Start()
        {
            // The handler finds out which button was pressed through UIButton.current.
            EventDelegate.Add(Buttons.Close.onClick, OnClickButton);
        }

        public override void OnDestroy()
        {
            this.scrollView = null;
            this.historyPanel = null;

            // The controller exists only after CoOpen has run Initialize, so a window destroyed
            // before opening skips disposal.
            if (m_scrollViewController != null)
            {
                m_scrollViewController.Dispose();
                m_scrollViewController = null;
            }
            base.OnDestroy();
        }

        private void Update()
        {
        }

        protected override IEnumerator CoOpen(object o)
        {
            // Polls once per frame, so Initialize and the request run only after data is ready.
            while (ApplicationCore.dataReady == false)
            {
                yield return null;
            }
            Initialize();
            gameResult = (List<TournamentGameResult>)o;
            // Waiting here ensures SetHistoryList reads the list the response assigned.
            yield return StartCoroutine(GetTournamentHistory());
            this.SetHistoryList();
            TournamentSceneWorker.SetSceneIdToHelpButton(TournamentSceneWorker.TournamentHelpType.Log);
            yield return StartCoroutine(base.CoOpen(o));
        }

        private void Initialize()
        {
            m_scrollViewController = new AppUIScrollViewController(scrollView, null, false);
        }

        public void OnClickButton()
        {
            if (UIButton.current == Buttons.Close)
            {
                SeHandler.Instance.Play(1);
                this.Close(null);
            }
        }

        // メインで表示する情報を取得
        private IEnumerator GetTournamentHistory()
        {
            var service = new Zentenix.ProtocolService.GetTournamentHistoryList();
            ProtocolManager.RequestUsual(service, (s) =>
            {
                var res = service.response;
                // On a non-zero status the list keeps its previous value, initially empty, so no
                // panels are built.
                if (res.status == 0)
                {
                    tournamentHistoryInfoList = res.tournamentHistoryInfoList;
                }
            });
            yield return this.WaitTask(service);
        }

        // 履歴情報リストをパネルにして表示
        private void SetHistoryList()
        {
            historyPanelList = new List<TournamentHistoryPanel>();
            foreach (var item in tournamentHistoryInfoList)
            {
                // A prefab instance without TournamentHistoryPanel is still added to the view but
                // is neither filled nor tracked.
                var panelObj = m_scrollViewController.AddItem(historyPanel, false);
                var panel = panelObj.GetComponent<TournamentHistoryPanel>();
                if (panel != null)
                {
                    panel.SetGameData(item);
                    historyPanelList.Add(panel);
                }
            }
            // Runs after all items are added; with an empty list the view opens with no items.
            m_scrollViewController.Open(false);
        }
    }
}
