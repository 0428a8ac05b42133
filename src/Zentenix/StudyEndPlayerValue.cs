/*
 * Shows one player's study result: the player's new totals for six parameters, the amount each one
 * went up, and whether the player's potential is shown. SetPlayerInfo is the entry point. It
 * copies the gains into upParameter. updateParameter then writes and colours the gain labels by
 * success type. SetPlayerInfoParam writes the totals, and the gain labels start flashing. While
 * the game is running, OnValidate reruns updateParameter so that inspector edits to upParameter
 * show up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.Skill;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	public class StudyEndPlayerValue : MonoBehaviourExtends {

		/// <summary>
		/// Fixes the length of both param arrays and the number of label columns written.
		/// Info.param, ValueLabels and UpValueLabels need at least this many entries.
		/// </summary>
		const int ParamNumber = 6;

		[System.Serializable]
		public class WidgetCollection {
			public MiniCardDrawer MiniCard = null;
			public GameObject AwakeIcon = null;
			public GameObject BigSuccessIcon = null;
			public GameObject BGParameter = null;
			public GameObject ParameterLabelList = null;
			public GameObject UpParameterLabelList = null;
			public GameObject Potential = null;
			public List<UILabel> ValueLabels = null;
			public List<UILabel> UpValueLabels = null;
		}
		public WidgetCollection Widgets = null;

		[System.Serializable]
		public class Parameter {
			public int[] param = new int[ParamNumber];
		}

		public PlayerParameterFlashing Flash;

		private bool isStarted = false;
		public ArrivalPlayerInfo Info = null;
		public Parameter upParameter = new Parameter();
		public Parameter parameter = new Parameter();

        /// <summary>
        /// Index 0 is the neutral colour for totals and for zero gains. Indexes 1 to 3 are the gain
        /// colours for success types 4, 3, and 1 or 2, as chosen in SetColumn.
        /// </summary>
        private readonly Dictionary<int, Color32> parameterColor = new Dictionary<int, Color32> {
			{0, new Color32(0xFF, 0xFF, 0xFF, 0xFF)},
			{1, new Color32(0xFF, 0x41, 0x41, 0xFF)},
			{2, new Color32(0xFF, 0x71, 0x39, 0xFF)},
			{3, new Color32(0xFF, 0xDB, 0x4D, 0xFF)}
		};
		private void Start() {
			isStarted = true;

		}
		private void Update() {
		}

		/// <summary>
		/// Hides each gain label, shows the matching total label, and starts the flashing coroutine
		/// on the gain labels again.
		/// </summary>
		public void FlashingParamRestart() {
			for(int i = 0; i < Widgets.ValueLabels.Count; i++) {
				Widgets.UpValueLabels[i].gameObject.SetActive(false);
				Widgets.ValueLabels[i].gameObject.SetActive(true);
				StartCoroutine(Flash.CoFlashingParamLabel(Widgets.UpValueLabels));
			}
		}

		/// <summary>
		/// isStarted keeps inspector edits from calling updateParameter before Start. Without it,
		/// Info may still be null.
		/// </summary>
		void OnValidate() {
			if(true == isStarted) {
				updateParameter();
			}
        }

		/// <summary>
		/// Calls updateParameter only after the gains are copied, because it reads upParameter and
		/// Info.successType.
		/// </summary>
		public void SetPlayerInfo(ArrivalPlayerInfo playerInfo) {
			Info = playerInfo;
			Widgets.MiniCard.SetPlayerInfo(Info.afterPlayerInfo);
			for(int i = 0; i < ParamNumber; i++) {
				upParameter.param[i] = Info.param[i];
			}

			updateParameter();
			SetPlayerInfoParam(playerInfo.afterPlayerInfo);
			StartCoroutine(Flash.CoFlashingParamLabel(Widgets.UpValueLabels));

			// The potential row starts hidden and is shown only when afterPlayerInfo exists,
			// IsOriginal is true, potentialId is nonzero and a spec is found. The label then reads
			// the potential name, " Lv" and the level, for example "name Lv3".
			Widgets.Potential.SetActive(false);
			if(null != playerInfo.afterPlayerInfo &&
				playerInfo.afterPlayerInfo.IsOriginal() &&
				0 != playerInfo.afterPlayerInfo.potentialId) {
				var potentialSpec = ApplicationModel.Instance.GetPotentialInfoSpec(playerInfo.afterPlayerInfo.potentialId, playerInfo.afterPlayerInfo.potentialLv);
				if(null != potentialSpec) {
					var text = MonoBehaviourSingleton<TextManager>.Instance.GetText(potentialSpec.TextIdName);
					Widgets.Potential.SetActive(true);
					var label = Widgets.Potential.FindChild("Label_Potential", true);
					if(label != null)
						label.GetComponent<UILabel>().text = text + " Lv" + potentialSpec.Level;
					SeHandler.Instance.Play(1034);
				}
			}

		}

		public void SetEmptyInfo() {
			Widgets.BGParameter.SetActive(false);
			Widgets.ParameterLabelList.SetActive(false);
			Widgets.UpParameterLabelList.SetActive(false);
			Widgets.MiniCard.gameObject.SetActive(false);
			Widgets.Potential.SetActive(false);

		}

		/// <summary>
		/// Success type 4 turns on the awake icon and type 3 turns on the big-success icon. Neither
		/// icon is switched off here, so an earlier activation stays.
		/// </summary>
		private void updateParameter() {
			for(int i = 0; i < ParamNumber; i++) {
				SetColumn(i, upParameter.param[i], Info.successType);
			}
			if(Info.successType == 4) {
				NGUITools.SetActive(Widgets.AwakeIcon, true);
			}
			if(Info.successType == 3) {
				NGUITools.SetActive(Widgets.BigSuccessIcon, true);
			}
		}

		/// <summary>
		/// Writes each capability sum computed by PlayerInfoExtends into the total label for that
		/// column, always in the neutral colour.
		/// </summary>
		private void SetPlayerInfoParam(PlayerInfo info) {
            PlayerInfoExtends pie = new PlayerInfoExtends(info);
            for(int i = 0; i < ParamNumber; i++) {
		        Widgets.ValueLabels[i].text = pie.playerCapabilities[i].CapabilitySum.ToString();
		        Widgets.ValueLabels[i].color = parameterColor[0];
		    }
		}

		/// <summary>
		/// A positive gain gets the COMM_ADDITION text as a prefix. A value of 5 becomes that text
		/// followed by "5", and 0 is shown as "0". The colour depends on successType only when the
		/// gain is positive. For example, 5 with type 3 uses colour 2, and 0 with any type uses
		/// colour 0.
		/// </summary>
		private void SetColumn(int index, int value, int successType) {
			if(0 < value) {
				Widgets.UpValueLabels[index].text = GetText(TextId.COMM_ADDITION) + value.ToString();
			} else if(0 == value) {
				Widgets.UpValueLabels[index].text = value.ToString();
			}

			if(successType == 4) {
				if(value > 0) {
					Widgets.UpValueLabels[index].color = parameterColor[1];
				} else {
					Widgets.UpValueLabels[index].color = parameterColor[0];
				}
			} else if(successType == 3) {
				if(value > 0) {
					Widgets.UpValueLabels[index].color = parameterColor[2];
				} else {
					Widgets.UpValueLabels[index].color = parameterColor[0];
				}
			} else if(successType == 1 || successType == 2) {
				if(value > 0) {
					Widgets.UpValueLabels[index].color = parameterColor[3];
				} else {
					Widgets.UpValueLabels[index].color = parameterColor[0];
				}
			} else {
				Widgets.UpValueLabels[index].color = parameterColor[0];
			}

		}

	}
}
