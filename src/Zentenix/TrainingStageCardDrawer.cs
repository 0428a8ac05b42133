/*
 * Drives one card on the training stage. SetData shows the face, PlayReverseCard flips the card
 * and posts an open cue, ShowResult picks a result panel, and PlayEffect plays that panel's
 * effects. One UIPlayTween, added in Start, is shared by all of these. Each step switches its
 * group and target, then restores the default group. ShowResult must run before PlayEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
	public class TrainingStageCardDrawer : MonoBehaviourExtends
	{
		#region types
		[System.Serializable]
		public class UIElements
		{
			public GameObject surface;
			public GameObject back;
			
			public UILabel labelName;
			public UISprite spriteIcon;
			
			public List<GameObject> results;
			
			public UISprite cardImage;
		}
		#endregion types
		
		/// <summary>ゲームオブジェクトと変形のみ</summary>
		public static readonly int TWEEN_GRP_REVERSE = 0;
		/// <summary>
		/// Group ids pick which tweens the shared UIPlayTween plays: 0 for the flip, 10 for the
		/// result effects, and 100 as the default set in Start and restored after each run.
		/// </summary>
		public static readonly int TWEEN_GRP_DEFAULT = 100;
		public static readonly int TWEEN_GRP_EFFECT_PLAY = 10;	// エフェクトのみ
		
		public UIElements ui;
		public int position = 0;
		private TrainingStageCardData _data;
		private UIPlayTween playTween;
		/// <summary>
		/// Set by ShowResult and dereferenced by PlayEffect.
		/// </summary>
		private GameObject currentResult;

		private UIButton thisButton;
		
		/// <summary>
		/// Forwards to the UIButton fetched in Start, so it must not be used before Start runs.
		/// </summary>
		public bool isEnabled{
			get{
				return thisButton.isEnabled;
			}
			set{
				thisButton.isEnabled = value;
			}
		}
		
		
		public override void Awake()
		{
			base.Awake();
		}
		void Start () {
			// Added at runtime with no target. Each coroutine sets the target and group it needs.
			playTween = gameObject.AddComponent<UIPlayTween>();
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
			playTween.tweenTarget = null;
			playTween.tweenGroup = TWEEN_GRP_DEFAULT;
			
			thisButton = gameObject.GetComponent<UIButton>();
			isEnabled = false;
		}
	
		void OnDestroy () {
		}
		
		
		public void OnCardClick()
		{
			// Disabling after the cue makes each card report one click until it is re-enabled.
			if(!isEnabled){
				return;
			}
			PostCue(new OriginalPlayerCue(Cue.Category.UI,OriginalPlayerCue.Id.OnTrainingCardClicked).With(this));
			isEnabled = false;
		}
		
		#region public methods
		
		public IEnumerator SetData(TrainingStageCardData data, OriginalPlayerItemHolder itemHolder)
		{
			_data = data;

			NGUITools.SetActive(ui.surface,true);
			NGUITools.SetActive(ui.back,false);
			
			// カード画像
			SpriteLocation sp = CardImageHelper.GetCardImage(_data.cardSetSpec.Type,_data.cardSetSpec.PlayerKind,itemHolder.prefabs.cardImageStocker);
			if(sp != null){
				ui.cardImage.atlas = sp.Atlas;
				ui.cardImage.spriteName = sp.SpriteName;
			}
			
			// カード名叉はセット名
			if(_data.cardSpec != null){
				ui.labelName.text = _data.cardSpec.Name;
				
				// 上昇タイプ
				SpriteLocation icoSp = null;
				// For PitcherVarietyAll the icon follows the selected training set. Card1Type is
				// used if it is a vertical or horizontal breaking-ball type, otherwise Card2Type
				// if it is, otherwise 0. For example, a non-breaking Card1Type with a horizontal
				// Card2Type gives Card2Type.
				if(_data.cardSpec.ParameterType != OriginalPlayerTrainingParameterType.PitcherVarietyAll){
					icoSp = CardImageHelper.GetTrainingCardIconByParameterType(_data.cardSpec.ParameterType, itemHolder.prefabs.iconStocker);	
				}else{
					// スクリュー系か、スライダー系を判定
					var types = new List<int>(){OriginalPlayerTrainingCardType.VerticalBreakingBall,OriginalPlayerTrainingCardType.HorizontalBreakingBall};
					int cardType = 0;
					if(types.Exists(x => x == itemHolder.sceneData.SelectedTrainingSetData.cardSetSpec.Card1Type)){
						cardType = itemHolder.sceneData.SelectedTrainingSetData.cardSetSpec.Card1Type;
					}else if(types.Exists(x => x == itemHolder.sceneData.SelectedTrainingSetData.cardSetSpec.Card2Type)){
						cardType = itemHolder.sceneData.SelectedTrainingSetData.cardSetSpec.Card2Type;
					}
					icoSp = CardImageHelper.GetTrainingCardIconByCardType(cardType, itemHolder.prefabs.iconStocker);	
				}
				if(icoSp != null){
					ui.spriteIcon.atlas = icoSp.Atlas;
					ui.spriteIcon.spriteName = icoSp.SpriteName;
				}
			}
			yield return new WaitForEndOfFrame();
		}
		
		public IEnumerator PlayReverseCard(bool forward = true)
		{
			isEnabled = false;
			
			NGUITools.SetActive(ui.back,true);
			
			bool isFinished = false;
			playTween.tweenGroup = TWEEN_GRP_REVERSE;
			playTween.tweenTarget = gameObject;
			playTween.ResetToBeginning();
			
			// An inactive target that the tween won't enable would never finish, so the wait is
			// skipped. Otherwise a one-shot handler sets the flag.
			if(playTween.ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay 
				&& !playTween.tweenTarget.activeSelf)
			{
				isFinished = true;
			}else{	
				EventDelegate.Add(playTween.onFinished, () => {
					isFinished = true;
				}, true);
			}
			playTween.Play(forward);

			while(!isFinished){
				yield return new WaitForFixedUpdate();
			}

			yield return new WaitForEndOfFrame();
			// The default group is restored only after the flip, then the open cue is posted.
			playTween.tweenGroup = TWEEN_GRP_DEFAULT;
			PostCue(new OriginalPlayerCue(Cue.Category.UI,OriginalPlayerCue.Id.OnTrainingCardOpen).With(this));
		}

		public void ShowResult(){
		}

		/// <summary>
		/// isGrate 1 selects results[1], and any other value selects results[0]. For example,
		/// ShowResult(12, 1) shows only results[1], labelled +12, with its effects hidden.
		/// </summary>
		public void ShowResult(int value,int isGrate){
			if(isGrate == 1){
				currentResult = ui.results[1];
			}else{
				currentResult = ui.results[0];
			}
			NGUITools.SetActive(ui.results[0],false);
			NGUITools.SetActive(ui.results[1],false);
			NGUITools.SetActive(currentResult,true);
			currentResult.GetComponent<TrainingStageCardResult>().ui.labelValue.text = "+"+value;
			currentResult.GetComponent<TrainingStageCardResult>().SetEffectActive (false);
		}

		public IEnumerator PlayEffect(int index = -1)
		{
			// Does nothing until the back is shown by the flip.
			if(!ui.back.activeSelf){
				yield break;
			}

			// HasEffect checks only the upper bound, so the default -1 passes and enables every
			// effect.
			if(currentResult.GetComponent<TrainingStageCardResult>().HasEffect(index) == false){
				yield break;
			}

			currentResult.GetComponent<TrainingStageCardResult>().SetEffectActive (true);

			if(index > -1){
				currentResult.GetComponent<TrainingStageCardResult>().SetEffect(index);
			}else{
				currentResult.GetComponent<TrainingStageCardResult>().EnableAllEffect();
			}
			
			
			bool isFinished = false;
			playTween.tweenGroup = TWEEN_GRP_EFFECT_PLAY;
			playTween.tweenTarget = currentResult;
			playTween.ResetToBeginning();

			if(playTween.ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay 
				&& !playTween.tweenTarget.activeSelf)
			{
				isFinished = true;
			}else{	
				EventDelegate.Add(playTween.onFinished, () => {
					isFinished = true;
				}, true);
			}
			playTween.Play(true);
			
			while(!isFinished){
				yield return new WaitForFixedUpdate();
			}
			
			currentResult.GetComponent<TrainingStageCardResult>().SetEffectActive (false);
			
			yield return new WaitForEndOfFrame();
			playTween.tweenGroup = TWEEN_GRP_DEFAULT;
		}
		
		public void ShowReverseCard(bool front = true)
		{
			// true turns the card 180 degrees about Y, and false resets it to 0.
			float ry = front ? 180 : 0;
			
			gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,ry,0));
		}
		
		public TrainingStageCardData getData()
		{
			return _data;
		}
		
		#endregion
	}
}
