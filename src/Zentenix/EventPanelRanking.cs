/*
 * Shows the team's ranking on an event panel: a start or final caption chosen by check, the rank,
 * and below first place the gap to the rank above.
 */
using UnityEngine;
using System;

namespace Zentenix
{
	public class EventPanelRanking : EventPanel
	{
		public UILabel teamName;
		public UILabel rankLabel;
		public UILabel gapCaptionLabel;
		public UILabel gapLabel;

		public GameObject startLabel;
		public GameObject finalLabel;

		public class Receiver
		{
			public int check;
			public int rank;
			public double behind;
		}
			
		void Start () {

		}

		void Update () {

		}

		public override void Action(System.Object obj)
		{
			base.Action(obj);

			EventPanelRanking.Receiver receiver = (EventPanelRanking.Receiver)obj;
			if( receiver == null )
				return;

			int rank = receiver.rank;
			double item = receiver.behind;
			
			// 初期化
			NGUITools.SetActive( startLabel, false );
			NGUITools.SetActive( finalLabel, false );

			teamName.text = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName;

			// Check 0 shows the start caption and 1 the final one; any other value returns with
			// both hidden and the rank labels unchanged.
			if (receiver.check == 0){
				NGUITools.SetActive(startLabel,true);
			}else if (receiver.check == 1){
				NGUITools.SetActive(finalLabel,true);
			}else{
				return;
			}
			rankLabel.text = rank.ToString() + "位";

			// For rank 3 the caption starts with 2 and gapLabel shows behind as text; rank 1 hides
			// both.
			if (rank != 1){
				gapCaptionLabel.text = (rank-1).ToString()+ "位との差";
				NGUITools.SetActive(gapCaptionLabel.gameObject,true);
				NGUITools.SetActive(gapLabel.gameObject,true);

				gapLabel.text = item.ToString();
	        }else{
				NGUITools.SetActive(gapCaptionLabel.gameObject,false);
				NGUITools.SetActive(gapLabel.gameObject,false);
			}
		}
	}
}
