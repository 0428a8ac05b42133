/*
 * One row of a facility list: it names a facility with its category and level, shows a state icon,
 * and passes its data to a callback when tapped. FacilityItem gives home-town and warehouse
 * facilities one shape, derives a display state from a cached construction state, the event status
 * and facilityStatus, and can produce a bare FacilityList. SetViewData stores the item that
 * OnClick later hands to the callback set through SetClickCallBack. The FacilityState ordinal also
 * serves as the index into FacilityStateIconList, so the two must stay in the same order.
 */
namespace Zentenix {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Zentenix.Define;
    using Zentenix.HomeTown;
    using Zentenix.ProtocolService.Param;

    public class InstitutionFinishedListItem : UIElement {
        /// <summary>
        /// Common view of a facility built from either server type; its lists are the source
        /// object's own list references, not copies.
        /// </summary>
        public class FacilityItem {
            public FacilityItem(HomeTownFacility facility) {
                this.facilityId = facility.facilityId;
                this.townItemId = facility.townItemId;
                this.facilityKind = (FacilityKind)facility.facilityType;
                this.explanation = facility.explanation;
                this.effects = facility.effects;
                this.facilityCompatibilities = facility.facilityCompatibilities;
                this.compatibilityEffects = facility.compatibilityEffects;
                this.effectId = facility.effectId;

                this.facilityStatus = facility.facilityStatus;
                this.eventStatus = facility.eventStatus;
            }

            /// <summary>
            /// Warehouse facilities get no compatibility effects, status 0 and no event, so their
            /// State can come only from the cached construction state.
            /// </summary>
            public FacilityItem(WarehouseFacility facility) {
                this.facilityId = facility.facilityId;
                this.townItemId = facility.townItemId;
                this.facilityKind = (FacilityKind)facility.facilityType;
                this.explanation = facility.explanation;
                this.effects = facility.effects;
                this.facilityCompatibilities = facility.facilityCompatibilities;
                this.compatibilityEffects = new List<CompatibilityEffect>();
                this.effectId = facility.effectId;

                this.facilityStatus = 0;
                this.eventStatus = null;
            }

            public int facilityId;
            public long townItemId;
            public FacilityKind facilityKind;
            public string explanation;
            public List<Effects> effects;
            public List<FacilityCompatibility> facilityCompatibilities;
            public List<CompatibilityEffect> compatibilityEffects;
            public List<int> effectId;

            public int facilityStatus { get; private set; }
            public EventStatus eventStatus { get; private set; }

            private FacilityState buildingState = FacilityState.None;

            /// <summary>
            /// Priority order: a cached construction state wins, then an active event (eventType
            /// non-zero), then facilityStatus 1 for LevelUp or 2 for LevelMax; anything else is
            /// None.
            /// </summary>
            public FacilityState State {
                get {
                    if (this.buildingState != FacilityState.None) {
                        return this.buildingState;
                    }
                    if(this.eventStatus != null && this.eventStatus.eventType != 0) {
                        return FacilityState.Event;
                    }
                    if (this.facilityStatus == 1) {
                        return FacilityState.LevelUp;
                    }
                    else if (this.facilityStatus == 2) {
                        return FacilityState.LevelMax;
                    }
                    return FacilityState.None;
                }
            }

            /// <summary>
            /// アイコンのスプライト名を返却
            /// </summary>
            public string iconSpriteName {
                // Example: LevelMax has ordinal 2 and picks the levelmax sprite; an ordinal
                // outside the list gives an empty name.
                get {
                    int index = (int)State;
                    if ((index >= 0) && (index < FacilityStateIconList.Count)) {
                        return FacilityStateIconList[index];
                    }
                    return string.Empty;
                }
            }

