/*
 * Drives a dialogue panel that shows one line of text at a time beside a character sprite.
 * CoCreate instantiates the prefab and assigns the sprite atlas. Lines are loaded with
 * SetEventSerif or appended with AddEventSerif, and clicks on the buttons or the fall-through
 * catcher advance them through StepNext. The state goes to Opening during a delayed open, to
 * Playing once open, to PlayFinished after the last line, and through Closing back to Deactive.
 * Progress goes to the update callback as a 1-based position and total count, and the finish
 * callback fires at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
/// <summary>秘書パネル</summary>
public class SecretaryPanel : MonoBehaviourExtends
{
	/// <summary>秘書の状態 Deactiveになる=秘書が消えるとき</summary>
	public enum PanelState { Deactive, Opening, Playing, PlayFinished, Closing }
	/// <summary>プレイ中か</summary>
	public PanelState State { get; private set; }

	/// <summary>ボタン</summary>
	[System.Serializable]
	public class ButtonGroup
	{
		/// <summary>テキストを進める</summary>
		public UIButton NextText;
		/// <summary>全てのテキストを表示</summary>
		public UIButton NextAll;
	}

	/// <summary>
	/// One line of dialogue; ImageId is an index into secretaryAtlasName.
	/// </summary>
	public class Serif
	{
		public int ImageId;
		public string Message;
	}

	/// <summary>ボタンオブジェクト</summary>
	public ButtonGroup Buttons;
	/// <summary>メッセージラベル</summary>
	public UILabel MessageLabel;
	/// <summary>身体画像</summary>
	public UISprite SecretarySprite;
	/// <summary>
	/// Shows the incoming image during the change tween, while SecretarySprite shows the outgoing
	/// one.
	/// </summary>
	public UISprite SecretarySpriteChangeAfter;
	/// <summary>パネル</summary>
	public UIPanel		Panel;
	public UIPanel		CatcherPanel;
	/// <summary>
	/// Once registered as UICamera.fallThrough, receives clicks that hit no other widget and routes
	/// them to OnClick.
	/// </summary>
	public NGUIFallThroughCatcher Catcher;
	
	/// <summary>拡縮アニメーション用UIPlayTween</summary>
	UIPlayTween playTween;

	/// <summary>
	/// Tween group ids played on playTween for opening, closing and image changes.
	/// </summary>
	const int TweenGroupOpen = 1;
	const int TweenGroupClose = 2;
	const int TweenGroupChange = 3;
	const float OpenDelayDefault = 1.5f;
	/// <summary>
	/// Limits passed to HyphenationLabel when a message is laid out.
	/// </summary>
	const int MaxRow = 3;
	const int MaxLine = 26;

	List<Serif> serifList;
	/// <summary>
	/// Index of the line now shown; it equals serifList.Count once the last line has been passed.
	/// </summary>
	int playingSerif = 0;
	int currentImageId = 0;
	Action onSerifFinishAction;
	Action<int, int> onSerifUpdateAction;
	Action onOpenAction;

	UIAtlas secretaryAtlas;
	/// <summary>
	/// Sprite names by image id; ImageId values index this array directly.
	/// </summary>
	[SerializeField]
	string[] secretaryAtlasName;

	/// <summary>表示ボタンのクリック連打抑止にもちいる</summary>
	private bool isClick = false;

	/// <summary>
	/// The panel starts hidden and Deactive, and both buttons and the catcher feed OnClick.
	/// </summary>
	public override void Awake()
	{
		gameObject.SetActive(false);
		if(MonoBehaviourSingleton<ApplicationModel>.Instance.hideSecretary)
		{
			NGUITools.SetActive(SecretarySprite.gameObject, false);
			NGUITools.SetActive(SecretarySpriteChangeAfter.gameObject, false);
		}
		State = PanelState.Deactive;
		playTween = gameObject.AddComponent<UIPlayTween>();
		playTween.tweenTarget = gameObject;
		playTween.includeChildren = true;
		playTween.resetOnPlay = true;
		UIButton[] buttons = { Buttons.NextText, Buttons.NextAll };
		UIButtonDelegater.DelegateAddAll(OnClick, buttons);
		Catcher.onClick += OnClick;
	}

	/// <summary>開く</summary>
	public void Open()
	{
		gameObject.SetActive(true);
		if(Buttons.NextAll)
		{
			NGUITools.SetActive(Buttons.NextAll.gameObject, false);
		}
		State = PanelState.Playing;
		playTween.tweenGroup = TweenGroupOpen;
		playTween.Play(true);
		playTween.IgnoreLoopForOnFinish();
		// Set replaces any finish handler left by Close or changeImage with an empty one.
		EventDelegate.Set(playTween.onFinished, () => {  });
		NGUITools.SetActive(Catcher.gameObject, true);
		// An existing fall-through target is kept; the catcher is installed only when none is set.
		if(UICamera.fallThrough == null)
		{
			UICamera.fallThrough = Catcher.gameObject;
		}
		if(onOpenAction != null)
		{onOpenAction();}
	}

	/// <summary>遅延表示</summary>
	public void OpenDelay(float delay = OpenDelayDefault)
	{
		// Opening makes StepNext ignore clicks until Open runs after the delay.
		State = PanelState.Opening;
		Invoke(Open, delay);
		NGUITools.SetActive(Catcher.gameObject, true);
		if(UICamera.fallThrough == null)
		{
			UICamera.fallThrough = Catcher.gameObject;
		}
	}

	public void OnClick()
	{
		SeHandler.Instance.Play(10);
		StepNext();
	}

	/// <summary>セリフ表示を進める</summary>
	public void StepNext()
	{
		// Only the Playing state advances. isClick blocks a re-entrant call made from inside a
		// callback during this call.
		if(isClick || State == PanelState.Opening || State == PanelState.Closing || State == PanelState.Deactive || State == PanelState.PlayFinished)
		{
			return;
		}

		isClick = true;
		// Example: with three lines at index 1, a click moves to index 2 and reports (3, 3); the
		// next click sets the index to 3 and finishes.
		if(serifList != null && serifList.Count > playingSerif + 1)
		{
			playingSerif++;
			SetMessage(serifList[playingSerif].Message);
			changeImage(serifList[playingSerif].ImageId);
			if(onSerifUpdateAction != null)
			{onSerifUpdateAction(playingSerif + 1, serifList.Count);}
			isClick = false;
		}
		else
		{
			playingSerif = serifList != null ? serifList.Count : 0;
			State = PanelState.PlayFinished;
			if(onSerifFinishAction != null)
			{onSerifFinishAction();}
			isClick = false;
		}
	}

	/// <summary>閉じる</summary>
	public void Close(bool isDestroy = true)
	{
		// A running open or change tween is snapped to its end before the close group starts.
		if(playTween.IsPlaying())
		{
			playTween.ResetToEnding(true);
		}
		State = PanelState.Closing;
		playTween.tweenGroup = TweenGroupClose;
		playTween.Play(true);
		EventDelegate.Set(playTween.onFinished, () => { 
			State = PanelState.Deactive;
			NGUITools.SetActive(Catcher.gameObject, false);
			if(isDestroy)
			{
				Destroy(gameObject);
			}
			else
			{
				gameObject.SetActive(false);
			}
			if(Buttons.NextAll)
			{
				NGUITools.SetActive(Buttons.NextAll.gameObject, false);
			}
		});

		// If the close group did not start, teardown is done here immediately instead of waiting
		// for the finish handler.
		if(!playTween.IsPlaying())
		{
			State = PanelState.Deactive;
			if(isDestroy)
			{
				Destroy(gameObject);
			}
			else
			{
				gameObject.SetActive(false);
			}
			if(Buttons.NextAll)
			{
				NGUITools.SetActive(Buttons.NextAll.gameObject, false);
			}
		}
	}

	public void SetEventSerif(SecretarySerifSet[] serifs, List<Dictionary<TextWildCard, string>> wildCardDictionaries = null)
	{
		playingSerif = 0;
		serifList = ConvertSerifSet(serifs, wildCardDictionaries);
		setEventSerif();
	}

	public void SetEventSerif(Serif[] serifs)
	{
		playingSerif = 0;
		serifList = new List<Serif>(serifs);
		setEventSerif ();
	}
	
	private void setEventSerif()
	{
		if(State == PanelState.PlayFinished)
		{
			State = PanelState.Playing;
		}

		// Shown with setImage rather than changeImage, so the first line appears without the
		// change tween. The list needs at least one line.
		currentImageId = serifList[playingSerif].ImageId;
		SetMessage(serifList[playingSerif].Message);
		setImage(SecretarySprite, currentImageId);
		if(onSerifUpdateAction != null)
		{onSerifUpdateAction(playingSerif + 1, serifList.Count);}
	}

	private List<Serif> ConvertSerifSet(SecretarySerifSet[] serifSets, List<Dictionary<TextWildCard, string>> wildCardDictionaries)
	{
		List<Serif> result = new List<Serif>();
		for(int i=0; i<serifSets.Length; i++)
		{
			SecretarySerifSet serifSet = serifSets[i];
			// The i-th dictionary fills the i-th line's wildcards; a null or shorter list leaves
			// the remaining lines with none.
			Dictionary<TextWildCard, string> wildCardDictionary = wildCardDictionaries != null && i < wildCardDictionaries.Count ? wildCardDictionaries[i] : null;
			Serif serif = new Serif();
			serif.Message = MonoBehaviourSingleton<TextManager>.Instance.GetTextWithTagForSecretary(serifSet.TextId, wildCardDictionary);
			serif.ImageId = serifSet.ImageId;
			result.Add(serif);
		}
		return result;
	}

	public void AddEventSerif(SecretarySerifSet[] serifs, List<Dictionary<TextWildCard, string>> wildCardDictionaries = null)
	{
		if(serifList == null)
		{
			serifList = new List<SecretaryPanel.Serif>();
		}
		serifList.AddRange(ConvertSerifSet(serifs, wildCardDictionaries));
		if(State == PanelState.PlayFinished)
		{
			State = PanelState.Playing;
		}

		// True when the new lines start exactly at the current index. Example: after finishing 2
		// lines playingSerif is 2, and adding 3 gives 5 - 3 = 2, so the first added line is shown
		// at once.
		if(serifList.Count - serifs.Length == playingSerif)
		{
			currentImageId = serifList[playingSerif].ImageId;
			SetMessage(serifList[playingSerif].Message);
			setImage(SecretarySprite, currentImageId);
			if(onSerifUpdateAction != null)
			{onSerifUpdateAction(playingSerif + 1, serifList.Count);}
		}
	}

	/// <summary>Adds a line with the picture now shown.</summary>
	public void AddEventSerif(string text)
	{
		AddEventSerif(text, currentImageId);
	}

	public void AddEventSerif(string text, int imageId)
	{
		if(serifList == null)
		{
			serifList = new List<Serif>();
		}
		serifList.Add(new Serif(){Message = text, ImageId = imageId});

		// Sets Playing regardless of the current state.
		State = PanelState.Playing;

		// Shown immediately only when the new line sits at the current index, and its image goes
		// through the change tween.
		if(serifList.Count == playingSerif + 1)
		{
			SetMessage(text);
			changeImage(imageId);
			if(onSerifUpdateAction != null)
			{onSerifUpdateAction(playingSerif + 1, serifList.Count);}
		}
	}

	/// <summary>テキストを流し込む</summary>
	public void SetMessage(string message, Dictionary<TextWildCard, string> wildCardDictionary = null)
	{
		HyphenationLabel label = new HyphenationLabel();
		message = label.TextGetTest(message, MaxLine, MaxRow, MessageLabel);
	
		MessageLabel.text = message;
	}

	public void SetSerifFinishCallBack(Action action = null)
	{
		onSerifFinishAction = action;
	}

	public void SetSerifUpdateCallBack(Action<int, int> action)
	{
		onSerifUpdateAction = action;
	}

	public void SetOpenCallBack(Action action)
	{
		onOpenAction = action;
	}

	public void DisableNext(bool isDisable)
	{
		// NextAll is hidden here whatever the value of isDisable.
		NGUITools.SetActive(Buttons.NextText.gameObject, !isDisable);
		NGUITools.SetActive(Buttons.NextAll.gameObject, false);
		NGUITools.SetActive(Catcher.gameObject, !isDisable);
	}

	public void setImage(UISprite sprite, int imageId)
	{
		// Needs secretaryAtlas, which CoCreate assigns, and imageId must be a valid index into
		// secretaryAtlasName.
		sprite.atlas = secretaryAtlas;
		sprite.spriteName = secretaryAtlasName[imageId];
	}

	private void changeImage(int imageId)
	{
		if(playTween.IsPlaying())
		{
			playTween.ResetToEnding(true);
		}

		// Same image: the text changes but no tween plays.
		if(imageId == currentImageId)
		{
			return;
		}
		// The outgoing image goes to SecretarySprite and the new one to
		// SecretarySpriteChangeAfter. When the tween ends, SecretarySprite takes the new image and
		// the group is rewound for the next change.
		setImage(SecretarySprite, currentImageId);
		setImage(SecretarySpriteChangeAfter, imageId);
		currentImageId = imageId;
		playTween.tweenGroup = TweenGroupChange;
		playTween.Play(true);
		EventDelegate.Set(playTween.onFinished, () => {
			setImage(SecretarySprite, currentImageId);
			playTween.ResetToBeginning(gameObject, TweenGroupChange);
		});
	}

	/// <summary>
	/// Loads the prefab and then the atlas, assigns the atlas, unloads the loader's assets, and
	/// finally hands the panel to action.
	/// </summary>
	public static IEnumerator CoCreate(GameObject parent, Action<SecretaryPanel> action)
	{
		AssetLoader loader = AssetLoader.Create();
		yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Secretary, "Secretary");
		GameObject prefab = loader.GetAsset<GameObject>();
		GameObject go = NGUITools.AddChild(parent,prefab);
		NGUITools.SetChildLayer(go.transform, parent.layer);
		yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Secretary, GetSecretaryAtlasName());
		UIAtlas atlas = loader.GetAsset<GameObject>().GetComponent<UIAtlas>();

		SecretaryPanel secretary = go.GetComponent<SecretaryPanel>();
		secretary.secretaryAtlas = atlas;
		
		loader.UnLoadAll();
		
		if(action != null)
		{action(secretary);}
	}

	/// <summary>
	/// Clones only the body sprite from the prefab, with the same atlas, without creating a panel.
	/// </summary>
	public static IEnumerator CoCreateBodySprite(GameObject parent, Action<UISprite> action)
	{
		AssetLoader loader = AssetLoader.Create();
		yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Secretary, "Secretary");
		GameObject prefab = loader.GetAsset<GameObject>();
		SecretaryPanel secretary = prefab.GetComponent<SecretaryPanel>();
		GameObject go = NGUITools.AddChild(parent, secretary.SecretarySprite.gameObject);
		yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Secretary, GetSecretaryAtlasName());
		
		UIAtlas atlas = loader.GetAsset<GameObject>().GetComponent<UIAtlas>();
		UISprite secretaryImage = go.GetComponent<UISprite>();
		secretaryImage.atlas = atlas;
		NGUITools.SetChildLayer(go.transform, parent.layer);

		loader.UnLoadAll ();
		
		if(action != null)
		{action(go.GetComponent<UISprite>());}
	}

	private static string GetSecretaryAtlasName()
	{
		return MonoBehaviourSingleton<ApplicationModel>.Instance.GetSecretaryImage();
	}

	public static void setBodyImage(UISprite sprite, int imageIndex)
	{
		// Picks a sprite by its position in the atlas list. A null sprite or atlas, or an index
		// past the end, leaves the sprite unchanged.
		if(sprite != null && sprite.atlas != null && imageIndex < sprite.atlas.spriteList.Count)
		{
			sprite.spriteName = sprite.atlas.spriteList[imageIndex].name;
		}
	}
}
}
