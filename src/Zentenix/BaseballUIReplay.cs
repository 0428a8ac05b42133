/*
 * Plays the replay banner. On a ReplayFade message it shows its children in the colours and logo
 * of the current at-bat's TeamSide and draws the inning as one or two digit sprites. It plays
 * tween group 0 with a sound effect, and after 3 seconds it plays tween group 1, hiding the
 * children one second later. While the banner opens it holds a wait handle from the playback
 * engine's wait manager, and a new message disposes any handle still held before restarting.
 */
using UnityEngine;
using System.Collections;
using Zentenix.Baseball;
using System.Collections.Generic;

namespace Zentenix
{
/// <summary>
/// リプレイ画面を管理する
/// </summary>
    public class BaseballUIReplay : BaseballUIMonoBehavior
    {
        [SerializeField]
        private UISprite[] overlayImage;
        [SerializeField]
        private UITexture[] logoImage;
        [SerializeField]
        private GameObject numberObj;
        [SerializeField]
        private GameObject numberDoubleObj;
        [SerializeField]
        private UISprite numberImage;
        [SerializeField]
        private UISprite[] numberDoubleImage;

        private UIPlayTween tween = null;
        private System.IDisposable replayHandle = null;

        //--------------------------------------------------------------------------------
        // 開始処理
        //--------------------------------------------------------------------------------
        protected override void OnStart()
        {
            // The UIPlayTween on this object drives both the opening and closing animations by
            // switching tweenGroup.
            tween = GetComponent<UIPlayTween>();

            messageResponse.Add(BaseballEventMessage.MessageType.ReplayFade, ResponseReplayFade);

            // Children stay hidden until the first replay message.
            SetChildActive(this.gameObject, false);
        }

        //--------------------------------------------------------------------------------
        // 開き返信(開く)
        //--------------------------------------------------------------------------------
        void ResponseReplayFade(BaseballEventMessage message)
        {
            StopAllCoroutines();
            // A stopped coroutine leaves its handle held, so it is disposed here before the new
            // banner starts.
            if (replayHandle != null)
            {
                replayHandle.Dispose();
                replayHandle = null;
            }
            StartCoroutine(CoResponseReplayFade(message));
        }

        private IEnumerator CoResponseReplayFade(BaseballEventMessage message)
        {
            using (replayHandle = BaseballPlaybackEngine.Instance.waitManager.GetHandle("Open Replay UI"))
            {
                SetChildActive(this.gameObject, true);

				// 背景の色の設定
				BaseballSceneAtBatData atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
				if( atbatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor )
				{
					SetTeamData( BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData );
				}
				else
				{
					SetTeamData( BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData );
				}
	
			    // InningNo is zero-based. For example, InningNo 11 gives inning 12, which is drawn
			    // with the digit sprites for 1 and 2.
			    int inning = atbatData.InningNo + 1;

			    string filename_format = "UIparts_inning_number_{0}";

			    // Innings 1 to 9 use the single-digit object, and 10 and above use the two-digit
			    // pair.
			    if (inning < 10)
			    {
					numberObj.SetActive(true);
					numberDoubleObj.SetActive(false);

				    numberImage.spriteName = string.Format(filename_format, inning);
			    }
			    else
			    {

					numberObj.SetActive(false);
					numberDoubleObj.SetActive(true);

				    numberDoubleImage[0].spriteName = string.Format(filename_format, inning / 10);
				    numberDoubleImage[1].spriteName = string.Format(filename_format, inning % 10);
			    }

				tween.tweenGroup = 0;
				tween.Play( true );
				SeHandler.Instance.Play( 1022 );

                yield return new WaitForSeconds(3.0f);


				tween.tweenGroup = 1;
				tween.Play( true );
				// Clearing the field here means a later message finds nothing to dispose, and the
				// using block still disposes the handle it captured when it ends.
				replayHandle = null;

            }

            yield return new WaitForSeconds(1.0f);

			SetChildActive(this.gameObject, false);



        }

        private void SetTeamData(BaseballTeamAppearanceData data)
        {
            foreach (var s in overlayImage)
            {
                // Only RGB comes from the team colour, so each sprite keeps its own alpha.
                Color bgColor = data.UITeamColor;

                s.color = new Color(bgColor.r, bgColor.g, bgColor.b, s.color.a);
            }

            foreach (var l in logoImage)
            {
                l.material = data.TeamLogoMaterial;
            }
        }
    }
}
