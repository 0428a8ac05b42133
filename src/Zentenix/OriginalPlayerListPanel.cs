/*
 * Scrolling list of original players. SetParameter clears the old rows and creates one row per
 * player, wired so that a click opens the confirmation dialog for that player. It then repositions
 * the grid and slides the first four rows or fewer up from below the panel with staggered delays,
 * placing the rest directly 120 units apart. Awake prepares a separate UIPlayTween that
 * AnimateList plays over the whole scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;

namespace Zentenix
{
	/**
	 * オリジナル選手一覧パネル
	 */
	public class OriginalPlayerListPanel : UIElement
	{
		[SerializeField] public GameObject	PlayerListItem;							//!<	Prefab
		[SerializeField] public UIScrollView	ScrollView;							//!<	スクロールビュー
		[SerializeField] public GameObject	PlayerSelectDialog;					//!<	オリジナル選手のチーム加入ボタンから派生するダイアログ

		List<OriginalPlayerInfo>	playerList;										//!<	オリジナル選手一覧.

		UIPlayTween playListTween;													//!<	選手一覧表示用のTween


		/// <summary>
		/// Number of rows given a slide tween; OnTweenFinished uses it to detect the last one.
		/// </summary>
		int	tweenCounter;

		public override void Awake()
		{
			base.Awake();
			// Built here because a UIPlayTween set up this way is not otherwise present; it
			// targets the scroll view and its children in tween group 1, and is reset on each
			// play.
			playListTween = gameObject.AddComponent<UIPlayTween>();
			playListTween.tweenTarget = ScrollView.gameObject;
			playListTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
			playListTween.includeChildren = true;
			playListTween.resetOnPlay = true;
			playListTween.tweenGroup = 1;
		}

		///	初期化処理
		void Start()
		{
			Basic.AllowInput = true;
		}

		///　選手一覧の子素材のクリックハンドラ
		private void OnClickAction( GameObject obj )
		{
			//	プレイヤーの情報を渡してダイアログを表示する
			OriginalPlayerInfo info = obj.GetComponent<OriginalPlayerListItem>().GetPlayerInfo();
			// The dialog is activated before its SetParameter call and before the tween is played
			// on it.
			PlayerSelectDialog.SetActive( true );
			PlayerSelectDialog.GetComponent<OriginalTrainingStartConfirmationDialog>().SetParameter( info );

			// The row's AddButton must carry a UIPlayTween; its target is overwritten with the
			// dialog on every click.
			UIPlayTween tween = obj.GetComponent<OriginalPlayerListItem>().AddButton.gameObject.GetComponent<UIPlayTween>();
			tween.tweenTarget = PlayerSelectDialog;
			tween.Play(true);

			SeHandler.Instance.Play( SystemSeID.DialogOpen );
			SeHandler.Instance.Play( SystemSeID.Click );
		}
	
		/// 表示する選手一覧情報を設定するAPI
	    public void SetParameter( List<OriginalPlayerInfo> players )	
		{
			playerList = players;
			
			// 一度削除してから改めて表示
   			ClearItems();
         
            List<GameObject> items = new List<GameObject>();

			foreach( OriginalPlayerInfo player in playerList )
			{
				GameObject obj = NGUITools.AddChild( ScrollView.gameObject, PlayerListItem );
				NGUITools.SetLayer( obj, ScrollView.gameObject.layer );
				obj.GetComponent<OriginalPlayerListItem>().SetParameter( player );
				obj.GetComponent<OriginalPlayerListItem>().OnActionClick = OnClickAction;
				items.Add(obj);
			}
			
			// オリジナル選手一覧を並び替え.
			ScrollView.GetComponent<UIGrid>().Reposition();
			ScrollView.ResetPosition();
			
			// E.g. 6 players: rows 0 to 3 slide from y = -panel height to 0, -120, -240 and -360
			// with delays of 0.4 to 0.7 seconds, and rows 4 and 5 are put straight at -480 and
			// -600.
			tweenCounter = Mathf.Min(items.Count, 4);
			float originalPosY = -ScrollView.panel.height;
			for (int i = 0; i < tweenCounter; ++i)
			{
				// The index is copied inside the loop because a lambda capturing the for variable
				// itself would see its final value.
				int targetIndex = i;
				GameObject targetObj = items[targetIndex];
				TweenPosition targetTween = targetObj.GetComponent<TweenPosition>();
				targetTween.from = new Vector3(0, originalPosY, 0);
				targetTween.to = new Vector3(0, -120 * targetIndex, 0);
				targetTween.delay = 0.3f + 0.1f * (targetIndex + 1);
				EventDelegate.Add(targetTween.onFinished, () =>
				{
					OnTweenFinished(targetObj, targetIndex);
				});
			}
			for (int i = tweenCounter; i < items.Count; ++i)
			{
				GameObject targetObj = items[i];
				// The TweenPosition is removed so it cannot move these rows later.
				Destroy(targetObj.GetComponent<TweenPosition>());
				targetObj.transform.localPosition = new Vector3(0, -120 * i, 0);
			}
		}

		//	SetParameter から UIGridListItem ごとにTweenPositionしたとき実行されるコールバック
		private void OnTweenFinished( GameObject obj, int idx )
		{
			// Tweenが原因の誤差が出るので補正
			obj.transform.localPosition = new Vector3(0, -120 * idx, 0);
			// When the row with the last animated index finishes, the scroll view is reset to take
			// the final positions into account.
			if (idx == tweenCounter-1)
			{
				ScrollView.ResetPosition();
			}
		}

		//	選手一覧の ScrollView の子供素材を消去
		private void ClearItems()
		{
			List<Transform> items = ScrollView.GetComponent<UIGrid>().GetChildList();
			foreach ( Transform item in items )
			{
				// Unity's Destroy is deferred to the end of the frame, so detaching first removes
				// the row from the grid at once, before the new rows are repositioned.
				item.parent = null;
				Destroy( item.gameObject );
			}
		}
	
		//	選手一覧表示
	    public void AnimateList()
		{
			// Plays the list tween through the input guard coroutine.
			StartCoroutine( NGUIExtensions.CoAnimationPlayInputGuard( playListTween ) );

		}
	}
}
