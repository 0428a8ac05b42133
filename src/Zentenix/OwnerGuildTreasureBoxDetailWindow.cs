/*
 * Shows a guild treasure box detail window. Open only sends GetGuildTresureBox; the window appears
 * from Setup after a successful response has filled the icon, reward name, deadline, level and
 * progress gauge. A null response leaves the window unopened, and an error status shows a dialog
 * that closes it with null. Both buttons close with an object array of the chosen CloseStatus and
 * the cached response, so the caller receives the data along with the choice.
 */
namespace Zentenix
{
	public class OwnerGuildTreasureBoxDetailWindow : AppUIWindow
	{
		/// <summary>
		/// 閉じるステータス
		/// </summary>
		public enum CloseStatus
		{
			/// <summary>
			/// 通常
			/// </summary>
			Normal,
			/// <summary>
			/// エキサイトマッチに遷移してウィンドウをとじる
			/// </summary>
			GoToExciteMatch
		}

		AppUIButton m_closeButton;
		AppUIButton m_exciteMatchButton;
		AppUILabel m_treasureLimitLabel;
		AppUILabel m_treasureLvLabel;
		AppUILabel m_treasureGaugeLabel;
		UILabel m_treasureItemNamelabel;
		AppUIGaugeController m_gaugeController;
		UnityEngine.GameObject m_allOpenGameObject;
		UISprite m_spriteTreasure;

		ProtocolService.GetGuildTresureBox.Response m_getGuildTresureBoxResponse = null;

		public OwnerGuildTreasureBoxDetailWindow(AppUIControl parent, UnityEngine.GameObject go)
			: base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_closeButton = GetButton("Panel_Treasure_Chest_Detail/Button_Close");
			if (m_closeButton != null) m_closeButton.onClick += OnClickClose;

			m_exciteMatchButton = GetButton("Panel_Treasure_Chest_Detail/Button_Shortcut");
			if (m_exciteMatchButton != null) m_exciteMatchButton.onClick += OnClickExciteMatch;

			m_treasureLimitLabel = GetLabel("Panel_Treasure_Chest_Detail/Label_Time");
			m_treasureLvLabel = GetLabel("Panel_Treasure_Chest_Detail/Label_Lv");
			m_treasureGaugeLabel = GetLabel("Panel_Treasure_Chest_Detail/Label_Gauge");

			var treasureItemNameObj = GetGameObjectFromPath("Panel_Treasure_Chest_Detail/Name/Label");
			if (treasureItemNameObj != null)
			{
				m_treasureItemNamelabel = treasureItemNameObj.GetComponent<UILabel>();
			}

			var gaugeGameObject = GetGameObjectFromPath("Panel_Treasure_Chest_Detail/Gauge");
			if (gaugeGameObject != null)
			{
				// Built once here and updated by each Setup call.
				m_gaugeController = new AppUIGaugeController(gaugeGameObject, true);
			}

			var treasureBoxSprite = GetGameObjectFromPath("Panel_Treasure_Chest_Detail/Icon");
			if (treasureBoxSprite != null)
			{
				m_spriteTreasure = treasureBoxSprite.GetComponent<UISprite>();
			}

			m_allOpenGameObject = GetGameObjectFromPath("Panel_Treasure_Chest_Detail/Label_Caption_3");
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/// <summary>
		/// Does not show the window; base.Open is reached only through Setup after a successful
		/// response.
		/// </summary>
		public override void Open(object args)
		{
			// 開くときにリクエストを始める
			var request = new ProtocolService.GetGuildTresureBox();
			request.onReceiveResponse += OnReceiveGetGuildTresureBox;
			ProtocolManager.Request(request);
		}

		void OnReceiveGetGuildTresureBox(ProtocolService.ProtocolServiceBase res)
		{
			m_getGuildTresureBoxResponse = res.responseObject as ProtocolService.GetGuildTresureBox.Response;

			// Without a response object the window stays closed and no dialog appears.
			if (m_getGuildTresureBoxResponse == null)
			{
				return;
			}

			if (m_getGuildTresureBoxResponse.status == 0)
			{
				Setup();
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(Zentenix.Define.ErrorCode.StatusCode)m_getGuildTresureBoxResponse.status, (button) =>
					{
						// Closes with null instead of the object array the buttons pass, so a
						// close handler receives either form.
						Close(null);
					});
			}
		}


		void Setup()
		{
			if (m_spriteTreasure != null)
			{
				m_spriteTreasure.spriteName = m_getGuildTresureBoxResponse.assetName;
			}

			if (m_treasureItemNamelabel != null)
			{
				// Only the first reward is named, so rewards must hold at least one entry. Its
				// type is cast to PresentType for the name lookup.
				m_treasureItemNamelabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName(
					(Zentenix.Define.CommonDefine.PresentType)m_getGuildTresureBoxResponse.rewards[0].type,
					m_getGuildTresureBoxResponse.rewards[0].id,
					m_getGuildTresureBoxResponse.rewards[0].num);
			}

			// 期限
			if (m_treasureLimitLabel != null)
			{
				// endAt is put into the text as the server sent it; no date formatting happens
				// here.
				var wordReplace = new System.Collections.Generic.Dictionary<TextWildCard, string>
																	{{TextWildCard.GuildTreasurBoxLimit, m_getGuildTresureBoxResponse.endAt}};

				m_treasureLimitLabel.Text = GetText(TextId.GUILD_TOP_TREASURE_BOX_END_TIME, wordReplace);
			}

			// レベル
			if (m_treasureLvLabel != null)
			{
				var wordReplace = new System.Collections.Generic.Dictionary<TextWildCard, string>
																	{{TextWildCard.GuildTreasurBoxLv, m_getGuildTresureBoxResponse.level.ToString()}};

				m_treasureLvLabel.Text = GetText(TextId.GUILD_TOP_TREASURE_BOX_LV, wordReplace);
			}

			if (m_treasureGaugeLabel != null)
			{
				// For progress 7 and progressMax 10, the two wildcards get 7 and 10, and the gauge
				// below receives the same pair.
				var wordReplace = new System.Collections.Generic.Dictionary<TextWildCard, string>
																	{
                                                                        {TextWildCard.GuildTreasurBoxNow, m_getGuildTresureBoxResponse.progress.ToString()},
                                                                        {TextWildCard.GuildTreasurBoxNeed, m_getGuildTresureBoxResponse.progressMax.ToString()}
                                                                    };

				m_treasureGaugeLabel.Text = GetText(TextId.GUILD_TOP_TREASURE_BOX_GAUGE_TEXT, wordReplace);
			}

			m_gaugeController.Set(m_getGuildTresureBoxResponse.progress, m_getGuildTresureBoxResponse.progressMax);

			// This object is shown only once the progress reaches its maximum.
			m_allOpenGameObject.SetActive(m_getGuildTresureBoxResponse.progress >= m_getGuildTresureBoxResponse.progressMax);

			// Called last, so the window opens only after every field is filled.
			base.Open();
		}


		void OnClickClose(object sender, object args)
		{
			object[] argObj = { CloseStatus.Normal, m_getGuildTresureBoxResponse };
			Close(argObj);
		}

		void OnClickExciteMatch(object sender, object args)
		{
			object[] argObj = { CloseStatus.GoToExciteMatch, m_getGuildTresureBoxResponse };
			Close(argObj);
		}
	}
}
