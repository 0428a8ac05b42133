/*
 * Shows one past-player row. SetData fills the term, season and extension labels and the mini
 * card, stores the data, and only then hooks the frame button. A click on that button hands this
 * row's GameObject to OnClickAction, and OnDestroy unhooks the handler. A mini-card double-click
 * posts a big-card cue built from the stored record.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using System.Collections;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
    public class OldPlayerListDrawer : MonoBehaviourExtends
    {
        /// <summary>
        /// Assigned by the list owner; it receives the GameObject of the row that was clicked.
        /// </summary>
        public Action<GameObject> OnClickAction;

        [Serializable]
        public class UIElements
        {
            public MiniCardDrawer minicard;
            public UILabel labelTerm;
            public UILabel labelExtension;
            public UILabel labelSeason;
            public UIButton buttonFrame;
        }

        public UIElements ui;

        private OldPlayerListDrawerData _data;
        public OldPlayerListDrawerData data { get { return _data; } }

        public override void Awake() {
            base.Awake();
        }

        // Use this for initialization
        void Start () {
        }

        void OnDestroy()
        {
            EventDelegate.Remove(ui.buttonFrame.onClick, OnClickThis);
        }

        private void OnClickThis()
        {
            OnClickAction(gameObject);
        }

        public void OnMiniCardDoubleClick()
        {
            // The cue carries an OriginalPlayerInfoEx, so the stored playerInfo is wrapped in a
            // new one with null as its second argument.
            this.PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.ShowBigCard).With(new OriginalPlayerInfoEx(_data.ropInfo.playerInfo, null)));
        }

        public IEnumerator SetData( OldPlayerListDrawerData data, OriginalPlayerItemHolder itemHolder )
        {
            ui.labelTerm.text = data.GetTermString();
            // The extension label is visible only when contractFlag is above zero; zero or a
            // negative value hides it.
            ui.labelExtension.enabled = data.ropInfo.contractFlag > 0;
            ui.labelSeason.text = data.GetSeasonString();
            ui.minicard.SetOriginalPlayerInfo( data.ropInfo.playerInfo, itemHolder.atlasOriginalPlayer );
            _data = data;

            // ボタンのクリックを反応させるのはここ!
            EventDelegate.Add(ui.buttonFrame.onClick, OnClickThis);

            yield return new WaitForEndOfFrame();
        }
    }
}
