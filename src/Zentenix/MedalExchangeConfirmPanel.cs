/*
 * Confirms an exchange of medals for a prize, reacting to cues on the Medal stream. An
 * ExchangeOpen cue supplies the player's medal state, which only the first such cue sets; an
 * ExchangeConfirm cue supplies the prize, fills the panel from both and plays the open tween; an
 * ExchangeResult cue plays the close tween. The OK button posts an ExchangeStart cue carrying the
 * prize data and the chosen quantity, and the select button lets the player pick a quantity from 1
 * up to a computed maximum. ExchangeOpen must arrive before ExchangeConfirm, because filling the
 * panel reads the stored medal count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{

	public class MedalExchangeConfirmPanel
		: MonoBehaviourExtends
		, ICueReceiver<MedalCue>
	{

		public class TweenGroup
		{
			/// <summary>
			/// Group ids passed to the tween player; the panel's tweens must carry these groups to
			/// animate.
			/// </summary>
			public const int OpenPanel = 3;
			public const int ClosePanel = 4;
		}
		
		[System.Serializable]
		public class WidgetsCollection
		{
			public UILabel name = null;
			public UILabel medalNum = null;
			public UISprite itemIcon = null;
			public GameObject confirmLabel = null;
			public GameObject errorLabel = null;
		}
		
		
		//交換上限数
		private const int EXCHANGE_ITEM_MAX = 10;

		public WidgetsCollection widgets = null;
		public UIButton okButton = null;
		public UIButton cancelButton = null;
		
		/// <summary>
		/// Built on the first received cue and reused afterwards.
		/// </summary>
		private Cue.CallBackTable<MedalCue> callBackTable = null;
		
		
		//メダルの状態
		private MedalExchangeInfo Medal = null;
		//確認情報
		private MedalCue.ExchangeConfirmParam confirmPanel = null;
		
		//アニメーションクラス
		private UIPlayTween playTween = null;
		
		//ミニカード
		private MiniCardDrawer minicard = null;
		
		//交換個数変更ボタン
		private UIButton selectButton = null;
		
		//保持メダル数ラベル
		private UILabel medalPossesionNum = null;
		
		//交換個数ラベル
		private UILabel exchangeCount = null;
		
		//交換個数
		private int exchangeItemNum = 0;
		
		//交換個数最大値
		private int exchangeItemMaxNum = 0;
		
	
		IEnumerator Start()
		{
			// Registration happens before the first yield, so cues can arrive while the mini card
			// is still loading.
			AddCueReceiver(Cue.Stream.Medal, this);
			//アニメーション初期化
			playTween = gameObject.AddComponent<UIPlayTween>();
			playTween.tweenTarget = gameObject;
			playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
			playTween.includeChildren = true;
			// Reset on play makes every open or close animation start from its beginning.
			playTween.resetOnPlay = true;
		
			EventDelegate.Add(okButton.onClick, OnClickExchangeStart);
			EventDelegate.Add(
				cancelButton.onClick,
				() => {
					SeHandler.Instance.Play((int)Zentenix.SoundDefine.SE_ID.CLOSE_WINDOW);
				});
				
			// The mini card is placed under this panel at the item icon's position, so the two
			// overlap and SetConfirmPanel shows one of them.
			yield return MiniCardUtility.LoadAsync((x) =>
			{
				GameObject card = NGUITools.AddChild(this.gameObject, x);

				card.transform.localPosition = widgets.itemIcon.transform.localPosition;

				this.minicard = card.GetComponent<MiniCardDrawer>();
			});
		

			//交換個数変更ボタン
			{
				// A missing child leaves the related field null.
				GameObject go = UnityExtention.FindChild(gameObject, "Button_Num_Select", true);
				if (go != null)
				{
					this.selectButton = go.GetComponent<UIButton>();
					if (this.selectButton != null)
					{
						EventDelegate.Add(this.selectButton.onClick, this.OnClickSelectButton);
					}
				}
			}
			
			//保持メダル数
			{
				GameObject go = UnityExtention.FindChildPath(gameObject, "Set_Medal_Poss/Label_Medal");
				if (go != null)
				{
					this.medalPossesionNum = go.GetComponent<UILabel>();
				}
			}
			
			//交換個数
			{
				GameObject go = UnityExtention.FindChildPath(gameObject, "Set_Num_Select/Label_Count");
				if (go != null)
				{
					this.exchangeCount = go.GetComponent<UILabel>();
				}
			}
		}


		void OnDestroy()
		{

			// Unregisters so the stream stops delivering cues to a destroyed panel.
			RemoveCueReceiver(this);

		}


		public void OnReceivedCue(MedalCue cue)
		{

			if( callBackTable == null ) {

				callBackTable = new Cue.CallBackTable<MedalCue>() {

					{
						MedalCue.Id.ExchangeOpen,
						OnReceivedCue_ExchangeOpen
					},

					{
						MedalCue.Id.ExchangeConfirm,
						OnReceivedCue_ExchangeConfirm
					},

					{
						MedalCue.Id.ExchangeResult,
						OnReceivedCue_ExchangeResult
					},
				};
			}

			// Dispatches the cue to the handler mapped to its id.
			callBackTable.Execute(cue);
		}

		void OnReceivedCue_ExchangeOpen(MedalCue cue)
		{
			//メダルの状態を受け取る
			if (Medal == null)
			{
				// Only the first ExchangeOpen is kept; later ones leave the stored medal state
				// unchanged.
				this.Medal = (MedalExchangeInfo)cue.parameter;
			}
		}

		void OnReceivedCue_ExchangeConfirm(MedalCue cue)
		{
			//カード情報を受け取る
			confirmPanel = (MedalCue.ExchangeConfirmParam)cue.parameter;
			
			//画面生成
			SetConfirmPanel();

			//開く
			StartCoroutine(CoOpen());
		}


		/// <summary>
		/// The result cue only closes the panel; it does not read the cue's parameter.
		/// </summary>
		void OnReceivedCue_ExchangeResult(MedalCue cue)
		{
			//もう必要がないので、パネルを閉じる
			StartCoroutine(CoClose());
		}
		


		/// <summary>
		/// 確認画面をセット
		/// </summary>
		private void SetConfirmPanel()
		{
			// The panel shows the confirm text and enables OK only if the player holds enough
			// medals for one unit: cost 50 with 120 held passes, 30 held shows the error and
			// disables OK. The quantity cap is then the smallest of held/cost, the prize's
			// exchangeable count and 10: 120/50 = 2, exchangeable 5, so 2 and the select button is
			// enabled; a cap of 0 or 1 disables it while the count stays 1.
			if (this.confirmPanel.medalNum <= Medal.medalNum)
			{
				widgets.confirmLabel.SetActive(true);
				widgets.errorLabel.SetActive(false);
				okButton.isEnabled = true;
			}
			else
			{
				widgets.confirmLabel.SetActive(false);
				widgets.errorLabel.SetActive(true);
				okButton.isEnabled = false;
			}
			
			//交換メダル数
			widgets.medalNum.text = this.confirmPanel.medalNum.ToString();
			//名前
			widgets.name.text = MedalExchangeWorker.GetDisplayItemName(this.confirmPanel.prizeInfo);


			//ミニカード
			if (this.confirmPanel.itemType == Define.CommonDefine.PresentType.MINI_CARD)
			{

				// Mini card prizes hide the icon and show the card; the enhanced variant differs
				// only by passing true.
				widgets.itemIcon.gameObject.SetActive(false);
				this.minicard.SetSimplePlayerInfo(
						this.confirmPanel.prizeInfo.prizeMasterId
						, this.confirmPanel.prizeInfo.parameters
						, false);

				this.minicard.gameObject.SetActive(true);

			}
			else if (this.confirmPanel.itemType == Define.CommonDefine.PresentType.ENHANCED_MINI_CARD)
			{
				widgets.itemIcon.gameObject.SetActive(false);
				this.minicard.SetSimplePlayerInfo(
						this.confirmPanel.prizeInfo.prizeMasterId
						, this.confirmPanel.prizeInfo.parameters
						, true);

				this.minicard.gameObject.SetActive(true);
			}
			else
			{
				// Other prize types show a sprite looked up by prize type and master id, and hide
				// the mini card.
				string spriteName = ApplicationModel.Instance.GetSpecialItemSpriteName(ScenePattern.ExciteMatch, (Define.CommonDefine.PresentType)this.confirmPanel.prizeInfo.prizeType, this.confirmPanel.prizeInfo.prizeMasterId);

				ItemImageUtility.SetSprite(widgets.itemIcon, spriteName);
				widgets.itemIcon.gameObject.SetActive(true);
				this.minicard.gameObject.SetActive(false);
			}


			//最初の交換個数
			this.exchangeItemNum = 1;
			//交換個数の最大はメダル数から計算
			this.exchangeItemMaxNum =
				Mathf.Min(
					Mathf.Min(this.Medal.medalNum / this.confirmPanel.medalNum
					, this.confirmPanel.prizeInfo.exchangeableNum)
					, EXCHANGE_ITEM_MAX);

			//交換個数ボタンは2個以上になるときのみ押せる
			this.selectButton.isEnabled = (this.exchangeItemMaxNum > 1);

			//保持メダル数
			this.medalPossesionNum.text = this.Medal.medalNum.ToString();

			//交換個数
			this.SetExchangeItemNum(this.exchangeItemNum);
		}

		/// <summary>
		/// [Exchange]ボタンが押された
		/// </summary>
		void OnClickExchangeStart()
		{
			//SE表示
			SeHandler.Instance.Play((int)Zentenix.SoundDefine.SE_ID.DECIDE_WINDOW);
			
			//交換決定を通知
			this.confirmPanel.exchangeNum = this.exchangeItemNum;
			// The chosen quantity is written into the prize data just before it is posted, so the
			// receiver sees the last selection.
			PostCue(
				new MedalCue(Cue.Category.Data, MedalCue.Id.ExchangeStart)
				.With(this.confirmPanel));
		}

		/// <summary>
		/// 交換個数選択ボタンが押された
		/// </summary>
		void OnClickSelectButton()
		{
			SeHandler.Instance.Play((int)Zentenix.SoundDefine.SE_ID.DECIDE_WINDOW);

			//選択肢を用意
			List<string> items = new List<string>();
			// Options are the strings 1 to the cap; a cap of 3 gives 1, 2, 3, and the current
			// count maps to index count - 1.
			for (int max = 1; max <= this.exchangeItemMaxNum; ++max)
			{
				items.Add(max.ToString());
			}

			SystemDrumrollDialogManager.ShowDialog(
				items,
				this.exchangeItemNum - 1,
				(int selectedItem) =>
				{
					// A negative index leaves the count unchanged; index 2 sets the count to 3.
					if (0 <= selectedItem)
					{
						this.exchangeItemNum = selectedItem + 1;
						this.SetExchangeItemNum(this.exchangeItemNum);
					}
				});
		}

		/// <summary>
		/// 交換個数をセットする
		/// </summary>
		private void SetExchangeItemNum(int count)
		{
			//交換個数
			{
				Dictionary<TextWildCard, string> replace = new Dictionary<TextWildCard, string>(){
					{ TextWildCard.COUNT, count.ToString() },
				};
				
				exchangeCount.text = this.GetText(TextId.EXCITE_MEDAL_CHANGE_NUM, replace);
			}

			//交換所要メダル数
			{
				// The total cost scales with the quantity, e.g. 50 medals each times 3 gives 150.
				int requireMedalCount = this.confirmPanel.prizeInfo.requiredMedalNum * count;

				Dictionary<TextWildCard, string> replace = new Dictionary<TextWildCard, string>(){
					{ TextWildCard.COUNT, requireMedalCount.ToString() },
				};
				
				// The total is written into the confirm label, which SetConfirmPanel showed only
				// when one unit is affordable.
				UILabel label = this.widgets.confirmLabel.GetComponent<UILabel>();
				label.text = this.GetText(TextId.EXCITE_MEDAL_CHANGE_CAPTION, replace);
			}
		}

		IEnumerator CoOpen()
		{
			SeHandler.Instance.Play((int)Zentenix.SoundDefine.SE_ID.OPEN_WINDOW);
			 
			// The coroutine finishes only after the open animation has played.
			yield return this.StartCoroutine(
						NGUIExtensions.CoAnimationPlay(
							playTween, this.gameObject, TweenGroup.OpenPanel, null));
		}

		IEnumerator CoClose()
		{
			yield return this.StartCoroutine(
						NGUIExtensions.CoAnimationPlay(
							playTween, this.gameObject, TweenGroup.ClosePanel, null));
		}
		
	}
}