            /// <summary>
            /// Recomputes buildingState from capitalizedFacilityInfoDictonary, keyed by townItemId.
            /// Status 1 or 3 gives UnderConstruction when a task with the same facilityId and
            /// townItemId exists, and FinishConstruction otherwise. A missing entry or any other
            /// status leaves None, so State falls back to the event and level checks.
            /// </summary>
            public void CacheBuildingConstructionState() {
                this.buildingState = FacilityState.None;

                FacilityInfo facilityInfo = null;

                if (facilityInfo == null) {
                    Dictionary<long, FacilityInfo> storage = MonoBehaviourSingleton<ApplicationModel>.Instance.capitalizedFacilityInfoDictonary;
                    if (storage.ContainsKey(townItemId)) {
                        facilityInfo = storage[townItemId];
                    }
                }

                if (facilityInfo != null) {
                    if (facilityInfo.status != (int)FacilityState.None) {
                        if (facilityInfo.status == 1 || facilityInfo.status == 3) {
                            //戻るキーの誤入力によるバグ対策
                            TaskInfo task = MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo.FirstOrDefault(x => {
                                return x.facilityId == facilityInfo.facilityId && x.townItemId == facilityInfo.townItemId;
                            });

                            if (task == null) {
                                this.buildingState = FacilityState.FinishConstruction;
                            }
                            else {
                                this.buildingState = FacilityState.UnderConstruction;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Company name from the spec looked up by facilityId, or "---" when no spec exists.
            /// </summary>
            public string FacilityName {
                get {
                    TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(facilityId);
                    if (spec != null) {
                        return spec.CompanyName;
                    }
                    return "---";
                }
            }

            //-----------------------------------------
            // Static Method
            //-----------------------------------------
            /// <summary>
            /// HomeTownFacility[]からFacilityItem[]に変換する
            /// </summary>
            public static List<FacilityItem> GetFacilityItemList(List<HomeTownFacility> facilities) {
                // Converts each facility in input order; an empty input gives an empty list.
                List<FacilityItem> list = new List<FacilityItem>();
                foreach(var facility in facilities) {
                    list.Add(new FacilityItem(facility));
                }
                return list;
            }

            public static List<FacilityItem> GetFacilityItemList(List<WarehouseFacility> facilities) {
                List<FacilityItem> list = new List<FacilityItem>();
                foreach (var facility in facilities) {
                    list.Add(new FacilityItem(facility));
                }
                return list;
            }

            /// <summary>
            /// Builds a FacilityList carrying only id, type and explanation. Costs and counts are
            /// zero, compTime is the string form of a zero TimeSpan, and every list is new and
            /// empty.
            /// </summary>
            public FacilityList ToFacilityList() {
                var facility = new FacilityList();
                facility.facilityId = this.facilityId;
                facility.facilityType = (int)this.facilityKind;
                facility.explanation = this.explanation;
                facility.ap = 0;
                facility.vm = 0;
                facility.vm = 0;
                facility.mp = 0;
                facility.count = 0;
                facility.countMax = 0;
                facility.compTime = TimeSpan.Zero.ToString();
                facility.effects = new List<Effects>();
                facility.levelupCost = new LevelupCost();
                facility.specialOffer = 0;
                facility.facilityCompatibilities = new List<FacilityCompatibility>();
                facility.offerYp = 0;
                facility.effectId = new List<int>();
                facility.facilityErrorInfo = new List<FacilityErrorInfo>();

                return facility;
            }
        }
        /// <summary>
        /// The ordinals index FacilityStateIconList.
        /// </summary>
        public enum FacilityState {
            None = 0,
            LevelUp,
            LevelMax,
            UnderConstruction,
            FinishConstruction,
            Event,
        }

        /// <summary>
        /// One sprite name per FacilityState, in enum order; None has no icon.
        /// </summary>
        private static readonly List<string> FacilityStateIconList = new List<string>() {
            string.Empty,                               //さわれます状態
            "UIparts_icon_list_levelup",                //系列強化可能
            "UIparts_icon_list_levelmax",               //系列強化レベルMax
            "UIparts_icon_list_building",               //建設中
            "UIparts_icon_list_buildfinish",            //建設完了、起動ボタンでタスクを消す
            "UIparts_icon_list_event",                  // 施設イベント中
        };

        public UILabel Name;

        public UIButtonCustom Selecter;

        /// <summary>
        /// Set by SetClickCallBack; OnClick calls it with the current item.
        /// </summary>
        private System.Action<FacilityItem> action;

        /// <summary>
        /// Looked up by the child name "Icon" on each SetViewData call until it is found, then
        /// reused.
        /// </summary>
        private UISprite icon;

        public FacilityItem facility { get; private set; }

        void Start() {
            EventDelegate.Add(Selecter.onClick, OnClick);
        }

        /// <summary>
        /// Stores the item and refreshes its construction state before State is read for the icon.
        /// When the category has text, the name starts with that category in gothic brackets,
        /// followed by the company name, a space, the level label and the level; otherwise only the
        /// latter part is shown.
        /// </summary>
        public void SetViewData(FacilityItem facility, TownInstitutionSpec spec) {
            this.facility = facility;
            this.facility.CacheBuildingConstructionState();

            var nameStr = spec.CompanyName + " " + GetText(TextId.COMM_PARAMETER_LEVEL) + spec.Level;
            var typeStr = BuildingUtility.GetCotegoryName((Define.CommonDefine.TownType)spec.Category);
            //タイプ(建造物|道路|広場|街灯|街灯(大))
            if (typeStr != string.Empty) {
                nameStr = HomeTownUIUtility.GothicParenthesesStyle(typeStr) + nameStr;
            }
            Name.text = nameStr;

            if (icon == null) {
                GameObject ob = UnityExtention.FindChild(gameObject, "Icon");
                if (ob != null) {
                    icon = ob.GetComponent<UISprite>();
                }
            }

            if (icon != null) {
                // The icon is hidden for None, and otherwise shows the sprite for the current
                // state.
                icon.gameObject.SetActive(this.facility.State != FacilityState.None);
                if (icon.gameObject.activeSelf) {
                    icon.spriteName = this.facility.iconSpriteName;
                }
            }
        }

        public void SetClickCallBack(System.Action<FacilityItem> callback) {
            this.action = callback;
        }

        /// <summary>
        /// After the sound plays, the callback receives the item stored by the last SetViewData
        /// call.
        /// </summary>
        private void OnClick() {
            if (UIButton.current == this.Selecter) {
                SeHandler.Instance.Play((int)Zentenix.Define.SE_LABEL.UI_2021_SE_02_BUTTON_1);

                this.action(facility);
            }
        }
    }
}
