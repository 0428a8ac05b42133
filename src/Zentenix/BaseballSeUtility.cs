/*
 * Gathers static helpers for match sound effects: PlayVoice plays umpire voice ids through
 * SeHandler under the Umpire control name, and PlayWithAisac passes any id to the BGM controller
 * of BaseballPlaybackEngine.
 */
using UnityEngine;

namespace Zentenix
{
    /*-------------------------------------*/
    /// <summary>
    /// 試合で使うSE(アンパイアボイス等)のとりまとめ.
    /// </summary>
    /*-------------------------------------*/
    public class BaseballSeUtility
    {
        public static float umpireVoiceValue = -0.1f;

        private static readonly string umpireControlName = "Umpire";

        public static void PlayVoice(int seId, float value)
        {
            // Ids outside 2000 to 2012 inclusive are logged as errors and not played.
            if (seId < 2000 || 2012 < seId)
            {
                Debug.LogError(string.Format("{0} is not umpire voice.", seId));
                return;
            }
            SeHandler.Instance.Play(seId, umpireControlName, value);
        }

        public static void PlayWithAisac(int seId)
        {
            BaseballPlaybackEngine.Instance.bgmController.PlayWithAisac(seId);
        }
    }
}
