/*
 * Fills one news row and handles its link. SetNewsText resolves up to four wildcard parameters and
 * formats the game date. It then looks up the body text by news id, from the pennant spec table or
 * the training spec table. TextCountCheck then switches to a scrolling marquee when the printed
 * text is wider than LabelSizeX. The link button posts a PennantNewsLinq cue carrying the row's
 * news info and type. For News rows it also calls the action that the owning list passed in.
 */
using System;
using UnityEngine;
using ProtocolService = Zentenix.ProtocolService;
using Zentenix;

namespace Zentenix
{
	public class NewsListValue : MonoBehaviourExtends
	{
		/// <summary>
		/// TextCountCheck compares this with lbl.printedSize.x; any wider text moves the row onto
		/// the marquee.
		/// </summary>
		private const float LabelSizeX = 660.0f;// 最大660

		public UILabel lbl;
		public UILabel dayLbl;
		public UILabel marqueeLbl;
		public UIMarquee marquee;
		public UIButton linqButton;
		public UILinkLabel linqLabel;
	
		/* １枠の情報*/
		private ProtocolService.Param.NewsInfo newsInfo;

		/* ニュース種別 */
		private MainMenuCue.NewsType newsType;
	
		/* メニュー遷移用アクション*/
		Action<ProtocolService.Param.NewsInfo> linqAct;

		/* チーム */
		private long teamId;
		// Use this for initialization
		void Start()
		{
			// The click handler is wired once, so every click uses whatever newsInfo and newsType
			// the latest SetNewsText stored.
			EventDelegate.Add(linqButton.onClick, OnLinqClick);
		}

		/* ニュース設定 */
		public void SetNewsText(ProtocolService.Param.NewsInfo info, MainMenuCue.NewsType newsType, Action< ProtocolService.Param.NewsInfo> act)
		{
			this.newsType = newsType;
			this.newsInfo = info;

			linqAct = act;

			// Only the first four wildcards map to NEWS_01 to NEWS_04. Later ones still pass
			// through GetParamText, so a link-type entry there still sets the link wildcards.
			for (int i = 0; i < info.wildCards.Count; i++)
			{
				string param = GetParamText(info.wildCards[i]);

				if (i == 0) SetWildCard(TextWildCard.NEWS_01, param);
				else if (i == 1) SetWildCard(TextWildCard.NEWS_02, param);
				else if (i == 2) SetWildCard(TextWildCard.NEWS_03, param);
				else if (i == 3) SetWildCard(TextWildCard.NEWS_04, param);
			}

			// 日付を文字整形して表示
			string dateTxt = info.gameDateTime;
			string dateFormat = "yyyy-MM-dd HH:mm:ss";
			// ParseExact throws a FormatException unless gameDateTime matches this pattern
			// exactly, seconds included.
			System.DateTime dt = System.DateTime.ParseExact(dateTxt, dateFormat, null);

			// Two-letter specifiers keep leading zeros, so 2024-03-05 14:07:00 prints as
			// "03/05 14:07".
			dayLbl.text = dt.ToString("MM/dd HH:mm");

			string text = string.Empty;

			// ニュース種類に合わせてテキストの取得元を変更
			if (newsType == MainMenuCue.NewsType.News)
			{
				PennantNewsSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPennantNewsSpec(info.newsId);
				text = MonoBehaviourSingleton<TextManager>.Instance.GetText(spec.TextId);

			}
			else
			{
				TrainingNewsSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingNewsSpec(info.newsId);
				// A missing training spec ends here, after the date label is set, so the body
				// label and the marquee check are skipped.
				if (spec == null) return;

				text = MonoBehaviourSingleton<TextManager>.Instance.GetText(spec.TextId);
			}

			lbl.text = text;

			TextCountCheck();
		}

		/* ワイルドカードに渡すパラメータ情報を取得 */
		private string GetParamText(ProtocolService.Param.WildCard card)
		{
			string param = card.param;

			// リンク先に設定されている文字整形
			if (card.paramType == 2)
			{
				SetWildCard(TextWildCard.WEB_LINK_URL, card.param);
				SetWildCard(TextWildCard.LINKNEWS_TEAM_ID, card.paramId.ToString());
                param = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MAIN_NEWS_LINK);

			}
			else if (card.paramType >= 4)
			{
				// Types 4 and above carry the value scaled by 1000, so "333" becomes 0.333. Types
				// 4 and 5 format as batting, 6 as pitcher defense and 7 as win rate; higher types
				// return the raw string.
				float score = float.Parse(card.param) / 1000f;

				if (card.paramType == 4 || card.paramType == 5)
				{
					param = GameScoreUtility.FixBatting(score);
				}
				else if (card.paramType == 6)
				{
					param = GameScoreUtility.FixPitcherDefense(score, true);
				}
				else if (card.paramType == 7)
				{
					param = GameScoreUtility.FixWinRate(score);
				}
			}

			return param;
		}

		/* ラベル表示範囲外チェックとマーキー表示 */
		private void TextCountCheck()
		{
			// 文字列長いと場合はマーキー表示に切り替え
			if (lbl.printedSize.x > LabelSizeX)
			{
				// 文字スクロール幅を数字分制限するものなので、文字列の長さに比較して設定する
				marquee.SpaceCharacters = (int)(marquee.Widgets.Panel.GetViewSize().x / lbl.fontSize * 2.0f);
				// SpaceCharacters above is twice the number of font-size-wide characters that fit
				// the view. For example, a 660-wide view at font size 22 gives 660 / 22 * 2 = 60.
				marquee.SetText(lbl.text, false, true);
				marquee.gameObject.SetActive(true);

				// Stopping before starting makes the scroll begin from the start for the newly set
				// text.
				marquee.StopMarquee();
				marquee.StartMarquee();

				lbl.gameObject.SetActive(false);
				// The link component is pointed at whichever label is visible, here the marquee
				// label, and at lbl in the else branch.
				linqLabel.lbl = marqueeLbl;

			}
			else
			{
				// A recycled row that showed a long text goes back to the plain label.
				marquee.gameObject.SetActive(false);
				lbl.gameObject.SetActive(true);
				linqLabel.lbl = lbl;
			}
		}

		/* リンク処理 */
		void LinqAction(string str)
		{
			linqAct(newsInfo);
		}

		/* リンクボタン */
		private void OnLinqClick()
		{
			// SE
			SeHandler.Instance.Play((int)Zentenix.Audio.SystemSeNameIndex.UI_DECIDE);

			// リンクの処理実行
			PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.PennantNewsLinq).With(new MainMenuCue.NewsLinqParam() { newsInfo = newsInfo, newsType = newsType }));
			// Enforce rows only post the cue. The owner's action, which in NewsPanel closes the
			// panel, runs just for News rows.
			if (newsType == MainMenuCue.NewsType.News)
			{
				linqAct(newsInfo);
			}
		}
		/* ニュースで遷移できる部分 */
		public enum NewsTypeId
		{
			None,
			Reague,		// 優勝リーグ
			TeamId,		// チームID
			PlayerCard,	// 選手カード
			Batting,	// 打率
			OnBase,		// 出塁率
			GuardRate,	// 防御率
			WinRate,	// 勝率
		}
	}
}
