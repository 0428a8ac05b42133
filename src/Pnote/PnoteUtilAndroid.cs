using UnityEngine;

namespace Pnote
{
    /// <summary>
    /// Pnote Unity Util For Andoid
    /// </summary>
    public static class PnoteUtilAndroid
    {
        /// <summary>
        /// Pnote service class of the package name.
        /// </summary>
        private const string PnoteServiceClass = "com.dorbetor.unity.android.tools.fcm.pnote.PnoteService";
        /// <summary>
        /// The name of the method for getting the Pnote MID.
        /// </summary>
        private const string GetPnoteMIDFuncName = "getPnoteMID";
        /// <summary>
        /// The name of the method to clear the request parameters Pnote.
        /// </summary>
        private const string ClearPnoteParamsFuncName = "clearPnoteParams";

        /// <summary>
        /// Instance of class that supports Android plug-ins
        /// </summary>
        private static AndroidJavaObject PnoteAndroid;

        /// <summary>
        /// Runs on first use and needs PnoteUnity.Instance to exist. If construction fails,
        /// PnoteAndroid stays null and TryGetPnoteMID returns false.
        /// </summary>
        static PnoteUtilAndroid()
        {
            try
            {
                PnoteAndroid = new AndroidJavaObject(PnoteServiceClass);
                PnoteUnity.Instance.Log("PnoteUtilAndroid initialized.");
            }
            catch (AndroidJavaException ajex)
            {
                PnoteUnity.Instance.LogError("PnoteUtilAndroid initialize error.");
                CatchAndroidJavaException(ajex);
            }
        }



        /// <summary>
        /// Pnote MIDの取得
        /// </summary>
        /// <param name="mid">Pnote MID</param>
        /// <returns></returns>
        public static bool TryGetPnoteMID(out string mid)
        {
            mid = string.Empty;
            try
            {
                if (PnoteAndroid != null)
                {
                    // The clear call is made only after a non-empty MID has been read. A null or
                    // empty MID returns false and clears nothing.
                    mid = PnoteAndroid.CallStatic<string>(GetPnoteMIDFuncName);

                    if(!string.IsNullOrEmpty(mid))
                    { 
                        PnoteAndroid.CallStatic(ClearPnoteParamsFuncName);
                    return true;
                }
            }
            }
            catch (AndroidJavaException ajex)
            {
                PnoteUnity.Instance.LogError("TryGetPnoteMID error.");
                CatchAndroidJavaException(ajex);
            }
            return false;
        }

        /// <summary>
        /// 例外をキャッチすると、ここに流れてくる
        /// </summary>
        /// <param name="ajex"></param>
        private static void CatchAndroidJavaException(AndroidJavaException ajex)
        {
            PnoteUnity.Instance.LogError("CatchAndroidJavaException: " + ajex);
        }
    }
}
