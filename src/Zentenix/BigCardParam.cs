using UnityEngine;
using Zentenix.Define.BigCard;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	/// <summary>
	/// ビッグカードのパラメータ
	/// </summary>
	public class BigCardParam {
		/// <summary>
		/// プレイヤー情報
		/// </summary>
		public PlayerInfo Player;
		public long PlayerId;
		public ManagerCard Manager;
		public OriginalPlayerInfoEx Original;
		/// <summary>
		/// 表示モード
		/// </summary>
		public BigCardDispType DispType;
		/// <summary>
		/// チームロゴID
		/// </summary>
		public int TeamLogoId;
		/// <summary>
		/// SPエフェクトブースト
		/// </summary>
		public bool SpEffectBoost;
		/// <summary>
		/// 監督権限（養成所、マスターからの支援依頼で指定可能）
		/// </summary>
		public bool canAppointLeaeder;
		/// <summary>
		/// 選手詳細をサーバから取得して表示する (the card shows the player as BigCardSceneWorker.AddBigCardScene
		/// fetches it, not only the info the caller holds)
		/// </summary>
		public bool isRequestPlayerDetail;

		/// <summary>
		/// Player-card constructor; the manager and original constructors chain through it with a
		/// null playerInfo.
		/// </summary>
		public BigCardParam(PlayerInfo playerInfo, BigCardDispType dispType = BigCardDispType.Full, int teamLogoId = 0, bool spEffectBoost = false, bool appointLeaeder = false, bool isRequestPlayerDetail = false) {
			this.Player = playerInfo;
			this.isRequestPlayerDetail = isRequestPlayerDetail;
			this.DispType = dispType;
			this.TeamLogoId = teamLogoId;
			this.SpEffectBoost = spEffectBoost;
			this.canAppointLeaeder = appointLeaeder;
		}
		
		/// <summary>
		/// Id-only form; Player stays null and canAppointLeaeder stays false.
		/// </summary>
		public BigCardParam(long playerId, BigCardDispType dispType = BigCardDispType.Full, int teamLogoId = 0,bool spEffectBoost = false) {
			this.PlayerId = playerId;
			this.DispType = dispType;
			this.TeamLogoId = teamLogoId;
			this.SpEffectBoost = spEffectBoost;
		}

        //監督
        //カード情報
        public BigCardParam(ManagerCard managerCard, BigCardDispType dispType = BigCardDispType.Full) : this(null,dispType,0) {
            // The chained constructor already set DispType; it is set again here with the same
            // value.
            this.Manager = managerCard;
            this.DispType = dispType;
        }

        //オリジナル
        //カード情報
        public BigCardParam(OriginalPlayerInfoEx originalPlayerInfo, BigCardDispType dispType = BigCardDispType.Full) : this(null, dispType, 0) {
            this.Original = originalPlayerInfo;
            this.DispType = dispType;
        }
    }
}
