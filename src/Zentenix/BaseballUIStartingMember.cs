/*
 * Fills the two starting-lineup panels when a StartingMember message arrives. Slot 1 of objects
 * gets the visitor team and slot 0 the home team. Each panel receives the team name, the manager's
 * last name followed by the first name, the logo material, one label per batting slot plus the
 * starting pitcher, and the team's UI colour on its window sprites. A sound effect plays after
 * both panels are filled. Manager ids are read from UIBaseballHelper.sceneInfo and stay 0 when it
 * is null.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;

namespace Zentenix
{
	public class BaseballUIStartingMember : BaseballUIMonoBehavior
	{
		[SerializeField]
		private teamObjects[] objects;

		[System.Serializable]
		public class teamObjects
		{
			[SerializeField]
			public UILabel teamName;
			[SerializeField]
			public UILabel teamManager;
			[SerializeField]
			public UITexture teamLogo;
			[SerializeField]
			public UISprite[] windowColor;
	        [SerializeField]
	        public UILabel[] playerName;
			[SerializeField]
			public UILabel[] playerOrder;
		}


		protected override void OnStart()
		{
			messageResponse.Add( BaseballEventMessage.MessageType.StartingMember, this.ResponseStartingMemberBegin );
		}

		private void ResponseStartingMemberBegin( BaseballEventMessage message )
		{
			var data = message.data as BaseballSceneData;
	        UIBaseballHelper.SceneInfo sceneInfo = UIBaseballHelper.sceneInfo;

			int visitorManagerId = 0;
			int homeManagerId = 0;
			List<int> visitorColor = new List<int>();
			List<int> homeColor = new List<int>();

	        if( sceneInfo != null )
	        {
	            visitorManagerId = sceneInfo.param.data.visitorManagerId;
	            homeManagerId = sceneInfo.param.data.homeManagerId;
	            visitorColor = sceneInfo.param.data.visitorTraining;
	            homeColor = sceneInfo.param.data.homeTraining;
	        }

			SetTeamData( visitorManagerId, visitorColor, data.visitorTeamColor, data.GetTeamData( ConstBaseballCommon.TeamSide.Visitor ), 1, BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData );
			SetTeamData( homeManagerId, homeColor, data.homeTeamColor, data.GetTeamData( ConstBaseballCommon.TeamSide.Home ), 0, BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData );
			BaseballSeUtility.PlayWithAisac( ConstPlaybackEngineSE.ID.st_startmenber  );
		}

		private void SetTeamData(int managerId, List<int> training, List<int> teamColor, BaseballSceneTeamData data, int index, BaseballTeamAppearanceData appearanceData )
		{
			objects[index].teamName.text = data.getTeamName();
	        global::ManagerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec( managerId );
	        objects[index].teamManager.text = spec.LastName + spec.FirstName;
			objects[index].teamLogo.material = appearanceData.TeamLogoMaterial;

			int battingCount = 0;
			foreach( UILabel label in objects[index].playerName )
			{
	            // The last label is reserved for the starting pitcher. For example, with 10
	            // labels, labels 0 to 8 show batting order 1 to 9 and label 9 shows the Sp roster
	            // player. playerOrder must have at least as many entries as playerName.
	            if( battingCount >= objects[index].playerName.Length - 1 )
				{
					label.text = data.getRosterPlayer( ConstBaseballCommon.RosterType.Sp ).PersonalInfo.getFullName();
					objects[ index ].playerOrder[ battingCount ].text = MonoBehaviourSingleton<TextManager>.Instance.GetPositionShortName( ConstBaseballCommon.RosterType.Sp );
				}
				else
				{
					// The batting slot maps to a roster index. The same index, cast to RosterType,
					// names the fielding position. A null player leaves both labels unchanged.
					int indexRoster = data.BattingOrderToRosterIndex[ battingCount ];
					BaseballScenePlayerData playerData = data.PlayerData[ indexRoster ];
					if( playerData != null )
					{
						label.text = playerData.getName();
						objects[ index ].playerOrder[ battingCount ].text = MonoBehaviourSingleton<TextManager>.Instance.GetPositionShortName( (ConstBaseballCommon.RosterType)indexRoster );
					}
				}
				battingCount++;
			}

	        Color ColorImageKeyColor = appearanceData.UITeamColor;
			foreach( UISprite sprite in objects[index].windowColor )
			{
	            // Only RGB comes from the team colour, so each sprite keeps its own alpha.
	            sprite.color = new Color( ColorImageKeyColor.r, ColorImageKeyColor.g, ColorImageKeyColor.b, sprite.color.a );
			}
		}
	}
}
