/*
 * Serves lookups into game master data held in dictionaries and lists on the ApplicationModel
 * singleton. Most getters return null, or a fixed fallback value, when an id, level or score range
 * has no row. Most of them are a single TryGetValue call. Others scan lists for a matching field
 * or an inclusive range, or build derived values such as sprite names, icon keys and training high
 * scores from the loaded rows. The facility import methods rebuild keyed caches from a server
 * list, and ApplyServerData swaps in team state from a server response. Every member reads
 * collections that must already be filled, so results depend on the master data being loaded
 * before the call.
 */
using System.Linq;

namespace Zentenix
{
    public partial class ApplicationModel : MonoBehaviourSingleton<ApplicationModel>
    {

        /// <summary>
        /// 親海外の地域マスターを全て返す
        /// </summary>
        public System.Collections.Generic.List<AbroadPlaceSpec> GetAllSpanAbroadPlaceSpec(int countryId)
        {
            // Uses the indexer rather than TryGetValue, so a countryId with no entry throws
            // KeyNotFoundException instead of returning null. The list returned is the stored
            // instance, so changing it changes what every later caller sees.
            return abroadPlaceSpecListDictionary[countryId];
        }

        /// <summary>
        /// 親海外の地域マスターから指定した地域IDのデータを返す
        /// </summary>
        public AbroadPlaceSpec GetAbroadPlaceSpec(int id)
        {
            AbroadPlaceSpec spec;
            // Returns null for an id with no row, so callers must check before dereferencing.
            return abroadPlaceSpecDictionary.TryGetValue(id, out spec) ? spec : null;
        }

        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<AbroadPlaceSpec>> GetAbroadPlaceSpecAll()
        {
            // Hands out the stored dictionary itself, keyed by country id, not a copy.
            return abroadPlaceSpecListDictionary;
        }

        /// <summary>
        /// 留学センターの難易度がレベルの物を返す
        /// </summary>
        public AbroadCenterSpec GetStudyCenterLevelSpec(int level)
        {
            AbroadCenterSpec spec;
            // Keyed by difficulty level; any level without a row yields null.
            return abroadCenterSpecDic.TryGetValue(level, out spec) ? spec : null;
        }

        /// <summary>
        /// タイプIdと年齢からStudyAgeCorrectionMasterのSPECを返す
        /// </summary>
        public AbroadAgeCorrectionSpec GetAbroadAgeCorrectionSpec(int type, int age)
        {
            // Starts as null so that a miss on the first probe still returns null.
            AbroadAgeCorrectionSpec spec = null;

            // 総あたり
            for (int i = 1; ; i++)
            {
                abroadAgeCorrectionSpecDic.TryGetValue(i, out spec);
                if (spec == null || (age >= spec.AgeLow && age <= spec.AgeHigh && type == spec.Type))
                {
                    break;
                }
            }

            return spec;
        }

        /// <summary>
        /// バルちゃん以外のコストよる補正値マスター返す
        /// </summary>
        public AbroadCostCorrectionSpec GetAbroadCostCorrectionSpec(int type)
        {
            AbroadCostCorrectionSpec spec = null;

            // TryGetValue sets spec to null on a miss, so an unknown type yields null.
            abroadCostCorrectionSpecDic.TryGetValue(type, out spec);

            return spec;
        }

        /// <summary>
        /// 成功確率の補正値のマスターのリストを返す
        /// </summary>
        public System.Collections.Generic.List<AbroadSuccessCorrectionSpec> GetAbroadSuccessCorrectionSpecList()
        {
            // Returns the stored list itself; callers share and can modify it.
            return abroadSuccessCorrectionSpec;
        }

        /// <summary>
        /// 渡ったコストよる補正値返す
        /// </summary>
        public double GetAbroadOriginalCorrectionValue(int cost)
        {
            // Linear scan that returns the Value of the first row whose Cost equals cost exactly;
            // there is no range matching, so a cost between two rows falls through.
            for (int i = 0; i < abroadOriginalCorrectionSpec.Count; i++)
            {
                // 補正値1のコストは無し
                if (abroadOriginalCorrectionSpec[i].Cost == cost)
                {
                    return abroadOriginalCorrectionSpec[i].Value;
                }
            }

            // Falls back to 1 for any cost with no row, including costs larger than every row.
            return 1;
        }

        /// <summary>
        /// Rebuilds two caches keyed by townItemId from a server facility list, split by
        /// facilityKind. Clearing first means each call replaces earlier contents instead of
        /// merging. Null entries are skipped, and kinds other than Capitalized and BallClub are
        /// dropped. Dictionary.Add throws ArgumentException when two entries of the same kind share
        /// a townItemId, which leaves the cache partly filled. A null list throws on the foreach.
        /// </summary>
        public void ImportFacilityInfo(System.Collections.Generic.List<Zentenix.ProtocolService.Param.FacilityInfo> facilityInfo)
        {
            capitalizedFacilityInfoDictonary.Clear();
            ballClubFacilityInfoDictonary.Clear();

            foreach (Zentenix.ProtocolService.Param.FacilityInfo info in facilityInfo)
            {
                if (info == null) continue;
                if (info.facilityKind == (int)Zentenix.HomeTown.FacilityKind.Capitalized)
                {
                    capitalizedFacilityInfoDictonary.Add(info.townItemId, info);
                }
                else if (info.facilityKind == (int)Zentenix.HomeTown.FacilityKind.BallClub)
                {
                    ballClubFacilityInfoDictonary.Add(info.townItemId, info);
                }
            }
        }

