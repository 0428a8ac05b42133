/*
 * Keeps two NGUI scroll views moving together along one axis between StartLink and StopLink. On
 * each update it picks a leader, which is the view that most recently gained momentum or whose
 * scroll bar was pressed. It then moves the other view by the difference between the two views'
 * offsets from where linking began, so both have travelled the same distance. Start hooks the
 * momentum and stop events of both views, and LateUpdate polls while tracking. StopLink runs one
 * last sync before tracking ends. StartLink reads mineView without checking it, so Start must have
 * found it first.
 */
using System;
using UnityEngine;

namespace Zentenix
{
    public class UILinkScroll : MonoBehaviourExtends {

		public static bool DebugLog = false;
		public enum MovementType
		{
			Horizontal,
			Vertical,
		};

		public 			UIScrollView TargetView;
		public 			MovementType Movement;

		private			UIScrollView mineView;

		private 		bool 	isTracking 		= false;
		private 		Vector3	lastMinePosition;
		private 		Vector3	lastTargetPosition;
		private 		Vector3 startMinePosition;
		private 		Vector3 startTargetPosition;
		
		private 		bool 	isScrollingMine		= false;
		private 		bool 	isScrollingTarget	= false;

		/// <summary>
		/// True means mineView leads and TargetView follows. False means the reverse.
		/// </summary>
		private 		bool	isTrackMine			= true;

		void Start () 
		{
			mineView = GetComponent<UIScrollView>();

			// Unity's implicit bool conversion on Object treats a missing or destroyed component
			// as false. Without both views, no handlers are added.
			if( mineView == false )	{return;}
			if( TargetView == false){return;}
			
			// These handlers sync again during momentum and on stop, on top of the LateUpdate
			// polling. The isTracking flag keeps them idle outside a link.
			mineView.onMomentumMove		+= (()=>{ if( isTracking ){ UpdateScrolls();} });
			mineView.onStoppedMoving	+= (()=>{ if( isTracking ){ UpdateScrolls();} });

			TargetView.onMomentumMove	+= (()=>{ if( isTracking ){ UpdateScrolls();} });
			TargetView.onStoppedMoving	+= (()=>{ if( isTracking ){ UpdateScrolls();} });
		}

		void LateUpdate () 
		{
			if( isTracking == false ){return;}

			UpdateScrolls();
		}

		void UpdateScrolls()
		{
			// スクロールバーで操作しているか調べる
			if( isScrollingMine == false)
			{
				// A momentum rise above 0.0001 marks the moment a view starts moving and hands it
				// the lead. If both views start in the same update, the target check runs later,
				// so TargetView wins.
				if( mineView.currentMomentum.magnitude > 0.0001f)
				{
					isScrollingMine = true;
					isTrackMine = true;
				}
			}

			if( isScrollingMine == true)
			{
				// Clearing the flag when momentum dies lets the next start of movement be detected
				// again.
				if( mineView.currentMomentum.magnitude <= 0.0001f)
				{
					isScrollingMine = false;
				}
			}

			if( isScrollingTarget == false)
			{
				if( TargetView.currentMomentum.magnitude > 0.0001f)
				{
					isScrollingTarget = true;	
					isTrackMine = false;
				}
			}
			
			if( isScrollingTarget == true)
			{
				if( TargetView.currentMomentum.magnitude <= 0.0001f)
				{
					isScrollingTarget = false;
				}
			}

			if( isTrackMine == true)
			{
				// 移動量
				Vector3 move 	= mineView.transform.localPosition - lastMinePosition;
				lastMinePosition= mineView.transform.localPosition;

				// 開始位置からの距離
				Vector3 mineDiff	= mineView.transform.localPosition - startMinePosition;
				// Example: both views started at x = 0, mineView is now at -120 and TargetView at
				// -100. TargetView is then moved by -20, so both sit 120 from their starts.
				// DisableSpring stops an active spring from pulling the follower back.
				Vector3 targetDiff	= TargetView.transform.localPosition - startTargetPosition;
				if(Movement == MovementType.Horizontal)
				{
					// The follower only moves if the leader moved more than 0.0001 on this axis
					// since the last update.
					if( Math.Abs (move.x) > 0.0001f)
					{
						TargetView.DisableSpring();
						TargetView.MoveRelative(new Vector3(mineDiff.x - targetDiff.x, 0f, 0f));
						lastTargetPosition = TargetView.transform.localPosition;
					}
				}
				else
				{
					if( Math.Abs (move.y) > 0.0001f)
					{
						TargetView.DisableSpring();
						TargetView.MoveRelative(new Vector3(0f, mineDiff.y - targetDiff.y, 0f));
						lastTargetPosition	= TargetView.transform.localPosition;
					}
				}
			}
			else
			{
				// 移動量
				Vector3 move 	= TargetView.transform.localPosition - lastTargetPosition;
				lastTargetPosition= TargetView.transform.localPosition;


				// 開始位置からの距離
				Vector3 mineDiff	= mineView.transform.localPosition - startMinePosition;
				// This branch mirrors the one above with the roles swapped: mineView is moved by
				// targetDiff minus mineDiff.
				Vector3 targetDiff	= TargetView.transform.localPosition - startTargetPosition;
				if(Movement == MovementType.Horizontal)
				{
					if( Math.Abs (move.x) > 0.0001f)
					{
						mineView.DisableSpring();
						mineView.MoveRelative(new Vector3(targetDiff.x - mineDiff.x, 0f, 0f));
						lastMinePosition = mineView.transform.localPosition;
					}
				}
				else
				{
					if( Math.Abs (move.y) > 0.0001f)
					{
						mineView.DisableSpring();
						mineView.MoveRelative(new Vector3(0f, targetDiff.y - mineDiff.y, 0f));
						lastMinePosition	= mineView.transform.localPosition;
					}
				}
			}
		}

