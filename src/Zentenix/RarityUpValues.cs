/*
 * Holds the scene references for the rarity-up effect screen. It turns on one effect object, turns
 * Next and Skip clicks into a resultState value, and hands parameter blinking to the
 * PlayerParameterFlashing component.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.BigCard;
using Zentenix.ProtocolService.Param;
using Zentenix.Scout;

namespace Zentenix
{
    /// <summary>
    /// SC02801-1 昇華演出画面
    /// </summary>
    public class RarityUpValues : MonoBehaviourExtends 
	{
		[System.Serializable]
		public class RebirthItem
		{
			public GameObject root;
			public UISprite levelNumber;
			public GameObject levelNumberObj;
			public GameObject levelMaxObj;
		}
		

		public GameObject baseCardParent;
        public List<UnityEngine.GameObject> materialCardParent;
		public GameObject rarityUpCard;
	    public List<Animator> animatorList;
	    public GameObject starLeft;
		public GameObject starRight;
	    public GameObject nextButton;
        public GameObject[] effects;
        public PlayerParameterFlashing flashing;
	    public ScoutNextButtonsValue buttonsPrefab;
	    public RebirthItem rebirth;

        // 中断フラグ
        public ScoutResultState resultState;

        private BigCardValues resultCardValues;
		private BigManagerCardValues resultManagerCardValues;

        /// <summary>
        /// Deactivates every effect, then activates the one at the given index, so that just one is
        /// on. The index must lie within effects.
        /// </summary>
        public void SetEffect(int effect)
        {
            foreach (GameObject obj in effects)
            {
                obj.SetActive(false);
            }
            effects[effect].SetActive(true);
        }

        public void OnDestroy()
        {
        }

        /// <summary>
        /// スターのアニメーション終了
        /// </summary>
        public void ManagerFinishedOverLapStarAnimation()
        {
		}

		/// <summary>
		/// 「>>」ボタンを押した場合
		/// </summary>
		public void OnClickWindow()
        {

		}

        /// <summary>
        /// 次に行くボタンを押した場合
        /// </summary>
        public void OnClickNextButton()
        {
            // Next maps to Skip and Skip maps to Finish; any other button name leaves resultState
            // unchanged.
            switch (UIButton.current.name)
            {
                case "Button_Next":
                    resultState = ScoutResultState.Skip;
                    break;
                case "Button_Skip":
                    resultState = ScoutResultState.Finish;
                    break;
            }
        }

        /// <summary>
        /// Passes resultCardValues to FlashingParamSet, which reads that card's front labels, so
        /// the field must hold a card before this is called.
        /// </summary>
        public void PowerUpSet(HitPlayerInfo player)
        {
            flashing.FlashingParamSet(player, resultCardValues);
        }
    }
}