        /// <summary>
        /// Performs the same rebuild as ImportFacilityInfo, but into the separate follow-prefixed
        /// caches, so these two sets of facility data never mix. The rules on null entries, other
        /// kinds and duplicate townItemId are the same.
        /// </summary>
        public void ImportFollowFacilityInfo(System.Collections.Generic.List<Zentenix.ProtocolService.Param.FacilityInfo> facilityInfo)
        {
            followCapitalizedFacilityInfoDictonary.Clear();
            followBallClubFacilityInfoDictonary.Clear();

            foreach (Zentenix.ProtocolService.Param.FacilityInfo info in facilityInfo)
            {
                if (info == null) continue;
                if (info.facilityKind == (int)Zentenix.HomeTown.FacilityKind.Capitalized)
                {
                    followCapitalizedFacilityInfoDictonary.Add(info.townItemId, info);
                }
                else if (info.facilityKind == (int)Zentenix.HomeTown.FacilityKind.BallClub)
                {
                    followBallClubFacilityInfoDictonary.Add(info.townItemId, info);
                }
            }
        }

        /// <summary>
        /// 指定事業の所有施設の中で最もレベルが高い施設のレベルを取得する
        /// </summary>
        public int GetMaxLevelInExistFacility(int companyId)
        {
            // Starts at 0, so a company with no matching capitalized facility yields 0.
            int level = 0;

            // Reads the facilityInfo list, not the dictionaries filled by the import methods. Only
            // capitalized facilities count, and only when their building spec resolves and its
            // CompanyId equals companyId. Example: levels 3 and 5 for company 7 and level 9 for
            // company 8; a call with 7 returns 5.
            foreach (Zentenix.ProtocolService.Param.FacilityInfo s in facilityInfo)
            {
                if (s.facilityKind == (int)Zentenix.HomeTown.FacilityKind.Capitalized)
                {
                    TownInstitutionSpec spec = GetCapitalizedBuildingSpec(s.facilityId);
                    if (spec != null && spec.CompanyId == companyId)
                    {
                        level = System.Math.Max(s.level, level);
                    }
                }
            }

            return level;
        }

        /// <summary>
        /// 指定事業の所有施設の中で最もレベルが高い施設のレベルと情報を取得する
        /// </summary>
        public int GetMaxLevelInExistFacility(int companyId, ref Zentenix.ProtocolService.Param.FacilityInfo fInfo)
        {
            // Applies the same filter as the one-argument overload: capitalized kind, a spec that
            // resolves, and a matching CompanyId.
            System.Collections.Generic.List<Zentenix.ProtocolService.Param.FacilityInfo> list = facilityInfo.FindAll(x =>
                {
                    if (x.facilityKind != (int)Zentenix.HomeTown.FacilityKind.Capitalized) return false;
                    TownInstitutionSpec spec = GetCapitalizedBuildingSpec(x.facilityId);
                    if (spec == null) return false;
                    if (spec.CompanyId != companyId) return false;
                    return true;
                });

            // With no match it returns 0 and leaves fInfo exactly as the caller passed it.
            if (list.Count < 1) return 0;

            // Orders by level descending, then status ascending, then facilityId ascending, so
            // list[0] is a highest-level facility. Example: (level 4, status 2, id 10), (level 4,
            // status 1, id 12) and (level 3, status 0, id 5). The entry with level 4 and status 1
            // comes first.
            list.Sort((x, y) =>
                    {
                        if (x.level != y.level) return (x.level - y.level) * -1;
                        if (x.status != y.status) return x.status - y.status;
                        return x.facilityId - y.facilityId;
                    });

            // The chosen FacilityInfo is the list element itself, so the caller receives the same
            // object held in facilityInfo.
            fInfo = list[0];
            return list[0].level;
        }

        /// <summary>
        /// 画像名に対応する施設情報を探す
        /// </summary>
        public bool FindFacilitySpec(string imageName, out Zentenix.HomeTown.FacilityKind kind, out object spec)
        {
            // Capitalized buildings are searched first by Model equal to imageName, so a baseball
            // building with the same Model is never returned.
            TownInstitutionSpec t = capitalizedBuildingSpec.Find(s => s.Model == imageName);
            if (t != null)
            {
                kind = Zentenix.HomeTown.FacilityKind.Capitalized;
                spec = t;
                return true;
            }

            // Reached only when no capitalized building matched the image name.
            BaseballBuildingSpec b = this.BaseballBuildingSpec.Find(s => s.Model == imageName);
            if (b != null)
            {
                kind = Zentenix.HomeTown.FacilityKind.BallClub;
                spec = b;
                return true;
            }

            // Out parameters must be assigned even on a miss, so kind defaults to Capitalized with
            // a null spec. Callers should go by the false return, not by kind.
            kind = Zentenix.HomeTown.FacilityKind.Capitalized;
            spec = null;
            return false;
        }

