/*
 * List row for contract extension that shows either a player or a manager mini card and reports
 * its button clicks through the static OnReturn callback.
 */
using UnityEngine;
using System;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;


namespace Zentenix 
{
	public class ExtendContractTargetListItem : MonoBehaviourExtends 
	{
		public PlayerInfo Info { get; private set; }
		public ManagerCard mInfo { get; private set; }
		public MiniCardDrawer MiniCard;
		public MiniCardDrawer MiniManagerCard;
		public UILabel ExtendedPeriodLabel;
		public UIButton ReturnButton;
		
		/// <summary>
		/// Static, so one assignment serves every row; the clicked row is passed in so the handler
		/// can read Info or mInfo.
		/// </summary>
		public static  Action< ExtendContractTargetListItem > OnReturn = null;

		//---------------------------------------------------------------------------------
		void Start () 
		{
			
		}

		void Update () 
		{
			
		}

		//---------------------------------------------------------------------------------
		public void OnButtonClick()
		{
			// The sound plays even when no OnReturn handler is set.
			if( OnReturn != null )
			{
				OnReturn( this );
			}
			SeHandler.Instance.Play( 0 );
		}
		//---------------------------------------------------------------------------------
		public void Setup(PlayerInfo info)
		{
			MiniManagerCard.gameObject.SetActive( false );
			Info = info;
			MiniCard.SetPlayerInfo( info );
			// Shows remaining plus 20; for example, remaining 10 displays 30. The manager card is
			// hidden so only the player card shows.
			ExtendedPeriodLabel.text = (info.remaining + 20).ToString();
			EventDelegate.Add(this.ReturnButton.onClick,   OnButtonClick );
		}

		public void SetupManager( ManagerCard info )
		{
			MiniCard.gameObject.SetActive( false );
			mInfo = info;
			MiniManagerCard.SetManagerInfo( info, false );
			// Same as Setup, but reads remaining from info.info, hides the player card and leaves
			// Info unset.
			ExtendedPeriodLabel.text = (info.info.remaining + 20).ToString();
			EventDelegate.Add(this.ReturnButton.onClick, OnButtonClick );
		}
	}
} 
