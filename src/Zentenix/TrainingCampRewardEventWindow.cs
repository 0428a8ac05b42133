/*
 * Plays one achievement-reward event per entry of a training-camp result, then closes itself. Open
 * hands the achievement list to a coroutine run on the ApplicationCore singleton. PlayEventPlayer
 * yields each OpenEventPLayer iterator, which Unity runs to completion before the loop continues,
 * so events play strictly one after another. Each event waits until its player raises
 * onCloseStart, and OnCloseEvent then disposes the player and closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/////////////////////////
	// 達成報酬イベントウインドウ
	/////////////////////////
	public class TrainingCampRewardEventWindow : AppUIWindow
	{
        private AppUIEventPlayer        m_eventPlayer = null;                 // イベントプレイヤー
        /// <summary>
        /// EventId and EventAssetName go into the args array each event player is opened with.
        /// </summary>
        readonly int                    EventId = 23002;                      // イベントID
        readonly string                 EventAssetName = "EV_EVENT_ACHIEVEMENT_REWARD";// イベントアセット名

        /////////////////////////////
        // ウィンドウ共通処理ゾーン
        /////////////////////////////

        // コンストラクタ
        public TrainingCampRewardEventWindow(AppUIControl parent, GameObject go) :
						       base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		// UIの初期化
		public void InitializeUI()
		{
		}

        // 廃棄
        public override void Dispose()
        {
            if (m_eventPlayer != null)
            {
                m_eventPlayer.Dispose();
                m_eventPlayer = null;
            }
        }

        public override void Open(object args)
        {
            // A null result closes the window at once without playing any event.
            GetTrainingCampResult.Response response = (GetTrainingCampResult.Response)args;
            if (response == null)
            {
                Close();
                return;
            }
            MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(PlayEventPlayer(response.achieveInfoList));
        }

        /// <summary>
        /// 達成1つ分のイベント再生
        /// </summary>
        /// <param name="achieves"></param>
        /// <returns></returns>
        private IEnumerator OpenEventPLayer(Zentenix.ProtocolService.Param.TrainingCampAchieveInfo achieves)
        {
            // A new event player is created per achievement; the field holds only the latest,
            // which OnCloseEvent or Dispose releases.
            m_eventPlayer = new AppUIEventPlayer(Parent, MonoBehaviourSingleton<ApplicationModel>.Instance.prefabSimpleEventPlayer);

            // Event args in order: event ID, null, asset name, and the achievement title.
            object[] args = new object[]
                    {
                        EventId,
                        null,
                        EventAssetName,
                        achieves.title,
                    };

            // Set by the close handler; the loop below checks it once per frame through yield
            // return null.
            bool isFinished = false;
            m_eventPlayer.onCloseStart -= (sender, arg) => { isFinished = true; };
            m_eventPlayer.onCloseStart += (sender, arg) => { isFinished = true; };

            m_eventPlayer.Open(args);
            SeHandler.Instance.Play(SystemSeID.Ratio);

            while (!isFinished)
            {
                yield return null;
            }
        }

        /// <summary>
        /// 完了時の後処理
        /// </summary>
        private void OnCloseEvent()
        {
            if (m_eventPlayer != null)
            {
                m_eventPlayer.Dispose();
                m_eventPlayer = null;
            }
            Close();

        }

        /// <summary>
        /// 達成した分のイベント再生
        /// </summary>
        /// <param name="achieveInfos"></param>
        /// <returns></returns>
        private IEnumerator PlayEventPlayer(List<Zentenix.ProtocolService.Param.TrainingCampAchieveInfo> achieveInfos)
        {
            // A null list closes at once; an empty list skips the loop and reaches OnCloseEvent
            // the same way.
            if (achieveInfos == null) {
                OnCloseEvent();
                yield break;
            }
            foreach (var achieve in achieveInfos) {
                yield return OpenEventPLayer(achieve);
            }
            OnCloseEvent();
        }

    }
}
