/*
 * Shows up to four training results. On the decide button it refreshes the player development
 * data, then closes itself and points the help button at the training report. SetParameter fills
 * one row per log entry, and closing waits first for the refresh callback and then for the button
 * tween.
 */
using Zentenix;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
public class OriginalTrainingFinishDialog : UIElement
{
    [Serializable]
    public class TrainingLog
    {
        public UnityEngine.GameObject logRoot;
        public UISprite ResultIcon;
        public UILabel ResultName;
        public UILabel ResultUpNum;
    }

    public List<TrainingLog> TrainingLogList;

    public UIButtonCustom DecideButton;

    private void Start()
    {
        EventDelegate.Add(DecideButton.onClick, OnClick);
        // Input is opened as soon as the dialog starts.
        Basic.AllowInput = true;
    }

    private IEnumerator PanelClose(UnityEngine.GameObject obj)
    {
        yield return StartCoroutine(CoActionTween(obj));

        // The dialog is deactivated only after CoActionTween on the pressed button has finished.
        NGUITools.SetActive(gameObject, false);
        yield return new UnityEngine.WaitForEndOfFrame();
    }

    private void OnClick()
    {
        OriginalSceneWorker worker = Zentenix.SceneManager.FindWorker<OriginalSceneWorker>();
        if (worker != null)
        {
            // Closing waits for the refresh callback; with no worker the dialog stays open, but
            // the click sound still plays.
            StartCoroutine(worker.RefleshOriginalPlayerDevelopmentInfo((res) =>
            {
                StartCoroutine(PanelClose(DecideButton.gameObject));
                TopBarSceneWorker top = Zentenix.SceneManager.FindWorker<TopBarSceneWorker>();
                if (top != null)
                {
                    top.HelpButton.SetSceneId(Zentenix.Define.UnifiedUrl.Id.ORIGINAL_TRAINING_REPORT);
                }
            }));
        }
        SeHandler.Instance.Play(SystemSeID.Click);
    }

    public void SetParameter(List<Zentenix.ProtocolService.Param.TrainingCardInfo> logList)
    {
        // Row i shows logList[i]. Rows past logList.Count keep their earlier contents, and
        // TrainingLogList needs at least as many rows as there are entries.
        for(int i = 0; i < logList.Count; i++)
        {
            var card = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCard(logList[i].id);

            TrainingLogList[i].ResultName.text = card.Name;
            TrainingLogList[i].ResultIcon.spriteName = Zentenix.Define.Original.OriginalDefines.CardIconNameDic[card.ParameterType];

            StringBuilder sb = new StringBuilder();

            // The up number is the COMM_ADDITION text followed by the value, so a value of 12
            // gives that text then 12.
            sb.Append(GetText(TextId.COMM_ADDITION));
            sb.Append(logList[i].value);

            TrainingLogList[i].ResultUpNum.text = sb.ToString();
        }

        // The fourth row shows only with more than three entries; rows 0 to 2 are never hidden
        // here.
        TrainingLogList[3].logRoot.SetActive(logList.Count > 3);
    }
}
}
