/*
 * Selection screen for support, with batter, pitcher and manager tabs. Each tab pairs a card list
 * with an info panel. Clicking a card shows its details and rarity on RaritySelectPanel and
 * remembers it as the latest selection. The Next button stays enabled only while that selection
 * can still go up a rarity. SetParameter must run first: it stores the batter list, the manager id
 * and the scene worker, and it wires the card callbacks. Pitcher and manager lists start as null
 * and are fetched from the scene worker the first time their tab opens.
 */
using Zentenix.Define.Skill;
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;
using UnityEngine;

namespace Zentenix {
    public class SupportActivePlayerPanel : UIElement {
        public SkillPlayerInfoPanel PlayerInfoPanel;
        public SupportManagerInfoPanel ManagerInfoPanel;
        public SupportRarityPanel RaritySelectPanel;

        public SelectPlayerListPanel PlayerListPanel;
        public UIScrollView PlayerListScrollView;

        public ManagerListPanel ManagerListPanel;
        public UIScrollView ManagerListScrollView;

        public UIButtonCustom CategoryBatter;
        public UIButtonCustom CategoryPitcher;
        public UIButtonCustom CategoryManager;
        public UIButtonCustom NextButton;

        /// <summary>
        /// A null list means not loaded yet. The OnXListIn coroutines then wait on the scene worker
        /// and fetch it.
        /// </summary>
        private List<PlayerInfo> batterList;
        private List<PlayerInfo> pitcherList;
        private List<ManagerCard> managerList;

        private int managerId = -1;

        /// <summary>
        /// The latest selections outlive tab switches, so returning to a tab can restore its info
        /// panel and Next button state.
        /// </summary>
        PlayerInfo latestSelectPlayerInfo;
        List<SkillDataProperty> latestSelectPlayerSkill;

        ManagerCard latestSelectManagerInfo;

        /// <summary>
        /// 0 is batter, 1 is pitcher and 2 is manager. SetTabActive keeps this in step with the tab
        /// buttons.
        /// </summary>
        private int currentTab;

        UIPlayTween playTween;

        private SupportSceneWorker sceneWorker;

        /// <summary>
        /// Adds a UIPlayTween for tween group 1, including children. CoAnimationPlay plays the list
        /// intro through it.
        /// </summary>
        public override void Awake() {
            base.Awake();
            playTween = this.gameObject.AddComponent<UIPlayTween>();
            playTween.includeChildren = true;
            playTween.resetOnPlay = true;
            playTween.tweenGroup = 1;
        }


        void Start() {
            CategoryBatter.onClick.Add(new EventDelegate(OnClick));
            CategoryPitcher.onClick.Add(new EventDelegate(OnClick));
            CategoryManager.onClick.Add(new EventDelegate(OnClick));
            NextButton.onClick.Add(new EventDelegate(OnClick));

            Basic.AllowInput = true;

            // Next starts disabled because nothing is selected yet.
            NextButton.isEnabled = false;
            SetTabActive(currentTab);
        }

