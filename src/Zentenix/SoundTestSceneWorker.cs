/*
 * Runs a sound test screen. At start it fills the left list with BGM entries and the right list
 * with one sound-effect entry, storing each entry's table index in the item's CardId. When an item
 * changes, a handler here reads the current item's CardId and plays that BGM or effect through the
 * audio handler singletons. Buttons found by name fade, stop, pause or resume BGM, and keys stop
 * effects or add objects while the screen runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
    /// <summary>
    /// サウンドテストをシーンワーカーで動作させたもの
    /// </summary>
    public class SoundTestSceneWorker : SceneWorker
    {
        public GameObject ListItem;
        public UIScrollView LeftScrollView;
        public UIScrollView RightScrollView;
        public UILabel DetailLabel;
        public List<EventDelegate> onClick = new List<EventDelegate>();
        public UIScrollContent Content;

        public GameObject go;

        // Use this for initialization
        void Start()
        {
            // Only entries 1 and 2 of the BGM table get list items; index 0 is not listed.
            for (int i = 1; i <= 2; i++)
            {
                var parent = NGUITools.AddChild(LeftScrollView.gameObject, ListItem);
                var label = parent.GetComponentInChildren<UILabel>();
                label.text = BgmIDs.InfoTable[i].CueName;

                var playerSpecTestListItem = parent.GetComponent<PlayerSpecTestListItem>();
                playerSpecTestListItem.CardId = i;

                // EventDelegate.Set replaces any onChange handlers already present, so each item
                // calls only OnChangeLeft.
                EventDelegate.Set(playerSpecTestListItem.onChange, OnChangeLeft);
            }
            Content.SortBasedOnScrollMovement();
            LeftScrollView.ResetPosition();

            // The loop runs once and lists only sound-effect entry 0.
            for (int i = 0; i <= 0; i++)
            {
                var parent = NGUITools.AddChild(RightScrollView.gameObject, ListItem);
                var label = parent.GetComponentInChildren<UILabel>();
                label.text = SeID.CueInfoDict[i].cueName;

                var playerSpecTestListItem = parent.GetComponent<PlayerSpecTestListItem>();
                playerSpecTestListItem.CardId = i;

                EventDelegate.Set(playerSpecTestListItem.onChange, OnChangeRight);
            }

            Content.SortBasedOnScrollMovement();
            RightScrollView.ResetPosition();
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                SeHandler.Instance.Stop(0);
            }

            if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                // Each LeftShift press adds one more child built from go under the left list.
                NGUITools.AddChild(LeftScrollView.gameObject, go);
            }
        }

        public void OnChangeLeft()
        {
            // Relies on PlayerSpecTestListItem.Current being the item whose onChange fired. Its
            // CardId equals the table index assigned in Start.
            BGMHandler.Instance.DownloadAndPlayBgm(PlayerSpecTestListItem.Current.CardId);
        }

        public void OnChangeRight()
        {
            SeHandler.Instance.Play(PlayerSpecTestListItem.Current.CardId);
        }

        private void OnApplicationFocus(bool focusStatus)
        {
        }

        private void OnApplicationPause()
        {
        }

        public void OnButtonClick()
        {
            // Dispatches on the clicked button's GameObject name, so a renamed button in the scene
            // silently matches no case.
            switch (UIButton.current.name)
            {
                case "Button_FadeOut1":
                    BGMHandler.Instance.FadeOutBGM();
                break;
                
                
                case "Button_FadeOut2":
                    BGMHandler.Instance.FadeOutBGM(3f);
                break;
                
                
                case "Button_Stop":
                    BGMHandler.Instance.StopBGM();
                break;
                
                
                case "Button_SeStop":
                    SeHandler.Instance.Stop(0);
                break;
            }
        }

        public void OnMusicPause()
        {
            BGMHandler.Instance.PauseBGM();
        }

        public void OnMusicResume()
        {
            BGMHandler.Instance.ResumeBGM();
        }
    }
}
