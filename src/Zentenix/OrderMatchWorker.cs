/*
 * Receives a match-info response, stores the battle points and skill key group, and runs the
 * panel's confirmation coroutines in a fixed order: unconfirmed results, then the skill key
 * change, then BP recovery. Each step waits for the previous one to be confirmed. It also keeps
 * the battle point count used for local spending and listens on the ExciteMatch cue stream for
 * team selection.
 */
using System.Collections;
using System.Collections.Generic;


namespace Zentenix {

	public class OrderMatchWorker : MonoBehaviourExtends, ICueReceiverBase, ICueReceiver<ExciteMatchCue> {

		public OrderMatchPanel OrderPanel;

		public int UserBp;
		public int MaxBp;
		public static bool TeamOrderError = false;
		public static bool TeamOrderLack = false;
		public int SkillKeyCount;

		public int SkillMaterialTypeGroupId;

		public List<Zentenix.ProtocolService.Param.ItemInfo> SkillKeyList;

		public class SkillMaterialData {
			public int ItemId;
			public int SkillGroupId;
		}

		// Callback Tables.

		private Cue.CallBackTable<ExciteMatchCue> CallBackTable;

		void Start() {
			this.AddCueReceiver( Cue.Stream.ExciteMatch, this );
		}

		void Update() {
		}

		void OnDestroy() {
			this.RemoveCueReceiver( this );
		}

		/// <summary>
		/// skillKey true shows the change caption for the response's group, and recover true shows
		/// the recovery caption. The coroutine starts before SkillKeyList is sorted by ascending
		/// mid.
		/// </summary>
		public void SetOrderMatch( Zentenix.ProtocolService.GetExciteMatchInfo.Response res, bool skillKey = false, bool recover = false ) {
			this.UserBp = res.battlePoint;
			this.MaxBp = res.maxBattlePoint;
			this.SkillMaterialTypeGroupId = res.skillMaterialTypeGroupId;

			int type = skillKey == false ? -1 : res.skillMaterialTypeGroupId;

			StartCoroutine( this.OrderMatchEvent( res, type, recover ) );
			this.SkillKeyList.Sort( ( Zentenix.ProtocolService.Param.ItemInfo a, Zentenix.ProtocolService.Param.ItemInfo b ) => a.mid - b.mid );
		}

		/// <summary>
		/// Each step runs only when it applies; a yielded StartCoroutine waits until that step's
		/// confirmation.
		/// </summary>
		private System.Collections.IEnumerator OrderMatchEvent( Zentenix.ProtocolService.GetExciteMatchInfo.Response res, int skillKeyType = -1, bool recover = false ) {
			if( res.unconfirmMatchResult != null && res.unconfirmMatchResult.Count > 0 ) {
				yield return StartCoroutine( this.OrderPanel.SetUnconfirmationResult( res.unconfirmMatchResult ) );
			}
			if( skillKeyType >= 0 ) {
				yield return StartCoroutine( this.OrderPanel.ChangeSkillKeyType( skillKeyType ) );
			}
			if( recover == true ) {
				yield return StartCoroutine( this.OrderPanel.BpRecoverEvent( this.UserBp, this.MaxBp ) );
			}
		}

		/// <summary>
		/// Positive use spends points and negative use restores them. The call is ignored if the
		/// result would fall below zero, or if a restore would exceed MaxBp. For example, with 3 of
		/// 10, use 5 or use -8 does nothing.
		/// </summary>
		public void SetTicketCount( int use = 1 ) {
			if( this.UserBp - use < 0 || ( use < 0 && (this.UserBp - use) > this.MaxBp ) ) {
				return;
			}
			this.UserBp -= use;
			this.OrderPanel.SetTicketCount( this.UserBp );
		}

		public void SetDrumroll() {
			this.OrderPanel.SetDrumRoll( this.SkillMaterialTypeGroupId );
		}

		/// <summary>
		/// The table is built on the first cue. Only SelectTeam is registered, and its parameter is
		/// cast to long as the team id.
		/// </summary>
		public void OnReceivedCue( ExciteMatchCue cue ) {
			if( this.CallBackTable == null ) {
				this.CallBackTable = new Cue.CallBackTable<ExciteMatchCue> {
					{ ExciteMatchCue.Id.SelectTeam, ( c ) => { this.OnReceivedCue_SelectOpponentTeam( ( long )c.parameter ); } }
				};
			}
			this.CallBackTable.Execute( cue );
		}

		private void OnReceivedCue_SelectOpponentTeam( long teamId ) {
			// The chosen opponent team is stored on the game panel.
			this.OrderPanel.GamePanel.SelectedTeamId = teamId;
		}
	}
}