        void OnClick() {
            // UIButton.current tells apart the four buttons that share this handler.
            if(UIButton.current == CategoryBatter) {
                ManagerInfoPanel.gameObject.SetActive(false);
                ManagerListPanel.gameObject.SetActive(false);

                PlayerInfoPanel.gameObject.SetActive(true);
                PlayerListPanel.gameObject.SetActive(true);
                var enableNext = false;
                if(null != latestSelectPlayerInfo)
                    enableNext = !IsMax(latestSelectPlayerInfo);

                NextButton.isEnabled = enableNext;
                StartCoroutine(OnBatterListIn());

                // When coming from the manager tab, the shared RaritySelectPanel still shows the
                // manager, so the last selected player is applied again. Switching between batter
                // and pitcher keeps the panel as it is.
                if(2 == currentTab) {
                    if(null != latestSelectPlayerInfo) {
                        PlayerInfoPanel.SetParameter(latestSelectPlayerInfo, latestSelectPlayerSkill, latestSelectPlayerInfo);
                        StartCoroutine(RaritySelectPanel.SetPlayerParameter(latestSelectPlayerInfo, false));
                    }
                }

                SetTabActive(0);
                SeHandler.Instance.Play(SystemSeID.Click);
            } else if(UIButton.current == CategoryPitcher) {
                ManagerInfoPanel.gameObject.SetActive(false);
                ManagerListPanel.gameObject.SetActive(false);

                PlayerInfoPanel.gameObject.SetActive(true);
                PlayerListPanel.gameObject.SetActive(true);
                var enableNext = false;
                if(null != latestSelectPlayerInfo)
                    enableNext = !IsMax(latestSelectPlayerInfo);

                NextButton.isEnabled = enableNext;
                StartCoroutine(OnPitcherListIn());

                if(2 == currentTab) {
                    if(null != latestSelectPlayerInfo) {
                        PlayerInfoPanel.SetParameter(latestSelectPlayerInfo, latestSelectPlayerSkill, latestSelectPlayerInfo);
                        StartCoroutine(RaritySelectPanel.SetPlayerParameter(latestSelectPlayerInfo, false));
                    }
                }

                SetTabActive(1);
                SeHandler.Instance.Play(SystemSeID.Click);
            } else if(UIButton.current == CategoryManager) {
                PlayerInfoPanel.gameObject.SetActive(false);
                PlayerListPanel.gameObject.SetActive(false);

                ManagerInfoPanel.gameObject.SetActive(true);
                ManagerListPanel.gameObject.SetActive(true);
                var enableNext = false;
                if(null != latestSelectManagerInfo) {
                    // A manager below rarity 5 can still go up, so 4 enables Next and 5 disables
                    // it.
                    enableNext = latestSelectManagerInfo.info.rarity < 5;

                }
                NextButton.isEnabled = enableNext;
                StartCoroutine(OnManagerListIn());

                // Mirrors the player tabs: the manager details are applied again only when
                // arriving from a player tab.
                if(currentTab < 2) {
                    if(null != latestSelectManagerInfo) {
                        ManagerInfoPanel.SetParameter(latestSelectManagerInfo, latestSelectManagerInfo.info.rarity);
                        StartCoroutine(RaritySelectPanel.SetManagerParameter(latestSelectManagerInfo));
                    }
                }

                SetTabActive(2);
                SeHandler.Instance.Play(SystemSeID.Click);
            } else if(UIButton.current == NextButton) {
                // Next is enabled only after a card of the current kind is selected, so the
                // matching latest selection is expected to be non-null here.
                if(currentTab < 2) {
                     // Rarity 7 moves up by one soul step, capped at rebirthSpSoulMax. With
                     // orverlapCount 2 and a max of 5, the target is 3. Other rarities go to the
                     // next one, capped at 5, so rare 3 becomes 4.
                     if(latestSelectPlayerInfo.rare == 7) {
                         var rare = Math.Min(latestSelectPlayerInfo.orverlapCount + 1, latestSelectPlayerInfo.rebirthSpSoulMax);
                         RaritySelectPanel.SetSpPlayerRarity(rare);
                     } else {
                        var rare = Math.Min(latestSelectPlayerInfo.rare + 1, 5);
                        RaritySelectPanel.SelectPlayerRarity(rare);
                     }
                    
                } else {
                    var rare = Math.Min(latestSelectManagerInfo.info.rarity + 1, 5);
                    RaritySelectPanel.SelectManagerRarity(rare);
                }

                StartCoroutine(CoActionTween(NextButton.gameObject));
                SeHandler.Instance.Play(SystemSeID.Click);
                SeHandler.Instance.Play(SystemSeID.WindowSlideIn);
            }
        }

        /// <summary>
        /// Disables the active tab's button so it reads as selected and cannot be clicked again,
        /// and enables the other two.
        /// </summary>
        private void SetTabActive(int tabId) {
            if(0 == tabId)
                CategoryBatter.isEnabled = false;
            else
                CategoryBatter.isEnabled = true;

            if(1 == tabId)
                CategoryPitcher.isEnabled = false;
            else
                CategoryPitcher.isEnabled = true;

            if(2 == tabId)
                CategoryManager.isEnabled = false;
            else
                CategoryManager.isEnabled = true;

            currentTab = tabId;
        }

        /// <summary>
        /// Resets the pitcher and manager lists to null so they load again when their tabs open.
        /// The stored sceneWorker is what those loads use.
        /// </summary>
        public IEnumerator SetParameter(List<PlayerInfo> batters, int id) {
            batterList = batters;
            pitcherList = null;
            managerList = null;

            managerId = id;

            sceneWorker = SceneManager.FindWorker<SupportSceneWorker>();
            PlayerListPanel.SetPlayerList(batterList, true, true, true, false);
            PlayerListPanel.Callbacks.OnClick = OnClickPlayerMiniCard;
            PlayerListPanel.Callbacks.OnDoubleClick = OnDoubleClickPlayerMiniCard;

            ManagerListPanel.Callbacks.OnClick = OnClickManagerMiniCard;
            ManagerListPanel.Callbacks.OnDoubleClick = OnDoubleClickManagerMiniCard;

            yield return StartCoroutine(CoAnimationPlay(PlayerListPanel.gameObject, 1));

            // Each UIPlayTween on the batter button is played once after the list animation
            // finishes.
            var tweens = CategoryBatter.GetComponents<UIPlayTween>();
            foreach(var tween in tweens)
                tween.PlayTemporary();
        }

