/*
 * Each frame, once SetSkip(true) has been called and ProgressHelper reports no loading, a left or
 * right mouse click or any touch sends a SceneSkip event message on the Scene layer of
 * BaseballMessageManager.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// デバッグ用にシーンをスキップ出来るように一時的に利用しているクラス.
    /// </summary>
    public class BaseballSceneSkip : MonoBehaviour
    {
        /// <summary>
        /// スキップが有効かどうか.
        /// </summary>
        bool isEnable;

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
            if (!isEnable)
            {
                return;
            }

            if (ProgressHelper.IsLoading())
            {
                return;
            }

            bool t = false;

            if (Input.GetMouseButtonDown(0))
            {
                t = true;
            }

            if (Input.GetMouseButtonDown(1))
            {
                t = true;
            }

            // The button checks fire only on the frame of the press, but this stays true on every
            // frame a finger rests on the screen, so a held touch sends the message once per
            // frame.
            if (Input.touchCount > 0)
            {
                t = true;
            }

            if (t && BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballEventMessage(BaseballEventMessage.MessageType.SceneSkip));
            }
        }

        /// <summary>
        /// Sets the skip.
        /// </summary>
        /// <param name="enable">If set to <c>true</c> enable.</param>
        public void SetSkip(bool enable)
        {
            isEnable = enable;
        }
    }
}
