/*
 * Drives a panel with three boost-ticket rows (material, medal and YP doubling), each a nested
 * TicketCaption bound to widgets found under a fixed scene path. Start builds the rows, wires each
 * row's use buttons to a callback that reads the row's running countdown and opens either an error
 * result or the shared confirmation component for that ticket type. SetWindow fills all rows from
 * the server's ticket list, stores each maximum effect time, and passes counts, costs and effect
 * minutes to the confirmation component. UpdateWindow refreshes one row afterwards. Both rely on
 * Start having created the captions and the confirmation component first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class ExciteMatchTwiceTicketPanel : MonoBehaviourExtends
	{
		//素材2倍		
		private TicketCaption SkillTwiceCaption;

		//メダル2倍
		private TicketCaption MedalTwiceCaption;
		
		//YP2倍
		private TicketCaption YpTwiceCaption;

		//閉じるボタン
		private UIButton CloseButton;

		//チケット使用ウィンドウ
		private ExciteMatchTwiceTicketCaption TwiceCaption;

		//スキル倍率効果時間最大値
		private int skillMaxSeconds = 3600;

		//メダル倍率効果時間最大値
		private int medalMaxSeconds = 3600;

		//YP倍率効果時間最大値
		private int ypMaxSeconds = 3600;


		// Use this for initialization
		void Start()
		{
			//Skill倍率用

			SkillTwiceCaption = new TicketCaption();

			// If this node is missing, the caption object still exists but has no widgets bound
			// and no click callback.
			GameObject SkillTwiceNode = GameObject.Find("Panel_Double_Ticket/Ticket_Material_Double");

			if (SkillTwiceNode != null)
			{
				SkillTwiceCaption.SetObject(SkillTwiceNode);
				SkillTwiceCaption.SetImage("UIparts_ticket_material_double");
				// The callback runs at click time, so it reads skillMaxSeconds as last set by
				// SetWindow, not the 3600 default, once server data has arrived.
				SkillTwiceCaption.SetCallBack(() =>
				{
					// Remaining time comes from the row's countdown timer and is zero when no
					// timer runs or it has elapsed.
					TimeSpan nowTime = SkillTwiceCaption.GetRemainTimeSpan();
					// Uses >=, so with a maximum of 3600 a remaining time of exactly 3600 seconds
					// already shows the error; the medal and YP rows below use >.
					if ((int)nowTime.TotalSeconds >= skillMaxSeconds)
					{
						//倍率最大効果時間を超えていた場合
						OpenErrorWindow(nowTime, (int)Define.CommonDefine.ExciteMatchTicketType.BUST_SKILL);
					}
					else
					{
						// Fractional seconds are truncated by the int cast before the use window
						// is shown.
						TwiceCaption.OpenSkillWindow((int)nowTime.TotalSeconds);
						System.Action action = () =>
						{
							CloseWindow();
						};
						// The lambda hides this whole panel; the confirmation component decides
						// when to invoke it.
						TwiceCaption.OpenWindow(action);
					}
				});
			}

			//メダル倍率用

			MedalTwiceCaption = new TicketCaption();

			GameObject MedalTwiceNode = GameObject.Find("Panel_Double_Ticket/Ticket_Medal_Double");

			if (MedalTwiceNode != null)
			{
				MedalTwiceCaption.SetObject(MedalTwiceNode);
				MedalTwiceCaption.SetImage("UIparts_ticket_medal_double");
				MedalTwiceCaption.SetCallBack(() =>
				{
					TimeSpan nowTime = MedalTwiceCaption.GetRemainTimeSpan();
					// Strictly greater, so a remaining time equal to the maximum still opens the
					// use window.
					if ((int)nowTime.TotalSeconds > medalMaxSeconds)
					{
						//倍率最大効果時間を超えていた場合
						OpenErrorWindow(nowTime, (int)Define.CommonDefine.ExciteMatchTicketType.BUST_MEDAL);
					}
					else
					{
						TwiceCaption.OpenMedalWindow((int)nowTime.TotalSeconds);
						System.Action action = () =>
						{
							CloseWindow();
						};
						TwiceCaption.OpenWindow(action);
					}
				});
			}

			//Yp倍率用

			YpTwiceCaption = new TicketCaption();

			GameObject YpTwiceNode = GameObject.Find("Panel_Double_Ticket/Ticket_YP_Double");

			if (YpTwiceNode != null)
			{
				YpTwiceCaption.SetObject(YpTwiceNode);
				YpTwiceCaption.SetImage("UIparts_ticket_YP_double");
				YpTwiceCaption.SetCallBack(() =>
				{
					TimeSpan nowTime = YpTwiceCaption.GetRemainTimeSpan();
					// Strictly greater, as for the medal row.
					if ((int)nowTime.TotalSeconds > ypMaxSeconds)
					{
						//倍率最大効果時間を超えていた場合
						OpenErrorWindow(nowTime, (int)Define.CommonDefine.ExciteMatchTicketType.BUST_POINT);
					}
					else
					{
						TwiceCaption.OpenYpWindow((int)nowTime.TotalSeconds);
						System.Action action = () =>
						{
							CloseWindow();
						};
						TwiceCaption.OpenWindow(action);
					}
				});
			}

			//閉じるボタン

			GameObject closeNode = GameObject.Find("Panel_Double_Ticket/Button_Close");
			// Without this node the panel has no close button handler and can only be hidden
			// through the use window's action.
			if (closeNode != null)
			{
				CloseButton = closeNode.GetComponent<UIButton>();
				EventDelegate.Add(CloseButton.onClick, OnClickCloseButton);
			}

			//倍率確認画面

			GameObject helpNode = GameObject.Find("Panel_Common_Double_Ticket_Use");
			// The confirmation component is added at runtime to a separate scene node and shared
			// by all three rows; the row callbacks only touch it when clicked, after Start has
			// finished.
			TwiceCaption = helpNode.AddComponent<ExciteMatchTwiceTicketCaption>();
		}

		// Update is called once per frame
		void Update()
		{
		}

		//ウィンドウを出す
		public void OpenWindow()
		{
			// Only tweens in the TicketSituationOpen group are played; each is reset first so
			// reopening replays the animation from its start.
			UITweener[] tweenArray = GetComponents<UITweener>();
			foreach (UITweener tween in tweenArray)
			{
				if (tween.tweenGroup != (int)PanelTweenGroup.TicketSituationOpen)
				{
					continue;
				}

				tween.ResetToBeginning();
				tween.PlayForward();
			}

			SeHandler.Play((int)SoundDefine.SE_ID.OPEN_WINDOW);
		}

		//ウィンドウを閉じる
		private void CloseWindow()
		{
			
			//トランジション終了
			UITweener[] tweenArray = GetComponents<UITweener>();
			foreach (UITweener tween in tweenArray)
			{
				// Closing plays the separate TicketSituationClose group the same way, with no
				// sound here; the close button adds its own.
				if (tween.tweenGroup != (int)PanelTweenGroup.TicketSituationClose)
				{
					continue;
				}

				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}

		//倍率2倍使用時セット
		public void OpenResultWindow(TimeSpan span, int type)
		{
			// The final false marks a successful use; OpenErrorWindow passes true for the
			// over-maximum case.
			TwiceCaption.OpenResultWindow(span, type, false);

		}

		//倍率2倍最大最大効果時間を超えていた時セット
		public void OpenErrorWindow(TimeSpan span, int type)
		{
			TwiceCaption.OpenResultWindow(span, type, true);
		}

		//閉じるボタンが押されたとき
		void OnClickCloseButton()
		{
			SeHandler.Play((int)SoundDefine.SE_ID.CLOSE_WINDOW);
			CloseWindow();
		}

		//倍率情報が送られてきたときの処理
		public void SetWindow(List<ProtocolService.Param.ExciteMatchBoostTicketInfo> infoList)
		{
			// A null list is treated as empty: no row is touched and the defaults below apply
			// (count 0, cost 1, effect 10, maximum 3600/60 = 60).
			if (infoList == null)
			{
				infoList = new List<ProtocolService.Param.ExciteMatchBoostTicketInfo>();
			}

			ProtocolService.Param.ExciteMatchBoostTicketInfo skillInfo = infoList.Find(x => x.type == (int)Define.CommonDefine.ExciteMatchTicketType.BUST_SKILL);
			if (skillInfo != null)
			{
				// The maximum is stored before the row is filled so later clicks compare against
				// the server value.
				skillMaxSeconds = skillInfo.maxEffectSec;
				SkillTwiceCaption.SetWindow(skillInfo,
					TextId.TICKET_MATERIAL_DOUBLE_NUM, TextWildCard.TICKET_COUNT, TextId.EXCITE_USE_DOUBLE_TICKET_MATERIAL_DESCRIPTION, TextWildCard.TIME);
				SkillTwiceCaption.SetCountDown(TimeSpan.FromSeconds(skillInfo.remaingBoostSec),
					TextId.EXCITE_GET_MATERIAL_DOUBLE_TIME_LEFT, TextWildCard.TIME_LEFT);
			}

			ProtocolService.Param.ExciteMatchBoostTicketInfo medalInfo = infoList.Find(x => x.type == (int)Define.CommonDefine.ExciteMatchTicketType.BUST_MEDAL);
			if (medalInfo != null)
			{
				medalMaxSeconds = medalInfo.maxEffectSec;
				MedalTwiceCaption.SetWindow(medalInfo,
					TextId.TICKET_MEDAL_DOUBLE_NUM, TextWildCard.TICKET_MEDAL_COUNT, TextId.EXCITE_USE_DOUBLE_TICKET_MEDAL_DESCRIPTION, TextWildCard.MEDAL_TIME);
				MedalTwiceCaption.SetCountDown(TimeSpan.FromSeconds(medalInfo.remaingBoostSec),
					TextId.EXCITE_GET_MEDAL_DOUBLE_TIME_LEFT, TextWildCard.MEDAL_TIME_LEFT);
			}


			ProtocolService.Param.ExciteMatchBoostTicketInfo ypInfo = infoList.Find(x => x.type == (int)Define.CommonDefine.ExciteMatchTicketType.BUST_POINT);
			if (ypInfo != null)
			{
				ypMaxSeconds = ypInfo.maxEffectSec;
				YpTwiceCaption.SetWindow(ypInfo,
					TextId.TICKET_YP_DOUBLE_NUM, TextWildCard.TICKET_YP_COUNT, TextId.EXCITE_USE_DOUBLE_TICKET_YP_DESCRIPTION, TextWildCard.YP_TIME);
				YpTwiceCaption.SetCountDown(TimeSpan.FromSeconds(ypInfo.remaingBoostSec),
					TextId.EXCITE_GET_YP_DOUBLE_TIME_LEFT, TextWildCard.YP_TIME_LEFT);
			}


			// A missing ticket type reports zero owned tickets.
			int skillCount = skillInfo != null ? skillInfo.itemInfo.itemNum : 0;
			int medalCount = medalInfo != null ? medalInfo.itemInfo.itemNum : 0;
			int ypCount = ypInfo != null ? ypInfo.itemInfo.itemNum : 0;

			// A missing entry and a zero cost both become 1.
			int skillRequireSC = (skillInfo != null) && (skillInfo.requireSC != 0) ? skillInfo.requireSC : 1;
			int medalRequireSC = (medalInfo != null) && (medalInfo.requireSC != 0) ? medalInfo.requireSC : 1;
			int pointRequireSC = (ypInfo != null) && (ypInfo.requireSC != 0) ? ypInfo.requireSC : 1;

			TwiceCaption.SetItemCount(skillCount, medalCount, ypCount,
										MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm, skillRequireSC, medalRequireSC, pointRequireSC);



			// Despite the names, these are minutes: effectSec 1800 gives 30 and 90 gives 1 through
			// integer division; a missing entry gives 10.
			int skillEffectSeconds = skillInfo != null ? skillInfo.effectSec / 60 : 10;
			int medalEffectSeconds = medalInfo != null ? medalInfo.effectSec / 60 : 10;
			int ypEffectSeconds = ypInfo != null ? ypInfo.effectSec / 60 : 10;
			// Maximums are likewise converted to minutes, e.g. 3600 seconds becomes 60.
			TwiceCaption.SetEffectTimeValue(skillEffectSeconds, skillMaxSeconds / 60,
									medalEffectSeconds, medalMaxSeconds / 60,
									ypEffectSeconds, ypMaxSeconds / 60);


		}

		/// <summary>
		/// Refreshes a single row after a change; it does not update the stored maximum seconds,
		/// and info must be non-null.
		/// </summary>
		public void UpdateWindow(ProtocolService.Param.ExciteMatchBoostTicketInfo info, int type)
		{

			// An unrecognised type changes no row but still reaches the item count update below.
			switch ((Define.CommonDefine.ExciteMatchTicketType)type)
			{
				case Define.CommonDefine.ExciteMatchTicketType.BUST_SKILL:
					SkillTwiceCaption.SetWindow(info,
					TextId.TICKET_MATERIAL_DOUBLE_NUM, TextWildCard.TICKET_COUNT, TextId.EXCITE_USE_DOUBLE_TICKET_MATERIAL_DESCRIPTION, TextWildCard.TIME);
					SkillTwiceCaption.SetCountDown(TimeSpan.FromSeconds(info.remaingBoostSec),
						TextId.EXCITE_GET_MATERIAL_DOUBLE_TIME_LEFT, TextWildCard.TIME_LEFT);
					break;

				case Define.CommonDefine.ExciteMatchTicketType.BUST_MEDAL:
					MedalTwiceCaption.SetWindow(info,
					TextId.TICKET_MEDAL_DOUBLE_NUM, TextWildCard.TICKET_MEDAL_COUNT, TextId.EXCITE_USE_DOUBLE_TICKET_MEDAL_DESCRIPTION, TextWildCard.MEDAL_TIME);
					MedalTwiceCaption.SetCountDown(TimeSpan.FromSeconds(info.remaingBoostSec),
						TextId.EXCITE_GET_MEDAL_DOUBLE_TIME_LEFT, TextWildCard.MEDAL_TIME_LEFT);
					break;

				case Define.CommonDefine.ExciteMatchTicketType.BUST_POINT:
					YpTwiceCaption.SetWindow(info,
					TextId.TICKET_YP_DOUBLE_NUM, TextWildCard.TICKET_YP_COUNT, TextId.EXCITE_USE_DOUBLE_TICKET_YP_DESCRIPTION, TextWildCard.YP_TIME);
					YpTwiceCaption.SetCountDown(TimeSpan.FromSeconds(info.remaingBoostSec),
						TextId.EXCITE_GET_YP_DOUBLE_TIME_LEFT, TextWildCard.YP_TIME_LEFT);
					break;
			}

			// The server-supplied type is passed through so the confirmation component can update
			// the matching count.
			TwiceCaption.UpdateItemCount(info.itemInfo.itemNum, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm, type);

		}

		/// <summary>
		/// Holds the widgets of one ticket row and the countdown shown on it; SetObject must run
		/// before the other members, which dereference the bound widgets.
		/// </summary>
		private class TicketCaption
		{
			public GameObject CaptionObject;

			public UILabel TitleLabel;

			//Set_Caption/Set_Count/Label_Count
			public UILabel CountLabel;

			//Set_Caption/Label_Explanation
			public UILabel CaptionLabel;

			//Set_Caption/Set_Time/Label_Time
			public UILabel TimeLabel;

			public UIButton UseTicketButton;

			public UIButton UseStoneButton;

			//オブジェクトをセットする
			public void SetObject(GameObject parent)
			{

				if (parent == null)
				{
					//パネルが見つからなかったらぬける
					return;
				}

				CaptionObject = parent;

				// Each child is looked up by name under the row; a missing child leaves its field
				// null.
				GameObject node = parent.FindChild("Label_Set_Caption");
				if (node != null)
				{
					TitleLabel = node.GetComponent<UILabel>();
				}

				node = parent.FindChild("Label_Count");
				if (node != null)
				{
					CountLabel = node.GetComponent<UILabel>();
				}

				node = parent.FindChild("Label_Explanation");
				if (node != null)
				{
					CaptionLabel = node.GetComponent<UILabel>();
				}

				node = parent.FindChild("Label_Time");
				if (node != null)
				{
					TimeLabel = node.GetComponent<UILabel>();
				}

				node = parent.FindChild("Button_Ticket_Use");
				if (node != null)
				{
					UseTicketButton = node.GetComponent<UIButton>();
				}

				node = parent.FindChild("Button_Tsukutama_Use");
				if (node != null)
				{
					UseStoneButton = node.GetComponent<UIButton>();
				}

			}

			//情報をセットする
			public void SetWindow(ProtocolService.Param.ExciteMatchBoostTicketInfo info,
				string item_count_text_id,
				TextWildCard item_count_wild,
				string time_text_id,
				TextWildCard time_wild)
			{

				//ボタンの外見設定
				NGUITools.SetActive(UseTicketButton.gameObject, info.itemInfo.itemNum > 0);
				// Exactly one of the two buttons is visible: the ticket button when at least one
				// ticket is owned, otherwise the stone button.
				NGUITools.SetActive(UseStoneButton.gameObject, info.itemInfo.itemNum <= 0);


				//テキストを変更
				int effectTimeMin = info.effectSec / Define.CommonDefine.SECOND_TO_MINUTE;

				// The count text has its wild card replaced by the owned ticket count.
				CountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(item_count_text_id,
					new Dictionary<TextWildCard, string>(){
						{item_count_wild, info.itemInfo.itemNum.ToString()}
				});

				// The description shows the effect time in minutes, computed from effectSec with
				// SECOND_TO_MINUTE.
				CaptionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(time_text_id,
					new Dictionary<TextWildCard, string>(){
						{time_wild, effectTimeMin.ToString()}
				});
			}

			//ボタン設定
			public void SetCallBack(System.Action openAction)
			{
				// Both buttons play the same sound and then run the same action, so the row
				// callback decides between the error and use windows.
				EventDelegate.Add(
					UseTicketButton.onClick,
					() =>
					{
						SeHandler.Play((int)SoundDefine.SE_ID.DECIDE_WINDOW);
						openAction();
					});

				EventDelegate.Add(
					UseStoneButton.onClick,
					() =>
					{
						SeHandler.Play((int)SoundDefine.SE_ID.DECIDE_WINDOW);
						openAction();
					});
			}

			public void SetCountDown(TimeSpan span, string time_Text_Id, TextWildCard time_Wild_Card)
			{
				// The localisation component is disabled before the timer starts writing the
				// label.
				if(TimeLabel.GetComponent<UILocalizeCustom>() != null)
                {
					TimeLabel.GetComponent<UILocalizeCustom>().enabled = false;
                }
				
				// The timer is added on first use and reused on later refreshes, so repeated calls
				// do not stack timers.
				CountDownTimer timer = TimeLabel.GetComponent<CountDownTimer>();
				if (timer == null)
				{
					timer = TimeLabel.gameObject.AddComponent<CountDownTimer>();
					timer.labelCountDown = TimeLabel;
				}

				// Zero or negative time, e.g. remaingBoostSec 0, stops the timer and blanks the
				// label instead of starting a countdown.
				if (span.TotalSeconds <= 0)
				{
					timer.Clear();
					TimeLabel.text = string.Empty;
					return;
				}

				timer.SetCountDownWildCard(time_Text_Id, time_Wild_Card);
				// The span is passed as text; 1800 seconds formats as 00:30:00.
				timer.SetEndTime(span.ToString(), false, true, true);
				// When the countdown ends the label is blanked, matching the zero-time case above.
				timer.SetFinishCallback(() =>
				{
					TimeLabel.text = string.Empty;
				});
			}

			//残り時間をtimespanの形で返す
			public TimeSpan GetRemainTimeSpan()
			{
				CountDownTimer timer = TimeLabel.GetComponent<CountDownTimer>();
				// A missing or elapsed timer yields zero, which is always below a positive maximum
				// and so opens the use window.
				if (timer == null || timer.GetTimeSpan().TotalSeconds <= 0)
				{
					return TimeSpan.FromSeconds(0);
				}

				return timer.GetTimeSpan();
			}

			//Iconスプライトを載せる
			public void SetImage(string spriteName)
			{
				// Does nothing unless SetObject bound a row object with an Item child carrying a
				// sprite.
				if (CaptionObject != null)
				{
					GameObject childNode = CaptionObject.FindChild("Item");
					if (childNode != null)
					{
						UISprite sprite = childNode.GetComponent<UISprite>();
						if (sprite != null)
						{
							ItemImageUtility.SetSprite(sprite, spriteName);
						}
					}
				}
			}
		}
	}



}
