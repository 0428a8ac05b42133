/*
 * Wires up to four optional buttons so that a click runs that button's own action and then
 * OnResult with the matching Result, while the static current points at the dialog whose button
 * fired. The Action fields are read when a click happens, not in Start, so callers can assign them
 * after Start has run.
 */
using UnityEngine;
using System;
using Zentenix;

public class UIAlertDialogHelper : MonoBehaviourExtends
{
	public UIButton OKButton;
	public UIButton NGButton;
	public UIButton CancelButton;
	
	public UIButton ExtraButton;

	public int Id;

	public UILabel Title;
	public UILabel Message;

	/// <summary>
	/// This enum has no None value, so OK is its default value.
	/// </summary>
	public enum Result
	{
		OK,
		NG,
		Cancel,
		Extra
	}
	
	public Action<Result> OnResult;

	public Action OnOK;
	public Action OnNG;
	public Action OnCancel;

	public Action OnExtra;
	public static UIAlertDialogHelper current;

	/// <summary>
	/// Buttons left unassigned get no handler. Each handler runs its specific action, then
	/// OnResult, and sets current only during those calls.
	/// </summary>
	void Start()
	{
		// An unassigned button gets no handler, and a null action is skipped.
		if (OKButton != null)
		{
			EventDelegate.Add(OKButton.onClick, () => {
				current = this;
				if (OnOK != null)
				{
					OnOK();
				}
				if (OnResult != null)
				{
					OnResult(Result.OK);
				}
				current = null;
			});
		}

		if (NGButton != null)
		{
			EventDelegate.Add(NGButton.onClick, () => {
				current = this;
				if (OnNG != null)
				{
					OnNG();
				}
				if (OnResult != null)
				{
					OnResult(Result.NG);
				}
				current = null;
			});
		}

		if (CancelButton != null)
		{
			EventDelegate.Add(CancelButton.onClick, () => {
				current = this;
				if (OnCancel != null)
				{
					OnCancel();
				}
				if (OnResult != null)
				{
					OnResult(Result.Cancel);
				}
				current = null;
			});
		}

		if( ExtraButton != null)
		{
			EventDelegate.Add(ExtraButton.onClick, () => {
				current = this;
				if( OnExtra != null )
				{
					OnExtra();
				}
				if( OnResult != null )
				{
					OnResult(Result.Extra);
				}
				current = null;
			});
		}
	}
}
