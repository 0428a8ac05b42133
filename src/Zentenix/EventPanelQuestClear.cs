/*
 * Fills a quest-clear event panel from whichever receiver object the caller passes to Action,
 * which picks a setup method by the receiver's runtime type. All-clear receivers go to a rookie or
 * daily-complete setup depending on their quest type. Single clears go to a title-and-reward
 * setup, pennant receivers to a row of instantiated icons, and multi receivers to a summary of
 * several cleared achievement quests. Several setups set TextManager wildcards right before
 * fetching the text that uses them, so that order must be kept.
 */
using Zentenix.Define;
using Zentenix.Event;
using Zentenix.ProtocolService.Param;
using Zentenix.Quest;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Panel whose inspector-assigned labels, sprites and objects are filled by one of the private
	/// setup methods chosen in Action.
	/// </summary>
	public class EventPanelQuestClear : EventPanel
	{
		// キャプションのターゲットラベルのオブジェクトパス
		private readonly string DAILY_QUEST_CLEAR_LABEL_PATH = "EventWindow/Panel/Caption/Label/Label_YP";

		// キャプションのアイコンオブジェクトのパス
		private readonly string DAILY_QUEST_CLEAR_ICON_PATH = "EventWindow/Panel/Caption/Label/Icon";

		/// <summary>
		/// クエストクリアパネルのポリュウム
		/// </summary>
		public UILabel title;
		/// <summary>
		/// Reward label used by the single-clear and rookie all-clear setups.
		/// </summary>
		public UILabel yp;
		/// <summary>
		/// Its sprite name is replaced with the achievement category icon for achievement clears.
		/// </summary>
		public UISprite emblem;
		/// <summary>
		/// Each container gets one pennant icon built from infoList at the same position, so
		/// infoList needs at least as many entries as there are containers.
		/// </summary>
		public GameObject[] pennantIconSetArea;
		/// <summary>
		/// Prefab instantiated under each pennant container.
		/// </summary>
		public GameObject pennantIcon;
		/// <summary>
		/// Hidden by the multi summary, which shows achieveObjMulti instead.
		/// </summary>
		public GameObject achieveObj;
		public GameObject achieveObjMulti;
		public AchieveMultiCollection achieve;

		// 勲章表示
		private readonly Dictionary<Zentenix.Quest.AchieveType, string> getAchieveCategorySprite =
			new Dictionary<AchieveType, string>()
			{
				{ AchieveType.Result, "Icon_Result" },
				{ AchieveType.HomeTown, "Icon_Hometown" },
				{ AchieveType.Alubum, "Icon_Album" },
				{ AchieveType.Another, "Icon_Other" }
			};

		/// <summary>
		/// まとめパネル
		/// </summary>
		[Serializable]
		public class AchieveMultiCollection
		{
			public UILabel title;
			public UILabel yp;
			
			// クリア済の達成クエストの数
			public UILabel clearNum;
		}

		/// <summary>
		/// 全クリア系パネル用のレシーバー
		/// </summary>
		public class AllClearReceiver
		{
			/// <summary>
			/// Only ROOKIE and DAILY_COMPLETE lead to a setup; any other type leaves the panel
			/// untouched.
			/// </summary>
			public CommonDefine.QuestType type = CommonDefine.QuestType.ROOKIE;
			/// <summary>
			/// Rookie uses only the count; daily uses the id, type and count.
			/// </summary>
			public QuestPresentInfo presentInfo;
		}

		/// <summary>
		/// クエストクリア系パネル用のレシーバー
		/// </summary>
		public class QuestClearReceiver
		{
			/// <summary>
			/// Types other than RookieQuest and AchievementsQuest leave the title empty.
			/// </summary>
			public QuestEventType questType;
			public QuestInfo info;
		}
		/// <summary>
		/// 勲章クエストパネル用のレシーバー
		/// </summary>
		public class PennantReceiver
		{
			/// <summary>
			/// The same flag is passed to every pennant icon.
			/// </summary>
			public bool clear;
			public List<QuestInfo> infoList;
		}
		/// <summary>
		/// 達成クエストのクリア最終パネル用のレシーバー
		/// </summary>
		public class AchieveClearMultiReceiver
		{
			/// <summary>
			/// Unfiltered; only entries with clear == 1 are summarized.
			/// </summary>
			public List<QuestInfo> infoList;
		}

		void OnDestroy()
		{
			pennantIcon = null;
		}

		/// <summary>
		/// 呼び出し元からの初期化
		/// </summary>
		/// <param name="obj"> パネルで使用するレシーバーを指定 </param>
		public override void Action( System.Object obj )
		{
			// The base handling runs first for every receiver type.
			base.Action( obj );

			// AllClearReceiverのとき
			if( obj is AllClearReceiver )
			{
				AllClearReceiver receiver = (AllClearReceiver)obj;
				if( receiver == null )
					return;
					
				if( receiver.type == CommonDefine.QuestType.ROOKIE )
				{
					RookieAllClearPanelSet( receiver );
				}else if( receiver.type == CommonDefine.QuestType.DAILY_COMPLETE ){
					SetDailyAllClearPanel( receiver );
				}
			}
			else if( obj is QuestClearReceiver )
			{
				QuestClearReceiver receiver = (QuestClearReceiver)obj;
				if( receiver == null )
					return;

				QuestClearPanelSet( receiver );
			}
			else if( obj is PennantReceiver )
			{
				PennantReceiver receiver = (PennantReceiver)obj;

				PennantQuestPanelSet( receiver );
			}
			else if( obj is AchieveClearMultiReceiver )
			{
				AchieveClearMultiReceiver receiver = (AchieveClearMultiReceiver)obj;

				AchieveClearMultiSet( receiver );
			}
		}

		/// <summary>
		/// 達成クエスト10件以上クリアの時の情報のセット
		/// </summary>
		/// <param name="obj"></param>
		private void AchieveClearMultiSet(AchieveClearMultiReceiver obj)
		{
			// Modelから初期化
			achieveObj.SetActive(false);
			achieveObjMulti.SetActive(true);

			// At least one entry must be cleared, since First below throws on an empty list.
			List<QuestInfo> clearInfo = obj.infoList.Where( e => e.clear == 1 ).ToList();

			// The cleared quest with the lowest questId supplies title, level and emblem; ids 12,
			// 5 and 9 pick 5.
			QuestInfo first = clearInfo.OrderBy(e => e.questId).First();

			// まとめてクエストの10件をクリアした時のYPの合計
			int totalYP = 0;
			foreach( var e in clearInfo )
			{
				// Only YP-type presents count: two quests giving YP 100 and 50 plus an item reward
				// total 150.
				totalYP += e.presents.Where( p =>  p.presentType == (int)CommonDefine.PresentType.YP ).Select( p => p.presentCount ).Sum();
			}

			// 多言語化対応
			string yp = TextManager.GetGameParamterText( TextManager.GameParameterType.YP, totalYP );
			// The wildcard must be set before GetText so the template picks up the formatted YP.
			MonoBehaviourSingleton<TextManager>.Instance.SetWildCard( TextWildCard.GET_YP, yp );
			achieve.yp.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_GET_YP_WC ); 

			// クエストID順で1位のものをピックアップ
			QuestAchievementsSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestAchievementsSpec( first.questId );
			string achieveName = GetText( spec.QuestTitle );

			// 多言語化対応
			achieve.title.text = achieveName + " "  + MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_PARAMETER_LEVEL ) + first.questLv;
			// The spec's category number is cast to AchieveType; a category with no dictionary
			// entry throws KeyNotFoundException.
			emblem.spriteName = getAchieveCategorySprite[(AchieveType)spec.QuestCategory];

			// 多言語化対応
			MonoBehaviourSingleton<TextManager>.Instance.SetWildCard( TextWildCard.CLEAR_NUM, clearInfo.Count.ToString() );
			// The count shown is the number of cleared entries, not the size of infoList.
			achieve.clearNum.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.QUEST_CLEAR_WC );
		}


		/// <summary>
		/// 勲章クエストのパネルのセット
		/// </summary>
		/// <param name="receiver">受信データ</param>
		private void PennantQuestPanelSet(PennantReceiver receiver)
		{
			int index = 0;
			foreach( var w in pennantIconSetArea )
			{
				// Existing children are destroyed first so that repeated calls do not stack icons.
				for (int i = 0, max = w.transform.childCount; i < max; i++)
				{
					Transform child = w.transform.GetChild(i);
					UnityEngine.Object.Destroy(child.gameObject);
				}
				
				// Instantiates the prefab under the container and passes it the shared clear flag
				// and the matching info.
				GameObject setObj = NGUITools.AddChild( w, pennantIcon );
				setObj.GetComponent<QuestEventPennantIconSet>().IconSet( receiver.clear, receiver.infoList[index] ); 
				index++;
			}
		}


		/// <summary>
		/// 通常クエストのクリア時の情報のセット
		/// </summary>
		/// <param name="receiver"></param>
		private void QuestClearPanelSet(QuestClearReceiver receiver)
		{
			// Modelから初期化
			string questTitle = string.Empty;
			
			// スペックから必要な情報を引っ張る
			SetWildCard( TextWildCard.QUEST_MAX_NUM, receiver.info.achievementMax.ToString() );
			
			// Rookie titles are the bare spec title; achievement titles append a space, the level
			// label and questLv, and also switch the emblem.
			switch( receiver.questType )
			{
				// ルーキークエスト
				case QuestEventType.RookieQuest:
					QuestRookieSpec rookie = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestRookieSpec( receiver.info.questId );
					questTitle = GetText( rookie.QuestTitle );
					break;

				// 通常クエスト 達成クエスト
				case QuestEventType.AchievementsQuest:
					QuestAchievementsSpec achieve = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestAchievementsSpec( receiver.info.questId );
					questTitle = GetText( achieve.QuestTitle );

					questTitle += " " + MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_PARAMETER_LEVEL ) + receiver.info.questLv;
					emblem.spriteName = getAchieveCategorySprite[(AchieveType)achieve.QuestCategory];
					break;
			}

			// 文字列生成
			yp.text = QuestDefines.GetQuestPresentText( receiver.info.presents );
				
			// パネルセット
			title.text = questTitle;
		}

		/// <summary>
		/// ルーキーまとめて完了パネルのセット
		/// </summary>
		/// <param name="receiver">受信データ</param>
		private void RookieAllClearPanelSet(AllClearReceiver receiver)
		{
			// Shows the present count followed by the YP unit text, with no wildcard involved.
			QuestPresentInfo presentInfo = receiver.presentInfo;

			// 文字列生成
			yp.text = presentInfo.presentCount.ToString() + MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_PARAMETER_YP ); ; // 多言語化
		}


		// キャプションのパネルに情報をセットする
		private void SetDailyAllClearPanel( AllClearReceiver receiver )
		{
			
			// Writes the reward sentence and the icon into caption children found by path; each
			// step is skipped when its child is absent.
			QuestPresentInfo presentInfo = receiver.presentInfo;

			// ラベルコンポーネントを探す
			GameObject targetObj = gameObject.FindChildPath( DAILY_QUEST_CLEAR_LABEL_PATH );
			
			if( targetObj != null )
			{
				// ラベルにセットする
				var label = targetObj.GetComponent<UILabel>();
				if( label != null )
				{
					// テキストファイルフォーマット 「XXXX」の完了報酬
					string itemName = QuestDailyTopWindow.GetPresentName( presentInfo.presentId , presentInfo.presentId , presentInfo.presentType );
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard( TextWildCard.QUEST_ITEM_NAME , itemName );
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard( TextWildCard.ITEM_NUM , presentInfo.presentCount.ToString() );
					// The item name and count wildcards are set just before so the template is
					// filled with them.
					label.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.QUEST_DAILY_COMPLETE_REWARD );
				}
			}

			GameObject targetIconObj = gameObject.FindChildPath( DAILY_QUEST_CLEAR_ICON_PATH );
			if( targetIconObj != null )
			{
				// アイコンにセットする
				UISprite icon = targetIconObj.GetComponent<UISprite>();
				// The icon name comes from the present type and id.
				icon.spriteName = QuestDailyTopWindow.GetItemImageName( (CommonDefine.PresentType)presentInfo.presentType , presentInfo.presentId );
			}


		}
	}
}
