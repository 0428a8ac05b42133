/*
 * Fits the camera on this object to the ratio in aspect. It does this by shrinking its viewport to
 * a centred band and setting its orthographic size from the same ratio. Start applies this once,
 * and Update reapplies it whenever the camera aspect drifts, in edit mode as well.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// KeepingSameAspectRate.
    /// 縮尺調整スクリプト(MonoBehavior継承).
    /// 画面比率を固定する.
    /// 主にメインカメラがオーソリの時に横中央表示を
    /// 指定して使う場合.
    /// e.g:メインカメラの左に余白が出来る．
    /// 　　そこにUICameraを入れて背景を入れるとカバー出来る
    /// </summary>
    [ExecuteInEditMode]
    public class FixedAspectRate : MonoBehaviourExtends
    {
        /// <summary>
        /// アスペクト比を求めるためのもの.
        /// </summary>
        public Vector2 aspect = new Vector2(1136f, 640f);
        /// <summary>
        /// デフォルトのオルソグラフィックサイズ.
        /// </summary>
        public float defaultOrthographicSize = 1f;
        /// <summary>
        /// アスペクト比率.
        /// </summary>
        private float aspectRate;
        /// <summary>
        /// カメラ(キャッシュ用).
        /// </summary>
        private Camera _camera;

        /// <summary>
        /// オブジェクトが有効時に起動される.
        /// </summary>
        void Start () {
            this.aspectRate = this.aspect.x / this.aspect.y;
            this._camera = this.GetComponent<Camera>();
            this.UpdateScreenRate();
            // Stores the size UpdateScreenRate just computed, overwriting the inspector value.
            this.defaultOrthographicSize = this._camera.orthographicSize;
        }

        /// <summary>
        /// アスペクト比を更新する.
        /// </summary>
        public void UpdateScreenRate () {
            // Both ratios are height over width here, the inverse of aspectRate. For 1136 by 640
            // the target is about 0.563, so a 2436 by 1125 window (0.462) gets a band 0.82 wide
            // from x 0.09, and a 1024 by 768 window (0.75) gets a band 0.75 tall from y 0.12.
            float targetAspect = this.aspect.y / this.aspect.x;
            float windowAspect = (float)Screen.height / (float)Screen.width;

            if (targetAspect > windowAspect)
            {
                float scaleWidth  = windowAspect / targetAspect;
                this._camera.rect = new Rect((1f - scaleWidth) * 0.5f, 0f, scaleWidth, 1f);

                var aspectSize = targetAspect / windowAspect;
                // Both branches set the size to target over window, so defaultOrthographicSize
                // plays no part.
                this._camera.orthographicSize = aspectSize;
            }

            else
            {
                float scaleHeight =  targetAspect / windowAspect;
                this._camera.rect = new Rect(0f, (1f - scaleHeight) * 0.5f, 1f, scaleHeight);

                var aspectSize = targetAspect / windowAspect;
                this._camera.orthographicSize = aspectSize;
            }
        }

        /// <summary>
        /// アスペクト比の変化を調べる
        /// </summary>
        /// <returns>比率が変わっていなければtrue</returns>
        bool IsChangeAspect()
        {
            // Returns true when the aspect is unchanged, which makes Update skip; the check is
            // exact float equality against the width-over-height rate.
            return this._camera.aspect == this.aspectRate;
        }

        /// <summary>
        /// 表示更新時に起動される.
        /// </summary>
        void Update()
        {
            if (this.IsChangeAspect())
            {
                return;
            }

            this.UpdateScreenRate();
            // ResetAspect makes the camera aspect follow the screen and the new rect again before
            // the next comparison.
            this._camera.ResetAspect();
        }
    }
}
