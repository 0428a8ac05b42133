/*
 * Shows a score display each time a Scoring message arrives. It plays a sound and fills in both
 * teams' names, logos and colours, the competition logo and the inning label. It then sets digit
 * sprites for the batting team's score before and after the at-bat and for the other team's
 * unchanged score. The display runs as two tween groups on the UIPlayTween of the same GameObject:
 * Finished advances animationGroup after each group, and CoFinishAnimation waits a configured time
 * after the first, starts the second, and hides the children after the last. A TerminateUI message
 * hides the children at any point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// スコア
	/// </summary>
	public class BaseballUIScore : BaseballUIMonoBehavior
	{
		/// <summary>
		/// Holds one team's widgets. SetTeamData indexes teamObjects by the integer value of
		/// TeamSide, while Scoring also uses index 0 for the visitor branch and 1 for home, so the
		/// inspector order has to agree with both.
		/// </summary>
		[System.Serializable]
		public class scoreTeamObjects
		{
			public UILabel	teamName;		// チーム名
			public UITexture teamLogo;		// チームのロゴ
			/// <summary>
			/// scoreStay is shown for the side not batting, scoreOut carries the batting side's
			/// score before the at-bat, and scoreIn carries it after; each has children
			/// Score_Double_1 and Score_Double_2 for the tens and ones digits.
			/// </summary>
			public GameObject scoreStay;	// 無得点用オブジェクト
			public GameObject scoreOut;		// 失点用オブジェクト
			public GameObject scoreIn;		// 得点用オブジェクト
			public GameObject effectScore;	// エフェクト
			/// <summary>
			/// Every sprite here takes the team's UI colour but keeps its own alpha.
			/// </summary>
			public UISprite[] windowColor;	// ウィンドウカラー
		}
		
		// アニメーショングループ
		private 	const	int	animaGroupMax = 2;
		public      UILabel		labelIning;		// 回数ラベル
		public      UISprite 	pennantLogo;    // 大会ロゴ
		public 		scoreTeamObjects[]	teamObjects;
		/// <summary>
		/// Counts finished tween groups: 0 while the first group plays, 1 after it, 2 after the
		/// second, at which point animaGroupMax is reached and the display is hidden.
		/// </summary>
		private		int			animationGroup;	// 現在のアニメーショングループ
		/// <summary>
		/// Horizontal distance of each digit from the centre when a score has two digits; the tens
		/// sprite goes to x = -30 and the ones sprite to x = +30.
		/// </summary>
		private		float		scoreOffset = 30;


		/// <summary>
		/// The GameObject must carry a UIPlayTween, since its onFinished list is used without a
		/// null check.
		/// </summary>
		protected override void OnStart()
		{			

			// 終了通知用コールバック
			UIPlayTween tween = this.GetComponent<UIPlayTween>();
			// EventDelegate.Set replaces whatever was on onFinished, so Finished is the only
			// finish callback afterwards.
			EventDelegate.Set( tween.onFinished, Finished );

			// 表示開始通知を受け取る
			messageResponse.Add( BaseballEventMessage.MessageType.Scoring, UpdateStart );
			
			// 終了通知受取前に非表示にされた時用
			messageResponse.Add( BaseballEventMessage.MessageType.TerminateUI, HideObject );
			
			
			// デフォルト非表示
			SetChildActive( gameObject, false );
		}


		// -------------------------------------------------------------------------
		/// <summary>
		/// UI表示開始。表示開始を受け取る
		/// </summary>
		private void UpdateStart( BaseballEventMessage message )
		{
			// The sound choice reads the engine's current at-bat, while CoUpdateStart reads the
			// scene data carried by the message.
			BaseballSceneAtBatData atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
			// The first sound plays only when isSayonara is set and IsHR holds for the batted
			// result; every other scoring at-bat plays the second.
			if( atbatData.isSayonara && BaseballSceneQuery.IsHR( atbatData.BattedResultInfo ) ){
				BaseballSeUtility.PlayWithAisac( 1027 );	//さよなら得点
			}
			else{
				BaseballSeUtility.PlayWithAisac( 1014 );	//得点一般
			}
			// Stopping coroutines first cancels a CoFinishAnimation still waiting from an earlier
			// score, so the old display's timer cannot advance or hide the new one.
			StopAllCoroutines();
			StartCoroutine( CoUpdateStart(message) );
		}
		
		
		/// <summary>
		/// 外部から非表示にされた。表示通知を受け取る
		/// </summary>
		private void HideObject( BaseballEventMessage message )
		{
			// ひとまず呼ばれてそのまま往生する方法をとる
			SetChildActive( gameObject, false );
		}
		

		/// <summary>
		/// UI表示開始
		/// </summary>
		private IEnumerator CoUpdateStart( BaseballEventMessage message )
		{
		
			// ひとまず呼ばれたら表示する方向で
			SetChildActive( gameObject, true );

			// The message payload must be a BaseballSceneData, or reading CurrentAtBatData on the
			// next line fails.
			BaseballSceneData BaseballSceneData = message.GetUserData<BaseballSceneData>();
			BaseballSceneAtBatData atbatData = BaseballSceneData.CurrentAtBatData;
			// Resetting to 0 makes Scoring start the first tween group and makes Finished count
			// from the beginning again.
			animationGroup = 0;			

			SetTeamData( BaseballSceneData, ConstBaseballCommon.TeamSide.Visitor );
			SetTeamData( BaseballSceneData, ConstBaseballCommon.TeamSide.Home );

			// カットインロゴと音声
			if( UIBaseballHelper.sceneInfo != null )
			{
				// A game type not listed leaves spriteName as it was, which may still be the logo
				// from an earlier display.
				switch (UIBaseballHelper.sceneInfo.param.GameType )
				{	
				case UIBaseballHelper.GameType.Pennant:
					pennantLogo.spriteName = "UIparts_logo_pennant";
					break;
				case UIBaseballHelper.GameType.ExciteMatch:
					pennantLogo.spriteName = "UIparts_logo_excite_match";
					break;										
				case UIBaseballHelper.GameType.ChampionSeries:
					pennantLogo.spriteName = "UIparts_logo_champion";
					break;
				case UIBaseballHelper.GameType.ClimaxTournament:
					pennantLogo.spriteName = "UIparts_logo_climax";
					break;
				case UIBaseballHelper.GameType.Interleague:
					pennantLogo.spriteName = "UIparts_logo_interleague";
					break;
				case UIBaseballHelper.GameType.Strengthening:
					pennantLogo.spriteName = "UIparts_logo_warmup";
					break;
				}						
			}
			else
			{
				// シーン情報がないのでひとまず決め打ち
				pennantLogo.spriteName = "UIparts_logo_champion";
			}


			// イニングテキスト
			labelIning.text = MonoBehaviourSingleton<TextManager>.Instance.GetInningString(atbatData.InningNo + 1, atbatData.TeamSide );
				
			// スコア表示
			Scoring(BaseballSceneData);
			
			
			// Nothing yields before this point, so the whole display is set up inside the
			// StartCoroutine call itself.
			yield break;
		}


		/// <summary>
		/// チーム情報を取得
		/// </summary>
		private void SetTeamData( BaseballSceneData sceneData, ConstBaseballCommon.TeamSide temeSide )
		{

			scoreTeamObjects target = teamObjects[ (int)temeSide ];
			
			// チームID
			BaseballTeamAppearanceData data;
			// The visitor side reads the engine's visitor appearance data, and any other side
			// reads the home data.
			if( (int)temeSide == (int)ConstBaseballCommon.TeamSide.Visitor ){
				data = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
			}
			else{
				data = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;		
			}
			
			target.teamLogo.material 	= data.TeamLogoMaterial;
			// The name comes from the scene data, while the logo and colour come from the engine's
			// appearance data.
			target.teamName.text = sceneData.GetTeamData( temeSide ).TeamName;
			
			//チームカラー
			Color teamColor = data.UITeamColor;
			foreach( UISprite sprite in target.windowColor )
			{
				// Only RGB is replaced; keeping sprite.color.a preserves each sprite's own
				// transparency from the layout.
				sprite.color = new Color( teamColor.r, teamColor.g, teamColor.b, sprite.color.a );
			}
			
		}
		
		
		/// <summary>
		///  全表示ObjectをOFFにする
		/// </summary>
		public void HideScore()
		{
			// Called at the start of Scoring so that only the objects chosen for the current
			// batting side end up active.
			foreach( scoreTeamObjects obj in teamObjects )
			{
				obj.scoreIn.SetActive( false );		// 得点
				obj.scoreOut.SetActive( false );	// 失点
				obj.scoreStay.SetActive( false );	// 無得点
				obj.effectScore.SetActive(false);	// エフェクト
			}
		}

		
		/// <summary>
		///  得点結果表示
		/// </summary>
		public void Scoring( BaseballSceneData scene )
		{
			// 初期化
			HideScore();
			
			// This is the same UIPlayTween that OnStart hooked up; its tweenGroup decides which
			// group plays.
			UIPlayTween playTween = this.GetComponent< UIPlayTween >();
		
			BaseballSceneAtBatData atbatData = scene.CurrentAtBatData;
			// teamSide indexes teamObjects for the batting side's scoreOut and scoreIn further
			// down.
			int teamSide = (int)atbatData.TeamSide;
           	// Digit sprite names are a prefix plus one digit character, for example the prefix
           	// followed by "7".
           	string numberLeftSprite = "UIparts_number_left_";
            string numberRightSprite = "UIparts_number_right_";
            int score = 0;
            GameObject tensPlace = null;
            GameObject onePlace = null;
			
			// 表示物決定
			if( atbatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor )
			{
				// Visitor batting: the visitor slot shows scoreIn, scoreOut and the effect, and
				// the home slot shows scoreStay.
				teamObjects[0].scoreIn.SetActive( true );
				teamObjects[0].scoreOut.SetActive( true );
				teamObjects[0].effectScore.SetActive( true );
				teamObjects[1].scoreStay.SetActive( true );
                // テンプレートで内外が左右で反対なので
                // 表示する数字テクスチャを切り替える
                numberLeftSprite = "UIparts_number_left_";
                numberRightSprite = "UIparts_number_right_";

                // The side not batting keeps its score from before the at-bat, and that score is
                // what scoreStay shows.
                score = atbatData.GetPreScore(ConstBaseballCommon.TeamSide.Home);
                tensPlace = UnityExtention.FindChild(teamObjects[1].scoreStay, "Score_Double_1", true);
                onePlace = UnityExtention.FindChild(teamObjects[1].scoreStay, "Score_Double_2", true);

			}
			else
			{
				teamObjects[0].scoreStay.SetActive( true );
				teamObjects[1].effectScore.SetActive( true );
				teamObjects[1].scoreIn.SetActive( true );
				teamObjects[1].scoreOut.SetActive( true );
                // テンプレートで内外が左右で反対なので
                // 表示する数字テクスチャを切り替える
                numberLeftSprite = "UIparts_number_right_";
                // With home batting the prefixes swap, so the fielding side's scoreStay is drawn
                // with the left set and the batting side's scores with the right set.
                numberRightSprite = "UIparts_number_left_";

                score = atbatData.GetPreScore(ConstBaseballCommon.TeamSide.Visitor);
                tensPlace = UnityExtention.FindChild(teamObjects[0].scoreStay, "Score_Double_1", true);
                onePlace = UnityExtention.FindChild(teamObjects[0].scoreStay, "Score_Double_2", true);

			}

            // ここから 無得点のスコア
            // 桁取得
            if (score >= 10)
            {
                // Worked case: a score of 12 puts "1" on the tens child at x = -30 and "2" on the
                // ones child at x = +30; a score of 7 hides the tens child and centres the ones
                // child at x = 0.
                tensPlace.SetActive(true);
                tensPlace.GetComponent<UISprite>().spriteName = numberRightSprite + (score / 10).ToString();
                tensPlace.transform.localPosition = new Vector3(-scoreOffset, 0, 0);
                onePlace.GetComponent<UISprite>().spriteName = numberRightSprite + (score % 10).ToString();
                onePlace.transform.localPosition = new Vector3(scoreOffset, 0, 0);
            }
            else
            {
                // The tens child has to be hidden explicitly because these objects are reused
                // across displays and may still be active from an earlier two-digit score.
                tensPlace.SetActive(false);
                onePlace.GetComponent<UISprite>().spriteName = numberRightSprite + score.ToString();
                onePlace.transform.localPosition = Vector3.zero;
            }
            // ここまで 無得点のスコア

            // ここから 失点のスコア
	        score = atbatData.GetPreScore( atbatData.TeamSide );
            // 桁取得
            tensPlace = UnityExtention.FindChild(teamObjects[teamSide].scoreOut, "Score_Double_1", true);
            // scoreOut is the batting side's score before the at-bat, drawn with the opposite
            // prefix to scoreStay.
            onePlace = UnityExtention.FindChild(teamObjects[teamSide].scoreOut, "Score_Double_2", true);
            if (score >= 10)
            {
                tensPlace.SetActive(true);
                tensPlace.GetComponent<UISprite>().spriteName = numberLeftSprite + (score / 10).ToString();
                tensPlace.transform.localPosition = new Vector3(-scoreOffset, 0, 0);
                onePlace.GetComponent<UISprite>().spriteName = numberLeftSprite + (score % 10).ToString();
                onePlace.transform.localPosition = new Vector3(scoreOffset, 0, 0);
            }
            else
            {
                tensPlace.SetActive(false);
                onePlace.GetComponent<UISprite>().spriteName = numberLeftSprite + score.ToString();
                onePlace.transform.localPosition = Vector3.zero;
            }
            // ここまで 失点のスコア

            // ここから 得点のスコア
	        score = atbatData.Run + atbatData.GetPreScore( atbatData.TeamSide );

            // 桁取得
            tensPlace = UnityExtention.FindChild(teamObjects[teamSide].scoreIn, "Score_Double_1", true);
            // scoreIn adds this at-bat's runs: with a previous score of 3 and Run 2 it shows 5,
            // while scoreOut shows 3.
            onePlace = UnityExtention.FindChild(teamObjects[teamSide].scoreIn, "Score_Double_2", true);
            if (score >= 10)
            {
                tensPlace.SetActive(true);
                tensPlace.GetComponent<UISprite>().spriteName = numberLeftSprite + (score / 10).ToString();
                tensPlace.transform.localPosition = new Vector3(-scoreOffset, 0, 0);
                onePlace.GetComponent<UISprite>().spriteName = numberLeftSprite + (score % 10).ToString();
                onePlace.transform.localPosition = new Vector3(scoreOffset, 0, 0);
            }
            else
            {
                tensPlace.SetActive(false);
                onePlace.GetComponent<UISprite>().spriteName = numberLeftSprite + score.ToString();
                onePlace.transform.localPosition = Vector3.zero;
            }
            // ここまで 得点のスコア
	        
	        //アニメーション開始
	        playTween.tweenGroup = animationGroup;
	        // animationGroup is 0 here after CoUpdateStart, so the first group starts; when it
	        // ends, Finished runs.
	        playTween.Play( true );

	        // SEを再生
    	    SeHandler.Instance.Play(1023);
		}

		
		// -------------------------------------------------------------------------
		// コールバックメソッド
		// -------------------------------------------------------------------------		
		/// <summary>
		/// アニメ終了
		/// </summary>
		public void Finished()
		{	
			// The increment happens before the coroutine starts, so CoFinishAnimation sees how
			// many groups have already finished.
			animationGroup++;
			StartCoroutine( CoFinishAnimation() );
		}
		
		
		/// <summary>
		/// アニメ終了時の処理
		/// </summary>
		private IEnumerator CoFinishAnimation()
		{
			//カーテンアニメの終了処理
			if( animationGroup == 1 )
			{
				// フィールドパラメータ設定ファイルから値読み込み
				yield return new WaitForSeconds( BaseballPlaybackEngine.Instance.fieldingParameter.userInterfaceData.scoreDisplaySecond );				
			}
			
			
			// アニメーショングループの数に満たない場合はアニメーションを繰り返す
			if( animationGroup < animaGroupMax )
			{
				// Group 1 plays on the same tween; when it ends, Finished raises animationGroup to
				// 2 and the else branch hides the children.
				UIPlayTween tween = this.GetComponent<UIPlayTween>();
				tween.tweenGroup = animationGroup;
				tween.Play(true);
			}
			// ひとまずアニメ終わったら非表示にされるようにする
			else
			{
				// Hiding leaves animationGroup at 2; the next UpdateStart resets it through
				// CoUpdateStart.
				SetChildActive( gameObject, false );
			}
			
			
			// 結果画面へ
			BaseballSceneAtBatData atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
			// This message is sent every time the coroutine reaches this point, after the first
			// group and again after the second, and it carries the engine's current at-bat.
			BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene, 
															new BaseballNextSceneEventMessage( atbatData ) );
			
			yield break;
		}
	}
}
