/*
 * Fills a result panel for one team of the team-conquest event. SetResult sets the caption from
 * the receiver's Finished flag, then looks up that team's spec and shows its name and logo. It
 * sizes the name background to the label.
 */
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// プロ野球チーム制覇イベントリザルト
	/// </summary>
	public class NPBTeamMatchResult : MonoBehaviourExtends
	{

		/// <summary>
		/// UIコンポーネント
		/// </summary>
        public UILabel CaptionLabel;
		public UILabel TeamNameLabel;
		public UILabel TeamSideLabel;
        public UISprite TeamNameBG;
		public UISprite TeamLogoTexture;

		/// <summary>
		/// ゲーム画面データ
		/// </summary>
		public class NPBGameSceneReceiver
		{
            public int TeamNumber;
			public int SceneType;
			public long GameId;
		}


		//-----------------------------------------------------------
		// MonoBehaviourメソッド
		//-----------------------------------------------------------

		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
		}


		//-----------------------------------------------------------
		// 関数
		//-----------------------------------------------------------

		/// <summary>
		/// リザルト設定
		/// </summary>
		public void SetResult(ExciteMatchResultPanel.NPBResultReceiver receiver)
		{
            // Finished true shows the settled-win text; false shows the not-yet text. The caption
            // is set before the spec lookup, so it changes even when the lookup fails.
            if (true == receiver.Finished)
            {
                CaptionLabel.text = GetText(TextId.EXCITE_WINNING_SETTLED);
            }
            else
            {
                CaptionLabel.text = GetText(TextId.EXCITE_YET_GAME);
            }

            ExciteMatchNpcTeamSpec npcTeamSpec = ApplicationModel.Instance.GetExciteMatchNpcTeamSpecList(receiver.TeamNumber);
			if (npcTeamSpec == null)
			{
				// If no spec is found, the name, logo and background keep their previous values.
				return;
			}

            TeamNameLabel.text = npcTeamSpec.TeamName;
			// The sprite name is cleared before the logo manager assigns the team logo.
			TeamLogoTexture.spriteName = " ";
			// Team numbers start at 1 and TeamNo values start at 0, so team 3 maps to TeamNo value
			// 2.
			TeamLogoManager.Instance.SetNpbTeamLogoWidget(TeamLogoTexture, (Define.Player.TeamNo)(receiver.TeamNumber - 1));
			// The background is 160 wider than the label, so a 200-wide label gives a 360-wide
			// background.
			TeamNameBG.width = TeamNameLabel.width + 160;
		}

	}
}
