/*
 * Lets the player choose a card image among a few candidates. SetData fills each image slot with
 * an id computed for the player's type and arms, and switches on the toggle of the current image.
 * OK runs closingPhase, which reads the toggled slot, passes its id and sprite to the registered
 * close callback and waits for it, then plays the close animation and deactivates the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
	public class PanelSelectPlayerImage : CommonWindowBase
	{
		[System.Serializable]
		public class InitData {
			public ProtocolService.Param.OriginalPlayerInfo opInfo;
		}

		[System.Serializable]
		public class SelectionResult {
			public int selectedId;
			public SpriteLocation spriteData;
		}

		[System.Serializable]
		public class UIElements {
			public UIButton				buttonOK;
			public List<UIToggle>		selections;
			public List<UISprite>		images;
		}

		[System.Serializable]
		public class AnimationObjects {
			public GameObject			close;
		}

		/// <summary>
		/// Key the opener passes to SetCallback to be told of the chosen image when the panel
		/// closes.
		/// </summary>
		public static readonly string CALLBACK_TYPE_CLOSE = "close";

		public UIElements ui;
		public AnimationObjects animations;
		public OriginalPlayerItemHolder itemHolder;

		/// <summary>
		/// Ids shown in the slots, in the same order as images and selections; closingPhase maps
		/// the toggled index back to an id here.
		/// </summary>
		private List<int> idList;

		public override void Awake()
		{
			base.Awake ();
		}

		private void Start() 
		{
			EventDelegate.Add(ui.buttonOK.onClick, onButtonOKClick);
		}

		private void OnDestroy() 
		{
			EventDelegate.Remove(ui.buttonOK.onClick, onButtonOKClick);
		}

		private void onButtonOKClick()
		{
			StartCoroutine(closingPhase ());
		}

		public IEnumerator SetData(InitData data)
		{
			// Three ids are requested and each slot indexes idList by position, so there must be
			// at least as many ids as image slots; the selection stays at slot 0 when the current
			// image is not among them.
			idList = CardImageHelper.GetOriginalPlayerImages(data.opInfo, 3);
			int selected = 0;
			int i = 0;
			foreach (UISprite img in ui.images) {
				img.spriteName = CardImageHelper.GetOriginalPlayerImageName(idList[i], PlayerType.GetTypeByPosition(data.opInfo.mainPosition), data.opInfo.thowingType, data.opInfo.battingType, CardImageHelper.ImageSizeType.BIG);
				if (idList[i] == data.opInfo.cardImageId) 
				{ selected = i; }

				i ++;
			}
			ui.selections[selected].value = true;

			yield return new WaitForEndOfFrame ();
		}
		
		private IEnumerator closingPhase()
		{
			Func<object, IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_CLOSE);
			if (callback != null) {
				SelectionResult result = new SelectionResult();
				// FindIndex gives -1 when no toggle is on; SetData switches one on.
				int selectedIndex = ui.selections.FindIndex(i => i.value == true);
				result.selectedId = idList[selectedIndex];
				UISprite spr = ui.images[selectedIndex];
				result.spriteData = new SpriteLocation();
				result.spriteData.SpriteName = spr.spriteName;
				result.spriteData.Atlas = spr.atlas;
				// The callback is awaited before the close animation, so the caller's handling
				// starts before the panel hides.
				yield return StartCoroutine(callback(result));
			}
			yield return StartCoroutine(playAnimaion (animations.close));
			
			NGUITools.SetActive(gameObject, false);
			
			yield return new WaitForEndOfFrame ();
		}
	}
}