        /// <summary>
        /// The ischildren argument is not passed on. Only the target, the group and the callback
        /// reach the guarded animation.
        /// </summary>
        private IEnumerator CoAnimationPlay(GameObject target, int tweenGroup, bool ischildren = true, EventDelegate.Callback callback = null) {
            yield return StartCoroutine(playTween.CoAnimationPlayInputGuard(target, tweenGroup, callback));
        }

        private void OnClickPlayerMiniCard(GameObject obj, PlayerInfo playerInfo) {
            // While the rarity panel is busy, the click is ignored so the selection cannot change
            // during its update.
            if(RaritySelectPanel.IsCardBusy()) {
                return;
            }
            // Always builds eight skill slots. A missing index asks for id 0, and a missing spec
            // becomes an empty SkillDataProperty. A player with three skills therefore gets three
            // filled slots and five empty ones.
            var skillData = new List<SkillDataProperty>();
            for(int i = 0; i < 8; i++) {
                var id = 0;
                if(playerInfo.skillList.Count > i) {
                    id = playerInfo.skillList[i];
                }
                var skillSpec = ApplicationModel.Instance.GetSkillInfoSpec(id);
                if(null != skillSpec) {
                    skillData.Add(SkillDefines.CreateSkillDataProperty(skillSpec));
                } else {
                    skillData.Add(new SkillDataProperty());
                }
            }

            PlayerInfoPanel.SetParameter(playerInfo, skillData, playerInfo);
            StartCoroutine(RaritySelectPanel.SetPlayerParameter(playerInfo, false));
            
            latestSelectPlayerInfo = playerInfo;
            latestSelectPlayerSkill = skillData;
            var enableNext = !IsMax(latestSelectPlayerInfo);
            NextButton.isEnabled = enableNext;
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        /// <summary>
        /// Same as OnClickPlayerMiniCard, but with no click sound, so the selection can be set from
        /// code.
        /// </summary>
        public void SetSelectPlayer(PlayerInfo playerInfo) {
            if(RaritySelectPanel.IsCardBusy()) {
                return;
            }
            var skillData = new List<SkillDataProperty>();
            for(int i = 0; i < 8; i++) {
                var id = 0;
                if(playerInfo.skillList.Count > i) {
                    id = playerInfo.skillList[i];
                }
                var skillSpec = ApplicationModel.Instance.GetSkillInfoSpec(id);
                if(null != skillSpec) {
                    skillData.Add(SkillDefines.CreateSkillDataProperty(skillSpec));
                } else {
                    skillData.Add(new SkillDataProperty());
                }
            }

            PlayerInfoPanel.SetParameter(playerInfo, skillData, playerInfo);
            StartCoroutine(RaritySelectPanel.SetPlayerParameter(playerInfo, false));

            latestSelectPlayerInfo = playerInfo;
            latestSelectPlayerSkill = skillData;
            var enableNext = !IsMax(latestSelectPlayerInfo);
            NextButton.isEnabled = enableNext;
        }

        private void OnDoubleClickPlayerMiniCard(GameObject obj, PlayerInfo playerInfo) {
            BigCardSceneWorker.AddBigCardScene(ApplicationModel.Instance.teamInfo.teamId, playerInfo.playerId, true, Define.BigCard.BigCardDispType.Full);
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        private void OnClickManagerMiniCard(GameObject obj, ManagerCard managerInfo) {
            if(RaritySelectPanel.IsCardBusy()) {
                return;
            }
            ManagerInfoPanel.SetParameter(managerInfo, managerInfo.info.rarity);
            StartCoroutine(RaritySelectPanel.SetManagerParameter(managerInfo));
            latestSelectManagerInfo = managerInfo;

            var enableNext = managerInfo.info.rarity < 5;
            NextButton.isEnabled = enableNext;
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        private void OnDoubleClickManagerMiniCard(GameObject obj, ManagerCard managerInfo) {
            sceneWorker.SetBigCardManagerInfo(managerInfo);
            SceneManager.AddScene(ScenePattern.BigCard);
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        /// <summary>
        /// A null or empty argument keeps the list already stored. The current tab decides which
        /// list is shown again: pitchers for tab 1, batters otherwise.
        /// </summary>
        public IEnumerator RefleshPlayerList(List<PlayerInfo> batters, List<PlayerInfo> pitchers) {
            if(!batters.IsNullOrEmpty()) {
                batterList = batters;
            }
            if(!pitchers.IsNullOrEmpty()) {
                pitcherList = pitchers;
            }

            if(1 == currentTab) {
                PlayerListPanel.SetPlayerList(pitcherList, false, true, true, false);
            } else {
                PlayerListPanel.SetPlayerList(batterList, true, true, true, false);
            }

            yield return StartCoroutine(CoAnimationPlay(PlayerListPanel.gameObject, 1));
        }

        /// <summary>
        /// Same rule as for players: an empty or null argument keeps the previous manager list.
        /// </summary>
        public IEnumerator RefleshManagerList(List<ManagerCard> managers) {
            if(!managers.IsNullOrEmpty()) {
                managerList = managers;
            }
            ManagerListPanel.SetManagerList(managerList, managerId, false);
            yield return StartCoroutine(ManagerListPanel.managerListOpen());
        }

        /// <summary>
        /// Replays the slide-in for whichever tab is current. Values other than 0 to 2 do nothing.
        /// </summary>
        public void RefleshActiveList() {
            switch(currentTab) {
                case 0:{
                    StartCoroutine(OnBatterListIn());
                    break;
                }
                case 1:{
                    StartCoroutine(OnPitcherListIn());
                    break;
                }
                case 2:{
                    StartCoroutine(OnManagerListIn());
                    break;
                }
            }
        }

        /// <summary>
        /// Any tab other than 0, including the manager tab, falls through to the pitcher list.
        /// </summary>
        public void PlayerListIn() {
            if(currentTab == 0) {
                StartCoroutine(OnBatterListIn());
            } else {
                StartCoroutine(OnPitcherListIn());
            }
        }

        /// <summary>
        /// On the first visit this waits for the scene worker to load the list. Later visits reuse
        /// the cached list.
        /// </summary>
        public IEnumerator OnBatterListIn() {
            if(null == batterList) {
                yield return StartCoroutine(sceneWorker.WaitGetBatterList());
                batterList = sceneWorker.GetBatterList();
            }

            SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

            // The scroll view is reset before the list is replaced, so the new list starts at the
            // top.
            PlayerListScrollView.ResetPosition();
            PlayerListPanel.SetPlayerList(batterList, true, true, true, false);
            PlayerListPanel.AnimateList();
        }

        public IEnumerator OnPitcherListIn() {
            if(null == pitcherList) {
                yield return StartCoroutine(sceneWorker.WaitGetPitcherList());
                pitcherList = sceneWorker.GetPitcherList();
            }

            SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

            PlayerListScrollView.ResetPosition();
            PlayerListPanel.SetPlayerList(pitcherList, false, true, true, false);
            PlayerListPanel.AnimateList();
        }

        public IEnumerator OnManagerListIn() {
            if(null == managerList) {
                yield return StartCoroutine(sceneWorker.WaitGetManagerList());
                managerList = sceneWorker.GetManagerList();
            }

            SeHandler.Instance.Play(SystemSeID.WindowSlideIn);

            ManagerListScrollView.ResetPosition();
            ManagerListPanel.SetManagerList(managerList, managerId, false);
            // Unlike RefleshManagerList, the open animation is started here and not waited on, so
            // this coroutine ends right after starting it.
            StartCoroutine(ManagerListPanel.managerListOpen());
        }

        public void UpdateLatestPlayerInfo(PlayerInfo player) {
            latestSelectPlayerInfo = player;
            var enableNext = !IsMax(latestSelectPlayerInfo);
            NextButton.isEnabled = enableNext;
        }

        public void UpdateLatestManager(ManagerCard manager) {
            latestSelectManagerInfo = manager;
            var enableNext = manager.info.rarity < 5;
            NextButton.isEnabled = enableNext;
        }

        /// <summary>
        /// A rarity 7 player is maxed once orverlapCount reaches rebirthSpSoulMax. Any other player
        /// is maxed only at rarity 5. Every caller assigns latestSelectPlayerInfo before calling,
        /// and that field is what gets checked.
        /// </summary>
        private bool IsMax(PlayerInfo info) {
            if(latestSelectPlayerInfo.rare == 7) {
                return latestSelectPlayerInfo.orverlapCount >= latestSelectPlayerInfo.rebirthSpSoulMax;
            } else {
                return latestSelectPlayerInfo.rare == 5;
            }
        }
    }
}
