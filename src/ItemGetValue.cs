/*
 * Fills one reward row: ItemNameLabel gets the item's display name and count, and ItemExplain gets
 * its description. SetValue picks the name from the item spec, from the money-type case or from
 * TextManager. It calls GetItemCommentText only when the item has a commentId. That method loads
 * comma-separated values into shared wildcard slots before it resolves the comment text, so the
 * wildcards must be set before GetText runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.Define;
using Zentenix;
using Param = Zentenix.ProtocolService.Param;

public class ItemGetValue : MonoBehaviourExtends 
{
	public UILabel ItemNameLabel;
	public UILabel ItemExplain;

	/// <summary>
	/// Name and explanation are chosen separately, so any name case can pair with any explanation
	/// case.
	/// </summary>
	public void SetValue ( Param.ItemList item )
	{
		ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec ( item.itemId );
		if ( itemSpec != null )
		{
			ItemNameLabel.text = itemSpec.Name
				+ GetText ( TextId.EVENT_GET_ITEMNUM_WC, new Dictionary<TextWildCard, string> ( ) 
				{ 
					{ TextWildCard.ItemNum, item.count.ToString() },
				} );
		}
		else if ( item.type == (int)CommonDefine.PresentType.YP ) // 年俸のケース.
		{
			// "{0:#,0}" groups thousands with no decimals, so a count of 1234567 is shown as
			// "1,234,567" through the Money wildcard that COMM_GET_YP_WC reads.
			SetWildCard ( TextWildCard.Money, string.Format ( "{0:#,0}",item.count) );
			ItemNameLabel.text = GetText ( TextId.COMM_GET_YP_WC );
			
		}
		else
		{
			ItemNameLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((CommonDefine.PresentType)item.type,item.itemId,item.count);
		}
		if ( !string.IsNullOrEmpty ( item.commentId ) )
		{
			ItemExplain.text = GetItemCommentText ( item );
		}
		else if ( !string.IsNullOrEmpty ( item.comment ) )
		{
			ItemExplain.text = item.comment;
		}
		else
		{
			// When neither a comment id nor a plain comment is present, this fixed literal is
			// shown.
			ItemExplain.text = "アイテム獲得情報未入力";
		}
	}

	string GetItemCommentText ( Param.ItemList item )
	{
		string commentText = string.Empty;

		if ( string.IsNullOrEmpty ( item.commentId ) )
		{
			commentText = MonoBehaviourSingleton<TextManager>.Instance.GetText (item.comment , false );
		}
		else 
		{
			// Slots are filled in order from the comma-separated replaceValue, so the first word
			// goes to DynamicWord1 and the second to DynamicWord2.
			List<TextWildCard> wildCards = new List<TextWildCard>();
			wildCards.Add(TextWildCard.DynamicWord1);
			wildCards.Add(TextWildCard.DynamicWord2);
			wildCards.Add(TextWildCard.DynamicWord3);
			wildCards.Add(TextWildCard.DynamicWord4);

			string[] splits = item.replaceValue.Split(',');

			int count = 0;
			foreach(string word in splits)
			{
				// カスタムローカライズ文字列の場合は翻訳文字列を入れる.
				if(CustomLocalization.Get(word) != string.Empty)
				{
					SetWildCard(wildCards[count] , GetText(word));
				}
				else
				{
					SetWildCard(wildCards[count] , word);
				}
				
				// The index stops at the last slot, so extra words overwrite DynamicWord4:
				// "a,b,c,d,e" leaves DynamicWord4 as "e".
				if(count <  wildCards.Count - 1)
				{
					count ++;
				}
			}
			
			// Runs after every wildcard is set, so the comment text is resolved with the values
			// just assigned.
			commentText = MonoBehaviourSingleton<TextManager>.Instance.GetText ( item.commentId,false );
		}

		return commentText;
	}
}
