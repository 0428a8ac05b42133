/*
 * Drives stadium sound for baseball playback: cheer effects go through SeHandler with a "Cheer"
 * control value, and digest music goes through BGMHandler. SetAisacParameter only computes and
 * stores that control value. The value reaches sounds when they are next started through Play,
 * PlayWithAisac or PlayAmbient, or at once through OverrideAisacParameter. Play(data) remembers
 * the cheer id it started, so Stop can end it before the next at-bat starts another.
 * BaseballBreakingBallScriptableObject is a separate asset type that looks up speed and blend
 * ratios per pitch type.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
    public class BaseballBgmController : MonoBehaviour
    {
        public float CurrentAisacParameter { get; private set; }

        /// <summary>
        /// Holds the cheer id started by Play(data). Stop sets it to -1 once that sound is stopped,
        /// so repeated Stop calls do nothing.
        /// </summary>
        private int currentSeId;
        /// <summary>
        /// Guards PlayAmbient so id 1006 is started at most once until it is stopped. StopAmbient
        /// only stops it while this flag is set.
        /// </summary>
        private bool ambientAlreadyPlayed = false;

        private readonly string cheerControlName = "Cheer";

        private void Start()
        {
        }

        private void Update()
        {
        }

        public void PlayAmbient()
        {
            if(ambientAlreadyPlayed == false)
            {
                ambientAlreadyPlayed = true;
                SeHandler.Instance.Play(1006, cheerControlName, CurrentAisacParameter);
            }
        }

        public void StopAmbient()
        {
            if(ambientAlreadyPlayed == true)
            {
                SeHandler.Instance.Stop(1006);
                ambientAlreadyPlayed = false;
            }
        }

        public void PlayDigest()
        {
            BGMHandler.DownloadAndPlayBgm( 5 );
        }

        /// <summary>
        /// Without immediately, the music is faded out by passing 0.5 to FadeOutBGM instead of
        /// being cut.
        /// </summary>
        public void StopDigest(bool immediately = false)
        {
            if(immediately == true)
            {
                BGMHandler.StopBGM();
            }
            else
            {
                BGMHandler.FadeOutBGM(0.5f);
            }
        }

        public void Play(int seId)
        {
            // Ids 1006 to 1008 inclusive carry the cheer control, so they start with the current
            // parameter. Any other id starts plainly.
            if(1006 <= seId && seId <= 1008)
            {
                SeHandler.Instance.Play(seId, cheerControlName, CurrentAisacParameter);
            }
            else
            {
                SeHandler.Instance.Play(seId);
            }
        }

        public void PlayWithAisac(int seId)
        {
            SeHandler.Instance.Play(seId, cheerControlName, CurrentAisacParameter);
        }

        public void Play(BaseballSceneAtBatData data)
        {
            // Stops the previous at-bat's cheer first, because currentSeId is about to be
            // overwritten and Stop could no longer reach it.
            this.Stop();

            // lastRunnerSe
            if(data.runnerActionInfoList.Count > 3 && data.runnerActionInfoList[3].RosterType != ConstBaseballCommon.RosterType.None)
                currentSeId = 1008;
            else
                currentSeId = 1007;

            // Both possible ids fall in the 1006 to 1008 range, so Play applies the stored cheer
            // parameter. 1008 is chosen only when the list has a fourth entry whose RosterType is
            // not None.
            this.Play(currentSeId);
            // Records which scene started this sound in the playback engine's shared persistent
            // data.
            BaseballPlaybackEngine.Instance.persistentData.PlayBgmCalledSceneId = data.SceneId;
        }

        public void Stop()
        {
            if(currentSeId >= 0)
            {
                SeHandler.Instance.Stop(currentSeId);
                currentSeId = -1;
            }
        }

        public void StopAll()
        {
            this.StopAmbient();
            // Stops the fixed cue ids and both game cue categories, but leaves currentSeId as it
            // is.
            SeHandler.Instance.Stop(1013);
            SeHandler.Instance.Stop(1007);
            SeHandler.Instance.Stop(1008);
            SeHandler.Instance.Stop(1028);
            SeHandler.Instance.Stop(SeID.CueCategory.Game);
            SeHandler.Instance.Stop(SeID.CueCategory.GameUmpire);
        }

        public void SetAisacParameter(int level, int num, int max)
        {
            // num/max is clamped to 0..1, then each pair of levels maps it into its own band:
            // levels 1–2 to 0–0.3, 3–4 to 0.35–0.65, 5–6 to 0.7–1.0, and any other level to 0.
            // Example: level 3, num 5, max 10 gives 0.5 * 0.3 + 0.35 = 0.5.
            float ratio = Mathf.Clamp( (float)num / (float)max , 0, 1);
            switch(level)
            {
                case 1:
                case 2:
                    ratio *= 0.3f;
                    break;
                case 3:
                case 4:
                    ratio = ratio * 0.3f + 0.35f;
                    break;
                case 5:
                case 6:
                    ratio = ratio * 0.3f + 0.7f;
                    break;
                default:
                    ratio = 0;
                    break;

            }
            // The value is only stored here. Sounds already playing keep their old value until
            // OverrideAisacParameter or a new Play.
            CurrentAisacParameter = ratio;
        }

        public void OverrideAisacParameter(float val)
        {
            CurrentAisacParameter = val;
            // Pushes the value to each of the three cheer cues that take the control.
            SeHandler.Instance.SetAisac( 1006, cheerControlName, CurrentAisacParameter );
            SeHandler.Instance.SetAisac( 1007, cheerControlName, CurrentAisacParameter );
            SeHandler.Instance.SetAisac( 1008, cheerControlName, CurrentAisacParameter );
        }
    }

    public class BaseballBreakingBallScriptableObject : ScriptableObject 
    {
        /// <summary>
        /// Lookups take the first entry with a matching ballType, so later duplicates are ignored.
        /// The list must not be null, since FirstOrDefault throws on a null source.
        /// </summary>
        public System.Collections.Generic.List<Data> innerData;

        public float minBallSpeedKm;
        public float maxBallSpeedKm;

        public float GetSpeedRatio(ConstBaseballCommon.BreakingBallType ballType)
        {
            var data = innerData.FirstOrDefault((obj) => obj.ballType == ballType);
            // Pitch types with no entry get a speed ratio of 1.
            return data != null ? data.speedRatio : 1f;
        }

        public float GetBlendRatio(ConstBaseballCommon.BreakingBallType ballType, int ability)
        {
            var data = innerData.FirstOrDefault((obj) => obj.ballType == ballType);
            if(data != null)
            {
                // Higher ability picks an earlier ratio: 850 and up gives ratio1, 650–849 gives
                // ratio2, 500–649 gives ratio3, and below 500 gives ratio4. For example, ability
                // 700 returns blendRatio2. A pitch type with no entry gives 0.5.
                if(ability >= 850)
                    return data.blendRatio1;
                if(ability >= 650)
                    return data.blendRatio2;
                if(ability >= 500)
                    return data.blendRatio3;
                return data.blendRatio4;
            }
            else return 0.5f;
        }

        /// <summary>
        /// Serializable so Unity can store these entries in the asset and show them in the
        /// inspector.
        /// </summary>
        [System.Serializable]
        public class Data
        {
            public ConstBaseballCommon.BreakingBallType ballType;

            public float speedRatio;

            public float blendRatio1;
            public float blendRatio2;
            public float blendRatio3;
            public float blendRatio4;
        }
    }
}
