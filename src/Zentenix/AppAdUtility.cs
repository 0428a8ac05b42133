/*
 * Forwards game milestones to FoxPlugin as LTV or event tracking calls. Each method casts its enum
 * value to an int and uses it as an index into the matching list, so list order must follow enum
 * order. An enum value with no list entry is ignored without any send or log.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
    public class AppAdUtility
    {
        public enum Ltv
        {
            EndTutorial = 0,
            PurchaseTsukutama,
        }

        public enum Event
        {
            EndTutorial = 0,
            Login,
        }

        public enum EventPurchase
        {
            PurchaseTsukutama = 0,
        }

        /// <summary>
        /// LTV identifiers indexed by Ltv value; a negative entry makes SendLtv log a skip message
        /// instead of sending.
        /// </summary>
        private static readonly List<int> ltvList = new List<int>() {
            7520, // EndTutorial
            7519  // PurchaseTsukutama
        };
        
        /// <summary>
        /// Event names indexed by Event value and sent as written, so changing a string changes
        /// what is reported.
        /// </summary>
        public static readonly List<string> eventList = new List<string>() {
            "EndTurtorial", // EndTutorial
            "Login",        // Login
        };

        public static readonly List<string> eventPurchaseList = new List<string>() {
            "PurchaseTsukutama", // PurchaseTsukutama
        };

        public static void SendLtv(Ltv l) {
            var no = (int)l;
            if (0 <= no && no < AppAdUtility.ltvList.Count) {
                if (AppAdUtility.ltvList[no] >= 0) {
                    FoxPlugin.sendLtv(AppAdUtility.ltvList[no]);
                }
                else {
                    Debug.Log("FOX-SDK sendLtv skipped.");
                }
            }
        }
        
        /// <summary>
        /// Converts price to a string for the "_price" parameter, so 120 is sent as "120".
        /// </summary>
        public static void SendLtv(Ltv l, int price) {
            Debug.Log("FOX-SDK price is " + price);
            var no = (int)l;
            if (0 <= no && no < AppAdUtility.ltvList.Count) {
                if (AppAdUtility.ltvList[no] >= 0) {
                    // パラメータを設定してからLTV計測
                    FoxPlugin.addParameter("_price", "" + price);
                    FoxPlugin.sendLtv(AppAdUtility.ltvList[no]);
                }
                else {
                    Debug.Log("FOX-SDK sendLtv skipped.");
                }
            }
        }

        public static void SendEvent(Event e) {
            var no = (int)e;
            if (0 <= no && no < AppAdUtility.eventList.Count) {
                FoxPlugin.sendEvent(AppAdUtility.eventList[no]);
            }
        }

        public static void SendEventPurchase(EventPurchase e, int price) {
            var no = (int)e;
            if (0 <= no && no < AppAdUtility.eventPurchaseList.Count) {
                // Only the event name and price carry data; the other arguments are null or empty.
                FoxPlugin.sendEventPurchase(AppAdUtility.eventPurchaseList[no], null, null, null, null, string.Empty, price);
            }
        }
    }
}
