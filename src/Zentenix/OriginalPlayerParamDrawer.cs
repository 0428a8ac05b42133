/*
 * Draws six parameter gauges and the ability frame for a player. Type 2 gets the pitcher layout
 * and any other type the batter layout. Each gauge shows the base value and the value with
 * training added, on a 0 to 1000 scale with the total capped at ParameterMax. It also shows a rank
 * sprite, or the MAX sprite at the cap, and an optional total and training label.
 */
using UnityEngine;
using System;
using System.Text;
using Zentenix.ProtocolService;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Original;

namespace Zentenix
{
	/// オリジナル選手の能力表示
	public class OriginalPlayerParamDrawer : UIElement
	{
		/// <summary>
		/// SetParameter fills entries 0 to 5, so six are needed.
		/// </summary>
		[SerializeField] public List<ParameterGauge> GaugeList;			//!<	ゲージ一式
		
		[SerializeField] public UILabel	TrainingNum;					//!<	トレーニング回数（作成中）
		
		[SerializeField] public GameObject	BatterAbility;				//!<	能力表示枠（左）
		[SerializeField] public GameObject	PitcherAbility;				//!<	能力表示枠（右）
		[SerializeField] public UIAbilityPitcherHelper	BreakingBallRanks;	//!<	能力表示用クラス（左）
		[SerializeField] public UIAbilityBatterHelper	BatterAbilityRanks;	//!<	能力表示用クラス（右）
		
		/// ゲージリスト
		[Serializable]
		public class ParameterGauge
		{
			public UISprite	normalGauge;		//!<	トレ前ゲージ
			
			public UISprite	trainingGauge;		//!<	トレ込みゲージ
			
			public UISprite	rank;				//!<	能力ランクのスプライト
			
			public GameObject	batterCaption;		//!<	打席に立ちランクのスプライト（左）
			
			public GameObject	pitcherCaption;		//!<	投手モーションランクのスプライト（右）

            public UILabel totalValue;              // 総合値

			public UILabel trainingValue;           // トレーニングによる加算値
		}
		
		/// <summary>
		///	初期化処理
		/// </summary>
		void Start()
		{
		}
		
		/// <summary>
		///	ゲージと能力アイコンの表示パラメータを設定するAPI
		/// </summary>
		public void SetParameter( PlayerInfoExtends playerEx )
		{
			// Type 2 is treated as a pitcher; every other type value falls to the batter branch.
			if( playerEx.playerInfo.type == 2 )
			{
				PitcherAbility.SetActive(true);
				BatterAbility.SetActive(false);
				BreakingBallRanks.SetData( playerEx, null );
				for( int n=0; n<6; n++ )
				{
					SetDisplayParameter( false, n, playerEx.playerCapabilities[n].playerParam );
				}
			}
			else
			{
				BatterAbility.SetActive(true);
				PitcherAbility.SetActive(false);
				BatterAbilityRanks.SetData( playerEx, null );
				for( int n=0; n<6; n++ )
				{
					SetDisplayParameter( true, n, playerEx.playerCapabilities[n].playerParam );
				}
			}
		}
		
		/// <summary>
		///	能力画像の設定
		/// </summary>
		private void SetDisplayParameter( bool bBatter, int idx, PlayerParam param )
		{
			// The total is capped, e.g. base 600, other 150 and max 700 give 700; normalGauge then
			// fills to 0.6 and trainingGauge to 0.7.
			int paramSum = Mathf.Min( param.paramBase + param.paramOther, OriginalDefines.ParameterMax( bBatter, idx ) );

			// 画像設定
			GaugeList[idx].batterCaption.SetActive(bBatter);
			GaugeList[idx].pitcherCaption.SetActive(!bBatter);
			GaugeList[idx].normalGauge.fillAmount = (float)(param.paramBase)/1000.0f;
			GaugeList[idx].trainingGauge.fillAmount = (float)paramSum/1000.0f;
			// Below the cap the rank comes from the total; at the cap the MAX sprite is used
			// instead.
			if( paramSum < OriginalDefines.ParameterMax( bBatter, idx ) )
			{
				GaugeList[idx].rank.spriteName = Define.Player.PlayerDefines.rankSpriteSelector.Rank( Define.Player.CardDefines.GetBasicParamerterRank( paramSum ) );
			}
			else
			{
				GaugeList[idx].rank.spriteName = "UIParts_icon_parameter_MAX";
			}
			
			// 総合値
			if( GaugeList[idx].totalValue != null )
			{
				// Skipped when the gauge has no total label.
				GaugeList[idx].totalValue.text = paramSum.ToString();
				Define.Player.CardDefines.SetLabelValue( GaugeList[idx].totalValue, paramSum );
			}
			
			// トレーニング値
			if( GaugeList[idx].trainingValue != null )
			{
				// A positive training value is shown as the addition text followed by the number;
				// zero or negative shows the hyphen text.
				if( param.paramOther > 0 )
				{
					StringBuilder str = new StringBuilder();
					str.Append( GetText(TextId.COMM_ADDITION ) );
					str.Append( param.paramOther );

					GaugeList[idx].trainingValue.text = str.ToString();
				}
				else
				{
					GaugeList[idx].trainingValue.text = GetText(TextId.COMM_HYPHEN );
				}
			}
		}
	}
}
