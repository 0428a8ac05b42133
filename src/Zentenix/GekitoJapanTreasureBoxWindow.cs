using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;

#if AppBuild
namespace Zentenix{

	/// <summary>
	/// 宝箱を開けるウィンドウ
	/// </summary>
	public class GekitoJapanTreasureBoxWindow : AppUIWindow {

		enum PayType {
			Key			= 0,
			TsukuroTama,

			Num
		}

		enum TresureIndex {
			Bronze			= 0,
			Silver,
			Gold,
			Gold2,

			Num
		}

		private const float BOX_OPEN_DELAY_TIME = 0.3f;
		private const float BOX_HIT_DELAY_TIME = 0.55f;

		private AppUIButton m_nextButton;
		private AppUIButton m_shortCutButton;
		private AppUIButton m_openButton;

		private AppUIButton m_winRewardPlayTween;
		private AppUIButton m_bronzeBoxOpenPlayTween;
		private AppUIButton m_silverBoxOpenPlayTween;
		private AppUIButton m_goldBoxOpenPlayTween;
		private AppUIButton m_gold2BoxOpenPlayTween;
		private AppUIButton m_keyButtonPlayTween;

		private AppUIGaugeController m_gaugeController = null;

		private ProtocolService.StartExciteMatchEventGame.Response m_startExciteMatchEventGameResponse = null;
		private ProtocolService.OpenExciteMatchEventChanceBonusBox.Response m_openExciteMatchEventChanceBonusBoxResponse = null;

		private int m_tsukuroTamaNum = 0;

		private bool m_isSkiped = false;
		private bool m_isRewardTweenFinished = false;

		private int m_eventId = 0;
		private int m_postponeKeyNum = 0;

		private GameObject m_silverBoxOpenLabelObject = null;

		public GekitoJapanTreasureBoxWindow( AppUIControl parent, GameObject go )
		: base( parent, go, AppUIWindow.Type.None, true, true )
		{
			// 初期化処理
			InitializeUI();
		}

		public	void	InitializeUI()
		{
			m_nextButton = GetButton( "Panel_Box_Open/Button_Next" );
			if( null != m_nextButton ){
				m_nextButton.onClick += new AppUIEventHandler( OnClickNextButton );
			}

			m_shortCutButton = GetButton( "Panel_Box_Open/Button_Shortcut" );
			if( null != m_shortCutButton ){
				m_shortCutButton.onClick += new AppUIEventHandler( OnClickShortCutButton );
			}

			m_openButton = GetButton( "Panel_Box_Open/Box_Key/Button_Open" );
			if( null != m_openButton ){
				m_openButton.onClick += new AppUIEventHandler( OnClickOpenButton );
			}

			m_winRewardPlayTween = GetAnimationControlButton( "Button_PlayVictoryRewardEffect" );
			if( null != m_winRewardPlayTween ){
				m_winRewardPlayTween.onPlayAnimationFinished += new AppUIEventHandler( OnRewardTweenFinished );
			}

			m_bronzeBoxOpenPlayTween = GetAnimationControlButton( "Button_OpenBronzeBox" );
			m_silverBoxOpenPlayTween = GetAnimationControlButton( "Button_OpenSilverBox" );
			m_goldBoxOpenPlayTween = GetAnimationControlButton( "Button_OpenGoldBox" );
			m_gold2BoxOpenPlayTween = GetAnimationControlButton( "Button_OpenGold2Box" );

			m_keyButtonPlayTween = GetAnimationControlButton( "Button_PlayGetKeyEffect" );
			if( null != m_keyButtonPlayTween ){
				m_keyButtonPlayTween.onPlayAnimationFinished += new AppUIEventHandler( OnKeyButtonTweenFinished );
			}

			GameObject progressGaugeObject = UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Bonus_Chance/Progress Bar" );
			if( null != progressGaugeObject ){
				m_gaugeController = new AppUIGaugeController( progressGaugeObject, true );
			}

			GameObject silverBoxOpenLabelObject = UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Bronze/Box_Close/Label_Caption" );
			if( null != silverBoxOpenLabelObject ){
				silverBoxOpenLabelObject.SetActive( false );
			}

			m_silverBoxOpenLabelObject = UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Silver/Box_Close/Label_Caption" );
			if( null != m_silverBoxOpenLabelObject ){
				UILabel labelSilverOpened = m_silverBoxOpenLabelObject.GetComponent<UILabel>();
				if( labelSilverOpened != null ){
					labelSilverOpened.text = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_4WIN );
				}
			}

