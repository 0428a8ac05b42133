/*
 * Shows a confirmation popup for three doubling boosts (skill, medal and YP), chooses which
 * caption panel of the popup is visible, and posts a UseTwiceTicket cue when the player confirms.
 * Start builds twelve caption wrappers from child objects and wires their buttons. Callers feed
 * ticket counts, the stone balance, stone costs and effect minutes through SetItemCount,
 * UpdateItemCount and SetEffectTimeValue, then call OpenSkillWindow, OpenMedalWindow, OpenYpWindow
 * or OpenResultWindow. These refresh the caption text, switch to one panel with SetCaption and
 * play tweens. Start must have run before any Open method, because the caption fields are only
 * assigned there.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Zentenix
{
	public class ExciteMatchTwiceTicketCaption : MonoBehaviourExtends
	{
		public enum TicketType
		{
			None ,
			Skill,
			Medal,
			Yp,
		}

		/// <summary>
		/// Stones needed to start each boost without a ticket; SetItemCount overwrites these
		/// defaults of 1.
		/// </summary>
		int needSkillStoneNum = 1;
		int needMedalStoneNum = 1;
		int needYpStoneNum = 1;

		/// <summary>
		/// Minutes one use adds, filled into the caption text; SetEffectTimeValue overwrites these
		/// defaults.
		/// </summary>
		int skillEffectMinutes = 10;
		int medalEffectMinutes = 10;
		int ypEffectMinutes = 10;

		/// <summary>
		/// Upper limit in minutes, filled into both the use captions and the result text.
		/// </summary>
		int skillEffectMaxMinutes = 60;
		int medalEffectMaxMinutes = 60;
		int ypEffectMaxMinutes = 60;

		/// <summary>
		/// The last type opened, kept so that a successful purchase can reopen the same type's
		/// popup.
		/// </summary>
		Define.CommonDefine.ExciteMatchTicketType currentType = Define.CommonDefine.ExciteMatchTicketType.SkillOpportunity;


		/// <summary>
		/// Each type has four panels: one to use a ticket, one to pay stones, one to buy stones
		/// when too few are held, and one for the result.
		/// </summary>
		UseCaption SkillTwiceUseCaption;
		UseCaption SkillTwiceUseStoneCaption;
		UseCaption SkillTwiceBuyStoneCaption;
		ResultCaption SkillTwiceResultCaption;

		UseCaption MedalTwiceUseCaption;
		UseCaption MedalTwiceUseStoneCaption;
		UseCaption MedalTwiceBuyStoneCaption;
		ResultCaption MedalTwiceResultCaption;
		
		UseCaption YpTwiceUseCaption;
		UseCaption YpTwiceUseStoneCaption;
		UseCaption YpTwiceBuyStoneCaption;
		ResultCaption YpTwiceResultCaption;

		/// <summary>
		/// Holds the root object of every caption found in Start; SetCaption shows one entry and
		/// hides the rest.
		/// </summary>
		List<GameObject> CaptionList;

		/// <summary>
		/// Ticket counts per type, used by openConfirmWindow to choose between the ticket panel and
		/// the stone panels.
		/// </summary>
		int skillTicketNum;
		int medalTicketNum;
		int ypTicketNum;
		/// <summary>
		/// One stone balance shared by all three types; a purchase or UpdateItemCount refreshes it.
		/// </summary>
		int currentStoneNum;

		/// <summary>
		/// Callback stored by OpenWindow and run after a decide button has posted its cue.
		/// </summary>
		private System.Action OnCloseWindow = null;

		/// <summary>
		/// Children named with suffix _1 are ticket panels, _2 stone panels, _3 buy panels and _4
		/// result panels, under Material_, Medal_ and YP_ for skill, medal and YP.
		/// </summary>
		private void Start()
		{
			CaptionList = new List<GameObject>();

			SkillTwiceUseCaption = new UseCaption();
			var obj = this.gameObject.transform.Find("Material_1").gameObject;
			if(obj != null)
			{
				SkillTwiceUseCaption.SetObject(obj);
				CaptionList.Add(SkillTwiceUseCaption.CaptionObject);
				// The second argument to OnclickDecideButton is 0 for the ticket panel and 1 for
				// the stone panel; after posting, the close tweens play.
				SkillTwiceUseCaption.SetOnClickButtons(
					()=> 
					{ 
						OnclickDecideButton((int)Define.CommonDefine.ExciteMatchTicketType.SkillOpportunity,0);
						CloseWindow();
					},
					()=> 
					{ 
						CloseWindow();
					});
					
			}
			
			SkillTwiceUseStoneCaption = new UseCaption();
			obj = this.gameObject.transform.Find("Material_2").gameObject;
			if(obj != null)
			{
				SkillTwiceUseStoneCaption.SetObject(obj);
				CaptionList.Add(SkillTwiceUseStoneCaption.CaptionObject);
				SkillTwiceUseStoneCaption.SetOnClickButtons(
					()=> 
					{ 
						OnclickDecideButton((int)Define.CommonDefine.ExciteMatchTicketType.SkillOpportunity,1);
						CloseWindow();
					},
					()=> 
					{ 
						CloseWindow();
					});
					
			}
			
			// On a buy panel, decide opens the shop and leaves the popup open so it can switch
			// panels after a purchase; cancel closes it.
			SkillTwiceBuyStoneCaption = new UseCaption();
			obj = this.gameObject.transform.Find("Material_3").gameObject;
			if(obj != null)
			{
				SkillTwiceBuyStoneCaption.SetObject(obj);
				CaptionList.Add(SkillTwiceBuyStoneCaption.CaptionObject);
				SkillTwiceBuyStoneCaption.SetOnClickButtons(
					()=> 
					{ 
						OnclickBuyButton();
					},
					()=> 
					{ 
						CloseWindow();
					});
			}
			
			// The result panel's OK button only clears its timer and calls SeHandler.Play with 0;
			// it does not run the close tweens.
			SkillTwiceResultCaption = new ResultCaption();
			obj = this.gameObject.transform.Find("Material_4").gameObject;
			if(obj != null)
			{
				SkillTwiceResultCaption.SetObject(obj);
				SkillTwiceResultCaption.SetOnClickButtons(()=> SeHandler.Play(0));
				CaptionList.Add(SkillTwiceResultCaption.CaptionObject);
			}


			MedalTwiceUseCaption = new UseCaption();
			obj = this.gameObject.transform.Find("Medal_1").gameObject;
			if(obj != null)
			{
				MedalTwiceUseCaption.SetObject(obj);
				CaptionList.Add(MedalTwiceUseCaption.CaptionObject);
				MedalTwiceUseCaption.SetOnClickButtons(
					()=> 
					{ 
						OnclickDecideButton((int)Define.CommonDefine.ExciteMatchTicketType.MedalOpportunity,0);
						CloseWindow();
					},
					()=> 
					{ 
						CloseWindow();
					});
					
			}
			
			MedalTwiceUseStoneCaption = new UseCaption();
			obj = this.gameObject.transform.Find("Medal_2").gameObject;
			if(obj != null)
			{
				MedalTwiceUseStoneCaption.SetObject(obj);
				CaptionList.Add(MedalTwiceUseStoneCaption.CaptionObject);
				MedalTwiceUseStoneCaption.SetOnClickButtons(
					()=> 
					{ 
						OnclickDecideButton((int)Define.CommonDefine.ExciteMatchTicketType.MedalOpportunity,1);
						CloseWindow();
					},
					()=> 
					{ 
						CloseWindow();
					});
					
			}
			
			MedalTwiceBuyStoneCaption = new UseCaption();
			obj = this.gameObject.transform.Find("Medal_3").gameObject;
			if(obj != null)
			{
				MedalTwiceBuyStoneCaption.SetObject(obj);
				CaptionList.Add(MedalTwiceBuyStoneCaption.CaptionObject);
				MedalTwiceBuyStoneCaption.SetOnClickButtons(
					()=> 
					{ 
						OnclickBuyButton();
					},
					()=> 
					{ 
						CloseWindow();
					});
			}
			
			MedalTwiceResultCaption = new ResultCaption();
			obj = this.gameObject.transform.Find("Medal_4").gameObject;
			if(obj != null)
			{
				MedalTwiceResultCaption.SetObject(obj);
				MedalTwiceResultCaption.SetOnClickButtons(()=> SeHandler.Play(0));
				CaptionList.Add(MedalTwiceResultCaption.CaptionObject);
			}

			YpTwiceUseCaption = new UseCaption();
			obj = this.gameObject.transform.Find("YP_1").gameObject;
			if(obj != null)
			{
				YpTwiceUseCaption.SetObject(obj);
				CaptionList.Add(YpTwiceUseCaption.CaptionObject);
				YpTwiceUseCaption.SetOnClickButtons(
					()=> 
					{ 
						OnclickDecideButton((int)Define.CommonDefine.ExciteMatchTicketType.YpOpportunity,0);
						CloseWindow();
					},
					()=> 
					{ 
						CloseWindow();
					});
					
			}
			
			YpTwiceUseStoneCaption = new UseCaption();
			obj = this.gameObject.transform.Find("YP_2").gameObject;
			if(obj != null)
			{
				YpTwiceUseStoneCaption.SetObject(obj);
				CaptionList.Add(YpTwiceUseStoneCaption.CaptionObject);
				YpTwiceUseStoneCaption.SetOnClickButtons(
					()=> 
					{ 
						OnclickDecideButton((int)Define.CommonDefine.ExciteMatchTicketType.YpOpportunity,1);
						CloseWindow();
					},
					()=> 
					{ 
						CloseWindow();
					});
					
			}
			
			YpTwiceBuyStoneCaption = new UseCaption();
			obj = this.gameObject.transform.Find("YP_3").gameObject;
			if(obj != null)
			{
				YpTwiceBuyStoneCaption.SetObject(obj);
				CaptionList.Add(YpTwiceBuyStoneCaption.CaptionObject);
				YpTwiceBuyStoneCaption.SetOnClickButtons(
					()=> 
					{ 
						OnclickBuyButton();
					},
					()=> 
					{ 
						CloseWindow();
					});
			}
			
			YpTwiceResultCaption = new ResultCaption();
			obj = this.gameObject.transform.Find("YP_4").gameObject;
			if(obj != null)
			{
				YpTwiceResultCaption.SetObject(obj);
				YpTwiceResultCaption.SetOnClickButtons(()=> SeHandler.Play(0));
				CaptionList.Add(YpTwiceResultCaption.CaptionObject);
			}

		}

		private void Update()
		{

		}
		/// <summary>
		/// Plays the tweens in group 3 from their start and calls SeHandler.Play with 3. A
		/// non-Action argument, null included, keeps the callback already stored.
		/// </summary>
		public void OpenWindow(object args)
		{
			if (args is System.Action)
			{
				OnCloseWindow = (System.Action)args;
			}

			var tweens = this.GetComponents<UITweener>();

			foreach(var tween in tweens)
			{
				// Only group 3 tweens run on open; CloseWindow uses group 4 instead.
				if(tween.tweenGroup != 3) continue;

				tween.ResetToBeginning();
				tween.PlayForward();
			}
						
			SeHandler.Play(3);
		}

		/// <summary>
		/// Restarts and plays forward the group 4 tweens without changing which caption is active
		/// or clearing OnCloseWindow.
		/// </summary>
		private void CloseWindow()
		{
			var tweens = this.GetComponents<UITweener>();

			foreach(var tween in tweens)
			{
				if(tween.tweenGroup != 4) continue;

				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}

		/// <summary>
		/// itemType is the cast ExciteMatchTicketType value and type is 0 for ticket or 1 for
		/// stones, sent in that order as the cue's argument list.
		/// </summary>
		private void OnclickDecideButton(int itemType, int type)
		{
			List<int> addArgs = new List<int> { itemType, type };

			PostCueNR(new ExciteMatchCue(Cue.Category.Data, ExciteMatchCue.Id.UseTwiceTicket).With(addArgs));

			// Runs after the cue is posted, so the caller is notified after the request goes out.
			if (OnCloseWindow != null)
			{
				OnCloseWindow();
			}
		}

		/// <summary>
		/// On a successful purchase the new stone balance is read and the same type's popup is
		/// rebuilt. With a cost of 1, a balance going from 0 to 5 moves it from the buy panel to
		/// the stone panel. A failed purchase changes nothing.
		/// </summary>
		private void OnclickBuyButton()
		{
			MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(
			(bool resultOk)=>
			{ 
				if (resultOk) 
				{ 
					// The fresh balance must be stored before OpenCurrentTypeWindow, because
					// openConfirmWindow compares currentStoneNum with the stone cost.
					currentStoneNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm; 
					OpenCurrentTypeWindow(); 
				}
			});
		}

		/// <summary>
		/// Starts from the skill values and replaces them for medal or YP. error picks the
		/// time-over text instead of the result text. span drives the countdown on the result
		/// panel.
		/// </summary>
		public void OpenResultWindow(System.TimeSpan span, int type , bool error = false)
		{
			ResultCaption use = SkillTwiceResultCaption;
			string title = TextId.EXCITE_GET_MATERIAL_DOUBLE_WINDOW_TITLE;
			string text = error == false ?  TextId.EXCITE_GET_MATERIAL_DOUBLE_WINDOW_RESULT : TextId.EXCITE_GET_MATERIAL_DOUBLE_TIME_OVER ;
			string end = TextId.EXCITE_GET_MATERIAL_DOUBLE_TIME_LEFT;
			int time = (int)TextWildCard.EXCITE_MATERIAL_DOUBLE_TIME_LEFT;
			TextWildCard minuteWild = TextWildCard.EXCITE_EFFECT_MAX_MINUTES;

			// Filled into the message under minuteWild, so with a 60 minute maximum that wildcard
			// becomes "60".
			int value = skillEffectMaxMinutes;

			// The integer codes here are 1 for skill, 0 for medal and 2 for YP, matching
			// UpdateItemCount and the ExciteMatchTicketType values passed by the decide buttons.
			// Any other code returns before any caption is shown.
			switch(type)
			{
				case 1:// Skill
					
					break;
				case 0:// Medal
					use = MedalTwiceResultCaption;
					title = TextId.EXCITE_GET_MEDAL_DOUBLE_WINDOW_TITLE;
					text = error == false ?  TextId.EXCITE_GET_MEDAL_DOUBLE_WINDOW_RESULT : TextId.EXCITE_GET_MEDAL_DOUBLE_TIME_OVER ;
					end = TextId.EXCITE_GET_MEDAL_DOUBLE_TIME_LEFT;
					time = (int)TextWildCard.EXCITE_MEDAL_DOUBLE_TIME_LEFT;
					minuteWild = TextWildCard.EXCITE_EFFECT_MAX_MINUTES_2;

					value = medalEffectMaxMinutes;
					break;
				case 2:// YP
					use = YpTwiceResultCaption;
					title = TextId.EXCITE_GET_YP_DOUBLE_WINDOW_TITLE;
					text = error == false ?  TextId.EXCITE_GET_YP_DOUBLE_WINDOW_RESULT : TextId.EXCITE_GET_YP_DOUBLE_TIME_OVER ;
					end = TextId.EXCITE_GET_YP_DOUBLE_TIME_LEFT;
					time = (int)TextWildCard.EXCITE_YP_DOUBLE_TIME_LEFT;
					minuteWild = TextWildCard.EXCITE_EFFECT_MAX_MINUTES_3;

					value = ypEffectMaxMinutes;
					break;
				default:
					return;
			}
			// Activates only the chosen result panel; the use panels in CaptionList are hidden.
			SetCaption(null,use);
			use.SetResultWindow(GetText(text, new Dictionary<TextWildCard, string> { { minuteWild , value.ToString()} }), span, end, time, GetText(title));
			// Passing null keeps any OnCloseWindow callback that an earlier OpenWindow call
			// stored.
			OpenWindow(null);
		}
		/// <summary>
		/// Refreshes the three skill use captions with the current minutes and stone cost, then
		/// lets openConfirmWindow pick one. The default remainSec of -1 skips the countdown;
		/// OpenCurrentTypeWindow uses that default.
		/// </summary>
		public void OpenSkillWindow(int remainSec = -1)
		{
			currentType = Define.CommonDefine.ExciteMatchTicketType.SkillOpportunity;

			SkillTwiceUseCaption.SetCaptionText(TextId.EXCITE_GET_MATERIAL_DOUBLE_WINDOW_USE_TICKET, TextWildCard.EXCITE_EFFECT_MINUTES, skillEffectMinutes, TextWildCard.EXCITE_EFFECT_MAX_MINUTES, skillEffectMaxMinutes);
			SkillTwiceUseStoneCaption.SetCaptionText(TextId.EXCITE_GET_MATERIAL_DOUBLE_WINDOW_USE_BALL, TextWildCard.EXCITE_EFFECT_MINUTES, skillEffectMinutes, TextWildCard.EXCITE_EFFECT_MAX_MINUTES, skillEffectMaxMinutes, TextWildCard.EXCITE_SUBTRACTION_BALL, needSkillStoneNum);
			SkillTwiceBuyStoneCaption.SetCaptionText(TextId.EXCITE_GET_MATERIAL_DOUBLE_WINDOW_USE_BALL, TextWildCard.EXCITE_EFFECT_MINUTES, skillEffectMinutes, TextWildCard.EXCITE_EFFECT_MAX_MINUTES, skillEffectMaxMinutes, TextWildCard.EXCITE_SUBTRACTION_BALL, needSkillStoneNum);

			openConfirmWindow(SkillTwiceUseCaption,SkillTwiceUseStoneCaption,SkillTwiceBuyStoneCaption,skillTicketNum, TextId.TICKET_MATERIAL_DOUBLE_NUM, (int)TextWildCard.EXCITE_MATERIAL_DOUBLE_TICKET_NUM,needSkillStoneNum,
			TextId.EXCITE_GET_MATERIAL_DOUBLE_TIME_LEFT,TextWildCard.EXCITE_MATERIAL_DOUBLE_TIME_LEFT, remainSec );
			
		}

		/// <summary>
		/// Same flow as OpenSkillWindow, with the medal captions, counts and the _2 wildcards.
		/// </summary>
		public void OpenMedalWindow(int remainSec = -1)
		{
			currentType = Define.CommonDefine.ExciteMatchTicketType.MedalOpportunity;

			MedalTwiceUseCaption.SetCaptionText(TextId.EXCITE_GET_MEDAL_DOUBLE_WINDOW_USE_TICKET, TextWildCard.EXCITE_EFFECT_MINUTES_2, medalEffectMinutes, TextWildCard.EXCITE_EFFECT_MAX_MINUTES_2, medalEffectMaxMinutes);
			MedalTwiceUseStoneCaption.SetCaptionText(TextId.EXCITE_GET_MEDAL_DOUBLE_WINDOW_USE_BALL, TextWildCard.EXCITE_EFFECT_MINUTES_2, medalEffectMinutes, TextWildCard.EXCITE_EFFECT_MAX_MINUTES_2, medalEffectMaxMinutes, TextWildCard.EXCITE_SUBTRACTION_BALL, needMedalStoneNum);
			MedalTwiceBuyStoneCaption.SetCaptionText(TextId.EXCITE_GET_MEDAL_DOUBLE_WINDOW_USE_BALL, TextWildCard.EXCITE_EFFECT_MINUTES_2, medalEffectMinutes, TextWildCard.EXCITE_EFFECT_MAX_MINUTES_2, medalEffectMaxMinutes, TextWildCard.EXCITE_SUBTRACTION_BALL, needMedalStoneNum);

			openConfirmWindow(MedalTwiceUseCaption,MedalTwiceUseStoneCaption,MedalTwiceBuyStoneCaption,medalTicketNum, TextId.TICKET_MEDAL_DOUBLE_NUM, (int)TextWildCard.EXCITE_MEDAL_DOUBLE_TICKET_NUM,needMedalStoneNum,
			TextId.EXCITE_GET_MEDAL_DOUBLE_TIME_LEFT,TextWildCard.EXCITE_MEDAL_DOUBLE_TIME_LEFT, remainSec );
		}
		/// <summary>
		/// Same flow as OpenSkillWindow, with the YP captions, counts and the _3 wildcards.
		/// </summary>
		public void OpenYpWindow(int remainSec = -1)
		{
			currentType = Define.CommonDefine.ExciteMatchTicketType.YpOpportunity;

			YpTwiceUseCaption.SetCaptionText(TextId.EXCITE_GET_YP_DOUBLE_WINDOW_USE_TICKET, TextWildCard.EXCITE_EFFECT_MINUTES_3, ypEffectMinutes, TextWildCard.EXCITE_EFFECT_MAX_MINUTES_3, ypEffectMaxMinutes);
			YpTwiceUseStoneCaption.SetCaptionText(TextId.EXCITE_GET_YP_DOUBLE_WINDOW_USE_BALL, TextWildCard.EXCITE_EFFECT_MINUTES_3, ypEffectMinutes, TextWildCard.EXCITE_EFFECT_MAX_MINUTES_3, ypEffectMaxMinutes, TextWildCard.EXCITE_SUBTRACTION_BALL, needYpStoneNum);
			YpTwiceBuyStoneCaption.SetCaptionText(TextId.EXCITE_GET_YP_DOUBLE_WINDOW_USE_BALL, TextWildCard.EXCITE_EFFECT_MINUTES_3, ypEffectMinutes, TextWildCard.EXCITE_EFFECT_MAX_MINUTES_3, ypEffectMaxMinutes, TextWildCard.EXCITE_SUBTRACTION_BALL, needYpStoneNum);

			openConfirmWindow(YpTwiceUseCaption,YpTwiceUseStoneCaption,YpTwiceBuyStoneCaption,ypTicketNum, TextId.TICKET_YP_DOUBLE_NUM, (int)TextWildCard.EXCITE_YP_DOUBLE_TICKET_NUM,needYpStoneNum,
			TextId.EXCITE_GET_YP_DOUBLE_TIME_LEFT,TextWildCard.EXCITE_YP_DOUBLE_TIME_LEFT, remainSec );
		}

		/// <summary>
		/// Picks one of three panels. With 2 tickets it shows the ticket panel and count 2. With 0
		/// tickets, 5 stones and a cost of 1 it shows the stone panel and count 5. With 0 tickets,
		/// 0 stones and a cost of 1 it shows the buy panel and count 0.
		/// </summary>
		private void openConfirmWindow(UseCaption use , UseCaption stone, UseCaption buy, int itemCount, string itemCount_text_Id , int itemCountWild , int needStoneNum
		, string time_text_Id, TextWildCard timeWild , int remainSec)
		{

			UseCaption window = itemCount > 0 ? use : stone;

			// A zero or negative ticket count falls through to stones; a balance equal to the cost
			// is enough for the stone panel.
			if(itemCount <= 0) window = currentStoneNum  >= needStoneNum ? stone : buy;
			
			SetCaption(window,null);
			// The ticket count is shown when tickets exist, otherwise the stone balance, both
			// under the same text id and wildcard.
			int count = itemCount > 0 ? itemCount : currentStoneNum;
			window.SetWindow(count, itemCount_text_Id,itemCountWild);
			// remainSec 0 still reaches SetCountDown, where a zero span clears the timer and
			// blanks the label.
			if(remainSec >= 0) window.SetCountDown(System.TimeSpan.FromSeconds(remainSec), time_text_Id, timeWild);
		}

		/// <summary>
		/// Reopens the popup for the stored type without a countdown; a type outside these three
		/// cases does nothing.
		/// </summary>
		private void OpenCurrentTypeWindow()
		{
			switch(currentType)
			{
				case Define.CommonDefine.ExciteMatchTicketType.SkillOpportunity:
					OpenSkillWindow();
					break;
				case Define.CommonDefine.ExciteMatchTicketType.MedalOpportunity:
					OpenMedalWindow();
					break;
				case Define.CommonDefine.ExciteMatchTicketType.YpOpportunity:
					OpenYpWindow();
					break;
			}
		}
		/// <summary>
		/// Replaces all counts and costs at once; it changes no caption text until an Open method
		/// runs.
		/// </summary>
		public void SetItemCount(int skillTicket, int medalTicket , int ypTicket, int stone, int needSkillStone ,int needMedalStone , int needYpStone)
		{
			skillTicketNum = skillTicket;
			medalTicketNum = medalTicket;
			ypTicketNum = ypTicket;
			currentStoneNum = stone;
			
			needSkillStoneNum = needSkillStone;
			needMedalStoneNum = needMedalStone;
			needYpStoneNum = needYpStone;
		}

		/// <summary>
		/// The stone balance is always replaced. The ticket count changes only for codes 1, 0 and
		/// 2, which map to skill, medal and YP as in OpenResultWindow.
		/// </summary>
		public void UpdateItemCount(int ticket , int stone,  int type)
		{
			currentStoneNum = stone;

			switch(type)
			{
				case 1:// Skill
					skillTicketNum = ticket;
					break;
				case 0:// Medal
					medalTicketNum = ticket;
					break;
				case 2:// YP
					ypTicketNum = ticket;
					break;
			}
		}

		/// <summary>
		/// Changes only the stored minutes; captions show the new values the next time an Open
		/// method runs.
		/// </summary>
		public void SetEffectTimeValue(int skillMinutes, int skillMaxMinutes, int medalMinutes , int medalMaxMinutes, int ypMinutes, int ypMaxMinutes)
		{
			skillEffectMinutes = skillMinutes;
			medalEffectMinutes = medalMinutes;
			ypEffectMinutes = ypMinutes;

			skillEffectMaxMinutes = skillMaxMinutes;
			medalEffectMaxMinutes = medalMaxMinutes;
			ypEffectMaxMinutes = ypMaxMinutes;

		}
		/// <summary>
		/// Wraps one use panel's labels and buttons. Missing children leave their fields null.
		/// </summary>
		private class UseCaption 
		{
			public GameObject  CaptionObject;
			public UILabel TitleLabel;
			public UILabel CaptionLabel;
			public UILabel CountLabel;
			public UILabel TimeLabel;
			public UIButton DecideButton;
			public UIButton CancelButton;
			
			/// <summary>
			/// Children are searched with FindChild and true, and a null parent leaves every field
			/// unset.
			/// </summary>
			public void SetObject(GameObject parent)
			{
				if(parent == null) return;

				CaptionObject = parent;

				var obj  = parent.FindChild( "Label_Title", true);
				if(obj != null) TitleLabel = obj.GetComponent<UILabel>();

				obj  = parent.FindChild( "Label_Caption", true);
				if(obj != null) CaptionLabel = obj.GetComponent<UILabel>();

				obj  = parent.FindChild( "Label_Count", true);
				if(obj != null) CountLabel = obj.GetComponent<UILabel>();

				obj  = parent.FindChild( "Button_OK", true);
				// Buy panels have Button_Buy instead of Button_OK, so both end up in DecideButton.
				if(obj == null) obj  = parent.FindChild( "Button_Buy", true);
				if(obj != null) DecideButton = obj.GetComponent<UIButton>();

				obj  = parent.FindChild( "Button_Cancel", true);
				if(obj != null) CancelButton = obj.GetComponent<UIButton>();

				obj  = parent.FindChild( "Label_Time", true);
				if(obj != null) TimeLabel = obj.GetComponent<UILabel>();
	
			}

			/// <summary>
			/// Clears the old listeners before adding new ones, so repeat wiring does not stack
			/// handlers. SeHandler.Play gets 0 before decide and 1 before cancel.
			/// </summary>
			public void SetOnClickButtons(System.Action decideAction, System.Action cancelAction)
			{
				DecideButton.onClick.Clear();
				EventDelegate.Add(DecideButton.onClick, () => 
				{ 
					SeHandler.Play(0);
					decideAction();
				});

				CancelButton.onClick.Clear();
				EventDelegate.Add(CancelButton.onClick, () => 
				{ 
					SeHandler.Play(1);
					cancelAction();
				});
			}

			/// <summary>
			/// wild arrives as an int and is cast back to TextWildCard to key the one-entry
			/// wildcard map holding itemCount.
			/// </summary>
			public void SetWindow(int itemCount , string textId, int wild)
			{
				if(CountLabel.GetComponent<UILocalizeCustom>() != null) CountLabel.GetComponent<UILocalizeCustom>().enabled = false;
				CountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(textId, new Dictionary<TextWildCard, string> {{(TextWildCard)wild,itemCount.ToString()} } , false);
			}

			/// <summary>
			/// Reuses the CountDownTimer on TimeLabel or adds and links one the first time, so
			/// repeat calls share one timer.
			/// </summary>
			public void SetCountDown(System.TimeSpan span, string time_Text_Id, TextWildCard time_Wild_Card)
			{
				if(TimeLabel.GetComponent<UILocalizeCustom>() != null) TimeLabel.GetComponent<UILocalizeCustom>().enabled = false;
				var timerCtrl = TimeLabel.GetComponent<CountDownTimer>();

				if (timerCtrl == null)
				{
					timerCtrl = TimeLabel.gameObject.AddComponent<CountDownTimer>();
					timerCtrl.labelCountDown = TimeLabel;
				}
				

				// A zero or negative span stops the timer and empties the label instead of
				// starting a countdown.
				if (span.TotalSeconds <= 0)
				{
					timerCtrl.Clear();
					TimeLabel.text = string.Empty;
					return;
				}
				timerCtrl.SetCountDownWildCard(time_Text_Id, time_Wild_Card);
						
				// The end time is passed as TimeSpan text, so 90 seconds becomes "00:01:30".
				timerCtrl.SetEndTime(span.ToString(), false, true, true);
						
				// When the countdown finishes, the label is emptied.
				timerCtrl.SetFinishCallback(()=>
				{
					TimeLabel.text = string.Empty;
				});
			}
			/// <summary>
			/// Builds the caption from text_id with two minute wildcards. Only when ball_wild is
			/// greater than zero is a third entry added with the stone cost, as the stone and buy
			/// captions pass.
			/// </summary>
			public void SetCaptionText(string text_id, TextWildCard time_wild, int time_wild_value, TextWildCard max_time_wild, int max_time_wild_value , TextWildCard ball_wild = TextWildCard.None , int ball_wild_value = 0)
			{
				if(CaptionLabel.GetComponent<UILocalizeCustom>() != null) CaptionLabel.GetComponent<UILocalizeCustom>().enabled = false;
				if(ball_wild > 0 )
				{
					CaptionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(text_id, new Dictionary<TextWildCard, string> {{ball_wild,ball_wild_value.ToString()},{time_wild, time_wild_value.ToString()},{max_time_wild,max_time_wild_value.ToString()} } , false);
				}	
				else
				{
					CaptionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(text_id, new Dictionary<TextWildCard, string> {{time_wild, time_wild_value.ToString()},{max_time_wild,max_time_wild_value.ToString()} } , false);
				}
			}
		}

		/// <summary>
		/// Wraps a result panel: title, message, countdown label and one OK button.
		/// </summary>
		private class ResultCaption 
		{
			public GameObject  CaptionObject;
			public UILabel TitleLabel;
			public UILabel CaptionLabel;

			public UILabel TimeLabel;
			
			public UIButton OkButton;

			public void SetObject(GameObject parent)
			{
				if(parent == null) return;

				CaptionObject = parent;

				var obj  = parent.FindChild( "Label_Title", true);
				if(obj != null) TitleLabel = obj.GetComponent<UILabel>();

				obj  = parent.FindChild( "Label_Caption", true);
				if(obj != null) CaptionLabel = obj.GetComponent<UILabel>();

				obj  = parent.FindChild( "Label_Time", true);
				if(obj != null) TimeLabel = obj.GetComponent<UILabel>();

				obj  = parent.FindChild( "Button_OK", true);
				if(obj != null) OkButton = obj.GetComponent<UIButton>();
	
			}
			/// <summary>
			/// Stops any running countdown and blanks the time label, so a dismissed result does
			/// not keep ticking.
			/// </summary>
			public void OnClickOkButton()
			{
				var timerCtrl = TimeLabel.GetComponent<CountDownTimer>();

				if (timerCtrl != null) timerCtrl.Clear();
				TimeLabel.text = string.Empty;
			}
			/// <summary>
			/// Clears the OK button's old listeners, then on each click clears the timer before
			/// running clickAction.
			/// </summary>
			public void SetOnClickButtons(System.Action clickAction)
			{
				OkButton.onClick.Clear();
				EventDelegate.Add(OkButton.onClick, () => 
				{ 
					 OnClickOkButton();
					 clickAction();
				});
			}

			/// <summary>
			/// Writes the message and title directly and starts a countdown from span. As in
			/// UseCaption.SetCountDown, a span of zero or less clears the timer and leaves the
			/// label empty.
			/// </summary>
			public void SetResultWindow(string resultMessage, System.TimeSpan span, string time_Text_Id, int time_Wild_Card, string title)
			{
				if(CaptionLabel.GetComponent<UILocalizeCustom>() != null) CaptionLabel.GetComponent<UILocalizeCustom>().enabled = false;
				CaptionLabel.text = resultMessage;
				
				if(TitleLabel.GetComponent<UILocalizeCustom>() != null) TitleLabel.GetComponent<UILocalizeCustom>().enabled = false;
				TitleLabel.text = title;

				if(TimeLabel.GetComponent<UILocalizeCustom>() != null) TimeLabel.GetComponent<UILocalizeCustom>().enabled = false;
				var timerCtrl = TimeLabel.GetComponent<CountDownTimer>();

				if (timerCtrl == null)
				{
					timerCtrl = TimeLabel.gameObject.AddComponent<CountDownTimer>();
					timerCtrl.labelCountDown = TimeLabel;
				}
				

				if (span.TotalSeconds <= 0)
				{
					timerCtrl.Clear();
					TimeLabel.text = string.Empty;
					return;
				}
				// time_Wild_Card arrives as an int and is cast back to the TextWildCard enum here.
				timerCtrl.SetCountDownWildCard(time_Text_Id, (TextWildCard)time_Wild_Card);
						
				timerCtrl.SetEndTime(span.ToString(), false, true, true);
						
				timerCtrl.SetFinishCallback(()=>
				{
					TimeLabel.text = string.Empty;
				});
			}
		}

		/// <summary>
		/// Exactly one of the two arguments must be non-null; if both or neither are given, the
		/// method returns and no panel changes.
		/// </summary>
		private void SetCaption(UseCaption useCaption = null ,ResultCaption resultCaption = null)
		{
			if(useCaption == null && resultCaption == null) return;
			if(useCaption != null && resultCaption != null ) return;

			var obj = useCaption != null ? useCaption.CaptionObject : resultCaption.CaptionObject;

			// Compares by reference with each stored root, so a caption missing from CaptionList
			// leaves every listed panel hidden.
			foreach(var captionObj in CaptionList)
			{
				if(obj == captionObj)
				{
					NGUITools.SetActive(captionObj, true);
					continue;
				}
				NGUITools.SetActive(captionObj, false);
			}
		}
	}
}
