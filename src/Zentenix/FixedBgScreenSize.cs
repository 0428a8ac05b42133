/*
 * Keeps a camera's orthographic size fitted to the screen, also in edit mode. The size is
 * recomputed in Awake and whenever Update sees the screen dimensions change.
 */
using UnityEngine;

namespace Zentenix
{
    [ExecuteInEditMode]
    public class FixedBgScreenSize : MonoBehaviour
    {
        [SerializeField]
        private Camera targetCamera;
        
        /// <summary>
        /// This is the reference resolution. Only its height-to-width ratio is used: 640/1136,
        /// about 0.563.
        /// </summary>
        Vector2 aspect = new Vector2(1136, 640);

        private int defaultScreenWidth;
        private int defaultScreenHeight;

        void Awake()
        {
            defaultScreenWidth  = Screen.width;
            defaultScreenHeight = Screen.height;
            UpdateOrthographicsSize();
        }


        void Update()
        {
            if (IsChangeScreenSize())
            {
                UpdateOrthographicsSize();
            }
        }

        void UpdateOrthographicsSize()
        {
            if (targetCamera != null)
            {
                float defaultScreenAspect = aspect.y / aspect.x;
                float screenAspect = (float)Screen.height / (float)Screen.width;
                // A screen relatively wider than the reference gets a larger size. At 2436×1125
                // the ratio is about 0.462, giving 0.563/0.462 + 0.03, about 1.25. Taller screens
                // keep 1.0.
                if (defaultScreenAspect > screenAspect)
                {
                    targetCamera.orthographicSize = defaultScreenAspect / screenAspect + 0.03f;
                }
                else
                {
                    targetCamera.orthographicSize = 1.0f;
                }
                // The dimensions are stored only when a camera is assigned, so with no camera
                // Update sees a change and calls this every frame.
                defaultScreenWidth = Screen.width;
                defaultScreenHeight = Screen.height;
            }
        }


        bool IsChangeScreenSize()
        {
            return Screen.width != defaultScreenWidth || Screen.height != defaultScreenHeight;
        }
    }
}
