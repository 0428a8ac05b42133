/*
 * Shows a set of choice buttons and reports which one was pressed. ShowChoice picks a prebuilt
 * button group sized to the number of choices and fills each button with a text label or a mini
 * card made from the prefab. It then enables or disables the button, hooks its click to
 * OnSelectButton and appends it to selectButtonList. OnSelectButton finds the clicked button's
 * position in that list and passes that 1-based number to the stored callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix
{
    //============================================================
    // イベントプレイヤーで表示するパネル
    //============================================================
    public class EventChoicePanel : EventPanel
    {
		/// <summary>
		/// 選択ボタンをまとめているオブジェクト群(ボタン数別)
		/// </summary>
        public GameObject[] ButtonContainer;

		/// <summary>
		/// 選択イベント
		/// </summary>
        public Action<int> OnSelect;

		/// <summary>
		/// カードドロワー情報
		/// </summary>
        public Action<MiniCardDrawer, int> OnCardDrawer;

		/// <summary>
		/// ミニカードのプレファブ
		/// </summary>
        public GameObject MiniCardPrefab;

		/// <summary>
		/// 選択しているボタンID
		/// </summary>
        int buttonId;

		/// <summary>
		/// 選択肢のいくつあるのか
		/// </summary>
        int selectNum;

		/// <summary>
		/// 作られた選択肢を格納するリスト
		/// </summary>
        public List<UIButton> selectButtonList = new List<UIButton>();

		/// <summary>
		/// 選択時のイベント
		/// </summary>
		private void OnSelectButton()
	    {
		    // 0 is what is sent if the clicked button is not in the list; list positions count
		    // from 1, so the first button sends 1.
		    buttonId = 0;

		    int i = 1;
			foreach (UIButton button in selectButtonList)
			{
				if (UIButton.current == button)
				{
					buttonId = i;
					break;
				}
			    i++;
			}

			OnSelect.Call(buttonId);
		}

		/// <summary>
		/// ボタン作成
		/// </summary>
		public void ShowChoice(List<string> messe, List<bool> activeList, Action<int> onAction, Action<MiniCardDrawer, long> onDrawerAction = null)
		{
            OnSelect = onAction;
		    selectNum = messe.Count;

            // ButtonContainer is indexed by choice count minus 2: two choices use element 0 and
            // three use element 1. Fewer than two choices gives a negative index and throws.
            var buttonGroup = ButtonContainer[selectNum - 2];
            buttonGroup.SetActive(true);

			for(int i = 0; i < selectNum; i++)
			{
                // Buttons are taken in child order, so the group needs at least as many children
                // as there are choices.
                var button = buttonGroup.transform.GetChild(i);
                var labels = button.GetComponentsInChildren<UILabel>();

                // ドロワーカード(インメモリ)を作る
                if (onDrawerAction != null)
                {
                    // In card mode the label is cleared and a card is added under every direct
                    // child named Card. Each messe entry must parse as a long, and long.Parse
                    // throws on any other text.
                    labels[0].text = string.Empty;
                    var buttomChildCount = button.childCount;
                    if (buttomChildCount > 0)
                    {
                        for (int j = 0; j < buttomChildCount; ++j)
                        {
                            var childTransform = button.transform.GetChild(j);
                            if (childTransform.name == "Card")
                            {
                                childTransform.gameObject.SetActive(true);
                                var card = NGUITools.AddChild(childTransform.gameObject, MiniCardPrefab);
                                var drawer = card.GetComponent<MiniCardDrawer>();
                                // カードドロワーを設定
                                onDrawerAction(drawer, long.Parse(messe[i]));
                            }
                        }
                    }
                }
                else
                {
                    labels[0].text = messe[i];
                }

			    // A null activeList enables every button; otherwise activeList needs an entry for
			    // each choice.
			    UIButton buttonScript = button.GetComponent<UIButton>();
                // default true
                if (activeList == null || activeList[i] == true)
                {
                    buttonScript.isEnabled = true;
                }
                else
                {
                    buttonScript.isEnabled = false;
                }
                
                // selectButtonList is only appended to here, so the positions OnSelectButton
                // reports follow the order in which buttons were added.
                EventDelegate.Add(buttonScript.onClick, this.OnSelectButton);
                selectButtonList.Add(buttonScript);
			}
		}

        /// <summary>
        /// ボタン作成
        /// </summary>
        public void ShowChoice(List<string> messe, Action<int> onAction)
        {
            // Text-only form: every button is enabled and no card drawer is used.
            ShowChoice(messe, null, onAction, null);
        }
    }
}
