/*
 * Runs a two-stage skill-combination screen: a player list of batters or pitchers, then, once a
 * player is picked, a skill list with eight slot tabs. SetParameters shows the batter list and
 * enables the category buttons after the slide-in tween. Category clicks swap the list through
 * OnBatterListIn and OnPitcherListIn, which fetch from the SkillSceneWorker whenever the cached
 * list is null. Picking a mini card runs SetSkillSelectPanel, which builds an eight-entry
 * equipped-skill list, merges owned counts into it and enables the slot tabs. bSkillSelectMode
 * records whether the skill list is open, and bTagPitcher records which player list Back returns
 * to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using Zentenix.Define.Skill;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
    /// <summary>
    /// スキル合成画面スキル設定状況パネル
    /// </summary>
    public class SkillSettingPanel : UIElement
    {
        #region Fields

        /// <summary>
        /// Shows the selected player and their equipped skills. It is filled by SetSkillSelectPanel
        /// and RefleshListPanel.
        /// </summary>
        public SkillPlayerInfoPanel PlayerInfoPanel;

        /// <summary>
        /// 選手リストパネル.
        /// </summary>
        public SelectPlayerListPanel PlayerListPanel;
        /// <summary>
        /// 選手リストスクロールビュー.
        /// </summary>
        public UIScrollView PlayerListScrollView;

        /// <summary>
        /// スキルリストパネル.
        /// </summary>
        public SkillSelectListPanel SkillListPanel;
        /// <summary>
        /// スキルリストスクロールビュー.
        /// </summary>
        public UIScrollView SkillListScrollView;

        /// <summary>
        /// All four buttons share one OnClick handler, which tells them apart by comparing
        /// UIButton.current.
        /// </summary>
        public UIButtonCustom CategoryBatter;
        public UIButtonCustom CategoryPitcher;
        public UIButtonCustom NextButton;
        public UIButtonCustom BackButton;

        /// <summary>
        /// Eight entries are expected, since Start indexes 0 to 7 directly. SetSkillSelectPanel
        /// enables indexes 0 to 3 by rarity and indexes 4 and up by extension-slot state.
        /// </summary>
        public List<UIButtonCustom> SlotButtons;

        /// <summary>
        /// A null list means it has not been fetched yet, and the matching ...ListIn coroutine then
        /// waits on the scene worker. SetParameters nulls pitcherList so it is fetched on the first
        /// pitcher tab click.
        /// </summary>
        private List<PlayerInfo> batterList;
        private List<PlayerInfo> pitcherList;

        /// <summary>
        /// Last selected player. ResetMiniCard and RefleshSkillList rebuild from it, and
        /// SetSkillSelectPanel reads its rarity for the slot count.
        /// </summary>
        private PlayerInfo latestPlayerInfo = null;

        /// <summary>
        /// Added at runtime in Awake. CoAnimationPlay runs every tween on this panel through it.
        /// </summary>
        UIPlayTween playTween;

        /// <summary>
        /// True while the skill list is open. Slot clicks only slide the list in while this is
        /// false. OnSkillListIn sets it, and Back, RefleshListPanel, ResetScrollView and
        /// SetParameters clear it.
        /// </summary>
        private bool bSkillSelectMode = false;
        /// <summary>
        /// Remembers the last category tab so that Back rebuilds the same player list.
        /// </summary>
        private bool bTagPitcher = false;

        /// <summary>
        /// Assigned only in SetParameters, so every path that reaches the worker depends on
        /// SetParameters having run first.
        /// </summary>
        private SkillSceneWorker sceneWorker;
        #endregion

        #region MonoBehaviour Functions

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SkillSettingPanel() {}

        /// <summary>
        /// 起動時処理.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            GameObject targetObj = base.gameObject;
            // resetOnPlay restarts tweens from their start on each play, and includeChildren makes
            // the tweens on child objects play as well.
            playTween = targetObj.AddComponent<UIPlayTween>();
            playTween.includeChildren = true;
            playTween.resetOnPlay = true;
            playTween.tweenGroup = 1;

            // ボタン非活性
            CategoryBatter.isEnabled = false;
            // Category tabs stay off until SetParameters finishes the first slide-in, so list
            // switching cannot start while the batter list is still animating in.
            CategoryPitcher.isEnabled = false;
        }

        /// <summary>
        /// スタート時処理.
        /// </summary>
        private void Start()
        {
            EventDelegate.Add(CategoryBatter.onClick, OnClick);
            EventDelegate.Add(CategoryPitcher.onClick, OnClick);
            EventDelegate.Add(NextButton.onClick, OnClick);
            EventDelegate.Add(BackButton.onClick, OnClick);

            // Each slot has its own handler that passes a fixed tab index from 0 to 7, so the list
            // must hold at least eight buttons or this throws.
            EventDelegate.Add(SlotButtons[0].GetComponent<UIButtonCustom>().onClick, OnSlot1Click);
            EventDelegate.Add(SlotButtons[1].GetComponent<UIButtonCustom>().onClick, OnSlot2Click);
            EventDelegate.Add(SlotButtons[2].GetComponent<UIButtonCustom>().onClick, OnSlot3Click);
            EventDelegate.Add(SlotButtons[3].GetComponent<UIButtonCustom>().onClick, OnSlot4Click);
            EventDelegate.Add(SlotButtons[4].GetComponent<UIButtonCustom>().onClick, OnSlot5Click);
            EventDelegate.Add(SlotButtons[5].GetComponent<UIButtonCustom>().onClick, OnSlot6Click);
            EventDelegate.Add(SlotButtons[6].GetComponent<UIButtonCustom>().onClick, OnSlot7Click);
            EventDelegate.Add(SlotButtons[7].GetComponent<UIButtonCustom>().onClick, OnSlot8Click);
            
            // Slots and Next stay disabled until SetSkillSelectPanel has loaded a player.
            foreach(UIButtonCustom slotBtn in SlotButtons)
            {
                slotBtn.GetComponent<UIButtonCustom>().isEnabled = false;
            }
            NextButton.isEnabled = false;

            // Input is re-enabled only after every handler above is registered.
            Basic.AllowInput = true;
        }

        /// <summary>
        /// パネルに情報を設定する
        /// </summary>
        /// <param name="batters"></param>
        /// <returns></returns>
        public IEnumerator SetParameters(List<PlayerInfo> batters)
        {
            // Resets state for a fresh batter view. Leaving pitcherList null forces a worker fetch
            // the first time the pitcher tab is chosen.
            batterList = batters;            
            pitcherList = null;
            bSkillSelectMode = false;
            // SkillSceneWorkerを取得
            this.sceneWorker = SceneManager.FindWorker<SkillSceneWorker>();

            // 選手リスト生成
            PlayerListPanel.SetPlayerList(batterList, isFielder: true, showRank: true, true, false);
            // A single click opens the player for skill editing, and a double click opens the big
            // card scene instead.
            PlayerListPanel.Callbacks.OnClick = OnClickMiniCard;
            PlayerListPanel.Callbacks.OnDoubleClick = OnDoubleClickMiniCard;

            SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

            // Waits for tween group 1 on the player list to finish before the category tabs come
            // on.
            yield return StartCoroutine(CoAnimationPlay(PlayerListPanel.gameObject, 1));

            // カテゴリーボタン活性
            UIPlayTween[] tweens = CategoryBatter.GetComponents<UIPlayTween>();

            foreach (UIPlayTween tween in tweens)
            {
                // Plays every UIPlayTween on the batter tab with no finish callback.
                tween.PlayTemporary(null);
            }

            CategoryBatter.isEnabled = true;
            CategoryPitcher.isEnabled = true;
        }

        /// <summary>
        /// 野手リストを更新する.
        /// </summary>
        public void RefleshFielderListParameter(List<PlayerInfo> batters)
        {
            // The list is replaced and then rebuilt. Passing null makes OnBatterListIn re-fetch
            // from the worker.
            batterList = batters;
            StartCoroutine(OnBatterListIn());
        }
        /// <summary>
        /// 投手リストを更新する.
        /// </summary>
        public void RefleshPitcherListParameter(List<PlayerInfo> pitchers)
        {
            pitcherList = pitchers;
            StartCoroutine(OnPitcherListIn());
        }

        /// <summary>
        /// Tweenの実行
        /// </summary>
        /// <param name="target">対象のオブジェクト</param>
        /// <returns>コルーチン</returns>
        IEnumerator CoAnimationPlay(GameObject target, int tweenGroup, bool ischildren = true, EventDelegate.Callback callback = null)
        {
            // Waits for the input-guarded animation on the panel's own UIPlayTween to complete.
            yield return StartCoroutine(playTween.CoAnimationPlayInputGuard(target, tweenGroup, callback));
        }

        #endregion

        #region Event Functions

        /// <summary>
        /// スキルスロット1タブ選択
        /// </summary>
        private void OnSlot1Click()
        {
            //開閉にかかわらず選択
            SkillListPanel.ChangeSkillSlotTab(0);
            //★リスト更新中でなければ
            if (!bSkillSelectMode)
            {
                // The tab has already switched above. The list slides in only when it is closed,
                // so clicking another tab while the list is open just changes the tab with no
                // sound or animation. Slots 2 to 8 follow the same pattern with their own index.
                SeHandler.Instance.Play(SystemSeID.Click);
                OnSkillListIn();
            }
        }

        /// <summary>
        /// スキルスロット2タブ選択
        /// </summary>
        private void OnSlot2Click()
        {
            //開閉にかかわらず選択
            SkillListPanel.ChangeSkillSlotTab(1);
            //★リスト更新中でなければ
            if (!bSkillSelectMode)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                OnSkillListIn();
            }
        }

        /// <summary>
        /// スキルスロット3タブ選択
        /// </summary>
        private void OnSlot3Click()
        {
            //開閉にかかわらず選択
            SkillListPanel.ChangeSkillSlotTab(2);
            //★リスト更新中でなければ
            if (!bSkillSelectMode)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                OnSkillListIn();
            }
        }

        /// <summary>
        /// スキルスロット4タブ選択
        /// </summary>
        private void OnSlot4Click()
        {
            //開閉にかかわらず選択
            SkillListPanel.ChangeSkillSlotTab(3);
            //★リスト更新中でなければ
            if (!bSkillSelectMode)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                OnSkillListIn();
            }
        }

        /// <summary>
        /// スキルスロット5タブ選択
        /// </summary>
        private void OnSlot5Click()
        {
            //開閉にかかわらず選択
            SkillListPanel.ChangeSkillSlotTab(4);
            //★リスト更新中でなければ
            if (!bSkillSelectMode)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                OnSkillListIn();
            }
        }

        /// <summary>
        /// スキルスロット6タブ選択
        /// </summary>
        private void OnSlot6Click()
        {
            //開閉にかかわらず選択
            SkillListPanel.ChangeSkillSlotTab(5);
            //★リスト更新中でなければ
            if (!bSkillSelectMode)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                OnSkillListIn();
            }
        }

        /// <summary>
        /// スキルスロット7タブ選択
        /// </summary>
        private void OnSlot7Click()
        {
            //開閉にかかわらず選択
            SkillListPanel.ChangeSkillSlotTab(6);
            //★リスト更新中でなければ
            if (!bSkillSelectMode)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                OnSkillListIn();
            }
        }

        /// <summary>
        /// スキルスロット8タブ選択
        /// </summary>
        private void OnSlot8Click()
        {
            //開閉にかかわらず選択
            SkillListPanel.ChangeSkillSlotTab(7);
            //★リスト更新中でなければ
            if (!bSkillSelectMode)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                OnSkillListIn();
            }
        }
        /// <summary>
        /// スキルリストを表示
        /// </summary>
        private void OnSkillListIn()
        {
            //SE
            SeHandler.Instance.Play(SystemSeID.WindowSlideIn);
            // SkillListPanelのScroll位置をリセットする
            SkillListPanel.ResetScrollView();
            // Plays NextButton's action tween alongside the slide-in.
            StartCoroutine(CoActionTween(NextButton.gameObject, null));
            // Set after the slide-in starts, so further slot clicks only change tabs until Back or
            // a refresh clears it.
            bSkillSelectMode = true;           
        }

        private IEnumerator OnBatterListIn()
        {
            if (batterList == null)
            {
                // Lazy fetch: the worker is waited on only when nothing is cached, and its result
                // is then kept for later visits.
                yield return StartCoroutine(sceneWorker.WaitGetBatterList());
                batterList = sceneWorker.GetBatterList();
            }

            //SE
            SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

            // The scroll is reset before the list is rebuilt so the new contents start at the top.
            PlayerListScrollView.ResetPosition();
            PlayerListPanel.SetPlayerList(batterList, isFielder: true, showRank: true, true, false);
            PlayerListPanel.AnimateList();
        }

        private IEnumerator OnPitcherListIn()
        {
            if (pitcherList == null)
            {
                yield return StartCoroutine(sceneWorker.WaitGetPitcherList());
                pitcherList = sceneWorker.GetPitcherList();
            }

            //SE
            SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

            PlayerListScrollView.ResetPosition();
            // Batters are listed with isFielder true and pitchers with false. Keep this
            // difference when changing either call.
            PlayerListPanel.SetPlayerList(pitcherList, isFielder: false, showRank: true, true, false);
            PlayerListPanel.AnimateList();
        }

        /// <summary>
        /// Dispatches on the button that raised the click. A click from any other button does
        /// nothing.
        /// </summary>
        private void OnClick()
        {
            //打者
            if (UIButton.current == CategoryBatter)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                StartCoroutine(OnBatterListIn());
                // Recorded for Back. It is set right after the coroutine starts, and a cached list
                // rebuilds synchronously within that call.
                bTagPitcher = false;
            }
            //投手
            else if (UIButton.current == CategoryPitcher)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                StartCoroutine(OnPitcherListIn());
                bTagPitcher = true;
            }
            //次へ（スキル選択へ）
            else if (UIButton.current == NextButton)
            {
                SeHandler.Instance.Play(SystemSeID.Click);
                OnSkillListIn();
            }
            //戻る（選手リストへ）
            else if (UIButton.current == BackButton)
            {
                SeHandler.Instance.Play(SystemSeID.Cancel);
                // 選手リストに戻る
                if (bTagPitcher)
                {
                    // Back rebuilds whichever list was last chosen, and the Cancel sound plays
                    // instead of Click.
                    StartCoroutine(OnPitcherListIn());
                }
                else
                {
                    StartCoroutine(OnBatterListIn());
                }
                //アニメーション
                StartCoroutine(CoActionTween(BackButton.gameObject, null));
                // Clearing the flag lets the next slot or Next click open the skill list again.
                bSkillSelectMode = false;
            }
        }

        private void OnClickMiniCard(GameObject obj, PlayerInfo playerInfo)
        {
            // Stored before the load starts so that ResetMiniCard and RefleshSkillList use the
            // newest selection.
            latestPlayerInfo = playerInfo;

            StartCoroutine(SetSkillSelectPanel(latestPlayerInfo));
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        /// <summary>
        /// 選手を選択した時のスキルを再セットする
        /// </summary>
        public void ResetMiniCard()
        {
            if (latestPlayerInfo != null)
            {
                StartCoroutine(SetSkillSelectPanel(latestPlayerInfo));
            }
        }

        /// <summary>
        /// Waits for the owned-skill list, then asks the worker for fresh player info. All panel
        /// updates happen in the callback using the returned player, not the argument.
        /// </summary>
        private IEnumerator SetSkillSelectPanel(PlayerInfo player)
        {
            //ViewModel更新
            yield return StartCoroutine(sceneWorker.WaitGetSkillList());
            StartCoroutine(sceneWorker.RefleshGetPlayerInfo(player.playerId, (res) => {
                player = res;
                List<SkillDataProperty> skillSpecList = player.IsPitcher() ? sceneWorker.GetPitcherSkillList() : sceneWorker.GetBatterSkillList();
                List<SkillDataProperty> playerSkill = new List<SkillDataProperty>();
                // Always builds exactly eight entries. Positions past the player's skillList use
                // ID 0, and any ID with no spec becomes an empty SkillDataProperty, so each slot
                // keeps its position. For example, skillList [12, 30] gives entries 0 and 1 from
                // specs and 2 to 7 empty.
                for (int i = 0; i < 8; ++i)
                {
                    int skillId = 0;
                    if (player.skillList.Count > i)
                    {
                        skillId = player.skillList[i];
                    }
                    SkillInfoSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(skillId);
                    if (spec != null)
                    {
                        playerSkill.Add(SkillDefines.CreateSkillDataProperty(spec));
                    }
                    else
                    {
                        playerSkill.Add(new SkillDataProperty());
                    }
                }

                //スキル所持数をマージ
                foreach (var playerS in playerSkill)
                {
                    // Copies the owned count from every entry with the same id. Equipped entries
                    // with no match keep the count their constructor gave them.
                    foreach (var skillS in skillSpecList)
                    {
                        if (playerS.id == skillS.id)
                        {
                            playerS.count = skillS.count;
                        }
                    }
                }

                //所持選手インフォ
                PlayerInfoPanel.SetParameter(player, playerSkill, null);

                //ボタンを有効にする
                NextButton.isEnabled = true;
                SkillListPanel.SetParameter(player, playerSkill, skillSpecList);
                SkillListPanel.AnimateList();
                //スキルスロット更新
                SkillRaritySlotNumSpec slotNumSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillRaritySlotNumSpec(latestPlayerInfo.rare);

                int openNum = slotNumSpec.OpenNum;
                // The first four tabs follow rarity: with OpenNum 2, tabs 0 and 1 are enabled and
                // tabs 2 and 3 are disabled.
                for (int i = 0; i < 4; i++)
                {
                    SlotButtons[i].isEnabled = (i < openNum);
                }
                //スキルスロット拡張更新
                for (int i = 0; i < player.extendSkillList.Count; ++i)
                {
                    // Extension entry i controls tab 4 + i, which is enabled only when its
                    // openSlot equals 1.
                    SlotButtons[4 + i].isEnabled = (player.extendSkillList[i].openSlot == 1);
                }

            }, false));
        }

        /// <summary>
        /// スキルセットを反映
        /// </summary>
        public void SettingSelectPlayer(PlayerInfo playerInfo)
        {
            // Public counterpart of OnClickMiniCard that does the same load without the click
            // sound.
            latestPlayerInfo = playerInfo;

            StartCoroutine(SetSkillSelectPanel(latestPlayerInfo));
        }

        private void OnDoubleClickMiniCard(GameObject obj, PlayerInfo playerInfo)
        {
            // Opens the big card scene using the team ID held by ApplicationModel.
            long teamID = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
            BigCardSceneWorker.AddBigCardScene(teamID, playerInfo);
            SeHandler.Instance.Play(SystemSeID.DialogOpen);
        }

        /// <summary>
        /// 選手の情報、スキルスロットの情報を再表示する
        /// </summary>
        public void RefleshListPanel(PlayerInfo player, List<SkillDataProperty> equipSkillList)
        {
            //選手インフォ更新
            SkillPlayerListItem[] itemList = this.PlayerListScrollView.GetComponentsInChildren<SkillPlayerListItem>();
            foreach (SkillPlayerListItem item in itemList)
            {
                // Only the list item whose PlayerId matches is rebuilt, and it is shown with SKILL
                // status.
                if (item.PlayerId == player.playerId)
                {
                    PlayerListItemProperty PlayerListItemPropertyInfo = new PlayerListItemProperty(player);
                    item.SetItemProperty(PlayerListItemPropertyInfo, SelectPlayerListItem.STATUS.SKILL);
                }
            }

            List<SkillDataProperty> skillSpecList = player.IsPitcher() ? sceneWorker.GetPitcherSkillList() : sceneWorker.GetBatterSkillList();

            //ViewModelから次のロードがあるまで数が減ることがないためスキルのデータも初期化する
            List<SkillDataProperty> removeList = new List<SkillDataProperty>();

            //スキル所持数をマージ
            foreach (var playerS in equipSkillList)
            {
                foreach (var spec in skillSpecList)
                {
                    //カウントが0の時リムーブリストに登録
                    if (playerS.id == spec.id)
                    {
                        // Overwrites the count in the list the worker returned with the player's
                        // count. Entries that reach zero or below are collected here and removed
                        // after the loop, because removing from a List inside its own foreach
                        // throws.
                        spec.count = playerS.count;
                        if (spec.count <= 0)
                        {
                            removeList.Add(spec);
                        }
                    }
                }
            }
            //リムーブするスキルデータを消す
            foreach (var removeSkill in removeList)
            {
                skillSpecList.Remove(removeSkill);
            }

            //所持選手インフォ初期化
            PlayerInfoPanel.SetParameter(player, equipSkillList, null);
            //選手リストのスロール位置をリセット
            PlayerListScrollView.ResetPosition();

            SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

            SkillListPanel.RefleshSkillItems(player, equipSkillList, skillSpecList);
            SkillListPanel.AnimateList();
            // After a refresh the decide button is off and the mode is cleared, so the next slot
            // click slides the list in again.
            SkillListPanel.DecideButton.isEnabled = false;
            bSkillSelectMode = false;
        }

        /// <summary>
        /// 開いたスロットを選択する
        /// </summary>
        public void SetSkillSlotOpen(PlayerInfo player, int nIndex)
        {
            //スロットを開放状態下に更新
            List<PlayerInfo> updatePlayerList = (player.type == 1) ? batterList : pitcherList;
            if (updatePlayerList != null)
            {
                for (int i = 0; i < updatePlayerList.Count; i++)
                {
                    //プレイヤーリストと一致したら更新
                    if (updatePlayerList[i].playerId == player.playerId)
                    {
                        // Slot indexes 4 and up are extension slots, so nIndex 5 marks
                        // extendSkillList[1] as open in the cached player. Later views then enable
                        // that tab without a re-fetch.
                        int extendIndex = nIndex - 4;
                        updatePlayerList[i].extendSkillList[extendIndex].openSlot = 1;
                        break;
                    }
                }
            }

            // Moves to the newly opened tab and opens the skill list whatever the current mode is.
            SkillListPanel.ChangeSkillSlotTab(nIndex);
            OnSkillListIn();
        }
        /// <summary>
        /// スクロールの位置を初期位置に戻します
        /// </summary>
        public void ResetScrollView()
        {
            PlayerListPanel.ResetScrollView();
            SkillListPanel.ResetScrollView();
            // Both lists return to the top, and the next slot click opens the skill list again.
            bSkillSelectMode = false;
        }

        /// <summary>
        /// スキルの所持数を更新して表示
        /// </summary>
        /// <param name="id"></param>
        /// <param name="num"></param>
        public void UpdateItemNum(int id, int num)
        {
            SkillInfoSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(id);
            if (spec != null)
            {
                // Category 2 updates the pitcher owned list, and every other category updates the
                // batter list.
                List<SkillDataProperty> target = spec.Category == 2 ? sceneWorker.GetPitcherSkillList() : sceneWorker.GetBatterSkillList();
                bool isHave = true;
                foreach (var skill in target)
                {
                    if (skill.id == id)
                    {
                        skill.count = num;
                        // isHave stays true only when no entry matched the id.
                        isHave = false;
                    }
                }

                // An unknown id is added with the given count and the list is re-sorted. A known
                // id only has its count replaced, with no re-sort.
                if (isHave == true)
                {
                    SkillDataProperty createSkill = SkillDefines.CreateSkillDataProperty(spec);
                    createSkill.count = num;
                    target.Add(createSkill);
                    target.Sort(SkillSort);
                }
            }
        }

        /// <summary>
        /// Orders by ascending ViewOrderNo: 10 against 25 returns -15, so a comes first. If either
        /// item spec is missing, the result is -1.
        /// </summary>
        private int SkillSort(SkillDataProperty a, SkillDataProperty b)
        {
            ItemSpec aSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(a.id);
            ItemSpec bSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(b.id);

            if (aSpec == null || bSpec == null)
            {
                return -1;
            }
            return aSpec.ViewOrderNo - bSpec.ViewOrderNo;
        }

        /// <summary>
        /// Rebuilds the eight equipped entries from the cached player without a worker round trip
        /// or count merge, then redraws the skill items. The list animation plays even when no
        /// player has been picked.
        /// </summary>
        public void RefleshSkillList()
        {
            if (latestPlayerInfo != null)
            {
                List<SkillDataProperty> playerSkill = new List<SkillDataProperty>();
                for (int i = 0; i < 8; ++i)
                {
                    int skillId = 0;
                    if (latestPlayerInfo != null && latestPlayerInfo.skillList.Count > i)
                    {
                        skillId = latestPlayerInfo.skillList[i];
                    }
                    SkillInfoSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(skillId);
                    if (spec != null)
                    {
                        playerSkill.Add(SkillDefines.CreateSkillDataProperty(spec));
                    }
                    else
                    {
                        playerSkill.Add(new SkillDataProperty());
                    }
                }
                List<SkillDataProperty> skillSpecList = latestPlayerInfo.IsPitcher() ? sceneWorker.GetPitcherSkillList() : sceneWorker.GetBatterSkillList();

                SkillListPanel.RefleshSkillItems(latestPlayerInfo, playerSkill, skillSpecList);
            }
            SkillListPanel.AnimateList();
        }
        #endregion
    }
}
