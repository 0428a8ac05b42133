/*
 * Routes background-music calls to one of two handlers found in the scene. Requests for IDs that
 * BgmIDs marks as main go to the CriMainBgmHandler, and all other requests go to the first other
 * CriBgmHandler found. Both lookups are cached in static fields and searched again while the
 * cached value is null. Fade, restart, volume and stop calls reach both handlers.
 */
namespace Zentenix
{
   using UnityEngine;
   using System.Linq;

   public class BGMHandler : MonoBehaviour
   {
      private static CriBgmHandler instance;
      public static CriBgmHandler Instance
      {
         get
         {
            // Unity's overloaded == treats a destroyed handler as null, so the search runs again
            // after the cached handler is gone.
            if (instance == null)
            {
               CriBgmHandler[] handlers = FindObjectsOfType<CriBgmHandler>();
               if (!handlers.IsNullOrEmpty())
               {
                  // Excludes the main-theme handler, which is also a CriBgmHandler. Yields null
                  // when every handler found is a main one.
                  instance = handlers.FirstOrDefault(inst => !(inst is CriMainBgmHandler));
               }
            }
            return instance;
         }
      }

      private static CriBgmHandler mainBgmHandler;
      public static CriBgmHandler MainBgmHandler
      {
         get
         {
            if (mainBgmHandler == null)
            {
               mainBgmHandler = FindObjectOfType<CriMainBgmHandler>();
            }
            return mainBgmHandler;
         }
      }

      public static Coroutine DownloadAndPlayBgm(int bgmId)
      {
         if (BgmIDs.IsMainBgm(bgmId))
         {
            return MainBgmHandler.DownloadAndPlayBgm(bgmId);
         }
         return Instance.DownloadAndPlayBgm(bgmId);
      }

      /// <summary>
      /// delayTime defaults to 0.2 and is passed unchanged to whichever handler matches bgmId.
      /// </summary>
      public static Coroutine DownloadAndPlayBgmDelay(int bgmId, float delayTime = 0.2f)
      {
         if (BgmIDs.IsMainBgm(bgmId))
         {
            return MainBgmHandler.DownloadAndPlayBgmDelay(bgmId, delayTime);
         }
         return Instance.DownloadAndPlayBgmDelay(bgmId, delayTime);
      }

      public static Coroutine DownloadBgm(int bgmId)
      {
         if (BgmIDs.IsMainBgm(bgmId))
         {
            return MainBgmHandler.DownloadBgm(bgmId);
         }
         return Instance.DownloadBgm(bgmId);
      }

      /// <summary>
      /// Both handlers fade at the same speed, so the main theme and other music fade together.
      /// </summary>
      public static void FadeOutBGM(float fadeout_spd)
      {
         Instance.FadeOutBGM(fadeout_spd);
         MainBgmHandler.FadeOutBGM(fadeout_spd);
      }

      public static void StopBGM()
      {
         // Unity objects convert to bool, so a missing or destroyed handler is skipped here.
         if (Instance)
         {
            Instance.StopBGM();
         }
         if (MainBgmHandler)
         {
            MainBgmHandler.StopBGM();
         }
      }

      public static void RestartBGM()
      {
         // A negative CurrentId is read as nothing playing. It is sampled before RestartBGM, which
         // may change it.
         bool isPlaying = Instance.CurrentId >= 0;
         Instance.RestartBGM();
         // isPlayingの時だけdelay再生
         if (isPlaying)
         {
            MainBgmHandler.RestartBGMDelay(0.2f);
         }
         else
         {
            MainBgmHandler.RestartBGM();
         }
      }

      public static void UpdateVolume()
      {
         Instance.UpdateVolume();
         MainBgmHandler.UpdateVolume();
      }

      public static void ZeroVolume()
      {
         Instance.ZeroVolume();
         MainBgmHandler.ZeroVolume();
      }
   }
}
