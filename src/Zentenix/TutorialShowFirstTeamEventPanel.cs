/*
 * Shows the tutorial's first team as mini cards. Fielders are placed by defensive position, then
 * the bench, starting pitchers, relievers, setup man and closer follow in the order the response
 * gives. Action builds the cards and wires the fielder and pitcher tabs but disables both. The
 * tabs stay disabled until a SwitchFirstTeamPitcher cue arrives on the Tutorial cue stream, which
 * enables them and switches to the pitcher area. After that, tab clicks swap the two areas, and
 * double-clicking a card posts a MiniCardDoubleClick cue carrying that player's info.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using static Zentenix.Cue;

namespace Zentenix
{
    /// <summary>
    /// ファーストチーム表示パネル
    /// </summary>
    public class TutorialShowFirstTeamEventPanel : EventPanel, ICueReceiverBase, ICueReceiver<TutorialCue>
    {
        public CardHolderGroup CardHolder;
        public ButtonGroup Buttons;
        public PrefabGroup Prefabs;

        private CallBackTable<TutorialCue> callBackTable;

        /// <summary>
        /// The list order defines the StartingFielder slot for each position, from index 0 for
        /// first base through 8 for DH. The holders in CardHolder.StartingFielder must follow the
        /// same order.
        /// </summary>
        private readonly List<FielderPositionPattern> fielderPosition = new List<FielderPositionPattern>
        {
            FielderPositionPattern.FirstBaseman,  //一塁手
            FielderPositionPattern.SecondBaseman, //二塁手
            FielderPositionPattern.ThirdBaseman,  //三塁手
            FielderPositionPattern.ShortBaseman,  //遊撃手
            FielderPositionPattern.Catcher,       //捕手
            FielderPositionPattern.LeftFielder,   //左翼手
            FielderPositionPattern.CenterFielder, //中堅手
            FielderPositionPattern.RightFielder,  //右翼手
            FielderPositionPattern.DH,            //指名打者
        };

        private List<UIButton> TeamLogoButton = new List<UIButton>();

        void Start()
        {
            // Registered in Start and removed in OnDestroy, so cues reach the panel only while it
            // exists.
            AddCueReceiver(Cue.Stream.Tutorial, this);
        }

        void OnDestroy()
        {
            RemoveCueReceiver(this);

            //明示的アンロード
            Prefabs.MiniCard = null;
        }

        /// <summary>
        /// ファーストチーム表示パネルの初期化
        /// </summary>
        public override void Action(object obj)
        {
            base.Action(obj);

            // Direct cast, so any argument other than a GetFirstTeamList.Response throws
            // InvalidCastException.
            var response = (GetFirstTeamList.Response)obj;

            SetupMiniCard(response);

            UIButton[] buttons =
            {
                Buttons.FielderTab,
                Buttons.PitcherTab,
            };
            UIButtonDelegater.DelegateAddAll(OnClickButton, buttons);

            // Tabs start disabled, and only the SwitchFirstTeamPitcher cue enables them.
            Buttons.FielderTab.isEnabled = false;
            Buttons.PitcherTab.isEnabled = false;
        }

        // 投手への交代の演出が無い（予定）ので、CueReceiver経由でタブ表示切り替えを処理する
        public void OnReceivedCue(TutorialCue cue)
        {
            // The table is built on the first cue and reused after that. It holds only the
            // SwitchFirstTeamPitcher handler.
            callBackTable = callBackTable ??
                new CallBackTable<TutorialCue>
            {
                {TutorialCue.Id.SwitchFirstTeamPitcher, OnReceivedCue_SwitchFirstTeamPitcher},
            };
            callBackTable.Execute(cue);
        }

        private void OnReceivedCue_SwitchFirstTeamPitcher(TutorialCue cue)
        {
            Buttons.FielderTab.isEnabled = true;
            Buttons.PitcherTab.isEnabled = true;

            // The pitcher toggle is set directly so the tab shows as selected, without the tab
            // sound that OnClickButton plays.
            UIToggle toggle = Buttons.PitcherTab.GetComponent<UIToggle>();
            toggle.Set(true);
            
            NGUITools.SetActive(CardHolder.FielderArea, false);
            NGUITools.SetActive(CardHolder.PitcherArea, true);
        }

        /// <summary>
        /// ボタンが押されたときの処理
        /// </summary>
        void OnClickButton()
        {
            // Buttons other than the two tabs fall through with no effect.
            if (UIButton.current == Buttons.FielderTab)
            {
                SeHandler.Instance.Play(SystemSeID.TabSwitch);
                NGUITools.SetActive(CardHolder.FielderArea, true);
                NGUITools.SetActive(CardHolder.PitcherArea, false);
            }
            else if (UIButton.current == Buttons.PitcherTab)
            {
                SeHandler.Instance.Play(SystemSeID.TabSwitch);
                NGUITools.SetActive(CardHolder.FielderArea, false);
                NGUITools.SetActive(CardHolder.PitcherArea, true);
            }
        }

        /// <summary>
        /// ミニカードをオーダー順に生成して置く
        /// </summary>
        /// <param name="res"></param>
        void SetupMiniCard(GetFirstTeamList.Response res)
        {
            int idx = 0;

            foreach (PlayerInfo info in res.fieldPlayers)
            {
                // Only the first listed position decides the slot; for example, a Catcher gives
                // index 4 and goes into StartingFielder[4].
                FielderPositionPattern pattern = (FielderPositionPattern)info.position[0];
                idx = fielderPosition.IndexOf(pattern); // ポジションに対応する野手の要素番号0〜8が返る

                replaceMiniCard(CardHolder.StartingFielder[idx], info);
            }

            idx = 0;
            // Bench players, starters and relievers fill their holder lists in response order, so
            // each list needs at least as many holders as the response has players.
            foreach (PlayerInfo info in res.benchPlayers)
            {
                replaceMiniCard(CardHolder.Bench[idx++], info);
            }

            idx = 0;
            foreach (PlayerInfo info in res.pitchers)
            {
                replaceMiniCard(CardHolder.StartingPitcher[idx++], info);
            }

            idx = 0;
            foreach (PlayerInfo info in res.middleRelievers)
            {
                replaceMiniCard(CardHolder.Relief[idx++], info);
            }

            // setupper and prevention each go to the single SetUpper and Closer holders.
            replaceMiniCard(CardHolder.SetUpper, res.setupper);
            replaceMiniCard(CardHolder.Closer, res.prevention);
        }

        /// <summary>
        /// ミニカード差し替え
        /// </summary>
        MiniCardDrawer replaceMiniCard(GameObject cardPlace, PlayerInfo info)
        {
            //既にミニカードを保持していたら削除する
            foreach (Transform t in cardPlace.transform)
            {
                if(t.GetComponent<MiniCardDrawer>() != null)
                {
                    // Unity's Destroy takes effect at the end of the frame, so the old card is
                    // still a child while the new one is added below.
                    GameObject.Destroy(t.gameObject);
                }
            }

            GameObject boxObj = NGUITools.AddChild(cardPlace, Prefabs.MiniCard);
            MiniCardDrawer miniCardDrawer = boxObj.GetComponent<MiniCardDrawer>();
            miniCardDrawer.SetPlayerInfo(info);
            // The lambda captures cardPlace and info, so each card reports its own player.
            miniCardDrawer.OnDoubleClickAction = (target) =>
            {
                OnDoubleClickMiniCard(cardPlace, info);
            };
            // Replaces the "(Clone)" suffix with the card id and the player's name; for example,
            // "X(Clone)" with card id 123 becomes "X : [123]Name".
            boxObj.name = boxObj.name.Replace("(Clone)", string.Format(" : [{0}]{1}", info.cardId, miniCardDrawer.Param.Name));

            return miniCardDrawer;
        }

        /// <summary>
        /// ミニカードダブルクリック時コールバック
        /// </summary>
        public void OnDoubleClickMiniCard(GameObject cardPlace, PlayerInfo info)
        {
            // Posts the double-clicked player's info with the cue for tutorial listeners.
            PostCue(
                new TutorialCue(Cue.Category.UI, TutorialCue.Id.MiniCardDoubleClick)
                    .With( info )
            );
        }

        //====================================================================
        // クラス：パネル
        //====================================================================
        [System.Serializable]
        public class CardHolderGroup
        {
            /// <summary>
            /// Each list entry is a parent object into which replaceMiniCard puts one card.
            /// </summary>
            public List<GameObject> StartingFielder;
            public List<GameObject> Bench;
            public List<GameObject> StartingPitcher;
            public List<GameObject> Relief;
            public GameObject SetUpper;
            public GameObject Closer;

            /// <summary>
            /// Parents of the fielder and pitcher cards. After any tab switch, exactly one of them
            /// is active.
            /// </summary>
            public GameObject FielderArea;
            public GameObject PitcherArea;
        }

        [System.Serializable]
        public class ButtonGroup
        {
            public UIButton FielderTab;
            public UIButton PitcherTab;
        }

        [System.Serializable]
        public class PrefabGroup
        {
            public GameObject MiniCard;
        }
    }
}
