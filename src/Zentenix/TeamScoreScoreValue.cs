/*
 * Sizes one row of score cells. SettingLabels shows the first valueCount entries of ScoreItems and
 * shrinks the row's sprite and box collider to that many cells. It then sizes the own-team, up and
 * down backgrounds to match and picks which highlight is visible.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チームスコア リストオブジェクト
/// </summary>
namespace Zentenix
{
	public class TeamScoreScoreValue : MonoBehaviourExtends
	{

		/// <summary>
		/// スコアラベル
		/// </summary>
		public List<UILabel> ScoreLabels = null;

		/// <summary>
		/// スコアアイテム
		/// </summary>
		public List<GameObject> ScoreItems = null;

		/// <summary>
		/// 自チーム背景カラー
		/// </summary>
		public GameObject OwnColor = null;

		/// <summary>
		/// スコアアップ背景カラー
		/// </summary>
		public GameObject UpColor = null;

		/// <summary>
		/// スコアダウン背景カラー
		/// </summary>
		public GameObject DownColor = null;

		/// <summary>
		/// セルのサイズ
		/// </summary>
		private float cellSize = 0f;

		/// <summary>
		/// 初期化
		/// </summary>
		private void Start()
		{
		}

		/// <summary>
		/// 更新
		/// </summary>
		void Update()
		{

		}

		/// <summary>
		/// ラベルセット
		/// </summary>
		public void SettingLabels(int valueCount, bool ownTeam, bool up = false, bool down = false)
		{
			// セルのサイズ設定
			this.cellSize = this.gameObject.GetComponent<UISprite>().width / this.ScoreLabels.Count;

			// 所持数分だけラベル表示
			int itemIndex = 0;
			// cellSize, computed just above, comes from integer division of the sprite width by
			// the label count, so ScoreLabels must not be empty; e.g. width 302 with 4 labels
			// gives 75.
			foreach (var ScoreItem in this.ScoreItems)
			{
				if (itemIndex < valueCount)
				{
					NGUITools.SetActive(ScoreItem, true);
				}
				else
				{
					NGUITools.SetActive(ScoreItem, false);
				}
				itemIndex++;
			}

			// Width, collider size and collider center all use the truncated cell size times
			// valueCount. With cellSize 75 and 3 cells the width is 225 and the center x is 225 /
			// 2 = 112 in integer arithmetic. The collider's depth becomes 0 because only x and y
			// are given.
			this.gameObject.GetComponent<UISprite>().width = (int)this.cellSize * valueCount;
			this.gameObject.GetComponent<BoxCollider>().size = new Vector3((int)this.cellSize * valueCount, this.gameObject.GetComponent<BoxCollider>().size.y);
			this.gameObject.GetComponent<BoxCollider>().center = new Vector3((float)((int)this.cellSize * valueCount / 2), 0f);

			if (ownTeam == true)
			{
				NGUITools.SetActive(this.OwnColor, true);
				// 横幅を調整
				UISprite ownColorSprite = this.OwnColor.GetComponent<UISprite>();
				ownColorSprite.width = (int)this.gameObject.GetComponent<BoxCollider>().size.x;
			}
			else
			{
				NGUITools.SetActive(this.OwnColor, false);
			}
			// Up and down backgrounds are resized even when hidden, from the collider width just
			// set; up wins when both flags are true.
			this.UpColor.GetComponent<UISprite>().width = (int)this.gameObject.GetComponent<BoxCollider>().size.x;
			this.DownColor.GetComponent<UISprite>().width = (int)this.gameObject.GetComponent<BoxCollider>().size.x;
			if (up == true)
			{
				NGUITools.SetActive(this.UpColor, true);
				NGUITools.SetActive(this.DownColor, false);
			}
			else if (down == true)
			{
				NGUITools.SetActive(this.UpColor, false);
				NGUITools.SetActive(this.DownColor, true);
			}
			else
			{
				NGUITools.SetActive(this.UpColor, false);
				NGUITools.SetActive(this.DownColor, false);
			}

		}
	}
}