        /// ========================================================================
        /// ■アイテム
        /// ========================================================================
        public ItemSpec GetItemSpec(int id)
        {
            ItemSpec spec;
            // Null when the id is not in the item table.
            return itemSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        /// ========================================================================
        /// ■アイテム(特殊用)
        /// ========================================================================
        public SpecialItemInfoSpec GetSpecialItemInfoSpec(int itemId)
        {
            // Two present types go through the two-key table with a fixed second key: 1 for
            // BaseballLevelExp and 5 for BaseballLevelExpS. Every other id uses the single-key
            // dictionary.
            if (itemId == (int)Zentenix.Define.CommonDefine.PresentType.BaseballLevelExp)
            {
                return GetSpecialItemInfoSpec(itemId, 1);
            }
            else if (itemId == (int)Zentenix.Define.CommonDefine.PresentType.BaseballLevelExpS)
            {
                return GetSpecialItemInfoSpec(itemId, 5);
            }
            else
            {
                SpecialItemInfoSpec spec;
                return specialItemInfoSpecDic.TryGetValue(itemId, out spec) ? spec : null;
            }
        }

        public SpecialItemInfoSpec GetSpecialItemInfoSpec(int itemId, int type)
        {
            SpecialItemInfoSpec spec;
            // Both keys must match a row; otherwise the result is null.
            return specialItemInfoSpecMultiDic.TryGetValue(itemId, type, out spec) ? spec : null;
        }

        public ItemSpec GetItemInfoSpecFromType(int type)
        {
            // Returns the first item whose Type equals type, or null when none does.
            return itemSpec.Find(x => x.Type == type);
        }

        /// <summary>
        /// Picks a sprite name for a present shown in a given scene. For the special-item types it
        /// looks up SpecialItemInfoSpec by the present type's numeric value, and itemId plays no
        /// part there. For ItemPackage it looks up ItemSpec by itemId. It then takes the image
        /// field that matches the scene. The result stays null for any other present type, an
        /// unlisted scene or a missing spec.
        /// </summary>
        public string GetSpecialItemSpriteName(ScenePattern sceneType, Zentenix.Define.CommonDefine.PresentType presentType, int itemId)
        {
            string spriteName = null;

            switch (presentType)
            {
                case Zentenix.Define.CommonDefine.PresentType.Daibo:
                case Zentenix.Define.CommonDefine.PresentType.Flame:
                case Zentenix.Define.CommonDefine.PresentType.AutoDraw:
                case Zentenix.Define.CommonDefine.PresentType.Draw:
                case Zentenix.Define.CommonDefine.PresentType.BaseballLevelExp:
                case Zentenix.Define.CommonDefine.PresentType.PowerupItemMedal:
                case Zentenix.Define.CommonDefine.PresentType.BaseballLevelExpS:
                    {
                        SpecialItemInfoSpec spec = GetSpecialItemInfoSpec((int)presentType);
                        if (spec != null)
                        {
                            switch (sceneType)
                            {
                                case ScenePattern.LoginBonus: { spriteName = spec.LoginBonusImageFileName; } break;
                                case ScenePattern.Present: { spriteName = spec.PresentImageFileName; } break;
                                case ScenePattern.Shop: { spriteName = spec.ShopImageFileName; } break;
                                case ScenePattern.ShopGacha: { spriteName = spec.GachaImageFileName; } break;
                                case ScenePattern.ExciteMatch: { spriteName = spec.MedalImageFileName; } break;
                                case ScenePattern.GekitoJapan: { spriteName = spec.GekitoJapanImageFileName; } break;
                                case ScenePattern.TrainingCamp: { spriteName = spec.TrainingCampImageFileName; } break;
                                case ScenePattern.DreamScout: { spriteName = spec.DreamScoutImageFileName; } break;
                                case ScenePattern.EventAllStars: { spriteName = spec.GvgImageFileName; } break;
                                // The inventory scene reads ImageFileName here, while the ItemSpec
                                // branch below reads ImageName.
                                case ScenePattern.ItemInventory: { spriteName = spec.ImageFileName; } break;
                            }
                        }
                    }
                    break;

                case Zentenix.Define.CommonDefine.PresentType.ItemPackage:
                    {
                        // Only this branch uses itemId, because packages are distinguished by item
                        // rather than by present type.
                        ItemSpec spec = GetItemSpec(itemId);
                        if (spec != null)
                        {
                            switch (sceneType)
                            {
                                case ScenePattern.LoginBonus: { spriteName = spec.LoginBonusImageFileName; } break;
                                case ScenePattern.Present: { spriteName = spec.PresentImageFileName; } break;
                                case ScenePattern.Shop: { spriteName = spec.ShopImageFileName; } break;
                                case ScenePattern.ShopGacha: { spriteName = spec.GachaImageFileName; } break;
                                case ScenePattern.ExciteMatch: { spriteName = spec.MedalImageFileName; } break;
                                case ScenePattern.GekitoJapan: { spriteName = spec.GekitoJapanImageFileName; } break;
                                case ScenePattern.TrainingCamp: { spriteName = spec.TrainingCampImageFileName; } break;
                                case ScenePattern.DreamScout: { spriteName = spec.DreamScoutImageFileName; } break;
                                case ScenePattern.EventAllStars: { spriteName = spec.GvgImageFileName; } break;
                                case ScenePattern.ItemInventory: { spriteName = spec.ImageName; } break;
                            }
                        }
                    }
                    break;

            }

            return spriteName;
        }

        /// <summary>
        /// Static wrapper that returns null instead of throwing while the singleton has no
        /// instance.
        /// </summary>
        public static string GetRewardIconSpriteName(ScenePattern sceneType, Zentenix.Define.CommonDefine.PresentType presentType, int itemId)
        {
            string spriteName = null;

            if (MonoBehaviourSingleton<ApplicationModel>.Instance != null)
            {
                spriteName = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemSpriteName(sceneType, presentType, itemId);
            }

            return spriteName;
        }

        /// <summary>
        /// Builds an icon key from fixed parts for players and managers, and sends every other
        /// present type to the inventory-scene sprite lookup. Example: a pitcher whose spec reports
        /// legend gives "UIparts_player_pitcher_legend". A fielder that is neither legend nor
        /// special gives "UIparts_player_fielder_active". A non-legend manager gives
        /// "UIparts_manager_active".
        /// </summary>
        public static string GetAchievedItemIconName(Zentenix.Define.CommonDefine.PresentType presentType, int itemId)
        {

            string iconKeyHeader = "UIparts_";


            switch (presentType)
            {
                case Zentenix.Define.CommonDefine.PresentType.Player:
                    {
                        PlayerSpec playerInfoSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(itemId);
                        // An unknown player id yields an empty string, not null.
                        if (playerInfoSpec == null) { return string.Empty; }

                        iconKeyHeader += "player_";

                        if (playerInfoSpec.IsPitcher())
                        {
                            iconKeyHeader += "pitcher_";
                        }
                        else
                        {
                            iconKeyHeader += "fielder_";
                        }

                        // Legend is tested before special, so a spec that reports both is keyed as
                        // legend.
                        if (playerInfoSpec.IsLegend())
                        {
                            iconKeyHeader += "legend";
                        }
                        else if (playerInfoSpec.IsSpecial())
                        {
                            iconKeyHeader += "special";
                        }
                        else
                        {
                            iconKeyHeader += "active";
                        }
                    }
                    break;

                case Zentenix.Define.CommonDefine.PresentType.Manager:
                    {
                        ManagerSpec managerInfoSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(itemId);
                        // An unknown manager id yields an empty string, the same as for players.
                        if (managerInfoSpec == null) { return string.Empty; }

                        iconKeyHeader += "manager_";

                        // Only ManagerType Legend changes the suffix; every other manager type
                        // maps to active.
                        if (managerInfoSpec.ManagerType == (int)Zentenix.Define.CommonDefine.ManagerType.Legend)
                        {
                            iconKeyHeader += "legend";
                        }
                        else
                        {
                            iconKeyHeader += "active";
                        }
                    }
                    break;

                default:
                    {
                        // Returns that sprite name directly, with no UIparts_ prefix, and it may
                        // be null.
                        return GetRewardIconSpriteName(ScenePattern.ItemInventory, presentType, itemId);
                    }
            }

            return iconKeyHeader;
        }

        /// ========================================================================
        /// ■ プレゼントボックス情報マスター
        /// ========================================================================
        /// <summary>
        /// プレゼントボックス情報マスターのカード取得上限数返す(10枚)
        /// </summary>
        public int GetPresentboxInfoGetCardLimitNum()
        {
            // Reads only the first row of the master; the constant is used when the list is null
            // or empty.
            if (presentboxInfoSpec != null && presentboxInfoSpec.Count > 0)
            {
                return presentboxInfoSpec[0].GetCardLimitNum;
            }
            return 10;
        }

        /// <summary>
        /// プレゼントボックス情報マスターの情報取得上限数返す(50)
        /// </summary>
        public int GetPresentboxInfoGetInfoLimitNum()
        {
            // Same first-row rule as the card limit, with 50 as the fallback.
            if (presentboxInfoSpec != null && presentboxInfoSpec.Count > 0)
            {
                return presentboxInfoSpec[0].GetInfoLimitNum;
            }
            return 50;
        }

        /// ========================================================================
        /// ■ ランク・アップダウン値境界マスター
        /// ========================================================================
        /// <summary>
        /// BクラスのランクアップI境界値を返す(4)
        /// </summary>
        public int GetBClassRankUpBorder()
        {
            // Each rank border getter reads only the first row and falls back to the constant in
            // its summary when the master is null or empty.
            if (rankUpDownBorderSpec != null && rankUpDownBorderSpec.Count > 0)
            {
                return rankUpDownBorderSpec[0].BclassUpBorder;
            }
            return 4;
        }

        /// <summary>
        /// Aクラスのランクアップ境界値を返す(4)
        /// </summary>
        public int GetAClassRankUpBorder()
        {
            if (rankUpDownBorderSpec != null && rankUpDownBorderSpec.Count > 0)
            {
                // Falls back to the same constant as the B-class border.
                return rankUpDownBorderSpec[0].AclassUpBorder;
            }
            return 4;
        }

        /// <summary>
        /// Aクラスのランクダウン境界値を返す(9)
        /// </summary>
        public int GetAClassRankDownBorder()
        {
            if (rankUpDownBorderSpec != null && rankUpDownBorderSpec.Count > 0)
            {
                return rankUpDownBorderSpec[0].AclassDownBorder;
            }
            return 9;
        }

        /// <summary>
        /// Sクラスのランクアップ境界値を返す(1)
        /// </summary>
        public int GetSClassRankUpBorder()
        {
            if (rankUpDownBorderSpec != null && rankUpDownBorderSpec.Count > 0)
            {
                return rankUpDownBorderSpec[0].SclassUpBorder;
            }
            return 1;
        }

        /// <summary>
        /// Sクラスのランクダウン境界値を返す(4)
        /// </summary>
        public int GetSClassRankDownBorder()
        {
            if (rankUpDownBorderSpec != null && rankUpDownBorderSpec.Count > 0)
            {
                // The fallback here is 4, while the SS down border below falls back to 9.
                return rankUpDownBorderSpec[0].SclassDownBorder;
            }
            return 4;
        }

        /// <summary>
        /// SSクラスのランクダウン境界値を返す(9)
        /// </summary>
        public int GetSSClassRankDownBorder()
        {
            if (rankUpDownBorderSpec != null && rankUpDownBorderSpec.Count > 0)
            {
                return rankUpDownBorderSpec[0].SsclassDownBorder;
            }
            return 9;
        }

        /// ========================================================================
        /// ■コストUPチケット
        /// ========================================================================
        public CostupTicketSpec GetCostupTicketSpec()
        {
            // Never returns null. A missing spec yields a fresh default-constructed instance on
            // every call, not a cached one, so changes to it are not kept.
            return costupTicketSpec ?? new CostupTicketSpec();
        }

        /// ========================================================================
        /// ■スカウトチケットマスター
        /// ========================================================================
        public ScoutTicketSpec GetScoutTicketSpec(int id)
        {
            ScoutTicketSpec spec;
            // Null for an unknown ticket id.
            return scoutTicketSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public ItemCategorySpec GetItemCategorySpec(int category)
        {
            ItemCategorySpec spec;
            // Null for an unknown category.
            return itemCategorySpecDic.TryGetValue(category, out spec) ? spec : null;
        }

        /// ========================================================================
        /// ■スキル
        /// ========================================================================
        public System.Collections.Generic.List<SkillMaterialTypeGroupSpec> GetSkillMaterialTypeGroupSpecList()
        {
            // Returns the stored list, not a copy.
            return skillMaterialTypeGroupSpec;
        }

        public System.Collections.Generic.List<SkillInfoSpec> GetSkillInfoSpecList()
        {
            return skillInfoSpec;
        }

        public SkillInfoSpec GetSkillInfoSpec(int id)
        {
            SkillInfoSpec spec;
            // Null when the skill id has no row.
            return skillInfoSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public SkillInfoSpec GetSkillInfoSpec(int main,int sub,int level)
        {
            // When sub equals main, sub is replaced by 0, so a sub system that repeats the main
            // one is matched as having no sub. Example: (3, 3, 2) searches MainSystem 3,
            // Sub1System 0, Level 2, while (3, 5, 2) searches with the values as given.
            if (main == sub) sub = 0;
            // Returns the first row that matches all three fields, or null.
            return skillInfoSpec.Find(a => a.MainSystem == main && a.Sub1System == sub && a.Level == level);
        }

        public SkillSyntheticFormulaSpec GetSkillSyntheticFormulaSpec(int id)
        {
            SkillSyntheticFormulaSpec spec;
            return skillSyntheticFormulaSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public SkillInstitutionSpec GetSkillInstitutionSpec(int level)
        {
            SkillInstitutionSpec spec;
            return skillInstitutionSpecDic.TryGetValue(level, out spec) ? spec : null;
        }

        public System.Collections.Generic.List<SkillInstitutionSpec> GetSkillInstitutionSpecList()
        {
            return skillInstitutionSpec;
        }

        public SkillItemSpec GetSkillItemSpec(int id)
        {
            SkillInfoSpec skillInfoSpec;
            ItemSpec itemSpec;

            // Looks up the same id in both the skill dictionary and the item dictionary and wraps
            // the pair. Either half can be null, and the wrapper is created even when both are.
            return new SkillItemSpec(skillInfoSpecDic.TryGetValue(id, out skillInfoSpec) ? skillInfoSpec : null, itemSpecDic.TryGetValue(id, out itemSpec) ? itemSpec : null);
        }

        public SkillTypeNameSpec GetSkillTypeNameSpec(int type)
        {
            SkillTypeNameSpec spec;
            return skillTypeNameSpecDic.TryGetValue(type, out spec) ? spec : null;
        }

        public SkillRaritySlotNumSpec GetSkillRaritySlotNumSpec(int rarity)
        {
            SkillRaritySlotNumSpec spec;
            return skillRaritySlotNumSpecDic.TryGetValue(rarity, out spec) ? spec : null;
        }

        public SkillLevelIconNameSpec GetSkillLevelIconNameSpec(int level)
        {
            SkillLevelIconNameSpec spec;
            return skillLevelIconNameSpecDic.TryGetValue(level, out spec) ? spec : null;
        }

        public SkillMaterialLevelSpec GetSkillMaterialLevelSpec(int itemId)
        {
            SkillMaterialLevelSpec spec;
            return skillMaterialLevelSpecDic.TryGetValue(itemId, out spec) ? spec : null;
        }

        public System.Collections.Generic.List<SkillMaterialLevelSpec> GetSkillMaterialLevelSpecList()
        {
            return skillMaterialLevelSpec;
        }

        public SkillSlotTypeSpec GetSkillSlotTypeSpec(int skillType, int slotNo)
        {
            // Linear scan for the first row with both the skill type and the slot number; null
            // when none matches.
            return skillSlotTypeSpec.FirstOrDefault(obj => obj.SkillType == skillType && obj.SlotNo == slotNo);
        }

        public SkillCostTypeSpec GetSkillCostTypeSpec(int nCostId)
        {
            // Returns the first row whose CostId equals the argument, or null.
            return skillCostTypeSpec.FirstOrDefault(obj => obj.CostId == nCostId);
        }

        public int GetOriginalSkillSlotType()
        {
            // Reads the first row with no emptiness check, so an empty list throws
            // ArgumentOutOfRangeException.
            return originalSkillSlotTypeSpec[0].SkillType;
        }

        /// ========================================================================
        /// ■ベースボール
        /// ========================================================================
        public SupportCenterLevelSpec GetSupportCenterLevelSpec(int Level)
        {
            SupportCenterLevelSpec spec;
            // Keyed by center level; null for a level with no row.
            return supportCenterLevelSpecDic.TryGetValue(Level, out spec) ? spec : null;
        }

        public BaseballSoulDropCoefficientSpec GetBaseballSoulDropCoefficientSpec(int rarity)
        {
            BaseballSoulDropCoefficientSpec spec;
            return baseballSoulDropCoefficientSpecDic.TryGetValue(rarity, out spec) ? spec : null;
        }

        public LevelupCoefficientSpec GetLevelupCoefficientSpec(int rarity)
        {
            LevelupCoefficientSpec spec;
            return levelupCoefficientSpecDic.TryGetValue(rarity, out spec) ? spec : null;
        }

        public LevelupUnitPriceSpec GetLevelupUnitPriceSpec()
        {
            // Uses the first row when there is one. Otherwise it returns a new spec with UnitPrice
            // 3000 and every other field at its default.
            if (levelupUnitPriceSpec.Count > 0)
            {
                return levelupUnitPriceSpec[0];
            }
            return new LevelupUnitPriceSpec() { UnitPrice = 3000 };
        }

        /// <summary>
        /// スカウトセンターのレベルがlevelの物を返す
        /// </summary>
        public ScoutCenterSpec GetScoutCenterSpec(int level)
        {
            ScoutCenterSpec spec;
            // Null for a scout center level with no row.
            return scoutCenterSpecDic.TryGetValue(level, out spec) ? spec : null;
        }

        /// ========================================================================
        /// ■人気投票
        /// ========================================================================
        public FanClubSpec GetFanClubSpec(int id)
        {
            FanClubSpec spec;
            return fanClubSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public FanPlanningListSpec GetFanPlanningListSpec(int id)
        {
            FanPlanningListSpec spec;
            return fanPlanningListSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        /// <summary>
        /// 人気投票の祭りの一覧
        /// </summary>
        public System.Collections.Generic.List<FanPlanningListSpec> GetFanPlanningMainSpecDic()
        {
            // Returns the stored list of festivals itself.
            return fanPlanningListSpec;
        }

        /// ========================================================================
        /// ■勝利時の演出で表示する紙吹雪のカラー
        /// ========================================================================
        public TeamColorSpec GetTeamColorSpec(int id)
        {
            TeamColorSpec spec;

            // Null for an unknown color id.
            return teamColorSpecDictionary.TryGetValue(id, out spec) ? spec : null;
        }

        /// <summary>
        /// For each requested number, finds the first dictionary entry whose Value.No equals it,
        /// matching No rather than the key, and appends that spec. Numbers with no match are
        /// skipped silently. Order follows getList, and repeated numbers yield repeated entries.
        /// Example: getList [3, 99, 3] with only No 3 present gives two references to the same
        /// spec.
        /// </summary>
        public System.Collections.Generic.List<TeamColorSpec> GetAllTeamColorSpec(System.Collections.Generic.List<int> getList)
        {
            System.Collections.Generic.List<TeamColorSpec> spec = new System.Collections.Generic.List<TeamColorSpec>();

            foreach (int id in getList)
            {
                System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, TeamColorSpec>> serched =
                    teamColorSpecDictionary.Where(t => t.Value.No == id);

                // The Where query is lazy, so Count and First each scan the dictionary again.
                if (serched.Count() == 0) continue;

                spec.Add(serched.First().Value);
            }

            return spec;
        }

        /// ========================================================================
        /// ■練習
        /// ========================================================================
        public TrainingResultScoreSpec GetTrainingFielderResultScoreSpec(int score)
        {
            // Returns the first entry, in dictionary enumeration order, whose inclusive
            // ScoreMin–ScoreMax range contains score, or null if no range covers it. Example:
            // ranges 0–49 and 50–100 with score 50 select the second. Overlapping ranges resolve
            // to whichever matching entry is enumerated first.
            TrainingResultScoreSpec spec = null;

            foreach (System.Collections.Generic.KeyValuePair<int, TrainingResultScoreSpec> kvp in trainingFielderResultScoreSpecDic)
            {
                if (score >= kvp.Value.ScoreMin && score <= kvp.Value.ScoreMax)
                {
                    spec = kvp.Value;
                    break;
                }
            }

            return spec;
        }

        public TrainingResultScoreSpec GetTrainingPitcherResultScoreSpec(int score)
        {
            // Uses the same inclusive range search as the fielder version, over the pitcher table.
            TrainingResultScoreSpec spec = null;

            foreach (System.Collections.Generic.KeyValuePair<int, TrainingResultScoreSpec> kvp in trainingPitcherResultScoreSpecDic)
            {
                if (score >= kvp.Value.ScoreMin && score <= kvp.Value.ScoreMax)
                {
                    spec = kvp.Value;
                    break;
                }
            }

            return spec;
        }

        /********************************************************
         * 試合関連
         *******************************************************/

        public BaseballBuildingConditionSpec GetBaseballBuildingConditionSpec(string id)
        {
            BaseballBuildingConditionSpec spec;
            // Keyed by a string id, unlike the integer-keyed tables around it.
            return baseballBuildingConditionSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public EventChoiceSpec GetEventChoiceSpec(int id)
        {
            EventChoiceSpec spec;
            // Null when the choice id has no row.
            return eventChoiceSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public StadiumSpec GetStadiumSpec(int id)
        {
            StadiumSpec spec;
            return stadiumSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public ScoutPerAppearProbabilitySpec GetScoutPerAppearProbabilitySpec(int id)
        {
            ScoutPerAppearProbabilitySpec spec;
            return scoutPerAppearProbabilitySpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public ScoutPackImageSpec GetScoutPackImageSpec(int type, int id = 0)
        {
            ScoutPackImageSpec spec;
            // Two-key lookup. id defaults to 0, so a one-argument call reads the (type, 0) row.
            return scoutPackImageSpecTable.TryGetValue(type, id, out spec) ? spec : null;
        }

        public OwnerLevelSpec GetOwnerLevelSpec(int level)
        {
            // Whenever currentLevelInfo exists with a non-zero level, returns null without reading
            // the table. The table is read only when currentLevelInfo is null or its level is 0.
            if (currentLevelInfo != null && currentLevelInfo.level != 0)
            {
                return null;
            }

            OwnerLevelSpec spec;
            return ownerLevelSpecDic.TryGetValue(level, out spec) ? spec : null;
        }

        public OwnerLevelSpec GetOwnerLevelSpecFromExp(int exp)
        {
            // Same gate as GetOwnerLevelSpec: a non-zero current level returns null before any
            // search.
            if (currentLevelInfo != null && currentLevelInfo.level != 0)
            {
                return null;
            }

            // Walks rows in list order and returns the row before the first row whose Exp exceeds
            // exp, so rows must be in ascending Exp order. Example: thresholds 0, 100 and 250 with
            // exp 120 stop at 250 and return the 100 row.
            for (int i = 0; i < ownerLevelSpec.Count; i++)
            {
                if (exp < ownerLevelSpec[i].Exp)
                {
                    return ownerLevelSpec[i - 1];
                }
            }

            // An exp at or above every threshold returns the last row.
            return ownerLevelSpec[ownerLevelSpec.Count - 1];
        }

        public TrainingNewsSpec GetTrainingNewsSpec(int id)
        {
            TrainingNewsSpec spec;
            return trainingNewsSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public PennantNewsSpec GetPennantNewsSpec(int id)
        {
            PennantNewsSpec spec;
            return pennantNewsSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public TrainingFieldSpec GetTrainingFieldSpec(int lv)
        {
            TrainingFieldSpec spec;
            return trainingFieldSpecDic.TryGetValue(lv, out spec) ? spec : null;
        }

        public int GetIndoorAvailableLevel(int frameNum)
        {
            System.Collections.Generic.KeyValuePair<int, TrainingFieldSpec> kvp =
                trainingFieldSpecDic.Where(s => s.Value.IndoorAvailableNum >= frameNum).First();
            return kvp.Value.Level;
        }

        public BattingTrainingEffectSpec GetBattingTrainingEffectSpec(int order, int param)
        {
            BattingTrainingEffectSpec spec;
            // Needs both the order and the param key to match.
            return battingTrainingEffectSpecDic.TryGetValue(order, param, out spec) ? spec : null;
        }

        public SpecialBattingTrainingEffectSpec GetSpecialBattingTrainingEffectSpec(int order)
        {
            SpecialBattingTrainingEffectSpec spec;
            return specialBattingTrainingEffectSpecDic.TryGetValue(order, out spec) ? spec : null;
        }

        public BattingTrainingScoreSpec GetBattingTrainingScoreSpec(int id)
        {
            BattingTrainingScoreSpec spec;
            spec = battingTrainingScoreSpecDic.TryGetValue(id, out spec) ? spec : null;

            if (spec == null)
            {
                // On a miss the indexer is tried, and it throws KeyNotFoundException, so this
                // method never returns null.
                spec = battingTrainingScoreSpecDic[id];
            }

            return spec;
        }

        /// <summary>
        /// Computes the maximum score from the first score row: one ResultScore, plus ResultScore
        /// and ComboBonusScore for each effect row after the first. Example: 5 effect rows with
        /// ResultScore 100 and ComboBonusScore 20 give 100 + 4 × 120 = 580.
        /// </summary>
        public int GetSpecialBattingTrainingHighScore()
        {
            SpecialBattingTrainingScoreSpec spec = specialBattingTrainingScoreSpec[0];
            int totalScore = 0;
            totalScore += spec.ResultScore;
            for (int i = 0; i < specialBattingTrainingEffectSpec.Count - 1; i++)
            {
                totalScore += spec.ResultScore;
                totalScore += spec.ComboBonusScore;
            }

            return totalScore;
        }

        /// <summary>
        /// Returns the stored dictionaries themselves, so callers share them.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, PitchingTrainingScoreSpec> GetPitchingTrainingScoreSpecList(bool isMobile)
        {
            if (isMobile)
            {
                // モバイルの場合はストレート未認証のため、mobile spec を参照する。
                return pitchingTrainingScoreSpSpecDic;
            }
            else
            {
                return pitchingTrainingScoreSpecDic;
            }
        }

        /// <summary>
        /// The maximum is 11 times the first row's Score; for example, a Score of 50 gives 550.
        /// </summary>
        public int GetSpecialPitchingTrainingHighScore()
        {
            SpecialPitchingTrainingScoreSpec spec = specialPitchingTrainingScoreSpec[0];
            int totalScore = 0;
            for (int i = 0; i < 11; i++)
            {
                totalScore += spec.Score;
            }

            return totalScore;
        }

        public BattingTrainingRateSpec GetBattingTrainingRateSpec(int id)
        {
            BattingTrainingRateSpec spec;
            return battingTrainingRateSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public EncouragementChoiceSpec GetEncouragementChoiceSpec(int id)
        {
            EncouragementChoiceSpec spec;
            return encouragementChoiceSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        /// <summary>
        /// Reads the key Count - 1 and subtracts 1 from its FrameNum, so it depends on keys running
        /// from 0 to Count - 1. Example: 10 entries read key 9, and FrameNum 10 there gives 9.
        /// </summary>
        public int GetPitchingTrainingMaxFrameNum(bool isMobile)
        {
            if (isMobile)
            {
                return pitchingTrainingScoreSpSpecDic[pitchingTrainingScoreSpSpecDic.Count - 1].FrameNum - 1;
            }
            else
            {
                return pitchingTrainingScoreSpecDic[pitchingTrainingScoreSpecDic.Count - 1].FrameNum - 1;
            }
        }

        /// <summary>
        /// Returns the stored team order list, not a copy.
        /// </summary>
        public System.Collections.Generic.List<Define.Player.TeamNo> GetNPBSortingOrder() { return NPBSortingOrder; }

        public ExciteMatchPracticeVictoryRewardSpec GetExciteMatchPracticeVictoryRewardSpecList(int win)
        {
            ExciteMatchPracticeVictoryRewardSpec spec;
            // Keyed by win count; null for a count with no reward row.
            return exciteMatchPracticeVictoryRewardSpecDic.TryGetValue(win, out spec) ? spec : null;
        }

        public ExciteMatchConditionSpec GetExciteMatchConditionSpecList(int id)
        {
            ExciteMatchConditionSpec spec;
            return exciteMatchConditionSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public ExciteMatchNpcTeamSpec GetExciteMatchNpcTeamSpecList(int npc_team_id)
        {
            ExciteMatchNpcTeamSpec spec;
            // Null for an unknown NPC team id.
            return exciteMatchNpcTeamSpecDic.TryGetValue(npc_team_id, out spec) ? spec : null;
        }

        /// <summary>
        /// グループIDに対応するSkillMaterialTypeGroupSpecを返す
        /// </summary>
        public SkillMaterialTypeGroupSpec GetSkillMaterialTypeGroupSpec(int groupId)
        {
            SkillMaterialTypeGroupSpec spec;
            // Null for a group id with no row.
            return skillMaterialTypeGroupSpecDic.TryGetValue(groupId, out spec) ? spec : null;
        }

        /// <summary>　
        /// 新人クエスト取得
        /// </summary>
        /// <param name="id">クエストマスター参照ID</param>
        /// <returns>QuestRookieSpec</returns>
        public QuestRookieSpec GetQuestRookieSpec(long id)
        {
            QuestRookieSpec spec;
            // Quest tables are keyed by long, unlike most tables here.
            return questRookieSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        /// <summary>
        /// デイリークエスト取得
        /// </summary>
        public QuestDailySpec GetQuestDailySpec(long id)
        {
            QuestDailySpec spec;
            return questDailySpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        /// <summary>
        /// 留学から戻った選手
        /// </summary>
        public AbroadFormationManager AbroadFormationManager = new AbroadFormationManager();

        /// <summary>
        /// Applies the team state the server sends back with the acquisition info (the team after
        /// the comeback).
        /// </summary>
        public void ApplyServerData(ProtocolService.GetItemAcquisitionInfo.Response response)
        {
            // A null comeback leaves the current teamInfo untouched. Otherwise the reference is
            // replaced, not merged.
            if (response.comeback != null)
            {
                teamInfo = response.comeback;
            }
        }

        /// <summary>
        /// 変遷クエスト取得
        /// </summary>
        /// <param name="id">クエストマスター参照ID</param>
        /// <returns>QuestPennantSpec</returns>
        public QuestPennantSpec GetQuestPennantSpec(long id)
        {
            QuestPennantSpec spec;
            // Null for an unknown quest id.
            return questPennantSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        /// <summary>
        /// 実績クエスト取得
        /// </summary>
        /// <param name="id">クエストマスター参照ID</param>
        /// <returns>QuestAchievementsSpec</returns>
        public QuestAchievementsSpec GetQuestAchievementsSpec(long id)
        {
            QuestAchievementsSpec spec;
            // Null for an unknown quest id.
            return questAchievementsSpecDic.TryGetValue(id, out spec) ? spec : null;
        }

        public string GetQuestLinkTextLabel(Zentenix.Define.CommonDefine.QuestLink questlink)
        {
            int id = (int)questlink;
            QuestLinkInfoSpec spec;
            // Uses the enum's numeric value as the key and returns the Caption, or an empty string
            // when the link has no row.
            return questLinkInfoSpecDic.TryGetValue(id, out spec) ? spec.Caption : string.Empty;
        }

        public BaseballTeamSpec GetBaseballTeamSpec(int teamNo)
        {
            BaseballTeamSpec spec;
            // Null for a team number with no row.
            return baseballTeamSpecDic.TryGetValue(teamNo, out spec) ? spec : null;
        }

        public UniformSpec GetUniformSpec(int id)
        {
            UniformSpec spec;
            return uniformSpecDic.TryGetValue(id, out spec) ? spec : null;
        }
        /// <summary>
        /// The count getters report how many rows are loaded, which equals the highest id only if
        /// ids start at 1 without gaps.
        /// </summary>
        public int GetUniformSpecCount()
        {
            return uniformSpecDic.Count;
        }
        public UniformCapSpec GetUniformCapSpec(int id)
        {
            UniformCapSpec spec;
            // Null for an unknown cap id.
            return uniformCapSpecDic.TryGetValue(id, out spec) ? spec : null;
        }
        public int GetUniformCapSpecCount()
        {
            return uniformCapSpecDic.Count;
        }
        public UniformTeamFontSpec GetUniformTeamFontSpec(int id)
        {
            UniformTeamFontSpec spec;
            // Null for an unknown font id.
            return uniformTeamFontSpecDic.TryGetValue(id, out spec) ? spec : null;
        }
        public int GetUniformTeamFontSpecCount()
        {
            return uniformTeamFontSpecDic.Count;
        }
        public UniformColorSpec GetUniformColorSpec(int id)
        {
            UniformColorSpec spec;
            // Null for an unknown color id.
            return uniformColorSpecDic.TryGetValue(id, out spec) ? spec : null;
        }
        public int GetUniformColorSpecCount()
        {
            return uniformColorSpecDic.Count;
        }
    }
}
