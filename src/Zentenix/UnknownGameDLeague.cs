/*
 * Shows the player's win count and a caption listing the rewards unlocked at given win totals.
 * SetCaption fills both labels and stores the count, and AddWinCount raises it for each game the
 * player's team wins.
 */
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;

namespace Zentenix
{
	public class UnknownGameDLeague : UIElement
	{
		public UILabel WinCountLabel;
		public UILabel CaptionLabel;
		
		private int WinCount;
		
		void Start ()
		{
		}
	
		void Update ()
		{
		}

		/// <summary>
		/// 勝敗カウントをセットして、キャプション部分を自動生成する
		/// </summary>
		/// <param name="winNum">Win number.</param>
		public void SetCaption(int winNum, List<TrainingRewardInfo> rewardItemList)
		{
			// キャプションの取得
			CaptionLabel.text = GetText(TextId.PENNANT_ITEM_PRESENT);
			
			// 勝利度の数値の設定
            WinCountLabel.text = " ";
			WinCountLabel.text = winNum.ToString();
			WinCount = winNum;
			
			// 報酬リストをキャプションに追加する
            if(rewardItemList != null && rewardItemList.Count > 0)
            {
				CaptionLabel.text = GetText(TextId.PENNANT_ITEM_PRESENT);
				CaptionLabel.text += "\r\n";
                foreach (var rewardItem in rewardItemList)
                {
                    CaptionLabel.text += "\r\n";
					
					// Win thresholds are right-aligned to two characters, so 5 becomes " 5" and
					// lines up with 10.
					SetWildCard(TextWildCard.INT, string.Format("{0,2}",rewardItem.winNum.ToString()));
						
					// An entry with id and mid both 0 is shown as a money amount with the YP text;
					// otherwise the item name and count are used, or the raw mid when no spec
					// exists.
					var itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(rewardItem.itemInfo.mid);
                    // お金を渡す場合、アイテムデータではなく、Amountのみがはいってくる
                    if (rewardItem.itemInfo.id == 0 && rewardItem.itemInfo.mid == 0)
                    {
	                    SetWildCard(TextWildCard.COMPOUND, rewardItem.itemInfo.num.ToString() + GetText(TextId.COMM_PARAMETER_YP));
                    }
                    else if (itemSpec != null)
                    {
						SetWildCard(TextWildCard.COMPOUND, itemSpec.Name + GetText(TextId.COMM_MULTIPLICATION) + rewardItem.itemInfo.num);
                    }
                    else
                    {
                    	SetWildCard(TextWildCard.COMPOUND, "アイテムID：" + rewardItem.itemInfo.mid);
                    }
                    
                    // Both wildcards are set before this text is fetched and appended for each
                    // reward.
                    CaptionLabel.text += GetText(TextId.PENNANT_WIN_REWARD);
                }
            }
            else
            {
				// With no rewards the caption becomes a single space, dropping the heading set
				// above.
				CaptionLabel.text = " ";
            }
		}
		
		public void AddWinCount(long winTeamId)
        {
            // Wins by other teams or by id 0 leave the count unchanged, but the label is refreshed
            // on every call.
            if (winTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
            {
                WinCount++;
            }
			WinCountLabel.text = WinCount.ToString();

        }
	}
}
