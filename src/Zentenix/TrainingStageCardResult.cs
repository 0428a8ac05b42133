/*
 * Controls one result panel on a stage card. It shows or hides the effect holder, shows a single
 * effect by index or all of them, and reports whether an index is usable.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
	public class TrainingStageCardResult : MonoBehaviourExtends
	{
		#region types
		[System.Serializable]
		public class UIElements
		{
			public UILabel labelValue;
			public GameObject effectHolder;
			public List<GameObject> effects;
		}
		#endregion types
		
		public UIElements ui;
		
		
		public override void Awake()
		{
			base.Awake();
		}
		void Start () {
		}
	
		void OnDestroy () {
		}
		
		void OnMouseDown()
		{
		}
		
		#region public methods
		#endregion

		public void SetEffectActive (bool active)
		{

			NGUITools.SetActive( ui.effectHolder, active);
		}

		public void SetEffect (int index)
		{
			foreach(var fx in ui.effects){
				NGUITools.SetActive(fx, false);
			}

			NGUITools.SetActive(ui.effects[index], true);
		}

		public void EnableAllEffect()
		{
			foreach(var fx in ui.effects){
				NGUITools.SetActive(fx, true);
			}
		}

		public bool HasEffect(int index)
		{
			// A null list gives false. Any smaller index passes, including -1, which callers use
			// to mean all effects.
			if(ui.effects != null && index < ui.effects.Count){
				return true;
			}

			return false;
		}
	}
}
