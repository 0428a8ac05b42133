/*
 * Shows the result of a level-up or power-up on a large card view. RebirthLevelSet, SetPlayerCard
 * and SetManagerCard store the evolved card and set playerFlg. Each of them also registers
 * FinishedSpriteAnimation on a result sprite's TweenScale. When that tween ends,
 * FinishedSpriteAnimation finds the matching card component under baseCardParent and redraws it
 * with the stored data. OnClickNextButton turns the pressed button's name into resultState.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Scout;
using Zentenix.Define.BigCard;

namespace Zentenix
{
	public class LevelUpValues : MonoBehaviourExtends
	{

		/// <summary>
		/// Placeholder until RebirthLevelSet or SetPlayerCard replaces it with a wrapper of the
		/// received card.
		/// </summary>
		PlayerInfoExtends evolutionPlayer = new PlayerInfoExtends();
		ManagerCard evolutionManager = new ManagerCard();

		[System.Serializable]
		public class RebirthItem
		{
			public GameObject root;               // ルート
			public UISprite levelNumber;          // レベル番号SP
			public GameObject levelNumberObj;       // レベル番号SP親
			public GameObject levelMaxObj;          // MAXLevel
			public GameObject levelUpObj;           // レベルUpが表示される。
			public UISprite resultMessage; // LevelUPかLevel MAX
		}

		public GameObject baseCardParent;         // 召喚されるカードの親
		public List<GameObject> materialCardParent;// 吸収されるカードの親

		public RebirthItem rebirth;

		public List<Animator> animatorList;

		public UISprite resultMessage1; 	// Powerup!!SPの入った場所

		public UISprite resultMessage2;     // Powerup!!SPの入った場所
		public PlayerParameterFlashing flashing;

		public ScoutResultState resultState;

		public GameObject nextButton;

		public ScoutNextButtonsValue buttonsPrefab;

		BigCardValues bigCardValues;
		BigManagerCardValues bigManagerCardValues;
		/// <summary>
		/// Picks the branch in FinishedSpriteAnimation: RebirthLevelSet and SetPlayerCard set it to
		/// true, SetManagerCard sets it to false.
		/// </summary>
		bool playerFlg;


		public void RebirthLevelSet(Zentenix.ProtocolService.Param.PlayerInfo evolutionCard, ScoutResultType type)
		{
			var preRarity = evolutionCard.orverlapCount;
			rebirth.root.SetActive(true);
			rebirth.levelUpObj.SetActive(false);
			// RebirthMax hides the number and shows the MAX object. Otherwise only the number
			// sprite is changed, and levelNumberObj is not switched back on here.
			if (type == ScoutResultType.RebirthMax)
			{
				rebirth.levelNumberObj.SetActive(false);
				rebirth.levelMaxObj.SetActive(true);
			}
			else
			{
				// The sprite name is built from orverlapCount, so a count of 3 selects
				// "UIparts_SP_level_3".
				rebirth.levelNumber.spriteName = "UIparts_SP_level_" + preRarity;
			}

			playerFlg = true;
			evolutionPlayer = new PlayerInfoExtends(evolutionCard);

			TweenScale scale = rebirth.resultMessage.gameObject.GetComponent<TweenScale>();
			// The delegate names the method by string, so renaming FinishedSpriteAnimation
			// silently breaks this link. Add appends, so each call puts one more callback on the
			// same tween.
			scale.onFinished.Add(new EventDelegate(this, "FinishedSpriteAnimation"));
		}

		public void SetManagerCard(ManagerCard evolutionCard)
		{
			playerFlg = false;
			evolutionManager = evolutionCard;
			resultMessage1.spriteName = "UIparts_logo_powerup";
			resultMessage2.spriteName = "UIparts_logo_powerup";

			TweenScale scale = resultMessage1.gameObject.GetComponent<TweenScale>();
			scale.onFinished.Add(new EventDelegate(this, "FinishedSpriteAnimation"));
		}

		public void SetPlayerCard(Zentenix.ProtocolService.Param.PlayerInfo evolutionCard)
		{
			playerFlg = true;
			evolutionPlayer = new PlayerInfoExtends(evolutionCard);
			resultMessage1.spriteName = "UIparts_logo_powerup";
			resultMessage2.spriteName = "UIparts_logo_powerup";

			TweenScale scale = resultMessage1.gameObject.GetComponent<TweenScale>();
			scale.onFinished.Add(new EventDelegate(this, "FinishedSpriteAnimation"));
		}

		public void FinishedSpriteAnimation()
		{
			// In both branches the last child that has the component wins. If no child has it, the
			// field keeps its earlier value, which is null before the first match.
			if (playerFlg)
			{
				foreach (Transform trans in baseCardParent.transform)
				{
					if (trans.GetComponent<BigCardValues>() != null)
					{
						bigCardValues = trans.GetComponent<BigCardValues>();
					}
				}
				bigCardValues.SetViewData(evolutionPlayer, null, BigCardDispType.Full, false);
			}
			else
			{
				foreach (Transform trans in baseCardParent.transform)
				{
					if (trans.GetComponent<BigManagerCardValues>() != null)
					{
						bigManagerCardValues = trans.GetComponent<BigManagerCardValues>();
					}
				}
				bigManagerCardValues.SetViewData(evolutionManager, BigCardDispType.Full, false);
			}
		}

		public void OnClickWindow()
		{
		}

		public void OnClickNextButton()
		{
			// Only these two names change resultState. "Button_Next" maps to Skip and
			// "Button_Skip" maps to Finish; any other button leaves the state unchanged.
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
        public void PowerUpSet(Zentenix.ProtocolService.Param.HitPlayerInfo player)
		{
			// bigCardValues is assigned only in the player branch of FinishedSpriteAnimation, so
			// this passes whatever that branch last found.
			flashing.FlashingParamSet(player, bigCardValues);
		}
    }
}
