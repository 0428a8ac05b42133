/*
 * Turns the guild-battle event's server responses, already stored in the window's fields, into
 * on-screen state: countdown timers for boost, bonus, combo and guild-point recovery, rate and
 * point labels, button enable flags, and two scrolling lists of own and opposing teams. Each Setup
 * method reads only its own response fields plus the shared event status, and most widgets come in
 * pairs (a top view and a "game" view) that are given identical values. The two list builders
 * compare the current response with the previous one through the Is...Change helpers and rebuild
 * the list only when members, their shown fields, or the sequence status changed. Both builders
 * lay out two teams per list row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using EventTextWildCard = Zentenix.TextWildCard;

using Zentenix.ProtocolService.Param;
using static Zentenix.Define.CommonDefine;


namespace Zentenix
{
	public partial class EventAllStarsTopWindow : AppUIWindow
	{
		/// <summary>
		/// Shows or hides the boost timer and, when ignoreEvent is false, decides whether a boost
		/// event should be reserved. Statuses 1 and 3, or no remaining time, hide both copies of
		/// the widget.
		/// </summary>
		public void SetupBoostTime( bool ignoreEvent )
		{
			if( m_getGvgBoostTimeRemainingSecResponse.remainingSec <= 0 || m_getGvgEventInfoResponse.eventStatus == 3 || m_getGvgEventInfoResponse.eventStatus == 1 )
			{
				m_boostTimeObject.SetActive( false );
				m_gameBoostTimeObject.SetActive( false );
			}
			else
			{
				// Reads the old timer's remaining time before SetEndTime overwrites it, so the
				// check below sees whether the timer had already run out.
				int seconds = 0;
				if( m_boostTimer != null ) {
					TimeSpan ts = m_boostTimer.GetTimeSpan();
					seconds = (int)ts.TotalSeconds; 
				}

				m_boostTimeObject.SetActive( true );
				m_gameBoostTimeObject.SetActive( true );
				// remainingSec is in seconds, and TimeSpan.ToString gives "hh:mm:ss": 300 becomes
				// "00:05:00", and anything of a day or more gains a "d." prefix.
				m_boostTimeSpan = new TimeSpan( 0, 0, m_getGvgBoostTimeRemainingSecResponse.remainingSec );
				if( m_boostTimer != null ){
					string timeString = m_boostTimeSpan.ToString();
					m_boostTimer.SetEndTime( timeString );
				}

				// Cleared on every visible setup, so a reservation only survives a call that sets
				// it again.
				m_isReserveBoostEvent = false;
				if( ignoreEvent == false){
					// Example: the old timer shows 0 and the server sends 300, so the flag is set;
					// if the server sends 45, or the old timer still had 10 seconds, it stays
					// false.
					if ( seconds <= 0 && m_getGvgBoostTimeRemainingSecResponse.remainingSec > 60 )
					{
						m_isReserveBoostEvent = true;
					}
				}
			}
		}

		public void SetupBoostTimeInfo()
		{
			// Both labels share one dictionary; the rate is inserted with its default ToString
			// formatting.
			var dic = new Dictionary<TextWildCard, string>() {
				{EventTextWildCard.RATE, m_getGvgBoostTimeInfoResponse.rate.ToString ()} 
			};

			m_boostEffectLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_INFO_1, dic);
			m_gameBoostEffectLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_INFO_1, dic);
		}

		/// <summary>
		/// Same show or hide rule as the boost timer, but without the reservation logic.
		/// </summary>
		public void SetupBonusTime()
		{
			if( m_getGvgBonusTimeRemainingSecResponse.remainingSec <= 0 || m_getGvgEventInfoResponse.eventStatus == 3 || m_getGvgEventInfoResponse.eventStatus == 1 )
			{
				m_bonusTimeObject.SetActive( false );
				m_gameBonusTimeObject.SetActive( false );
			}
			else
			{
				m_bonusTimeObject.SetActive( true );
				m_gameBonusTimeObject.SetActive( true );
				m_bonusTimeSpan = new TimeSpan( 0, 0, m_getGvgBonusTimeRemainingSecResponse.remainingSec );
				if( m_bonusTimer != null ){
					string timeString = m_bonusTimeSpan.ToString();
					m_bonusTimer.SetEndTime( timeString );
				} 				
			}
		}

		public void SetupBonusTimeInfo()
		{
			var dic = new Dictionary<TextWildCard, string>() {
				{EventTextWildCard.RATE, m_getGvgBonusTimeInfoResponse.rate.ToString ()} 
			};

			m_bonusEffectLabel.Text = GetText(TextId.EVENT_GVG_BONUS_INFO, dic);

			m_gameBonusEffectLabel.Text = GetText(TextId.EVENT_GVG_BONUS_INFO, dic);
		}

		/// <summary>
		/// Fills the GP numerator and denominator pairs, restarts the recovery timer, gates the
		/// recovery and yell buttons, and schedules the recovery notification.
		/// </summary>
		public void SetupGuildPointInfo()
		{
			m_gpNumeratorLabel.Text = m_getGuildPointInfoResponse.gp.ToString();
			// Colours only when gp is strictly above maxGp; gp equal to maxGp keeps the default
			// colour.
			if( m_getGuildPointInfoResponse.gp > m_getGuildPointInfoResponse.maxGp )
			{
				m_gpNumeratorLabel.SetColor( EventAllStarsSceneManager.m_colorGpOver );
			}
			else
			{
				m_gpNumeratorLabel.SetColor( EventAllStarsSceneManager.m_colorGpDefault );
			}
			m_gpDenominatorLabel.Text = m_getGuildPointInfoResponse.maxGp.ToString();
			// The recovery timer restarts from recoverySec on every call, so repeated calls do not
			// accumulate.
			m_gpRecoverTimeSpan = new TimeSpan( 0, 0, m_getGuildPointInfoResponse.recoverySec );
			if( m_gpRecoverTimer != null ){
				string timeString = m_gpRecoverTimeSpan.ToString();
				m_gpRecoverTimer.SetEndTime( timeString );
			}

			m_gameGPNumeratorLabel.Text = m_getGuildPointInfoResponse.gp.ToString();
			if( m_getGuildPointInfoResponse.gp > m_getGuildPointInfoResponse.maxGp )
			{
				m_gameGPNumeratorLabel.SetColor( EventAllStarsSceneManager.m_colorGpOver );
			}
			else
			{
				m_gameGPNumeratorLabel.SetColor( EventAllStarsSceneManager.m_colorGpDefault );
			}
			m_gameGPDenominatorLabel.Text = m_getGuildPointInfoResponse.maxGp.ToString();

			// Recovery is offered only while below the cap and only in event status 2; being at or
			// over the cap disables both buttons.
			if( m_getGuildPointInfoResponse.gp < m_getGuildPointInfoResponse.maxGp && m_getGvgEventInfoResponse.eventStatus == 2)
			{
				m_gpRecoerButton.Enabled = true;
				m_gameGPRecoerButton.Enabled = true;
			}
			else
			{
				m_gpRecoerButton.Enabled = false;
				m_gameGPRecoerButton.Enabled = false;
			}

			// The yell labels and the yell button are optional widgets, so each is null-checked;
			// the GP labels above are not.
			if( m_yellGPLabel != null )
			{
				var dic = new Dictionary<TextWildCard, string>() {
					{ EventTextWildCard.YELL_USE_POINT, m_getGuildPointInfoResponse.yellGp.ToString () }, 
					{ EventTextWildCard.YELL_MAX_POINT, m_getGuildPointInfoResponse.maxYellGp.ToString () },	
				};

				m_yellGPLabel.Text = GetText(TextId.EVENT_GVG_YELL_GP, dic);
			}
			if( m_gameYellGPLabel != null )
			{
				var dic = new Dictionary<TextWildCard, string>() {
					{ EventTextWildCard.YELL_USE_POINT, m_getGuildPointInfoResponse.yellGp.ToString () }, 
					{ EventTextWildCard.YELL_MAX_POINT, m_getGuildPointInfoResponse.maxYellGp.ToString () },	
				};

				m_gameYellGPLabel.Text = GetText(TextId.EVENT_GVG_YELL_GP, dic);
			}

			if( m_gameYellButton != null )
			{
				// isYell is an integer flag, and only the value 1 enables the button.
				m_gameYellButton.Enabled = m_getGuildPointInfoResponse.isYell == 1;
			}

			// Re-registers the GP notification on each call, using recoverySec as the delay and
			// the event's endAt, which is passed in with it.
			MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set( LocalNotificationHelper.NotifyKey.GP, m_getGuildPointInfoResponse.recoverySec, m_getGvgEventInfoResponse.endAt, GetText( TextId.OPTION_NOTICE_GP_RECOVERY ) );
		}

		/// <summary>
		/// In statuses 1 and 3 this zeroes endSec on the stored response itself, so the hide branch
		/// is taken and later readers of that field also see 0.
		/// </summary>
		public void SetupComboInfo()
		{
			if( m_getGvgEventInfoResponse.eventStatus == 3 || m_getGvgEventInfoResponse.eventStatus == 1 )
			{
				m_getGvgComboInfoResponse.endSec = 0;
			}
			if( m_getGvgComboInfoResponse.endSec <= 0 )
			{
				m_comboGameObject.SetActive( false );
			}
			else
			{
				m_comboGameObject.SetActive( true );
				// Each label gets a fresh dictionary because all three reuse the COMBO_NUM
				// wildcard with different values.
				var dic = new Dictionary<TextWildCard, string>() {
					{ EventTextWildCard.COMBO_NUM, m_getGvgComboInfoResponse.count.ToString () }	
				};
				m_comboCountLabel.Text = GetText(TextId.EVENT_GVG_COMBO_NUM, dic);

				// The fraction is shown as a percentage rounded to one decimal: a bonus of 0.1234
				// gives 12.3. Math.Round's default midpoint rule rounds ties to the even digit.
				dic = new Dictionary<TextWildCard, string>() {
					{ EventTextWildCard.COMBO_NUM, Math.Round( m_getGvgComboInfoResponse.bonus * 100, 1).ToString() }
				};
				m_comboEffectLabel.Text = GetText(TextId.EVENT_GVG_COMBO_BONUS, dic);

				dic = new Dictionary<TextWildCard, string>() {
					{ EventTextWildCard.COMBO_NUM, Math.Round( m_getGvgComboInfoResponse.bonusLimit * 100, 1).ToString() }
				};
				m_comboEffectMaxLabel.Text = GetText(TextId.EVENT_GVG_COMBO_BONUS_MAX, dic);

				m_comboTimeSpan = new TimeSpan( 0, 0, m_getGvgComboInfoResponse.endSec );
				if( m_comboTimer != null ){
					string timeString = m_comboTimeSpan.ToString();
					m_comboTimer.SetEndTime( timeString );
				} 
			}
		}

		public void SetupBoostItem () {
			m_gameBoostItemLabel.Text = m_getGvgBoostItemNumResponse.count.ToString ();
		}

		/// <summary>
		/// Sorts the own-guild members, fills the guild name, logo and entry count, then rebuilds
		/// the team list when something shown changed. The parameters let a change of sequence
		/// status force a rebuild.
		/// </summary>
		public void SetupOwnGuildInfo( SeqStatus prevStatus, SeqStatus afterStatus )
		{
			EventAllStarsSceneManager scene = ParentScene as EventAllStarsSceneManager;

			// メンバー並び替え
			m_getGvgOwnGuildInfoResponse.guildMembers.Sort( (a, b) => { 
				// チームリーダーじゃなかったら、自分のチームを一番上にする
				if( a.isLeaderTeam == 0 && b.isLeaderTeam == 0 ){
					// Both a and b are non-leader teams here: the player's own team (matched
					// against the app model's teamId) sorts first. Example: with ownTeamA 1 and
					// ownTeamB 0, the result is -1, so a comes first.
					var ownTeamA = 0;
					if( a.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId )
					{
						ownTeamA = 1;
					}
					var ownTeamB = 0;
					if( b.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId )
					{
						ownTeamB = 1;
					}

					return ownTeamB - ownTeamA;
				}

				// リーダーチームを一番上にする
				return b.isLeaderTeam - a.isLeaderTeam;
			});

			// レスポンスが同じものなら何もしない
			if( m_prevGetGvgOwnGuildInfoResponse != null && m_prevGetGvgOwnGuildInfoResponse.Equals( m_getGvgComboInfoResponse ) ){
				return;
			}

			m_ownerGuildName.Text = m_getGvgOwnGuildInfoResponse.guildName;
			// Uses the first leader team in the sorted list for the guild logo; with no leader the
			// logo is left unchanged.
			foreach( GvgGuildMemberInfo m in m_getGvgOwnGuildInfoResponse.guildMembers )
			{
				if(m.isLeaderTeam == 1)
				{
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( m_ownerGuildLogoTexture, m.teamLogo );
					break;
				}
			}

			// Statuses 1 and 3 blank the member count; otherwise it shows entered members over
			// total, for example "3" of "5" when three of five have isEntry 1.
			if ( m_getGvgEventInfoResponse.eventStatus == 3 || m_getGvgEventInfoResponse.eventStatus == 1) {
				m_ownerGuildMemberNum.Text = string.Empty;
			} else {
				int entryMemberNum = 0;
				foreach( GvgGuildMemberInfo m in m_getGvgOwnGuildInfoResponse.guildMembers )
				{
					if( m.isEntry == 1 )
					{
						entryMemberNum++;
					}
				}

				var dic = new Dictionary <TextWildCard, string>() {
					{ EventTextWildCard.ENTRY_MEMBER_NUM, entryMemberNum.ToString () }, 
					{ EventTextWildCard.MEMBER_NUM, m_getGvgOwnGuildInfoResponse.guildMembers.Count.ToString() },
				};

				m_ownerGuildMemberNum.Text = GetText( TextId.EVENT_GVG_MEMBER_NUM, dic );
			}

			// The list is built in every status except 3, so status 1 still rebuilds it here,
			// unlike the count above.
			if( m_getGvgEventInfoResponse.eventStatus != 3 )
			{

				// UI
				Dictionary<int, string> dicPenelName = new Dictionary<int, string>();
				// Member 0 of each row goes to the right panel and member 1 to the left; the enemy
				// list uses the opposite order.
				dicPenelName.Add (0, "List_Right");
				dicPenelName.Add (1, "List_Left");

				var listItem = scene.GetPrefabFromName("ownguildteamlist");

				if( IsOwnGuildMemberChange() || IsOwnGuildParameterChange() || prevStatus != afterStatus ) // myGuildとmyGuildPrevの値を比較して変更があるときのみ
				{
					m_ownerGuildScrollView.RemoveAll();
					GameObject teamInstance = null;

					// count decides row and panel: even values start a new row item, so 5 members
					// give 3 rows, and the last row shows only its right panel.
					int count = 0;

					// 行、項目の移動の時がここで更新されるのでクリアしておく
					m_ownGuildTeamList = new List<OwnGuildTeam>();

					foreach( GvgGuildMemberInfo m in m_getGvgOwnGuildInfoResponse.guildMembers )
					{
						OwnGuildTeam team = new OwnGuildTeam ();
						team.m_guildMemberInfo = m;

						if( count % 2 == 0 ){
							// A new row starts with both panels hidden; each panel is switched on
							// only when a member is placed in it.
							teamInstance = m_ownerGuildScrollView.AddItem(listItem);
							
							GameObject panelRight = teamInstance.transform.FindChild(dicPenelName[0]).gameObject;
							if( panelRight ) {
								panelRight.SetActive(false);
							}
							
							GameObject panelLeft = teamInstance.transform.FindChild(dicPenelName[1]).gameObject;
							if( panelLeft ) {
								panelLeft.SetActive(false);
							}
						}
						// If AddItem gave no row, count is not advanced, so the next member tries
						// to start a row again.
						if( teamInstance == null ) {
							continue;
						}
						
						GameObject panel = teamInstance.transform.FindChild(dicPenelName[count % 2]).gameObject;
						panel.SetActive(true);
						
						GameObject obj = UnityExtention.FindChildPath (panel, "Team_Logo");
						if (obj != null) {
							UITexture tex = obj.GetComponent<UITexture> ();
							if (tex != null) {
								MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget (tex, m.teamLogo);
							}
						}

						// Icon_Leader, Mask, My_Team and Teammate are used without null checks, so
						// each row prefab must contain them.
						GameObject icon = UnityExtention.FindChildPath (panel, "Icon_Leader");
						if( m.isLeaderTeam == 1 )
						{
							icon.SetActive(true);
						}
						else
						{
							icon.SetActive(false);
						}

						GameObject maskObj = UnityExtention.FindChildPath (panel, "Mask");
						GameObject myTeamObj = UnityExtention.FindChildPath (panel, "My_Team");
						GameObject teammateObj = UnityExtention.FindChildPath (panel, "Teammate");

						// 自分のチーム
						if( m.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId )
						{
							myTeamObj.SetActive(true);
							teammateObj.SetActive( false );

							obj = UnityExtention.FindChildPath (myTeamObj, "Label_Team_Name");
							if( obj != null )
							{
								// AddComponent runs on every rebuild, but the row items are new
								// because the scroll view was emptied above.
								UITeamName teamName = obj.AddComponent<UITeamName>();
								if( teamName != null )
								{
									teamName.Set( m.teamName, m.teamId );
									teamName.labelTeamName.NoLocalize();
								}
							}

							obj = UnityExtention.FindChildPath(myTeamObj, "Label_Strength_Value");
							if (obj != null) {
								UILabel label = obj.GetComponent<UILabel> ();
								if (label != null) {
									label.text = m.teamPower.ToString();
									label.NoLocalize();
								}
							}

							if( maskObj != null ) 
							{
								maskObj.SetActive(false);
							}

						} else {
							myTeamObj.SetActive(false);
							teammateObj.SetActive( true );

							obj = UnityExtention.FindChildPath (teammateObj, "Label_Teammate_Name");
							if (obj != null) {
								UITeamName teamName = obj.AddComponent<UITeamName>();
								if( teamName != null )
								{
									teamName.Set( m.teamName, m.teamId );
									teamName.labelTeamName.NoLocalize();
								}
							}

							// For teammates, the entry flag drives three things: the "in" icon,
							// the mask, and whether the strength value is shown at all.
							obj = UnityExtention.FindChildPath (teammateObj, "Icon_In");
							if (obj != null) {
								if (m.isEntry == 1) {
									obj.SetActive (true);
									maskObj.SetActive(false);
								} else {
									obj.SetActive (false);
									maskObj.SetActive(true);
								}
							}

							obj = UnityExtention.FindChildPath (teammateObj, "Label_Strength_Value");
							if (obj != null) {
								if (m.isEntry == 1) {
									obj.SetActive (true);

									UILabel label = obj.GetComponent<UILabel> ();
									if (label != null) {
										label.text = m.teamPower.ToString ();
										label.NoLocalize();
									}
								} else {
									obj.SetActive (false);
								}
							}
						}

						// 戦闘エフェクト設定
						obj = UnityExtention.FindChildPath(panel, "Effect_Battle");
						if ( obj != null ) {
							team.m_battleEffect = obj;
						}
						
						m_ownGuildTeamList.Add (team);
						count++;
					}

					// OpenAllは内容物が変わっている時のみ実行
					if ( IsOwnGuildMemberChange() == false && IsOwnGuildParameterChange() && prevStatus == afterStatus ) 
					{
						m_ownerGuildScrollView.Open(true, false);
					}
				}
			}
		}

		// 値の変更に加えて、数自体も変わっているかをチェックする
		private bool IsOwnGuildMemberChange()
		{
			if( m_prevGetGvgOwnGuildInfoResponse == null ){
				return true;
			}

			if( m_getGvgOwnGuildInfoResponse.guildMembers.Count == 0 ){
				return true;
			}

			if( m_prevGetGvgOwnGuildInfoResponse.guildMembers.Count != m_getGvgOwnGuildInfoResponse.guildMembers.Count ){
				return true;
			}

			foreach( GvgGuildMemberInfo member in m_prevGetGvgOwnGuildInfoResponse.guildMembers )
			{
				var sameTeam = m_getGvgOwnGuildInfoResponse.guildMembers.Find( s => member.teamId == s.teamId );
				if( sameTeam == null ){
					return true;
				}

				var changedTeam = m_getGvgOwnGuildInfoResponse.guildMembers.Find( s => member.teamId == s.teamId && member.isLeaderTeam != s.isLeaderTeam );
				if( changedTeam != null ){
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Calling the member check first also ensures the previous response is non-null before its
		/// list is iterated below.
		/// </summary>
		private bool IsOwnGuildParameterChange()
		{
			// 数自体が違うのも変わっている内に入れる
			if( IsOwnGuildMemberChange() ){
				return true;
			}

			foreach( GvgGuildMemberInfo member in m_prevGetGvgOwnGuildInfoResponse.guildMembers )
			{
				// Any difference in entry, leader flag, logo, name or power on the same teamId
				// counts as a change.
				var changedTeam = m_getGvgOwnGuildInfoResponse.guildMembers.Find( s => 
					member.teamId == s.teamId && (member.isEntry != s.isEntry || member.isLeaderTeam != s.isLeaderTeam || member.teamLogo != s.teamLogo || member.teamName != s.teamName || member.teamPower != s.teamPower)
				);
				if( changedTeam != null ){
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Builds the opponent list in a fixed order: the first leader team, then non-leader
		/// members whose teamId is 0 or less, then those above 0. Members with other leader-flag
		/// values, and any extra leaders, are left out of the merged list.
		/// </summary>
		public void SetupEnemyGuildInfo( SeqStatus prevStatus, SeqStatus afterStatus )
		{
			if( m_getGvgEventInfoResponse.eventStatus == 3 || m_getGvgEventInfoResponse.eventStatus == 1)
			{
				// 相手ギルド（AI）を表示のみの場合は何もしない
				return;
			}

			EventAllStarsSceneManager scene = ParentScene as EventAllStarsSceneManager;

			// 見せ方を揃えるために、先ギルド情報とメンバー情報をマージしてから表示しています
			List<OpponentGuildMemberInfo> opMembers = new List<OpponentGuildMemberInfo> ();

			// ギルドマスター
			foreach( OpponentGuildMemberInfo m in m_getGvgOpponentGuildInfoResponse.opponentGuildMembers )
			{
				if(m.member.isLeaderTeam == 1)
				{
					opMembers.Add (m);
					break;
				}
			}
			// AI
			foreach( OpponentGuildMemberInfo m in m_getGvgOpponentGuildInfoResponse.opponentGuildMembers )
			{
				if( m.teamId <= 0 && m.member.isLeaderTeam == 0 )
				{
					opMembers.Add (m);
				}
			}
			// 対戦相手
			foreach( OpponentGuildMemberInfo m in m_getGvgOpponentGuildInfoResponse.opponentGuildMembers )
			{
				if( m.teamId > 0 && m.member.isLeaderTeam == 0 )
				{
					opMembers.Add (m);
				}
			}

			// イベント対戦相手情報を設定
			m_enemyGuildName.Text = m_getGvgOpponentGuildInfoResponse.guildName;
			foreach( OpponentGuildMemberInfo m in opMembers )
			{
				if(m.member.isLeaderTeam == 1)
				{
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( m_enemyGuildLogoTexture, m.member.teamLogo );
					break;
				}
			}

			// Counts every merged member whose teamId is not positive. Example: 6 merged members,
			// 2 with teamId above 0, gives aiNum 4 of 6. The leader is included in that count when
			// its teamId is 0 or less.
			int aiNum = opMembers.Count;
			foreach( OpponentGuildMemberInfo m in opMembers )
			{
				if( m.teamId > 0 )
				{
					aiNum--;
				}
			}

			var dic = new Dictionary<TextWildCard, string>() {
				{ EventTextWildCard.AI_MEMBER_NUM, aiNum.ToString () }, 
				{ EventTextWildCard.MEMBER_NUM, opMembers.Count.ToString() },
			};

			m_enemyGuildMemberNum.Text = GetText( TextId.EVENT_GVG_RIVAL_MEMBER_NUM, dic );

			// 要素の作成
			Dictionary<int, string> dicPenelName = new Dictionary<int, string>();
			dicPenelName.Add (0, "List_Left");
			dicPenelName.Add (1, "List_Right");

			// Same rebuild test as the own-guild list, using the opponent comparison helpers.
			if( IsEnemyGuildMemberChange() || IsEnemyGuildParameterChange() || prevStatus != afterStatus )
			{
				var listItem = scene.GetPrefabFromName("enemyguildteamlist");

				{
					m_enemyGuildTeamList = new List<EnemyGuildTeam>();

					m_enemyGuildScrollView.RemoveAll();
					GameObject teamInstance = null;

					int count = 0;
					foreach( var m in opMembers )
					{

						EnemyGuildTeam team = new EnemyGuildTeam ();
						team.m_enemyGuildMemberInfo = m;

						if( count % 2 == 0 ){
							teamInstance = m_enemyGuildScrollView.AddItem(listItem);
							
							GameObject panelRight = teamInstance.transform.FindChild(dicPenelName[0]).gameObject;
							if( panelRight ) {
								panelRight.SetActive(false);
							}
							
							GameObject panelLeft = teamInstance.transform.FindChild(dicPenelName[1]).gameObject;
							if( panelLeft ) {
								panelLeft.SetActive(false);
							}
						}
						if( teamInstance == null ) {
							continue;
						}

						GameObject panel = teamInstance.transform.FindChild (dicPenelName [count % 2]).gameObject;
						panel.SetActive(true);
						
						GameObject obj = UnityExtention.FindChildPath (panel, "Team_Logo");
						if (obj != null) {
							UITexture tex = obj.GetComponent<UITexture> ();
							if (tex != null) {
								MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget (tex, m.member.teamLogo);
							}
						}
						
						obj = UnityExtention.FindChildPath (panel, "Label_Team_Name");
						if (obj != null) {
							UILabel label = obj.GetComponent<UILabel> ();
							if (label != null) {
								label.text = m.member.teamName;
								label.NoLocalize();
							}
						}

						obj = UnityExtention.FindChildPath (panel, "Icon_Leader");
						if( obj != null ) {
							if (m.member.isLeaderTeam == 1) {
								obj.SetActive (true);
							} else {
								obj.SetActive (false);
							}
						}
						
						obj = UnityExtention.FindChildPath (panel, "Label_Strength_Value");
						if (obj != null) {
							UILabel label = obj.GetComponent<UILabel> ();
							if (label != null) {
								label.text = m.member.teamPower.ToString ();
								label.NoLocalize();
							}
						}
						
						obj = UnityExtention.FindChildPath (panel, "Condition");
						if (obj != null) {
							UISprite sprite = obj.GetComponent<UISprite> ();
							if (sprite != null) {
								// The integer condition is cast to TeamCondition, and the scene
								// maps it to a sprite name.
								sprite.spriteName = scene.GetConditionSpriteName ((TeamCondition)m.condition);
							}
						}

						obj = UnityExtention.FindChildPath( panel, "Button_Play" );
						if( obj != null )
						{
							// A new button wrapper is created per row on every rebuild, each with
							// OnClickPlayGame attached.
							team.m_btn = new AppUIButton( obj, AppUIButton.Type.None );
							team.m_btn.onClick += OnClickPlayGame;
						}

						GameObject crushObj = UnityExtention.FindChildPath (panel, "Crush");
						// Only teamId exactly 0 leaves the row playable; any other value shows the
						// Crush overlay and disables the button.
						if( m.teamId == 0 )
						{
							crushObj.SetActive (false);
							team.m_btn.Enabled = true;
						}
						else
						{
							crushObj.SetActive (true);
							team.m_btn.Enabled = false;
							// Looks up the own-guild member whose teamId matches, to show that
							// team's logo and name on the overlay; with no match the overlay keeps
							// its prefab content.
							foreach( GvgGuildMemberInfo mem in m_getGvgOwnGuildInfoResponse.guildMembers )
							{
								if( mem.teamId == m.teamId )
								{
									obj = UnityExtention.FindChildPath (panel, "Crush/Team_Logo");
									if (obj != null) {
										var texture = obj.GetComponent<UITexture> ();
										if ( texture != null) {
											MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( texture, mem.teamLogo, false, ()=>
											{					
												UnityExtention.DestroyChildren( texture.gameObject );			
											});
										}
									}

									obj = UnityExtention.FindChildPath (panel, "Crush/Label");
									if (obj != null) {
										UILabel label = obj.GetComponent<UILabel> ();
										if (label != null) {
											var dic1 = new Dictionary<TextWildCard, string>() {
												{ EventTextWildCard.TEAM_NAME, mem.teamName }, 
											};
											label.text = GetText(TextId.EVENT_GVG_MATCH_ERROR_TEXT_MEMBER_CRUSHING, dic1, true);
										}
									}
								}
							}
						}

						// 戦闘エフェクト設定
						obj = UnityExtention.FindChildPath(panel, "Effect_Battle");
						if ( obj != null ) {
							team.m_battleEffect = obj;
						}

						m_enemyGuildTeamList.Add (team);
						count++;
					}

					// Opens when the member set changed, or when only parameters changed with the
					// status unchanged; the rest, a rebuild driven only by a status change, does
					// not open.
					if( (IsEnemyGuildMemberChange() == false && IsEnemyGuildParameterChange() && prevStatus == afterStatus ) ||
					   IsEnemyGuildMemberChange()
					   )
					{
						m_enemyGuildScrollView.Open(true, false);
					}
				}
			}

			// 撃破ボーナス
			var dic2 = new Dictionary<TextWildCard, string>() {
				{ EventTextWildCard.DEFAET_GP_BONUS, m_getGvgOpponentGuildInfoResponse.defeatBonus.ToString () }, 
			};
			m_gameDefeatPointLabel.Text = GetText(TextId.EVENT_GVG_MATCH_RIVAL_GUILD_CRUSHING_POINT, dic2 );
		}

		/// <summary>
		/// Matches entries by the inner member teamId and does not check leader flags, unlike the
		/// own-guild version.
		/// </summary>
		private bool IsEnemyGuildMemberChange()
		{
			if( m_prevGetGvgOpponentGuildInfoResponse == null ){
				return true;
			}
			
			if( m_getGvgOpponentGuildInfoResponse.opponentGuildMembers.Count == 0 ){
				return true;
			}
			
			if( m_prevGetGvgOpponentGuildInfoResponse.opponentGuildMembers.Count != m_getGvgOpponentGuildInfoResponse.opponentGuildMembers.Count ){
				return true;
			}
			
			foreach( OpponentGuildMemberInfo member in m_prevGetGvgOpponentGuildInfoResponse.opponentGuildMembers )
			{
				var sameTeam = m_getGvgOpponentGuildInfoResponse.opponentGuildMembers.Find( s => member.member.teamId == s.member.teamId );
				if( sameTeam == null ){
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Also reports a change of the outer teamId, which switches a row between playable and
		/// crushed.
		/// </summary>
		private bool IsEnemyGuildParameterChange()
		{
			// 数自体が違うのも変わっている内に入れる
			if( IsEnemyGuildMemberChange() ){
				return true;
			}
			
			foreach( OpponentGuildMemberInfo member in m_prevGetGvgOpponentGuildInfoResponse.opponentGuildMembers )
			{
				var changedTeam = m_getGvgOpponentGuildInfoResponse.opponentGuildMembers.Find( s => 
				   member.member.teamId == s.member.teamId && ( member.teamId != s.teamId || member.member.teamPower != s.member.teamPower || member.condition != s.condition || member.member.teamLogo != s.member.teamLogo || member.member.teamName != s.member.teamName )
				);
				if( changedTeam != null ){
					return true;
				}
			}
			return false;
		}
	}
}
