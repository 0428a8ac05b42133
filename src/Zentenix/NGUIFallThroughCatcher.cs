/*
 * Catches NGUI events that hit no other object by making its GameObject UICamera.fallThrough while
 * enabled, and forwards each event to a C# event. Every event starts with an empty handler, so it
 * can be raised without a null check. OnDisable clears the fall-through only if this object still
 * holds it. Update mirrors that ownership into IsSelected.
 */
using UnityEngine;

namespace Zentenix {
	public class NGUIFallThroughCatcher : MonoBehaviourExtends {

		[NameLabel("UICameraに選択されているか(デバッグ用自動更新)")]
		public bool IsSelected;
		public event System.Action<bool> onPress		 = (a) => { };
		public event System.Action<bool> onSelect		 = (a) => { };
		public event System.Action      onClick			 = () => { };
		public event System.Action      onDoubleClick	 = () => { };
		public event System.Action<bool> onHover		 = (a) => { };
		public event System.Action	  onPullHover	 = () => { };
     	public event System.Action<Vector2> onDrag      = (a) => { };
		public event System.Action<Vector2> onDragHover = (a) => { };
     	public event System.Action<GameObject> onDrop   = (a) => { };

		void OnEnable() {
			UICamera.fallThrough = gameObject;
		}

		void OnDisable() {
			if(UICamera.fallThrough == gameObject) {
				UICamera.fallThrough = null;
			}
			
		}

		void Start() {
			UICamera.fallThrough = gameObject;
		}

		void Update() {
			if(IsSelected != (UICamera.fallThrough == gameObject)) {
				IsSelected = (UICamera.fallThrough == gameObject);
			}
		}
		void OnPress(bool pressed)
		{
			onPress(pressed);
			// A release while UICamera.currentTouch.current is set also raises onPullHover. OnDrag
			// applies the same test before raising onDragHover.
			if(!pressed && UICamera.currentTouch.current) {
				onPullHover();
			}
		}

		void OnSelect(bool selected)
		{
			onSelect(selected);
		}

		void OnClick()
		{
			onClick();
		}

		void OnDoubleClick()
		{
			onDoubleClick();
		}

		void OnHover (bool isOver)
		{
			onHover(isOver);
		}

		void OnDrag (Vector2 delta)
		{
			onDrag(delta);
			if(UICamera.currentTouch.current) {
				onDragHover(delta);
			}
		}

		void OnDrop (GameObject go)
		{
			onDrop(go);
		}
	}
}
