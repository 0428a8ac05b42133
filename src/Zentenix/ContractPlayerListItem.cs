/*
 * Sets up a contract-extension candidate row: the row is clickable only while contractFlag is 0 or
 * rare is 8, drag scrolling is turned off, and the mini card status flags are set.
 */
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	/// <summary>
	/// 契約延長候補選手見出しアイテム
	/// </summary>
	public class ContractPlayerListItem : SelectPlayerListItem {

		/// <summary>
		/// 状態変更
		/// </summary>
		protected override void SetUpChangeStatus(PlayerListItemProperty prop)
		{
			//延長済みの選手の場合は表示をしないようにする
			//選手会昇天の選手は延長したのに変化が無いため表示するようにする
			Clickable = prop.Info.contractFlag == 0 || prop.Info.rare == 8;
			//スクロール操作無効
			EnableDragScroll(false);

			Widgets.MiniCard.Param.Status.FirstTeam = prop.Info.IsStartingMember();
			Widgets.MiniCard.Param.Status.FirstTeamClear = true;
			// A rare 8 card never shows Extended, even when its contractFlag is 1.
			Widgets.MiniCard.Param.Status.Extended = prop.Info.contractFlag == 1 && (prop.Info.rare != 8);
		}
	}
}
