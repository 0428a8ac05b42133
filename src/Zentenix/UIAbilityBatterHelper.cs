/*
 * Shows a batter's batting-order and fielding-position aptitudes as rank sprites held in
 * FielderDetail. SetData hides the whole object for non-batters. Otherwise it clears every
 * assigned sprite and then fills only those whose values qualify, so ranks from a previous player
 * are not left behind. The sprite-setting step is injected: the override used by
 * UIAbilityHelper.SetParameters resolves ids through a SpriteStocker, while a direct call without
 * a setter falls back to DefaultSetSprite.
 */
using System;
using Zentenix.Define.Player;

namespace Zentenix
{
	/// <summary>
	/// 能力パラメータセット用ヘルパー
	/// </summary>
	public class UIAbilityBatterHelper : UIAbilityHelper
	{
		/// <summary>
		/// Sprite slots assigned in the inspector. Each may be null, and SetData checks every one
		/// before use.
		/// </summary>
		[Serializable]
		public class FielderDetail
		{
			/// <summary>
			/// 打順適正層
			/// </summary>
			public UISprite orderLevelTop;
			/// <summary>
			/// 打順適正中間層
			/// </summary>
			public UISprite orderLevelCleanup;
			/// <summary>
			/// 打順適正低層
			/// </summary>
			public UISprite orderLevelBottom;

			/// <summary>
			/// 1Bポジション適性
			/// </summary>
			public UISprite position1B;
			/// <summary>
			/// 2Bポジション適性
			/// </summary>
			public UISprite position2B;
			/// <summary>
			/// 3Bポジション適性
			/// </summary>
			public UISprite position3B;
			/// <summary>
			/// SSポジション適性
			/// </summary>
			public UISprite positionSS;
			/// <summary>
			/// OFポジション適性
			/// </summary>
			public UISprite positionOF;
			/// <summary>
			/// Cポジション適性
			/// </summary>
			public UISprite positionC;
		}

		public FielderDetail detail;


		/// <summary>
		/// Calls through so the base class's Awake setup still runs.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
		}

		// Use this for initialization
		void Start()
		{
		}

		void OnDestroy()
		{
		}

		/// <summary>
		/// Adapts the base signature: each rank id is turned into a sprite location by
		/// paramIconStocker and applied with SpriteLocation.SetSprite.
		/// </summary>
		public override void SetData(PlayerInfoExtends data, CardDefines cardDefines, SpriteStocker paramIconStocker)
		{
			Action<UISprite, int> setSprite = (sprite, id) =>
			{
				var loc = paramIconStocker.GetSpriteLocation(id);
				SpriteLocation.SetSprite(sprite, loc);

			};
			SetData(data, setSprite);
		}