			GameObject goldBoxOpenLabelObject = UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Gold/Box_Close/Label_Caption" );
			if( null != goldBoxOpenLabelObject ){
				UILabel labelGoldOpen = goldBoxOpenLabelObject.GetComponent<UILabel>();
				if( labelGoldOpen != null ){
					labelGoldOpen.text = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_KEY );
				}
			}
			GameObject gold2BoxOpenLabelObject = UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Gold2/Box_Close/Label_Caption" );
			if( null != gold2BoxOpenLabelObject ){
				UILabel label2GoldOpen = gold2BoxOpenLabelObject.GetComponent<UILabel>();
				if( label2GoldOpen != null ){
					label2GoldOpen.text = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_KEY );
				}
			}

			UILabel headerlabel = GetNGUILabel( "Panel_Box_Open/Header/Label_Caption" );
			if( headerlabel != null ){
				headerlabel.text = GetText( TextId.EVENT_FIGHTING_CHANCE_THIS_TIME_HIT );
				headerlabel.NoLocalize();
			}

			headerlabel = GetNGUILabel( "Panel_Box_Open/Header/Label_Caption2" );
			if( headerlabel != null ){
				headerlabel.text = GetText( TextId.EVENT_FIGHTING_CHANCE_THIS_TIME_HIT2 );
				headerlabel.NoLocalize();
			}

			WindowType = AppUIWindow.Type.PopUp;
			onOpen += OnOpened;
			onClickWindow += OnClickWindow;

		}


		public override void Dispose(){
			if( m_gaugeController != null ){
				m_gaugeController.Dispose();
				m_gaugeController = null;
			}
		}



		public override void Open( object args ){

			// 引数展開
			object[] paramList = (object[])args;
			if( paramList == null || paramList.Length != 2 ){
				return;
			}

			m_eventId = (int)paramList[0];
			m_startExciteMatchEventGameResponse = paramList[1] as ProtocolService.StartExciteMatchEventGame.Response;
			m_openExciteMatchEventChanceBonusBoxResponse = null;

			if( null == m_startExciteMatchEventGameResponse ){
				Close( null );
				return;
			}

			m_postponeKeyNum = m_startExciteMatchEventGameResponse.isBonusTime == (int)ProtocolService.Param.ExciteMatchEventChanceBonusChance.IsBonusTime.Used ? 1 : 0;

			Setup();

			SeHandler.Play( (int)SoundEffectDefine.SystemSE.EVENT_GEKITO_JAPAN_BUTTON_1 );

			base.Open( null );
		}

		private	void	Setup()
		{
			m_winRewardPlayTween.ResetAnimation( AnimationOrTween.Trigger.OnClick );
			m_bronzeBoxOpenPlayTween.ResetAnimation( AnimationOrTween.Trigger.OnClick );
			m_silverBoxOpenPlayTween.ResetAnimation( AnimationOrTween.Trigger.OnClick );
			m_goldBoxOpenPlayTween.ResetAnimation( AnimationOrTween.Trigger.OnClick );
			m_gold2BoxOpenPlayTween.ResetAnimation( AnimationOrTween.Trigger.OnClick );
			m_keyButtonPlayTween.ResetAnimation( AnimationOrTween.Trigger.OnClick );

			m_tsukuroTamaNum = m_startExciteMatchEventGameResponse.pointInfo.vm;

			UILabel label = GetNGUILabel( "Panel_Box_Open/Header/Label_Item_Name" );
			if( label != null ){
				CommonDefine.PresentType presentType = (CommonDefine.PresentType)m_startExciteMatchEventGameResponse.hitChanceBonuses[0].type;
				int itemId = m_startExciteMatchEventGameResponse.hitChanceBonuses[0].referenceId;
				int itemNum = m_startExciteMatchEventGameResponse.hitChanceBonuses[0].num;
				label.text = MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName( presentType, itemId, itemNum );
			}

			label = GetNGUILabel( "Panel_Box_Open/Header/Label_Item_Name2" );
			if( label != null ){
				CommonDefine.PresentType presentType = (CommonDefine.PresentType)m_startExciteMatchEventGameResponse.hitChanceBonuses[1].type;
				int itemId = m_startExciteMatchEventGameResponse.hitChanceBonuses[1].referenceId;
				int itemNum = m_startExciteMatchEventGameResponse.hitChanceBonuses[1].num;
				label.text = MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName( presentType, itemId, itemNum );
			}

			label = GetNGUILabel( "Panel_Box_Open/Box_Key/Label_Count" );
			if( label != null ){

				Dictionary<TextWildCard,string> replaceDict = new Dictionary<TextWildCard, string>(){
					{ TextWildCard.EventFightingKeyNum, System.Convert.ToString( (m_startExciteMatchEventGameResponse.keyNum - m_postponeKeyNum) ) }
				};

				label.text = GetText( TextId.EVENT_FIGHTING_CHANCE_KEY_NUM, replaceDict );
			}

			label = GetNGUILabel( "Panel_Box_Open/Box_Key/Button_Open/Label_Count_Key" );
			if( label != null ){
				Dictionary<TextWildCard,string> replaceDict = new Dictionary<TextWildCard, string>(){
					{ TextWildCard.EventFightingKeyNum, System.Convert.ToString( m_startExciteMatchEventGameResponse.requireKeyNum ) }
				};

				label.text = GetText( TextId.EVENT_FIGHTING_CHANCE_KEY_NUM, replaceDict );
				label.NoLocalize();

			}

			label = GetNGUILabel( "Panel_Box_Open/Bonus_Chance/Label" );
			if( label != null ){
				label.text = GetText( TextId.EVENT_FIGHTING_CHANCE_ABOUT_BONUS_TIME );
			}

			foreach( ProtocolService.Param.ExciteMatchEventChanceBonusBox bonus in m_startExciteMatchEventGameResponse.getChanceBonusBoxes ){
				if( bonus.type == (int)TresureIndex.Bronze + 1 ){
					SetupTresureBox( UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Bronze" ), bonus );
				}else
				if( bonus.type == (int)TresureIndex.Silver + 1 ){
					SetupTresureBox( UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Silver" ), bonus );
				}else
				if( bonus.type == (int)TresureIndex.Gold + 1 ){
					SetupTresureBox( UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Gold" ), bonus );
				}else
				if( bonus.type == (int)TresureIndex.Gold2 + 1 ){
					SetupTresureBox( UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Gold2" ), bonus );
				}
			}

			m_gaugeController.Set( m_startExciteMatchEventGameResponse.bonusGauge, 100.0f );


			m_nextButton.Enabled = false;
			m_shortCutButton.Enabled = false;

			m_silverBoxOpenLabelObject.SetActive( m_startExciteMatchEventGameResponse.victoryRoadStatus == (int)ProtocolService.Param.ExciteMatchEventChanceBonusChance.VictoryRoadStatus.Close );

		}

		private	void	SetupTresureBox( GameObject goBox, ProtocolService.Param.ExciteMatchEventChanceBonusBox info )
		{
			if( goBox == null ){
				return;
			}

			string iconSpriteName = null;
			switch( (CommonDefine.PresentType)info.bonus.type ){
			case CommonDefine.PresentType.Card:
			case CommonDefine.PresentType.ObtainedCard:
				iconSpriteName = ApplicationModel.GetAchievedItemIconName((CommonDefine.PresentType)info.bonus.type, info.bonus.referenceId );
				break;
			default:
				iconSpriteName = ApplicationModel.GetRewardIconSpriteName( ScenePattern.ItemInventory, (CommonDefine.PresentType)info.bonus.type, info.bonus.referenceId );
				break;
			}

			if( iconSpriteName == null ){
				return;
			}

			GameObject go = UnityExtention.FindChildPath( goBox, "Box_Open/Item_Icon" );
			if( go != null ){
				UISprite sprite = go.GetComponent<UISprite>();
				if( sprite != null ){
					ItemImageUtility.SetSprite( sprite, iconSpriteName );
				}
			}

			go = UnityExtention.FindChildPath( goBox, "Box_Open/Item_Name/Label_Caption" );
			if( go != null ){
				UILabel label = go.GetComponent<UILabel>();
				if( label != null ){
					label.text = MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName( (CommonDefine.PresentType)info.bonus.type, info.bonus.referenceId, info.bonus.num );
				}
			}

			go = UnityExtention.FindChildPath( goBox, "Box_Open/Icon_Hit" );
			if( go != null ){
				if( info.isHit == (int)ProtocolService.Param.ExciteMatchEventChanceBonusBox.IsHit.Hit ){
					go.SetActive( true );
				}else{
					go.SetActive( false );
				}
			}

		}

		private	void	OpenDialog_TresureBoxUseKey()
		{
			if( ( m_startExciteMatchEventGameResponse.keyNum - m_postponeKeyNum ) >= m_startExciteMatchEventGameResponse.requireKeyNum ){
				string title = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_CAUTION_TITLE );
				Dictionary<TextWildCard,string> replaceDict = new Dictionary<TextWildCard, string>(){
					{ TextWildCard.EventFightingKeyNum, System.Convert.ToString( m_startExciteMatchEventGameResponse.keyNum - m_postponeKeyNum ) }
				};
				string message = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_CAUTION_USE_KEY, replaceDict );
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title,message,GetText( TextId.COMM_OK ),GetText( TextId.COMM_CANCEL ),(x) =>
				                                                                          {
					if (x == SystemDialogManager.Button.Left)
					{
						RequestOpenTresureBox( (int)PayType.Key );
					}
				});

			}else{
				string title = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_CAUTION_TITLE );
				Dictionary<TextWildCard,string> replaceDict = new Dictionary<TextWildCard, string>(){
					{ TextWildCard.EventFightingKeyNum, System.Convert.ToString( m_startExciteMatchEventGameResponse.keyNum -m_postponeKeyNum  ) }
				};
				string message = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_CAUTION_USE_KEY, replaceDict );
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title,message,GetText( TextId.EVENT_FIGHTING_USE_BALL ),GetText( TextId.COMM_CANCEL ),(x) =>
				                                                                          {
					if (x == SystemDialogManager.Button.Left)
					{
						ProtocolCommon.RequestGetUseSCCount( CommonDefine.ConsumptionSce.OpenExciteMatchEventChanceBonusBox,
						                                    (res) => {
							OpenDialog_TresureTsukuroTama( res.useSC );
						} );
					}
				});
			}
		}

		private void OpenDialog_TresureTsukuroTama( int useBallNum ){
			if( m_tsukuroTamaNum >= useBallNum ){
				string title = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_CAUTION_TITLE );
				Dictionary<TextWildCard,string> replaceDict = new Dictionary<TextWildCard, string>(){
					{ TextWildCard.UseBallNum, System.Convert.ToString( useBallNum ) }
				};
				string message = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_CAUTION_USE_BALL, replaceDict );
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title,message,GetText( TextId.COMM_OK ),GetText( TextId.COMM_CANCEL ),(x) =>
				                                                                          {
					if (x == SystemDialogManager.Button.Left)
					{
						RequestOpenTresureBox( (int)PayType.TsukuroTama );
					}
				});
			}else{
				string title = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_CAUTION_TITLE );
				Dictionary<TextWildCard,string> replaceDict = new Dictionary<TextWildCard, string>(){
					{ TextWildCard.UseBallNum, System.Convert.ToString( useBallNum ) }
				};
				string message = GetText( TextId.EVENT_FIGHTING_CHANCE_OPEN_CAUTION_NOT_BALL, replaceDict );
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title,message,GetText( TextId.EVENT_FIGHTING_BUY_BALL ),GetText( TextId.COMM_CANCEL ),(x) =>
				                                                                          {
					if (x == SystemDialogManager.Button.Left)
					{
						MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open( (resultOk)=>{
							if( resultOk ){
								m_tsukuroTamaNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
							}
						} );

					}
				});
			}
		}

		private IEnumerator CoOpenTresureBox( AppUIButton tweenController, float delay, bool isHit ){
			float sec = delay;
			while( sec > 0.0f ){
				sec -= Time.deltaTime;
				yield return null;
			}

			tweenController.PlayAnimation( AnimationOrTween.Trigger.OnClick );

			SeHandler.Play( (int)SoundEffectDefine.SystemSE.EVENT_MATCH_OPEN_GACHA );

			if( isHit ){
				sec = BOX_HIT_DELAY_TIME;
				while( sec > 0.0f ){
					sec -= Time.deltaTime;
					yield return null;
				}
			}
		}


		private void RequestOpenTresureBox( int payType ){
			ProtocolService.OpenExciteMatchEventChanceBonusBox req = new ProtocolService.OpenExciteMatchEventChanceBonusBox ();
			req.request.eventId = m_eventId;
			req.request.payType = payType;
			req.onReceiveResponse += OnReceiveResponse;
			ProtocolManager.Request( req );
		}

		private void OnReceiveResponse( ProtocolService.ProtocolServiceBase res ){

			ProtocolService.OpenExciteMatchEventChanceBonusBox.Request request = res.requestObject as ProtocolService.OpenExciteMatchEventChanceBonusBox.Request;
			ProtocolService.OpenExciteMatchEventChanceBonusBox.Response response = res.responseObject as ProtocolService.OpenExciteMatchEventChanceBonusBox.Response;
			if( response.status == (int)ResultCode.SUCCESS ){
				m_openExciteMatchEventChanceBonusBoxResponse = new Zentenix.ProtocolService.OpenExciteMatchEventChanceBonusBox.Response();
				m_openExciteMatchEventChanceBonusBoxResponse = response;

				int i = 0;
				foreach( ProtocolService.Param.ExciteMatchEventChanceBonusBox bonus in response.getChanceBonusBoxes ){
					if( bonus.isOpenable == (int)ProtocolService.Param.ExciteMatchEventChanceBonusBox.IsOpenable.Openable ){
						if( bonus.type == (int)TresureIndex.Bronze + 1 ){
							SetupTresureBox( UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Bronze" ), bonus );
							MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoOpenTresureBox( m_bronzeBoxOpenPlayTween, (BOX_OPEN_DELAY_TIME * i), bonus.isHit == (int)ProtocolService.Param.ExciteMatchEventChanceBonusBox.IsHit.Hit ) );
						}else
						if( bonus.type == (int)TresureIndex.Silver + 1 ){
							SetupTresureBox( UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Silver" ), bonus );
							MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoOpenTresureBox( m_silverBoxOpenPlayTween, (BOX_OPEN_DELAY_TIME * i), bonus.isHit == (int)ProtocolService.Param.ExciteMatchEventChanceBonusBox.IsHit.Hit ) );
						}else
						if( bonus.type == (int)TresureIndex.Gold + 1 ){
							SetupTresureBox( UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Gold" ), bonus );
							MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoOpenTresureBox( m_goldBoxOpenPlayTween, (BOX_OPEN_DELAY_TIME * i), bonus.isHit == (int)ProtocolService.Param.ExciteMatchEventChanceBonusBox.IsHit.Hit ) );
						}else
						if( bonus.type == (int)TresureIndex.Gold2 + 1 ){
							SetupTresureBox( UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Box_Gold2" ), bonus );
							MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoOpenTresureBox( m_gold2BoxOpenPlayTween, (BOX_OPEN_DELAY_TIME * i), bonus.isHit == (int)ProtocolService.Param.ExciteMatchEventChanceBonusBox.IsHit.Hit ) );
						}
					}
					++i;
				}

				float nextGaugeNum = m_openExciteMatchEventChanceBonusBoxResponse.bonusGauge + m_openExciteMatchEventChanceBonusBoxResponse.bonusGaugeIncrement;
				m_gaugeController.onAnimationFinished += OnGaugeFinished2nd;
				m_gaugeController.Play( nextGaugeNum, 1.0f );

				m_openButton.Enabled = false;

				if( request.payType == (int)PayType.Key ){
					UILabel label;
					if( ( label = GetNGUILabel( "Panel_Box_Open/Box_Key/Label_Count" ) ) != null ){
						Dictionary<TextWildCard,string> replaceDict = new Dictionary<TextWildCard, string>(){
							{ TextWildCard.EventFightingKeyNum, System.Convert.ToString( m_startExciteMatchEventGameResponse.keyNum -m_postponeKeyNum - m_startExciteMatchEventGameResponse.requireKeyNum ) }
						};
						label.text = GetText( TextId.EVENT_FIGHTING_CHANCE_KEY_NUM, replaceDict );
					}
				}

				m_isSkiped = false;
				m_enableWindowClick = true;

			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				return;
			}
		}

		private void OnClickNextButton( System.Object sender, System.Object args ){
			object[] paramList  =  new object[]{ m_startExciteMatchEventGameResponse, m_openExciteMatchEventChanceBonusBoxResponse, false };
			Close( paramList  );
		}
		private void OnClickShortCutButton( System.Object sender, System.Object args ){
			object[] paramList  =  new object[]{ m_startExciteMatchEventGameResponse, m_openExciteMatchEventChanceBonusBoxResponse, true };
			Close( paramList  );
		}

		private void OnClickOpenButton( System.Object sender, System.Object args ){
			OpenDialog_TresureBoxUseKey();
		}

		private void OnClickWindow( System.Object sender, System.Object args ){
			//get reward
			m_winRewardPlayTween.SkipAnimation( AnimationOrTween.Trigger.OnClick );
			m_gaugeController.Skip();

			m_isSkiped = true;
			m_enableWindowClick = false;
			OnRewardTweenFinished( sender, args );
		}

		private void OnOpened( System.Object sender, System.Object args ){
			GameObject goReward = UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Event_Reward" );
			if( goReward != null ){
				goReward.SetActive( true );
			}

			m_winRewardPlayTween.PlayAnimation( AnimationOrTween.Trigger.OnClick );

			m_isSkiped = false;
			m_isRewardTweenFinished = false;
			m_enableWindowClick = true;
		}

		private void OnRewardTweenFinished( System.Object sender, System.Object args ){
			if( m_isRewardTweenFinished ){
				return;
			}

			m_isRewardTweenFinished = true;

			GameObject goReward = UnityExtention.FindChildPath( gameObject, "Panel_Box_Open/Event_Reward" );
			if( goReward != null ){
				goReward.SetActive( false );
			}


			foreach( ProtocolService.Param.ExciteMatchEventChanceBonusBox bonus in m_startExciteMatchEventGameResponse.getChanceBonusBoxes ){
				if( bonus.isOpenable == (int)ProtocolService.Param.ExciteMatchEventChanceBonusBox.IsOpenable.Openable ){
					if( bonus.type == (int)TresureIndex.Bronze + 1 ){
						float delay = m_isSkiped ? 0.1f : 0.0f;
						MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoOpenTresureBox( m_bronzeBoxOpenPlayTween, delay, bonus.isHit == (int)ProtocolService.Param.ExciteMatchEventChanceBonusBox.IsHit.Hit ) );
					}else
					if( bonus.type == (int)TresureIndex.Silver + 1 ){
						float delay = m_isSkiped ? 0.1f : BOX_OPEN_DELAY_TIME;
						MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoOpenTresureBox( m_silverBoxOpenPlayTween, delay, bonus.isHit == (int)ProtocolService.Param.ExciteMatchEventChanceBonusBox.IsHit.Hit ) );
					}
				}
			}

			float nextGaugeNum = m_startExciteMatchEventGameResponse.bonusGauge + m_startExciteMatchEventGameResponse.bonusGaugeIncrement;
			m_gaugeController.onAnimationFinished += OnGaugeFinished1st;
			float animationSec = m_isSkiped ? 0.1f : 1.0f;
			m_gaugeController.Play( nextGaugeNum, animationSec );

			m_isSkiped = false;
		}

		private void OnKeyButtonTweenFinished( System.Object sender, System.Object args ){
			m_nextButton.Enabled = true;
			m_shortCutButton.Enabled = true;
		}

		private	void	OnGaugeFinished1st( System.Object sender, System.Object args )
		{
			m_gaugeController.onAnimationFinished -= OnGaugeFinished1st;

			m_openButton.Enabled = true;
			m_keyButtonPlayTween.PlayAnimation( AnimationOrTween.Trigger.OnClick );

			MonoBehaviourSingleton<CueManager>.Instance.Post( new TopBarCue( Cue.Category.Data, TopBarCue.Id.UpdatePoint ).With( m_startExciteMatchEventGameResponse.pointInfo ), null );
			m_enableWindowClick = false;
		}

		private	void	OnGaugeFinished2nd( System.Object sender, System.Object args )
		{
			m_gaugeController.onAnimationFinished -= OnGaugeFinished2nd;

			m_nextButton.Enabled = true;
			m_shortCutButton.Enabled = true;
			MonoBehaviourSingleton<CueManager>.Instance.Post( new TopBarCue( Cue.Category.Data, TopBarCue.Id.UpdatePoint ).With( m_openExciteMatchEventChanceBonusBoxResponse.pointInfo ), null );
			m_enableWindowClick = false;
		}

	}

}
#endif
