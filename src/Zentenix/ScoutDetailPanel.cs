/*
 * Shows the detail panel for the scouting facility level. A DetailPanelSet cue passes a facility
 * response to PanelDataSet. PanelDataSet fills the level and effect texts from that level's scout
 * center spec, rebuilds one icon per level-up condition in the scroll view, and replaces the
 * centre facility image. WindowOpen is a coroutine that opens the panel after a short delay, and
 * OnClickButton reacts by button name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Scout;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class ScoutDetailPanel : UIElement, ICueReceiver<ScoutCue>
	{
		[Serializable]
		public class CenterCollection
		{
			public UILabel Level;
			public UILabel EffectCaption;
			public UILabel Effect;
			public UISprite CenterLogo;

			
		}
		public CenterCollection collection;
		public UIScrollView Scroll;
		public GameObject IconPrefab;
		const int openTweenGroup = 3;

		Cue.CallBackTable<ScoutCue> callBackTable;

		public FacilityPrefabManager facilityPrefabManager;


		/************************************************/
		// Create
		/************************************************/
		void Start()
		{
			facilityPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;

			AddCueReceiver(Cue.Stream.Scout, this);
		}


		/************************************************/
		// Destroy
		/************************************************/
		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			IconPrefab = null;
			base.OnDestroy();
		}


		/************************************************/
		//  callback
		/************************************************/

		public void OnReceivedCue(ScoutCue cue)
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<ScoutCue>()
				{
					{ ScoutCue.Id.DetailPanelSet, c => PanelDataSet(( Zentenix.ProtocolService.GetPreparationTeamfacility.Response )cue.parameter) },
				};
			}

			callBackTable.Execute(cue);
		}

		//右のコンテンツ部分
		public void PanelDataSet( Zentenix.ProtocolService.GetPreparationTeamfacility.Response res ){
			int lv = res.level;
			collection.Level.text = GetText( TextId.COMM_PARAMETER_LEVEL ) + lv.ToString();
			
			//スカウトの数
			string str = "";
			var scoutStep = MonoBehaviourSingleton<ApplicationModel>.Instance.GetScoutCenterSpec(lv);
			// The Count wildcard has to be set before HOMETOWN_SCOUT_TYPE is read, so that the
			// text carries this level's NormalNum.
			SetWildCard(TextWildCard.Count, scoutStep.NormalNum.ToString());
			str = GetText( TextId.HOMETOWN_SCOUT_TYPE );

			if (scoutStep.ChallengeUp > 0)
			{
				str = str + "\n" + GetText( TextId.HOMETOWN_SCOUT_BONUS );
			}

			collection.Effect.text = str;
			// Unity's Object.Destroy takes effect at the end of the frame, so the old icons are
			// still children while the new ones are added.
			foreach (Transform child in Scroll.transform)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
			List<GameObject> iconObj = new List<GameObject>();
			foreach (var item in res.conditions)
			{
				var temp = NGUITools.AddChild(Scroll.gameObject, IconPrefab);
				iconObj.Add(temp);
				
				var icon = temp.GetComponent<LevelUpIconValue>();

				// A completed condition shows its icon turned off. An open condition first gets a
				// checkmark when LevelUpMainPanel.ItemRetrieveCheck passes for its id, and then
				// gets its value.
				if (item.isComplete == 1)
				{
					icon.IconValueOff(item.conditionId);
				}
				else
				{
					if( LevelUpMainPanel.ItemRetrieveCheck( item.conditionId ) ){
						icon.CheckmarkSet();
					}
					icon.IconValueSet( item.conditionId );
				}

			}

			// 中央部分
			Scroll.gameObject.GetComponent<UIGrid>().enabled = true;
			collection.CenterLogo.gameObject.DestroyChildren();
			PutFacilityImage( collection.CenterLogo.gameObject, 3 /* TYPE_SCOUT */, res.level );
		}


		/************************************************/
		// 中央キャラ画像表示処理
		/************************************************/
		private void PutFacilityImage( GameObject parent, int type, int level )
		{
			// 生成するPrefabを選択して生成
			var src = facilityPrefabManager.GetPrefab(type, level);
			GameObject obj = AddChild(parent, src);

			// 座標を補正する
			var bounds = NGUIMath.CalculateRelativeWidgetBounds(obj.transform);
			// Shifting by the negated bounds centre puts the image's visual centre on the parent
			// origin. A centre at (40, -10) gives a position of (-40, 10).
			obj.transform.localPosition = new Vector3(-bounds.center.x, -bounds.center.y, 0.0f);

			// 内部パーツの描画順補正
			var obj_num = obj.transform.childCount;
			if( obj_num <= 0 ){ return; }

			// Every direct child must carry a UISprite, since the GetComponent result is used
			// without a check. Each child gets depth openTweenGroup (3).
			for ( int i = 0; i < obj_num; i++ )
			{
				var child = obj.transform.GetChild(i);
				child.gameObject.GetComponent<UISprite>().depth = openTweenGroup;
			}
		}

		public System.Collections.IEnumerator WindowOpen()
		{
			yield return new WaitForSeconds( 0.2f );
			SeHandler.Instance.Play( 3 );
			Open();
		}

		public void OnClickButton()
		{

			// Handling depends on the clicked GameObject's name, so renaming these buttons in the
			// scene stops them working here. Other names are ignored.
			switch (UIButton.current.name)
			{
				case "Button_HomeTown":
					SeHandler.Instance.Play( ( int ) SoundConst.System.MessageOk );
					PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.HomeTownButton));
					break;
				case "Button_Close":
					SeHandler.Instance.Play( ( int ) SoundConst.System.WindowClose );
					break;
			}
		}
	}
}
