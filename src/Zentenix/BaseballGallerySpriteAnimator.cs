/*
 * Switches the crowd sprite sheets beneath this object between idle, hit and homerun animations in
 * response to match events. It also applies the team-coloured textures that the gallery spawner
 * generates. Start waits for the playback data, registers with BaseballMessageManager on the
 * Stadium layer and then collects the child sheets; until that collection exists, animation
 * changes are ignored. ReceiveEventMessage maps each message to one animation type and pushes it
 * to every sheet through SetAllAnimationType.
 */
namespace Zentenix
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Constants;

    /// <summary>
    /// Sprite animator.
    /// </summary>
    public class BaseballGallerySpriteAnimator : MonoBehaviour, IBaseballMessageBehavior
    {
        public enum AnimationType
        {
            Idle,
            Hit,
            Homerun,
        }

        /// <summary>
        /// This stays null until Start finishes; SetAllAnimationType and GetSpriteSheet both check
        /// for that.
        /// </summary>
        private BaseballGallerySpriteSheet[] spriteSheetArray = null;

        /// <summary>
        /// Renderers whose shared materials get the home texture in SetProceduralTexture;
        /// rendererVisitor plays the same role for the visitor texture.
        /// </summary>
        [SerializeField]
        private Renderer[] rendererHome = null;
        [SerializeField]
        private Renderer[] rendererVisitor = null;

        #region IBaseballMessageBehavior implementation
        /// <summary>
        /// Gets a value indicating whether this listener is active.
        /// </summary>
        /// <value><c>true</c> if the game object is active; otherwise, <c>false</c>.</value>
        public bool activeListener { get { return this.gameObject.activeSelf; } }

        /// <summary>
        /// Waits for the playback data, registers the listener and collects the sprite sheets.
        /// </summary>
        private IEnumerator Start()
        {
            while (!BaseballPlaybackEngine.dataReady)
            {
                yield return null;
            }

            // Without a manager the animator logs an error and receives no messages, but the
            // sheets are still collected.
            if (BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.Register(BaseballMessageManager.Layer.Stadium, this);
            }
            else
            {
                UnityEngine.Debug.LogError("not found BaseballMessageManager.");
            }

            // GetComponentsInChildren also returns a sheet on this object itself, if there is one.
            this.spriteSheetArray = this.GetComponentsInChildren<BaseballGallerySpriteSheet>();
        }

        /// <summary>
        /// Receives an event message and switches the animation.
        /// </summary>
        /// <param name="message">Message.</param>
        public void ReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NotifyHit)
            {
                // A hit also plays the crowd sound. Each sheet later moves from Hit to Homerun on
                // its own when its hit sequence ends.
                this.SetAllAnimationType(BaseballGallerySpriteAnimator.AnimationType.Hit);
                BaseballSeUtility.PlayWithAisac(CriSeUIHelper.AISACControllIndex.AISAC_CONTROL_CROWD);
            }
            else if (message.message == BaseballEventMessage.MessageType.ShowHomerunUI)
            {
                this.SetAllAnimationType(BaseballGallerySpriteAnimator.AnimationType.Homerun);
            }
            else if (message.message == BaseballEventMessage.MessageType.ShowWinningPennant)
            {
                // The pennant switches to Homerun only when the visitor won; otherwise the current
                // animation keeps running.
                if ((UIBaseballHelper.sceneInfo != null) && (UIBaseballHelper.sceneInfo.param.victoryTeam == UIBaseballHelper.VictoryTeam.Visitor))
                {
                    SetAllAnimationType(BaseballGallerySpriteAnimator.AnimationType.Homerun);
                }
            }
            else
            {
                // Any other message type resets every sheet to Idle.
                this.SetAllAnimationType(BaseballGallerySpriteAnimator.AnimationType.Idle);
            }
        }
        #endregion

        /// <summary>
        /// 素材設定
        /// </summary>
        public void SetProceduralTexture(ProceduralTexture tex2d, ConstBaseballCommon.TeamSide teamSide)
        {
            // A null texture leaves the materials unchanged.
            if (tex2d == null)
            {
                return;
            }

            if (teamSide == ConstBaseballCommon.TeamSide.Home)
            {
                foreach (Renderer renderer in rendererHome)
                {
                    // The texture is set on the shared material, so every renderer sharing that
                    // material shows it.
                    renderer.sharedMaterial.mainTexture = tex2d;
                }
            }
            else if (teamSide == ConstBaseballCommon.TeamSide.Visitor)
            {
                foreach (Renderer renderer in rendererVisitor)
                {
                    renderer.sharedMaterial.mainTexture = tex2d;
                }
            }
        }

        /// <summary>
        /// Sets the type of the animation.
        /// </summary>
        /// <param name="prefabIndex">Prefab index.</param>
        /// <param name="type">Type.</param>
        private void SetAnimationType(int prefabIndex, AnimationType type)
        {
            if ((prefabIndex > this.spriteSheetArray.Length) || (prefabIndex < 0))
            {
                return;
            }

            this.spriteSheetArray[prefabIndex].SetAnimationType(type);
        }

        /// <summary>
        /// Sets all animation type.
        /// </summary>
        /// <param name="type">Type.</param>
        private void SetAllAnimationType(AnimationType type)
        {
            // Calls made before Start has collected the sheets do nothing.
            if (this.spriteSheetArray == null)
            {
                return;
            }

            for (int i = 0; i < this.spriteSheetArray.Length; i++)
            {
                this.SetAnimationType(i, type);
            }
        }

        /// <summary>
        /// Gets the sprite sheet.
        /// </summary>
        /// <returns>The sprite sheet.</returns>
        /// <param name="index">Index.</param>
        public BaseballGallerySpriteSheet GetSpriteSheet(int index)
        {
            // Returns null until Start has collected the sheets.
            if (this.spriteSheetArray == null)
            {
                return null;
            }

            if (this.spriteSheetArray != null)
            {
                return this.spriteSheetArray[index];
            }

            return null;
        }
    }
}
