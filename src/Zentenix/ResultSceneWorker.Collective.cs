using UnityEngine;
using System.Collections;
using Zentenix.Result;

namespace Zentenix
{
	/// <summary>
	/// 試合をまとめて結果表示 (Button_Collective).
	/// </summary>
	public partial class ResultSceneWorker
	{
		/// <summary>
		/// Shows the result of every finished game not yet viewed, one row a frame in list order,
		/// as if each had been opened: its points are added once and the row reports the game as
		/// read. The points then go to the top bar and the list selection is updated.
		/// </summary>
		private IEnumerator CollectiveCheck()
		{
			foreach (var rl in gameResultList.FindAll(x => x.gameId != 0 && !x.IsChecked && x.homeResultMessage != GameResultMessageType.Yet))
			{
				GameObject obj = gameResultListObjects.Find(y => y != null && y.GetComponent<ResultListValues>().gameId == rl.gameId);
				if (obj == null)
				{
					continue;
				}
				obj.GetComponent<ResultListValues>().ChangeVisibleScoreNew(rl, true);
				currentGameYP += rl.point;
				rl.IsChecked = true;
				yield return null;
			}
			EndCollectiveCheck();
		}

		/// <summary>
		/// The same for the champion series list, whose rows are UnknownChampionResultValues.
		/// </summary>
		private IEnumerator CollectiveCheckChampion()
		{
			foreach (var rl in gameResultList.FindAll(x => x.gameId != 0 && !x.IsChecked && x.homeResultMessage != GameResultMessageType.Yet))
			{
				GameObject obj = gameResultListObjects.Find(y => y != null && y.GetComponent<ResultListValues>().gameId == rl.gameId);
				if (obj == null)
				{
					continue;
				}
				obj.GetComponent<UnknownChampionResultValues>().ChangeVisibleScoreNew(rl, true);
				currentGameYP += rl.point;
				rl.IsChecked = true;
				yield return null;
			}
			EndCollectiveCheck();
		}

		private void EndCollectiveCheck()
		{
			ChangeYP();
			UpdateListMask();
			UpdateCheckedGame();
			// Closing is allowed once no finished game is left unviewed (see ShowGameResultList).
			if (gameResultList.FindAll(x => x.homeResultMessage != GameResultMessageType.Yet && !x.IsChecked).Count == 0)
			{
				gameResultCollection.CloseWindowButton.GetComponent<UIButton>().isEnabled = true;
			}
		}
	}
}
