/*
 * Fills and opens a fan club facility detail panel in response to cues on the FanClub stream. A
 * DetailPanelSet cue carries the server response for the facility. Its level selects a spec whose
 * limits fill four labels. Its condition list is rebuilt as icons under the scroll view, and the
 * facility image for that level is placed in the center logo. A separate DetailPanelOpen cue opens
 * the window after a short delay, so Set must come first for the panel to show current data.
 * Clicks are told apart by the pressed button's name, and every click closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class FanClubDetailPanel : UIElement,ICueReceiverBase, ICueReceiver<FanClubCue>
	{
		[System.Serializable]
		public class TrainingCollection
		{
			public UILabel  Level;
			public UILabel  MemberNum;//最大会員数のテキスト（見出し）
			public UILabel  FrameNum;
			public UILabel  PlanNum;
			public UILabel  PlanLvNum;
			public UISprite centerLogo;
		}

		public TrainingCollection collection;

		public UIScrollView  Scroll;

		public UnityEngine.GameObject  IconPrefab;  //移動用プレファブ
		public FacilityPrefabManager facilityPrefabManager;
		/// <summary>
		/// Built on the first cue and reused afterwards; it maps both Set and Open ids for this
		/// panel.
		/// </summary>
		private Cue.CallBackTable<FanClubCue> callBackTable = null;
		/// <summary>
		/// Facility level from the latest DetailPanelSet response; it is kept between cues.
		/// </summary>
		int level;
		void Start()
		{
			//参照用かもしれない
			facilityPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;

			AddCueReceiver( Cue.Stream.FanClub , this  );
		}
		public override void OnDestroy()
		{
			RemoveCueReceiver( this );
			IconPrefab = null;
			base.OnDestroy();
		}

		public void OnReceivedCue( FanClubCue cue )
		{
			if(callBackTable == null){
				callBackTable = new Cue.CallBackTable<FanClubCue>(){
					{ FanClubCue.Id.DetailPanelSet , OnReceivedCue_DetailSet  },
					{ FanClubCue.Id.DetailPanelOpen ,OnReceivedCue_DetailOpen },
				};
			}
			callBackTable.Execute( cue );
		}

		public void OnReceivedCue_DetailSet( FanClubCue cue )
		{
			Zentenix.ProtocolService.GetPreparationTeamfacility.Response response 
				= (Zentenix.ProtocolService.GetPreparationTeamfacility.Response)cue.parameter;
			//施設レベル
			level = response.level;
			collection.Level.text = GetText( TextId.COMM_PARAMETER_LEVEL ) + level.ToString();
			//施設ＩＤより、レベルが一致しているspecを取得
			FanClubSpec _spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetFanClubSpec( level );

			//最大会員数
			SetWildCard( TextWildCard.Possible, _spec.SubscriptionMax.ToString() );//本来は拡張
			collection.MemberNum.text = GetText( TextId.HOMETOWN_FANCLUB_PEOPLE );//最大会員数

			//コマ数
			SetWildCard( TextWildCard.Possible, _spec.PracticablePlanNum.ToString() );//本来は拡張
			collection.FrameNum.text =  GetText( TextId.HOMETOWN_FANCLUB_EVENT_COUNT );//コマ数

			//プラン数
			SetWildCard( TextWildCard.Possible, _spec.PracticablePlanTypeNum.ToString() );//本来は拡張
			collection.PlanNum.text =  GetText( TextId.HOMETOWN_FANCLUB_PLAN_COUNT );//プラン数

			//プラン派生レベル
			SetWildCard( TextWildCard.Possible, _spec.PlanLvNum.ToString() );//本来は拡張
			collection.PlanLvNum.text =  GetText( TextId.HOMETOWN_FANCLUB_PLAN_LV_WC );//プラン派生レベル




			//↓表示部分↓
			//表示用アイコンの作成

			//一回採掘魔さんにしまっていただく
			foreach( Transform _item in Scroll.transform )
			{
				// Icons from the previous Set are removed first. Destroy takes effect at the end
				// of the frame, so the old children still exist while the new ones are added.
				UnityEngine.Object.Destroy( _item.gameObject );
			}
			//採掘魔さん(ほんの一瞬)
			List<UnityEngine.GameObject> _list = new List<UnityEngine.GameObject>();
			foreach(var _item in response.conditions)
			{
				var _icon = NGUITools.AddChild(Scroll.gameObject, IconPrefab);
				_list.Add( _icon );
				LevelUpIconValue _iconValue = _icon.GetComponent<LevelUpIconValue>();	
				// An isComplete of 1 shows the condition as met through IconValueOff. Any other
				// value shows it as open, with a checkmark when LevelUpMainPanel.ItemRetrieveCheck
				// returns true.
				if(_item.isComplete == 1){
					//グッヅＩＤをもとに解放
					_iconValue.IconValueOff( _item.conditionId );
				}else{
					//チェックされているかどうか？
					if(LevelUpMainPanel.ItemRetrieveCheck(_item.conditionId))
					{
						_iconValue.CheckmarkSet();
					}
					//グッヅＩＤをもとに解放
					_iconValue.IconValueSet( _item.conditionId );

				}
			}
			//グリッド再起動
			Scroll.gameObject.GetComponent<UIGrid>().enabled = true;

			// The previous facility image is cleared, so only the image for the current level sits
			// under the logo.
			UnityExtention.DestroyChildren( collection.centerLogo.gameObject );
			PutFacilityImage( collection.centerLogo.gameObject, 7, response.level );
		}

		private IEnumerator WindowOpen()
		{
			yield return new UnityEngine.WaitForSeconds(0.2f);
			SeHandler.Instance.Play( 3 );
			Open( null );

		}
		private void PutFacilityImage( UnityEngine.GameObject parent, int type, int level )
		{
			UnityEngine.GameObject _perefab = facilityPrefabManager.GetPrefab( type, level );

			//取得したレベルの画像を設置
			var _obj = AddChild(parent, _perefab);
			//座標リセット
			var _rWidgetBounds = NGUIMath.CalculateRelativeWidgetBounds( _obj.transform );
			// Negating the bounds center places the image's middle on the parent's origin. For
			// example, bounds centered at (10, -4) move the object to (-10, 4).
			_obj.transform.localPosition = new Vector3(-_rWidgetBounds.center.x, -_rWidgetBounds.center.y, 0);
			//ループで重なり調整し
			int _count = _obj.transform.childCount;
			// An image with no child sprites needs no depth change.
			if( _count <= 0 ){
				return;
			}

			// Each child is assumed to carry a UISprite; a child without one would fail here.
			for( int i=0;i < _count;i++ )
			{
				Transform _item = _obj.transform.GetChild( i );
				_item.gameObject.GetComponent<UISprite>().depth = 3;//地面で倍拭かれたらこまるので、手前に出す
			}
		}

		public void OnClickButton()
		{
			// Home-town button: plays a sound and posts a HomeTownButton cue before closing. Close
			// button: only plays a sound. A button with any other name still closes the panel.
			if( UIButton.current.name == "Button_HomeTown" ){
				SeHandler.Instance.Play(0);
				//閉じてコールバック
				PostCue( new FanClubCue( Cue.Category.Data, FanClubCue.Id.HomeTownButton ) );
			}else if(UIButton.current.name == "Button_Close" ){
				SeHandler.Instance.Play( 1 );

			}
			Close( null );
		}
		private void OnReceivedCue_DetailOpen(FanClubCue c)
		{
			StartCoroutine( WindowOpen() );
		}
	}
}
