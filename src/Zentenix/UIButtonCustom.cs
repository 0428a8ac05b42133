/*
 * Extends the UI toolkit's button with two click throttles and collider gating. A static wait
 * shared by all these buttons raises a WindowManager input guard for 0.35 seconds after a click,
 * and while it runs any other waiting click returns early. Each button also has its own cooldown,
 * run on its UIRoot, which blocks clicks and drag highlighting and turns off its scale, offset and
 * rotation tweens for CooldownDuration. The collider is on only while both isEnabled and
 * AllowInput are true.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Zentenix{
	public class UIButtonCustom : UIButton
	{
		private bool _enabled = true;
		private bool _visibled = true;
		private bool _AllowInput = true;

		private const float WAIT_TIME = 0.35f; //連続で押せないようにする間隔

		/// <summary>
		/// Shared by every instance: non-null means a click wait is running.
		/// </summary>
		private static IEnumerator ClickWaitCo = null;
		/// <summary>
		/// Acts only on a change: sets the Normal or Disabled state and re-evaluates the collider.
		/// </summary>
		public override bool isEnabled {
			get{ return _enabled; }
			set{
				if( isEnabled != value ){
					SetState( value ? State.Normal : State.Disabled, false );
					_enabled = value;
					UpdateCollider();
				}
			}
		}

		/// <summary>
		/// Also activates or deactivates the whole GameObject, which runs OnDisable and clears any
		/// cooldown.
		/// </summary>
		public bool isVisibled{
			get{ return _visibled; }
			set{
				_visibled = value;
				if( gameObject != null){
					gameObject.SetActive( value );
				}
			}
		}

		/// <summary>
		/// Setting it re-evaluates the collider even when the value is unchanged.
		/// </summary>
		public virtual bool AllowInput {
			get { return _AllowInput;}
			set
			{
				_AllowInput = value;
				UpdateCollider();
			}
		}

		public bool NoWait{get;set;} //クリックをすぐに押せるようにしたい場合はNoWaitにtrueを設定してください

		/// <summary>
		/// Passes drag highlighting through only while enabled and not cooling down, and only if
		/// dragHighlight is set or this object holds the current press.
		/// </summary>
		protected override void OnDragOver ()
		{
			if( isEnabled){
				if( dragHighlight || (UICamera.currentTouch.pressed == gameObject)){
					if( !isCooldown ){
						base.OnDragOver ();
					}
				}
			}
		}

		protected override void OnDragOut ()
		{
			if( isEnabled){
				if( dragHighlight || (UICamera.currentTouch.pressed == gameObject)){
					if( !isCooldown ){
						base.OnDragOut ();
					}
				}
			}
		}


		/// <summary>
		/// Stops the shared coroutine and lowers the guard; it does nothing when no wait is
		/// running.
		/// </summary>
		public static void ClearClickWait()
		{
			if( ClickWaitCo == null ){
				return;
			}
			MonoBehaviourSingleton<ApplicationCore>.Instance.StopCoroutine( ClickWaitCo );
			WindowManager.InputGuard( WindowManager.InputGuardType.UIButton , false);
			ClickWaitCo = null;
		}

		/// <summary>
		/// Replaces ClickWaitCo without stopping a running one, so OnClick calls this only after
		/// IsWaiting returned false.
		/// </summary>
		public static void ClickWait()
		{
			ClickWaitCo = ClickWait( WAIT_TIME,
			                         () => {
				ClearClickWait();
			});
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( ClickWaitCo );
		}

		/// <summary>
		/// Uses scaled time; the action passed here is ClearClickWait, which resets ClickWaitCo to
		/// null when the wait ends.
		/// </summary>
		private static IEnumerator ClickWait( float waitTime, Action action )
		{
			WindowManager.InputGuard( WindowManager.InputGuardType.UIButton , true);

			yield return new WaitForSeconds( waitTime );
			WindowManager.InputGuard( WindowManager.InputGuardType.UIButton , false);

			if( action != null )
			{
				action();
			}
		}

		public static bool IsWaiting()
		{
			return ClickWaitCo != null;
		}

		/// <summary>
		/// With NoWait false, the first click starts the 0.35 s wait and runs base.OnClick; a click
		/// on any such button inside that window returns at once.
		/// </summary>
		protected override void OnClick()
		{
			if (current == null && isEnabled && !isCooldown ) {
				if( !NoWait ){
					if( IsWaiting() ){
						return;
					}
					ClickWait();
				}
				base.OnClick();

				// The cooldown runs on the parent UIRoot, and OnDestroy stops it through that same
				// root; if no root is found, no cooldown starts.
				if (!NoWait && CooldownDuration > 0) {
					root = NGUITools.FindInParents<UIRoot> (gameObject);
					if (root != null) {
						CoCoolDown = CoCoolDownButton ();
						root.StartCoroutine (CoCoolDown);
					}
				}
			}
		}

		[Tooltip("The amount of time in seconds to cooldown for")]
		public float CooldownDuration = 1.0f;
		protected bool isCooldown = false;
		protected IEnumerator CoCoolDown;
		protected UIRoot root;

		bool scaleDisable	= false;
		UIButtonScale  scale;
		bool offsetDisable	= false;
		UIButtonOffset offset;
		bool rotationDisable	= false;
		UIButtonRotation rotation;


		/// <summary>
		/// The cooldown coroutine lives on root, so it is not stopped here; instead the tweens it
		/// turned off are restored, the reference is dropped and isCooldown is cleared so the
		/// button can be clicked once enabled again.
		/// </summary>
		protected override void OnDisable()
		{
			base.OnDisable();
			if (CoCoolDown != null) {
				if (scaleDisable) {
					if (scale) {
						scale.enabled = true;
					}
				}
				if (offsetDisable) {
					if (offset) {
						offset.enabled = true;
					}
				}
				if (rotationDisable) {
					if (rotation) {
						rotation.enabled = true;
					}
				}
				CoCoolDown = null;
			}
			isCooldown = false;
		}

		/// <summary>
		/// Exceptions raised by a root or object that is already destroyed are swallowed.
		/// </summary>
		public void OnDestroy()
		{
			try {
				if ((this.gameObject != null) && CoCoolDown != null){
					root.StopCoroutine (CoCoolDown);
				}
			} catch(NullReferenceException){
			} catch(MissingReferenceException){
			}
		}


		/// <summary>
		/// Records which tweens it turned off, so only those are turned back on afterwards.
		/// </summary>
		private IEnumerator CoCoolDownButton ()
		{
			isCooldown = true;

			scaleDisable = false;
			scale = GetComponent<UIButtonScale>();
			if (scale) {
				scale.enabled = false;
				scaleDisable = true;
			}

			offsetDisable = false;
			offset = GetComponent<UIButtonOffset>();
			if (offset) {
				offset.enabled = false;
				offsetDisable = true;
			}

			rotationDisable = false;
			rotation = GetComponent<UIButtonRotation>();
			if (rotation) {
				rotation.enabled = false;
				rotationDisable = true;
			}

			
			yield return new WaitForSeconds (CooldownDuration);


			if (scaleDisable) {
				if (scale) {
					scale.enabled = true;
				}
			}
			if (offsetDisable) {
				if (offset) {
					offset.enabled = true;
				}
			}
			if (rotationDisable) {
				if (rotation) {
					rotation.enabled = true;
				}
			}

			isCooldown = false;
			CoCoolDown = null;
		}

		/// <summary>
		/// コライダーの有効無効を＆＆で値を取るように
		/// </summary>
		private void UpdateCollider()
		{
			// Prefers a 3D Collider and falls back to Collider2D only when none exists.
			Collider collider = gameObject.GetComponent<Collider>();
			if (collider != null) {
				collider.enabled = _enabled && AllowInput;
			} else {
				Collider2D collider2D = GetComponent<Collider2D>();
				if (collider2D != null){
					collider2D.enabled = _enabled && AllowInput;
				}
			}
		}
	}
}
