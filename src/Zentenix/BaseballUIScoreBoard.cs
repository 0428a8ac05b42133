/*
 * Drives the inning-by-inning scoreboard. On an UpdateStats message it plays every UIPlayTween on
 * the object and rewrites the board from the scene data carried by the message. SetScore picks
 * which scoreBoard variant to show from the last inning played, fills in team names, owners and
 * logos, writes each inning's runs into labels named by inning number and side, and fills the
 * error, hit and run totals inside the chosen variant. Button handlers turn presses into
 * scene-layer messages, and GetInningInfo decodes inning buttons from their GameObject names into
 * a side and an inning.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	public class BaseballUIScoreBoard : BaseballUIMonoBehavior
	{		
		private List<UILabel>		labelScoreVisitor;
		private List<UILabel>		labelScoreHome;

		[SerializeField] private UILabel[]	labelTotalScore;
		/// <summary>
		/// There is one board variant per possible game length; SetScore shows the one at index
		/// lastInning - 8 and hides the rest.
		/// </summary>
		[SerializeField] private GameObject[] scoreBoard;

		
		protected override void OnStart()
		{			
			
			labelScoreVisitor = new List<UILabel>();
			labelScoreHome = new List<UILabel>();
			
			
			// 表示チームの更新通知を受け取る
			messageResponse.Add( BaseballEventMessage.MessageType.UpdateStats, ResponseUpdateStates );
			
		}
		

		/// <summary>
		/// 表示チームの更新通知を受け取る
		/// </summary>
		private void ResponseUpdateStates( BaseballEventMessage message )
		{
			// アニメーション再生
			//全てのUIPlayTweenコンポーネントを取得して実行する
			List<UIPlayTween> playTween = new List<UIPlayTween>();
			// GetComponents with a list fills it with every UIPlayTween on this GameObject, so
			// several tween setups all play on each update.
			GetComponents<UIPlayTween>( playTween );
			foreach( UIPlayTween play in playTween )
			{
				if( play != null )
				{
					play.Play( true );
				}
			}
			
			// スコアボードの値更新
			BaseballSceneData scene = message.GetUserData<BaseballSceneData>();
            // Tweens are started before the labels change, and both happen in the same call.
            SetScore(scene);
	    }
		

		/// <summary>
        ///  ボタン押下処理   
        /// </summary>
		public void OnClickUIButton()
		{
			
			//押されたボタンによって処理を分岐する
			string name = UIButton.current.name;
			// Dispatch depends on the pressed button's GameObject name, taken from
			// UIButton.current, so renaming a button in the scene changes which branch it takes.
			switch ( name )
			{

	        case "Button_Play":	//全再生
	            BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene,
	                                                              new BaseballEventMessage( BaseballEventMessage.MessageType.RequestPlayAll,
	                                                                                         null ) );
	            break;
            
	        case "Button_Exit":	//戻る
	            BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene, 
	                                                              new BaseballEventMessage( BaseballEventMessage.MessageType.RequestExit,
	                                                                                         null ) );
	            break;
            
	        default:
	        	
	        	// Any other name is tried as an inning button; a name containing neither Visitor
	        	// nor Home yields null, and nothing is sent.
	        	UIBaseballHelper.Inning inning = GetInningInfo( name );
	        	if( inning != null )
	        	{
		            BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene,
		                                                              new BaseballEventMessage( BaseballEventMessage.MessageType.RequestPlayInning,
		                                                                                         inning ) ); 
				}
	            break;
			}
		}
		
		
		public void OnClickScoreButton( GameObject obj )
		{
        	
        	// This sends the same inning request as the default branch above, but it reads the
        	// name from the GameObject passed in instead of UIButton.current.
        	UIBaseballHelper.Inning inning = GetInningInfo( obj.name );
        	if( inning != null )
        	{
	            BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene,
	                                                              new BaseballEventMessage( BaseballEventMessage.MessageType.RequestPlayInning,
	                                                                                         inning ) ); 
			}
		}
		
		
		/// <summary>
		/// 試合開始ボタン
		/// </summary>
		public void OnClickLiveButton()
		{
			BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene,
			                                                              new BaseballEventMessage( BaseballEventMessage.MessageType.RequestPlayAll,
			                                                                                        null ) ); 
		}
		
		/// <summary>
		/// 定点視点開始ボタン
		/// </summary>
		public void OnClickFullViewButton()
		{
			// Sends the same RequestPlayAll message with a null payload as OnClickLiveButton and
			// the Button_Play branch.
			BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene,
			                                                              new BaseballEventMessage( BaseballEventMessage.MessageType.RequestPlayAll,
			                                                                                        null ) ); 
		}
		
		/// <summary>
		/// ダイジェスト開始ボタン
		/// </summary>
		public void OnClickDigestButton()
		{
			// Only this handler sends RequestPlayDigest.
			BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene,
			                                                              new BaseballEventMessage( BaseballEventMessage.MessageType.RequestPlayDigest,
			                                                                                        null ) ); 
		}
		
		
		public void ONClickReturnButton()
		{
			// Sends the same RequestExit message as the Button_Exit branch.
			BaseballMessageManager.Instance.SendEventMessage( BaseballMessageManager.Layer.Scene,
                                                              new BaseballEventMessage( BaseballEventMessage.MessageType.RequestExit,
                                                                                         null ) );
		}


		/// <summary>
		/// 特殊能力ボタン
		/// </summary>
		public void OnClickSkillButton()
		{
		}	
		
		/// <summary>
		/// 戦績ボタン
		/// </summary>
		public void OnClickRecordButton()
		{
		}		
		

        /// <summary>
        ///  イニング情報を取得
        /// </summary>
        private UIBaseballHelper.Inning GetInningInfo( string name )
        {        
	        // A new Inning is built on each call, but it is returned only when the name carries a
	        // side.
	        UIBaseballHelper.Inning inning = new UIBaseballHelper.Inning();
	        
        	string eraseName;
	        // Visitor is checked first, so a name containing both words is read as visitor.
	        if( name.Contains( "Visitor" ) )
	        {
	        	inning.teamSide = ConstBaseballCommon.TeamSide.Visitor;
	        	// Worked case: Button_Score_Visitor_3 leaves "3", giving the visitor side and
	        	// inning value 3. What remains after the prefix is removed must be an integer, or
	        	// int.Parse throws FormatException.
	        	eraseName = name.Replace( "Button_Score_Visitor_", string.Empty );
	        }
	        else if( name.Contains( "Home" ) )
	        {
	        	inning.teamSide = ConstBaseballCommon.TeamSide.Home;
	        	eraseName = name.Replace( "Button_Score_Home_", string.Empty );
	        }
	        else
	        {
	        	return null;
	        }
	        
	        // The parsed number is cast directly to the Inning enum, so button suffixes have to
	        // line up with that enum's values.
	        inning.inning = (ConstBaseballCommon.Inning)int.Parse( eraseName );
	        return inning;
        }


        // スコアボード設定
        private void SetScore( BaseballSceneData sceneData )
        {
        
        	// The loops treat lastInning as a zero-based index with label numbers of inning + 1,
        	// so lastInning 8 fills labels 1 to 9.
        	int lastInning = sceneData.GetLastInning();

			GameObject displayTarget = null;
			// Worked case: lastInning 8 gives index 0 and 11 gives index 3. A value below 8 leaves
			// every variant untouched and displayTarget null. scoreBoard needs an entry for every
			// index this can produce, or the array access throws.
			int targetIndex = lastInning - 8;
			if( targetIndex >= 0 )
			{
				foreach( GameObject obj in scoreBoard )
				{
					obj.SetActive( false );
				}
				scoreBoard[ targetIndex ].SetActive( true );
				displayTarget = scoreBoard[ targetIndex ];
			}
			
			
        
	        // ビジター
	        BaseballSceneTeamData teamData = sceneData.GetTeamData( ConstBaseballCommon.TeamSide.Visitor );
          	// The win-loss text is a fixed literal and is not read from teamData.
          	UnityExtention.FindChild( this.gameObject, "Label_Total_Result_Visitor", true ).GetComponent<UILabel>().text = "○勝○敗" ;
          	UnityExtention.FindChild( this.gameObject, "Label_TeamName_Visitor", true ).GetComponent<UILabel>().text = teamData.TeamName ;
          	UnityExtention.FindChild( this.gameObject, "Label_OwnerName_Visitor", true ).GetComponent<UILabel>().text = teamData.OwnerName ;
          	//AppearanceDataを取得してチームロゴをテクスチャに設定する
          	BaseballTeamAppearanceData writeTeamData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
          	// writeTeamData is kept because the same logo material is applied again to the
          	// variant's TeamLogo_Visitor.
          	UnityExtention.FindChild( this.gameObject, "Texture_TeamLogo_Visitor", true ).GetComponent<UITexture>().material = writeTeamData.TeamLogoMaterial;
	        
	        // ホーム
	        teamData = sceneData.GetTeamData( ConstBaseballCommon.TeamSide.Home );
          	UnityExtention.FindChild( this.gameObject, "Label_Total_Result_Home", true ).GetComponent<UILabel>().text = "○勝○敗" ;
          	UnityExtention.FindChild( this.gameObject, "Label_TeamName_Home", true ).GetComponent<UILabel>().text = teamData.TeamName ;
          	UnityExtention.FindChild( this.gameObject, "Label_OwnerName_Home", true ).GetComponent<UILabel>().text = teamData.OwnerName ;
          	//AppearanceDataを取得してチームロゴをテクスチャに設定する
          	BaseballTeamAppearanceData homeTeamData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
          	UnityExtention.FindChild( this.gameObject, "Texture_TeamLogo_Home", true ).GetComponent<UITexture>().material = homeTeamData.TeamLogoMaterial;
	        
	        
	       // Label_Score_<n>_1 holds the visitor's runs for inning n; a missing label or UILabel
	       // is skipped silently.
	       for( int inning = 0 ; inning <= lastInning ; inning++ ) 
	       {
				// ビジター:得点
				GameObject obj = UnityExtention.FindChild( this.gameObject, "Label_Score_" + ( inning + 1 ) + "_1", true );
				if( obj != null ){
					UILabel label = obj.GetComponent<UILabel>();
					if( label != null )
					{
						label.text = sceneData.GetInningScore(inning, (int)ConstBaseballCommon.TeamSide.Visitor).ToString();
					}
            	}
			}

			//ビジター:集計
			UnityExtention.FindChild(displayTarget, "Label_Total_Error_1", true).GetComponent<UILabel>().text = 
				sceneData.GetInningStatsSum(BaseballSceneInningData.StatsId.STATS_ID_ERRORS, (int)ConstBaseballCommon.TeamSide.Visitor, 0, lastInning).ToString();
			UnityExtention.FindChild(displayTarget, "Label_Total_Hit_1", true).GetComponent<UILabel>().text = 	
				sceneData.GetInningStatsSum(BaseballSceneInningData.StatsId.STATS_ID_HITS, (int)ConstBaseballCommon.TeamSide.Visitor, 0, lastInning).ToString();
			// The run total is kept in runString because it goes to both Label_Total_Score_1 and
			// Score_Visitor. Totals are looked up inside displayTarget, while per-inning labels
			// are looked up across this whole object.
			string runString = sceneData.GetInningStatsSum(BaseballSceneInningData.StatsId.STATS_ID_RUNS, (int)ConstBaseballCommon.TeamSide.Visitor, 0, lastInning).ToString();
			UnityExtention.FindChild(displayTarget, "Label_Total_Score_1", true).GetComponent<UILabel>().text = runString;
			UnityExtention.FindChild(displayTarget, "Score_Visitor", true).GetComponent<UILabel>().text = runString;
			UnityExtention.FindChild(displayTarget, "TeamLogo_Visitor", true).GetComponent<UITexture>().material = writeTeamData.TeamLogoMaterial;
			
			
			//ホーム
	       	int i;
	       	// i is declared outside the loop so that its final value, lastInning + 1, is available
	       	// for the last-inning cell below.
	       	for( i = 0 ; i <= lastInning ; i++ )
	       	{
				GameObject obj = UnityExtention.FindChild( this.gameObject, "Label_Score_" + ( i + 1 ) + "_2", true );
				if( obj != null ){
					UILabel label = obj.GetComponent<UILabel>();
					if( label != null )
					{
						label.text = sceneData.GetInningScore(i, (int)ConstBaseballCommon.TeamSide.Home).ToString();
					}
            	}
			}

			//最終回
			if( sceneData.GetLastInningSide() == ConstBaseballCommon.InningSide.Top )
			{
				// If the game ended after a top half, the home cell of the final inning shows X
				// and its button collider is turned off. Worked case: lastInning 8 leaves i at 9,
				// so Label_Score_9_2 is overwritten with X and Button_Score_Home_9 stops taking
				// clicks.
				GameObject obj = UnityExtention.FindChild( this.gameObject, "Label_Score_" + (i) + "_2", true );
				BoxCollider booCollider = UnityExtention.FindChild( this.gameObject, "Button_Score_Home_" + (i), true ).GetComponent<BoxCollider>();
				booCollider.enabled = false;
				if( obj != null ){
					UILabel label = obj.GetComponent<UILabel>();
					if( label != null )
					{
						label.text = "X";
					}
            	}
			}

			//ホーム:集計
			UnityExtention.FindChild(displayTarget, "Label_Total_Error_2", true).GetComponent<UILabel>().text = 
				sceneData.GetInningStatsSum(BaseballSceneInningData.StatsId.STATS_ID_ERRORS, (int)ConstBaseballCommon.TeamSide.Home, 0, lastInning).ToString();
			UnityExtention.FindChild(displayTarget, "Label_Total_Hit_2", true).GetComponent<UILabel>().text = 	
				sceneData.GetInningStatsSum(BaseballSceneInningData.StatsId.STATS_ID_HITS, (int)ConstBaseballCommon.TeamSide.Home, 0, lastInning).ToString();
			// runString is reused here for the home run total.
			runString = sceneData.GetInningStatsSum(BaseballSceneInningData.StatsId.STATS_ID_RUNS, (int)ConstBaseballCommon.TeamSide.Home, 0, lastInning).ToString();
			UnityExtention.FindChild(displayTarget, "Label_Total_Score_2", true).GetComponent<UILabel>().text = runString;
			UnityExtention.FindChild(displayTarget, "Score_Home", true).GetComponent<UILabel>().text = runString;
			UnityExtention.FindChild(displayTarget, "TeamLogo_Home", true).GetComponent<UITexture>().material = homeTeamData.TeamLogoMaterial;
        }
	}
}
