/*
 * Shows one numbered support condition as a coloured label, filling one of three ordinal text
 * templates with the condition name and showing a marker when the condition is met.
 */
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix
{
	// 応援条件.
	public class OrderMatchConditionItem : UIElement
	{
		public UILabel OrderLabel;					// ラベル.
		public GameObject ClearObject;				// 条件達成時に表示するオブジェクト.

		private Color32 NormalColor = new Color32(255, 255, 255, 255);			// ノーマル用カラー.
		private Color32 MatchColor = new Color32(255, 95, 95, 255);			// 条件達成用カラー.

		// 初期化.
		void Start()
		{
			OrderLabel.text = string.Empty;
			NGUITools.SetActive(ClearObject, false);			// 表示隠す.
		}

		void Update()
		{

		}

		// 条件をセットする.
		public void SetCondition(bool clear, string conditionName, int index)
		{
			if(clear)
			{
				OrderLabel.color = MatchColor;
			}
			else
			{
				OrderLabel.color = NormalColor;
			}
			string wordConditionName = conditionName;
			// Names with a localization entry are replaced by their translated text; names without
			// one are shown as given.
			if(CustomLocalization.Get(conditionName) != string.Empty)
			{
				wordConditionName = GetText(conditionName);
			}

			// The wildcard must be set before the GetText calls below, because each template takes
			// the condition name from it.
			MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.EXCITE_CONDITION_NAME, wordConditionName);
			switch( index )
			{
			case 0:
				OrderLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_CONDITION_FIRST_WC, false);
				break;
			case 1:
				OrderLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_CONDITION_SECOND_WC, false);
				break;
			case 2:
				OrderLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_CONDITION_THIRD_WC, false);
				break;
			// An index outside 0 to 2 blanks the label and forces clear to false, so index 3 with
			// clear true hides ClearObject while the colour already set stays MatchColor.
			default:
				OrderLabel.text = string.Empty;
				clear = false;
				break;
			}

			NGUITools.SetActive(ClearObject, clear); // 表示/非表示.
		}
    }
}
