/*
 * Provides static helpers for hometown facility screens: sponsor icon sprites with a per-type
 * placeholder, scaling and placing facility artwork against a background, pass-through calls to
 * FacilityPrefabManager, colors and plus marks for parameter values, localized category names, and
 * the checks that decide whether a facility can be built or levelled up. The condition checks turn
 * Conditions lists and cost data into a list of FacilityConditionCode values, and can build
 * display text in a ref string as they go. SetBuildConditionErrorMess and the ShowBuildErrorWindow
 * overloads then turn such a list into one caution line or one caution window, each by a fixed
 * priority order. State is shared through statics: the ApplicationModel reference and the three
 * text colors, which an instance's Start fills from its inspector fields. The condition helpers
 * read the static model without fetching it, so Start, SetSponsorIconSpriteName or ReSizeObject
 * must have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.HomeTown;
using System.Text.RegularExpressions;
using GetFacilityDetail = Zentenix.ProtocolService.GetFacilityDetail;

namespace Zentenix
{
    /// <summary>
    /// HomeTownAssets内のアセットを利用側で利用できるUtilクラス 
    /// </summary>
    public class BuildingUtility : MonoBehaviourExtends
    {

        /// <summary>
        /// Placeholder sprite names that GetDummyIconSpriteName returns when a sponsor company's
        /// own image is not valid in the icon's atlas, one constant per SponsorCompanyType value.
        /// </summary>
        private const string DUMMY_SPONSER_ICON_LIFE = "Li_001";
        private const string DUMMY_SPONSER_ICON_TRAFFIC = "Li_001";
        private const string DUMMY_SPONSER_ICON_ECONOMY = "Ec_001";
        private const string DUMMY_SPONSER_ICON_AMUSEMENT = "Am_001";

        //施設画像の調整係数
        private const float EDIT_SIZE_RATE_1 = 1.50f;
        /// <summary>
        /// Together with the rate above and the two below, these map a facility's larger footprint
        /// side to a scale in ReSizeObject: side 1 gives 1.5, 2 gives 1.3, 3 gives 1.15, 4 gives 1
        /// and 5 gives 0.9, so smaller facilities start out drawn larger.
        /// </summary>
        private const float EDIT_SIZE_RATE_2 = 1.30f;
        private const float EDIT_SIZE_RATE_3 = 1.15f;
        private const float EDIT_SIZE_RATE_4 = 1f;
        /// <summary>
        /// 0.9 is the only rate below 1, so a side-5 facility starts slightly shrunk before any
        /// background limit is applied.
        /// </summary>
        private const float EDIT_SIZE_RATE_5 = 0.90f;
        /// <summary>
        /// Used as the cap in height mode, and as the height multiplier for every facility larger
        /// than 5.
        /// </summary>
        private const float EDIT_SIZE_RATE_OVER = 1.2f;    //上限(6以上はすべてこの値となる)

        //Paramテキスト用色
        public static Color textColorPlus;
        /// <summary>
        /// Shared colors returned by ChangeTextColor for values below, above or equal to the
        /// comparison value.
        /// </summary>
        public static Color textColorMinus;
        public static Color textColorDefault;
        public Color _textColorPlus;
        public Color _textColorMinus;
        public Color _textColorDefault;

        /// <summary>
        /// Shared model reference for the static helpers. Start, SetSponsorIconSpriteName and
        /// ReSizeObject assign it; the condition and window helpers read it without assigning it.
        /// </summary>
        private static ApplicationModel model;

        //スポンサー施設アイコンの種類
        public enum SponsorCompanyType{
            /// <summary>
            /// Values are compared with CompanySpec.Type through a cast in
            /// SetSponsorIconSpriteName, so their numbers must line up with that field's numbering.
            /// </summary>
            None = 0,
            Life,
            Traffic,
            Economy,
            AmuseMent
        }

        //施設のサブカテゴリー
        public enum SubCotegoryId{
            /// <summary>
            /// Ids are grouped by hundreds: 1 to 3, 101 to 104, 201 to 204 and 301 to 304, and each
            /// group lines up with the town type it is listed under in CotegoryDic.
            /// </summary>
            HOUSE = 1,
            RETAIL = 2,
            RESTAURANT = 3,
            CAR = 101,
            TRANSPORT = 102,
            RAILWAY_AVIATION = 103,
            MINIMAL = 104,
            MEDIA = 201,
            FINANCE = 202,
            OTHER = 203,
            MANUFACTURING = 204,
            ENTERTAINMENT = 301,
            SPORT = 302,
            LEISURE = 303,
            LANDMARK = 304
        }

        /// <summary>
        /// Maps each subcategory to the text id that GetSubCotegoryName resolves; an id left out of
        /// this table gives an empty name rather than an exception.
        /// </summary>
        public static Dictionary<SubCotegoryId, string> SubcotegoryNameDic = new Dictionary<SubCotegoryId, string>() {
            {SubCotegoryId.HOUSE, TextId.HOMETOWN_SUBCOTEGORY_HOUSE},
            {SubCotegoryId.RETAIL, TextId.HOMETOWN_SUBCOTEGORY_RETAIL},
            {SubCotegoryId.RESTAURANT, TextId.HOMETOWN_SUBCOTEGORY_RESTAURANT},
            {SubCotegoryId.CAR, TextId.HOMETOWN_SUBCOTEGORY_CAR},
            {SubCotegoryId.TRANSPORT, TextId.HOMETOWN_SUBCOTEGORY_TRANSPORT},
            {SubCotegoryId.RAILWAY_AVIATION, TextId.HOMETOWN_SUBCOTEGORY_RAILWAY_AVITATION},
            {SubCotegoryId.MINIMAL, TextId.HOMETOWN_SUBCOTEGORY_MINIMAL},
            {SubCotegoryId.MEDIA, TextId.HOMETOWN_SUBCOTEGORY_MEDIA},
            {SubCotegoryId.FINANCE, TextId.HOMETOWN_SUBCOTEGORY_FINANCE},
            {SubCotegoryId.OTHER, TextId.HOMETOWN_SUBCOTEGORY_OTHER},
            {SubCotegoryId.MANUFACTURING, TextId.HOMETOWN_SUBCOTEGORY_MANUFACTURING},
            {SubCotegoryId.ENTERTAINMENT, TextId.HOMETOWN_SUBCOTEGORY_ENTERTAINMENT},
            {SubCotegoryId.SPORT, TextId.HOMETOWN_SUBCOTEGORY_SPORT},
            {SubCotegoryId.LEISURE, TextId.HOMETOWN_SUBCOTEGORY_LEISURE},
            {SubCotegoryId.LANDMARK, TextId.HOMETOWN_SUBCOTEGORY_LANDMARK}
        };

        /// <summary>
        /// Text ids for the four town types, used by GetCotegoryName; any other TownType value
        /// gives an empty name.
        /// </summary>
        public static Dictionary<Define.CommonDefine.TownType, string> CotegoryNameDic = new Dictionary<Define.CommonDefine.TownType, string>() {
            {Define.CommonDefine.TownType.Life, TextId.HOMETOWN_LIFE},
            {Define.CommonDefine.TownType.Traffic, TextId.HOMETOWN_TRAFFIC},
            {Define.CommonDefine.TownType.Economy, TextId.HOMETOWN_ECONOMY},
            {Define.CommonDefine.TownType.Amusement, TextId.HOMETOWN_AMUSEMENT}
        };

        /// <summary>
        /// MINIMAL appears under Life, Traffic and Amusement, so one subcategory can belong to more
        /// than one town type.
        /// </summary>
        public static Dictionary<Define.CommonDefine.TownType, List<SubCotegoryId>> CotegoryDic = new Dictionary<Define.CommonDefine.TownType, List<SubCotegoryId>>() {
            {Define.CommonDefine.TownType.Life,  new List<SubCotegoryId>{
                SubCotegoryId.RETAIL,
                SubCotegoryId.RESTAURANT,
                SubCotegoryId.HOUSE,
                SubCotegoryId.MINIMAL}
            },
            {Define.CommonDefine.TownType.Traffic, new List<SubCotegoryId>{
                SubCotegoryId.CAR,
                SubCotegoryId.TRANSPORT,
                SubCotegoryId.RAILWAY_AVIATION,
                SubCotegoryId.MINIMAL}
            },
            {Define.CommonDefine.TownType.Economy, new List<SubCotegoryId>{
                SubCotegoryId.OTHER,
                SubCotegoryId.MEDIA,
                SubCotegoryId.FINANCE,
                SubCotegoryId.MANUFACTURING}
            },
            {Define.CommonDefine.TownType.Amusement, new List<SubCotegoryId>{
                SubCotegoryId.SPORT,
                SubCotegoryId.LEISURE,
                SubCotegoryId.ENTERTAINMENT,
                SubCotegoryId.MINIMAL} 
            }
        };

        /// <summary>
        /// 初期化
        /// </summary>
        void Start()
        {
            // Copies the inspector colors into statics so static helpers can use them. Until some
            // instance runs Start, the statics keep their default values.
            model = MonoBehaviourSingleton<ApplicationModel>.Instance;
            // Every instance that starts overwrites the shared statics, so when several instances
            // exist the one that starts last decides the colors for all callers.
            textColorMinus = this._textColorMinus;
            textColorPlus =  this._textColorPlus;
            textColorDefault =  this._textColorDefault;
        }
        void Update(){}
        void OnDestroy(){}

        /// <summary>
        /// スポンサー施設アイコンのスプライトネーム設定
        /// </summary>
        public static bool SetSponsorIconSpriteName(int facilityId, UISprite icon)
        {
            // The static model is set in Start, so this call fills it in lazily in case it runs
            // before any instance has started.
            if(model == null){
                model = MonoBehaviourSingleton<ApplicationModel>.Instance;
            }
            // A null target ends the call before any spec lookup and reports false.
            if(icon == null) return false;

            // The facility's spec is found first and then its company through spec.CompanyId; a
            // missing spec or company returns false and leaves the icon's sprite name unchanged.
            TownInstitutionSpec spec = model.GetCapitalizedBuildingSpec(facilityId);
            if(spec == null) return false;
            CompanySpec companyspec = model.GetCapitalizedCompanySpec(spec.CompanyId);
            if(companyspec == null)return false;
            
            // The name is assigned before the isValid check so that the check judges this exact
            // sprite name.
            icon.spriteName = companyspec.Image;
            // If the company image is not in the atlas, the icon falls back to a placeholder for
            // the company type; false is then returned even though a sprite was set.
            if(!icon.isValid) {
                // The company's Type number is cast straight to SponsorCompanyType; a number
                // outside the enum still gets the fallback placeholder from
                // GetDummyIconSpriteName.
                icon.spriteName = GetDummyIconSpriteName((SponsorCompanyType)companyspec.Type);
                return false;
            }
            // true is returned only when the company's own image is usable in the atlas.
            return true;
        }

        /// <summary>
        /// ダミーアイコンのスライスネーム設定
        /// </summary>
        private static string GetDummyIconSpriteName(SponsorCompanyType type)
        {
            // The checks run in enum order and the first match returns its constant.
            if(type == SponsorCompanyType.Life) return DUMMY_SPONSER_ICON_LIFE;
            if(type == SponsorCompanyType.Traffic) return DUMMY_SPONSER_ICON_TRAFFIC;
            if(type == SponsorCompanyType.Economy) return DUMMY_SPONSER_ICON_ECONOMY;
            if(type == SponsorCompanyType.AmuseMent) return DUMMY_SPONSER_ICON_AMUSEMENT;
            // Unknown types and None fall back to the Life placeholder, which is also what Traffic
            // uses.
            return DUMMY_SPONSER_ICON_LIFE;
        }

        /// <summary>
        /// GameObject配下の最大Spriteサイズの取得
        /// </summary>
        public static Vector3 GetObjectSpriteSize(GameObject obj)
        {
            // GetComponentsInChildren<Transform> includes obj's own transform and, with the
            // default argument, skips inactive children, so a hidden sprite does not count toward
            // the size.
            List<UISprite> spriteList = new List<UISprite>();
            foreach(Transform child in obj.GetComponentsInChildren<Transform>())
            {
                UISprite sprite = child.GetComponent<UISprite>();
                // Transforms without a UISprite are passed over.
                if(sprite == null) continue;
                spriteList.Add(sprite);
            }
            
            List<Rect> rectList = new List<Rect>();
            foreach(UISprite s in spriteList)
            {
                // Width and height come from the sprite itself; only the rectangle's position is
                // taken from localCorners.
                Vector3[] worldpos = s.GetComponent<UIRect>().localCorners;
                // localCorners[1] is used as the rectangle origin; only its width and height are
                // used by the caller.
                rectList.Add(new Rect(worldpos[1].x, worldpos[1].y, s.width, s.height));
            }
            // An empty Rect has zero area, so the first sprite with a positive area replaces it.
            // The comparison is strict, so on equal areas the earlier sprite stays; for sprites of
            // 100x50 and 60x80, areas 5000 and 4800, the first wins.
            Rect max_rect = new Rect();
            foreach(Rect rect in rectList){
                // The largest sprite is chosen by area. With no sprites the result is zero, and a
                // later divide by range in ReSizeObject would give infinity.
                if(rect.size.x * rect.size.y > max_rect.size.x * max_rect.size.y){
                    max_rect = rect;
                }
            }
            // Only the largest sprite's width and height are returned, z is 0, and the rectangle
            // position is dropped.
            return new Vector3(max_rect.width, max_rect.height, 0);
        }

        /// <summary>
        /// 施設の拡大率調整
        /// </summary>
        public static void ReSizeObject(int facilityId, FacilityKind kind, GameObject go, Vector3 bgRange, Vector3 basePos, bool isBaseWidth = false)
        {
            // Fetched lazily, as in SetSponsorIconSpriteName, so later static helpers can read
            // model even if no instance has started yet.
            if(model == null){
                model = MonoBehaviourSingleton<ApplicationModel>.Instance;
            }
            //施設IDから施設数取得
            int length = 5, width = 5;
            // Kinds other than Capitalized and BallClub keep the 5 by 5 default footprint, which
            // selects rate 0.9 below.
            if(kind == FacilityKind.Capitalized) {
                // These specs are read straight from the singleton and their fields are used at
                // once, so the id must have a spec of the given kind.
                TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(facilityId);
                length = spec.Length;
                width = spec.Width;
            }else if(kind == FacilityKind.BallClub) {
                BaseballBuildingSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec(facilityId);
                length = spec.Length;
                width = spec.Width;
            }
            //情報は大きい方をとる
            int pagemax = (length > width) ? length : width;

            // Sides 1 to 5 pick a fixed rate; any other side keeps 1 here, and for sides above 5
            // the background fit below always replaces it. Example: length 3 and width 2 give
            // pagemax 3 and rate 1.15.
            float rate = 1f;
            if(pagemax == 1) {rate = EDIT_SIZE_RATE_1;}
            else if(pagemax == 2) {rate = EDIT_SIZE_RATE_2; }
            else if(pagemax == 3) {rate = EDIT_SIZE_RATE_3; }
            else if(pagemax == 4) {rate = EDIT_SIZE_RATE_4; }
            else if(pagemax == 5) {rate = EDIT_SIZE_RATE_5; }

            // range is the largest child sprite's size, and rate multiplies it to get the drawn
            // size used for both the fit test and the placement.
            Vector3 range = GetObjectSpriteSize(go);
            //庶民の間は拡大率をbgRangeベースで調整
            if(isBaseWidth) {
                // Sizes above 5 always fit to the background. Width mode fits to bgRange.x
                // exactly; height mode may reach 1.2 times bgRange.y. For example, range.y = 100
                // and bgRange.y = 100 give rate 1.2.
                if(pagemax > 5 || rate * range.x > bgRange.x) {
                    // Example: range.x 200, bgRange.x 150 and side 5 give 0.9 times 200 = 180,
                    // which is over 150, so rate becomes 150 / 200 = 0.75.
                    rate = bgRange.x / range.x;
                }
            } else {
                // Example: range.y 80, bgRange.y 100 and side 2 give 1.3 times 80 = 104, under the
                // cap of 120, so rate stays 1.3.
                if(pagemax > 5 || rate * range.y > bgRange.y * EDIT_SIZE_RATE_OVER) {
                    rate = bgRange.y * EDIT_SIZE_RATE_OVER / range.y;
                }
            }
            //最終調整
            go.transform.localScale = new Vector3(rate, rate);
            //座標調整
            if(rate * range.y > bgRange.y) {    //大きすぎる時は配置基準を調整(背景に当たるようにしていく)
                // Subtracting half the scaled size centres the artwork on basePos.
                go.transform.localPosition = new Vector3(basePos.x - (range.x * rate) / 2, basePos.y - (range.y * rate) / 2 - 6);
            } else {
                // The height test above uses the final rate, so height mode can trigger the 6-unit
                // downward shift whenever the drawn height passes bgRange.y, such as range.y 100
                // at rate 1.2 against bgRange.y 100; artwork that fits is centred on basePos with
                // no shift.
                go.transform.localPosition = new Vector3(basePos.x - (range.x * rate) / 2, basePos.y - (range.y * rate) / 2);
            }
        }

        /// <summary>
        /// アセットファイル名を渡し、施設のGameObjectを返す
        /// </summary>
        public static GameObject GetObject(string img){
            // Prefab lookup by asset name is handed to the FacilityPrefabManager singleton and its
            // result is returned as is.
            return MonoBehaviourSingleton<FacilityPrefabManager>.Instance.GetPrefab(img);
        }

        /// <summary>
        /// エフェクト施設かどうかを判定
        /// </summary>
        public static bool IsEffectFacility(int facilityId)
        {
            // Both overloads hand the check to FacilityPrefabManager, one keyed by facility id and
            // one by prefab name.
            return MonoBehaviourSingleton<FacilityPrefabManager>.Instance.IsEffectFacility(facilityId);
        }
        public static bool IsEffectFacility(string prefabName)
        {
            return MonoBehaviourSingleton<FacilityPrefabManager>.Instance.IsEffectFacility(prefabName);
        }

        /// <summary>
        /// エフェクト施設のカスタマイズ処理
        /// </summary>
        public static bool CustomEffectFacility(GameObject go, bool isUseRenderController = true)
        {
            // Passes the object and isUseRenderController, which defaults to true, to
            // FacilityPrefabManager and returns its result.
            return MonoBehaviourSingleton<FacilityPrefabManager>.Instance.CustomEffectFacility(go, isUseRenderController);
        }

        /// <summary>
        /// エフェクトの表示OFFをする
        /// </summary>
        public static bool ChangeActiveFacilityEffect(GameObject go, bool isActive)
        {
            // Passes the object and the active flag to FacilityPrefabManager and returns its
            // result.
            return MonoBehaviourSingleton<FacilityPrefabManager>.Instance.ChangeActiveFacilityEffect(go, isActive);
        }

        /// <summary>
        /// Equal to compareValue uses the default color, below it uses the minus color, and above
        /// it uses the plus color.
        /// </summary>
        public static Color ChangeTextColor(int targetValue, int compareValue = 0){
            // Example: ChangeTextColor(5) with the default compareValue 0 gives the plus color,
            // (-2) gives the minus color, and (-3, -3) gives the default color.
            if(targetValue == compareValue) return textColorDefault;
            if(targetValue < compareValue) return textColorMinus;
            return textColorPlus;
        }

        //プラスの時様のMarkを付与する
        public static string AddPlusMark(int targetValue){
            // Only positive values get the plus mark; negative values already carry their own sign
            // and zero is shown bare.
            return (targetValue > 0) ? MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ADDITION) + targetValue.ToString() : targetValue.ToString();
        }
        
        /// <summary>
        /// Resolves the text id from SubcotegoryNameDic, then asks TextManager for the localized
        /// string.
        /// </summary>
        public static string GetSubCotegoryName(SubCotegoryId id){
            string key;
            // Ids missing from the table return an empty string instead of throwing.
            if(!SubcotegoryNameDic.TryGetValue(id, out key))return string.Empty;
            return MonoBehaviourSingleton<TextManager>.Instance.GetText(key);
        }

        /// <summary>
        /// Same lookup as GetSubCotegoryName, using CotegoryNameDic for town types.
        /// </summary>
        public static string GetCotegoryName(Define.CommonDefine.TownType id){
            string key;
            if(!CotegoryNameDic.TryGetValue(id, out key))return string.Empty;
            return MonoBehaviourSingleton<TextManager>.Instance.GetText(key);
        }

        #region condition

        /// <summary>
        /// Returns one code per unmet condition and, when mess is not null, appends one line of
        /// text per condition whether it is met or not. Passing mess as null skips all text
        /// building. An empty list returns an empty result and leaves mess untouched.
        /// </summary>
        public static List<FacilityConditionCode> IsBuildableParameterCondition(List<Conditions> conditions, ref string mess)
        {
            // A fresh list is created on each call; the build and level-up paths then append cost
            // and count codes to this same list.
            List<FacilityConditionCode> conditionCodeList = new List<FacilityConditionCode>();
            // conditions must not be null. The empty check comes before the sort, so an empty list
            // is neither reordered nor scanned.
            if(conditions.Count == 0)return conditionCodeList;
            //条件でソート
            conditions.Sort((a, b) => a.type - b.type);
            // Counts processed conditions so the newline step can tell when it is on the last one.
            int total = 0;
            // Stays 0 until a NecessaryFacility condition is seen; a NecessaryFacilityLevel
            // condition without one is checked against id 0.
            int necessaryFacilityId = 0;
            // Also set by the OwnerLevel branch when the required level is above MaxOwnerLevel,
            // which blocks the later grade lines.
            bool hasAgrubexceeded = false;
            //喉元超過かどうか
            Conditions own =  conditions.Find(x => x.type == (int)FacilityConditionCode.OwnerGrade);
            // OwnerGrade and OwnerGradeLevel are read up front so the OwnerLevel case can name the
            // grade even though, after the sort, it may run before the grade conditions are
            // reached.
            Conditions grade = conditions.Find(x => x.type == (int)FacilityConditionCode.OwnerGradeLevel);
            // These two parses run outside the per-condition try, so a malformed OwnerGrade or
            // OwnerGradeLevel value throws FormatException out of the method instead of being
            // logged.
            int gradeValue = (own != null) ? int.Parse(own.value) : 0;
            int gradeLevelValue = (grade != null) ? int.Parse(grade.value) : 0;
            // Each condition gets its own try, so one malformed value is logged and the loop goes
            // on to the next condition.
            foreach(Conditions condition in conditions)
            {
                try
                {
                    // Types without a case add no code and no text, but still reach the newline
                    // step below.
                    switch((FacilityConditionCode)condition.type) 
                    {
                        case FacilityConditionCode.OwnerLevel:
                            ///OwnerLevelが0の場合は喉元超過
                            if(int.Parse(condition.value) == 0){
                                // A value of 0 records no failure code. The grade line is written
                                // only when both grade values found up front are positive, mess is
                                // not null and no grade line exists yet.
                                if(gradeValue > 0 && gradeLevelValue > 0 && mess != null && !hasAgrubexceeded) {
                                    string gradeName = OwnerGradeManager.GetOwnerGradeName(gradeValue, gradeLevelValue);
                                    MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.OWNER_LEVEL, gradeName);
                                    mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_LEVELUP_OWNERGR_WC);
                                    hasAgrubexceeded = true;
                                }
                            ///オーナーランクに基づいてオーナーレベルの判定を行う場合がある
                            }else{                                
                              // Compares the user's owner level with the required level; for
                              // example ownerLevel 12 against value 15 adds OwnerLevel, and the
                              // text is built whether or not the level is met.
                              if(model.userInfo.ownerLevel < int.Parse(condition.value))
                                {
                                    conditionCodeList.Add(FacilityConditionCode.OwnerLevel);
                                }
                                if(mess != null){
                                    // Levels above MaxOwnerLevel are shown as a grade name plus a
                                    // display level. This call also overwrites gradeValue and
                                    // gradeLevelValue through its out parameters.
                                    if(int.Parse(condition.value) > OwnerGradeManager.MaxOwnerLevel) {
                                        string gradeName = OwnerGradeManager.GetOwnerGradeNameFromLevel(int.Parse(condition.value), out gradeValue, out gradeLevelValue);
                                        gradeName = gradeName + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PARAMETER_LEVEL) + OwnerGradeManager.GetDisplayLevelFromLevel(int.Parse(condition.value));
                                        MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.OWNER_LEVEL, gradeName);
                                        mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_LEVELUP_OWNERGR_WC);
                                        hasAgrubexceeded = true;
                                    } else {
                                        // Within MaxOwnerLevel the required level fills the
                                        // TREASURE_RANK wildcard and the owner-level line is
                                        // added; hasAgrubexceeded is left as is, so a grade line
                                        // may still follow.
                                        MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.TREASURE_RANK, condition.value);
                                        mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_LEVELUP_OWNERLV);
                                    }
                                }
                            }
                            break;
                        case FacilityConditionCode.Population:
                            // Adds a code when the town's population is below the value; the text
                            // line is added whether the condition is met or not, and no wildcard
                            // is set for it.
                            if(model.hometownInfo.population < int.Parse(condition.value)){
                                conditionCodeList.Add(FacilityConditionCode.Population);
                            }
                            if(mess != null){
                                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_FACILITY_CONDITION_POPULATION_WC);
                            }
                            break;
                        case FacilityConditionCode.NecessaryFacility:
                            // Only stores the id and sets the facility-name wildcard; no code and
                            // no text line are added here. The name is used by the
                            // NecessaryFacilityLevel text that follows after sorting.
                            necessaryFacilityId = int.Parse(condition.value);
                            if(mess != null){
                                string name = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpecCompanyName(int.Parse(condition.value));
                                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.FACILITY_NAME, name);
                            }
                            break;
                        case FacilityConditionCode.NecessaryFacilityLevel:
                            //指定施設の中でのレベル
                            if(model.GetMaxLevelInExistFacility(necessaryFacilityId) < int.Parse(condition.value)){
                                conditionCodeList.Add(FacilityConditionCode.NecessaryFacilityLevel);
                            }
                            if(mess != null){
                                // Sets the level wildcard just before the text is fetched; the
                                // facility name wildcard used by the same text was set in the
                                // NecessaryFacility case.
                                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.NEEDED_FACILITY_LEVEL, condition.value);
                                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_FACILITY_CONDITION_NECESSARY_FACILITY_LEVEL_WC);
                            }
                            break;
                        case FacilityConditionCode.LifeParameter:
                            // Life, traffic, economy and entertainment each compare one
                            // hometownInfo field with the value and add their own code; for
                            // example life 40 against value 50 adds LifeParameter.
                            if(model.hometownInfo.life < int.Parse(condition.value)){
                                conditionCodeList.Add(FacilityConditionCode.LifeParameter);
                            }
                            if(mess != null){
                                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.LIFE_NEED_VALUE, condition.value);
                                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_FACILITY_CONDITION_LIFE_PARAMETER_WC);
                            }
                            break;
                        case FacilityConditionCode.TrafficParameter:
                            if(model.hometownInfo.traffic < int.Parse(condition.value)){
                                conditionCodeList.Add(FacilityConditionCode.TrafficParameter);
                            }
                            if(mess != null){
                                // The traffic, economy and amusement cases all reuse the
                                // LIFE_NEED_VALUE wildcard for their required value.
                                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.LIFE_NEED_VALUE, condition.value);
                                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_FACILITY_CONDITION_TRAFFIC_PARAMETER_WC);
                            }
                            break;
                        
                        case FacilityConditionCode.EconomyParameter:
                            if(model.hometownInfo.economy < int.Parse(condition.value)){
                                conditionCodeList.Add(FacilityConditionCode.EconomyParameter);
                            }
                            if(mess != null){
                                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.LIFE_NEED_VALUE, condition.value);
                                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_FACILITY_CONDITION_ECONOMY_PARAMETER_WC);
                            }
                            break;

                        case FacilityConditionCode.EntertainmentParameter:
                            // The entertainment condition is checked against
                            // hometownInfo.amusement.
                            if(model.hometownInfo.amusement < int.Parse(condition.value)){
                                conditionCodeList.Add(FacilityConditionCode.EntertainmentParameter);
                            }
                            if(mess != null){
                                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.LIFE_NEED_VALUE, condition.value);
                                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_FACILITY_CONDITION_AMUSEMENT_PARAMETER_WC);
                            }
                            break;
                        
                        case FacilityConditionCode.BelongLeague:
                            // League ranks are compared as numbers, so a leagueRankType lower than
                            // the required one adds BelongLeague.
                            if(model.teamInfo.leagueRankType < int.Parse(condition.value)){
                                conditionCodeList.Add(FacilityConditionCode.BelongLeague);
                            }
                            // The AMATEUR league adds no text, but the failure code above is still
                            // recorded.
                            if(mess != null && int.Parse(condition.value) != (int)Define.CommonDefine.League.AMATEUR){
                                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.PENNANT, MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName((Define.CommonDefine.League)(int.Parse(condition.value))));
                                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_FACILITY_CONDITION_BELONG_LEAGUE_WC);
                            }
                            break;
                        case FacilityConditionCode.OwnerGrade:
                            if(model.pointInfo.grade < int.Parse(condition.value)){
                                // Only a lower grade adds InadequateGrade. A higher grade clears
                                // any InadequateGrade already added and records AdequateGrade, so
                                // the later OwnerGradeLevel check does not flag a shortfall when
                                // the grade alone is already higher.
                                conditionCodeList.Add(FacilityConditionCode.InadequateGrade);
                            }else if(model.pointInfo.grade > int.Parse(condition.value)){
                                //ゴロつきやグランドオーナーレベルの場合オーナーランク不足条件が「グランドオーナー」でも「いんちきマネージャー」「俺様パートナー」が条件を満たすため、ここで上書き
                                if(conditionCodeList.FindAll(x => x == FacilityConditionCode.InadequateGrade).Count > 0)
                                    conditionCodeList.RemoveAll(x => x == FacilityConditionCode.InadequateGrade);
                                conditionCodeList.Add(FacilityConditionCode.AdequateGrade);
                            }
                            // Only one owner-grade line is ever added; whichever of OwnerLevel,
                            // OwnerGrade or OwnerGradeLevel runs first writes it and sets
                            // hasAgrubexceeded.
                            if(mess != null && !hasAgrubexceeded){
                                // OwnerGradeLevel is looked up again so the grade name carries the
                                // required level; without such a condition, level 0 is passed.
                                Conditions gradeLevel =  conditions.Find(x => x.type == (int)FacilityConditionCode.OwnerGradeLevel);
                                int value = (gradeLevel != null) ? int.Parse(gradeLevel.value) : 0;
                                string gradeName = OwnerGradeManager.GetOwnerGradeName(int.Parse(condition.value), value);
                                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.OWNER_LEVEL, gradeName);
                                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_LEVELUP_OWNERGR_WC);
                                hasAgrubexceeded = true;
                            }
                            break;
                        case FacilityConditionCode.OwnerGradeLevel:
                            if(model.pointInfo.grade_level < int.Parse(condition.value)){
                                // grade_level is compared on its own, so a user with a higher
                                // grade but a lower level would fail here. The AdequateGrade check
                                // stops that, which relies on OwnerGrade sorting before
                                // OwnerGradeLevel.
                                if(conditionCodeList.FindAll(x => x == FacilityConditionCode.AdequateGrade).Count == 0)
                                    conditionCodeList.Add(FacilityConditionCode.InadequateGrade);
                            }
                            if(mess != null && !hasAgrubexceeded){
                                // gradeLevel here holds the OwnerGrade condition, whose value
                                // supplies the grade paired with this condition's level.
                                Conditions gradeLevel =  conditions.Find(x => x.type == (int)FacilityConditionCode.OwnerGrade);
                                int value = (gradeLevel != null) ? int.Parse(gradeLevel.value) : 0;
                                string gradeName = OwnerGradeManager.GetOwnerGradeName(value, int.Parse(condition.value));
                                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.OWNER_LEVEL, gradeName);
                                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_LEVELUP_OWNERGR_WC);
                                hasAgrubexceeded = true;
                            }
                            break;
                    }
                    // A newline goes after every condition except the last and type 3. Cases that
                    // write no text still add one, so empty lines are possible; the Regex below
                    // folds repeated newlines into one.
                    if(mess != null && total != conditions.Count - 1 && condition.type != 3)mess = mess + "\n";
                }
                catch(System.FormatException)
                {
                    // The bad value is logged and the rest of this condition, including its
                    // newline, is skipped; codes and text added for it before the failing parse
                    // stay.
                    Debug.LogError("変換エラー " + condition.value);
                }
                if(mess != null){
                    // The collapse runs after each condition rather than once at the end; single
                    // newlines already present are left as they are.
                    mess = Regex.Replace(mess, @"\n+", "\n");
                }
                // total advances even when parsing failed, so the last-condition test still
                // matches the position in the sorted list.
                total++;
            }
            return conditionCodeList;
        }

        //町パラメーター以外の条件確認
        public static void IsBuildableParameterCondition(FacilityList facilityList, ref List<FacilityConditionCode> codeList)
        {
            // Appends to the caller's list instead of returning a new one, one code per shortfall.
            // Reaching exactly countMax counts as full, so count 10 with countMax 10 adds
            // BuildCountMax.
            if(facilityList.count >= facilityList.countMax)
                codeList.Add(FacilityConditionCode.BuildCountMax);
            if(model.pointInfo.mp < facilityList.mp)
                codeList.Add(FacilityConditionCode.InadequateMp);
            if(model.pointInfo.ap < facilityList.ap)
                codeList.Add(FacilityConditionCode.InadequateYp);
            if(model.hometownInfo.kyoutouStar < facilityList.kyoutouStar)
                codeList.Add(FacilityConditionCode.InadequateStar);
        }

        //マウスをオンした時の各条件確認
        public static List<FacilityConditionCode> IsLevelUpParameterCondition(LevelupCost levelUpCost, ref string mess)
        {
            // Town-parameter codes come first, then cost codes in the order MP, YP and stars; for
            // example mp 300 against levelUpCost.mp 500 adds InadequateMp.
            List<FacilityConditionCode> conditionCodeList = IsBuildableParameterCondition(levelUpCost.conditions, ref mess);
            if(model.pointInfo.mp < levelUpCost.mp)
                conditionCodeList.Add(FacilityConditionCode.InadequateMp);
            if(model.pointInfo.ap < levelUpCost.ap)
                conditionCodeList.Add(FacilityConditionCode.InadequateYp);
            if(model.hometownInfo.kyoutouStar < levelUpCost.kyoutouStar)
                conditionCodeList.Add(FacilityConditionCode.InadequateStar);
            // A level of 0 in the cost adds InstitutionLevelMax alongside any other codes.
            if(levelUpCost.level == 0)
                conditionCodeList.Add(FacilityConditionCode.InstitutionLevelMax);
            return conditionCodeList;
        }
        #endregion

        #region error
        /// <summary>
        /// 建設失敗時の警告表示
        /// </summary>
        public static bool SetBuildConditionErrorMess(int facilityId, List<FacilityConditionCode> codeList, bool isBuildCountMax, ref string mess)
        {
            // Reads the model through the singleton each time, so it does not depend on the static
            // model being set. An unknown facility appends the generic caution and returns true.
            TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(facilityId);
            if(spec == null){
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_BUILD_CAUTION_ETC);
                return true;
            }
            // Condition1 is compared as an owner level against the level derived from the user's
            // grade, grade level and owner level. Values up to MaxOwnerLevel are shown as a rank
            // number; values above it are shown as a grade name.
            bool isOwnerLevelAgrbOver = spec.Condition1 > OwnerGradeManager.GetOwnerLevelFromGrade(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.grade, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.grade_level, MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel);
             // Example: a derived owner level of 20 and Condition1 of 25, with MaxOwnerLevel at
             // least 25, add the owner-rank line naming 25 and return true.
             if(isOwnerLevelAgrbOver && spec.Condition1 <= OwnerGradeManager.MaxOwnerLevel)
            {
                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.OWNER_RANK, spec.Condition1.ToString());
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_FACILITY_CONDITION_OWNER_LEVEL_WC);
                return true;
            }
        
            // Here Condition1 is above MaxOwnerLevel, so the grade name derived from Condition1 is
            // shown instead of a number.
            if(isOwnerLevelAgrbOver){
                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.OWNER_LEVEL, OwnerGradeManager.GetOwnerGradeNameFromLevel(spec.Condition1));
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_FACILITY_CONDITION_OWNER_GRADE_WC);
                return true;
            }
            // codeListのMaxやParameterは表示しない方針
            bool _isBuildCountMax = (MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.maxTaskCount <= MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo.Count);
            // isGoodCondition is true when any code other than AdequateGrade is present. The name
            // reads as the opposite of what it holds. With no task slots full and no such code,
            // nothing is shown and false is returned.
            bool isGoodCondition = (!(codeList.FindAll(x => x != FacilityConditionCode.AdequateGrade).Count == 0));
            // Either a full task queue or any code other than AdequateGrade lets the method go on.
            // A full queue with an empty code list passes here, matches no branch below and
            // returns false.
            if(!_isBuildCountMax && !isGoodCondition)
                //表示のための条件を満たしていなければ、メッセージは出さない
                return false;
            // Only the first matching branch runs, so the order is owner level, build count, YP,
            // MP, stars, owner grade, then any other code, and error ends at 0 or 1.
            int error = 0;
            //注文表示は各条件で1個まで(OwnerLevel, BuildCountMax, InadequateYp)
            if(codeList.FindAll(x => x == FacilityConditionCode.OwnerLevel).Count != 0){
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_ERROR_OWNER_LEVEL_EXPLANATION);
                ++error;
            }else if(codeList.FindAll(x => x == FacilityConditionCode.BuildCountMax).Count != 0){
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_BUILD_CAUTION_MAX_BUILD_NUM);
                ++error;
            }else if(codeList.FindAll(x => x == FacilityConditionCode.InadequateYp).Count != 0){
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_BUILD_CAUTION_SHORTAGE_YP);
                ++error;
            }else if(codeList.FindAll(x => x == FacilityConditionCode.InadequateMp).Count != 0){
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_BUILD_CAUTION_SHORTAGE_MP);
                ++error;
            }else if(codeList.FindAll(x => x == FacilityConditionCode.InadequateStar).Count != 0){
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_BUILD_CAUTION_SHORTAGE_STAR);
                ++error;
            }else if(codeList.FindAll(x => x == FacilityConditionCode.InadequateGrade).Count != 0 && codeList.FindAll(x => x == FacilityConditionCode.AdequateGrade).Count == 0){
                //ゴロつきやグランドオーナーレベルの場合オーナーランク不足条件が「グランドオーナー」でも「いんちきマネージャー」「俺様パートナー」条件を満たすため、ここで上書き
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_ERROR_OWNER_GRADE_EXPLANATION);
                ++error;
            }else if(codeList.FindAll(x => x != FacilityConditionCode.AdequateGrade).Count != 0){
                // AdequateGrade alone never counts here, so any other leftover code, such as a
                // town parameter or InstitutionLevelMax, gets the generic caution.
                mess = mess + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_BUILD_CAUTION_ETC);
                ++error;
            }                
            // true exactly when one line was appended in the chain above.
            return (error > 0);
        }

        /// <summary>
        /// New-build path: it merges town-parameter codes with count and cost codes, then picks the
        /// dialog. The text built along the way is thrown away.
        /// </summary>
        public static FacilityConditionCode ShowBuildErrorWindow(FacilityList facilityList, ref HomeTownUICautionPanel.SendMess sendMess){
            // Starting from an empty, non-null string means the condition text is still built,
            // although only the codes are used.
            string conditionStatus = string.Empty;
            // This call sorts facilityList.levelupCost.conditions in place.
            List<FacilityConditionCode> conditions = IsBuildableParameterCondition(facilityList.levelupCost.conditions, ref conditionStatus);
            // Adds build-count, MP, YP and star codes to the same list.
            IsBuildableParameterCondition(facilityList, ref conditions);
            // facilityList is passed so the YP, MP and star windows show its own costs rather than
            // levelupCost's.
            return ShowBuildErrorWindow(facilityList.facilityId, conditions, facilityList, facilityList.levelupCost, ref sendMess);
        }

        /// <summary>
        /// Level-up path: the dialog is chosen for the next level's spec (same company, Level + 1)
        /// when that spec exists, and otherwise for the current facility.
        /// </summary>
        public static FacilityConditionCode ShowBuildErrorWindow(GetFacilityDetail detail, ref HomeTownUICautionPanel.SendMess sendMess){
            string conditionStatus = string.Empty;
            // InstitutionLevelMax, added when the cost's level is 0, has no branch of its own in
            // the window chooser and lands in its last branch, which returns UnknownReason.
            List<FacilityConditionCode> conditions = IsLevelUpParameterCondition(detail.response.levelCost, ref conditionStatus);
            int facilityId = detail.response.facilityId;
            TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(facilityId);
            if(spec != null){
                // Example: a spec of company 7 at level 3 looks up company 7 at level 4; if found,
                // its InstitutionId replaces facilityId, so the spec checks below use that level's
                // Condition1.
                TownInstitutionSpec nextSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(spec.CompanyId, spec.Level + 1);
                if(nextSpec != null)
                   facilityId = nextSpec.InstitutionId; 
            }
            // A null facilityList makes the window chooser read the YP, MP and star costs from
            // levelCost.
            return ShowBuildErrorWindow(facilityId, conditions, null, detail.response.levelCost, ref sendMess);
        }

        /// <summary>
        /// Chooses one caution window in priority order: unknown spec, full task queue, build
        /// count, owner level, YP, MP, stars, owner grade, then town parameters. Each window pairs
        /// the required value with the current value. When nothing applies, sendMess is left as
        /// passed and None is returned.
        /// </summary>
        public static FacilityConditionCode ShowBuildErrorWindow(int facilityId, List<FacilityConditionCode> conditions, FacilityList facilityList, LevelupCost cost, ref HomeTownUICautionPanel.SendMess sendMess){
            // The spec is read again for the id passed in, which on the level-up path may be the
            // next level's.
            TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(facilityId);
            FacilityConditionCode code = FacilityConditionCode.None;
            // An unknown spec gives the generic expense window with UnknownReason and no condition
            // pair.
            if(spec == null){
                sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.BuildConditionExpense);
                code = FacilityConditionCode.UnknownReason;
            }else if(MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.maxTaskCount <= MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo.Count){
                sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.VacancyTask);
                code = FacilityConditionCode.InadequateTask;
            }else if(conditions.FindAll(x => x == FacilityConditionCode.BuildCountMax).Count != 0){
                // Build count max reuses the expense window with UnknownReason and adds no pair.
                sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.BuildConditionExpense);
                code = FacilityConditionCode.UnknownReason;
            }else if((conditions.FindAll(x => x == FacilityConditionCode.OwnerLevel).Count != 0 || spec.Condition1 > MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel) && spec.Condition1 <= OwnerGradeManager.MaxOwnerLevel){
                sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.InadequateOwnerLv);
                var keyValuePair = new KeyValuePair<string, string>(spec.Condition1.ToString(), MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel.ToString());
                sendMess.AddCondition(FacilityConditionCode.OwnerLevel, keyValuePair);
                code = FacilityConditionCode.OwnerLevel;
            }else if(conditions.FindAll(x => x == FacilityConditionCode.InadequateYp).Count != 0){
                sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.BuildConditionYP);
                // facilityList is null on the level-up path, so the cost is read from cost in that
                // case.
                var keyValuePair = new KeyValuePair<string, string>(((facilityList != null) ? facilityList.ap : cost.ap).ToString(), model.pointInfo.ap.ToString());
                sendMess.AddCondition(FacilityConditionCode.InadequateYp, keyValuePair);
                code = FacilityConditionCode.InadequateYp;
            }else if(conditions.FindAll(x => x == FacilityConditionCode.InadequateMp).Count != 0){
                // Same pattern as YP: required MP first, then the user's current MP.
                sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.BuildConditionMP);
                var keyValuePair = new KeyValuePair<string, string>(((facilityList != null) ? facilityList.mp : cost.mp).ToString(), model.pointInfo.mp.ToString());
                sendMess.AddCondition(FacilityConditionCode.InadequateMp, keyValuePair);
                code = FacilityConditionCode.InadequateMp;
            }else if(conditions.FindAll(x => x == FacilityConditionCode.InadequateStar).Count != 0){
                // Stars are compared with hometownInfo.kyoutouStar rather than a pointInfo field.
                sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.BuildConditionStar);
                var keyValuePair = new KeyValuePair<string, string>(((facilityList != null) ? facilityList.kyoutouStar : cost.kyoutouStar).ToString(), model.hometownInfo.kyoutouStar.ToString());
                sendMess.AddCondition(FacilityConditionCode.InadequateStar, keyValuePair);
                code = FacilityConditionCode.InadequateStar;
            }else if(conditions.FindAll(x => x == FacilityConditionCode.InadequateGrade).Count != 0 || ((conditions.FindAll(x => x == FacilityConditionCode.OwnerGrade).Count != 0 || conditions.FindAll(x => x == FacilityConditionCode.OwnerLevel).Count != 0 || spec.Condition1 > MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel) && spec.Condition1 > OwnerGradeManager.MaxOwnerLevel)) {
                // Reached on an InadequateGrade code, or when Condition1 is above MaxOwnerLevel
                // together with an OwnerGrade or OwnerLevel code or a Condition1 above ownerLevel.
                // The pair holds the grade name for Condition1, then the user's current grade
                // name.
                sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.InadequateOwnerGrade);
                var keyValuePair = new KeyValuePair<string, string>(OwnerGradeManager.GetOwnerGradeNameFromLevel(spec.Condition1), OwnerGradeManager.GetOwnerGradeName(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.grade, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.grade_level));
                sendMess.AddCondition(FacilityConditionCode.OwnerGrade, keyValuePair);
                code = FacilityConditionCode.OwnerGrade;
            }else if(conditions.FindAll(x => x != FacilityConditionCode.AdequateGrade).Count != 0){
                // Each count is how many times that code appears; only whether it is above zero
                // affects which window is chosen.
                int life = conditions.FindAll(x => x == FacilityConditionCode.LifeParameter).Count;
                int traffic = conditions.FindAll(x => x == FacilityConditionCode.TrafficParameter).Count;
                int economy = conditions.FindAll(x => x == FacilityConditionCode.EconomyParameter).Count;
                int entertainment = conditions.FindAll(x => x == FacilityConditionCode.EntertainmentParameter).Count;
                // BuildConditionExpense is the default window here; only the first failing town
                // parameter replaces it with InadequateTownParam. The code returned is
                // UnknownReason either way.
                sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.BuildConditionExpense);
                if(life > 0){
                    sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.InadequateTownParam);
                    // Reads cost.conditions, so cost must not be null on this path.
                    Conditions condition = cost.conditions.Find(x => x.type == (int)FacilityConditionCode.LifeParameter);
                    // The LifeParameter code came from these same cost conditions on both paths,
                    // so Find locates the entry; its raw value is shown as the required amount
                    // next to the town's current life.
                    var keyValuePair = new KeyValuePair<string, string>(condition.value, model.hometownInfo.life.ToString());
                    sendMess.AddCondition(FacilityConditionCode.LifeParameter, keyValuePair);
                }else if(traffic > 0){
                    sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.InadequateTownParam);
                    Conditions condition = cost.conditions.Find(x => x.type == (int)FacilityConditionCode.TrafficParameter);
                    var keyValuePair = new KeyValuePair<string, string>(condition.value, model.hometownInfo.traffic.ToString());
                    sendMess.AddCondition(FacilityConditionCode.TrafficParameter, keyValuePair);
                }else if(economy > 0){
                    sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.InadequateTownParam);
                    Conditions condition = cost.conditions.Find(x => x.type == (int)FacilityConditionCode.EconomyParameter);
                    var keyValuePair = new KeyValuePair<string, string>(condition.value, model.hometownInfo.economy.ToString());
                    sendMess.AddCondition(FacilityConditionCode.EconomyParameter, keyValuePair);
                }else if(entertainment > 0){
                    sendMess = new HomeTownUICautionPanel.SendMess(HomeTownUICautionPanel.WindowType.InadequateTownParam);
                    Conditions condition = cost.conditions.Find(x => x.type == (int)FacilityConditionCode.EntertainmentParameter);
                    var keyValuePair = new KeyValuePair<string, string>(condition.value, model.hometownInfo.amusement.ToString());
                    sendMess.AddCondition(FacilityConditionCode.EntertainmentParameter, keyValuePair);
                }
                // UnknownReason is returned even when a town-parameter window was chosen, so the
                // code alone does not tell a town-parameter shortfall apart from other codes.
                code = FacilityConditionCode.UnknownReason;
            }
            // None is returned when no branch matched: the spec exists, the queue is not full, and
            // the list is empty or holds only AdequateGrade.
            return code;
        }

        #endregion
    }
}
