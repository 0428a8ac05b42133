/*
 * Static helpers that fill facility detail widgets: lists of compatible companies, effect values
 * with a compatibility bonus, localized bracket wrapping, event effect messages and a count text.
 * They read company, effect-event and point data from the ApplicationModel singleton and localized
 * strings from TextManager, and write straight into the NGUI labels they are given. The
 * component's own Start and Update are empty, so all work goes through the static methods.
 */
namespace Zentenix {
    using System.Collections.Generic;
    using UnityEngine;
    using Zentenix.Define;
    using Zentenix.HomeTown;
    using Zentenix.ProtocolService.Param;

    public class HomeTownUIUtility : MonoBehaviourExtends {
        [System.Serializable]
        public class Parameter {
            public UILabel Base;
            public UILabel Compatibility;
        }

        [System.Serializable]
        public class FacilityCompatibilityItem {
            public GameObject Parent;
            public UILabel Companies;
        }

        /// <summary>
        /// Display caps: when both kinds are present, at most 2 good names and 3 names in total are
        /// shown; a kind shown on its own may list up to 3.
        /// </summary>
        private const int GoodCompatibilityCount = 2;
        private const int BadCompatibilityCount = 2;
        private const int CompatibilityMaxCount = 3;

        private void Start() {
        }

        private void Update() {
        }

        /// <summary>
        /// 施設相性の設定 
        /// </summary>
        /// <param name="compatibilities"></param>
        /// <param name="good"></param>
        /// <param name="bad"></param>
        /// <param name="none"></param>
        public static void SetFacilityCompatibility(
              List<FacilityCompatibility> compatibilities
            , FacilityCompatibilityItem good
            , FacilityCompatibilityItem bad
            , FacilityCompatibilityItem none) {

            // Both labels are cleared first, on the empty path too, so no names from an earlier
            // call remain.
            good.Companies.text = string.Empty;
            bad.Companies.text = string.Empty;

            // The "none" group is visible only for an empty list.
            NGUITools.SetActive(none.Parent, compatibilities.Count == 0);
            if (compatibilities.Count == 0) {
                NGUITools.SetActive(good.Parent.gameObject, false);
                NGUITools.SetActive(bad.Parent.gameObject, false);
                return;
            }

            // タイプ順にソートして
            compatibilities.Sort(delegate (FacilityCompatibility x, FacilityCompatibility y) {
                // Sorts the caller's list in place by type; the good and bad lists below are
                // sorted again by company id, so this order only matters for the list the caller
                // keeps.
                return x.type - y.type;
            });

            // 良い相性を会社ID順に
            List<FacilityCompatibility> gc = compatibilities.FindAll(x => {
                return x.type == (int)Define.CompatibilityType.Good;
            });
            gc.Sort(delegate (FacilityCompatibility x, FacilityCompatibility y) {
                return x.companyId - y.companyId;
            });
            // 悪い相性を会社ID順に
            List<FacilityCompatibility> bc = compatibilities.FindAll(x => {
                return x.type == (int)Define.CompatibilityType.Bad;
            });
            bc.Sort(delegate (FacilityCompatibility x, FacilityCompatibility y) {
                return x.companyId - y.companyId;
            });

            // Types other than Good and Bad count toward neither list; if both lists are empty,
            // both groups stay visible with empty text.
            bool allGood = (gc.Count != 0 && bc.Count == 0);
            bool allBad = (gc.Count == 0 && bc.Count != 0);
            
            int goodCount = 0;
            // 良い相性の会社名取得
            foreach (var item in gc) {
                CompanySpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedCompanySpec(item.companyId);
                if (spec == null) {
                    // A company without a spec is skipped and does not use up a display slot.
                    continue;
                }
                //最大表示会社数チェック
                if (!allGood && goodCount >= GoodCompatibilityCount) {
                    break;
                }
                else if (allGood && goodCount >= CompatibilityMaxCount) {
                    break;
                }

                // A newline goes before every name except the first.
                if (goodCount >= 1) {
                    good.Companies.text += "\n";
                }
                good.Companies.text += spec.Name;
                goodCount++;
            }

            // Example: 3 good and 2 bad companies give 2 good names, then 1 bad name because the
            // total reaches 3; 1 good and 4 bad give 1 good name and 2 bad names.
            int badCount = 0;
            // 悪い相性の会社名取得
            foreach (var item in bc) {
                CompanySpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedCompanySpec(item.companyId);
                if (spec == null) {
                    continue;
                }
                //最大表示会社数チェック
                if (!allBad && (goodCount + badCount) >= CompatibilityMaxCount) {
                    break;
                }
                else if (allBad && badCount >= CompatibilityMaxCount) {
                    break;
                }

                if (badCount >= 1) {
                    bad.Companies.text += "\n";
                }
                bad.Companies.text += spec.Name;
                badCount++;
            }

            // The bad group is placed below the good label: its y is the good parent's y minus the
            // good label's height and a 2-unit gap. When only bad names are shown, the good group
            // is hidden and the bad group takes the good parent's exact position.
            var size = good.Companies.localSize.y;
            var localPos = good.Parent.transform.localPosition;

            NGUITools.SetActive(good.Parent.gameObject, !allBad);
            NGUITools.SetActive(bad.Parent.gameObject, !allGood);

            Vector3 pos;

            if (allBad) {
                pos = localPos;
            }
            else {
                pos = new Vector3(localPos.x, localPos.y - size - 2.0f);
            }
            bad.Parent.transform.localPosition = pos;
        }


