/*
 * Plays an appear animation for one of the ScoutManObects and reports how it ended: after 1.9
 * seconds the finish action gets false, while a click on the shown object first jumps the tween to
 * its end and passes true.
 */
using System.Collections;
using System;
using UnityEngine;


namespace Zentenix
{

	public class ScoutPerAppearPanel : MonoBehaviourExtends
	{
		private const int OpenPanel = 1;

		public GameObject[] ScoutManObects;
		private Action <bool> m_finishAction;

		private BoxCollider m_windowBoxCollider;

		public bool m_isPlaying;

		public bool m_enableWindowClick
		{
			get { return m_windowBoxCollider.enabled; }
			set { m_windowBoxCollider.enabled = value; }
		}

		void Start()
		{

		}

		void Update()
		{

		}

		public void Open(int num, Action<bool> finishAction = null)
		{

			// A collider and click trigger are added only when the object has none, sized to its
			// widgets' bounds, so repeat opens reuse them.
			m_windowBoxCollider = ScoutManObects[num].GetComponent<BoxCollider> ();
			if (m_windowBoxCollider == null) {
				m_windowBoxCollider = ScoutManObects[num].AddComponent<BoxCollider> ();
				if (m_windowBoxCollider != null) {
					var widgetBounds = NGUIMath.CalculateRelativeWidgetBounds (ScoutManObects[num].transform, ScoutManObects[num].transform, true);
					m_windowBoxCollider.center = widgetBounds.center;
					m_windowBoxCollider.size = widgetBounds.size;
					var eventTrigger = ScoutManObects[num].AddComponent<UIEventTrigger> ();
					EventDelegate.Add (eventTrigger.onClick, _OnClickWindow);
				}
			}

			m_finishAction = finishAction;
			ScoutManObects[num].SetActive(true);

			var tween = gameObject.GetComponent<UIPlayTween>();
			tween.ResetToBeginning(tween.tweenTarget, tween.tweenGroup);
			tween.tweenGroup = OpenPanel;
			tween.Play(true);
			m_isPlaying = true;
			m_enableWindowClick = true;
			StartCoroutine (CoPlay ());

		}

		private IEnumerator CoPlay()
		{
			yield return new WaitForSeconds (1.9f);

			// A click already ended the run, so only the collider is turned off and the finish
			// action is not called a second time.
			if (!m_isPlaying) 
			{
				m_enableWindowClick = false;
				yield break;
			}
			m_isPlaying = false;
			m_enableWindowClick = false;
			if (m_finishAction != null)
			{
				m_finishAction (false);
			}
		}
		
		private void _OnClickWindow()
		{
			m_isPlaying = false;
			m_enableWindowClick = false;
			var tween = this.gameObject.GetComponent<UIPlayTween>();
			tween.ResetToEnding(false);
			if (m_finishAction != null)
			{
				m_finishAction(true);
			}
		}
	}

}
