/*
 * Shows a fan club caution window when a CautionPanelOpen cue arrives on the FanClub stream,
 * picking which panel to show from the error type the cue carries. The handler hides every panel,
 * turns on the one that matches the error, and fills the level label only for the Level error. It
 * then opens the window after a short delay through a coroutine. The return button does not close
 * the window itself; it posts a FanClubPanelEnd cue.
 */
using System.Collections;

namespace Zentenix
{
	public class FanClubCautionWindow : UIElement,ICueReceiverBase, ICueReceiver<FanClubCue>
	{
		public  UnityEngine.GameObject[]  panels;//ハットリくん置き場
		public UILabel        lvLabel;//レベル表記
		/// <summary>
		/// Built on the first cue rather than at field setup, and reused for every later cue.
		/// </summary>
		private Cue.CallBackTable<FanClubCue> callBackTable = null;

		void Start()
		{
			AddCueReceiver( Cue.Stream.FanClub, this );
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver( this );
			base.OnDestroy();
		}

		public void OnReceivedCue( FanClubCue cue )
		{
			//ファンクラブのキュー受け取り
			if(callBackTable == null){
				callBackTable = new Cue.CallBackTable<FanClubCue>(){
					{ FanClubCue.Id.CautionPanelOpen , OnReceivedCue_CautionPanelOpen  },
				};
			}
			callBackTable.Execute( cue );
		}

		/// <summary>
		/// デフォルト.
		/// </summary>
		private void OnReceivedCue_CautionPanelOpen(FanClubCue cue)
		{
			// The cue parameter is cast directly, so a cue with this id must carry an ErrorType.
			FanClubCue.ErrorType _error = (FanClubCue.ErrorType)cue.parameter;
			//大体の処理を済ませる
			foreach(var item in panels){
				item.SetActive(false);
			}
			//パネル全消し完了


			if(_error == FanClubCue.ErrorType.Level) {
				// Panel slots follow the checks below: Level uses 0, Match 1, Execute 2, Cancel 3
				// and UnconfirmedGame 4. Any other error leaves every panel hidden, but the window
				// still opens.
				panels[0].SetActive(true);
				int _lv =  MonoBehaviourSingleton<ApplicationModel>.Instance.GetBallClubBuildingUsableLevel(7);
				// The wildcard is set before the texts are fetched, so the usable-level text can
				// take this value.
				SetWildCard(TextWildCard.ReachLevel, _lv.ToString());
				lvLabel.text = GetText(TextId.COMM_FANCLUB_BUILDING_YET)+"\n"+GetText(TextId.HOMETOWN_FACILITY_USABLE_LEVEL);
			}
			if(_error == FanClubCue.ErrorType.Match){
				panels[1].SetActive(true);
			}
			if(_error == FanClubCue.ErrorType.Execute){
				panels[2].SetActive(true);
			}
			if(_error == FanClubCue.ErrorType.Cancel){
				panels[3].SetActive(true);
			}
			if(_error == FanClubCue.ErrorType.UnconfirmedGame){
				panels[4].SetActive(true);
			}
			StartCoroutine( WindowOpen() );

		}

		private IEnumerator WindowOpen()
		{
			// The window opens 0.2 seconds after the panels are set.
			yield return new UnityEngine.WaitForSeconds( (float)0.2 );
			SeHandler.Instance.Play(2);
			Open( null );
		}

		public void OnClickReturnButton()
		{
			SeHandler.Instance.Play(0);
			//リターンキュー
			PostCue( new FanClubCue( Cue.Category.UI, FanClubCue.Id.FanClubPanelEnd ) );
		}
	}
}
