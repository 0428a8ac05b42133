/*
 * Alert dialog whose four optional buttons each play a sound, run their own callback and then the
 * shared OnResult callback with the matching Result. The static current points at this dialog only
 * while those callbacks run, so a handler can find which dialog raised it.
 */
using UnityEngine;
using System.Collections;
using System;
using Zentenix;

public class UIAlertDialogElementHelper : UIElement
{
	[Serializable]
	public class BasicUIGroup
	{
		public UIButton OKButton;
		public UIButton NGButton;
		public UIButton CancelButton;

		public UIButton ExtraButton;

		public int Id;

		public UILabel Title;
		public UILabel Message;
	}

	public BasicUIGroup BasicUI;

	public Action<Result> OnResult;

	public Action OnOK;
	public Action OnNG;
	public Action OnCancel;
	public Action OnExtra;

	public static UIAlertDialogElementHelper current;

	public enum Result
	{
		None,
		OK,
		NG,
		Cancel,
		Extra
	}

	void Start()
	{
		UIButtonDelegater.DelegateAddAll( () => {
			// OK and Extra play the click cue, while NG and Cancel play the cancel cue.
			SeHandler.Instance.Play(SeID.Click);

			// Set before the callbacks and cleared after them, so current is non-null only during
			// this click.
			current = this;
			OnOK.Call();
			OnResult.Call(Result.OK);
			current = null;
		},
		BasicUI.OKButton);

		UIButtonDelegater.DelegateAddAll( () => {
			SeHandler.Instance.Play(SeID.Cancel);

			current = this;
			OnNG.Call();
			OnResult.Call(Result.NG);
			current = null;
		},
		BasicUI.NGButton);

		UIButtonDelegater.DelegateAddAll( () => {
			SeHandler.Instance.Play(SeID.Cancel);

			current = this;
			OnCancel.Call();
			OnResult.Call(Result.Cancel);
			current = null;
		},
		BasicUI.CancelButton);

		UIButtonDelegater.DelegateAddAll( () => {
			SeHandler.Instance.Play(SeID.Click);

			current = this;
			OnExtra.Call();
			OnResult.Call(Result.Extra);
			current = null;
		},
		BasicUI.ExtraButton);
	}

	protected override IEnumerator CoOpen(System.Object o)
	{
		// Opening plays the window sound before running the base open sequence.
		SeHandler.Instance.Play(SeID.Window);
		yield return StartCoroutine(base.CoOpen(o));
	}
}
