/*
 * Shows how many training camp tickets are needed and how many are held. When the player confirms,
 * it asks the top window to invite a trainer paid for with tickets. Open takes the top window's
 * ticket type as its argument, enables the use button from it and fills both labels before
 * showing. The use button reaches the top window through the scene manager's GetWindow, then
 * closes this window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// 合宿参加チケット利用Window.
	/// </summary>
	public class TrainingCampTicketUseWindow : AppUIWindow
	{
		/// <summary>
		/// チケット使用ボタン.
		/// </summary>
		private AppUIButton m_useButton = null;
		
		/// <summary>
		/// 閉じるボタン.
		/// </summary>
		private AppUIButton m_closeButton = null;
		
		/// <summary>
		/// 所持枚数ラベル.
		/// </summary>
		private AppUILabel  m_haveTicketNum = null;
		
		/// <summary>
		/// 説明ラベル.
		/// </summary>
		private AppUILabel  m_captionLabel = null;

		/// <summary>
		/// チケット情報.
		/// </summary>
		private TrainingCampTopWindow.TrainingCampTicket ticket;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="parent">親Dialogインスタンス.</param>
		/// <param name="go">ウィンドウオブジェクト.</param>
		public TrainingCampTicketUseWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}
		
		/// <summary>
		/// 画面初期化.
		/// </summary>
		public void InitializeUI()
		{
			// A default instance that Open replaces with the caller's ticket.
			ticket = new TrainingCampTopWindow.TrainingCampTicket();
			m_useButton = GetButton("Panel_Ticket_Use/Button_Use");
			if(m_useButton != null)
			{
				m_useButton.onClick += OnClickUseButton;
			}
			
			m_closeButton = GetButton("Panel_Ticket_Use/Button_Close");
			if(m_closeButton != null)
			{
				m_closeButton.onClick += OnClickCloseButton;
			}
			
			m_captionLabel = GetLabel("Panel_Ticket_Use/Label_Explanation_1");
			m_haveTicketNum = GetLabel("Panel_Ticket_Use/Label_Explanation_2");
		}

		/// <summary>
		/// 開く
		/// </summary>
		public override void Open(System.Object args)
		{
			// Open must receive a ticket object: any other type throws on this cast, and null
			// returns without showing the window.
			ticket = (TrainingCampTopWindow.TrainingCampTicket)args;
			if (ticket == null)
			{
				return;
			}

			// A ticket that cannot be used leaves the window viewable but its use button disabled.
			m_useButton.Enabled = ticket.IsUseTiket();
			
			if(m_captionLabel != null)
			{
				// The needed count fills the Number wildcard; for example, needTicketNum 3 puts
				// "3" into the explanation text.
				m_captionLabel.Text = GetText(TextId.EVENT_TRAINING_USE_TICKET_TEXT, new Dictionary<TextWildCard,string>{{TextWildCard.Number, ticket.needTicketNum.ToString()}}, false);
			}
			
			if(m_haveTicketNum != null)
			{
				m_haveTicketNum.Text = GetText(TextId.EVENT_TRAINING_USE_TICKET_ITEM_COUNT, new Dictionary<TextWildCard,string>{{TextWildCard.Count, ticket.haveTicketNum.ToString()}}, false);
			}
			Open();
		}

		/// <summary>
		/// コーチ出現画面に移動するボタンタップ.
		/// </summary>
		/// <param name="sender">イベント送信者.</param>
		/// <param name="args">イベント引数.</param>
		private void OnClickUseButton(object sender, object args)
		{
			TrainingCampSceneManager parent = (TrainingCampSceneManager)ParentScene;
			if(parent != null)
			{
				TrainingCampTopWindow topWindow = (TrainingCampTopWindow)parent.GetWindow(TrainingCampSceneManager.WindowType.Top);
				if(topWindow != null)
				{
					// The request always uses ticket payment and the Selectable training type.
					topWindow.InvitationTrainingCampTrainer(TrainingCampTopWindow.RequestPayType.Ticket, TrainingCampSceneManager.TrainingType.Selectable);
				}
			}
			// Runs whether or not the scene manager or top window was found.
			Close();
		}
		
		/// <summary>
		/// 閉じるボタンタップ.
		/// </summary>
		/// <param name="sender">イベント送信者.</param>
		/// <param name="args">イベント引数.</param>
		private void OnClickCloseButton(object sender, object args)
		{
			Close();
		}
	}
}
