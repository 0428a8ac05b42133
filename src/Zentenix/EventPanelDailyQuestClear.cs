/*
 * Fills a daily-quest-clear event panel. Action runs the base handler first, then reads the
 * Receiver's QuestInfo. It looks up the daily quest spec by quest id for the title label, sets the
 * NUM_1 wildcard to achievementMax and writes the present text into the yp label.
 */
using System;
using UnityEngine;
using Zentenix;
using Zentenix.Event;
using Zentenix.ProtocolService.Param;
using Zentenix.Quest;
namespace Zentenix
{
	public class EventPanelDailyQuestClear : EventPanel
	{
		//--------------------------------------------------
		// フィールド変数
		//--------------------------------------------------
		public UILabel title;
		public UILabel yp;


		//--------------------------------------------------
		// 外部からコールされる関数群
		//--------------------------------------------------
		/// <summary>
		/// EventPanelDailyQuestClear.Receiver クラスのインスタンスを渡すこと
		/// </summary>
		/// <param name="obj"></param>
		override public void Action(object obj)
		{
			base.Action(obj);
			// A null obj casts to null and returns early, but an object of any other type makes
			// this cast throw.
			Receiver receiver = (Receiver)obj;
			if (receiver == null)
			{
				return;
			}

			QuestDailySpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestDailySpec(receiver.info.questId);

			// クリア数は、常に最大数を入れる
			SetWildCard(TextWildCard.NUM_1, receiver.info.achievementMax.ToString());

			string questTitle = GetText(spec.QuestTitle);
			title.text = questTitle;

			yp.text = QuestDefines.GetQuestPresentText(receiver.info.presents);
		}



		//--------------------------------------------------
		/// <summary>
		/// Receiver クラス定義
		/// </summary>
		public class Receiver
		{
			public Event.SourceType type;                   // センダー
			public QuestInfo info;               // パラメータ
		}
	}
}
