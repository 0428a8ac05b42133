/*
 * Controls the pack result window. It switches groups of buttons on or off according to the result
 * type, records which button was pressed in oneCardResultState, and forwards the power-up display
 * to PlayerParameterFlashing. SetBigCardValues must be called before PowerUpSet, because the
 * flashing component reads its labels from the stored card. Each show or scout call first runs
 * ButtonOff, so groups from an earlier result do not stay visible.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.BigCard;
using Zentenix.ProtocolService.Param;
using Zentenix.Scout;

namespace Zentenix
{
    /// <summary>
    /// SC025パック開封イベント
    /// SC02502-1 ガチャ排出完了画面
    /// </summary>
    public class OnePackResultWindow : MonoBehaviourExtends
    {
        /// <summary>
        /// Inspector-serialized bundle of references to the result window's button groups. Each
        /// list is switched on or off as a whole.
        /// </summary>
        [System.Serializable]
        public class ResultOneCard
        {
            public PropertyReference parent;
            public List<PropertyReference> evolutions;
            public List<PropertyReference> newFace;
            public List<PropertyReference> roulettes;
            public List<PropertyReference> scout;
            public List<PropertyReference> resultDetailButton;
            public UILabel oneMore;
        }

        public ResultOneCard resultOneCard;
        public GameObject cardParent;
        public PlayerParameterFlashing flashing;
        public UIButton oneMoreButton;
        public UIButton presentReturn;
        public UIButton presentDetail;
        public GameObject bgObject;

        private BigCardValues bigCardValues;
        private UIPlayTween playTween;
        /// <summary>
        /// Last button choice made in this window. OnclickOneCardButton sets it, and button names
        /// it does not recognise leave it unchanged.
        /// </summary>
        public ScoutResultState oneCardResultState;
        public void OnDestroy()
        {
        }

        public void SetBigCardValues(BigCardValues card)
        {
            bigCardValues = card;
        }

        /// <summary>
        /// Hides all groups, then shows the group for the result type. NewFace and RouletteStart
        /// each have their own group, while LevelUp, MaxRarityUp and LimitRarityUp share the
        /// evolutions group. Any other type leaves every group hidden but still shows the window.
        /// </summary>
        public void ShowResultOneCard(ScoutResultType type)
        {
            ButtonOff();
            switch (type)
            {
                case ScoutResultType.NewFace:
                    foreach (PropertyReference reference in resultOneCard.newFace)
                    {
                        NGUITools.SetActive(reference.target.gameObject, true);
                    }
                    break;
                case ScoutResultType.RouletteStart:
                    foreach (PropertyReference reference in resultOneCard.roulettes)
                    {
                        NGUITools.SetActive(reference.target.gameObject, true);
                    }
                    break;
                case ScoutResultType.LevelUp:
                case ScoutResultType.MaxRarityUp:
                case ScoutResultType.LimitRarityUp:
                    foreach (PropertyReference reference in resultOneCard.evolutions)
                    {
                        NGUITools.SetActive(reference.target.gameObject, true);
                    }
                    break;
            }
            gameObject.SetActive(true);
            NGUITools.SetActive(base.gameObject, true);
        }

        /// <summary>
        /// Hides the evolution, new-face, roulette and scout groups. The parent, resultDetailButton
        /// and oneMore references are left as they are.
        /// </summary>
        public void ButtonOff()
        {
            foreach (PropertyReference reference in resultOneCard.evolutions)
            {
                NGUITools.SetActive(reference.target.gameObject, false);
            }
            foreach (PropertyReference reference in resultOneCard.newFace)
            {
                NGUITools.SetActive(reference.target.gameObject, false);
            }
            foreach (PropertyReference reference in resultOneCard.roulettes)
            {
                NGUITools.SetActive(reference.target.gameObject, false);
            }
            foreach (PropertyReference reference in resultOneCard.scout)
            {
                NGUITools.SetActive(reference.target.gameObject, false);
            }
        }

        public void ScoutButtonSet()
        {
            ButtonOff();
            foreach (PropertyReference reference in resultOneCard.scout)
            {
                NGUITools.SetActive(reference.target.gameObject, true);
            }
        }

        /// <summary>
        /// Reads the card stored by SetBigCardValues, so that call has to come first.
        /// </summary>
        public void PowerUpSet(HitPlayerInfo player)
        {
            flashing.FlashingParamSet(player, bigCardValues);
        }

        /// <summary>
        /// Shared click handler for every result button. It tells the buttons apart by the name of
        /// UIButton.current, so renaming a button object in the scene changes which state it sets.
        /// </summary>
        public void OnclickOneCardButton()
        {
            if (UIButton.current.name == "Button_Back") { SeHandler.Instance.Play(1); }

            switch (UIButton.current.name)
            {
                case "Button_Onemore":
                    oneCardResultState = ScoutResultState.Onemore;
                    break;
                // Back and Scout both lead to the same Back state.
                case "Button_Back":
                case "Button_Scout":
                    oneCardResultState = ScoutResultState.Back;
                    break;
                case "Button_Next":
                    oneCardResultState = ScoutResultState.Next;
                    break;
                case "Button_Detail":
                    oneCardResultState = ScoutResultState.Detail;
                    break;
                case "Button_Roulette":
                    oneCardResultState = ScoutResultState.Roulette;
                    break;
                case "Button_Result_Detail":
                case "Button_Roulette_Detail":
                    oneCardResultState = ScoutResultState.ResultDetail;
                    break;
            }
        }

        public void UnderPotision()
        {
            // Moves the background 100 units down in local space, with x and z reset to 0.
            bgObject.transform.localPosition = new Vector3(0, -100f, 0);
        }
    }
}
