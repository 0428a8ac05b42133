/*
 * Drives the team-conquest selection screen. On Start it registers for ExciteMatch cues, and on
 * destroy it unregisters. SetUp turns the cleared-team list into per-team results in display
 * order, then asks the server for series and BP data. When a good reply arrives, it hands
 * everything to the panel and opens the NPB or dream panel. UpdateNPBMatch compares the new win
 * count with the one saved by the last SetUp, plays the matching animation, then runs SetUp again.
 * SetUp saves the cleared list, which the SelectNPBTeam cue reads to set the static Winning flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// プロ野球チーム制覇イベントワーカー
	/// </summary>
	public class NPBTeamMatchWorker : MonoBehaviourExtends, ICueReceiverBase
			, ICueReceiver<ExciteMatchCue>
	{

        public static bool LackTeamOrder = false;  // NPC秩序が未設定か判定のステート

        /// <summary>
        /// UIパネル
        /// </summary>
		public NPBTeamMatchPanel NPBpanel;

        /// <summary>
        /// Holds a copy of the cleared list, so later changes to the caller's list do not affect
        /// the Winning check.
        /// </summary>
        private List<int> CleaNpcIdList = new List<int>();
        /// <summary>
        /// Static, set by the SelectNPBTeam cue handler: true when the selected team is in the
        /// cleared list saved by the last SetUp.
        /// </summary>
        public static bool Winning = false;


        //-----------------------------------------------------------
		// MonoBehaviourメソッド
		//-----------------------------------------------------------

		// Use this for initialization
		void Start()
		{
			// Cues on the ExciteMatch stream are delivered to OnReceivedCue from here on.
			AddCueReceiver(Cue.Stream.ExciteMatch, this);
        }

        // Update is called once per frame
        void Update()
		{
		}

		void OnDestroy()
		{
			// Unregistering keeps cues from reaching a destroyed object.
			RemoveCueReceiver(this);
		}


        /// <summary>
        /// セットアップ
        /// </summary>
        public void SetUp(List<int> ClearTeamList, int teamPower, bool recover = false, int useBp = -1, int eventId = -1, int strong = -1)
        {
            // This receiver is captured by the response callback and reaches the panel only after
            // a successful reply.
            NPBMatchReceiver npbMatchReceiver = new NPBMatchReceiver();
            // Count includes duplicates, so a team listed twice counts as two wins.
            npbMatchReceiver.DefeatNum = ClearTeamList.Count;  // 何勝しているか保持する

            // 過去をなぞるリストに退避
            CleaNpcIdList = new List<int>(ClearTeamList);
            // Saved so that UpdateNPBMatch can tell whether a new win has happened since this
            // call.
            DefeatNum = ClearTeamList.Count;

            // 次の報酬を格納する
            if (npbMatchReceiver.DefeatNum < 12)
            {
                // The reward is looked up by the next win number: with 4 teams cleared, spec 5 is
                // read. At 12 or more wins, NextReward stays empty.
                ExciteMatchPracticeVictoryRewardSpec rewardSpec = ApplicationModel.Instance.GetExciteMatchPracticeVictoryRewardSpecList(ClearTeamList.Count + 1);
                npbMatchReceiver.NextReward = rewardSpec.Name;
            }
            else
            {
                npbMatchReceiver.NextReward = string.Empty;
            }

            npbMatchReceiver.TeamPower = teamPower;
            npbMatchReceiver.ResultList = new List<NpbResult>();

            // NPCの表示順(Displayorder)を拾ってコーチ秩序に設定する
            List<Define.Player.TeamNo> DisplayOrder = ApplicationModel.Instance.GetNPBSortingOrder();

            // One entry is built per TeamNo value, so DisplayOrder needs at least NUM entries.
            // Each entry stores its 1-based team number, so TeamNo value 0 becomes team 1.
            for (int i = 0; i < (int)Define.Player.TeamNo.NUM; ++i)
            {
                // コーチ秩序の設定
                NpbResult npbResult = new NpbResult();
                npbResult.TeamNumber = (int)DisplayOrder[i] + 1;

                // クリア状況を反映する
                if (ClearTeamList.Contains(npbResult.TeamNumber))
                {
                    npbResult.Winning = true;
                }
                else
                {
                    npbResult.Winning = false;
                }
                // Entries are appended in display order, so each index in the list is a display
                // position.
                npbMatchReceiver.ResultList.Add(npbResult);
            }

            // ドリーム枠対応
            if (ApplicationModel.Instance.selectDreamMatchPanel < 0)
            {
                // When no panel is chosen yet, the panels are moved out of place before the
                // request. They are tweened open once the reply picks a panel.
                NPBpanel.AllPanelOutOfPosition();
            }

            // APIでドリーム枠情報を取得・セット
            var request = new ProtocolService.GetExciteMatchSeriesInfo();

            // Runs when the reply arrives. It uses the arguments captured from this call:
            // ClearTeamList, recover, useBp, eventId and strong.
            request.onReceiveResponse += (ProtocolService.ProtocolServiceBase s) =>
            {
                var res = s.responseObject as ProtocolService.GetExciteMatchSeriesInfo.Response;
                if (res.status == (int)ProtocolStatusCode.OK)
                {
                    var bpData = new BPDataReceiver();
                    bpData.bp = res.battlePoint;
                    bpData.maxBp = res.maxBattlePoint;
                    // The server sends 1 for platinum; any other value means false.
                    bpData.isPlatinum = (res.isPlatinumUpBattlePoint == 1);
                    bpData.recovaryRemainingTime = res.battlePointRecovaryRemainingTime;
                    bpData.recoverItemList = res.recoverTicketInfos;
                    NPBpanel.SetupData(npbMatchReceiver, res.seriesList, bpData);

                    // 選択パネル指定が無い場合は表示時にアニメに合わせてNPB・ドリーム枠を選択する(初回プロローグ後遷移等)
                    if (ApplicationModel.Instance.selectDreamMatchPanel < 0)
                    {
                        // The NPB panel is chosen while any team is uncleared or when the series
                        // list is empty; otherwise the next panel is chosen. The choice is stored
                        // in ApplicationModel, so later calls skip this branch and the move-out at
                        // the start.
                        if ((ClearTeamList.Count < (int)Define.Player.TeamNo.NUM) || res.seriesList.IsNullOrEmpty())
                        {
                            ApplicationModel.Instance.selectDreamMatchPanel = NPBTeamMatchPanel.NPBPanelNumber;
                        }
                        else
                        {
                            ApplicationModel.Instance.selectDreamMatchPanel = NPBTeamMatchPanel.NPBPanelNumber + 1;
                        }
                        NPBpanel.AllPanelOpenPlayTween();
                    }

                    // 選択パネルに則したセットアップを実行する
                    if (ApplicationModel.Instance.selectDreamMatchPanel == NPBTeamMatchPanel.NPBPanelNumber)
                    {
                        SetNPBMatch();
                    }
                    else
                    {
                        SetDreamMatch();
                    }

                    if (recover)
                    {
                        // Only when recover is true; useBp, eventId and strong default to -1.
                        NPBpanel.BPRecoverEvent(bpData.bp, bpData.maxBp, useBp, eventId, strong);
                    }
                }
                else
                {
                    // On a non-OK status the panel is not set up. After a dialog button press,
                    // only EDailyProcessing posts the close-scene cue.
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status, delegate (SystemDialogManager.Button b)
                    {
                        if (res.status == (int)Define.ErrorCode.StatusCode.EDailyProcessing)
                        {
                            // 終了シーンは問答無用で閉じます
                            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene));
                        }
                    });
                }
            };
            // The callback is attached before the request is sent, so the reply cannot be missed.
            ProtocolManager.Request(request);
        }

        #region プロ野球パネル
        public void SetNPBMatch()
        {
            NPBpanel.OpenNPBMatch();
        }

        /// <summary>
        /// プロ野球対戦結果更新
        /// </summary>
        public void UpdateNPBMatch(List<int> ClearTeamList, int teamPower, List<ExciteMatchSeriesInfo> dreamMatchInfo = null)
        {
            // クリア結果の反映がある場合は、そのアニメ演出を作動させる
            if (DefeatNum != ClearTeamList.Count)
            {
                // Clearing all NUM teams plays the full-clear event; any other new count plays the
                // win event for that count.
                if (ClearTeamList.Count == (int)Define.Player.TeamNo.NUM)
                {
                    StartCoroutine(NPBpanel.NPBClearEvent());
                }
                else
                {
                    StartCoroutine(NPBpanel.NPBWinningEvent(ClearTeamList.Count));
                }
            }
            
            // This rerun sends a new request and updates the saved count. Recover is false, so no
            // BP event plays.
            SetUp(ClearTeamList, teamPower);
        }

        /// <summary>
        /// チームパワー更新
        /// </summary>
        /// <param name="teamPower"></param>
        public void UpdateTeamPower(int teamPower)
        {
            // Only the label text changes; no results are rebuilt.
            NPBpanel.TeamParameterLabel.text = teamPower.ToString();
        }
		#endregion

		#region ドリーム枠パネル
        public void SetDreamMatch()
        {
            NPBpanel.OpenDreamMatch();
        }
        #endregion

        #region ICueReceiver<Cue>

        /// <summary>
        /// Built lazily on the first cue received.
        /// </summary>
        Cue.CallBackTable<ExciteMatchCue> CallBackTable;

		public void OnReceivedCue(ExciteMatchCue cue)
		{
			if (CallBackTable == null)
			{
				CallBackTable = new Cue.CallBackTable<ExciteMatchCue>()
				{
			{ ExciteMatchCue.Id.SelectNPBTeam, (c) => OnReceivedCue_SelectNPBTeam((int)c.parameter) },
				};
			}
			// Dispatches by cue id; the table maps only SelectNPBTeam, whose parameter is cast to
			// int.
			CallBackTable.Execute(cue);
		}

		#endregion

        private void OnReceivedCue_SelectNPBTeam(int TeamNumber)
        {
            // Stored in a static field, so it is readable without a reference to this worker.
            NPBTeamMatchPanel.SelectedTeamNumber = TeamNumber;

            // Before any SetUp the list is empty, so Winning becomes false.
            if (CleaNpcIdList.Contains(TeamNumber))
            {
                Winning = true;
            }
            else
            {
                Winning = false;
            }
        }

        #region チュートリアル関連

        /// <summary>
        /// Starts at 0 and is updated only by SetUp.
        /// </summary>
        private int DefeatNum;//チュートリアルを遷移する為の対戦済みチーム数

        #endregion チュートリアル関連

        #region NPB関連

        public class NpbResult
        {
            public int TeamNumber;
            public int DisplayOrder;
            public bool Winning;
        }

        public class NPBMatchReceiver
        {
            public int DefeatNum;
            public string NextReward = string.Empty;
            /// <summary>
            /// Holds the int team power passed to SetUp.
            /// </summary>
            public double TeamPower;
            public List<NpbResult> ResultList;
        };

        public class BPDataReceiver
        {
            public int bp;
            public int maxBp;
            public bool isPlatinum;
            public string recovaryRemainingTime = string.Empty;
            public List<RecoverItemInfo> recoverItemList;
        };

        #endregion
    }
}
