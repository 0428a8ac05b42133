/*
 * Wraps an NGUI UIInput so its text is cleaned up whenever it is submitted or focus moves between
 * inputs. The flag properties and the ignore-char list feed OnValidate. NGUI uses OnValidate per
 * character when SetValidate installs it, and OnSubmit also calls it directly for every character.
 * OnSubmit then runs LineFeed, DeleteLineFeed and AdjustLength in that order and raises onChange.
 * The character limit is taken out of UIInput at construction and applied by AdjustLength instead,
 * which counts only characters that are not line breaks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix {
	public class AppUIInput : AppUIControl {
		//====================================================================================
		// メンバー定義
		//====================================================================================
		protected GameObject m_gameObject;
		/// <summary>
		/// Null when the GameObject has no UIInput. The constructor then wires nothing, but
		/// Finalize and most setters still dereference it, so they need a UIInput to be present.
		/// </summary>
		protected UIInput m_uiInput;
		/// <summary>
		/// Last value of the static UIInput.selection seen by Update; a different value means focus
		/// has moved.
		/// </summary>
		private UIInput m_prevCurrentUIInput;
		private AppUIPlayTweenController m_playTweenControllerOnClick;

		private bool m_IsIgnoreSpace;
		private bool m_IsHiraganaOnly;
		private bool m_IsKatakanaOnly;
		private bool m_IsIgnoreShortcutEnter;
		private List<char> m_ignoreCharList;

		/// <summary>
		/// Limit on characters not counting line breaks; zero or less means AdjustLength does not
		/// cut.
		/// </summary>
		private int m_limitLength;
		private bool m_isManualLineFeed;
		private bool m_isIgnoreLineFeed;
		/// <summary>
		/// Characters per line used by LineFeed while m_isManualLineFeed is set.
		/// </summary>
		private int m_lineCharNum;

		public System.Object UserData;

		public event AppUIEventHandler onChange;
		public event AppUIEventHandler onSelected;
		public event AppUIEventHandler onDeselected;

		//============================================================
		// コンストラクタ
		//============================================================
		public AppUIInput(GameObject go, UIInput.KeyboardType keyBoardType = UIInput.KeyboardType.Default) : base(go) {
			m_IsIgnoreSpace = false;
			m_IsHiraganaOnly = false;
			m_IsKatakanaOnly = false;
			m_IsIgnoreShortcutEnter = false;
			m_isManualLineFeed = false;
			m_isIgnoreLineFeed = false;
			m_lineCharNum = 0;
			m_ignoreCharList = new List<char>();
			// object取得
			m_uiInput = go.GetComponent<UIInput>();
			if(m_uiInput != null) {
				EventDelegate.Add(m_uiInput.onSubmit, OnSubmit);
				m_uiInput.keyboardType = keyBoardType;
				// The limit is moved here and UIInput's own limit is set to zero, so UIInput does
				// not cut text that still holds line breaks. AdjustLength applies the limit after
				// line processing.
				m_limitLength = m_uiInput.characterLimit;
				m_uiInput.characterLimit = 0;
				// A new UIEventTrigger is added on every construction; its select and deselect
				// callbacks are forwarded as onSelected and onDeselected.
				UIEventTrigger trigger = go.AddComponent<UIEventTrigger>();
				if(trigger != null) {
					EventDelegate.Add(trigger.onSelect, OnSelected);
					EventDelegate.Add(trigger.onDeselect, OnDeselected);
				}
			}
		}

		//============================================================
		// 後始末
		//============================================================
		public static void Destroy(AppUIInput input) {
			// Finalize runs while gameObject is still set, because it finds the UIEventTrigger
			// through it.
			input.Finalize();
			if(input.gameObject != null) {
				GameObject.Destroy(input.gameObject);
				input.gameObject = null;
			}
		}
		
		public void Finalize() {
			EventDelegate.Remove(m_uiInput.onSubmit, OnSubmit);
			UIEventTrigger trigger = gameObject.GetComponent<UIEventTrigger>();
			if(trigger != null) {
				EventDelegate.Remove(trigger.onSelect, OnSelected);
				EventDelegate.Remove(trigger.onDeselect, OnDeselected);
			}
			// Clearing onValidate also turns off per-character filtering while typing.
			m_uiInput.onValidate = null;
		}
		
		//============================================================
		// 更新
		//============================================================
		public override void Update(float elapsedTime) {
			base.Update(elapsedTime);
			// Fires on any focus change, including focus moving to or from another input, so the
			// text is cleaned on deselection too and not only on submit.
			if(m_prevCurrentUIInput != UIInput.selection) {
				OnSubmit();
				m_prevCurrentUIInput = UIInput.selection;
			}
		}

		//============================================================
		// プロパティ定義
		//============================================================
		public bool Enabled {
			// Only toggles the BoxCollider, so the input stops receiving touches while the UIInput
			// itself stays untouched.
			set {
				if(m_uiInput != null) {
					BoxCollider collider = gameObject.GetComponent<BoxCollider>();
					if(collider != null) {
						collider.enabled = value;
					}
				}
			}
			get { return m_enabled; }
		}

		public bool Selected {
			set {
				if(m_uiInput != null) {
					m_uiInput.isSelected = value;
				}
			}
			get { return m_uiInput.isSelected; }
		}

		public bool IgnoreSpace {
			get { return m_IsIgnoreSpace; }
			set {
				m_IsIgnoreSpace = value;
				SetValidate();
			}
		}
		
		public bool HiraganaOnly {
			get { return m_IsHiraganaOnly; }
			set {
				m_IsHiraganaOnly = value;
				// The two kana modes exclude each other: turning one on clears the other, and
				// turning one off leaves the other as it was.
				if(value == true) m_IsKatakanaOnly = false;
				SetValidate();
			}
		}
		
		public bool KatakanaOnly {
			get { return m_IsKatakanaOnly; }
			set {
				m_IsKatakanaOnly = value;
				if(value == true) m_IsHiraganaOnly = false;
				SetValidate();
			}
		}

		public void AddIgnoreCharList(char[] charList) {
			foreach(char ch in charList) {
				// Characters already in the list are skipped, so each one is stored once.
				if(m_ignoreCharList.IndexOf(ch) < 0) {
					m_ignoreCharList.Add(ch);
				}
			}
		}

		public bool IgnoreShortcutEnter {
			get { return m_IsIgnoreShortcutEnter; }
			set {
				m_IsIgnoreShortcutEnter = value;
				SetValidate();
			}
		}

		public void SetDefaultText(string defaultText) {
			m_uiInput.defaultText = defaultText;
		}

		public void SetOverflowMethod(UILabel.Overflow overflowMethod) {
			m_uiInput.label.overflowMethod = overflowMethod;
		}
		
		public void SetReturnKey(UIInput.OnReturnKey returnKey) {
			m_uiInput.onReturnKey = returnKey;
		}
		
		public void SetKeyboardType(UIInput.KeyboardType type) {
			m_uiInput.keyboardType = type;
		}

		public void SetValidation(UIInput.Validation validation) {
			m_uiInput.validation = validation;
		}

		public void SetLimitLength(int length) {
			m_limitLength = length;
		}
		
		public void SetString(string text) {
			m_uiInput.value = text;
		}
		
		public string GetString() {
			return m_uiInput.value;
		}
		
		public int GetLength(bool ignireLineFeed = true) {
			int nLength = 0;
			if(ignireLineFeed) {
				// Counts characters without '\n' by summing the lines; "ab\ncd" gives 4, or 5 when
				// ignireLineFeed is false.
				string[] lineStrs = m_uiInput.value.Split('\n');
				foreach(string line in lineStrs) {
					nLength += line.Length;
				}
			}
			else {
				nLength = m_uiInput.value.Length;
			}
			return nLength;
		}

		public void ManualLineFeed(bool enable, int lineCharNum) {
			m_isManualLineFeed = enable;
			m_lineCharNum = lineCharNum;
		}

		public void IgnoreLineFeed(bool ignoreFlag) {
			m_isIgnoreLineFeed = ignoreFlag;
		}
		
		private void SetValidate() {
			// The ignore-char list is not among these flags. With only that list set, no
			// per-character validator is installed, and those characters are removed only when
			// OnSubmit runs.
			if(IgnoreSpace || KatakanaOnly || HiraganaOnly || IgnoreShortcutEnter) {
				m_uiInput.onValidate = OnValidate;
			}
			else {
				m_uiInput.onValidate = null;
			}
		}

		/// <summary>
		/// Re-breaks each existing line into chunks of m_lineCharNum characters and keeps at most
		/// label.maxLineCount lines. It expects a positive m_lineCharNum, since each chunk advances
		/// start by that amount.
		/// </summary>
		private void LineFeed() {
			if(m_isManualLineFeed == false) {
				return;
			}
			string newLineStr = string.Empty;
			if(m_uiInput.value != string.Empty) {
				string[] lineStrs = m_uiInput.value.Split('\n');
				List<string> newLineStrs = new List<string>();
				foreach(string line in lineStrs) {
					// Empty lines, such as those from two breaks in a row, are kept as blank
					// lines.
					if(line == string.Empty) {
						newLineStrs.Add(line);
					}
					else {
						int start = 0;
						while(start < line.Length) {
							int charNum = m_lineCharNum;
							if(start + charNum > line.Length) {
								charNum = line.Length - start;
							}
							newLineStrs.Add(line.Substring(start, charNum));
							// Stops chunking this line once the line budget is used. Later source
							// lines can still add entries, but the join loop below reads only the
							// first maxLineCount of them.
							if(newLineStrs.Count >= m_uiInput.label.maxLineCount) { break; }
							start += m_lineCharNum;
						}
					}
				}
				// Example with m_lineCharNum 3 and maxLineCount 2: "abcdefg" becomes the chunks
				// "abc" and "def", which join to "abc\ndef", and "g" is dropped.
				for(int ix = 0; ix < m_uiInput.label.maxLineCount; ix++) {
					if(newLineStrs.Count <= ix) { break; }
					// An empty final entry adds nothing, so text that ends in a line break keeps
					// the single trailing break appended after the previous entry.
					if(newLineStrs[ix] == string.Empty && ix == (newLineStrs.Count - 1)) { continue; }
					newLineStr += newLineStrs[ix];
					if(ix < (newLineStrs.Count - 1) && ix < (m_uiInput.label.maxLineCount-1)) { newLineStr += "\n"; }
				}
				m_uiInput.value = newLineStr;
			}
		}

		/// <summary>
		/// Joins all lines into one when line breaks are ignored. It runs after LineFeed, so with
		/// both options on, the breaks LineFeed inserts are removed again while its line-count
		/// truncation remains.
		/// </summary>
		private void DeleteLineFeed() {
			if(m_isIgnoreLineFeed == false) {
				return;
			}
			string noLineFeedStr = string.Empty;
			if(m_uiInput.value != string.Empty) {
				string[] lineStrs = m_uiInput.value.Split('\n');
				foreach(string line in lineStrs) {
					noLineFeedStr += line;
				}
			}
			m_uiInput.value = noLineFeedStr;
		}

		/// <summary>
		/// Cuts the text after m_limitLength visible characters and keeps the line breaks that come
		/// before that point. Example with limit 3 and "ab\ncde": the visible count 5 exceeds 3,
		/// and the walk passes a, b, one break and c, so breakNum is 1 and the result is the first
		/// 4 characters, "ab\nc".
		/// </summary>
		private void AdjustLength() {
			if( m_limitLength > 0 &&
				GetLength(true) > m_limitLength ) {
				string[] lineStrs = m_uiInput.value.Split('\n');
				int breakNum = 0;
				for(int visible = 0; visible < m_limitLength; ) {
					if(m_uiInput.value[visible + breakNum] == '\n') { breakNum++; } else { visible++; }
				}
				m_uiInput.value = m_uiInput.value.Substring(0, m_limitLength + breakNum);
			}
		}
		
		private void OnChange() {
		}
		
		private void OnSubmit() {
			string validatedText = string.Empty;
			// Every character goes through OnValidate whatever flags are set, so pasted text or
			// text set through SetString is filtered here as well.
			char[] chars = m_uiInput.value.ToCharArray();
			foreach(char ch in chars) {
                if(OnValidate(string.Empty, 0, ch) != 0) {
					validatedText += ch;
				}
			}
			m_uiInput.value = validatedText;
			LineFeed();
			DeleteLineFeed();
			AdjustLength();
			// Raised on every call, whether or not the text changed.
			if(onChange != null) { onChange(this, null); }
		}
		
		private void OnSelected() {
			if(onSelected != null) { onSelected(this, null); }
		}
		
		private void OnDeselected() {
			if(onDeselected != null) { onDeselected(this, null); }
		}
		
		/// <summary>
		/// Returns the character to accept it or zero to reject it, as UIInput expects. text and
		/// charIndex are never read, which lets OnSubmit call it with empty text and index zero.
		/// </summary>
		private char OnValidate(string text, int charIndex, char addedChar) {
			if(IgnoreSpace) {
				// Rejects both the ASCII space and the full-width space.
				if(addedChar == ' ' || addedChar == '　') {
					return (char)0x0000;
				}
			}
			
			// The Enter key's line feed is rejected. With manual line feed on it is kept, because the
			// lines LineFeed breaks are set through the value, which passes this validator too.
			if(IgnoreShortcutEnter && !m_isManualLineFeed) {
				if(addedChar == '\n') {
					return (char)0x0000;
				}
			}
			
			// Both kana modes return here either way, so in those modes the ignore-char list below
			// is never consulted.
			if(HiraganaOnly) {
				if( addedChar >= 0x3041 && addedChar <= 0x3093 ) {
					return addedChar;
				}
				else {
					return (char)0x0000;
				}
			}
			
			if(KatakanaOnly) {
				if( addedChar >= 0x30A1 && addedChar <= 0x30F3 ) {
					return addedChar;
				}
				else {
					return (char)0x0000;
				}
			}

			if(m_ignoreCharList != null && m_ignoreCharList.Count > 0) {
				if(m_ignoreCharList.IndexOf(addedChar) >= 0) {
					return (char)0x0000;
				}
			}
			
			return addedChar;
		}
		
	}
}
