/*
 * Draws one training card with a front image, a selection cursor and a list of back faces, and
 * plays its flip and reward effects. SetParameter resets the front and cursor tweens, then hands
 * the card data to SetCardValue, which writes the card's name, icon and value into every back
 * face. ReverseCard later plays the flip tween and, for a selected card, the normal or great
 * effect. The shared flags bReversed and bEffected keep repeat calls from replaying either one,
 * and SetParameter clears both. ReverseCard reads cardInfo, so SetParameter or SetCardValue must
 * run before it.
 */
using UnityEngine;
using Zentenix;
using System;
using System.Collections;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Original;

namespace Zentenix
{
    public class OriginalCardDrawer : UIElement
    {
        public GameObject CursolRoot, CardFrontRoot;
        public UISprite FrontImage;

        [Serializable]
        public class CardBackInfo
        {
            public GameObject CardBackRoot;
            public GameObject OpenCard;
            public UILabel ParameterName;
            public UISprite ParameterIcon;
            public GameObject NormalResult, GreatResult;
            public UILabel NormalUpNum, GreatUpNum;
            public GameObject NormalEffect, GreatEffect;
        }
        /// <summary>
        /// Entry 0 is the face that ReverseCard flips and decorates with effects, and entry 1 is
        /// the face shown or hidden by the scout glass flag, so the list needs at least two entries
        /// on those paths.
        /// </summary>
        public System.Collections.Generic.List<CardBackInfo> CardBackInfoList;

        TrainingCardSetSpec SetCardSpec;
        TrainingCardInfo cardInfo;
        TrainingCardSpec cardSpec;

        /// <summary>
        /// bReversed turns true only after the flip tween has finished, and bEffected turns true
        /// right after an effect is started; both stay set until the next SetParameter.
        /// </summary>
        bool bReversed;
        bool bEffected;

        public Action<GameObject> OnReverseAction;

        void Start()
        {
            Basic.AllowInput = true;
        }

        /// <summary>
        /// カードの表示を初期化する
        /// </summary>

        public void SetParameter(TrainingCardSetSpec setSpec, TrainingCardInfo info, bool bHardTraining = false, bool bChanceTime = false)
        {
            SetCardSpec = setSpec;

            bReversed = false;
            bEffected = false;
            // Hard training replaces the set's type with 2 for the front image, e.g. a set of Type
            // 1 with bHardTraining true asks GetCardImageName(2, PlayerKind).
            FrontImage.spriteName = OriginalDefines.GetCardImageName(bHardTraining ? 2 : SetCardSpec.Type, SetCardSpec.PlayerKind);

            // Stop any fade left from an earlier card so a reused drawer shows its front fully
            // opaque and white again.
            CardFrontRoot.GetComponent<TweenAlpha>().StopAndReset();
            CardFrontRoot.GetComponent<TweenAlpha>().enabled = false;
            CardFrontRoot.GetComponent<UISprite>().color = Color.white;

            // The cursor stays active but at alpha 0 with its tween off, so it is invisible until
            // UpdateCursol turns the tween on.
            CursolRoot.SetActive(true);
            CursolRoot.GetComponent<TweenAlpha>().StopAndReset();
            CursolRoot.GetComponent<TweenAlpha>().enabled = false;
            CursolRoot.GetComponent<UISprite>().alpha = 0;
            // Scout glass is passed as false here, so a freshly set card hides the second face.
            SetCardValue(info, false, bChanceTime);
        }

