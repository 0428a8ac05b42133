/*
 * Shows one training card set in a collection list: its card images, a type icon, its name and how
 * many are owned, with images greyed when none are owned. SetCardId loads the set spec by id and
 * fills every widget. The getters return the values it stored, and clicks are passed to
 * OnClickAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    ///<summary>　
    /// オリジナルパラメータ変更のイベントで表示する収集リストのカードと枚数を表示する
    ///</summary>
    public class OriginalCardSetDrawer : UIElement
    {
        public List<UISprite> CardImages;
        public UISprite OneIcon;
        public List<UISprite> TwoIcons;
        public UILabel SetName;
        public UILabel Count;
        public Action<GameObject> OnClickAction;

        TrainingCardSetSpec cardSpec;
        int haveCount;

        void Start()
        {
            Basic.AllowInput = true;
        }

        void OnClick()
        {
            if (OnClickAction != null) OnClickAction(this.gameObject);
        }

        /// <summary>
        /// データのセッティング
        /// </summary>
        public void SetCardId(int cardId, int num = 1,bool bHardTraining=false)
        {
            cardSpec = ApplicationModel.Instance.GetOriginalPlayerTrainingCardSet(cardId);
            haveCount = num;

            foreach (UISprite image in CardImages)
            {
                // Hard training forces image type 2 on every card image instead of the set's own
                // Type.
                image.spriteName = Zentenix.Define.Original.OriginalDefines.GetCardImageName(
                    bHardTraining? 2 : cardSpec.Type, cardSpec.PlayerKind);
            }
            // When the set has a second type, only the first slot of TwoIcons is shown, with the
            // Card1Type icon; the second slot stays hidden.
            if(cardSpec.Card2Type > 0)
            {
                OneIcon.gameObject.SetActive(false);
                TwoIcons[0].gameObject.SetActive(true);
                TwoIcons[0].spriteName = Zentenix.Define.Original.OriginalDefines.CardIconNameDic[cardSpec.Card1Type];
                TwoIcons[1].gameObject.SetActive(false);
            }
            else
            {
                OneIcon.gameObject.SetActive(true);
                OneIcon.spriteName = Zentenix.Define.Original.OriginalDefines.CardIconNameDic[cardSpec.Card1Type];
                TwoIcons[0].gameObject.SetActive(false);
                TwoIcons[1].gameObject.SetActive(false);
            }
            SetName.text = GetText(cardSpec.Name);

            // Count is optional and is skipped when it is not assigned.
            if(Count != null)
            {
                Count.text = haveCount.ToString();
            }

            // An owned count of 0 turns every image gray, and 1 or more keeps them white.
            var cardcolor = haveCount > 0?Color.white:Color.gray;
            foreach (UISprite image in CardImages)
            {
                image.color = cardcolor;
            }
            Basic.AllowInput = true;
        }
        

        /// <summary>
        /// カードの内容を返す
        /// </summary>
        public TrainingCardSetSpec GetCardSpec()
        {
            return cardSpec;
        }

        /// <summary>
        /// カードの保有枚数を知る
        /// </summary>
        public int GetCardNum()
        {
            return haveCount;
        }
    }
}
