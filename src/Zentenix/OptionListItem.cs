/*
 * One row of the option list. SetData stores an option index and looks up its title through
 * OptionDefines.OptionListTitleDic. A button press passes the button object and that index to
 * OnActionClick, and the click sound plays only when a handler is attached.
 */
using UnityEngine;
using System;
using Zentenix.Define.Option;

namespace Zentenix
{
	public class OptionListItem : UIElement
	{
		//タイトル
		public UILabel Title;

		//ボタン
		public UIButtonCustom Button;

		//リスト選択アクション
		public Action<GameObject, int> OnActionClick;

		private int optionType;

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		//スタート
		private void Start()
		{
			//各ボタン処理作成
			EventDelegate.Add(Button.onClick, this.OnButton);
			Basic.AllowInput = true;
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		public void SetData( int type )
		{
			optionType = type;

			Title.text = base.GetText( OptionDefines.OptionListTitleDic[optionType] );
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		//ボタン選択
		private void OnButton()
		{
			if (OnActionClick != null)
			{
				OnActionClick(Button.gameObject, optionType);

				//効果音
				SeHandler.Instance.Play(SystemSeID.Click);
			}
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－
	}
}