		/// <summary>
		/// Records start and last positions only when not already tracking, so a second call before
		/// StopLink changes nothing.
		/// </summary>
		public void StartLink()
		{
			if( isTracking == false)
			{
				isTracking 			= true;	
				lastMinePosition	= mineView.transform.localPosition;
				startMinePosition	= mineView.transform.localPosition;
				lastTargetPosition	= TargetView.transform.localPosition;
				startTargetPosition	= TargetView.transform.localPosition;

				// スクロールバーで操作したときもlinkが効くようにする
				if( Movement == MovementType.Horizontal )
				{
					if( mineView.horizontalScrollBar != null)
					{
						UIEventListener mineScroll = mineView.horizontalScrollBar.foregroundWidget.GetComponent<UIEventListener>();

						if( mineScroll != null )
						{
							mineScroll.onPress += OnPressMineScrollBar;
						}

						UIEventListener mineScrollParent = mineView.horizontalScrollBar.backgroundWidget.GetComponent<UIEventListener>();

						if( mineScrollParent != null )
						{
							mineScrollParent.onPress += OnPressMineScrollBar;
						}
					}

					if( TargetView.horizontalScrollBar != null)
					{
						UIEventListener targetScroll = TargetView.horizontalScrollBar.foregroundWidget.GetComponent<UIEventListener>();

						if( targetScroll != null )
						{
							targetScroll.onPress += OnPressTargetScrollBar;
						}

						UIEventListener targetScrollParent = TargetView.horizontalScrollBar.backgroundWidget.GetComponent<UIEventListener>();
						
						if( targetScrollParent != null )
						{
							targetScrollParent.onPress += OnPressTargetScrollBar;
						}
					}
					// Makes mineView the leader if it has a bar or if the target has none. If only
					// the target has a bar, the earlier isTrackMine value is kept.
					if( mineView.horizontalScrollBar != null || TargetView.horizontalScrollBar == null)
					{
						isTrackMine = true;
					}
				}
				else if( Movement == MovementType.Vertical)
				{
					if( mineView.verticalScrollBar != null)
					{
						UIEventListener mineScroll = mineView.verticalScrollBar.foregroundWidget.GetComponent<UIEventListener>();

						if( mineScroll != null )
						{
							mineScroll.onPress += OnPressMineScrollBar;
						}

						UIEventListener mineScrollParent = mineView.verticalScrollBar.backgroundWidget.GetComponent<UIEventListener>();

						if( mineScrollParent != null)
						{
							mineScrollParent.onPress += OnPressMineScrollBar;
						}
					}

					if( TargetView.verticalScrollBar != null)
					{
						UIEventListener targetScroll = TargetView.verticalScrollBar.foregroundWidget.GetComponent<UIEventListener>();

						if( targetScroll != null )
						{
							targetScroll.onPress += OnPressTargetScrollBar;
						}

						UIEventListener targetScrollParent = TargetView.verticalScrollBar.backgroundWidget.GetComponent<UIEventListener>();

						if(targetScrollParent != null)
						{
							targetScrollParent.onPress += OnPressTargetScrollBar;
						}
					}
					if( mineView.verticalScrollBar != null || TargetView.verticalScrollBar == null)
					{
						isTrackMine = true;
					}
				}
			}
		}

		public void StopLink()
		{
			if( isTracking == true )
			{
				// Runs one last sync while isTracking is still true, so the follower catches up
				// with the leader's final position.
				LateUpdate();
				isTracking = false;	
			}
		}

		/// <summary>
		/// A press on either the bar's thumb or its background gives mineView the lead. Releases
		/// are ignored, so the lead stays until something else takes it.
		/// </summary>
		public void OnPressMineScrollBar( GameObject go , bool state )
		{
			if( state )
			{
				isTrackMine	= true;
			}
		}

		/// <summary>
		/// A press on TargetView's bar hands the lead to TargetView.
		/// </summary>
		public void OnPressTargetScrollBar( GameObject go , bool state  )
		{
			if( state )
			{
				isTrackMine	= false;
			}
		}
    }
}
