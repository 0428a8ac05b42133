/*
 * Shows a top-bar panel while another player's town is being viewed, with a button that asks to go
 * back to the player's own town. Start subscribes the panel to the HomeTown cue stream. A
 * SelectFollowTownUser cue records whether the chosen town has an event. A later
 * ChangeHomeTownView cue uses that flag to show the event icon, so the selection cue must arrive
 * first for the icon to be right.
 */
using UnityEngine;

namespace Zentenix {
	public class FollowTownTopBarPanel : UIElement, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>
	{
		public GameObject Parent;
		public UIButtonCustom ReturnButton;
		public GameObject EventIcon;
		public UILabel FollowUserName;

		void Start() {
			EventDelegate.Add(ReturnButton.onClick, OnClick);
			occurrenceEvent = false;
			AddCueReceiver (Cue.Stream.HomeTown, this);
		}

		public void OnDestroy() {
            base.OnDestroy();
			RemoveCueReceiver (this);
		}

		void OnClick() {
			if (UIButton.current == ReturnButton) {
				SeHandler.Instance.Play(0);
				PostCue( new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.ReturnMyHomeTown));
			}
		}

		public void OnReceivedCue (HomeTownCue cue)
		{							
			// The dispatch table is built on the first cue and reused for every later one.
			if(callBackTableHT==null){
				callBackTableHT = new Cue.CallBackTable<HomeTownCue>(){
					{HomeTownCue.Id.ChangeHomeTownView, OnReceivedCue_ChangeHomeTownView},
				};
			}
			callBackTableHT.Execute(cue);
		}

		public void OnReceivedCue (HomeTownUICue cue)
		{
			if(callBackTableHTUI==null){
				callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>(){
					{HomeTownUICue.Id.SelectFollowTownUser, OnReceivedCue_SelectFollowTownUser},
				};
			}
				callBackTableHTUI.Execute(cue);
		}

		private void OnReceivedCue_ChangeHomeTownView(HomeTownCue cue){
			var isViewOtherTown = !HomeTownSceneWorker.IsHomeTownViewTypeOwn();
			NGUITools.SetActive(Parent, isViewOtherTown);
			// The icon shows only when both conditions hold; viewing the own town hides the panel
			// and icon whatever occurrenceEvent is.
			NGUITools.SetActive(EventIcon, isViewOtherTown && occurrenceEvent);
			if (isViewOtherTown == false)
				return;
			// The name label is filled only for another town, using the followed user's owner name
			// in the PLAYER_NAME slot.
			Open ();
			FollowUserName.text = MonoBehaviourSingleton<TextManager>.Instance.GetText (TextId.HOMETOWN_FOLLOW_TOWN_USER_NAME,new System.Collections.Generic.Dictionary<TextWildCard, string>{{TextWildCard.PLAYER_NAME, MonoBehaviourSingleton<ApplicationModel>.Instance.followUserInfo.ownerName}});
		}

		private void OnReceivedCue_SelectFollowTownUser(HomeTownUICue cue){
			// A direct cast, so a parameter of any other type throws InvalidCastException.
			var post = (HomeTownFriendListPanel.PostData)cue.parameter;
			occurrenceEvent = post.occurrenceEvent;
		}

		private Cue.CallBackTable<HomeTownCue> callBackTableHT;
		private Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;
		private bool occurrenceEvent;
	}
}
