/*
 * Keeps a player's name plate positioned over that player on screen. SetBehavior binds the plate
 * to a BaseballBehavior and copies the team colour and plate name. LateUpdate projects a point
 * above the player through the current overview camera into the 2D UI camera's space. The plate is
 * visible only while BaseballPlaybackEngine.nameDisplay is on and an overview camera is current,
 * and ResetBehavior unbinds and hides it.
 */
using UnityEngine;

namespace Zentenix
{
    public class BaseballUINamePlate : MonoBehaviour
    {
        [SerializeField] private UILabel nameLabel = null;
        [SerializeField] private UISprite colorOverlay;
        [SerializeField] private GameObject uiParts = null;

        private Camera cameraUI;
        private BaseballBehavior behavior = null;

        private BaseballCameraObserver cameraObsever;


        public void SetBehavior(BaseballBehavior behavior)
        {
            // Setup runs before behavior is assigned, so on a first binding it sees null and hides
            // uiParts; LateUpdate shows them again once a camera is available.
            Setup();

            this.behavior = behavior;
            Color color = behavior.appearanceData.LogoColor3rd;

            // Only the RGB comes from the team colour; the overlay keeps its own alpha.
            colorOverlay.color = new Color(color.r, color.g, color.b, colorOverlay.color.a);
            nameLabel.text = behavior.appearanceData.PlateName;
        }

        public void ResetBehavior()
        {
            behavior = null;

            if (uiParts.activeSelf)
            {
                uiParts.SetActive(false);
            }
        }

        private void Setup()
        {
            // UIカメラを取得
            Transform parent = transform.parent;
            // Expects a sibling named Camera_2D under the parent, and looks it up again on every
            // SetBehavior call.
            cameraUI = parent.FindChild("Camera_2D").GetComponent<Camera>();
            if (cameraUI == null || behavior == null)
            {
                uiParts.SetActive(false);
            }

            cameraObsever = BaseballCameraObserver.Instance;
        }

        /// <summary>
        /// Runs after every Update, so the projection uses the positions set during this frame.
        /// </summary>
        private void LateUpdate()
        {
            if (behavior == null)
            {
                return;
            }

            if(cameraUI == null)
            {
                return;
            }

            // With an empty plate name the plate is left as it is, without being repositioned.
            if (string.IsNullOrEmpty(nameLabel.text))
            {
                return;
            }

            // 名前表示がＯｆｆの場合は非表示にする
            if (BaseballPlaybackEngine.nameDisplay == false)
            {
                if (uiParts.activeSelf)
                {
                    uiParts.SetActive(false);
                }
                return;
            }

            Camera camera = null;
            if (cameraObsever != null && cameraObsever.IsOverview)
            {
                var cameraEntity = cameraObsever.CurrentCamera;
                if (cameraEntity != null)
                {
                    camera = cameraEntity.camera;
                }
            }
            if (camera == null)
            {
                if (uiParts.activeSelf)
                {
                    uiParts.SetActive(false);
                }
            }
            else
            {
                if (uiParts.activeSelf == false)
                {
                    uiParts.SetActive(true);
                }

                // Anchors the plate two world units above the player's transform.
                Vector3 worldPosition = behavior.transform.position + Vector3.up * 2f;

                // ワールド座標からスクリーン座標へ変換
                Vector3 screenPosition = camera.WorldToScreenPoint(worldPosition);
                // Setting z to 1 makes ScreenToWorldPoint return a point one unit in front of the
                // UI camera; the final position then sets z to 0.
                screenPosition.z = 1f;

                // スクリーン座標からワールド座標へ変換
                Vector3 uiPosition = cameraUI.ScreenToWorldPoint(screenPosition);
                this.transform.position = new Vector3(uiPosition.x, uiPosition.y, 0f);
            }
        }
    }
}
