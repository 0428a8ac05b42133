/*
 * Shows the player's own ID and turns the typed text into a uint ID, which it posts as a Serach
 * FriendCue for FriendSceneWorker to look up.
 */
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using System;

namespace Zentenix
{
	public class FriendSearchInput : UIElement
	{
		public UILabel myID;
        public UIButton searchButton;
        public UIButton searchBackButton;

		public UIInput inputID;

		public FriendSearchResult friendSearchResult;

		void Start()
		{
            EventDelegate.Add(this.searchButton.onClick, () => { OnClickSearch(); });
            EventDelegate.Add(this.searchBackButton.onClick, () =>
            {
                SeHandler.Play(SystemSeID.Cancel);
            });
		}

        public override void OnDestroy()
        {
            this.myID = null;
            this.searchButton = null;
            this.searchBackButton = null;
            this.inputID = null;
            this.friendSearchResult = null;
            base.OnDestroy();
        }

		public void Setup(uint team_info_id)
		{
			// Pads to ten digits, so 12345 shows as 0000012345, then clears the typed text and
			// re-enables the input's collider if it has one.
			myID.text = team_info_id.ToString().PadLeft(10, '0');
			this.inputID.value = string.Empty;
            var collider = this.inputID.gameObject.GetComponent<BoxCollider>();
            if (collider)
            {
                collider.enabled = true;
            }
		}

		/// <summary>
		/// Empty text searches for 0. Text above UInt32.MaxValue is clamped, so 5000000000 becomes
		/// 4294967295. Text that is not a non-negative whole number makes Convert throw before any
		/// cue is posted.
		/// </summary>
		private void OnClickSearch()
		{
            SeHandler.Play(SystemSeID.Click);
			uint id = 0;
			if (this.inputID.value.Length >= 1)
			{

				if (UInt32.MaxValue < Convert.ToUInt64(this.inputID.value))
				{
					id = UInt32.MaxValue;
				}
				else
				{
					id = Convert.ToUInt32(this.inputID.value);
				}

			}
			PostCue(new FriendCue(Cue.Category.UI, FriendCue.Id.Serach).With(id));
		}

	}
}
