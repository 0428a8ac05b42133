// Stand-in for the NGUI UI library (UIInput, UIPopupList, UITextList): plain .NET code so the client runs without NGUI. No keyboard is shown: text arrives only through value.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// A text field: keeps its value (filtered by validation, onValidate and characterLimit), shows it
/// (or defaultText when empty) on its label, and runs onChange (UIInput.current is the field meanwhile).
/// </summary>
public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, Password }
	public enum Validation { None, Integer, Float, Alphanumeric, Username, Name, Filename }
	public enum KeyboardType { Default = 0, NumberPad = 4 }
	public enum OnReturnKey { Default, NewLine }

	/// <summary>Checks one typed character: returns it (possibly changed) or 0 to drop it.</summary>
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	/// <summary>The field whose onChange is running.</summary>
	public static UIInput current;
	/// <summary>The field being typed in.</summary>
	public static UIInput selection;

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public OnReturnKey onReturnKey = OnReturnKey.Default;
	public KeyboardType keyboardType = KeyboardType.Default;
	public Validation validation = Validation.None;
	/// <summary>Most characters kept; 0: no limit.</summary>
	public int characterLimit = 0;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnValidate onValidate;

	[SerializeField] protected string mValue;
	[NonSerialized] protected string mDefaultText = "";
	[NonSerialized] protected bool mStarted = false;

	/// <summary>Text shown while the value is empty.</summary>
	public string defaultText
	{
		get
		{
			if (!mStarted) Init();
			return mDefaultText;
		}
		set
		{
			if (!mStarted) Init();
			mDefaultText = value ?? "";
			UpdateLabel();
		}
	}

	/// <summary>The text. Setting it filters it, shows it on the label and runs onChange when it changed.</summary>
	public string value
	{
		get
		{
			if (!mStarted) Init();
			return mValue ?? "";
		}
		set
		{
			if (!mStarted) Init();
			string v = Validate(value ?? "");
			if (mValue != v)
			{
				mValue = v;
				UpdateLabel();
				ExecuteOnChange();
			}
			else UpdateLabel();
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (!value)
			{
				if (isSelected) UICamera.selectedObject = null;
				if (selection == this) selection = null;
			}
			else
			{
				UICamera.selectedObject = gameObject;
				selection = this;
			}
		}
	}

	protected void Init()
	{
		if (mStarted) return;
		mStarted = true;
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null)
		{
			mDefaultText = label.text;
			label.text = "";
		}
		UpdateLabel();
	}

	protected virtual void Start() { if (!mStarted) Init(); }

	protected void ExecuteOnChange()
	{
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	/// <summary>Passes each character through onValidate (or the validation kind) and the character limit.</summary>
	public string Validate(string val)
	{
		if (string.IsNullOrEmpty(val)) return "";
		StringBuilder sb = new StringBuilder(val.Length);
		for (int i = 0; i < val.Length; ++i)
		{
			char c = val[i];
			if (onValidate != null) c = onValidate(sb.ToString(), sb.Length, c);
			else if (validation != Validation.None) c = Validate(sb.ToString(), sb.Length, c);
			if (c != 0) sb.Append(c);
		}
		if (characterLimit > 0 && sb.Length > characterLimit) return sb.ToString(0, characterLimit);
		return sb.ToString();
	}

	protected char Validate(string text, int pos, char ch)
	{
		if (validation == Validation.None || !enabled) return ch;
		if (validation == Validation.Integer)
		{
			if (ch >= '0' && ch <= '9') return ch;
			if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
		}
		else if (validation == Validation.Float)
		{
			if (ch >= '0' && ch <= '9') return ch;
			if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
			if (ch == '.' && !text.Contains(".")) return ch;
		}
		else if (validation == Validation.Alphanumeric)
		{
			if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) return ch;
		}
		else if (validation == Validation.Username)
		{
			if (ch >= 'A' && ch <= 'Z') return (char)(ch - 'A' + 'a');
			if ((ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) return ch;
		}
		else if (validation == Validation.Filename)
		{
			if (ch == ':' || ch == '/' || ch == '\\' || ch == '<' || ch == '>' || ch == '|' || ch == '^' || ch == '*' || ch == ';' || ch == '"' || ch == '`' || ch == '\t' || ch == '\n') return (char)0;
			return ch;
		}
		else if (validation == Validation.Name)
		{
			char lastChar = (text.Length > 0) ? text[Mathf.Clamp(pos, 0, text.Length - 1)] : ' ';
			if (ch >= 'a' && ch <= 'z') return (lastChar == ' ') ? (char)(ch - 'a' + 'A') : ch;
			if (ch >= 'A' && ch <= 'Z') return (lastChar != ' ' && lastChar != '\'') ? (char)(ch - 'A' + 'a') : ch;
			if (ch == '\'' && lastChar != ' ' && lastChar != '\'' && !text.Contains("'")) return ch;
			if (ch == ' ' && lastChar != ' ' && lastChar != '\'') return ch;
		}
		return (char)0;
	}

	/// <summary>Shows the value on the label (stars for a password), or defaultText when empty.</summary>
	public void UpdateLabel()
	{
		if (label == null) return;
		string v = mValue ?? "";
		if (string.IsNullOrEmpty(v)) label.text = mDefaultText;
		else if (inputType == InputType.Password) label.text = new string('*', v.Length);
		else label.text = v;
	}
}

/// <summary>A drop-down list: keeps its items and the chosen value; a new value runs onChange (UIPopupList.current is the list meanwhile).</summary>
public class UIPopupList : UIWidgetContainer
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mSelectedItem;

	/// <summary>The chosen item.</summary>
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem != value)
			{
				mSelectedItem = value;
				if (mSelectedItem == null) return;
				TriggerCallbacks();
			}
		}
	}

	protected void TriggerCallbacks()
	{
		if (current != this)
		{
			UIPopupList old = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = old; }
		}
	}

	public void AddItem(string text)
	{
		items.Add(text);
	}
}

/// <summary>A scrolling text log: Add appends a paragraph and shows the latest ones on the label.</summary>
public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 100;

	protected List<string> mParagraphs = new List<string>();

	public void Add(string text)
	{
		if (mParagraphs.Count >= paragraphHistory && mParagraphs.Count > 0) mParagraphs.RemoveAt(0);
		mParagraphs.Add(text);
		UpdateVisibleText();
	}

	protected void UpdateVisibleText()
	{
		if (textLabel == null) return;
		textLabel.text = string.Join("\n", mParagraphs.ToArray());
	}
}
