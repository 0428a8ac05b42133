using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Zentenix.ProtocolService.Param;

namespace Zentenix {
	public partial class TrainingStage {

		/// <summary>
		/// Resumes a session that was left off: the stage is rebuilt from the resume response (the
		/// card set and its cards in position order), the cards picked before the break are opened
		/// and logged again in order, and the session goes on from the next round without the
		/// start and shuffle effects. The stamina was paid when the session began, so no gauge
		/// is lit.
		/// </summary>
		private IEnumerator _coSetData_ResumeTrainingData(ResumeTrainingData data) {
			var res = data.resumeResponse;
			_data = new TrainingStageData();
			_data.cardData = new TrainingCardDrawerData();
			_data.cardData.cardSetId = res.cardSetId;
			_data.cardData.cardSetSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCardSet(res.cardSetId);
			_data.cardData.opdevInfo = data.opdevInfo;
			itemHolder.sceneData.SelectedTrainingSetData = _data.cardData;
			setStamina(0);

			setCardList(res.cardInfos);

			yield return _coShowStage();

			foreach (TrainingStageCardDrawer d in ui.cardDrawers) {
				TrainingStageCardData cd = d.getData();
				if (cd == null || cd.cardInfo == null || cd.cardInfo.isSelected != 1 || currentStage > NUM_STAGES - 1) {
					continue;
				}
				yield return StartCoroutine(d.PlayReverseCard(true));
				d.ShowResult();
				d.isEnabled = false;
				selectedCardList.Add(d);
				yield return StartCoroutine(_coShowLog(currentStage, cd));
				currentStage++;
			}

			// Not awaited, as in _coSetData_TrainingStageData.
			if (currentStage > NUM_STAGES - 1) {
				StartCoroutine(_coEndPhase());
			} else {
				StartCoroutine(_coSelectCardPhase(currentStage, false));
			}
		}

		/// <summary>Shows the stage of _data: the training name, the cards, the card set icon and the open animation.</summary>
		private IEnumerator _coShowStage() {
			ui.labelTrainingName.text = GetText(_data.cardData.cardSetSpec.Name);

			int index = 0;
			// Stops at the shorter of the drawer list and the server card list; an empty card list
			// would still index element zero and throw.
			foreach (TrainingStageCardDrawer d in ui.cardDrawers) {
				d.position = index;
				yield return StartCoroutine(d.SetData(_data.cardList[index], itemHolder));
				index++;
				if (index >= _data.cardList.Count) {
					break;
				}
			}

			SpriteLocation sp = CardImageHelper.GetCardIconImage(
				_data.cardData.cardSetSpec.Type,
				_data.cardData.cardSetSpec.PlayerKind,
				itemHolder.prefabs.cardImageStocker
				);
			if (sp != null) {
				ui.spriteTrainingIcon.atlas = sp.Atlas;
				ui.spriteTrainingIcon.spriteName = sp.SpriteName;
			}

			yield return StartCoroutine(playAnimaion(animations.openTraining, true));
		}

		/// <summary>Builds _data.cardList from the server's cards.</summary>
		private void setCardList(List<TrainingCardInfo> cardInfos) {
			_data.cardList = new List<TrainingStageCardData>();
			// Cards are sorted by position so list index matches the drawer index and the position
			// sent back when a card is picked.
			cardInfos.Sort((x, y) => x.position.CompareTo(y.position));
			foreach (TrainingCardInfo ci in cardInfos) {
				TrainingStageCardData d = new TrainingStageCardData();
				d.cardInfo = ci;
				d.cardSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingCard(ci.id);
				d.cardSetSpec = _data.cardData.cardSetSpec;
				_data.cardList.Add(d);
			}
		}
	}
}