        /// <summary>
        /// 表示しているカードの能力．スカウトグラス使用時は裏面を表示する
        /// </summary>
        public void SetCardValue(TrainingCardInfo info, bool bScoutGlass = false, bool bChanceTime=false)
        {
            cardInfo = info;
            if(bChanceTime)
            {
                // Chance time doubles the value before it is shown, e.g. 15 is displayed as 30.
                cardInfo.value = cardInfo.value * 2;
            }
            cardSpec = ApplicationModel.Instance.GetOriginalPlayerTrainingCard(cardInfo.id);

            // If no spec matches the id, no face is updated and the scout face keeps its current
            // state.
            if (cardSpec != null)
            {
                foreach (var info1 in CardBackInfoList)
                {
                    info1.ParameterName.text = cardSpec.Name;
                    info1.ParameterIcon.spriteName = OriginalDefines.CardIconNameDic[cardSpec.ParameterType];

                    info1.OpenCard.SetActive(cardInfo.isOpenCard > 0);

                    // Grade 2 and above use the great panel; grade 3 writes the number in red and
                    // grade 2 in orange, e.g. grade 3 with value 30 shows the addition text
                    // followed by 30 in red.
                    if (cardInfo.grade >= 2)//greatだったら
                    {
                        info1.NormalResult.SetActive(false);
                        info1.GreatResult.SetActive(true);

                        var str = new System.Text.StringBuilder();
                        str.Append(GetText(TextId.COMM_ADDITION));
                        str.Append(cardInfo.value);
                        info1.GreatUpNum.text = str.ToString();
                        info1.GreatUpNum.color = cardInfo.grade == 3 ? Color.red : new Color(1, 0.7f, 0.2f);
                    }
                    else//normalだったら
                    {
                        info1.NormalResult.SetActive(true);
                        info1.GreatResult.SetActive(false);

                        var str = new System.Text.StringBuilder();
                        str.Append(GetText(TextId.COMM_ADDITION));
                        str.Append(cardInfo.value);
                        info1.NormalUpNum.text = str.ToString();
                    }
                }
                // Once the card has been flipped, the scout glass flag no longer changes the
                // second face.
                if(!bReversed)
                CardBackInfoList[1].CardBackRoot.SetActive(bScoutGlass);
            }
        }

        public TrainingCardInfo GetCardInfo()
        {
            return cardInfo;
        }

        /// <summary>
        /// Coroutine that first refreshes the cursor, then flips the card once and plays the reward
        /// effect once if the card is selected; a second call only refreshes the cursor.
        /// </summary>
        public IEnumerator ReverseCard()
        {
            UpdateCursol();

            if (!bReversed)
            {
                CardBackInfoList[0].OpenCard.SetActive(cardInfo.isOpenCard > 0);

                // Waits for the flip tween to finish before marking the card as reversed.
                yield return StartCoroutine(CoActionTween(this.gameObject));

                bReversed = true;
            }

            if (!bEffected && cardInfo.isSelected > 0)
            {
                if (cardInfo.grade >= 2)
                {
                    CardBackInfoList[0].GreatEffect.SetActive(true);
                    // The effect gets a UIPlayTween if it has none, set to group 10 with children
                    // included and reset on play, before CoActionTween is started on it.
                    UIPlayTween tween = CardBackInfoList[0].GreatEffect.GetComponent<UIPlayTween>();
                    if (tween == null)
                        tween = CardBackInfoList[0].GreatEffect.AddComponent<UIPlayTween>();
                    tween.tweenGroup = 10;
                    tween.includeChildren = true;
                    tween.resetOnPlay = true;
                    // The effect tween is not waited for, so bEffected is set while the effect is
                    // still playing.
                    StartCoroutine(CoActionTween(CardBackInfoList[0].GreatEffect));

                    SeHandler.Instance.Play(144);//ゲット（レア）
                }
                else
                {
                    CardBackInfoList[0].NormalEffect.SetActive(true);
                    UIPlayTween tween = CardBackInfoList[0].NormalEffect.GetComponent<UIPlayTween>();
                    if (tween == null)
                        tween = CardBackInfoList[0].NormalEffect.AddComponent<UIPlayTween>();
                    tween.tweenGroup = 10;
                    tween.includeChildren = true;
                    tween.resetOnPlay = true;
                    StartCoroutine(CoActionTween(CardBackInfoList[0].NormalEffect));

                    SeHandler.Instance.Play(175);//ゲット（通常）
                }
                bEffected = true;
            }
        }


        /// <summary>
        /// Passes this card's object to OnReverseAction when a listener is set.
        /// </summary>
        void OnReversed()
        {
            if (OnReverseAction != null) OnReverseAction(this.gameObject);
        }

        /// <summary>
        /// カーソルを更新する際に呼ぶ
        /// </summary>
        public void UpdateCursol()
        {
            // Resets the cursor fade and lets it run only while the card is not selected
            // (isSelected 0); alpha returns to 0 in both cases.
            CursolRoot.GetComponent<TweenAlpha>().StopAndReset();
            CursolRoot.GetComponent<TweenAlpha>().enabled = cardInfo.isSelected == 0;
            CursolRoot.GetComponent<UISprite>().alpha = 0;
        }

    }
}
