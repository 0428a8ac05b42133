/*
 * Fills one score row of the cross-table with one box per team in idList, in the same column order
 * as the logo header. Each box shows wins and losses against that team, with the larger figure in
 * red and any draws in parentheses. The team's own column is hidden, and unused boxes past the
 * list are hidden too.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Zentenix.ProtocolService.Param;

namespace Zentenix {

	public class MatchResultValue : MonoBehaviourExtends {
		
		[Serializable]
		public class ScoreBox {
			public GameObject BoxObject;
			public UILabel ScoreLabel;
		}

		/// <summary>
		/// Column width, read from the first box sprite. ScoreBoxList must hold at least
		/// idList.Count entries, since boxes are indexed by column.
		/// </summary>
		int BoxSize = 0;

		public GameObject UserColor;
		public GameObject RankDownBorder;
		public GameObject RankUpBorder;

		public List<ScoreBox> ScoreBoxList;

		// Use this for initialization
		void Start () {
			BoxSize = ScoreBoxList[0].BoxObject.GetComponent<UISprite>().width;
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		public void SetData (ConfResultInfo info, List<long> idList, bool rankUp = false, bool rankDown = false) {
			
			BoxSize = ScoreBoxList[0].BoxObject.GetComponent<UISprite>().width;
			// もらってきたリストの要素数を元にボックスのサイズを調整する
			int ValueX = BoxSize * idList.Count;
			float ValueY = this.gameObject.GetComponent<BoxCollider>().size.y;

			// もらってきたリストの要素数を元にボックスのサイズを調整する
			this.gameObject.GetComponent<UISprite>().width = ValueX;
			this.gameObject.GetComponent<BoxCollider>().size = new Vector3(ValueX, ValueY);
			this.gameObject.GetComponent<BoxCollider>().center = new Vector3(ValueX/2, 0);
			UserColor.GetComponent<UISprite>().width = this.gameObject.GetComponent<UISprite>().width;
			NGUITools.SetActive(UserColor, false);

			int sum = 0;
			
			// 自チームのコードを受け取ったら
			if (info.teamId == (ApplicationModel.Instance.teamInfo.teamId)) {
				NGUITools.SetActive(UserColor, true);
			}

			int Num = 0;

			// リストに入っているものを一つずつ回す
			foreach (long id in idList) {
				// Find returns null when there is no record against that team, which leads to the
				// 0-0 branch.
				ConfResult result = info.resultList.Find(r => r.partnerTeamId == id);
				if (id == info.teamId) {
					// 自分自身だったらボックスを非表示にする
					NGUITools.SetActive(ScoreBoxList[Num].BoxObject, false);	
				} else if (result != null) {
					NGUITools.SetActive(ScoreBoxList[Num].BoxObject, true);
					// 基本的に号勝敗（サマリー）を表示
					if (result.win > result.lose) {
						// 勝ち越していたら勝ち数を赤文字に
						ScoreBoxList[Num].ScoreLabel.text = "[c][ff0000]" + result.win + "[-][/c]" + GetText(TextId.COMM_HYPHEN) + result.lose;
					} else if (result.lose > result.win) {
						// 負け越していたら負け数を赤文字に
						ScoreBoxList[Num].ScoreLabel.text = result.win + GetText(TextId.COMM_HYPHEN) + "[c][ff0000]" + result.lose + "[-][/c]";
					} else {
						ScoreBoxList[Num].ScoreLabel.text = result.win + GetText(TextId.COMM_HYPHEN) + result.lose;
					}
					// Example: 3 wins, 1 loss and 2 draws shows 3-1(2).
					if (result.draw > 0) {
						// 引き分けがあったら〇[δ]勝ｘ[α]敗(y)で(y)の部分に試合数で引き分けを入れる
						ScoreBoxList[Num].ScoreLabel.text += "(" + result.draw + ")";
					}
				} else {
					// 対戦成績がなければ0勝0敗とする
					ScoreBoxList[Num].ScoreLabel.text = sum + GetText(TextId.COMM_HYPHEN) + sum;		
				}
				Num++;
			}
			// 空欄の埋め処理
			for (int i = idList.Count; i < ScoreBoxList.Count; i++) {
				if (ScoreBoxList[i] == null) {
					break;
				}
				NGUITools.SetActive(ScoreBoxList[i].BoxObject, false);
			}
			// Borders are stretched to the row width before being toggled, and only when both
			// objects are assigned.
			if (RankDownBorder != null && RankUpBorder != null) {
				RankUpBorder.GetComponent<UISprite>().width = ValueX;
				RankDownBorder.GetComponent<UISprite>().width = ValueX;
				
				NGUITools.SetActive(RankDownBorder, rankDown);
				NGUITools.SetActive(RankUpBorder, rankUp);
			}
		}
		public void UpdateData () {
		}
		
	}
}
