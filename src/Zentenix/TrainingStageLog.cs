/*
 * Shows a log row for one training result. showEffect fills the icon, name and gain, then plays
 * the row's effect tween group on its own UIPlayTween and waits for it to finish. showResult and
 * showDefaultPanel switch straight to one panel. Start fills the caption and creates the tween, so
 * showEffect must run after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
	public class TrainingStageLog : MonoBehaviourExtends
	{
		#region types
		[System.Serializable]
		public class UIElements
		{
			public UILabel labelCaption;
			public UILabel labelTrainingName;
			public UILabel labelUp;
			
			public UISprite spriteIcon;
			
			public List<GameObject> effects;

			public GameObject defaultPanel;
			public GameObject resultPanel;
			public GameObject effectHolder;
		}
		#endregion types
		
		public UIElements ui;
		
		public string caption;
		
		private UIPlayTween tween;
		
		// このクラス独自のグループ
		private static readonly int TWEEN_GRP_LOG_EFFECT = 70;	// エフェクトのみ
		public override void Awake()
		{
			base.Awake();
		}
		void Start () {
			ui.labelCaption.text = caption;
			tween = gameObject.AddComponent<UIPlayTween>();
			tween.includeChildren = true;
			// No group or target is set here, because showEffect sets both before playing.
			tween.resetOnPlay = true;
		}
	
		void OnDestroy () {
		}
		
		void OnMouseDown()
		{
		}
		
		#region public methods
		
		public IEnumerator showEffect(TrainingStageCardData data, OriginalPlayerItemHolder itemHolder)
		{
			setSpriteIcon(data.cardSpec.ParameterType, itemHolder.prefabs.iconStocker);
			ui.labelTrainingName.text = data.cardSpec.Name;
			
			// Prefixes the gain with a plus sign, so a value of 8 shows as +8.
			ui.labelUp.text = "+"+data.cardInfo.value; 
			
			// Passing -1 plays every effect.
			yield return StartCoroutine(showEffect(-1));
		}

		public IEnumerator showEffect(int index = -1)
		{
			// プレイするエフェクトだけを表示する
			ui.defaultPanel.GetComponent<UISprite>().alpha = 0;
			// Both panels become active but fully transparent, leaving what shows to the tween.
			ui.resultPanel.GetComponent<UISprite>().alpha = 0;
			NGUITools.SetActive(ui.defaultPanel, true);
			NGUITools.SetActive(ui.resultPanel, true);
			NGUITools.SetActive(ui.effectHolder, true);
			
			// A non-negative index shows only that effect, while -1 shows them all.
			if(index > -1){
				foreach (var fx in ui.effects) {
					NGUITools.SetActive(fx, false);
				}
				NGUITools.SetActive(ui.effects[index], true);
			}else{
				foreach (var fx in ui.effects) {
					NGUITools.SetActive(fx, true);
				}
			}

			tween.tweenGroup = TWEEN_GRP_LOG_EFFECT;
			tween.tweenTarget = gameObject;
			
			bool isFinished = false;
			// The one-shot handler sets the flag when the tween ends, and the loop below polls
			// each physics step until then.
			EventDelegate.Add(tween.onFinished, () => {
				isFinished = true;
			}, true);
			tween.Play(true);
			while(!isFinished){
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForEndOfFrame();
		}
		
		public void showResult (TrainingStageCardData data, OriginalPlayerItemHolder itemHolder) {
			setSpriteIcon(data.cardSpec.ParameterType, itemHolder.prefabs.iconStocker);
			
			ui.labelTrainingName.text = data.cardSpec.Name;
			
			ui.labelUp.text = "+"+data.cardInfo.value; 
			
			showResult();

		}
		public void showResult () {
			NGUITools.SetActive(ui.defaultPanel, false);
			NGUITools.SetActive(ui.effectHolder, false);
			NGUITools.SetActive(ui.resultPanel, true);
			// Forces full opacity, since showEffect leaves the panel at alpha 0.
			ui.resultPanel.GetComponent<UISprite>().alpha = 1;
		}

		public void showDefaultPanel () {
			NGUITools.SetActive(ui.defaultPanel, true);
			NGUITools.SetActive(ui.effectHolder, false);
			NGUITools.SetActive(ui.resultPanel, false);
			// Forces full opacity for the same reason as showResult.
			ui.defaultPanel.GetComponent<UISprite>().alpha = 1;

		}
		private void setSpriteIcon(int parameter_type, SpriteStocker stocker)
		{
			// The location is used without a null check, so the parameter type must map to an
			// icon.
			SpriteLocation icoSp = CardImageHelper.GetTrainingCardIconByParameterType(parameter_type, stocker);
			ui.spriteIcon.atlas = icoSp.Atlas;
			ui.spriteIcon.spriteName = icoSp.SpriteName;
		}
		
		#endregion
	}
}
