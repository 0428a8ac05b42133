/*
 * Drives the medal exchange screen: it reacts to medal cues, keeps the shared MedalExchangeInfo
 * and the medal counter label in step, and rebuilds a horizontally scrolling prize list. Start
 * registers for medal cues first, then waits for app data and atlases before wiring tweens, scout
 * animation events and the mini card prefab. An ExchangeOpen cue stores the info object and calls
 * MainPanelOpen, which refreshes the counter, runs ListOpen and plays the open tween. An
 * ExchangeResult cue either reopens the panel directly or plays the scout animation with
 * MainPanelOpen as its callback. MovingItem and the onCenter handler set in ListOpen move the list
 * and switch the arrow buttons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using MedalPrize = Zentenix.ProtocolService.Param.MedalPrize;

namespace Zentenix
{
	public class MedalExchangeMainPanel : UIElement , ICueReceiver<MedalCue>
	{
		public class TweenGroup
		{
			/// <summary>
			/// Tween group id that CoOpen plays on this panel.
			/// </summary>
			public const int OpenPanel = 1;
		}

		private const int ListMaxNum = 3;//一度に表示するリストの数
		private const int ListWidth = 280;//一つあたりのアイテムの幅
		private const float ListAnimationDeley = 0.1f;//アイテムの表示アニメーションの遅延時間
		/// <summary>
		/// Base delay before the first list item starts sliding in; each later item adds
		/// ListAnimationDeley.
		/// </summary>
		private const float ListStartAnimationDeley = 0.2f;
		private const float ValueChangeAnimationDuration = 1.2f;
		private const int MaxIconNum = 3;//1アイテムに表示できるアイコンの最大数

		
		public UILabel medalNum;//残りのめだるのカウンター
		
		public GameObject prizeListPrefab;//景品一覧を表示するためのプレハブ
		public UIScrollViewCustom itemScrollView;
		public UIPlayTween playTween;
		public ScoutAnimationManager scoutAnim;
		
		public UIButton LeftButton;
		public UIButton RightButton;
		public List<UIAtlas> ItemAtlas;

	    public GameObject PlayerGetCaption;
		
		private TopBarSceneWorker topBarScene;
		private List<MedalPrizeListValue> ItemList = new List<MedalPrizeListValue>();
		private MedalExchangeInfo Medal;//メダルの景品情報
		/// <summary>
		/// Zero means no pending result; MainPanelOpen applies a positive value and then clears it.
		/// </summary>
		private int resultMedalNum;//景品交換の結果であるメダルの数
		private float limitRightX;
		private float limitLeftX;
		/// <summary>
		/// Scroll amount used to push the list back when a centred item lies past a limit.
		/// </summary>
		private float scrollPower = 0.05f;
		private Vector3 defaultPos;
		private GameObject minicardPrefab;
		private Dictionary<string , int> ItemSpriteIdDictionary = new Dictionary<string, int>();//IDとsprites配列のID紐づけ

		#region 初期化

	    IEnumerator Start()
	    {
			//アクションを登録するためのキュー初期化
			AddCueReceiver(Cue.Stream.Medal , this);

			while(!ApplicationCore.dataReady){
				yield return null;
			}

			//上部情報バー用のObject
			topBarScene = SceneManager.FindWorker<TopBarSceneWorker>();
			
			// The open tween player is created at runtime and targets this panel and its children.
			// It enables them first if they are disabled and resets the tweens on each play.
			playTween = gameObject.AddComponent<UIPlayTween>();
			playTween.tweenTarget = this.gameObject;
			playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
			// Initial arrow state for a list centred at its start.
			LeftButton.isEnabled = false;
			RightButton.isEnabled = true;
			
			//デフォルトの座標位置
			defaultPos = new Vector3(itemScrollView.gameObject.transform.localPosition.x , itemScrollView.gameObject.transform.localPosition.y);
			
			// Both collections are replaced here, so any ItemAtlas entries assigned in the
			// inspector are discarded.
			ItemSpriteIdDictionary = new Dictionary<string, int>();
			ItemAtlas = new List<UIAtlas>();
			
			//Atlasの読み込みが終わるまで待機する
			while (AtlasManager.IsLoading)
			{
				yield return null;
			}

	        // Scout animation start and end are forwarded as UI ExciteMatch cues for the player
	        // effects.
	        scoutAnim.SetStartAnimationEvent(() => PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.StartPlayerEffect)));
	        scoutAnim.SetFinishAnimationEvent(() => PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndPlayerEffect)));

	        // minicardPrefab stays null until this load completes; ListOpen passes it to each list
	        // item.
	        yield return MiniCardUtility.LoadAsync((x) => minicardPrefab = x);
		}
		
		public override void OnDestroy() 
		{
			base.OnDestroy();
	        // Unregisters so that no more cues reach this destroyed panel.
	        RemoveCueReceiver(this);
	        prizeListPrefab = null;
		}

		private void Update()
		{
		}
		#endregion

		#region OnReceivedCue
		Cue.CallBackTable<MedalCue> callBackTable;
		
		public void OnReceivedCue(MedalCue cue)
		{
			// The table mapping cue ids to handlers is built on the first cue and reused
			// afterwards.
			if(callBackTable == null){
				callBackTable = new Cue.CallBackTable<MedalCue>(){

					{MedalCue.Id.ExchangeOpen , OnReceivedCue_ExchangeOpen},
					{MedalCue.Id.ExchangeResult , OnReceivedCue_ExchangeResult},
					{MedalCue.Id.MedalFirstUpdate , OnReceivedCue_MedalFirstUpdate},
					{MedalCue.Id.ExchangeMedalGet , OnReceivedCue_ExchangeMedalGet},
					{MedalCue.Id.ExchangeMedalEdit , OnReceivedCue_ExchangeMedalEdit},
	                {MedalCue.Id.ExchangePlayerCard , OnReceivedCue_ExchangePlayerCard}
				};
			}
			
			callBackTable.Execute(cue);
		}
		/// <summary>
		/// 景品交換を開いた時
		/// </summary>
		void OnReceivedCue_ExchangeOpen(MedalCue cue)
		{
			//入力受付OKに変更
			AllowInput = true;
			
			//メダルの景品情報登録
			if(Medal == null){
				// Only the first ExchangeOpen stores the info; later opens keep the existing
				// object and ignore the parameter.
				Medal = (MedalExchangeInfo)cue.parameter;
			}

			resultMedalNum = 0;

			//ガチャ結果を開いている場合
			if (this.scoutAnim.gameObject.activeSelf)
			{
				// While the scout animation is showing, opening is left to MainPanelOpen, which
				// the animation was given as a callback.
				return;
			}

			MainPanelOpen();
		}
		
		/// <summary>
		/// 景品交換ボタンクリック後のレスポンス
		/// </summary>
		void OnReceivedCue_ExchangeResult(MedalCue cue)
		{	
			//結果
			var res = (ExchangeMedalPrize.Response)cue.parameter;
			
			// The new absolute count is also posted as an ExchangeMedalEdit cue.
			PostCueNR(new MedalCue(Cue.Category.UI , MedalCue.Id.ExchangeMedalEdit).With(res.medalNum));

			// Kept so that MainPanelOpen shows this count once the panel reopens.
			this.resultMedalNum = res.medalNum;

			//交換結果アニメーションを表示するか判断する
			if (res.players.IsNullOrEmpty())
			{
				MainPanelOpen();
			}
			else
			{
				ChangeVisibleTopBar(false);
				//scoutAnimationを展開
				scoutAnim.gameObject.SetActive(true);
				// MainPanelOpen and OnClickBigPlayerCard are handed to the scout animation as
				// callbacks, so the list is rebuilt only after the animation calls back.
				scoutAnim.MedalExchangeStart(res.players, MainPanelOpen, OnClickBigPlayerCard);
			}
		}

		void OnReceivedCue_ExchangeMedalGet(MedalCue Cue)
		{
			// The parameter is a delta added to the stored count, e.g. 30 onto 120 gives 150;
			// Medal must already be set.
			int newMedalNum = (int)Cue.parameter + this.Medal.medalNum;

			// A zero delta leaves both the count and the label untouched.
			if (newMedalNum != this.Medal.medalNum)
			{
				this.Medal.UpdateMedalNum(newMedalNum);
				this.medalNum.text = newMedalNum.ToString() + GetText(TextId.COMM_PIECE);
			}
		}

		void OnReceivedCue_ExchangeMedalEdit(MedalCue Cue)
		{
			// Unlike ExchangeMedalGet, the parameter here is the absolute new count.
			int newMedalNum = (int)Cue.parameter;
			
			if (this.Medal == null)
			{
				// Until an info object is stored, only the label can change.
				this.medalNum.text = newMedalNum.ToString() + GetText(TextId.COMM_PIECE);
			}
			else
			{
				if (newMedalNum != this.Medal.medalNum)
				{
					this.Medal.UpdateMedalNum(newMedalNum);
					this.medalNum.text = newMedalNum.ToString() + GetText(TextId.COMM_PIECE);
				}
			}
		}
		
		/// <summary>
		/// メダルの数を更新
		/// </summary>
		void OnReceivedCue_MedalFirstUpdate(MedalCue cue)
		{
			if(Medal == null){
				Medal = (MedalExchangeInfo)cue.parameter;
			}
			// The COMM_PIECE text is appended to the count as its unit.
			this.medalNum.text = Medal.medalNum + GetText(TextId.COMM_PIECE);
		}

	    public void OnReceivedCue_ExchangePlayerCard(MedalCue cue)
	    {
	        var tweens = PlayerGetCaption.GetComponents<UITweener>();

	        foreach (var tween in tweens)
	        {
	            // Only the caption's tweens in group 3 are restarted from the beginning.
	            if (tween.tweenGroup == 3)
	            {
	                tween.ResetToBeginning();
	                tween.PlayForward();
	            }
	        }
	    }
		#endregion
		
		#region 表示とか取得とか
		/// <summary>
		/// 景品交換メイン画面を開く
		/// </summary>
		private void MainPanelOpen()
		{
			//演出を非表示にする
			scoutAnim.gameObject.SetActive(false);
			
			ChangeVisibleTopBar(true);

			// A result of exactly 0 takes the else branch and shows the stored count instead.
			if (resultMedalNum > 0)
			{
				//メダルの数を変更
				Medal.UpdateMedalNum(resultMedalNum);
				this.medalNum.text = resultMedalNum + GetText(TextId.COMM_PIECE);
				resultMedalNum = 0;
			}
			else
			{
				//メダルの数を設定
				this.medalNum.text = Medal.medalNum + GetText(TextId.COMM_PIECE);
			}

			//リストの数だけ生成
			ListOpen();
			//アニメーションを開始
			StartCoroutine(CoOpen());
		}
		
		/// <summary>
		/// メダルの枚数に演出をつけて変更 
		/// </summary>
		/// <param name="start">変更前のメダル枚数</param>
		/// <param name="end">変更後のメダル枚数</param>
		private IEnumerator CoChangePointAnimation(int start, int end,Action<int> medalAct)
		{
			// The callback receives the end count, and the label jumps straight to it.
			medalAct(end);
			this.medalNum.text = end + GetText(TextId.COMM_PIECE);

			this.medalNum.text = end + GetText(TextId.COMM_PIECE);
			yield break;
		}
		
		/// <summary>
		/// 数字を桁区切りした文字列に変換する
		/// </summary>
	    public static string IntToCommaString(int value)
	    {
			// Groups thousands with the current culture's separator, e.g. 1234567 becomes
			// 1,234,567 where the separator is a comma; 0 prints as 0.
			return string.Format("{0:#,0}", value);
	    }
		#endregion

		#region アイテムの一覧
		/// <summary>
		/// リストの生成
		/// </summary>
		private void ListOpen()
		{
			//表示をリセット
			foreach(Transform item in itemScrollView.transform){
				// Destroy is deferred to the end of the frame, so iterating the children while
				// destroying them still visits each one.
				Destroy(item.gameObject);
			}
			itemScrollView.transform.localPosition = defaultPos;
			// Clip offset and scroll position are reset so the rebuilt list starts at its default
			// scroll.
			itemScrollView.gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0 , 0);
			itemScrollView.ResetPosition();
			ItemList = new List<MedalPrizeListValue>();
			
			List<GameObject> objList = new List<GameObject>();
				
			// Numbers run from 0 across the special prizes and then the normal ones; MovingItem
			// depends on this numbering.
			var articleIndex = 0;
			//プレイヤーのリストを作る
			foreach (MedalPrize prize in Medal.specialMedalPrizes) {
				GameObject item = NGUITools.AddChild(itemScrollView.gameObject, this.prizeListPrefab);
				objList.Add(item);

				MedalPrizeListValue MPLV = item.GetComponent<MedalPrizeListValue>();
				MPLV.ItemSetting(true, prize , minicardPrefab);
				
				//チュートリアルやまだメダル交換可能残りがない事を通知する用のナンバーをつける
				MPLV.Number = articleIndex;

				ItemList.Add(MPLV);
				articleIndex++;
			}

			//プレイヤー以外のリストを作る
			foreach (MedalPrize prize in Medal.normalMedalPrizes) {
				GameObject item = NGUITools.AddChild(itemScrollView.gameObject, this.prizeListPrefab);
				objList.Add(item);
				
				MedalPrizeListValue MPLV = item.GetComponent<MedalPrizeListValue>();
				MPLV.ItemSetting(false, prize ,minicardPrefab);
				
				//チュートリアルやまだ残りがない事を通知する用のナンバーをつける
				MPLV.Number = articleIndex;

				ItemList.Add(MPLV);
				articleIndex++;
			}
			
			//ScrollViewにセット
			for(int i = 0;i < objList.Count;i++){
				var item = objList[i].gameObject;
				// Items sit 280 units apart, so index 3 lands at x = 840.
				item.transform.localPosition = new Vector3(ListWidth * i, 0, 0);
			}
			this.itemScrollView.ResetPosition();
			
			//リストアニメーションの準備
			int listMaxNum = Math.Min(objList.Count , ListMaxNum);
			float panelWidth = itemScrollView.panel.width;
			TweenPosition tp = null;
			float max = 0f;
			for (int i = 0; i < listMaxNum; i++)
			{
				var item = objList[i].gameObject;
				var pos = item.GetComponent<TweenPosition>();
				pos.from = new Vector3(panelWidth, 0, 0f);
				pos.to = new Vector3(ListWidth * i, 0, 0);
				// Delay is 0.2 + 0.1 * i, so items 0, 1 and 2 start at 0.2, 0.3 and 0.4 seconds.
				pos.delay = ListStartAnimationDeley + ListAnimationDeley * i;
				// Each item starts at x equal to the panel width before tweening to its own slot.
				item.transform.localPosition = new Vector3(panelWidth, 0, 0);
				
				// tp ends as the tween that finishes last, so the scroll reset and recentre run
				// after every entry animation has ended.
				if (max < pos.delay + pos.duration)
				{
					tp = pos;
					max = pos.delay + pos.duration;
				}
			}
			
			//アイテムのアニメーションが終わった後の動作
			if (tp != null)
			{
				EventDelegate.Add(tp.onFinished, new EventDelegate.Callback(itemScrollView.ResetPosition));
				EventDelegate.Add(tp.onFinished, new EventDelegate.Callback(itemScrollView.GetComponent<UICenterOnChild>().Recenter));
			}
			//残りのアイテムを表示
			for (int i = listMaxNum; i < objList.Count; i++)
			{
				var item = objList[i];
				// Items after the third skip the slide-in: their tween is removed and they are
				// placed straight in their slot.
				GameObject.Destroy(item.GetComponent<TweenPosition>());
				item.transform.localPosition = new Vector3(ListWidth * i, 0, 0);
			}
			
			//アイテムが4つ以上ある場合
			if (objList.Count > ListMaxNum) {
				
				//アイテムの端以下に行けない座標
				int limitLeftX = 2;
				// limitRightX is 280 * (count - 2); with 5 items that is 840, the slot of item 3.
				int limitRightItemNum = objList.Count - 1;
				int limitRightX = ListWidth * limitRightItemNum - ListWidth;//右側のアイテムの中央X座標を表示サイズ分小さくしたら、目標中央座標
				float scrollReturnSpeed = scrollPower;
				
				//アイテムの中央に座標が来た時の動き
				var CenterOnChild = itemScrollView.GetComponent<UICenterOnChild>();
				
				// Here limitLeftX is 2 and serves both as an x bound and as an index bound. With 5
				// items, an item centred at x 1120 lies beyond 840 and is scrolled back by -0.05.
				// At index 2 both arrows are enabled (2 >= 2 and 3 <= 3); at index 3 the right
				// arrow is disabled because 4 <= 3 fails.
				CenterOnChild.onCenter = delegate(GameObject go)
				{
					//左より左に行こうとした場合は元の座標に移動するまで動かし続ける
					if (limitLeftX > go.transform.localPosition.x){
						itemScrollView.Scroll(scrollReturnSpeed);
					}//右より右に行こうとした場合は
					else if (limitRightX < go.transform.localPosition.x){
						itemScrollView.Scroll(-scrollReturnSpeed);
					}
					else{
						//中央に座標が固定されたら左右ボタンの活性非活性を設定する
						var index = objList.FindIndex(x => x == go);
						LeftButton.isEnabled = index >= limitLeftX ? true : false;
						RightButton.isEnabled = index + 1 <= objList.Count - limitLeftX ? true : false;
					}
				};
			}
			
			// Starts the GachaNumMedalIsNotEnough description when FirstDescriptionCheck allows
			// it, passing an empty completion callback.
			if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.GachaNumMedalIsNotEnough))
			{
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.GachaNumMedalIsNotEnough, delegate ()
				{
				}
				);
			}
		}
			
		/// <summary>
		/// Pushes the scroll back by scrollPower when the centred item lies left of limitLeftX or
		/// right of limitRightX. These are the class fields, not the locals set in ListOpen.
		/// </summary>
		private void OnHourItemCenter(GameObject go){
			//左より左に行こうとした場合は元の座標に移動するまで動かし続ける
			if (limitLeftX > go.transform.localPosition.x){
				itemScrollView.Scroll(scrollPower);
			}//右より右に行こうとした場合は
			else if (limitRightX < go.transform.localPosition.x){
				itemScrollView.Scroll(-scrollPower);;
			}
		}

		public void OnClickBigPlayerCard(HitPlayerInfo info)
		{
	        // Forwards the tapped player's info as a Data-category PlayerBigCardInfo cue.
	        PostCue(new ExciteMatchCue(Cue.Category.Data, ExciteMatchCue.Id.PlayerBigCardInfo).With(info));
		}
		
		#endregion
		
		#region 表示非表示
		/// <summary>
		/// UIのコンポーネントを非表示
		/// </summary>
		public void ChangeVisibleTopBar(bool active)
		{
			// Does nothing until Start has found the top bar worker.
			if(topBarScene == null){
				return;
			}
			
			//上部情報バーを非表示
			topBarScene.TopBarArea.SetActive(active);
		}

		private IEnumerator CoOpen()
		{
			// Plays TweenGroup.OpenPanel on this panel and finishes when CoAnimationPlay does.
			yield return StartCoroutine(playTween.CoAnimationPlay(this.gameObject, TweenGroup.OpenPanel, null));
		}
		#endregion
		
		/// <summary>
		/// リストを右か左に動かす
		/// </summary>
		/// <param name="movePoint">-1=左, 1=右</param>
		public void MovingItem(int movePoint)
		{
			
			//現在中央に表示されているアイテムを取得
			GameObject centeredObj = this.itemScrollView.GetComponent<UICenterOnChild>().centeredObject;
			
			MedalPrizeListValue CenteredData;
			//中央のアイテムがない場合はデフォルトで1のアイテムを取得する
			if (centeredObj != null) {
				CenteredData = centeredObj.GetComponent<MedalPrizeListValue>();
			} else {
				// With nothing centred, the second item is used, or the only item when there is one.
				if (ItemList.Count == 0) {
					return;
				}
				CenteredData = ItemList[Math.Min(1, ItemList.Count - 1)];
			}
			
			//最後の1個だった場合は次動かない
			if (CenteredData.Number == ItemList.Count - 2 && movePoint == 1) {
				this.itemScrollView.GetComponent<UICenterOnChild>().CenterOn(CenteredData.gameObject.transform);
			}//最初の1個だった場合は前に動かない
			else if (CenteredData.Number == 1 && movePoint == -1) {
				this.itemScrollView.GetComponent<UICenterOnChild>().CenterOn(CenteredData.gameObject.transform);
			} else {
				// Find returns null if no item has the target Number, and then the current item stays centred.
				MedalPrizeListValue target = ItemList.Find(a => a.Number == CenteredData.Number + movePoint) ?? CenteredData;
				this.itemScrollView.GetComponent<UICenterOnChild>().CenterOn(target.gameObject.transform);
			}
		}
	}
}
