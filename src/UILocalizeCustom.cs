using UnityEngine;
using Zentenix;

/// <summary>
/// Localization component. Attaching this to an object will force it to pull in the localized value of the specified key.
/// Keep in mind that only one such component is ever needed per label, and such components are not expected to be added dynamically.
/// If you find yourself wanting to do so, you should be using a LocalizedString instead.
/// </summary>

[AddComponentMenu("NGUI/UI/LocalizeCustom")]
[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class UILocalizeCustom : MonoBehaviour
{
	/// <summary>
	/// Localization key.
	/// </summary>
	public string key;

	/// <summary>
	/// OnEnable runs before Start on the first enable. This flag defers the first lookup to Start;
	/// later re-enables refresh the text.
	/// </summary>
	bool mStarted = false;

	void OnEnable ()
	{
		if (mStarted) OnLocalize();
	}

	void Start ()
	{
		mStarted = true;
		OnLocalize();
	}

	void OnLocalize ()
	{
		// With no key, the label's current text becomes the key and is stored. The key therefore
		// survives even after the text is replaced by the translation.
		if ( string.IsNullOrEmpty(key) )
		{
			UILabel lbl = GetComponent<UILabel>();
			if ( lbl != null ) key = lbl.text;
		}

		// Without ApplicationCore there is no lookup, and the widget keeps its current content.
		if ( !string.IsNullOrEmpty ( this.key ) && ApplicationCore.IsExist)
		{
			value = Zentenix.CustomLocalization.Get( key );
		}
	}

	public string value 
	{
		set
		{
			// An empty result from the lookup leaves the widget unchanged.
			if ( !string.IsNullOrEmpty(value) )
			{
				UIWidget w = GetComponent<UIWidget>();
				UILabel lbl = w as UILabel;
				UISprite sp = w as UISprite;

				if (lbl != null)
				{
					var processedValue = Zentenix.TextManager.ConvertHtmlTag(value);
					
					// If this object is labeling an input, we should update the input's default text instead.
					UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);
					if (input != null && input.label == lbl)
					{
						input.defaultText = processedValue;
					}
					else
					{
						// We don't check to see if the value has changed because we want to ensure
						// that we overwrite any manual changes made (see case 977270 for details).
						lbl.text = processedValue;
					}
				}
				else if (sp != null)
				{
					// For a sprite, the value is a sprite name. It also updates the button's
					// normal sprite so the button's state changes do not restore the old one.
					UIButton btn = NGUITools.FindInParents<UIButton>(sp.gameObject);
					if (btn != null && btn.tweenTarget == sp.gameObject)
						btn.normalSprite = value;
					sp.spriteName = value;
					sp.MakePixelPerfect();
				}
			}
		}
	}
}
