/*
 * Backs one condition icon. It shows the condition's name and sprite from the spec looked up by
 * id, toggles a checkmark, and passes clicks to OnClickAction with its own GameObject.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	public class LevelUpIconValue : MonoBehaviourExtends
	{
		[Serializable]
		public class Widget
		{
			public UILabel ItemName;
			public GameObject Checkmark;
			public UISprite Image;
			public GameObject OffIcon;
		}

		public Widget	selectItemDetail;

		public string  itemId;
        /// <summary>
        /// IconTweenOff clears this flag, and the item confirm panel will not open for an icon
        /// whose flag is false.
        /// </summary>
        public bool    iconSetFlg = true;

		public System.Action<GameObject> OnClickAction;
		private UIPlayTween		playTween;

		/// <summary> アイコン情報をセットします </summary>
		public void IconValueSet( string iconId )
		{
			itemId = iconId;
			IconImage( iconId );
		}

		/// <summary> アイテム取得率表示 </summary>
		public void CheckmarkSet()
		{
			selectItemDetail.Checkmark.SetActive(true);
		}

		/// <summary> アイテム取得率表示 </summary>
		public void CheckmarkOff()
		{
			selectItemDetail.Checkmark.SetActive(false);
		}
		
		/// <summary> アイテムを消します </summary>
		public void IconValueOff( string iconId )
		{
			IconTweenOff();
			IconImage( iconId );
			selectItemDetail.OffIcon.SetActive(true);
		}

		/// <summary> アイコンのボタン動作を停止 </summary>
		public void IconTweenOff()
		{
			iconSetFlg = false;
			// Removing UIButtonScale stops the press animation on this icon.
			Destroy(gameObject.GetComponent<UIButtonScale>());
		}

		public void OnClick()
		{
			if( OnClickAction != null )
			{
				OnClickAction( this.gameObject );
			}
		}

		public void IconImage( string iconId )
		{
			BaseballBuildingConditionSpec conditionSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingConditionSpec( iconId );
			// The name label is optional and is skipped when not assigned, but the sprite is
			// always set.
			if( selectItemDetail.ItemName != null )
			{
				selectItemDetail.ItemName.text = conditionSpec.TypeId;
			}
			selectItemDetail.Image.spriteName = conditionSpec.Image;
		}
	}
}