        /// <summary>
        /// Shows the entry of effects whose type matches code, with a plus sign from AddPlusMark,
        /// or empty text when there is none. If compEffects holds a non-zero entry of the same
        /// type, that value is written in brackets, in a colour chosen by ChangeTextColor against
        /// 0.
        /// </summary>
        public static void SetEffects(
              FacilityEffectCode code
            , Parameter param
            , List<Effects> effects
            , List<CompatibilityEffect> compEffects = null) {
            var baseEffect = effects.Find(x => {
                return x.type == (int)code;
            });


            if (param != null && param.Base != null) {
                if (baseEffect == null) {
                    param.Base.text = string.Empty;
                }
                else {
                    param.Base.text = BuildingUtility.AddPlusMark(baseEffect.value);
                }

                // 相性影響系は初期化
                param.Compatibility.text = string.Empty;
            }

            // With no compatibility data, or a missing or zero entry, the bracket label keeps the
            // empty text set above.
            if (compEffects == null) {
                return;
            }
            var compEffect = compEffects.Find(x => {
                return x.type == (int)code;
            });
            if (compEffect == null) {
                return;
            }
            if (compEffect.value == 0) {
                return;
            }
            var color = BuildingUtility.ChangeTextColor(compEffect.value, 0);
            param.Compatibility.color = color;
            var addStr = BuildingUtility.AddPlusMark(compEffect.value);
            param.Compatibility.text = ParenthesesStyle(addStr);
        }

        /// <summary>
        /// Wraps str in the localized left and right brackets; GothicParenthesesStyle below does
        /// the same with the gothic bracket texts.
        /// </summary>
        public static string ParenthesesStyle(string str) {
            return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_LEFT_PARENTHESES) + str + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_RIGHT_PARENTHESES);
        }

        public static string GothicParenthesesStyle(string str) {
            return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_LEFT_GOTHIC_PARENTHESIS) + str + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_RIGHT_GOTHIC_PARENTHESIS);
        }

        /// <summary>
        /// Fills the labels in order with the texts for effectIds, and blanks labels beyond the
        /// last id. An id without a spec leaves its label empty and is tried again for the next
        /// label, because the index advances only after a successful lookup.
        /// </summary>
        public static void SetEventEffectMess(List<UILabel> labels, List<int> effectIds) {
            int effectIndex = 0;

            foreach (var label in labels) {
                label.text = string.Empty;

                if (effectIds.Count <= effectIndex) {
                    continue;
                }

                EffectEventTextSpec effectEventSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetEffectEventTextSpec(effectIds[effectIndex]);
                if (effectEventSpec == null) {
                    continue;
                }

                label.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(effectEventSpec.TextId);

                effectIndex++;
            }
        }

        /// <summary>
        /// Sets the Count0 wildcard to pointInfo.vm and returns the TICKET_BALL_NUM text with that
        /// wildcard set.
        /// </summary>
        public static string GetHaveTukutamaCount() {
            MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.Count0, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm.ToString());
            return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TICKET_BALL_NUM);
        }
    }
}
