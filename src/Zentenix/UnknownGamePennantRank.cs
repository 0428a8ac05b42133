/*
 * Builds and refreshes a scrolled list of pennant ranking rows under ScrollView, one
 * UnknownGamePennantRankValue per team. SetRanking rebuilds every row from the given data and
 * spaces the rows by the height of RankingDataPrefab's BoxCollider. It also records a default
 * scroll position and a raised one. UpdateRanking reuses the existing rows, matched by team ID,
 * and falls back to SetRanking when the teams differ. With more than 12 rows, SetAnimation places
 * the view at the default or raised position according to where the player's team sits.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
    /// <summary>
    /// ペナントレースランキング
    /// </summary>
    public class UnknownGamePennantRank : UIElement
    {
        /// <summary>
        /// スクロールビュー
        /// </summary>
        public UIScrollView ScrollView;

        /// <summary>
        /// ランキング表示部分
        /// </summary>
        public GameObject RankingDataPrefab;

        /// <summary>
        /// セ・パ交流戦モード
        /// </summary>
        public bool InterLeague;

        /// <summary>
        /// ランキング行のリスト
        /// </summary>
        public List<UnknownGamePennantRankValue> valueList;

        /// <summary>
        /// 1行の高さ
        /// </summary>
        private int valueSize;

        /// <summary>
        /// 座標デフォルト
        /// </summary>
        private Vector3 defaultPos = new Vector3();

        /// <summary>
        /// 座標後ろ上がり
        /// </summary>
        private Vector3 afterPos = new Vector3();

        /// <summary>
        /// archorオフセットの基準
        /// </summary>
        private Vector3 defaultOffset = new Vector3();

        /// <summary>
        /// archorオフセットの後ろ上がり
        /// </summary>
        private Vector3 afterOffset = new Vector3();

        /// <summary>
        /// Awake and Start both apply SetAnimation when valueList already holds more than 12 rows.
        /// Until SetRanking computes the positions, they are zero vectors.
        /// </summary>
        public override void Awake()
        {
            //既定のAwakeを実行
            base.Awake();

            //valueのサイズを取得する
            this.valueSize = (int)this.RankingDataPrefab.GetComponent<BoxCollider>().size.y;

            //もしリストが空でなく12より多いなら
            if (!PrimitiveExtension.IsNullOrEmpty(valueList) && valueList.Count > 12)
            {
                //アニメーション設定を行う
                SetAnimation();
            }
        }

        void Start()
        {
            //もしリストが空でなく12より多いなら
            if (!PrimitiveExtension.IsNullOrEmpty(valueList) && valueList.Count > 12)
            {
                //アニメーション設定を行う
                SetAnimation();
            }
        }

        void Update()
        {

        }

        /// <summary>
        /// 遷移先のPrefabが消えるので値を捨てる
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            RankingDataPrefab = null;
        }

        /// <summary>
        /// ランキングセット
        /// </summary>
        /// <param name="dataList"></param>
        /// <param name="season"></param>
        /// <param name="leagueRank"></param>
        /// <param name="now"></param>
        public void SetRanking(List<PennantRanking> dataList, int season, int leagueRank, bool now = true)
        {
            //valueのサイズを取得する
            this.valueSize = (int)this.RankingDataPrefab.GetComponent<BoxCollider>().size.y;

            //既存のランキングを削除する
            DeleteRanking();

            // Also removes ScrollView children not tracked in valueList. With empty data the
            // method returns with no rows and leaves the previously computed positions.
            UnityExtention.DestroyChildren(ScrollView.gameObject);
            //もし空なら処理をしない
            if (PrimitiveExtension.IsNullOrEmpty(dataList))
            {
                return;
            }

            //チーム順位が全部入ってれば並び替えを行う
            if (null == dataList.Find(x => x.teamRank == 0))
            {
                // Sorts only when every team has a nonzero rank; a single 0 keeps the given order.
                // The sort reorders the caller's list in place.
                dataList.Sort((a, b) => { return a.teamRank - b.teamRank; });
            }

            //座標決定用
            int i = 0;

            // Filled by RankUpDownBorder. Each row compares its rank against these to decide which
            // border line it shows.
            int upBorder = 0;
            int downBorder = 0;

            if (dataList.Count > 12)
            {
                // More than 12 teams switches the rows into inter-league mode, in which CheckRank
                // shows no border lines.
                InterLeague = true;
            }

            //上下の区切り順位を取得
            GameScoreUtility.RankUpDownBorder((CommonDefine.League)leagueRank, out upBorder, out downBorder, true, now);

            for (int j = 0; j < dataList.Count; j++)
            {
                //Prefabを生成
                var prefab = NGUITools.AddChild(ScrollView.gameObject, RankingDataPrefab);
                prefab.GetComponent<UnknownGamePennantRankValue>().SetValue(dataList[j], season, upBorder, downBorder, InterLeague);
                // Rows step down by one row height; with valueSize 60, the row at index 2 sits at
                // y = -120.
                prefab.transform.localPosition = new Vector3(0, valueSize * i * -1);

                valueList.Add(prefab.GetComponent<UnknownGamePennantRankValue>());
                //列目表示
                i++;
            }
            //スクロールを更新する
            ScrollView.ResetPosition();

            //基準の座標を取得
            defaultPos = new Vector3(ScrollView.transform.localPosition.x, ScrollView.transform.localPosition.y);
            //後ろ上がり処理用の座標を計算
            afterPos = new Vector3(ScrollView.transform.localPosition.x, ScrollView.transform.localPosition.y + (valueSize * valueList.Count / 2));
            //archorオフセットを取得
            defaultOffset = new Vector3(ScrollView.GetComponent<UIPanel>().clipOffset.x, ScrollView.GetComponent<UIPanel>().clipOffset.y);
            //後ろ上がり処理用のオフセットを計算
            afterOffset = new Vector3(ScrollView.GetComponent<UIPanel>().clipOffset.x, ScrollView.GetComponent<UIPanel>().clipOffset.y - (valueSize * valueList.Count / 2));

            // afterPos is raised by half the list height and afterOffset lowered by the same
            // amount. With 13 rows of height 60 that is 60 * 13 / 2 = 390 in integer math. Moving
            // the panel and its clip offset in opposite directions is how NGUI scrolls a clipped
            // view.
            ScrollView.UpdateScrollbars();

            //もしリストが12より多いなら
            if (valueList.Count > 12)
            {
                //アニメーション設定を行う
                SetAnimation();
            }
        }
        /// <summary>
        /// ランキングアップデート
        /// </summary>
        /// <param name="dataList"></param>
        public void UpdateRanking(List<PennantRanking> dataList, int season, int leagueRank)
        {
            //チーム順位が全部入ってれば並び替えを行う
            if (null == dataList.Find(x => x.teamRank == 0))
            {
                // Same sort rule as SetRanking, applied before the rows are matched.
                dataList.Sort((a, b) => { return a.teamRank - b.teamRank; });
            }

            //座標決定用
            int i = 0;

            //もしスクロールビューチャックしてるチームの数が一致しなかったら全部作り直し。
            if (valueList.Count != dataList.Count && dataList.Count > 0)
            {
                //リスト作り直し
                SetRanking(dataList, season, leagueRank);
                // A changed team count rebuilds everything. An empty dataList skips this and
                // leaves the existing rows as they are.
                return;
            }

            //全てのランキングを取得
            foreach (PennantRanking data in dataList)
            {
                //対象データを取得
                UnknownGamePennantRankValue focus = valueList.Find(x => x.TeamId == data.teamId);
                // A team with no row means the set of teams changed, so the whole list is rebuilt.
                if (focus == null)
                {
                    //リスト作り直し
                    SetRanking(dataList, season, leagueRank);
                    return;
                }
                //データ更新
                focus.UpdateValue(data);
                //座標調整
                focus.gameObject.transform.localPosition = new Vector3(0, valueSize * i * -1);
                //列目表示
                i++;
            }

            //順位が全部入っていればリストを並び替える
            if (valueList.Find(x => x.TeamRank == 0) == null)
            {
                //TeamRankから並び替え
                valueList.Sort((a, b) => { return a.TeamRank - b.TeamRank; });
            }

            //もしリストが12より多いなら
            if (valueList.Count > 12)
            {
                //アニメーション設定を行う
                SetAnimation();
            }
        }

        /// <summary>
        /// ランキングデータ施行前データの削除
        /// </summary>
        public void DeleteRanking()
        {
            // DestroyImmediate removes the old rows before SetRanking adds new ones in the same
            // call, not at the end of the frame. With no list, every child of ScrollView is
            // removed instead.
            if (valueList != null)
            {
                foreach (UnknownGamePennantRankValue value in valueList)
                {
                    //行を破棄する
                    DestroyImmediate(value.gameObject);
                }
            }
            else
            {
                UnityExtention.DestroyChildren(ScrollView.gameObject);
            }

            if (valueList != null)
            {
                //全てのデータを削除する
                valueList.Clear();
            }

            //作り直し
            valueList = new List<UnknownGamePennantRankValue>();
        }

        /// <summary>
        /// アニメーション設定
        /// </summary>
        public void SetAnimation()
        {
            //自チームのリストインデックスを取得
            int indexNum = valueList.FindIndex(x => x.TeamId == ApplicationModel.Instance.teamInfo.teamId);
            //半分より上(前半)なら上から動くように設定
            if (indexNum < valueList.Count / 2)
            {
                // indexNum is -1 when the player's team is missing, which also takes this branch.
                // With 14 rows the split is at 7: indexes 0 to 6 use the default position, and 7
                // and above use the raised one.
                ScrollView.transform.localPosition = defaultPos;
                ScrollView.GetComponent<UIPanel>().clipOffset = defaultOffset;
            }
            else
            {
                ScrollView.transform.localPosition = afterPos;
                ScrollView.GetComponent<UIPanel>().clipOffset = afterOffset;
            }

            // Scrollbars are refreshed so they match the position just set.
            ScrollView.UpdateScrollbars();
        }
    }

}
