/*
 * Plays a group of NGUI UIPlayTween components that share one trigger and reports when the
 * animation is done. Construction collects the matching play tweens, disables them, gathers the
 * UITweeners they drive and subscribes to both kinds of finish callback. Play resets and starts
 * the play tweens and picks the finish key tweeners, the ones that end last. Their finish
 * callbacks, or Skip once TweenUpdate's timer runs out, raise onPlayAllTweenerEnd. onPlayFinished
 * is raised separately, once every play tween has reported finishing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix {
	public class AppUIPlayTweenController {
		//====================================================================================
		// 定数定義
		//====================================================================================
		private const float TWEEN_TIMER_OFFSET = 1.0f;
		
		//====================================================================================
		// メンバー定義
		//====================================================================================
		private float m_TweenTimer;
		private List<UIPlayTween> m_uiPlayTweenList = new List<UIPlayTween>();
		private List<UIPlayTween> m_playFinishedPlayTweenList = new List<UIPlayTween>();
		/// <summary>
		/// UITweeners driven by the collected play tweens, in the matching group under their
		/// targets. One list is shared by all play tweens, so each play tween's tweeners are
		/// appended to it.
		/// </summary>
		private List<UITweener> m_uiTweenerList = new List<UITweener>();
		private List<UITweener> m_playFinisedTweenerList = new List<UITweener>();
		/// <summary>
		/// The tweeners expected to finish last in the current Play; emptying this list means the
		/// whole animation has ended.
		/// </summary>
		private List<UITweener> m_FinishKeyTweenerList = new List<UITweener>();
		public event AppUIEventHandler onPlayStart;
		public event AppUIEventHandler onPlayFinished;
		public event AppUIEventHandler onPlayTweenStart;
		public event AppUIEventHandler onPlayTweenEnd;
		public event AppUIEventHandler onPlayTweenerEnd;
		public event AppUIEventHandler onPlayAllTweenerEnd;
		
		//====================================================================================
		// メソッド定義
		//====================================================================================
		//============================================================
		// コンストラクタ
		//============================================================
		public AppUIPlayTweenController(GameObject go, AnimationOrTween.Trigger trigger) {
			UIPlayTween[] uiPlayTweens = go.GetComponents<UIPlayTween>();
			foreach(UIPlayTween uiPT in uiPlayTweens) {
				if(uiPT.trigger == trigger) {
					// Stays disabled until Play enables it, and _onPlayFinished disables it again.
					uiPT.enabled = false;
					EventDelegate.Add(uiPT.onFinished, _onPlayFinished);
					m_uiPlayTweenList.Add(uiPT);
                    getUITweenerInPlayTween(m_uiTweenerList, trigger, uiPT.tweenGroup, uiPT.tweenTarget, uiPT.includeChildren);
					foreach(UITweener uiTweener in m_uiTweenerList) {
						EventDelegate.Add(uiTweener.onFinished, _onPlayFinishedTweener);
					}
				}
			}
		}

		/// <summary>
		/// Works like the GameObject constructor but takes the play tweens from the given array
		/// instead of from one GameObject.
		/// </summary>
		public AppUIPlayTweenController(UIPlayTween[] playTweens, AnimationOrTween.Trigger trigger) {
			foreach(UIPlayTween uiPT in playTweens) {
				if(uiPT.trigger == trigger) {
					uiPT.enabled = false;
					EventDelegate.Add(uiPT.onFinished, _onPlayFinished);
					m_uiPlayTweenList.Add(uiPT);
                    getUITweenerInPlayTween(m_uiTweenerList, trigger, uiPT.tweenGroup, uiPT.tweenTarget, uiPT.includeChildren);
					foreach(UITweener uiTweener in m_uiTweenerList) {
						EventDelegate.Add(uiTweener.onFinished, _onPlayFinishedTweener);
					}
				}
			}
		}

		//============================================================
		// 後始末
		//============================================================
		public void Dispose() {
			// Unsubscribes the callbacks and drops both lists. Play and Stop check for null, but
			// Reset and Skip iterate m_uiPlayTweenList directly, so they must not run after
			// Dispose.
			if(m_uiTweenerList != null) {
				foreach(UITweener uiT in m_uiTweenerList) {
					EventDelegate.Remove(uiT.onFinished, _onPlayFinishedTweener);
				}
				m_uiTweenerList = null;
			}
			if(m_uiPlayTweenList != null) {
				foreach(UIPlayTween uiPT in m_uiPlayTweenList) {
					EventDelegate.Remove(uiPT.onFinished, _onPlayFinished);
				}
				m_uiPlayTweenList = null;
			}
		}

    	//============================================================
		// 更新
		//============================================================
		public void TweenUpdate(float elapsedTime) {
			// Counts down only while Play has set a timer and finish keys are still pending. If
			// their callbacks have not all arrived when it runs out, Skip forces the end state.
			if(m_TweenTimer > 0f &&
				m_FinishKeyTweenerList.Count > 0) {
				m_TweenTimer -= elapsedTime;
				if(m_TweenTimer <= 0f) {
					Skip();
				}
			}
		}

		//============================================================
		// play
		//============================================================
		public void Play() {
			// Zeroed first so TweenUpdate stays idle when no finish key is found.
			m_TweenTimer = 0f;
			if(onPlayStart != null) { onPlayStart(this, null); }
			m_playFinishedPlayTweenList.Clear();
			m_playFinisedTweenerList.Clear();
			m_FinishKeyTweenerList.Clear();
			if(m_uiPlayTweenList != null) {
				foreach(UIPlayTween uiPT in m_uiPlayTweenList) {
					uiPT.enabled = true;
					// Each play tween is reset and played forward from its beginning, so Play
					// restarts rather than resumes.
					uiPT.ResetToBeginning();
					uiPT.Play(true);
				}
			}
			UITweener uiTFinish = null;
			if(m_uiTweenerList != null) {
				foreach(UITweener uiT in m_uiTweenerList) {
					if(m_playFinisedTweenerList.IndexOf(uiT) >= 0) { continue; }
					// Example: A has delay 0.5 and duration 1.0, ending at 1.5; B has delay 0 and
					// duration 1.5, also ending at 1.5; C loops for 2.0. A is taken first, B ties
					// and joins it, and C is skipped as a loop, so the keys are A and B and the
					// timer becomes 2.5.
					float uiTTime = uiT.delay + uiT.duration;
					float uiTFinishTime = 0f;
					if(uiTFinish != null) { uiTFinishTime = uiTFinish.delay + uiTFinish.duration; }
					// Looping, ping-pong and inactive tweeners are left out, since they would not
					// finish on their own. A tie joins the current keys, while a later end time
					// clears them first.
					if(uiTFinishTime <= uiTTime &&
						uiT.style != UITweener.Style.Loop &&
						uiT.style != UITweener.Style.PingPong &&
						uiT.gameObject.activeInHierarchy) {
						// Finish keyとなっているtweenerを解放
						if(uiTFinishTime < uiTTime) {
							m_FinishKeyTweenerList.Clear();
						}
						uiTFinish = uiT;
						// The timer is the latest end time plus TWEEN_TIMER_OFFSET, one second, as
						// a margin before TweenUpdate calls Skip.
						m_TweenTimer = (uiTFinish.delay + uiTFinish.duration) + TWEEN_TIMER_OFFSET;
						m_FinishKeyTweenerList.Add(uiT);
					}
				}
				// trace
				if(m_FinishKeyTweenerList.Count > 0) {
					string message = string.Empty;
					foreach(UITweener uiTweener in m_FinishKeyTweenerList) {
						message += "Finish key tweener >> " + uiTweener.gameObject.name + " : " + uiTweener.delay + " : " + uiTweener.duration + " : " + uiTweener.style + " : " + uiTweener.name + "\n";
					}
				}
				else {
					// With no finish key, the end is reported at once from inside Play.
					if(onPlayAllTweenerEnd != null) { onPlayAllTweenerEnd(this, null); }
				}
			}
		}

		//============================================================
		// STOP
		//============================================================
		public void Stop() {
			// Disables every tweener and zeroes the timer. Play tweens and pending finish keys are
			// left as they are.
			m_TweenTimer = 0f;
			if(m_uiTweenerList != null) {
				foreach(UITweener uiT in m_uiTweenerList) {
					uiT.enabled = false;
				}
			}
		}

		//============================================================
		// RESET
		//============================================================
		public void Reset() {
			foreach(UIPlayTween uiPT in m_uiPlayTweenList) {
				uiPT.ResetToBeginning();
			}
		}

		//============================================================
		// SKIP
		//============================================================
		public void Skip() {
			// Clearing the keys first stops TweenUpdate, and tweener callbacks arriving later find
			// nothing to remove, so they do not raise onPlayAllTweenerEnd a second time.
			m_FinishKeyTweenerList.Clear();
			foreach(UIPlayTween uiPT in m_uiPlayTweenList) {
				uiPT.ResetToEnding(false);
			}
			if(onPlayAllTweenerEnd != null) { onPlayAllTweenerEnd(this, null); }
		}
		
		//============================================================
		// private
		//============================================================
		private void _onPlayFinished() {
			// UIPlayTween.current tells which play tween raised onFinished, since all of them
			// share this one handler.
			UIPlayTween uiPT = UIPlayTween.current;
			if(uiPT) {
				uiPT.enabled = false;
				m_playFinishedPlayTweenList.Add(uiPT);
				if(onPlayTweenEnd != null) { onPlayTweenEnd(this, uiPT); }
				
				// Counts finish reports, so onPlayFinished fires when the number of reports
				// reaches the number of play tweens.
				if( m_uiPlayTweenList.Count == m_playFinishedPlayTweenList.Count) {
					if(onPlayFinished != null) { onPlayFinished(this, null); }
				}
			}
		}
		
		/// <summary>
		/// Adds to tweenerList every UITweener on go whose tweenGroup matches, then descends into
		/// all children when isRecursive is set.
		/// </summary>
		private void getUITweenerInPlayTween(List<UITweener> tweenerList, AnimationOrTween.Trigger trigger, int tweenGroup, GameObject go, bool isRecursive) {
			List<UITweener> uiTweenerList = new List<UITweener>();
			go.GetComponents<UITweener>(uiTweenerList);
			foreach(UITweener uiT in uiTweenerList) {
				if(uiT.tweenGroup == tweenGroup) {
					tweenerList.Add(uiT);
				}
			}
			if(isRecursive) {
				foreach(Transform trans in go.transform) {
					getUITweenerInPlayTween(tweenerList, trigger, tweenGroup, trans.gameObject, isRecursive);
				}
			}
		}
		
		/// <summary>
		/// onPlayTweenerEnd fires for every tweener that finishes, while onPlayAllTweenerEnd fires
		/// only when the last pending finish key is removed.
		/// </summary>
		private void _onPlayFinishedTweener() {
			UITweener uiT = UITweener.current;
			if(uiT != null) {
				m_playFinisedTweenerList.Add(uiT);
			}
			if(onPlayTweenerEnd != null) { onPlayTweenerEnd(this, uiT); }
			if(m_FinishKeyTweenerList.IndexOf(uiT) >= 0) {
				m_FinishKeyTweenerList.Remove(uiT);
				if(m_FinishKeyTweenerList.Count <= 0) {
					if(onPlayAllTweenerEnd != null) { onPlayAllTweenerEnd(this, null); }
				}
			}
		}
	}
}
