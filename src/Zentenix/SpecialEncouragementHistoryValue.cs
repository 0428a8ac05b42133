/*
 * Shows one entry of a special encouragement history as either a result panel (mini card, before
 * and after condition icons, time) or an empty panel (caption plus count text). Awake finds the
 * children named "Result" and "Empty" and wraps each in a Base-derived helper that caches its
 * widgets by child name. SetViewEmpty and SetViewResult then choose which helper is active and
 * fill it. The static coroutine PlayersInfoSet sends one player-list request for every mini card
 * and yields each frame until its callback has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;

namespace Zentenix
{
    public class SpecialEncouragementHistoryValue : MonoBehaviourExtends
    {
        public Result result;
        public Empty empty;
        readonly string RESULT_NAME = "Result";
        readonly string EMPTY_NAME = "Empty";

        /// <summary>
        /// Replaces anything serialized into the public result and empty fields. The SetView
        /// methods use both, so they should only be called after Awake.
        /// </summary>
        private void Awake()
        {
            result = new Result(UnityExtention.FindChild(gameObject, RESULT_NAME, true).gameObject);
            empty = new Empty(UnityExtention.FindChild(gameObject, EMPTY_NAME, true).gameObject);
        }

        /// <summary>
        /// An empty count hides both panels. Any other value shows only the Empty panel, with the
        /// dialog title text as caption and the count inserted into the count template.
        /// </summary>
        public void SetViewEmpty(string count)
        {
            // カウントが空の場合は非表示
            if (count == string.Empty)
            {
                result.ChangeActive(false);
                empty.ChangeActive(false);
                return;
            }

            result.ChangeActive(false);
            empty.ChangeActive(true);
            empty.SetView(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TRAINING_SPECIAL_CHEER_DIALOG_TITLE), count);
        }

        /// <summary>
        /// The history stores conditions as integers, which are cast to ConditionType here. execAt
        /// is passed through unchanged as the displayed time text.
        /// </summary>
        public void SetViewResult(GameObject miniCard, ProtocolService.Param.SpecialEncouragementPlayerHisotry history)
        {
            empty.ChangeActive(false);
            result.ChangeActive(true);
            result.SetView(miniCard, (ConditionType)history.baseHistory.beforeCondition, (ConditionType)history.baseHistory.afterCondition, history.baseHistory.playerId, history.execAt);
        }

        /// <summary>
        /// 複数プレイヤー情報の設定
        /// </summary>
        public static IEnumerator PlayersInfoSet(Dictionary<long, MiniCardDrawer> miniCards)
        {
            // ミニカードにセットするためにプレイヤー情報を取得
            List<long> playerIds = new List<long>();
            // Copies the dictionary keys into the list that GetPlayersList takes. The keys are
            // also used later to match returned players back to their cards.
            foreach (var playerId in miniCards.Keys)
            {
                playerIds.Add(playerId);
            }


            // Captured by the callback closure and polled by the loop at the end. It is the only
            // link between the request finishing and the coroutine ending, so if the callback
            // never runs, the coroutine keeps yielding.
            bool setting = false;

            // プレイヤーリスト取得
            ProtocolCommon.GetPlayersList(playerIds, delegate (GetPlayersList.Response response)
            {
                // 選手情報受け取りわえり
                setting = true;
                // Returned players with no card in the dictionary are skipped. A card whose player
                // is not returned keeps its current info and gets no double-click action.
                foreach (var player in response.players)
                {
                    // 情報が存在するか
                    if (!miniCards.ContainsKey(player.playerId))
                    {
                        continue;
                    }

                    // 該当するカードに情報セットしていく
                    miniCards[player.playerId].SetPlayerInfo(player);
                    // The lambda captures the foreach variable, which is a fresh variable on each
                    // iteration, so each card posts the big card cue for its own player.
                    miniCards[player.playerId].OnDoubleClickAction = (target) =>
                    {
                        // 大きなカード表示
                        MonoBehaviourSingleton<CueManager>.Instance.Post(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PlayerBigCardInfo).With(player), null);
                    };

                }               
            });

            // 受け取りが終了したら次に進む
            while (!setting)
            {
                // Yields one frame at a time until the callback has set the flag.
                yield return null;
            }
        }


        /// <summary>
        /// Holds a root GameObject and finds its children by name. The constructor activates a
        /// non-null root.
        /// </summary>
        [System.Serializable]
        public class Base
        {
            public GameObject root;

            public Base(GameObject _root)
            {
                root = _root;
                if (root != null)
                {
                    ChangeActive(true);
                }
            }

            /// <summary>
            /// With a null root this does nothing, which lets Result and Empty be used even when
            /// their child object was not set up.
            /// </summary>
            public void ChangeActive(bool active)
            {
                if (root == null)
                {
                    return;
                }

                NGUITools.SetActive(root, active);
            }

            /// <summary>
            /// Searches under root by name and returns null when no child matches.
            /// </summary>
            public GameObject GetObj(string name)
            {
                var obj = UnityExtention.FindChild(root, name, true);
                if (obj == null)
                {
                    return null;
                }
                return obj.gameObject;
            }

            /// <summary>
            /// When no child matches, result is left as it was, which is null for fields filled in
            /// a constructor. When a child is found, result becomes GetComponent&lt;T&gt;, which is
            /// null if the component is absent.
            /// </summary>
            public void GetObj<T>(string name, ref T result) where T : MonoBehaviour
            {
                var obj = GetObj(name);
                if (obj == null)
                {
                    return;
                }
                result = obj.GetComponent<T>();
            }

        }

        [System.Serializable]
        public class Result : Base
        {
            public UISprite iconBefore;
            public UISprite iconAfter;
            public GameObject miniCardPlace;
            public UILabel timeLabel;

            public long playerId;
            public MiniCardDrawer cardDrawer;

            readonly string ICON_BEFORE = "Icon_Condition_Before";
            readonly string ICON_AFTER = "Icon_Condition_After";
            readonly string MINI_CARD_DUMMY = "Mini_Card_Dummy";
            readonly string TIME = "Label_Time";

            /// <summary>
            /// With a null root the constructor returns early and every widget field stays null.
            /// </summary>
            public Result(GameObject root) : base(root)
            {
                if (root == null)
                {
                    return;
                }

                GetObj(ICON_BEFORE, ref this.iconBefore);
                GetObj(ICON_AFTER, ref this.iconAfter);
                this.miniCardPlace = GetObj(MINI_CARD_DUMMY);
                GetObj(TIME, ref this.timeLabel);
            }

            /// <summary>
            /// View更新
            /// </summary>
            public void SetView(GameObject miniCard, ConditionType beforeCondition, ConditionType afterCondition, long playerId, string time)
            {
                // ミニカード刷新するため、子要素消す
                foreach (UnityEngine.Transform n in this.miniCardPlace.transform)
                {
                    // Object.Destroy is deferred to the end of the frame, so the old cards still
                    // exist while the new one is added below.
                    GameObject.Destroy(n.gameObject);
                }

                // ミニカード付与
                var card = NGUITools.AddChild(this.miniCardPlace, miniCard);
                this.playerId = playerId;
                this.cardDrawer = card.GetComponent<MiniCardDrawer>();

                // コンディション変化アイコン
                if ((int)beforeCondition <= 5 && this.iconBefore != null)
                {
                    // Only condition values up to 5 index ConditionIconName. For example, 3
                    // selects ConditionIconName[3], while 6 leaves the sprite that was there
                    // before.
                    this.iconBefore.spriteName = Zentenix.Training.TrainingDefines.ConditionIconName[(int)beforeCondition];
                }


                // Uses the same bound as the before icon, applied separately to the after
                // condition.
                if ((int)afterCondition <= 5 && this.iconAfter != null)
                {
                    this.iconAfter.spriteName = Zentenix.Training.TrainingDefines.ConditionIconName[(int)afterCondition];
                }

                // 日時表示
                if (this.timeLabel != null)
                {
                    this.timeLabel.text = time;
                }
            }
        }


        [System.Serializable]
        public class Empty : Base
        {
            public UILabel caption;
            public UILabel count;

            readonly string LABEL_CAPTION = "Label_Caption";
            readonly string LABEL_COUNT = "Label_Count";

            /// <summary>
            /// With a null root both labels stay null, and SetView then skips them.
            /// </summary>
            public Empty(GameObject root) : base(root)
            {
                if (root == null)
                {
                    return;
                }

                GetObj(LABEL_CAPTION, ref this.caption);
                GetObj(LABEL_COUNT, ref this.count);
            }

            /// <summary>
            /// View更新
            /// </summary>
            public void SetView(string _caption, string _count)
            {
                // カウント表示
                if (count != null)
                {
                    // _count replaces the SPECIAL_CHEER_COUNT wildcard in the need-ball-count
                    // template.
                    count.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TRAINING_SPECIAL_CHEER_WC_NEED_BALL_NUM, new Dictionary<TextWildCard, string>(){
                        { TextWildCard.SPECIAL_CHEER_COUNT, _count.ToString() },
                    });
                }

                // キャプション変更
                if (caption != null)
                {
                    // The caption is set as passed, with no template.
                    caption.text = _caption;
                }
            }
        }
    }
}
