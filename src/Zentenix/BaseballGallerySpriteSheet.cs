/*
 * Animates one crowd quad by moving its main texture offset across a grid of frames. Start waits
 * for the playback data, loads a BaseballGalleryScriptable asset named after this GameObject,
 * clones the renderer's material and sets up the current animaType. After that, Update calls
 * Animation each frame. For each type, the data gives a grid size, a speed and a comma-separated
 * list of parts, each either a frame range played forward or backward or a wait on one frame.
 * Animation steps frameCount, and SetAnimatePartParameter moves to the next part, wrapping to the
 * first after the last.
 */
namespace Zentenix
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// Baseball gallery sprite sheet.
    /// </summary>
    public class BaseballGallerySpriteSheet : MonoBehaviour
    {
        /// <summary>
        /// The animation max.
        /// </summary>
        public const int animaMax = 9;

        /// <summary>
        /// Animation play state.
        /// </summary>
        public enum AnimationState
        {
            None = -1,
            Play = 0,
            PlayBack,
            Wait,
        }

        /// <summary>
        /// Play state.
        /// </summary>
        private AnimationState animationState;

        /// <summary>
        /// Animation type.
        /// </summary>
        public BaseballGallerySpriteAnimator.AnimationType animaType;
        /// <summary>
        /// The frame grid size in columns and rows, copied from the asset for the current type.
        /// </summary>
        private int _uvTieX;
        private int _uvTieY;
        private float animationSpeed;
        /// <summary>
        /// x is the part's start frame, or the held frame when waiting; y is its end frame, or the
        /// wait length.
        /// </summary>
        private Vector2 animateInfo;
        private string[] animaPartString;
        private Vector2 offsetSizeUV;
        /// <summary>
        /// Grows by the scaled speed during a wait and is compared against animateInfo.y.
        /// </summary>
        private float waitCount;
        /// <summary>
        /// The fractional frame position: Play adds the scaled speed and PlayBack subtracts it. The
        /// frame drawn is its truncated value.
        /// </summary>
        private float frameCount;
        private BaseballGalleryScriptable animationDataSheet;

        // animation part
        private int animaPartMax;
        /// <summary>
        /// The index of the part being played; Animation increments it, and SetAnimatePartParameter
        /// wraps it to 0 past the last part.
        /// </summary>
        private int animaPartNow;

        /// <summary>
        /// The my material.
        /// </summary>
        private Material myMaterial;

        /// <summary>
        /// The is started.
        /// </summary>
        private bool isStarted = false;

        /// <summary>
        /// Gets the index of the current frame.
        /// </summary>
        /// <value>The index of the current frame.</value>
        public int CurrentFrame
        {
            get
            {
                return (int)frameCount;
            }
        }

        /// <summary>
        /// Get the animation type.
        /// </summary>
        /// <value>The type of the get animation.</value>
        public int GetAnimaType
        {
            get
            {
                return (int)animaType;
            }
        }

        /// <summary>
        /// Start this instance.
        /// </summary>
        private IEnumerator Start()
        {
            this.isStarted = false;

            while (!BaseballPlaybackEngine.dataReady)
            {
                yield return null;
            }

            AssetLoader loader = AssetLoader.Create();
            if (loader != null)
            {
                // The asset is looked up by this GameObject's name. If it is missing, isStarted
                // stays false and the sheet never animates.
                yield return loader.LoadAsync<BaseballGalleryScriptable>(AssetLoader.Type.BaseballGallery, this.name);

                this.animationDataSheet = loader.GetAsset<BaseballGalleryScriptable>();
                loader.UnLoadAll();

                // Renderer.material returns a per-renderer copy, so offsets set later move only
                // this sheet.
                if (this.animationDataSheet != null)
                {
                    // use material clone
                    this.myMaterial = this.GetComponent<Renderer>().material;
                    this.SetAnimateParameter(this.animaType);

                    this.isStarted = true;
                }
            }
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            if (this.isStarted)
            {
                this.Animation();
            }
        }

        /// <summary>
        /// Raises the destroy event.
        /// </summary>
        private void OnDestroy()
        {
            if (this.myMaterial != null)
            {
                this.myMaterial.SetTextureOffset("_MainTex", Vector2.zero);
            }
        }

        /// <summary>
        /// Sets the type of the animation.
        /// </summary>
        /// <param name="type">Type.</param>
        public void SetAnimationType(BaseballGallerySpriteAnimator.AnimationType type)
        {
            this.animaType = type;
            this.SetAnimateParameter(this.animaType);
        }

        /// <summary>
        /// アニメーション開始設定
        /// </summary>
        /// <param name="type">Type.</param>
        private void SetAnimateParameter(BaseballGallerySpriteAnimator.AnimationType type)
        {
            // 0 == Idle
            int index = (int)type;

            // Type indices above animaMax or below 0 fall back to entry 0, and the chosen index
            // must exist in innerData.
            if ((index > animaMax) || (index < 0))
            {
                index = 0;
            }

            this._uvTieX = this.animationDataSheet.innerData[index].u;
            // offsetSizeUV below is the size of one cell in UV, so a 4 by 2 grid gives (0.25,
            // 0.5).
            this._uvTieY = this.animationDataSheet.innerData[index].v;
            this.animationSpeed = this.animationDataSheet.innerData[index].animationSpeed;

            // シートのオフセットを設定
            this.offsetSizeUV = new Vector2((1.0f / this._uvTieX), (1.0f / this._uvTieY));

            // animation part
            this.animaPartString = animationDataSheet.innerData[index].animationFrame.Split(',');
            // Each comma-separated entry is one part, so "0-7,w-7-3,7-0" has three parts.
            this.animaPartMax = animaPartString.Length;

            this.SetAnimatePartParameter(0);
        }

        /// <summary>
        /// アニメーションパーツ開始設定
        /// </summary>
        /// <param name="partNumber">Part number.</param>
        private void SetAnimatePartParameter(int partNumber)
        {
            // Past the last part the sequence restarts at part 0, except for Hit, which loads the
            // Homerun data instead. animaType stays Hit, so each later wrap reloads Homerun again.
            if ((partNumber >= this.animaPartMax) || (partNumber < 0))
            {
                partNumber = 0;
                animaPartNow = 0;

                // もしヒットなら、完了時にホームランアニメーションを再生する
                if (this.animaType == BaseballGallerySpriteAnimator.AnimationType.Hit)
                {
                    this.SetAnimateParameter(BaseballGallerySpriteAnimator.AnimationType.Homerun);
                    return;
                }
            }

            // A part is either "start-end" or "w-frame-length", and splitting on '-' gives the
            // pieces parsed below.
            string[] animaTemp = animaPartString[partNumber].Split('-');

            // wait check
            if (animaTemp[0] == "w")
            {
                this.animationState = BaseballGallerySpriteSheet.AnimationState.Wait;
                this.waitCount = 0f;
                // A wait holds frame animateInfo.x until waitCount exceeds animateInfo.y, so
                // "w-3-2" shows frame 3 until waitCount passes 2.
                this.animateInfo.x = float.Parse(animaTemp[1]);
                this.animateInfo.y = float.Parse(animaTemp[2]);
                this.frameCount = this.animateInfo.x;
            }
            else
            {
                this.animateInfo.x = float.Parse(animaTemp[0]);
                this.animateInfo.y = float.Parse(animaTemp[1]);
                this.frameCount = this.animateInfo.x;

                // If the start is below the end, the part plays forward. Otherwise, including
                // equal values, frames count down, so "7-0" runs from 7 to 0.
                if ((int)this.animateInfo.x < (int)this.animateInfo.y)
                {
                    this.animationState = BaseballGallerySpriteSheet.AnimationState.Play;
                }
                else
                {
                    this.animationState = BaseballGallerySpriteSheet.AnimationState.PlayBack;
                }
            }
        }

        /// <summary>
        /// 応援アニメーション更新
        /// </summary>
        private void Animation()
        {
            int frame = 0;

            // Both frame steps and waitCount grow by this same amount, so wait lengths use the
            // same scale as frame ranges.
            var speed = animationSpeed * Yto3Time.deltaTime;

            switch (this.animationState)
            {
                case BaseballGallerySpriteSheet.AnimationState.Play:
                    {
                        this.frameCount += speed;
                        frame = (int)this.frameCount;

                        // The last frame shows until frameCount passes it. With "0-7", the switch
                        // happens when the truncated count reaches 8, and the new part's start
                        // frame is drawn in this update.
                        if (frame > (int)this.animateInfo.y)
                        {
                            this.animaPartNow++;
                            this.SetAnimatePartParameter(this.animaPartNow);
                            frame = (int)this.animateInfo.x;
                        }
                    }

                    break;

                case BaseballGallerySpriteSheet.AnimationState.PlayBack:
                    {
                        this.frameCount -= speed;
                        frame = (int)this.frameCount;

                        // Truncation goes toward zero, so with "7-0" frame 0 stays on screen until
                        // frameCount reaches -1.
                        if (frame < (int)this.animateInfo.y)
                        {
                            this.animaPartNow++;
                            this.SetAnimatePartParameter(this.animaPartNow);
                            frame = (int)this.animateInfo.x;
                        }
                    }

                    break;

                case BaseballGallerySpriteSheet.AnimationState.Wait:
                    {
                        frame = (int)this.animateInfo.x;
                        this.waitCount += speed;

                        // After the wait ends, this update still draws the old held frame; the
                        // next part shows from the following update.
                        if (this.waitCount > this.animateInfo.y)
                        {
                            this.animaPartNow++;
                            this.SetAnimatePartParameter(this.animaPartNow);
                        }
                    }

                    break;
            }

            // Frames run left to right, then top to bottom. In a 4 by 2 grid, frame 5 is column 1,
            // row 1, giving offset (0.25, 1 - 0.5 - 0.5 = 0), and frame 2 gives (0.5, 0.5).
            int uv_x = frame % (_uvTieX);
            int uv_y = frame / (_uvTieX);
            Vector2 texture_offset = new Vector2((uv_x * offsetSizeUV.x), (1.0f - offsetSizeUV.y - uv_y * offsetSizeUV.y));

            // テクスチャオフセット
            myMaterial.SetTextureOffset("_MainTex", texture_offset);
        }
    }
}
