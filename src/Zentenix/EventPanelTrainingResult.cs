/*
 * Shows a training result: the score as text, a rank sprite, and either the fielder or the pitcher
 * object, as chosen by the Receiver passed to Action.
 */
namespace Zentenix {
	using System;
	using UnityEngine;
	public class EventPanelTrainingResult : EventPanel {
		public UILabel scoreLabel;
		public UISprite rankIcon;
		public GameObject fielderObj;
		public GameObject pitcherObj;

		public EventPanelTrainingResult() {
		}
		public override void Action (object obj)
		{
			base.Action (obj);
			// A null obj returns early and leaves the panel unchanged; an object of any other type
			// makes the cast throw.
			Receiver info = (Receiver) obj;
			if (info == null) {
				return;
			}
			scoreLabel.text = info.score.ToString ();
			// Type 1 shows the fielder object, and any other value shows the pitcher object.
			if (info.type == 1) {
				fielderObj.SetActive (true);
				pitcherObj.SetActive (false);
			} else {
				fielderObj.SetActive (false);
				pitcherObj.SetActive (true);
			}
			rankIcon.spriteName = info.spriteName;
		}


		public class Receiver {
			public int score;
			public int type;
			public string spriteName;
		}

	}
}
