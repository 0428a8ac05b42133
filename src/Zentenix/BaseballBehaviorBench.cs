/*
 * Drives a player figure sitting on the bench. On reposition it plays a seat-specific idle
 * animation chosen by the player's bench area. A cut scene overrides the animation clip and turns
 * on shadow casting when it finishes. The next reposition turns shadows back off, tracked by
 * shadowCastingModeEnable.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Baseball;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// Unity adds these three components automatically when this behaviour is added to an object.
	/// </summary>
	[RequireComponent(typeof(BaseballPlayerEquipment))]
	[RequireComponent(typeof(BaseballPlayerProcedural))]
	[RequireComponent(typeof(BaseballPlayerAvatar))]
	public class BaseballBehaviorBench : BaseballBehavior
	{
        /// <summary>
        /// Maps each bench seat area to an animator state id. Home and Visitor seats with the same
        /// number use the same state, for example seat 03 and seat 04 both use BenchAct10.
        /// </summary>
        private static readonly Dictionary<ConstBaseballScene.Area, int> actClipDictionary = new Dictionary<ConstBaseballScene.Area, int>{
            { ConstBaseballScene.Area.BenchHome01, ConstAnimatorStateName.BenchAct5 },
            { ConstBaseballScene.Area.BenchHome02, ConstAnimatorStateName.BenchAct9 },
            { ConstBaseballScene.Area.BenchHome03, ConstAnimatorStateName.BenchAct10 },
            { ConstBaseballScene.Area.BenchHome04, ConstAnimatorStateName.BenchAct10 },
            { ConstBaseballScene.Area.BenchHome05, ConstAnimatorStateName.BenchAct9 },
            { ConstBaseballScene.Area.BenchHome06, ConstAnimatorStateName.BenchAct8 },
            { ConstBaseballScene.Area.BenchHome07, ConstAnimatorStateName.BenchAct6 },
            { ConstBaseballScene.Area.BenchHome08, ConstAnimatorStateName.BenchAct7 },
            { ConstBaseballScene.Area.BenchHome09, ConstAnimatorStateName.BenchAct4 },
            { ConstBaseballScene.Area.BenchHome10, ConstAnimatorStateName.BenchAct3 },
            { ConstBaseballScene.Area.BenchHome11, ConstAnimatorStateName.BenchAct5 },
            { ConstBaseballScene.Area.BenchHome12, ConstAnimatorStateName.BenchAct2 },
            { ConstBaseballScene.Area.BenchHome13, ConstAnimatorStateName.BenchAct1 },
            { ConstBaseballScene.Area.BenchVisitor01, ConstAnimatorStateName.BenchAct5 },
            { ConstBaseballScene.Area.BenchVisitor02, ConstAnimatorStateName.BenchAct9 },
            { ConstBaseballScene.Area.BenchVisitor03, ConstAnimatorStateName.BenchAct10 },
            { ConstBaseballScene.Area.BenchVisitor04, ConstAnimatorStateName.BenchAct10 },
            { ConstBaseballScene.Area.BenchVisitor05, ConstAnimatorStateName.BenchAct9 },
            { ConstBaseballScene.Area.BenchVisitor06, ConstAnimatorStateName.BenchAct8 },
            { ConstBaseballScene.Area.BenchVisitor07, ConstAnimatorStateName.BenchAct6 },
            { ConstBaseballScene.Area.BenchVisitor08, ConstAnimatorStateName.BenchAct7 },
            { ConstBaseballScene.Area.BenchVisitor09, ConstAnimatorStateName.BenchAct4 },
            { ConstBaseballScene.Area.BenchVisitor10, ConstAnimatorStateName.BenchAct3 },
            { ConstBaseballScene.Area.BenchVisitor11, ConstAnimatorStateName.BenchAct5 },
            { ConstBaseballScene.Area.BenchVisitor12, ConstAnimatorStateName.BenchAct2 },
            { ConstBaseballScene.Area.BenchVisitor13, ConstAnimatorStateName.BenchAct1 },
		};

		#region Application Level Method
		public override bool TryGetLocation (out Vector3 pos, out Quaternion rot)
		{
			return TryGetLocationLv (out pos, out rot);
		}

        #endregion

        /// <summary>
        /// Records that a cut scene asked for shadows to be turned on, even when
        /// ChangeShadowCastingMode skipped the change on mobile, night or indoor settings.
        /// </summary>
        bool shadowCastingModeEnable = false;

        #region BaseballBehavior Virtual Method
        protected override void OnBehaviorStart()
		{
            // The flag is cleared before the base start and before this class's handlers are
            // added.
            shadowCastingModeEnable = false;

            base.OnBehaviorStart();

			this.responseCallback.Add(BaseballEventMessage.MessageType.VisualSettingFirst, ResponseVisualSettingFirst);
			this.responseCallback.Add(BaseballEventMessage.MessageType.CutSceneBegin, ResponseCutSceneBegin);
		}

		protected override void ResponseReposition(BaseballEventMessage message)
		{
			// Areas without an entry leave the animator's current state untouched.
			if (actClipDictionary.ContainsKey (locationArea))
			{
				animator.Play (actClipDictionary [locationArea]);
			}

            // Turns off only shadows that a finished cut scene turned on, then clears the flag so
            // later repositions skip this step.
            if (shadowCastingModeEnable)
            {
                ChangeShadowCastingMode(false);
                shadowCastingModeEnable = false;
            }


        }

		private void ResponseVisualSettingFirst(BaseballEventMessage message)
		{
			// Applies appearance data and then equipment, using the Bench visual type.
			UpdatePersonality (appearanceData, false);
			UpdateEquipment (Zentenix.Baseball.VisualType.Bench);
		}

		private void ResponseCutSceneBegin(BaseballEventMessage message)
		{
			var msg = message as BaseballCutSceneBeginEventMessage;
			if (msg != null)
			{
                // The callback runs when the coroutine finishes overriding the cut-scene clip.
                // Messages that are not cut-scene begin messages are ignored.
                StartCoroutine(CoOverrideCutSceneAnimationClip(msg, role, () => {
                    ChangeShadowCastingMode(true);
                    shadowCastingModeEnable = true;
                    // At game set, the player resources also set up this player's shadow.
                    if (BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData.IsGameSet)
                    {
                        BaseballPlaybackEngine.Instance.playerResources.setupShadow(this);
                    }
                })
                    );
			}
		}

        // 影描画切り替え
        private void ChangeShadowCastingMode(bool enable)
        {
            // The whole method is a no-op on mobile and, as the next check shows, for night games
            // or stadium level 5, in either direction.
            if (BaseballPlatform.IsMobile)
            {
                return;
            }

            if (BaseballSettingsProxy.IsNightGame ||    // ナイター
                BaseballSettingsProxy.StadiumLevel == 5)    // 屋内
            {
                return;
            }

            // Applies the mode to this gameObject through UnityExtention.SetShadowCastingMode.
            if (enable)
            {
                UnityExtention.SetShadowCastingMode(gameObject, UnityEngine.Rendering.ShadowCastingMode.On);
            }
            else
            {
                UnityExtention.SetShadowCastingMode(gameObject, UnityEngine.Rendering.ShadowCastingMode.Off);
            }
        }
        #endregion
    }
}
