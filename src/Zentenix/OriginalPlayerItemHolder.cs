/*
 * Holds inspector-assigned references for the original player screens. These are panels, lists of
 * confirmation, drumroll and caution windows, and the objects that drive opening and closing
 * animations. It also holds sprite stockers, an atlas, scene data and the main camera. It has no
 * behaviour of its own; other code reads these fields to reach the scene's objects.
 */
using UnityEngine;
using System.Collections.Generic;

using Zentenix.Define.Player;

namespace Zentenix
{
	[System.Serializable]
	public class OriginalPlayerItemHolder : MonoBehaviour
	{
		public GameObject panelOriginalPlayer;
		public GameObject panelOriginalPlayerTop;
		public GameObject panelOriginalPlayerCandidatesList;
		public GameObject panelOriginalPlayerLog;
		public GameObject panelProfile;
		public GameObject panelSelectPlayerImage;
		public GameObject panelTraining;
		/// <summary>
		/// These lists are indexed by whatever code reads them, so their order in the inspector
		/// matters to that code.
		/// </summary>
		public List<GameObject> panelConfirmations;
		public List<GameObject> panelDrumrollWindows;
		public List<GameObject> panelCautionWindows;
		public GameObject panelPackOpen;

		/// <summary>
		/// Objects that trigger transitions into each state or panel.
		/// </summary>
		public GameObject animationOpening;
		public GameObject animationBringUp;
		public GameObject animationPlayerList;
		public GameObject animationPlayerLog;
		public GameObject animationBackToMain;
		public GameObject animationTraining;
		public GameObject animationProfile;
		public GameObject animationFire;
		public GameObject animationRecover;
		public GameObject animationDebut;
		public GameObject animationSettingBringUp;
		public GameObject animationDrumroll1;
		public GameObject animationDrumroll2;
		public GameObject animationSelectPalyerImage;
		public GameObject animationCaution1;
		public GameObject animationPackOpen;

		/// <summary>
		/// Objects that trigger transitions out of dialogs, or confirm actions within them.
		/// </summary>
		public GameObject animationConfirm1Close;
		public GameObject animationConfirm1StartDevelopment;
		public GameObject animationConfirm1ProDebut;
		public GameObject animationTrainingClose;
		public GameObject animationProfileClose;
		public GameObject animationConfirm2Close;
		public GameObject animationConfirm3Close;
		public GameObject animationConfirm4Close;
		public GameObject animationSelectPlayerImageClose;
		public GameObject animationTicketConfirmClose;
		public GameObject animationDrumroll1Close;
		public GameObject animationDrumroll2Close;
		public GameObject animationCautionClose;
		public GameObject animationCautionUseTicket;

		public GameObject elementBG;
		public GameObject elementSideBar;

		public Prefabs prefabs;
		public UIAtlas atlasOriginalPlayer;
		public OriginalPlayerSceneData sceneData;
		public Camera MainCamera;

		/// <summary>
		/// Groups the sprite stockers, card defines and card prefab so they appear as one
		/// serialized block in the inspector.
		/// </summary>
		[System.Serializable]
		public class Prefabs
		{
			public SpriteStocker paramStocker;
			public CardDefines cardDefines;
			public SpriteStocker originalPlayerImageStocker;
			public SpriteStocker iconStocker;
			public SpriteStocker cardImageStocker;
			public GameObject BigCard;
		}
	}
}
