/*
 * Cue for the BigCard stream whose id is an Id value; idName makes ToString print that enum name
 * instead of the number.
 */
using UnityEngine;

namespace Zentenix
{
    public class BigCardCue : Cue
    {
        public enum Id
        {
            /// <summary>
            /// アイテム詳細モーダルを閉じたいときに通知
            /// </summary>
            CloseAct,
            /// <summary>
            /// 演出済み画面からメインメニューに遷移する直前に通知
            /// </summary>
            DecideTransitionMenu
        }

        /// <summary>
        /// No sender is set here; chain Sender to add one.
        /// </summary>
        public BigCardCue(Category category, Id id) : base(Stream.BigCard, category, (int)id)
        {
        }

        protected override string idName
        {
            get
            {
                return ((Id)id).ToString();
            }
        }
    }
}
