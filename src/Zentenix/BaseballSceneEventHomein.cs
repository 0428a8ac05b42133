/*
 * Plays the walk-off scene for a game that ends on its last at-bat, in an inning side other than
 * Top, by anything but a home run. Enabled filters for that case and Enter plays a sound.
 * CoPlaySayonara fades out, parks players and fielders, and runs a fixed cut scene. It then waits
 * until OnReceiveEventMessage sees a NextSceneEvent, and fades out again.
 */
using System.Collections;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// サヨナラ（本塁打以外）のホームインのイベント
    /// </summary>
    public class BaseballSceneEventHomein : BaseballSceneEvent
    {
        #region Enabled

        /// <summary>
        /// All four checks must pass: last at-bat, IsSayonara, last inning side not Top, and
        /// BattedResultInfo not a home run. Home-run walk-offs are excluded here, while
        /// BaseballSceneEventHomerun rejects at-bats flagged isSayonara.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // 最後の打席以外は無効
                if (!data.IsLast)
                {
                    return false;
                }

                // サヨナラ以外は無効
                if (!data.IsSayonara)
                {
                    return false;
                }

                // 最後が表の攻撃なら無効
                if (data.GetLastInningSide() == ConstBaseballCommon.InningSide.Top)
                {
                    return false;
                }

                // 本塁打は無効
                if (BaseballSceneQuery.IsHR(data.CurrentAtBatData.BattedResultInfo))
                {
                    return false;
                }

                return true;
            }
        }

        #endregion

        #region 状態格納用

        bool isPlaying = false;

        #endregion

        public override void Reset()
        {
        }

        public override void Enter()
        {
            if (data.IsSayonara)
            {
                BaseballSeUtility.PlayWithAisac(1027);
            }
        }

        protected override IEnumerator CoPlay()
        {
            // The name is fixed; unlike the inning change, no pitcher or side variant is chosen.
            string eventName = "EV_END_B_HIT_H";
            yield return StartCoroutine(CoPlaySayonara(eventName));
        }

        /// <summary>
        /// サヨナラのイベントを再生
        /// </summary>
        IEnumerator CoPlaySayonara(string eventName)
        {
            yield return StartCoroutine(FadeOutWitEvent());

            // 選手，野手の待機
            BroadcastEventMessage(BaseballMessageManager.Layer.Player,
                new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));
            BroadcastEventMessage(BaseballMessageManager.Layer.FieldPlayer,
                new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy));

            // すべてのインタフェースを隠す
            BaseballUISelector.Instance.HideAll();

            // イベント再生
            bool isWaiting = true;
            // Adds a new cut-scene player component for this play. Its completion callback clears
            // isWaiting, which the loop below polls each frame.
            BaseballCutScenePlayer cutScenePlayer = gameObject.AddComponent<BaseballCutScenePlayer>();
            cutScenePlayer.Play(eventName, () => isWaiting = false);

            while (isWaiting)
            {
                yield return null;
            }

            // フェードイン
            yield return StartCoroutine(FadeInWithEvent());

            yield return new UnityEngine.WaitForSeconds(0.8f);

            // 終了の入力待ち
            isPlaying = true;
            // isPlaying is raised only after the fade-in and the 0.8 s delay, overwriting any
            // earlier clear. Only a NextSceneEvent received from here on ends this wait.
            while (isPlaying)
            {
                yield return null;
            }

            // フェードアウト
            yield return StartCoroutine(FadeOutWitEvent());
        }

        public override void Exit()
        {
        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            if (message.message == BaseballEventMessage.MessageType.NextSceneEvent)
            {
                isPlaying = false;
            }
        }
    }
}
