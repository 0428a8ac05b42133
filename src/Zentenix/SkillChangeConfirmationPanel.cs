/*
 * Shows a confirmation panel before a player's skill loadout is changed. SetConfirmationParameter
 * takes the equipped, newly chosen and removed skills for eight slots, builds the resulting
 * loadout in updateEquipList and lists the skills that will be removed. The exec button starts
 * SetPlayerSkill, which sends that loadout through RequestSetPlayerSkill, waits for the response
 * callback and branches on the status stored in request_res. On success the player info is
 * reloaded and the setting, player info and synthesis panels are refreshed; on failure a caution
 * panel or a standard error dialog opens. SetConfirmationParameter must run before exec is
 * pressed, because the request reads updateEquipList and playerInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Skill;

namespace Zentenix
{
	/// <summary>
	/// Members used here but declared elsewhere, such as playerInfo, SetParameter,
	/// UpdateSkillSlotInfo and CoActionTween, come from the base class hierarchy.
	/// </summary>
	public class SkillChangeConfirmationPanel
		: SkillPlayerInfoPanel
	{
		//------------------------------------------------------------------------
		// インスペクター参照用
		//------------------------------------------------------------------------
		[BigHeader("確認パネル用")]

		public List<SkillSelectListItem>	DeleteSkillList;                    // 削除されるスキルリスト

        public UIButtonCustom               ExecButton;                         // 実行ボタン
        public UIButtonCustom               CancelButton;                       // キャンセルボタン

        /// <summary>
        /// These objects are read with GetComponent only after a server response.
        /// SkillPlayerInfoPanel and SkillSettingPanel hold components of the same type names,
        /// SkillSynthesisPanel holds a SkillSynthesisListPanel and CoutionPanel holds a
        /// SkillCautionPanel.
        /// </summary>
        public GameObject                   SkillPlayerInfoPanel;               // スキル編成プレイヤー情報パネル
        public GameObject                   SkillSettingPanel;                  // スキル設定取得リストパネル
        public GameObject                   SkillSynthesisPanel;                // スキル合成リストパネル
        public GameObject                   CoutionPanel;						// スキル設定確認パネル

        //------------------------------------------------------------------------
        // メンバー変数
        //------------------------------------------------------------------------
        private List<SkillDataProperty>     equipPropertyList       = null;     // 装備スキルプロパティ
        private List<SkillDataProperty>     newPropertyList         = null;     // 獲得スキルプロパティ
        private List<SkillDataProperty>     deletePropertyList      = null;     // 削除スキルプロパティ
        /// <summary>
        /// Always holds exactly eight entries once SetConfirmationParameter has run. It is sent as
        /// the new loadout and reused to refresh the panels on success.
        /// </summary>
        private List<SkillDataProperty>     updateEquipList 	    = null;     // 新しい編成リスト

        /// <summary>
        /// A value of 0 means success. The response handler writes it before it signals the waiting
        /// coroutine, so SetPlayerSkill reads the current result.
        /// </summary>
        private ProtocolStatusCode          request_res             = 0;        // 通信成功判定項目
        //------------------------------------------------------------------------
        /// <summary>
        ///  Unity Method
        /// </summary>
        //------------------------------------------------------------------------
        private void Start()
        {
            // Both buttons share OnClick, which tells them apart through UIButton.current.
            EventDelegate.Add(ExecButton.onClick, OnClick);
            EventDelegate.Add(CancelButton.onClick, OnClick);
            // Input stays blocked until SetConfirmationParameter has filled the panel.
            Basic.AllowInput = false;
        }

        private IEnumerator PanelClose(GameObject obj) {
            yield return StartCoroutine(CoActionTween(obj, null));
            NGUITools.SetActive(gameObject, false);
            yield return new WaitForEndOfFrame();
        }

		void OnClick()
		{
			// StartCoroutine runs SetPlayerSkill up to its first yield, so the request is already
			// sent when the cached player data is dropped on the next line. The result is handled
			// in later frames.
			if (UIButton.current == ExecButton) {
                SeHandler.Instance.Play(SystemSeID.Click);
                StartCoroutine(SetPlayerSkill());
                BigCardSceneWorker.DeleteCachePlayer(ApplicationModel.Instance.teamInfo.teamId, playerInfo.playerId);
            }
			// In this method the cancel button only plays the cancel sound.
			if (UIButton.current == CancelButton) {
                SeHandler.Instance.Play(SystemSeID.Cancel);
            }
		}
		//------------------------------------------------------------------------
		/// <summary>
		///  キャラクター情報設定メソッド
		/// </summary>
		//------------------------------------------------------------------------
		public void SetConfirmationParameter(PlayerInfo player, List<SkillDataProperty> equipList, List<SkillDataProperty> newList, List<SkillDataProperty> deleteList) {

            // The lists are kept by reference, not copied.
            playerInfo = player;
            equipPropertyList   = equipList;
            newPropertyList     = newList;       
            deletePropertyList  = deleteList; 
            
            // Walks slots 0 to 7, so each input list needs at least eight entries. A new skill in
            // a slot wins. Otherwise the equipped skill is kept unless the same id is being
            // deleted in that slot. Otherwise the slot becomes a default SkillDataProperty.
            updateEquipList   	= new List<SkillDataProperty>();

            // 新しい編成用スキルのリストを作成
            for(int i = 0; i < 8; ++i) {
                if(newPropertyList[i].id > 0) {
                    SkillDataProperty skill_data = new SkillDataProperty(newPropertyList[i]);
                    // Works on a copy, so newPropertyList keeps its count. The copy's count drops
                    // by one and is floored at zero: 3 becomes 2, and 0 stays 0.
                    skill_data.count = Math.Max(skill_data.count - 1, 0);
                    updateEquipList.Add(skill_data);
                }
                else if(equipPropertyList[i].id > 0 && equipPropertyList[i].id != deletePropertyList[i].id) {
                    // Example: equipped id 12 with delete id 12 in the same slot falls through to
                    // an empty slot, while delete id 0 keeps 12.
                    updateEquipList.Add(equipPropertyList[i]);
                }
                else {
                    updateEquipList.Add(new SkillDataProperty());
                }
            }
            
            // パネル情報設定
            SetParameter(player, equipPropertyList, null);

            // イベントスキルのスロット情報更新
            UpdateSkillSlotInfo(-1,  equipPropertyList,  newPropertyList, deletePropertyList);

            // 削除スキルリストを非アクティブ化
            foreach (SkillSelectListItem skill_item in DeleteSkillList) {
                // Hides every item first so entries left over from an earlier call do not stay
                // visible.
                skill_item.gameObject.SetActive(false);
            }
            // 削除するスキルのみを処理する
            int n = 0;
            // Packs the non-empty deletions into the first items. Deletions [0, 7, 0, 9] fill item
            // 0 with skill 7 and item 1 with skill 9. DeleteSkillList needs at least as many items
            // as there are non-empty deletions.
            foreach (SkillDataProperty data in deletePropertyList) {
                if (data.id <= 0) continue;

                // 削除リストへスキルを設定
                DeleteSkillList[n].SetParameter(data);
                DeleteSkillList[n].gameObject.SetActive(true);												
                n++;
            }

            // Input is re-enabled only after every part of the panel is set.
            Basic.AllowInput = true;
        }

        /// <summary>
        /// スキルのセットを行う
        /// </summary>
        private IEnumerator SetPlayerSkill() {
            // 通信成功判定用bool
            var is_loaded = false;

            //----------------------------------------
            // 解放するスキルをサーバーへ送信
            //----------------------------------------
            RequestSetPlayerSkill((res) => {
                // Runs in the response handler after request_res has been set.
                is_loaded = true;
            });
            // Polls once per frame until the response callback has run.
            while (!is_loaded) {
                yield return null;
            }

            // スキル編成処理の結果を判定
            switch (request_res) {
                // Status 0 is success. yield break ends the coroutine here, so only non-zero codes
                // reach SkillSetFailed.
                case 0:
                    SkillSetSuccess();
                    yield break;
                default:
                    SkillSetFailed();
                    break;
            }            
        }

        //------------------------------------------------------------------------
        /// <summary>
        ///  選手にスキルをセットする (SetPlayerSkill)
        /// </summary>
        //------------------------------------------------------------------------
        private void RequestSetPlayerSkill(Action<SetPlayerSkill.Response> onAction) {
            // サーバーリクエストの作成
            var request = new SetPlayerSkill();

            // Copies the eight slot ids in slot order. Empty slots send the id of a default
            // SkillDataProperty.
            List<int> skillId = new List<int>();
            for (int i = 0; i < 8; ++i) {
                skillId.Add(updateEquipList[i].id);
            }

            request.request.playerId = playerInfo.playerId;
            request.request.skillIdList = skillId;

            ProtocolManager.Request(request);
            request.onReceiveResponse += (ProtocolServiceBase s) => {

                // The status is stored before onAction fires, so the coroutine sees it as soon as
                // its flag flips.
                var response = (SetPlayerSkill.Response)s.responseObject;
                request_res = (ProtocolStatusCode)response.status;

                if (onAction != null) {
                    onAction(response);
                }
            };

        }


        //------------------------------------------------------------------------
        /// <summary>
        ///  スキル編成成功
        /// </summary>
        //------------------------------------------------------------------------
        void SkillSetSuccess() {

            // The player is reloaded only if a SkillSceneWorker exists. The owned-count update
            // loop below runs either way: every newPropertyList entry, including empty slots, gets
            // its count minus one, floored at zero, pushed to both the skill list and the
            // synthesis list.
            SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();
            if(worker != null) {
                StartCoroutine(worker.RefleshGetPlayerInfo(playerInfo.playerId,
                    (res) => {

                        // Keeps the server's fresh player data for later use by this panel.
                        playerInfo = res;

                        // Both panels are refreshed with the locally built loadout, not with
                        // skills read from the reloaded player.
                        SkillSettingPanel.GetComponent<SkillSettingPanel>().RefleshListPanel(playerInfo, updateEquipList);
                        SkillPlayerInfoPanel.GetComponent<SkillPlayerInfoPanel>().SetParameter(playerInfo, updateEquipList, null);

                        // Replays the exec button tween once the refresh is done.
                        StartCoroutine(CoActionTween(ExecButton.gameObject, null));

                    }, true
                ));
            }

            // 合成パネルの中身更新
            foreach(var prop in newPropertyList) {

                // 合成で残った数を計算
                int remainingCount = Math.Max(prop.count - 1, 0);

                // スキルリスト所持数
                SkillSettingPanel.GetComponent<SkillSettingPanel>().UpdateItemNum(prop.id, remainingCount);

                // スキル合成画面所持数
                StartCoroutine(SkillSynthesisPanel.GetComponent<SkillSynthesisListPanel>().UpdateSkillNum(prop.id, remainingCount));
            }
        }

        //------------------------------------------------------------------------
        /// <summary>
        ///  スキル編成失敗
        /// </summary>
        //------------------------------------------------------------------------
        void SkillSetFailed() {

            // Three skill-specific errors each pick a matching caution panel type before opening
            // it. Every other non-zero code goes to the standard status error dialog.
            switch (request_res) {
                case ProtocolStatusCode.ErrorSkillPossession:
                    CoutionPanel.GetComponent<SkillCautionPanel>().SetPanelType(SkillCautionPanel.PanelType.SkillNotHave);
                    CoutionPanel.GetComponent<SkillCautionPanel>().Open();
                    break;
                case ProtocolStatusCode.ErrorSkillLimitOver:
                    CoutionPanel.GetComponent<SkillCautionPanel>().SetPanelType(SkillCautionPanel.PanelType.SlotNotOpen);
                    CoutionPanel.GetComponent<SkillCautionPanel>().Open();
                    break;
                case ProtocolStatusCode.ErrorSkillPlayerType:
                    CoutionPanel.GetComponent<SkillCautionPanel>().SetPanelType(SkillCautionPanel.PanelType.SkillCategory);
                    CoutionPanel.GetComponent<SkillCautionPanel>().Open();
                    break;
                // The protocol status is cast directly to the shared error-code enum.
                default:
                    // 標準エラーダイアログ
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                        (Zentenix.Define.ErrorCode.StatusCode)request_res,
                        null
                        );
                    break;
            }
            // Runs for every failure code after its dialog has been opened.
            StartCoroutine(CoActionTween(ExecButton.gameObject, null));
        }

        //------------------------------------------------------------------------
    }
}
