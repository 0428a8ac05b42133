using System.Collections;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Original;

namespace Zentenix
{
	/// <summary>
	/// Original training param all upper.
	/// </summary>
	public class OriginalTrainingParamAllUpperDialog : UIElement
	{
		public UIButtonCustom DebutButton;
		public GameObject DebutConfirmationPanel;
		public GameObject DebutUpperErrorDialog;//The active player can not be debut

		// player info
		private OriginalPlayerDevelopmentInfo playerInfo;

		void Start()
		{
			// set event delegate
			EventDelegate.Add (DebutButton.onClick, OnDebut);

			// allow input
			Basic.AllowInput = true;
		}

		IEnumerator PanelClose(GameObject obj)
		{
			// disappear animation
			yield return StartCoroutine (CoActionTween (obj, null));

			// close dialog
			NGUITools.SetActive (this.gameObject, false);

			yield return new WaitForEndOfFrame ();
		}

		/// <summary>
		/// On debut.
		/// </summary>
		void OnDebut()
		{
			// find original scene worker
			OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker> ();
			// Without the worker no dialog opens and this one stays visible, but the click sound
			// still plays.
			if (worker != null)
			{
				// The debut is refused when one more player would exceed ActivePlayerHaveMax; with
				// a limit of 5 and 5 active, 6 > 5 fails.
				int nowActive=worker.GetActiveOriginalPlayerNum ();

				//Verify that the current active number can continue debut
				if (nowActive+1 > OriginalDefines.ActivePlayerHaveMax )
				{
					//Open a notification box telling that debut is not possible
					DebutUpperErrorDialog.SetActive (true);
					// SetActive comes first so the dialog's components are active before its
					// parameters are set.
					DebutUpperErrorDialog.GetComponent<OriginalDebutUpperErrorDialog> ().SetParameter ();
					UIPlayTween tween = DebutButton.GetComponent<UIPlayTween> ();
					// The button's tween is retargeted to whichever dialog opened, so the same
					// button drives either the error or the confirmation animation.
					tween.tweenTarget = DebutUpperErrorDialog;
				}
				else
				{
					//Open the first confirmation button prompt box 
					DebutConfirmationPanel.SetActive (true);
					DebutConfirmationPanel.GetComponent<OriginalDebutDialog> ().SetParameter(playerInfo) ;
					UIPlayTween tween = DebutButton.GetComponent<UIPlayTween> ();
					tween.tweenTarget = DebutConfirmationPanel;
				}

				// start coroutine
				StartCoroutine (PanelClose (DebutButton.gameObject));
			}
			
			// play click se
			SeHandler.Instance.Play (SystemSeID.Click);
		}

		/// <summary>
		/// Sets the parameter.
		/// </summary>
		/// <param name="player">Player.</param>
		public void SetParameter(OriginalPlayerDevelopmentInfo player)
		{
			// Must be called before OnDebut, since the confirmation dialog receives this value.
			playerInfo = player;
		}
	}
}
