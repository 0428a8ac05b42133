/*
 * Fills and drives one entry of a skill selection list. SetParameter copies a SkillDataProperty
 * into the icon, level stars, name, up to four effect labels and an optional count label. Awake
 * ensures a UIGestureDetector is attached, and OnGestureClick passes this game object to
 * OnClickAction. SetMask shows the equipped mask, and SetCursol sets the selection on an optional
 * UIToggle.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using Zentenix.Define.Skill;

namespace Zentenix
{
	/// <summary>
	/// スキル一覧要素
	/// </summary>
	public class SkillSelectListItem : UIElement
	{
		// スキルのアイコン画像
		public UISprite SkillIconSprite;
	
		// スキルの星数
		public UISprite SkillLvSprite;

		// スキル名
		public UILabel  SkillName;

		// 装備しているときのマスク
		public GameObject MaskObj;
		
		// 上昇パラメータのリスト
		public List<UILabel> UpParameterList;
		
		// スキル所持数 追加20160629
		public UILabel Count;
		
		public int id;
		
		// SkillId
		public int SkillId;

		// クリック。
		public Action<GameObject> OnClickAction;
		
		// プロパティ
		public SkillDataProperty property;
		
		public override void Awake()
		{
			base.Awake();
			
			// 追加
			if ( gameObject.GetComponent<UIGestureDetector>() == null)
			{
				// The detector is added only when absent, so an item that already has one never
				// gets a second.
				gameObject.AddComponent<UIGestureDetector>();
			}
		}
		
		void Start()
		{
			var toggle = gameObject.GetComponent<UIToggle>();
			// The UIToggle is optional, so OnChange is registered only when the object has one.
			if ( toggle != null )
			{			
	            // トグル変更を登録
	            EventDelegate.Add(toggle.onChange, OnChange);
	        }
		}
		
		public void OnGestureClick() 
		{
			// クリックイベント発行。
			if(OnClickAction != null)
			{
				OnClickAction.Call(gameObject);
			}
		}
		
		/// <summary>
        /// トグル変更処理
        /// </summary>
        void OnChange()
        {
			// 何もなし。
        }
		
		// データから、パラメータを設定します。
		public void SetParameter(SkillDataProperty prop)
		{
			SkillId = prop.id;
			property = prop;
			// The item spec looked up by itemId supplies only the icon sprite name.
			ItemSpec spec = ApplicationModel.Instance.GetItemSpec(property.itemId);

			SkillIconSprite.spriteName = spec.ImageName;
			SkillDefines.SetLevelIcon( SkillLvSprite, property.level );
			SkillName.text = property.name;

			if( property.kind == SkillKind.Batter )
			{
				int index = 0;
				foreach( SkillUpParam param in property.upParameters )
				{
					// Only positive values take a slot; for params 3, 0, 5, labels 0 and 1 are
					// filled and labels 2 and 3 are cleared.
					if( param.param > 0 )
					{
						// Indices up to 3 are written, so UpParameterList needs at least four
						// labels.
						UpParameterList[index].text = SkillDefines.GetBatterSkillEffectText( param.type, param.param );
						++index;
					}
					
					// ゲーム表示は４つまで。
					if( index >= 4 )
					{
						break;
					}
				}
				
				// 空欄は４つに収まるようにリセット。
				for( int i = index; i < 4; ++i )
				{
					// Clearing the remaining slots removes text left by an earlier SetParameter
					// call.
					UpParameterList[i].text = string.Empty;
				}
			}
			else
			{
				// Any kind other than Batter is given pitcher effect texts.
				int index = 0;
				
				foreach( SkillUpParam param in property.upParameters )
				{
					if( param.param > 0 )
					{
						UpParameterList[index].text = SkillDefines.GetPitcherSkillEffectText( param.type, param.param );
						++index;
					}
					
					// ゲーム表示は４つまで。
					if( index >= 4 )
					{
						break;
					}
				}
				
				// 空欄は４つに収まるようにリセット。
				for( int i = index; i < 4; ++i )
				{
					UpParameterList[i].text = string.Empty;
				}
			}
			
			// スキル数の表示。
			if( Count != null )
			{
				// 表示形式は、×２。など。
				Count.text = GetText( TextId.COMM_MULTIPLICATION ) + property.count.ToString();
			}
		}
		
		// マスクを使用。
		public void SetMask( bool enable )
		{
			MaskObj.SetActive( enable );
		}
		
		// カーソルを使用する。
		public void SetCursol( bool enable )
		{
			// Without a UIToggle this call does nothing.
			var uitoggle = gameObject.GetComponent<UIToggle>();
			if( uitoggle != null )
			{
				// 現在の選択状態に変更がなくてもイベントを呼ばせたいのでSetを利用する
				uitoggle.Set( enable );
			}
		}
	}
}
