/*
 * Fills the score table on the game-end screen. PlayerScoreScoreValue sizes a header box to the
 * number of score columns shown, and PlayerScoreValue fills one player's row from a
 * PlayerResultInfo and a list of score strings. SetData copies the card data into fields and hooks
 * a double-click that posts an OpenBigCard cue. It then picks the team logo and writes the name,
 * rarity, cost or position, and the scores. Score labels are filled from the front and stop at the
 * first label whose parent is inactive. For the player's own cards, a cloned logo sprite is paired
 * with the original in a SpriteSwitchDrawer, and Update advances that drawer every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// Shrinks a box sprite and its collider so they span only as many equal-width cells as there
    /// are visible score items.
    /// </summary>
    public class PlayerScoreScoreValue : MonoBehaviourExtends
    {
        /// <summary>
        /// 成績項目のラベル。
        /// </summary>
        public List<UILabel> ScoreLabels;

        /// <summary>
        /// 成績項目の子オブジェクト。
        /// </summary>
        public List<GameObject> ScoreItems;
        // Box幅サイズ
        private float cellSize;

        void Start()
        {
        }

        void Update()
        {
        }

        /// <summary>
        /// 表示する成績項目数から成績項目の横幅を決める。
        /// </summary>
        /// <param name="valueCount"> 表示する成績項目数 </param>
        public void SettingLabels( int valueCount)
        {
            // Both width and Count are ints, so the division is integer division and the remainder
            // is dropped before the result is stored as a float. For example, 601 / 5 gives 120.
            // ScoreLabels must not be empty, or the division throws. The width is read at call
            // time, so it is the box's current width.
            cellSize = gameObject.GetComponent<UISprite>().width / ScoreLabels.Count;

            int count = 0;
            // Items at index 0 to valueCount-1 are switched on and every later item is switched
            // off. With valueCount 3 and five items, items 0–2 show and items 3–4 hide.
            foreach (GameObject item in ScoreItems)
            {
                if (count < valueCount)
                {
                    NGUITools.SetActive(item, true);
                }
                else
                {
                    NGUITools.SetActive(item, false);
                }        
                    
                count++;
            }
            
            // The new width is cell width times visible cells. With a 120-wide cell and 3 items it
            // becomes 360.
            gameObject.GetComponent<UISprite>().width = (int)cellSize * valueCount;

            // Only the x size changes and y is kept. The two-argument Vector3 sets z to 0.
            gameObject.GetComponent<BoxCollider>().size = 
                new Vector3((int)cellSize * valueCount, gameObject.GetComponent<BoxCollider>().size.y);
            // Centering at half the width keeps the collider over the shrunken sprite. 360 / 2
            // gives 180, and the division is integer division before the conversion to float.
            gameObject.GetComponent<BoxCollider>().center = 
                new Vector3((int)cellSize * valueCount / 2, 0f);            
        }        
    }

    /// <summary>
    /// ゲーム終了画面の各成績項目のデータを入れるクラス。
    /// </summary>
    public class PlayerScoreValue : MonoBehaviourExtends
    {
        /// <summary>
        /// 真カードの球団アイコン。
        /// </summary>
        public GameObject RealTeamIcon;

        /// <summary>
        /// 選手名。
        /// </summary>
        public UILabel playerNameLabel;

        /// <summary>
        /// 大カードを開くボタン。
        /// </summary>
        public UIEventTrigger PlayerBigcardButton;

        /// <summary>
        /// 各種成績用ラベル。
        /// </summary>
        public List<UILabel> scoreLabels;     

        /// <summary>
        /// コスト用ラベル。
        /// </summary>
        public UILabel costLabel;

        /// <summary>
        /// レアリティ用ラベル。
        /// </summary>
        public UILabel rarityLabel;

        /// <summary>
        /// コスト、レアリティをまとめたオブジェクト。
        /// </summary>
        public List<GameObject> CostRarityObjects;

        /// <summary>
        /// ポジション用ラベル。
        /// </summary>
        public UILabel positionLabel;

        /// <summary>
        /// コスト。
        /// </summary>
        public int cost;

        /// <summary>
        /// レアリティ。
        /// </summary>
        public int rarity;

        // 真カードの球団ID(チームのエンブレム表示に使用)
        public int baseBakkTeamId;

        /// <summary>
        /// ポジション。
        /// </summary>
        public int position;

        /// <summary>
        /// 選手ID。
        /// </summary>
        public long playerId;

        /// <summary>
        /// チームID。
        /// </summary>
        public long teamId;

        // 選手カード球団表示用上書きドロアウ
        private SpriteSwitchDrawer spriteSwitchDrawer;

        // Use this for initialization
        void Start () {
        }

        // Update is called once per frame
        void Update () {

            // The drawer exists only once SetData has built the original-team logo for the
            // player's own card. Until then the row has no per-frame work.
            if (spriteSwitchDrawer != null)
            {
                spriteSwitchDrawer.Update(Yto3Time.deltaTime);
            }
        }

        /// <summary>
        /// データをセット。初期設定になる。
        /// </summary>
        /// <param name="info"> 選手成績情報 </param>
        /// <param name="scoreList"> 成績データリスト </param>
        /// <param name="selectedTeamIcon"> 選択中の球団アイコン </param>
        /// <param name="position"> ポジション </param>
        /// <param name="Defense"> 守備側かどうか </param>
        /// <param name="isMyself"> 自分の選手かどうか </param>
        public void SetData(PlayerResultInfo info, List<string> scoreList, int selectedTeamIcon , int position, bool Defense, bool isMyself)
        {
            // teamId is not assigned here, so the cue and the name lookup below use whatever value
            // the field already holds.
            cost        = info.cost;
            rarity      = info.rarity;
            baseBakkTeamId  = info.basebakkTeamId;
            playerId    = info.playerId;

            // 大きいカードを開く
            PennantCue.OpenBigCardParam facePacklet = new PennantCue.OpenBigCardParam();
            {
                facePacklet.playerId    = playerId;
                facePacklet.teamId      = teamId;
                facePacklet.teamLogoId  = selectedTeamIcon;
            }

            // NGUI's EventDelegate calls the method named PostCueNR on this component, passing the
            // cue stored in its first parameter slot. A cue built with the packet above is stored
            // there.
            EventDelegate eventDelegate = new EventDelegate(this, "PostCueNR");
            eventDelegate.parameters[0].value = new PennantCue(Cue.Category.UI, PennantCue.Id.OpenBigCard).With(facePacklet);

            // 両クリックで大きいカードを開く
            PlayerBigcardButton.onDoubleClick.Add (eventDelegate);
  
            // 真カード・球団ロゴ

            PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(info.cardId, info.originalPlayerId);

            UISprite obj = RealTeamIcon.GetComponent<UISprite>();
            UILabel label = RealTeamIcon.GetComponent<UILabel>();

            // ベストナインでない場合は真カードの球団ロゴ
            if (obj != null && info.rarity != 8)
            {
                // With a sprite present and a rarity other than 8, the sprite shows the small logo
                // of the card's own team, basebakkTeamId.
                obj.spriteName = TeamLogoManager.GetNpbSmallSpriteName((TeamNo)info.basebakkTeamId);
            }
            else
            {
                // This branch runs for rarity 8 or when RealTeamIcon has no UISprite, in which
                // case obj may be null. It shows the logo of the currently selected team.
                MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(obj, selectedTeamIcon);

                // 選手カードの原カード球団表示用
                if (spriteSwitchDrawer == null && isMyself)
                {
                    // The drawer is built at most once per component and only for the player's own
                    // card. It shows the spec's team on a clone laid over obj, and it is left null
                    // when obj is null.
                    spriteSwitchDrawer = CreateOriginalPlayerTeamLogo(obj, spec.TeamNumber);
                }
            }

            if (label != null)
            {
                // A UILabel on the same icon object gets the card team's name text, keyed by the
                // same team id cast to TeamNo.
                label.text = GetText(PlayerSpec.BelongTeamName[(TeamNo)info.basebakkTeamId]);
            }

            // カード登録されている名前
            playerNameLabel.text = spec.GetFullName(teamId);

            // レアリティ
            rarityLabel.text = PlayerDefines.GetRarityString((Zentenix.Define.CommonDefine.Rarity)info.rarity);

            // コスト かポジション
            ShiftPosition(position);

            // ShiftPosition runs first and may already have put position text into costLabel. For
            // the attacking side, the cost then overwrites it. For the defending side, the text is
            // cleared only when there is no position, so a position written there by ShiftPosition
            // stays.
            if (Defense == false)
            {
                costLabel.text = info.cost.ToString();
            }
            else
            {
                if (position <= 0)
                    { costLabel.text = string.Empty;}
            }

            int count = 0;
            // scoreList is read by the same index as the labels and must have an entry for every
            // leading label with an active parent. A shorter list throws.
            foreach (UILabel label2 in scoreLabels)
            {
                // スコア項目が有効になっているかを確認
                if (label2.transform.parent.gameObject.activeInHierarchy)
                {
                    label2.text = scoreList[count];
                }
                else
                {
                    // Stopping at the first inactive column means a label after a hidden one is
                    // never filled, even if its own parent is active.
                    break;
                }

                count++;
            }

        }

        /// <summary>
        /// スコア更新のために呼ばれる。
        /// </summary>
        /// <param name="num"> 更新するスコア番号 </param>
        /// <param name="score"> 更新後のスコア </param>
        public void UpdateData(string score, int num)
        {
            // num indexes scoreLabels directly, with no check that its column is active. It must
            // be within the list.
            scoreLabels[num].text = score;
        }
        
        /// <summary>
        /// 数値のポジション番号を文字に変換する。
        /// </summary>
        /// <param name="position"> 数値のポジション </param>
        /// <returns></returns>
        private string SetPosition(int position)
        {
            string posi = string.Empty;

            // Positions 1 to 8 map to short position names, for example 7 gives the outfield text.
            // Any other value, including 0, returns an empty string.
            switch (position)
            {
                case 1:
                    posi = GetText(TextId.COMM_SHORT_POSITION_PITCHER);
                    break;
                case 2:
                    posi = GetText(TextId.COMM_SHORT_POSITION_CATCHER);
                    break;
                case 3:
                    posi = GetText(TextId.COMM_SHORT_POSITION_FIRST);
                    break;
                case 4:
                    posi = GetText(TextId.COMM_SHORT_POSITION_SECOND);
                    break;
                case 5:
                    posi = GetText(TextId.COMM_SHORT_POSITION_THIRD);
                    break;
                case 6:
                    posi = GetText(TextId.COMM_SHORT_POSITION_SHORT);
                    break;
                case 7:
                    posi = GetText(TextId.COMM_SHORT_POSITION_OUTFIELD);
                    break;
                case 8:
                    posi = GetText(TextId.COMM_SHORT_POSITION_DH);
                    break;

                default:
                    break;
            }
            return posi;
        }

        /// <summary>
        /// ポジションがあれば、ポジションにスライドする。
        /// </summary>
        /// <param name="position"> ポジション </param>
        private void ShiftPosition(int position)
        {
            // null（カードトレード選出のときは、ちびロゴがないが、スライド演出あるためnullで終了）
            if (CostRarityObjects.IsNullOrEmpty())
            {
                // Without cost/rarity objects, the position text goes into costLabel, and a
                // position of 0 or less writes an empty string. SetData may then overwrite it with
                // the cost.
                costLabel.text = SetPosition(position);
                return;
            }

            // ポジションがあれば
            bool findPosition = position > 0 ? true : false;

            // ちびロゴと、それに付随する数値を非表示
            foreach (GameObject item in CostRarityObjects)
            {
                // A position hides the cost/rarity objects, and no position shows them.
                // positionLabel is toggled the opposite way just below.
                NGUITools.SetActive(item, !findPosition);
            }
            NGUITools.SetActive(positionLabel.gameObject, findPosition);

            if (findPosition)
            {
                // ポジションを表記
                positionLabel.text = SetPosition(position);
            }
        }

        /// <summary>
        /// 　取得したラベルのリストを貰い、保存しておく。フォーメーション画面のため。
        /// </summary>
        /// <param name="labelList"></param>
        public void AbsorbLabels( List<UILabel> labelList )
        {
            // 空チェック
            if (labelList.IsNullOrEmpty())
            {
                return;
            }

            // The list is copied so that later changes to the caller's list do not change these
            // labels. A null or empty argument keeps the labels already held.
            scoreLabels = new List<UILabel>(labelList);
        }

        /// <summary>
        /// 上塗り用のドロアウを生成
        /// </summary>
        /// <param name="original">オリジナルのRT</param>
        /// <param name="teamNo">チーム番号</param>
        /// <returns>ドロアウ</returns>
        private SpriteSwitchDrawer CreateOriginalPlayerTeamLogo(UISprite original, TeamNo teamNo)
        {
            UISprite draw = null;

            //所属球団用のスプライトを作成
            if (original != null)
            {
                //生成
                GameObject createObj = GameObject.Instantiate(original.gameObject) as GameObject;
                if (createObj != null)
                {
                    //オリジナルの情報をコピー
                    createObj.transform.parent          = original.gameObject.transform.parent;
                    // The parent is set before the local values. Assigning transform.parent keeps
                    // the world pose, so copying the local position, rotation and scale afterwards
                    // lines the clone up with the original under the same parent.
                    createObj.transform.localPosition   = original.gameObject.transform.localPosition;
                    createObj.transform.localRotation   = original.gameObject.transform.localRotation;
                    createObj.transform.localScale      = original.gameObject.transform.localScale;

                    //子供を全て破棄
                    createObj.DestroyChildren();

                    //取っておく
                    draw = createObj.GetComponent<UISprite>();
                }
            }

            //球団ロゴの表示更新
            if (draw != null)
            {
                //ドロアウのオブジェクトがアクティブでない場合はアクティブにする
                if (!draw.gameObject.activeSelf)
                {
                    // The clone copies the original's active state, so it is switched on before
                    // its logo is set.
                    draw.gameObject.SetActive(true);
                }

                //小サイズのロゴを取得する
                draw.spriteName = TeamLogoManager.GetNpbSmallSpriteName(teamNo);
            }

            //生成成功することが確定したらドロアウを生成して返す
            if (original != null && draw != null)
            {
                // The drawer holds both sprites and is resumed at once. From then on, Update
                // advances it every frame.
                SpriteSwitchDrawer result = new SpriteSwitchDrawer(original, draw);
                result.Resume();
                return result;
            }

            // Null is returned when there is no original sprite or the clone has no UISprite, so
            // SetData keeps no drawer.
            return null;
        }
    }
}