		/// <summary>
		/// パラメータセット
		/// </summary>
		public void SetData(PlayerInfoExtends data, Action<UISprite, int> actionSpriteSet = null)
		{
			// Without a setter, sprite names come straight from the rank selector.
			if (actionSpriteSet == null)
			{
				actionSpriteSet = this.DefaultSetSprite;
			}

			// Null data passes this check, so it shows the object with the blank sprites set
			// below.
			if (data != null && data.playerInfo.type != Define.OriginalPlayer.PlayerType.BATTER)
			{
				NGUITools.SetActive(this.gameObject, false);
				return;
			}

			NGUITools.SetActive(this.gameObject, true);

			//------------------------------------------
			// スプライトの初期化
			//------------------------------------------
			if (this.detail.orderLevelTop != null)
			{
				this.detail.orderLevelTop.spriteName = string.Empty;
			}
			if (this.detail.orderLevelCleanup != null)
			{
				this.detail.orderLevelCleanup.spriteName = string.Empty;
			}
			if (this.detail.orderLevelBottom != null)
			{
				this.detail.orderLevelBottom.spriteName = string.Empty;
			}
			if (this.detail.position1B != null)
			{
				this.detail.position1B.spriteName = string.Empty;
			}
			if (this.detail.position2B != null)
			{
				this.detail.position2B.spriteName = string.Empty;
			}
			if (this.detail.position3B != null)
			{
				this.detail.position3B.spriteName = string.Empty;
			}
			if (this.detail.positionSS != null)
			{
				this.detail.positionSS.spriteName = string.Empty;
			}
			if (this.detail.positionOF != null)
			{
				this.detail.positionOF.spriteName = string.Empty;
			}
			if (this.detail.positionC != null)
			{
				this.detail.positionC.spriteName = string.Empty;
			}

			// Stops after clearing, which leaves every sprite blank.
			if (data == null)
			{
				return;
			}


			//------------------------------------------
			// 打順適正
			//------------------------------------------
			if (this.detail.orderLevelTop != null)
			{
				// Each order slot sums its PlayerParam parts and maps the total to a rank id
				// through GetBattingSenseId.
				actionSpriteSet(this.detail.orderLevelTop, CardDefines.GetBattingSenseId(PlayerInfoExtends.PlayerParamSum(data.playerInfo.battingOrderAptitude.top)));
			}
			if (this.detail.orderLevelCleanup != null)
			{
				actionSpriteSet(this.detail.orderLevelCleanup, CardDefines.GetBattingSenseId(PlayerInfoExtends.PlayerParamSum(data.playerInfo.battingOrderAptitude.cleanup)));
			}
			if (this.detail.orderLevelBottom != null)
			{
				actionSpriteSet(this.detail.orderLevelBottom, CardDefines.GetBattingSenseId(PlayerInfoExtends.PlayerParamSum(data.playerInfo.battingOrderAptitude.bottom)));
			}


			//------------------------------------------
			// 守備適性
			//------------------------------------------
			var infoReactionLevel = data.playerInfo.reactionLevel;
			// The main position lowers the display threshold for its own slot in the checks below.
			var mainPosition = (MainPositionType)data.playerInfo.mainPositionId;
			int paramValue = 0;
			int levelType = 0;

			// １塁
			paramValue = PlayerInfoExtends.PlayerParamSum(infoReactionLevel.firstBase);
			// && binds tighter than ||. A position is shown if it is the main position with a sum
			// above 100, or if the sum is 400 or more at any position. Example: 250 at first base
			// shows only when the main position is FIRST. As in the batting order section above,
			// the sprite is null-checked here.
			if (this.detail.position1B != null && (paramValue > 100 && mainPosition == MainPositionType.FIRST || paramValue >= 400))
			{
				levelType = CardDefines.GetDefenceSenseId(paramValue);
				actionSpriteSet(this.detail.position1B, levelType);
			}

			// ２塁
			paramValue = PlayerInfoExtends.PlayerParamSum(infoReactionLevel.secondBase);
			// Applies the same rule as first base, with SECOND as the main position.
			if (this.detail.position2B != null && (paramValue > 100 && mainPosition == MainPositionType.SECOND || paramValue >= 400))
			{
				levelType = CardDefines.GetDefenceSenseId(paramValue);
				actionSpriteSet(this.detail.position2B, levelType);
			}

			// 3B
			paramValue = PlayerInfoExtends.PlayerParamSum(infoReactionLevel.thirdBase);
			// Applies the same rule, with THIRD as the main position.
			if (this.detail.position3B != null && (paramValue > 100 && mainPosition == MainPositionType.THIRD || paramValue >= 400))
			{
				levelType = CardDefines.GetDefenceSenseId(paramValue);
				actionSpriteSet(this.detail.position3B, levelType);
			}

			// SS
			paramValue = PlayerInfoExtends.PlayerParamSum(infoReactionLevel.shortBase);
			// Applies the same rule, with SHORTSTOP as the main position.
			if (this.detail.positionSS != null && (paramValue > 100 && mainPosition == MainPositionType.SHORTSTOP || paramValue >= 400))
			{
				levelType = CardDefines.GetDefenceSenseId(paramValue);
				actionSpriteSet(this.detail.positionSS, levelType);
			}

			// OF
			paramValue = PlayerInfoExtends.PlayerParamSum(infoReactionLevel.outfield);
			// Applies the same rule, with OUTFIELD as the main position.
			if (this.detail.positionOF != null && (paramValue > 100 && mainPosition == MainPositionType.OUTFIELD || paramValue >= 400))
			{
				levelType = CardDefines.GetDefenceSenseId(paramValue);
				actionSpriteSet(this.detail.positionOF, levelType);
			}

			// 捕手
			paramValue = PlayerInfoExtends.PlayerParamSum(infoReactionLevel.catcher);
			// Applies the same rule, with CATCHER as the main position; a position that fails its
			// check keeps the empty sprite name set earlier.
			if (this.detail.positionC != null && (paramValue > 100 && mainPosition == MainPositionType.CATCHER || paramValue >= 400))
			{
				levelType = CardDefines.GetDefenceSenseId(paramValue);
				actionSpriteSet(this.detail.positionC, levelType);
			}
		}

		/// <summary>
		/// Used when no setter is given. It needs a non-null sprite, which every caller in SetData
		/// checks first.
		/// </summary>
		private void DefaultSetSprite(UISprite sprite, int id)
		{
			sprite.spriteName = PlayerDefines.rankSpriteSelector.Rank(id);
		}
	}
}
