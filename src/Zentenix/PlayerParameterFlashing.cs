/*
 * Makes raised player parameters blink on a big card or a card scene. For each parameter, the
 * static helpers either set its diff label to the COMM_ADDITION text plus the value and add it to
 * the blink list, or remove the existing TweenAlpha and TweenScale components so that unchanged
 * values stay still. FlashingParamSet runs the steps in order: create the UIPlayTween, compute the
 * diffs, prepare the labels, then start CoFlashingParamLabel. That coroutine switches the tween
 * between two tween groups every two seconds without end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Scout;

namespace Zentenix
{
    /// <summary>
    /// SC02701-2 変身画面
    /// </summary>
    public class PlayerParameterFlashing : MonoBehaviourExtends
    {
        /// <summary>
        /// 上昇前Tween
        /// 昇華画面でプレイ前に念の為再生しておく
        /// </summary>
        const int BeforeTweenNum = 10;
        /// <summary>
        /// 上昇後Tween
        /// </summary>
        const int AfterTweenNum = 11;

        /// <summary>
        /// Created on first use by CreatePlayTween. CoFlashingParamLabel and BeforeTweenPlay set
        /// its tweenGroup to one of the two constants before each Play.
        /// </summary>
        private UIPlayTween playTween;

        private void Start()
        {
        }
        
        private void Update()
        {
        }

        /// <summary>
        /// 情報をセットしていく関数
        /// HitPlayer
        /// </summary>
        /// <param name="player"></param>
        /// <param name="bigCardValues"></param>
        public void FlashingParamSet(HitPlayerInfo player, BigCardValues bigCardValues)
        {
            // Runs first so that the tween targets the card, which makes CoFlashingParamLabel skip
            // its own fallback creation.
            CreatePlayTween(bigCardValues.gameObject);

            //点滅させたいラベルリスト
            List<UILabel> labels = new List<UILabel>();
            //UI変更に失敗しているので数値差分のみ既存処理を適用

            List<int> diffvelue = TypePlayerParamMaker.TypePlayerParameter(player.player, player.evolutionPlayer);
            // Fills labels with the diff labels of raised values. The method returns the same diff
            // list, which is not used here.
            ParamLabels(ref labels, diffvelue, bigCardValues);
            StartCoroutine(CoFlashingParamLabel(labels));
        }

        /// <summary>
        /// Tween作成
        /// </summary>
        /// <param name="target"></param>
        public void CreatePlayTween(GameObject target)
        {
            // An existing UIPlayTween is reused as it is, so the target passed here only takes
            // effect on the first call for this object.
            playTween = gameObject.GetComponent<UIPlayTween>();
            if (playTween == null)
            {
                playTween = gameObject.AddComponent<UIPlayTween>();
                playTween.tweenGroup = BeforeTweenNum;
                playTween.includeChildren = true;
                playTween.resetOnPlay = true;
                playTween.tweenTarget = target;
            }
        }

        /// <summary>
        /// 情報をセットしていく関数
        /// HitPlayer
        /// </summary>
        /// <param name="labels"></param>
        /// <param name="deffParamList"></param>
        /// <param name="bigCardValues"></param>
        /// <returns>上昇値のパラメーターリスト</returns>
        public static List<int> ParamLabels(ref List<UILabel> labels, List<int> deffParamList, BigCardValues bigCardValues)
        {
            //点滅させたいパラメーターラベル
            List<UILabel> rankLabels = bigCardValues.frontData.diffparamLables;
            // The diff list is read in order: one entry per diff label, then the total diff, then
            // one skipped entry, then one entry per rank sprite. For example, with 5 diff labels
            // and 2 rank sprites, indexes 0 to 4 drive the labels, index 5 the total, and indexes
            // 7 and 8 the sprites.
            List<UILabel> paramLabels = bigCardValues.frontData.paramLables;
            int i = 0;
            foreach (UILabel rankLabel in rankLabels)
            {
                // A raised value writes the addition text followed by the number and joins the
                // blink list. A raised value whose diff label is null is left alone.
                if (deffParamList[i] > 0)
                {
                    //UIラベルを用意して表示
                    if (rankLabel != null)
                    {
                        rankLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ADDITION) + deffParamList[i];
                        labels.Add(rankLabel);
                    }
                }
                else
                {
                    //プレイヤーカードのラベルからフラッシュが入ってるか確認＆止める
                    if (paramLabels[i] == null)
                    {
                        // The index is advanced here too, because continue skips the increment at
                        // the end of the loop; without it the index would fall out of step with
                        // the labels.
                        i++;
                        continue;
                    }
                    // Removing every TweenAlpha stops the blink on a value that did not rise.
                    TweenAlpha[] objects = paramLabels[i].gameObject.GetComponents<TweenAlpha>();
                    foreach (TweenAlpha t in objects)
                    {
                        Destroy(t);
                    }
                }
                i++;
            }

            //プレイヤー総合点ランクUI
            List<UISprite> rank = bigCardValues.frontData.paramSprites;
            //プレイヤー総合点部分のTween削除
            UILabel totalRemaining = bigCardValues.frontData.remaining;

            // When the list holds only the per-label entries, there is no total or rank data. In
            // that case every rank scale tween and the total alpha tween are removed and the
            // method returns early.
            if (deffParamList.Count <= i)
            {
                foreach (UISprite ran in rank)
                {
                    TweenScale[] scales = ran.GetComponents<TweenScale>();
                    foreach (TweenScale scale in scales)
                    {
                        Destroy(scale);
                    }
                    i++;
                }
                TweenAlpha[] alphas = totalRemaining.gameObject.GetComponents<TweenAlpha>();
                foreach (TweenAlpha alpha in alphas)
                {
                    Destroy(alpha);
                }

                return deffParamList;
            }

            //プレイヤー総合点の差分ラベル
            UILabel remaining = bigCardValues.frontData.remainingDiff;
            //プレイヤー総合点の差分があったら処理追加

            if (deffParamList[i] > 0)
            {
                remaining.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ADDITION) + deffParamList[i];
                labels.Add(remaining);
            }
            else
            {
                TweenAlpha[] alphas = totalRemaining.gameObject.GetComponents<TweenAlpha>();
                foreach (TweenAlpha alpha in alphas)
                {
                    Destroy(alpha);
                }
            }
            // The second increment skips the one entry between the total diff and the rank
            // entries.
            i++;
            i++;

            foreach (UISprite ran in rank)
            {
                // Only rank sprites whose entry is zero or less lose their scale tween; raised
                // ranks keep pulsing.
                if (deffParamList[i] <= 0)
                {
                    TweenScale[] scales = ran.GetComponents<TweenScale>();
                    foreach (TweenScale scale in scales)
                    {
                        Destroy(scale);
                    }
                }
                i++;
            }

            return deffParamList;
        }

        /// <summary>
        /// 点滅対象のパラメーターを設定
        /// </summary>
        /// <param name="boostParams"></param>
        /// <param name="boostParamRanks"></param>
        /// <param name="bigCardValues"></param>
        /// <returns>点滅対象のパラメーターラベルリスト</returns>
        public static List<UILabel> SetBoostParamsForCard(List<int> boostParams,List<int> boostParamRanks, BigCardValues bigCardValues)
        {
            // Unlike ParamLabels, this method receives the values and the rank changes as two
            // separate lists indexed from zero. Each list must be at least as long as the labels
            // or sprites it is matched against, or indexing throws.
            List<UILabel> baseLabels = bigCardValues.frontData.paramLables;
            List<UILabel> labels = new List<UILabel>();

            var text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ADDITION);

            var i = 0;
            foreach (UILabel boostParams_rank in bigCardValues.frontData.diffparamLables)
            {
                // A null diff label falls into the else branch, so its base label still loses its
                // blink.
                if (boostParams[i] > 0 && boostParams_rank != null)
                {
                    boostParams_rank.text = text + boostParams[i];
                    labels.Add(boostParams_rank);
                }
                else
                {
                    baseLabels[i].RemoveComponentsAll<TweenAlpha>();
                }
                i++;
            }
            
            //プレイヤー総合点部分のTween削除
            bigCardValues.frontData.remaining.RemoveComponentsAll<TweenAlpha>();

            i = 0;
            foreach (UISprite boostParams_rank in bigCardValues.frontData.paramSprites)
            {
                // Only a negative rank change stops the scale tween and zero keeps it, whereas the
                // value check above stops the blink at zero.
                if (boostParamRanks[i] < 0)
                {
                    boostParams_rank.RemoveComponentsAll<TweenScale>();
                }
                i++;
            }

            return labels;
        }

        /// <summary>
        /// 点滅対象のパラメーターを設定
        /// </summary>
        /// <param name="boostParams"></param>
        /// <param name="boostParamRanks"></param>
        /// <param name="sceneValues"></param>
        /// <returns>点滅対象のパラメーターラベルリスト</returns>
        public static List<UILabel> SetBoostParamsForScene(List<int> boostParams, List<int> boostParamRanks, BigCardSceneValues sceneValues)
        {
            // Applies the same rules as SetBoostParamsForCard to the scene's capability labels.
            // The difference is that a diff label for a value that did not rise also loses its own
            // blink and has its text emptied.
            List<UILabel> baseLabels = sceneValues.capabilityValues.paramertersSum;
            List<UILabel> labels = new List<UILabel>();

            var text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ADDITION);
            var i = 0;

            foreach (UILabel boostParams_rank in sceneValues.capabilityValues.paramertersSumDiff)
            {
                if (boostParams[i] > 0)
                {
                    boostParams_rank.text = text + boostParams[i];
                    labels.Add(boostParams_rank);
                }
                else
                {
                    boostParams_rank.RemoveComponentsAll<TweenAlpha>();
                    baseLabels[i].RemoveComponentsAll<TweenAlpha>();
                    // Emptying the text ensures that no diff from an earlier display stays
                    // visible.
                    boostParams_rank.text = string.Empty;
                }
                i++;
            }
            
            //プレイヤー総合点部分のTween削除
            sceneValues.capabilityValues.popularityLabel.RemoveComponentsAll<TweenAlpha>();

            i = 0;
            foreach (UISprite boostParams_rank in sceneValues.capabilityValues.paramerters)
            {
                if (boostParamRanks[i] < 0)
                {
                    boostParams_rank.RemoveComponentsAll<TweenScale>();
                }
                i++;
            }

            return labels;
        }


        /// <summary>
        /// スキルラベル点滅
        /// </summary>
        /// <param name="labels"></param>
        public IEnumerator CoFlashingParamLabel(List<UILabel> labels)
        {
            // Falls back to tweening this object when no tween was created for a card.
            if (playTween == null)
            {
                CreatePlayTween(gameObject);
            }

            bool switchFlg = true;

            // The one-second wait leaves a pause before the diff labels appear.
            yield return new WaitForSeconds(1f);

            foreach (UILabel label in labels)
            {
                label.gameObject.SetActive(true);
            }

            // The timeline runs as follows: at 1 s the After group plays, at 3 s the Before group,
            // at 5 s the After group again, and so on every 2 s.
            playTween.tweenGroup = AfterTweenNum;
            playTween.Play(true);

            yield return new WaitForSeconds(2f);

            // The loop never ends on its own. It stops only when Unity stops the coroutine, for
            // example when this component's object is destroyed or deactivated.
            while (true)
            {
                if (switchFlg)
                {
                    playTween.tweenGroup = BeforeTweenNum;
                }
                else
                {
                    playTween.tweenGroup = AfterTweenNum;
                }
                playTween.Play(true);
                yield return new WaitForSeconds(2f);
                switchFlg = !switchFlg;
            }
        }

        /// <summary>
        /// Needs playTween to exist from an earlier CreatePlayTween or CoFlashingParamLabel call.
        /// </summary>
        public void BeforeTweenPlay()
        {
            playTween.tweenGroup = BeforeTweenNum;
            playTween.Play(true);
        }
    }
}
