/*
 * Runs as a Unity coroutine that loads the game's master data from spec assets one after another
 * through a single AssetLoader. After each load it reads the result with GetAsset and stores that
 * asset's list in a field of ApplicationModel. Many lists are also indexed into Dictionary or
 * MultipleDictionary lookup tables, keyed by an id, a level, a row position or a pair of columns.
 * The player, manager and team lists first go through ShiftUpdateData, which supplies the name,
 * type and bundle to load. If that load returns no asset, the built-in spec asset is loaded
 * instead. Error codes and the two icon systems are set up first, and the loader is unloaded only
 * after the last table has been read.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// アプリのデータを管理する最上位クラス
    /// </summary>
    public partial class ApplicationModel : MonoBehaviourSingleton<ApplicationModel>
    {
        /// <summary>
        /// マスタデータ初期化
        /// </summary>
        /// <returns></returns>
        private IEnumerator CoLoadMasterData()
        {
            // The same loader instance serves every load in this coroutine, including the LoadSpec
            // helper calls. Each LoadAsync is yielded, so the coroutine waits on it before the
            // GetAsset of the same type reads the result. A new table must keep that pairing and
            // the yield between the two calls. The loader is released by UnLoadAll at the very
            // end, so every load has to come before that call.
            AssetLoader loader = AssetLoader.Create();

            // エラーコードデータの読み込み
            yield return loader.LoadAsync<TextAsset>(AssetLoader.Type.SpecTsv, "errorcode");
            // The error-code table is a raw text asset, not a typed spec list. Its text goes to
            // the error code manager only when both the asset and its text are non-null. Otherwise
            // the step is skipped and loading carries on without those entries.
            var asset = loader.GetAsset<TextAsset>();
            if (null != asset && null != asset.text)
            {
                ApplicationCore.Instance.ErrorCodeManager.AddErrorCodeSpecListTsvImage(asset.text);
            }

            // スピナー初期化
            AppUIProcessingIcon.InitializeSystem();
            // Both icon systems are initialized after error codes are registered and before any
            // spec list is loaded, so they are already set up while the remaining loads run.
            AppUIAssetLoadingIcon.InitializeSystem();

            // 初期設定値
            yield return loader.LoadAsync<InitialParamSpecList>(AssetLoader.Type.Spec, "InitialParamSpecList");
            // From here on, most results are read with .list straight after GetAsset and are not
            // checked for null, so each of these spec assets is expected to load. Each field is
            // assigned the list of the asset just loaded.
            var initialParamSpecList = loader.GetAsset<InitialParamSpecList>();
            initialParamSpec = initialParamSpecList.list;

            // 球団設備設定値
            yield return loader.LoadAsync<BaseballBuildingSpecList>(AssetLoader.Type.Spec, "BaseballBuildingSpecList");
            var baseballBuildingSpecList = loader.GetAsset<BaseballBuildingSpecList>();
            BaseballBuildingSpec = baseballBuildingSpecList.list;
            // Two indexes are built over the same rows: one keyed by BuildingId, and one keyed by
            // the (Type, Level) pair. The dictionary indexer overwrites, so if two rows share a
            // BuildingId the later row wins. For example, rows with BuildingId 5 at positions 3
            // and 8 leave the row at position 8 in the dictionary. New containers are created
            // here, so running this again replaces the tables instead of adding to them.
            baseballBuildingSpecDictionary = new Dictionary<int, BaseballBuildingSpec>();
            baseballBuildingSpecLevelTable = new MultipleDictionary<int, int, BaseballBuildingSpec>();
            foreach (var spec in BaseballBuildingSpec) {
                baseballBuildingSpecDictionary[spec.BuildingId] = spec;
                baseballBuildingSpecLevelTable[spec.Type, spec.Level] = spec;
            }

            // 球団設備初期化時設定値設定値
            yield return loader.LoadAsync<BallClubBuildingInitSpecList>(AssetLoader.Type.Spec, "BallClubBuildingInitSpecList");
            var baseballBuildngInitSpecList = loader.GetAsset<BallClubBuildingInitSpecList>();
            ballClubBuildingInitSpec = baseballBuildngInitSpecList.list;
            // Keyed by Type alone, so the lookup holds one row per type. A later row with the same
            // Type replaces an earlier one, and only the list keeps both.
            ballClubBuildingInitSpecDictionary = new Dictionary<int, BallClubBuildingInitSpec>();
            foreach (var spec in ballClubBuildingInitSpec) {
                ballClubBuildingInitSpecDictionary[spec.Type] = spec;
            }
            
            // 街局設備設定値
            yield return loader.LoadAsync<TownInstitutionSpecList>(AssetLoader.Type.Spec, "TownInstitutionSpecList");
            var capitalizedBuildingSpecList = loader.GetAsset<TownInstitutionSpecList>();
            capitalizedBuildingSpec = capitalizedBuildingSpecList.list;
            capitalizedBuildingSpecDictionary = new Dictionary<int, TownInstitutionSpec>();
            // Indexed twice: by InstitutionId for direct lookup, and by the (CompanyId, Level)
            // pair so that an institution for a company at a given level can be found. The pair
            // key uses the same CompanyId column that keys the company dictionary built next.
            capitalizedCompanySpecLevelTable = new MultipleDictionary<int, int, TownInstitutionSpec>();
            foreach (var spec in capitalizedBuildingSpec)
            {
                capitalizedBuildingSpecDictionary[spec.InstitutionId] = spec;
                capitalizedCompanySpecLevelTable[spec.CompanyId, spec.Level] = spec;
            }

            // 企業設定値
            yield return loader.LoadAsync<CompanySpecList>(AssetLoader.Type.Spec, "CompanySpecList");
            var capitalizedCompanySpecList = loader.GetAsset<CompanySpecList>();
            capitalizedCompanySpec = capitalizedCompanySpecList.list;
            // Companies are keyed by CompanyId. A repeated CompanyId keeps the later row in the
            // dictionary, while the list keeps every row in file order.
            capitalizedCompanySpecDictionary = new Dictionary<int, CompanySpec>();
            foreach (var spec in capitalizedCompanySpec)
            {
                capitalizedCompanySpecDictionary[spec.CompanyId] = spec;
            }

            // 完成単価設定値
            yield return loader.LoadAsync<BuildCompletePriceSpecList>(AssetLoader.Type.Spec, "BuildCompletePriceSpecList");
            var buildCompletePriceSpecList = loader.GetAsset<BuildCompletePriceSpecList>();
            // The completion price, compatibility, effect event text, flight object, flight object
            // sprite and monument lists that follow are stored as plain lists. No lookup table is
            // built for them here.
            buildCompletePriceSpec = buildCompletePriceSpecList.list;

            // 復旧単価設定値
            yield return loader.LoadAsync<TownInstitutionCompatibilitySpecList>(AssetLoader.Type.Spec, "TownInstitutionCompatibilitySpecList");
            var townInstitutionCompatibilitySpecList = loader.GetAsset<TownInstitutionCompatibilitySpecList>();
            townInstitutionCompatibilitySpec = townInstitutionCompatibilitySpecList.list;

            // エフェクトイベントテキスト設定値
            yield return loader.LoadAsync<EffectEventTextSpecList>(AssetLoader.Type.Spec, "EffectEventTextSpecList");
            var effectEventTextSpecList = loader.GetAsset<EffectEventTextSpecList>();
            effectEventTextSpec = effectEventTextSpecList.list;

            // 飛翔体設定値
            yield return loader.LoadAsync<FlightObjectSpecList>(AssetLoader.Type.Spec, "FlightObjectSpecList");
            var flightObjectSpecList = loader.GetAsset<FlightObjectSpecList>();
            flightObjectSpec = flightObjectSpecList.list;

            // 飛翔体スプライト設定値
            yield return loader.LoadAsync<FlightObjectSpriteSpecList>(AssetLoader.Type.Spec, "FlightObjectSpriteSpecList");
            var flightObjectSpriteSpecList = loader.GetAsset<FlightObjectSpriteSpecList>();
            flightObjectSpriteSpec = flightObjectSpriteSpecList.list;

            // 記念碑碑文設定値
            yield return loader.LoadAsync<MonumentInfoSpecList>(AssetLoader.Type.Spec, "MonumentInfoSpecList");
            var monumentInfoSpecList = loader.GetAsset<MonumentInfoSpecList>();
            monumentInfoSpec = monumentInfoSpecList.list;

            // 限定印刷版カード
            yield return loader.LoadAsync<SpecialNowprintingCardSpecList>(AssetLoader.Type.Spec, "SpecialNowprintingCardSpecList");
            var spNowprintingCardSpecList = loader.GetAsset<SpecialNowprintingCardSpecList>();
            spNowprintingCardSpec = spNowprintingCardSpecList.list;
            // keyIndex numbers the rows 0, 1, 2 and so on in file order, so each row gets its own
            // first key and PlayerType serves only as the second key. For example, a third row
            // with PlayerType 2 is stored at [2, 2]. Because keyIndex differs for every row, no
            // row replaces another.
            int keyIndex = 0;
            spNowprintingCardSpecDic = new MultipleDictionary<int, int, SpecialNowprintingCardSpec>();
            foreach (var spec in spNowprintingCardSpec)
            {
                spNowprintingCardSpecDic[keyIndex, spec.PlayerType] = spec;
                ++keyIndex;
            }

            // アップデートファイル照合設定値
            yield return loader.LoadAsync<UpdateDifferenceSpecList>(AssetLoader.Type.Spec, "UpdateDifferenceSpecList");
            var updateDifferenceSpecList = loader.GetAsset<UpdateDifferenceSpecList>();
            updateDifferenceSpec = updateDifferenceSpecList.list;

            //選手データの読み込み
            AssetLoader.Type playerAssetType = AssetLoader.Type.Spec;
            string playerAssetBundleName = string.Empty;
            string playerAssetName = "PlayerSpecList";
            // ShiftUpdateData is given 1 and the default name, and it replaces all three locals
            // through its out parameters. The type, name and bundle it writes are what the
            // following LoadAsync uses, so the values set just above are only inputs.
            ShiftUpdateData(1, playerAssetName, out playerAssetName, out playerAssetType, out playerAssetBundleName);
            yield return loader.LoadAsync<PlayerSpecList>(playerAssetType, playerAssetName, playerAssetBundleName);
            var playerSpecList = loader.GetAsset<PlayerSpecList>();
            // If the shifted load returns no asset, the built-in PlayerSpecList is loaded by its
            // fixed name instead. That second result is used without another check.
            if (playerSpecList == null)
            {
                yield return loader.LoadAsync<PlayerSpecList>(AssetLoader.Type.Spec, "PlayerSpecList");//読み込み失敗時、元に戻す
                playerSpecList = loader.GetAsset<PlayerSpecList>();
            }
            playerSpec = playerSpecList.list;
            playerSpecDictionary = new Dictionary<int, PlayerSpec>();
            // playerSpecDictionary keeps the last row for each CardId. spCardTypeStringDictionary
            // records the SPTypeString of the first row seen for each SPType and skips later rows
            // of that type. So if two rows of the same SPType carry different strings, the earlier
            // row's string is the one kept.
            spCardTypeStringDictionary = new Dictionary<SPCardType, string>();
            foreach (var spec in playerSpec)
            {
                playerSpecDictionary[spec.CardId] = spec;
                if (!spCardTypeStringDictionary.ContainsKey(spec.SPType))
                {
                    spCardTypeStringDictionary.Add(spec.SPType, spec.SPTypeString);
                }
            }

            // 監督データの読み込み
            AssetLoader.Type managerAssetType = AssetLoader.Type.Spec;
            string managerAssetBundleName = string.Empty;
            string managerAssetName = "ManagerSpecList";
            // This is the same shift-and-fallback sequence as for the player list, with 2 as the
            // first argument. The result is then indexed by CardId, where a repeated CardId keeps
            // the later row.
            ShiftUpdateData(2, managerAssetName, out managerAssetName, out managerAssetType, out managerAssetBundleName);
            yield return loader.LoadAsync<ManagerSpecList>(managerAssetType, managerAssetName, managerAssetBundleName);
            var managerSpecList = loader.GetAsset<ManagerSpecList>();
            if (managerSpecList == null)
            {
                yield return loader.LoadAsync<ManagerSpecList>(AssetLoader.Type.Spec, "ManagerSpecList");//読み込み失敗時、元に戻す
                managerSpecList = loader.GetAsset<ManagerSpecList>();
            }
            managerSpec = managerSpecList.list;
            managerSpecDictionary = new Dictionary<int, ManagerSpec>();
            foreach (var spec in managerSpec)
            {
                managerSpecDictionary[spec.CardId] = spec;
            }
            //監督メッセージデータの読み込み
            yield return loader.LoadAsync<ManagerTextSpecList>(AssetLoader.Type.Spec, "ManagerTextSpecList");
            var managerTextSpecList = loader.GetAsset<ManagerTextSpecList>();
            managerTextSpec = managerTextSpecList.list;
            managerTextSpecDictionary = new MultipleDictionary<int, int, ManagerTextSpec>();
            foreach (var spec in managerTextSpec)
            {
                // Each row covers an inclusive range of points and is stored under every point in
                // that range. For example, a row with ManagerEffectId 10, StartPoint 3 and
                // EndPoint 5 fills [10, 3], [10, 4] and [10, 5], so a lookup needs no range
                // search. A row whose StartPoint is above its EndPoint adds nothing. Where the
                // ranges of two rows overlap, the later row is assigned last.
                for (int i = spec.StartPoint; i <= spec.EndPoint; i++)
                {
                    managerTextSpecDictionary[spec.ManagerEffectId, i] = spec;
                }
            }

            //球団リストデータの読み込み
            AssetLoader.Type baseballTeamAssetType = AssetLoader.Type.Spec;
            string baseballTeamAssetBundleName = string.Empty;
            string baseballTeamAssetName = "BaseballTeamSpecList";
            // This is the third shifted load, with 3 as the first argument, followed by the same
            // fallback to the built-in BaseballTeamSpecList by name.
            ShiftUpdateData(3, baseballTeamAssetName, out baseballTeamAssetName, out baseballTeamAssetType, out baseballTeamAssetBundleName);
            yield return loader.LoadAsync<BaseballTeamSpecList>(baseballTeamAssetType, baseballTeamAssetName, baseballTeamAssetBundleName);
            var baseballTeamSpecList = loader.GetAsset<BaseballTeamSpecList>();
            if (baseballTeamSpecList == null)
            {
                yield return loader.LoadAsync<BaseballTeamSpecList>(AssetLoader.Type.Spec, "BaseballTeamSpecList");//読み込み失敗時、元に戻す
                baseballTeamSpecList = loader.GetAsset<BaseballTeamSpecList>();
            }
            baseballTeamSpec = baseballTeamSpecList.list;
            // ToDictionary throws on a duplicate TeamNo, so team numbers must be unique.
            baseballTeamSpecDic = baseballTeamSpec.ToDictionary(x => x.TeamNo, x => x);
            //NPB順番の生成
            NPBSortingOrder = new List<TeamNo>(new TeamNo[baseballTeamSpec.Count]);
            foreach (var spec in baseballTeamSpec)
            {
                NPBSortingOrder[spec.OrderNo - 1] = (TeamNo)spec.TeamNo;
            }
            //フロンティアだけ最後に追加
            NPBSortingOrder.Add(TeamNo.Frontier);

            //監督パラメーター効果データの読み込み
            yield return loader.LoadAsync<ManagerParameterEffectSpecList>(AssetLoader.Type.Spec, "ManagerParameterEffectSpecList");
            var managerParameterEffectSpecList = loader.GetAsset<ManagerParameterEffectSpecList>();
            managerParameterEffectSpec = managerParameterEffectSpecList.list;
            managerParameterEffectSpecTable = new MultipleDictionary<int, int, ManagerParameterEffectSpec>();
            foreach(var spec in managerParameterEffectSpec)
            {
                // Keyed by the (EffectId, ManagerRarity) pair, so each effect has one entry per
                // rarity. If a pair repeats, the later row is assigned to it again.
                managerParameterEffectSpecTable[spec.EffectId, spec.ManagerRarity] = spec;
            }

            {
                // 監督パラメーター効果（報酬処理）
                yield return loader.LoadAsync<ManagerParameterPowerupEffectSpecList>(AssetLoader.Type.Spec, "ManagerParameterPowerupEffectSpecList");
                var managerParameterPowerupEffectSpecList = loader.GetAsset<ManagerParameterPowerupEffectSpecList>();
                managerParameterPowerupEffectSpec = managerParameterPowerupEffectSpecList.list;
                managerParameterPowerupEffectSpecTable = new MultipleDictionary<int, int, ManagerParameterPowerupEffectSpec>();
                foreach (var spec in managerParameterPowerupEffectSpec)
                {
                    // This uses the same inclusive range expansion as the manager text table:
                    // every point from StartPoint to EndPoint maps to the row under its EffectId.
                    // For example, StartPoint 1 and EndPoint 3 give the keys [EffectId, 1],
                    // [EffectId, 2] and [EffectId, 3]. The braces around this block only limit the
                    // scope of its local list variable.
                    for (int i = spec.StartPoint; i <= spec.EndPoint; i++)
                    {
                        managerParameterPowerupEffectSpecTable[spec.EffectId, i] = spec;
                    }
                }
            }

            // 海外調査場所データの読み込み
            yield return loader.LoadAsync<AbroadPlaceSpecList>(AssetLoader.Type.Spec, "AbroadPlaceSpecList");
            var abroadPlaceSpecList = loader.GetAsset<AbroadPlaceSpecList>();
            abroadPlaceSpec = abroadPlaceSpecList.list;
            // keyをアビリティの場所IDにして辞書化
            abroadPlaceSpecDictionary = new Dictionary<int, AbroadPlaceSpec>();
            abroadPlaceSpecListDictionary = new Dictionary<int, List<AbroadPlaceSpec>>();
            // The first pass keys single rows by AbroadPlaceId, and a repeated id keeps the later
            // row.
            foreach (var spec in abroadPlaceSpec)
            {
                abroadPlaceSpecDictionary[spec.AbroadPlaceId] = spec;
            }
            foreach (var spec in abroadPlaceSpec)
            {
                // The second pass groups rows by CountryId. It creates a list the first time a
                // country appears and appends to it after that, so each country's list keeps the
                // asset's row order. For example, rows for countries 1, 2, 1 give country 1 a list
                // of the first and third rows.
                List<AbroadPlaceSpec> specList;
                // キーがすでにあるか
                if (abroadPlaceSpecListDictionary.ContainsKey(spec.CountryId))
                {
                    specList = abroadPlaceSpecListDictionary[spec.CountryId];
                }
                // 無ければ新規作成
                else
                {
                    specList = new List<AbroadPlaceSpec>();
                    abroadPlaceSpecListDictionary.Add(spec.CountryId, specList);
                }
                specList.Add(spec);
            }

            // 海外調査所データの読み込み
            yield return loader.LoadAsync<AbroadCenterSpecList>(AssetLoader.Type.Spec, "AbroadCenterSpecList");
            var abroadCenterSpecList = loader.GetAsset<AbroadCenterSpecList>();
            abroadCenterSpec = abroadCenterSpecList.list;
            // keyをAPレベルにして辞書化
            abroadCenterSpecDic = new Dictionary<int, AbroadCenterSpec>();
            foreach (var spec in abroadCenterSpec)
            {
                // Survey centers are keyed by Level, so there is one row per level and the last
                // row wins on a repeat.
                abroadCenterSpecDic[spec.Level] = spec;
            }

            // 海外調査時間データの読み込み
            yield return loader.LoadAsync<AbroadAgeCorrectionSpecList>(AssetLoader.Type.Spec, "AbroadAgeCorrectionSpecList");
            var abroadAgeCorrectionSpecList = loader.GetAsset<AbroadAgeCorrectionSpecList>();
            abroadAgeCorrectionSpec = abroadAgeCorrectionSpecList.list;
            // keyを時間IDにして辞書化
            abroadAgeCorrectionSpecDic = new Dictionary<int, AbroadAgeCorrectionSpec>();
            // Age keys come from each row's position, not from a column. The first row is stored
            // under 1, the second under 2, and so on. This means the asset's row order defines the
            // mapping, and inserting a row shifts every later key by one. For example, a list of
            // five rows fills keys 1 through 5.
            int age = 1;
            foreach (var spec in abroadAgeCorrectionSpec)
            {
                abroadAgeCorrectionSpecDic[age] = spec;
                age++;
            }

            // 海外調査コストデータの読み込み
            yield return loader.LoadAsync<AbroadCostCorrectionSpecList>(AssetLoader.Type.Spec, "AbroadCostCorrectionSpecList");
            var abroadCostCorrectionSpecList = loader.GetAsset<AbroadCostCorrectionSpecList>();
            // Cost corrections are keyed by their Type column. The original and success correction
            // lists loaded after this one are kept only as lists.
            abroadCostCorrectionSpec = abroadCostCorrectionSpecList.list;
            // keyをコストIDにして辞書化
            abroadCostCorrectionSpecDic = new Dictionary<int, AbroadCostCorrectionSpec>();
            foreach (var spec in abroadCostCorrectionSpec)
            {
                abroadCostCorrectionSpecDic[spec.Type] = spec;
            }

            // 海外調査・国の経緯データの読み込み
            yield return loader.LoadAsync<AbroadOriginalCorrectionSpecList>(AssetLoader.Type.Spec, "AbroadOriginalCorrectionSpecList");
            var abroadOriginalCorrectionSpecList = loader.GetAsset<AbroadOriginalCorrectionSpecList>();
            abroadOriginalCorrectionSpec = abroadOriginalCorrectionSpecList.list;

            // 海外調査・国の成果データの読み込み
            yield return loader.LoadAsync<AbroadSuccessCorrectionSpecList>(AssetLoader.Type.Spec, "AbroadSuccessCorrectionSpecList");
            var abroadSuccessCorrectionSpecList = loader.GetAsset<AbroadSuccessCorrectionSpecList>();
            abroadSuccessCorrectionSpec = abroadSuccessCorrectionSpecList.list;

            // アイテムデータの読み込み
            yield return loader.LoadAsync<ItemSpecList>(AssetLoader.Type.Spec, "ItemSpecList");
            var itemSpecList = loader.GetAsset<ItemSpecList>();
            itemSpec = itemSpecList.list;
            itemSpecDic = new Dictionary<int, ItemSpec>();
            // Items are keyed by Id. A repeated Id overwrites the earlier entry in the dictionary
            // but stays in itemSpec.
            foreach (var spec in itemSpec)
                itemSpecDic[spec.Id] = spec;

            // アイテムカテゴリーデータの読み込み
            yield return loader.LoadAsync<ItemCategorySpecList>(AssetLoader.Type.Spec, "ItemCategorySpecList");
            var itemCategorySpecList = loader.GetAsset<ItemCategorySpecList>();
            itemCategorySpec = itemCategorySpecList.list;
            // Categories are keyed by their Category value, so the table maps a category number to
            // its single row.
            itemCategorySpecDic = new Dictionary<int, ItemCategorySpec>();
            foreach (var spec in itemCategorySpec)
                itemCategorySpecDic[spec.Category] = spec;

            // 特殊アイテムデータの読み込み
            yield return loader.LoadAsync<SpecialItemInfoSpecList>(AssetLoader.Type.Spec, "SpecialItemInfoSpecList");
            var specialItemInfoSpecList = loader.GetAsset<SpecialItemInfoSpecList>();
            specialItemInfoSpec = specialItemInfoSpecList.list;
            specialItemInfoSpecDic = new Dictionary<int, SpecialItemInfoSpec>();
            specialItemInfoSpecMultiDic = new MultipleDictionary<int, int, SpecialItemInfoSpec>();
            foreach (var spec in specialItemInfoSpec)
            {
                // Special items are indexed both by ItemId alone and by the (ItemId, Type) pair.
                // When one item has rows for several types, the ItemId-only dictionary keeps just
                // the last of them, while the pair table keeps one entry per type.
                specialItemInfoSpecDic[spec.ItemId] = spec;
                specialItemInfoSpecMultiDic[spec.ItemId, spec.Type] = spec;
            }

            // 能力回復チケットデータの読み込み
            yield return LoadSpec<CostupTicketSpecList>(loader, l =>
            {
                // LoadSpec is given no asset name; it hands the loaded list asset to the callback.
                // costupTicketSpec holds the first row of that list, or the default value when the
                // list is empty. The dictionary indexes all rows by ItemId.
                costupTicketSpec = l.list.FirstOrDefault();
                costupTicketSpecDic = new Dictionary<int, CostupTicketSpec>();
                foreach (var spec in l.list)
                {
                    costupTicketSpecDic[spec.ItemId] = spec;
                }
            });

            // スカウトチケットデータの読み込み
            yield return loader.LoadAsync<ScoutTicketSpecList>(AssetLoader.Type.Spec, "ScoutTicketSpecList");
            var scoutTicketSpecList = loader.GetAsset<ScoutTicketSpecList>();
            scoutTicketSpec = scoutTicketSpecList.list;
            // Scout tickets are keyed by ItemId, the same kind of key used for the cost-up tickets
            // above, but in a separate dictionary.
            scoutTicketSpecDic = new Dictionary<int, ScoutTicketSpec>();
            foreach (var spec in scoutTicketSpec)
            {
                scoutTicketSpecDic[spec.ItemId] = spec;
            }

            // スキルデータの読み込み
            yield return loader.LoadAsync<SkillInfoSpecList>(AssetLoader.Type.Spec, "SkillInfoSpecList");
            var skillInfoSpecList = loader.GetAsset<SkillInfoSpecList>();
            skillInfoSpec = skillInfoSpecList.list;
            // Skills are keyed by SkillId. The tables that follow use other key columns: ItemId
            // for synthetic formulas, Level for institutions, Type for type names, Rarity for slot
            // counts, Level for level icon names and SkillMaterialId for materials.
            skillInfoSpecDic = new Dictionary<int, SkillInfoSpec>();

            foreach (var spec in skillInfoSpec)
            {
                skillInfoSpecDic[spec.SkillId] = spec;
            }

            // スキル合成仕様データの読み込み
            yield return loader.LoadAsync<SkillSyntheticFormulaSpecList>(AssetLoader.Type.Spec, "SkillSyntheticFormulaSpecList");
            var skillSyntheticFormulaSpecList = loader.GetAsset<SkillSyntheticFormulaSpecList>();
            skillSyntheticFormulaSpec = skillSyntheticFormulaSpecList.list;
            skillSyntheticFormulaSpecDic = new Dictionary<int, SkillSyntheticFormulaSpec>();

            foreach (var spec in skillSyntheticFormulaSpec)
            {
                skillSyntheticFormulaSpecDic[spec.ItemId] = spec;
            }

            // CMINSTITUTIONデータの読み込み
            yield return loader.LoadAsync<SkillInstitutionSpecList>(AssetLoader.Type.Spec, "SkillInstitutionSpecList");
            var skillInstitutionSpecList = loader.GetAsset<SkillInstitutionSpecList>();
            skillInstitutionSpec = skillInstitutionSpecList.list;
            skillInstitutionSpecDic = new Dictionary<int, SkillInstitutionSpec>();

            foreach (var spec in skillInstitutionSpec)
            {
                skillInstitutionSpecDic[spec.Level] = spec;
            }

            // スキル種別名称データの読み込み
            yield return loader.LoadAsync<SkillTypeNameSpecList>(AssetLoader.Type.Spec, "SkillTypeNameSpecList");
            var skillTypeNameSpecList = loader.GetAsset<SkillTypeNameSpecList>();
            skillTypeNameSpec = skillTypeNameSpecList.list;
            skillTypeNameSpecDic = new Dictionary<int, SkillTypeNameSpec>();

            foreach (var spec in skillTypeNameSpec)
            {
                skillTypeNameSpecDic[spec.Type] = spec;
            }

            //SkillRaritySlotNumSpecの読み込み
            yield return loader.LoadAsync<SkillRaritySlotNumSpecList>(AssetLoader.Type.Spec, "SkillRaritySlotNumSpecList");
            var skillRaritySlotNumSpecList = loader.GetAsset<SkillRaritySlotNumSpecList>();
            skillRaritySlotNumSpec = skillRaritySlotNumSpecList.list;
            skillRaritySlotNumSpecDic = new Dictionary<int, SkillRaritySlotNumSpec>();
            foreach (var spec in skillRaritySlotNumSpec)
            {
                skillRaritySlotNumSpecDic[spec.Rarity] = spec;
            }

            //スキルのレベルアイコンの名称の取得
            yield return loader.LoadAsync<SkillLevelIconNameSpecList>(AssetLoader.Type.Spec, "SkillLevelIconNameSpecList");
            var skillLevelIconNameSpecList = loader.GetAsset<SkillLevelIconNameSpecList>();
            skillLevelIconNameSpec = skillLevelIconNameSpecList.list;
            skillLevelIconNameSpecDic = new Dictionary<int, SkillLevelIconNameSpec>();
            foreach (var spec in skillLevelIconNameSpec)
            {
                skillLevelIconNameSpecDic[spec.Level] = spec;
            }

            // スキルの素材の格納先データの読み込み
            yield return loader.LoadAsync<SkillMaterialLevelSpecList>(AssetLoader.Type.Spec, "SkillMaterialLevelSpecList");
            var skillMaterialLevelSpecList = loader.GetAsset<SkillMaterialLevelSpecList>();
            skillMaterialLevelSpec = skillMaterialLevelSpecList.list;
            skillMaterialLevelSpecDic = new Dictionary<int, SkillMaterialLevelSpec>();
            foreach (var spec in skillMaterialLevelSpec)
            {
                skillMaterialLevelSpecDic[spec.SkillMaterialId] = spec;
            }

            // スキルの装備枠名称
            yield return loader.LoadAsync<SkillSlotTypeSpecList>(AssetLoader.Type.Spec, "SkillSlotTypeSpecList");
            var skillSlotTypeSpecList = loader.GetAsset<SkillSlotTypeSpecList>();
            // The slot type, cost type and original slot type lists are stored only as lists.
            skillSlotTypeSpec = skillSlotTypeSpecList.list;

            // スキル費用計算に使用する名称
            yield return loader.LoadAsync<SkillCostTypeSpecList>(AssetLoader.Type.Spec, "SkillCostTypeSpecList");
            var skillCostTypeSpecList = loader.GetAsset<SkillCostTypeSpecList>();
            skillCostTypeSpec = skillCostTypeSpecList.list;

            // オリジナルスキルの装備枠名称
            yield return loader.LoadAsync<OriginalSkillSlotTypeSpecList>(AssetLoader.Type.Spec, "OriginalSkillSlotTypeSpecList");
            var originalSkillSlotTypeSpecList = loader.GetAsset<OriginalSkillSlotTypeSpecList>();
            originalSkillSlotTypeSpec = originalSkillSlotTypeSpecList.list;

            // サポートセンターデータの読み込み
            yield return loader.LoadAsync<SupportCenterLevelSpecList>(AssetLoader.Type.Spec, "SupportCenterLevelSpecList");
            var supportCenterLevelSpecList = loader.GetAsset<SupportCenterLevelSpecList>();
            supportCenterLevelSpec = supportCenterLevelSpecList.list;
            // Support center rows are keyed by Level. The same per-level keying is used for the
            // scout center, fan club, training field and stadium tables further down.
            supportCenterLevelSpecDic = new Dictionary<int, SupportCenterLevelSpec>();
            foreach (var spec in supportCenterLevelSpec)
            {
                supportCenterLevelSpecDic[spec.Level] = spec;
            }

            // 魂獲得率初期設定値のデータ読み込み
            yield return loader.LoadAsync<BaseballSoulDropCoefficientSpecList>(AssetLoader.Type.Spec, "BaseballSoulDropCoefficientSpecList");
            var baseballSoulDropCoefficientSpecList = loader.GetAsset<BaseballSoulDropCoefficientSpecList>();
            baseballSoulDropCoefficientSpec = baseballSoulDropCoefficientSpecList.list;
            // The soul drop coefficients are keyed by Rarity. The level-up coefficients after them
            // are keyed by RarityUp, and the level-up unit prices are kept only as a list.
            baseballSoulDropCoefficientSpecDic = new Dictionary<int, BaseballSoulDropCoefficientSpec>();
            foreach (var spec in baseballSoulDropCoefficientSpec)
            {
                baseballSoulDropCoefficientSpecDic[spec.Rarity] = spec;
            }

            // 魂獲得率係数のデータ読み込み
            yield return loader.LoadAsync<LevelupCoefficientSpecList>(AssetLoader.Type.Spec, "LevelupCoefficientSpecList");
            var levelupCoefficientSpecList = loader.GetAsset<LevelupCoefficientSpecList>();
            levelupCoefficientSpec = levelupCoefficientSpecList.list;
            levelupCoefficientSpecDic = new Dictionary<int, LevelupCoefficientSpec>();
            foreach (var spec in levelupCoefficientSpec)
            {
                levelupCoefficientSpecDic[spec.RarityUp] = spec;
            }

            // LevelupUnitPrice.csvのデータ読み込み
            yield return loader.LoadAsync<LevelupUnitPriceSpecList>(AssetLoader.Type.Spec, "LevelupUnitPriceSpecList");
            var levelupUnitPriceSpecList = loader.GetAsset<LevelupUnitPriceSpecList>();
            levelupUnitPriceSpec = levelupUnitPriceSpecList.list;

            // スカウトセンターデータの読み込み
            yield return loader.LoadAsync<ScoutCenterSpecList>(AssetLoader.Type.Spec, "ScoutCenterSpecList");
            var scoutCenterSpecList = loader.GetAsset<ScoutCenterSpecList>();
            scoutCenterSpec = scoutCenterSpecList.list;
            scoutCenterSpecDic = new Dictionary<int, ScoutCenterSpec>();
            foreach (var spec in scoutCenterSpec)
            {
                scoutCenterSpecDic[spec.Level] = spec;
            }

            // ファンクラブデータの読み込み
            yield return loader.LoadAsync<FanClubSpecList>(AssetLoader.Type.Spec, "FanClubSpecList");
            var fanClubSpecList = loader.GetAsset<FanClubSpecList>();
            fanClubSpec = fanClubSpecList.list;
            fanClubSpecDic = new Dictionary<int, FanClubSpec>();
            foreach (var spec in fanClubSpec)
            {
                fanClubSpecDic[spec.Level] = spec;
            }

            // FAN企画データの読み込み
            yield return loader.LoadAsync<FanPlanningListSpecList>(AssetLoader.Type.Spec, "FanPlanningListSpecList");
            var fanPlanningListSpecList = loader.GetAsset<FanPlanningListSpecList>();
            fanPlanningListSpec = fanPlanningListSpecList.list;
            // Fan plans are keyed by PlanId, and team colors after them are keyed by their No
            // column.
            fanPlanningListSpecDic = new Dictionary<int, FanPlanningListSpec>();
            foreach (var spec in fanPlanningListSpec)
            {
                fanPlanningListSpecDic[spec.PlanId] = spec;
            }

            // チームカラーデータの読み込み
            yield return loader.LoadAsync<TeamColorSpecList>(AssetLoader.Type.Spec, "TeamColorSpecList");
            var teamColorSpecList = loader.GetAsset<TeamColorSpecList>();
            teamColorSpec = teamColorSpecList.list;
            teamColorSpecDictionary = new Dictionary<int, TeamColorSpec>();
            foreach (var spec in teamColorSpec)
            {
                teamColorSpecDictionary[spec.No] = spec;
            }

            // トレーニング結果点数設定値
            yield return loader.LoadAsync<TrainingResultScoreSpecList>(AssetLoader.Type.Spec, "TrainingResultScoreSpecList");
            var trainingResultScoreSpecList = loader.GetAsset<TrainingResultScoreSpecList>();
            trainingResultScoreSpec = trainingResultScoreSpecList.list;
            trainingFielderResultScoreSpecDic = new Dictionary<int, TrainingResultScoreSpec>();
            trainingPitcherResultScoreSpecDic = new Dictionary<int, TrainingResultScoreSpec>();
            // The rows are split into two tables, each with its own counter starting at 1, so the
            // keys are positions within each group rather than positions in the whole list. For
            // example, rows of type fielder, pitcher, fielder give the fielder table {1: first
            // row, 2: third row} and the pitcher table {1: second row}.
            int fielderKeyIndex = 1;
            int pitcherKeyIndex = 1;
            foreach (var spec in trainingResultScoreSpec)
            {
                // Only rows whose Type equals FIELDER go to the fielder table. Every other Type
                // value lands in the pitcher table.
                if (spec.Type == (int)Zentenix.Training.TrainingType.FIELDER)
                {
                    trainingFielderResultScoreSpecDic[fielderKeyIndex] = spec;
                    ++fielderKeyIndex;
                }
                else
                {
                    trainingPitcherResultScoreSpecDic[pitcherKeyIndex] = spec;
                    ++pitcherKeyIndex;
                }
            }

            // 施設情報
            capitalizedFacilityInfoDictonary = new Dictionary<long, FacilityInfo>();
            // These four facility dictionaries are not filled from any asset here. They are reset
            // to new, empty instances keyed by long.
            ballClubFacilityInfoDictonary = new Dictionary<long, FacilityInfo>();
            followCapitalizedFacilityInfoDictonary = new Dictionary<long, FacilityInfo>();
            followBallClubFacilityInfoDictonary = new Dictionary<long, FacilityInfo>();

            // ORIGINAL_PLAYER_MISC_PARAMETER のデータ読み込み
            yield return loader.LoadAsync<OriginalPlayerMiscParameterSpecList>(AssetLoader.Type.Spec, "OriginalPlayerMiscParameterSpecList");
            var specOriginalPlayerMiscParameter = loader.GetAsset<OriginalPlayerMiscParameterSpecList>();
            originalPlayerMiscParameterSpec = specOriginalPlayerMiscParameter.list;
            // The misc parameters are keyed by Type. The debut comment list loaded next gets no
            // lookup table.
            originalPlayerMiscParameterSpecDic = new Dictionary<int, OriginalPlayerMiscParameterSpec>();
            foreach (var spec in originalPlayerMiscParameterSpec)
            {
                originalPlayerMiscParameterSpecDic[spec.Type] = spec;
            }

            // ORIGINAL_PLAYER_DEBUT_COMMENT のデータ読み込み
            yield return loader.LoadAsync<OriginalPlayerDebutCommentSpecList>(AssetLoader.Type.Spec, "OriginalPlayerDebutCommentSpecList");
            var specOriginalPlayerDebutComment = loader.GetAsset<OriginalPlayerDebutCommentSpecList>();
            originalPlayerDebutCommentSpec = specOriginalPlayerDebutComment.list;

            // オリジナル選手の画像情報
            yield return loader.LoadAsync<OriginalPlayerImageSpecList>(AssetLoader.Type.Spec, "OriginalPlayerImageSpecList");
            var specOriginalPlayerImage = loader.GetAsset<OriginalPlayerImageSpecList>();
            originalPlayerImageSpec = specOriginalPlayerImage.list;
            originalPlayerImageSpecDic = new Dictionary<int, OriginalPlayerImageSpec>();
            foreach (var spec in originalPlayerImageSpec)
            {
                originalPlayerImageSpecDic[spec.ImageId] = spec;
            }

            // オリジナル選手画像の位置指定情報
            yield return loader.LoadAsync<OriginalPlayerImagePositionSpecList>(AssetLoader.Type.Spec, "OriginalPlayerImagePositionSpecList");
            var specOriginalPlayerImagePosition = loader.GetAsset<OriginalPlayerImagePositionSpecList>();
            originalPlayerImagePositionSpec = specOriginalPlayerImagePosition.list;
            // This table uses a string key, CardName. The default string comparer is ordinal and
            // case-sensitive, so a lookup has to match the stored name exactly.
            originalPlayerImagePositionSpecDictionary = new Dictionary<string, OriginalPlayerImagePositionSpec>();
            foreach (var spec in originalPlayerImagePositionSpec)
            {
                originalPlayerImagePositionSpecDictionary[spec.CardName] = spec;
            }

            // ORIGINAL_PLAYER_TRAINING_CARD のデータ読み込み
            yield return loader.LoadAsync<TrainingCardSpecList>(AssetLoader.Type.Spec, "TrainingCardSpecList");
            var specOriginalPlayerTrainingCard = loader.GetAsset<TrainingCardSpecList>();
            originalPlayerTrainingCardSpec = specOriginalPlayerTrainingCard.list;
            // Training cards are keyed by CardId and card sets by CardSetId. The gift and
            // growth-type comments are both keyed by CommentId but in separate dictionaries, so
            // the same id can appear in each.
            originalPlayerTrainingCardSpecDic = new Dictionary<int, TrainingCardSpec>();
            foreach (var spec in originalPlayerTrainingCardSpec)
            {
                originalPlayerTrainingCardSpecDic[spec.CardId] = spec;
            }

            // ORIGINAL_PLAYER_TRAINING_CARD_SET のデータ読み込み
            yield return loader.LoadAsync<TrainingCardSetSpecList>(AssetLoader.Type.Spec, "TrainingCardSetSpecList");
            var specOriginalPlayerTrainingCardSet = loader.GetAsset<TrainingCardSetSpecList>();
            originalPlayerTrainingCardSetSpec = specOriginalPlayerTrainingCardSet.list;
            originalPlayerTrainingCardSetSpecDic = new Dictionary<int, TrainingCardSetSpec>();
            foreach (var spec in originalPlayerTrainingCardSetSpec)
            {
                originalPlayerTrainingCardSetSpecDic[spec.CardSetId] = spec;
            }

            // ORIGINAL_PLAYER_GIFT_COMMENT のデータ読み込み
            yield return loader.LoadAsync<GiftCommentSpecList>(AssetLoader.Type.Spec, "GiftCommentSpecList");
            var specOriginalPlayerGiftComment = loader.GetAsset<GiftCommentSpecList>();
            originalPlayerGiftCommentSpec = specOriginalPlayerGiftComment.list;
            originalPlayerGiftCommentSpecDic = new Dictionary<int, GiftCommentSpec>();
            foreach (var spec in originalPlayerGiftCommentSpec)
            {
                originalPlayerGiftCommentSpecDic[spec.CommentId] = spec;
            }

            // ORIGINAL_PLAYER_GROWTH_TYPE_COMMENT のデータ読み込み
            yield return loader.LoadAsync<GrowthTypeCommentSpecList>(AssetLoader.Type.Spec, "GrowthTypeCommentSpecList");
            var specOriginalPlayerGrowthTypeComment = loader.GetAsset<GrowthTypeCommentSpecList>();
            originalPlayerGrowthTypeCommentSpec = specOriginalPlayerGrowthTypeComment.list;
            originalPlayerGrowthTypeCommentSpecDic = new Dictionary<int, GrowthTypeCommentSpec>();
            foreach (var spec in originalPlayerGrowthTypeCommentSpec)
            {
                originalPlayerGrowthTypeCommentSpecDic[spec.CommentId] = spec;
            }

            //SPカード発掘確率設定値
            yield return loader.LoadAsync<CadetTalentedRatioSpecList>(AssetLoader.Type.Spec, "CadetTalentedRatioSpecList");
            var cadetTalentedRatioSpecList = loader.GetAsset<CadetTalentedRatioSpecList>();
            // The talent ratio, town training bonus, training limit and the two secretary advice
            // tables are stored only as lists.
            cadetTalentedRatioSpec = cadetTalentedRatioSpecList.list;

            // タウントレーニングボーナス値
            yield return loader.LoadAsync<TownParamTrainingBonusSpecList>(AssetLoader.Type.Spec, "TownParamTrainingBonusSpecList");
            var townParamTrainingBonusSpecList = loader.GetAsset<TownParamTrainingBonusSpecList>();
            townParamTrainingBonusSpec = townParamTrainingBonusSpecList.list;

            // 神選手のトレーニング上限値データ読み込み
            yield return loader.LoadAsync<OriginalPlayerTrainingLimitSpecList>(AssetLoader.Type.Spec, "OriginalPlayerTrainingLimitSpecList");
            var originalPlayerTrainingLimitSpecList = loader.GetAsset<OriginalPlayerTrainingLimitSpecList>();
            originalPlayerTrainingLimitSpec = originalPlayerTrainingLimitSpecList.list;

            // SECRETARYアドバイスロジック3で使用するグループごとの最小値、最大値データ読み込み
            yield return loader.LoadAsync<SecretaryAdviceGraphMinmaxSpecList>(AssetLoader.Type.Spec, "SecretaryAdviceGraphMinmaxSpecList");
            var secretaryAdviceGraphMinmaxSpecList = loader.GetAsset<SecretaryAdviceGraphMinmaxSpecList>();
            secretaryAdviceGraphMinmaxSpec = secretaryAdviceGraphMinmaxSpecList.list;

            // SECRETARYアドバイスロジック3で使用するグループごとの係数データ読み込み
            yield return loader.LoadAsync<SecretaryAdviceTotalSpecList>(AssetLoader.Type.Spec, "SecretaryAdviceTotalSpecList");
            var secretaryAdviceTotalSpecList = loader.GetAsset<SecretaryAdviceTotalSpecList>();
            secretaryAdviceTotalSpec = secretaryAdviceTotalSpecList.list;

            // 能力の特性値と打撃獲得リンク所得データ
            yield return LoadSpec<AroundAptitudeBattingLinkagePointSpecList>(loader, l => aroundAptitudeBattingLinkagePointSpec = l.list);
            // Each of these LoadSpec calls stores only the list handed to its callback, and no
            // lookup table is built. They run one at a time in the order written.
            yield return LoadSpec<AptitudeBattingLinkagePointSpecList>(loader, l => aptitudeBattingLinkagePointSpec = l.list);
            yield return LoadSpec<ConditionBattingLinkagePointSpecList>(loader, l => conditionBattingLinkagePointSpec = l.list);
            yield return LoadSpec<ManagerBattingLinkagePointSpecList>(loader, l => managerBattingLinkagePointSpec = l.list);
            yield return LoadSpec<ProfileBattingLinkagePointSpecList>(loader, l => profileBattingLinkagePointSpec = l.list);

            //　選手パラメ—タ→ランクの変換テーブル読み込み
            yield return LoadSpec<PlayerParamBasicRankSpecList>(loader, l => playerParamBasicRankSpec = l.list);
            // The rank conversion tables for basic, batting, fielding, pitching and popularity
            // parameters are likewise kept only as lists.
            yield return LoadSpec<PlayerParamBattingAptitudeRankSpecList>(loader, l => playerParamBattingAptitudeRankSpec = l.list);
            yield return LoadSpec<PlayerParamFieldingAptitudeRankSpecList>(loader, l => playerParamFieldingAptitudeRankSpec = l.list);
            yield return LoadSpec<PlayerParamPitchingAptitudeRankSpecList>(loader, l => playerParamPitchingAptitudeRankSpec = l.list);
            yield return LoadSpec<PlayerParamPopularityRankSpecList>(loader, l => playerParamPopularityRankSpec = l.list);

            // BaseballBuildingCondition.csvのデータ読み込み
            yield return loader.LoadAsync<BaseballBuildingConditionSpecList>(AssetLoader.Type.Spec, "BaseballBuildingConditionSpecList");
            var baseballBuildingConditionSpecList = loader.GetAsset<BaseballBuildingConditionSpecList>();
            baseballBuildingConditionSpec = baseballBuildingConditionSpecList.list;
            // This is keyed by the string ConditionId, so lookups use the exact, case-sensitive
            // text of that column.
            baseballBuildingConditionSpecDic = new Dictionary<string, BaseballBuildingConditionSpec>();
            foreach (var spec in baseballBuildingConditionSpec)
            {
                baseballBuildingConditionSpecDic[spec.ConditionId] = spec;
            }

            // EVENT CHOICE SPEC
            {
                yield return loader.LoadAsync<EventChoiceSpecList>(AssetLoader.Type.Spec, "EventChoiceSpecList");
                var specEventChoice = loader.GetAsset<EventChoiceSpecList>();
                eventChoiceSpec = specEventChoice.list;
                // ToDictionary with only a key selector maps each Id to its row. Unlike the
                // indexer loops above, it throws ArgumentException on a repeated Id instead of
                // keeping the later row.
                eventChoiceSpecDic = eventChoiceSpec.ToDictionary(x => x.Id);
            }

            // スタジアムデータの読み込み
            yield return loader.LoadAsync<StadiumSpecList>(AssetLoader.Type.Spec, "StadiumSpecList");
            var stadiumSpecList = loader.GetAsset<StadiumSpecList>();
            stadiumSpec = stadiumSpecList.list;
            stadiumSpecDic = new Dictionary<int, StadiumSpec>();
            foreach (var spec in stadiumSpec) stadiumSpecDic[spec.Level] = spec;

            //スカウト排出確率設定値
            yield return loader.LoadAsync<ScoutPerAppearProbabilitySpecList>(AssetLoader.Type.Spec, "ScoutPerAppearProbabilitySpecList");
            var scoutPerAppearProbabilitySpecList = loader.GetAsset<ScoutPerAppearProbabilitySpecList>();
            scoutPerAppearProbabilitySpec = scoutPerAppearProbabilitySpecList.list;
            scoutPerAppearProbabilitySpecDic = new Dictionary<int, ScoutPerAppearProbabilitySpec>();
            // Appear probabilities are keyed by AppearId, and a repeated id keeps the later row.
            foreach (var spec in scoutPerAppearProbabilitySpec) scoutPerAppearProbabilitySpecDic[spec.AppearId] = spec;

            // スカウトパック画像参照設定値
            yield return loader.LoadAsync<ScoutPackImageSpecList>(AssetLoader.Type.Spec, "ScoutPackImageSpecList");
            scoutPackImageSpec = loader.GetAsset<ScoutPackImageSpecList>().list;
            scoutPackImageSpecTable = new MultipleDictionary<int, int, ScoutPackImageSpec>();
            // Pack images are keyed by the (ScoutType, ScoutId) pair, so the same ScoutId can
            // appear under different scout types.
            foreach (var pack in scoutPackImageSpec) scoutPackImageSpecTable[pack.ScoutType, pack.ScoutId] = pack;

            // オーナーランク設定値
            yield return loader.LoadAsync<OwnerLevelSpecList>(AssetLoader.Type.Spec, "OwnerLevelSpecList");
            ownerLevelSpec = loader.GetAsset<OwnerLevelSpecList>().list;
            // ToDictionary on Level throws if two owner level rows share a level. The condition
            // and skill material group tables below build their dictionaries the same way, keyed
            // by ConditionId and GroupId.
            ownerLevelSpecDic = ownerLevelSpec.ToDictionary(x => x.Level, x => x);

            // 模擬戦の結果による紅白戦の勝利報酬設定値
            yield return loader.LoadAsync<ExciteMatchPracticeVictoryRewardSpecList>(AssetLoader.Type.Spec, "ExciteMatchPracticeVictoryRewardSpecList");
            exciteMatchPracticeVictoryRewardSpec = loader.GetAsset<ExciteMatchPracticeVictoryRewardSpecList>().list;
            // Rewards are keyed by the WinTeamNum column of each row. A repeated value keeps the
            // later row.
            exciteMatchPracticeVictoryRewardSpecDic = new Dictionary<int, ExciteMatchPracticeVictoryRewardSpec>();
            foreach (var reward in exciteMatchPracticeVictoryRewardSpec)
            {
                // 模擬戦が当たったら報酬
                exciteMatchPracticeVictoryRewardSpecDic[reward.WinTeamNum] = reward;
            }

            // 模擬戦のNPCチーム設定値
            yield return loader.LoadAsync<ExciteMatchNpcTeamSpecList>(AssetLoader.Type.Spec, "ExciteMatchNpcTeamSpecList");
            exciteMatchNpcTeamSpec = loader.GetAsset<ExciteMatchNpcTeamSpecList>().list;
            exciteMatchNpcTeamSpecDic = new Dictionary<int, ExciteMatchNpcTeamSpec>();
            foreach (var team in exciteMatchNpcTeamSpec)
            {
                // NPC teams are keyed by NpcTeamId, with the later row winning on a repeat.
                exciteMatchNpcTeamSpecDic[team.NpcTeamId] = team;
            }

            // 模擬戦条件設定値
            yield return loader.LoadAsync<ExciteMatchConditionSpecList>(AssetLoader.Type.Spec, "ExciteMatchConditionSpecList");
            exciteMatchConditionSpec = loader.GetAsset<ExciteMatchConditionSpecList>().list;
            exciteMatchConditionSpecDic = exciteMatchConditionSpec.ToDictionary(x => x.ConditionId, x => x);

            // スキル素材タイプグループ設定値
            yield return loader.LoadAsync<SkillMaterialTypeGroupSpecList>(AssetLoader.Type.Spec, "SkillMaterialTypeGroupSpecList");
            skillMaterialTypeGroupSpec = loader.GetAsset<SkillMaterialTypeGroupSpecList>().list;
            skillMaterialTypeGroupSpecDic = skillMaterialTypeGroupSpec.ToDictionary(x => x.GroupId, x => x);

            // トレーニングニュース設定値
            yield return loader.LoadAsync<TrainingNewsSpecList>(AssetLoader.Type.Spec, "TrainingNewsSpecList");
            trainingNewsSpec = loader.GetAsset<TrainingNewsSpecList>().list;
            // Training news and pennant news are each keyed by NewsId, in separate dictionaries,
            // so the two tables can reuse the same ids.
            trainingNewsSpecDic = new Dictionary<int, TrainingNewsSpec>();
            foreach (var trainingNews in trainingNewsSpec)
            {
                trainingNewsSpecDic[trainingNews.NewsId] = trainingNews;
            }

            // ペナントニュース設定値
            yield return loader.LoadAsync<PennantNewsSpecList>(AssetLoader.Type.Spec, "PennantNewsSpecList");
            pennantNewsSpec = loader.GetAsset<PennantNewsSpecList>().list;
            pennantNewsSpecDic = new Dictionary<int, PennantNewsSpec>();
            foreach (var pennantNews in pennantNewsSpec)
            {
                pennantNewsSpecDic[pennantNews.NewsId] = pennantNews;
            }

            //トレーニング施設の能力設定
            yield return loader.LoadAsync<TrainingFieldSpecList>(AssetLoader.Type.Spec, "TrainingFieldSpecList");
            trainingFieldSpec = loader.GetAsset<TrainingFieldSpecList>().list;
            trainingFieldSpecDic = new Dictionary<int, TrainingFieldSpec>();
            foreach (var training in trainingFieldSpec)
            {
                trainingFieldSpecDic[training.Level] = training;
            }

            //通常効果
            yield return loader.LoadAsync<BattingTrainingEffectSpecList>(AssetLoader.Type.Spec, "BattingTrainingEffectSpecList");
            battingTrainingEffectSpec = loader.GetAsset<BattingTrainingEffectSpecList>().list;
            // Regular batting effects are keyed by the (BattingOrder, ResultParam) pair. The
            // special effects below are keyed by BattingOrder alone, so that table holds one row
            // per batting order.
            battingTrainingEffectSpecDic = new MultipleDictionary<int, int, BattingTrainingEffectSpec>();
            foreach (var training in battingTrainingEffectSpec)
            {
                battingTrainingEffectSpecDic[training.BattingOrder, training.ResultParam] = training;
            }

            //特殊効果
            yield return loader.LoadAsync<SpecialBattingTrainingEffectSpecList>(AssetLoader.Type.Spec, "SpecialBattingTrainingEffectSpecList");
            specialBattingTrainingEffectSpec = loader.GetAsset<SpecialBattingTrainingEffectSpecList>().list;
            specialBattingTrainingEffectSpecDic = new Dictionary<int, SpecialBattingTrainingEffectSpec>();
            foreach (var training in specialBattingTrainingEffectSpec)
            {
                specialBattingTrainingEffectSpecDic[training.BattingOrder] = training;
            }

            //通常アピール
            yield return loader.LoadAsync<BattingTrainingScoreSpecList>(AssetLoader.Type.Spec, "BattingTrainingScoreSpecList");
            battingTrainingScoreSpec = loader.GetAsset<BattingTrainingScoreSpecList>().list;
            // Regular appeal scores are keyed by BattingResult. The special appeal list that
            // follows is stored only as a list.
            battingTrainingScoreSpecDic = new Dictionary<int, BattingTrainingScoreSpec>();
            foreach (var training in battingTrainingScoreSpec)
            {
                battingTrainingScoreSpecDic[training.BattingResult] = training;
            }

            //特殊アピール
            yield return loader.LoadAsync<SpecialBattingTrainingScoreSpecList>(AssetLoader.Type.Spec, "SpecialBattingTrainingScoreSpecList");
            specialBattingTrainingScoreSpec = loader.GetAsset<SpecialBattingTrainingScoreSpecList>().list;

            //ピッチング通常効果
            yield return loader.LoadAsync<PitchingTrainingScoreSpecList>(AssetLoader.Type.Spec, "PitchingTrainingScoreSpecList");
            pitchingTrainingScoreSpec = loader.GetAsset<PitchingTrainingScoreSpecList>().list;

            // Pitching scores are keyed by FrameNum, with later rows replacing earlier ones that
            // share a frame. The special pitching score list loaded next gets no lookup table.
            pitchingTrainingScoreSpecDic = new Dictionary<int, PitchingTrainingScoreSpec>();

            foreach (var training in pitchingTrainingScoreSpec)
            {
                pitchingTrainingScoreSpecDic[training.FrameNum] = training;
            }

            yield return loader.LoadAsync<SpecialPitchingTrainingScoreSpecList>(AssetLoader.Type.Spec, "SpecialPitchingTrainingScoreSpecList");
            specialPitchingTrainingScoreSpec = loader.GetAsset<SpecialPitchingTrainingScoreSpecList>().list;

            yield return loader.LoadAsync<PitchingTrainingScoreSpSpecList>(AssetLoader.Type.Spec, "PitchingTrainingScoreSpSpecList");
            pitchingTrainingScoreSpSpec = loader.GetAsset<PitchingTrainingScoreSpSpecList>().list;
            pitchingTrainingScoreSpSpecDic = new Dictionary<int, PitchingTrainingScoreSpec>();

            foreach (var training in pitchingTrainingScoreSpSpec)
            {
                // Each Sp row is copied into a new PitchingTrainingScoreSpec with FrameNum,
                // BallSpeed, TrainingResult and Score. This gives the table the same value type as
                // pitchingTrainingScoreSpecDic, while any other fields of that type keep their
                // default values. The copies are keyed by FrameNum, so later rows replace earlier
                // ones.
                var trainingResult = new PitchingTrainingScoreSpec()
                {
                    FrameNum = training.FrameNum,
                    BallSpeed = training.BallSpeed,
                    TrainingResult = training.TrainingResult,
                    Score = training.Score
                };
                pitchingTrainingScoreSpSpecDic[training.FrameNum] = trainingResult;
            }

            // バッティングトレーニングレート参照データ読み込み
            yield return loader.LoadAsync<BattingTrainingRateSpecList>(AssetLoader.Type.Spec, "BattingTrainingRateSpecList");
            battingTrainingRateSpec = loader.GetAsset<BattingTrainingRateSpecList>().list;
            // Rate rows are keyed by Id, and encouragement choices after them by ChoiceId. In both
            // tables the later row wins on a repeat.
            battingTrainingRateSpecDic = new Dictionary<int, BattingTrainingRateSpec>();
            foreach (var spec in battingTrainingRateSpec)
            {
                battingTrainingRateSpecDic[spec.Id] = spec;
            }

            // 激励選択設定値
            yield return loader.LoadAsync<EncouragementChoiceSpecList>(AssetLoader.Type.Spec, "EncouragementChoiceSpecList");
            encouragementChoiceSpec = loader.GetAsset<EncouragementChoiceSpecList>().list;
            encouragementChoiceSpecDic = new Dictionary<int, EncouragementChoiceSpec>();
            foreach (var choice in encouragementChoiceSpec)
            {
                encouragementChoiceSpecDic[choice.ChoiceId] = choice;
            }

            //ビギナーズリーグイベント設定値
            yield return loader.LoadAsync<BeginnersLeagueEventSpecList>(AssetLoader.Type.Spec, "BeginnersLeagueEventSpecList");
            beginnerLeagueEventSpec = loader.GetAsset<BeginnersLeagueEventSpecList>().list;
            // Rows are grouped in two levels, first by event type and then by message type. The
            // integer columns are cast to the two enum types, so the inner dictionary for an event
            // type is created the first time that type is seen.
            beginnerLeagueEventSpecListDic = new Dictionary<CommonDefine.BeginnersLeagueEventType, Dictionary<Define.BeginnersLeagueEvent.MessageType, BeginnersLeagueEventSpecList>>();
            foreach (var data in beginnerLeagueEventSpec)
            {
                if (!beginnerLeagueEventSpecListDic.ContainsKey((CommonDefine.BeginnersLeagueEventType)data.EventType))
                {
                    beginnerLeagueEventSpecListDic.Add((CommonDefine.BeginnersLeagueEventType)data.EventType, new Dictionary<Define.BeginnersLeagueEvent.MessageType, BeginnersLeagueEventSpecList>());
                }

                var dic = beginnerLeagueEventSpecListDic[(CommonDefine.BeginnersLeagueEventType)data.EventType];
                if (!dic.ContainsKey((Define.BeginnersLeagueEvent.MessageType)data.MessageType))
                {
                    // ScriptableObject.CreateInstance makes a new list asset in memory that serves
                    // as the bucket for one (event type, message type) pair. Rows are added to
                    // that bucket in file order. For example, rows (event 1, message 1), (1, 2),
                    // (1, 1) leave the [1][1] bucket holding the first and third rows.
                    dic.Add((Define.BeginnersLeagueEvent.MessageType)data.MessageType, ScriptableObject.CreateInstance<BeginnersLeagueEventSpecList>());
                }

                var resultData = dic[(Define.BeginnersLeagueEvent.MessageType)data.MessageType];
                resultData.list.Add(data);
            }

            //ビギナーズリーグイベント演出設定値
            yield return loader.LoadAsync<BeginnersLeagueEventSetSpecList>(AssetLoader.Type.Spec, "BeginnersLeagueEventSetSpecList");
            beginnerLeagueEventSetSpec = loader.GetAsset<BeginnersLeagueEventSetSpecList>().list;
            beginnerLeagueEventSetSpecDic = new Dictionary<CommonDefine.BeginnersLeagueQuestType, BeginnersLeagueEventSetSpec>();
            foreach (var data in beginnerLeagueEventSetSpec)
            {
                // This uses Add rather than the indexer, so a repeated QuestType throws
                // ArgumentException and ends the coroutine instead of overwriting. The same holds
                // for ImageId, StampId and FixedTextId in the three tables that follow.
                beginnerLeagueEventSetSpecDic.Add((CommonDefine.BeginnersLeagueQuestType)data.QuestType, data);
            }

            //ビギナーズリーグイベント選手画像設定値
            yield return loader.LoadAsync<BeginnersLeagueEventImageSpecList>(AssetLoader.Type.Spec, "BeginnersLeagueEventImageSpecList");
            beginnerLeagueEventImageSpec = loader.GetAsset<BeginnersLeagueEventImageSpecList>().list;
            beginnerLeagueEventImageSpecDic = new Dictionary<int, BeginnersLeagueEventImageSpec>();
            foreach (var data in beginnerLeagueEventImageSpec)
            {
                beginnerLeagueEventImageSpecDic.Add(data.ImageId, data);
            }

            //球団チャットスタンプ設定値
            yield return loader.LoadAsync<GuildChatStampSpecList>(AssetLoader.Type.Spec, "GuildChatStampSpecList");
            guildChatStampSpec = loader.GetAsset<GuildChatStampSpecList>().list;
            guildChatStampSpecDic = new Dictionary<int, GuildChatStampSpec>();
            foreach (var data in guildChatStampSpec)
            {
                guildChatStampSpecDic.Add(data.StampId, data);
            }
            //球団チャット固定文言設定値
            yield return loader.LoadAsync<GuildChatFixedTextSpecList>(AssetLoader.Type.Spec, "GuildChatFixedTextSpecList");
            guildChatFixedTextSpec = loader.GetAsset<GuildChatFixedTextSpecList>().list;
            guildChatFixedTextSpecDic = new Dictionary<int, GuildChatFixedTextSpec>();
            foreach (var data in guildChatFixedTextSpec)
            {
                guildChatFixedTextSpecDic.Add(data.FixedTextId, data);
            }

            // 球団データの読み込み
            yield return loader.LoadAsync<GuildSpecList>(AssetLoader.Type.Spec, "GuildSpecList");
            // The guild list and the relative time text list after it are stored only as lists.
            guildSpec = loader.GetAsset<GuildSpecList>().list;

            // 球団最終使用時間相対時間テキスト設定の読み込み
            yield return loader.LoadAsync<GuildActiveTimeTextSpecList>(AssetLoader.Type.Spec, "GuildActiveTimeTextSpecList");
            guildActiveTimeTextSpec = loader.GetAsset<GuildActiveTimeTextSpecList>().list;

            //ビギナークエスト設定値
            yield return loader.LoadAsync<QuestRookieSpecList>(AssetLoader.Type.Spec, "QuestRookieSpecList");
            questRookieSpec = loader.GetAsset<QuestRookieSpecList>().list;
            // QuestId is the key. A duplicate id throws. The same applies to the pennant and
            // achievement quest tables below.
            questRookieSpecDic = questRookieSpec.ToDictionary(x => x.QuestId, x => x);

            //デイリークエスト設定値
            yield return loader.LoadAsync<QuestDailySpecList>(AssetLoader.Type.Spec, "QuestDailySpecList");
            questDailySpec = loader.GetAsset<QuestDailySpecList>().list;
            // Daily quests follow the same rule as the rookie quests: a repeated QuestId throws.
            questDailySpecDic = questDailySpec.ToDictionary(x => x.QuestId, x => x);

            //ペナントクエスト設定値
            yield return loader.LoadAsync<QuestPennantSpecList>(AssetLoader.Type.Spec, "QuestPennantSpecList");
            questPennantSpec = loader.GetAsset<QuestPennantSpecList>().list;
            questPennantSpecDic = questPennantSpec.ToDictionary(x => x.QuestId, x => x);

            //実績クエスト設定値
            yield return loader.LoadAsync<QuestAchievementsSpecList>(AssetLoader.Type.Spec, "QuestAchievementsSpecList");
            questAchievementsSpec = loader.GetAsset<QuestAchievementsSpecList>().list;
            questAchievementsSpecDic = questAchievementsSpec.ToDictionary(x => x.QuestId, x => x);

            //リンク先設定値
            yield return loader.LoadAsync<QuestLinkInfoSpecList>(AssetLoader.Type.Spec, "QuestLinkInfoSpecList");
            questLinkInfoSpec = loader.GetAsset<QuestLinkInfoSpecList>().list;
            // Link info is keyed by QuestLink through ToDictionary, so each link value must appear
            // once.
            questLinkInfoSpecDic = questLinkInfoSpec.ToDictionary(x => x.QuestLink, x => x);

            //ユニフォームデータの読み込み
            yield return loader.LoadAsync<UniformSpecList>(AssetLoader.Type.Spec, "UniformSpecList");
            uniformSpec = loader.GetAsset<UniformSpecList>().list;
            // Uniforms, caps, team fonts, colors and uniform sets are each converted with
            // ToDictionary on their own id column. So every id must be unique within its table, or
            // the load throws.
            uniformSpecDic = uniformSpec.ToDictionary(x => x.UniformId, x => x);

            //キャップデータの読み込み
            yield return loader.LoadAsync<UniformCapSpecList>(AssetLoader.Type.Spec, "UniformCapSpecList");
            uniformCapSpec = loader.GetAsset<UniformCapSpecList>().list;
            uniformCapSpecDic = uniformCapSpec.ToDictionary(x => x.CapId, x => x);

            //チームフォントデータの読み込み
            yield return loader.LoadAsync<UniformTeamFontSpecList>(AssetLoader.Type.Spec, "UniformTeamFontSpecList");
            uniformTeamFontSpec = loader.GetAsset<UniformTeamFontSpecList>().list;
            uniformTeamFontSpecDic = uniformTeamFontSpec.ToDictionary(x => x.FontId, x => x);

            //カラーデータの読み込み
            yield return loader.LoadAsync<UniformColorSpecList>(AssetLoader.Type.Spec, "UniformColorSpecList");
            uniformColorSpec = loader.GetAsset<UniformColorSpecList>().list;
            uniformColorSpecDic = uniformColorSpec.ToDictionary(x => x.ColorId, x => x);

            //ユニフォーム組み合わせ禁止設定値
            yield return loader.LoadAsync<UniformSetSpecList>(AssetLoader.Type.Spec, "UniformSetSpecList");
            uniformSetSpec = loader.GetAsset<UniformSetSpecList>().list;
            uniformSetSpecDic = uniformSetSpec.ToDictionary(x => x.UniformSetId, x => x);

            //LOGOデータの読み込み
            yield return loader.LoadAsync<TeamLogoSpecList>(AssetLoader.Type.Spec, "TeamLogoSpecList");
            teamLogoSpec = loader.GetAsset<TeamLogoSpecList>().list;
            // Counts only user logos (Logotype UserLogo). NPC logos are left out of teamLogoCount
            // but still appear in teamLogoSpecDic.
            teamLogoCount = teamLogoSpec.FindAll(x => x.Logotype == (int)Zentenix.Define.CommonDefine.LogoType.UserLogo).Count;
            teamLogoSpecDic = teamLogoSpec.ToDictionary(x => x.TeamLogoId, x => x);

            // リアル用ユニフォームデータの読み込み
            yield return loader.LoadAsync<UniformRealSpecList>(AssetLoader.Type.Spec, "UniformRealSpecList");
            uniformRealSpec = loader.GetAsset<UniformRealSpecList>().list;
            // Real uniforms get their own dictionary keyed by UniformId, separate from
            // uniformSpecDic, so the same UniformId may appear in both without clashing.
            uniformRealSpecDic = uniformRealSpec.ToDictionary(x => x.UniformId, x => x);

            // 球団名称ランダム用データの読み込み
            yield return loader.LoadAsync<TeamNameSpecList>(AssetLoader.Type.Spec, "TeamNameSpecList");
            // The team name and owner name lists, and the tutorial and tips text lists after them,
            // are kept only as lists.
            teamNameSpec = loader.GetAsset<TeamNameSpecList>().list;

            // オーナー名称ランダム用データの読み込み
            yield return loader.LoadAsync<OwnerNameSpecList>(AssetLoader.Type.Spec, "OwnerNameSpecList");
            ownerNameSpec = loader.GetAsset<OwnerNameSpecList>().list;

            // チュートリアル台詞読み込み
            yield return loader.LoadAsync<TutorialScenarioSpecList>(AssetLoader.Type.Spec, "TutorialScenarioSpecList");
            tutorialScenario = loader.GetAsset<TutorialScenarioSpecList>().list;

            //Tipsのデータの読み込み
            yield return loader.LoadAsync<TipsTextDataSpecList>(AssetLoader.Type.Spec, "TipsTextDataSpecList");
            tipsTextDataSpec = loader.GetAsset<TipsTextDataSpecList>().list;

            // カード枠設定値
            yield return loader.LoadAsync<PlayerCardFrameSpecList>(AssetLoader.Type.Spec, "PlayerCardFrameSpecList");
            playerCardFrameSpec = loader.GetAsset<PlayerCardFrameSpecList>().list;

            // カード背景設定値
            yield return loader.LoadAsync<PlayerCardBackgroundSpecList>(AssetLoader.Type.Spec, "PlayerCardBackgroundSpecList");
            // After this background list is assigned, SetUpPlayerCardSpecTable runs with both the
            // frame list and the background list already set. Moving either load below that call
            // would run it before that list is assigned.
            playerCardBackgroundSpec = loader.GetAsset<PlayerCardBackgroundSpecList>().list;

            // カード枠・カード背景設定値辞書のセットアップ
            SetUpPlayerCardSpecTable();

            // 補佐官セリフ設定値
            yield return LoadSpec<SecretarySerifSpecList>(loader, l => secretarySerifSpec = l.list);

            // 初会話ダイアログ設定値
            yield return loader.LoadAsync<FirstSecretaryDescriptionSpecList>(AssetLoader.Type.Spec, "FirstSecretaryDescriptionSpecList");
            firstSecretaryDescriptionSpec = loader.GetAsset<FirstSecretaryDescriptionSpecList>().list;
            // First-conversation dialogs and first-conversation events are both keyed by
            // DescriptionId, in separate dictionaries.
            firstSecretaryDescriptionSpecDic = new Dictionary<int, FirstSecretaryDescriptionSpec>();
            foreach (var spec in firstSecretaryDescriptionSpec)
            {
                firstSecretaryDescriptionSpecDic[spec.DescriptionId] = spec;
            }

            // 初会話イベント設定値
            yield return loader.LoadAsync<FirstDescriptionEventSpecList>(AssetLoader.Type.Spec, "FirstDescriptionEventSpecList");
            firstDescriptionEventSpec = loader.GetAsset<FirstDescriptionEventSpecList>().list;
            firstDescriptionEventSpecDic = new Dictionary<int, FirstDescriptionEventSpec>();
            foreach (var spec in firstDescriptionEventSpec)
            {
                firstDescriptionEventSpecDic[spec.DescriptionId] = spec;
            }

            //タウンに配置する影響規模設定値
            yield return loader.LoadAsync<HometownInfoSpecList>(AssetLoader.Type.Spec, "HometownInfoSpecList");
            hometownInfoSpec = loader.GetAsset<HometownInfoSpecList>().list;
            // Hometown rows are keyed by HometownType, with the later row winning on a repeat.
            hometownInfoSpecDic = new Dictionary<int, HometownInfoSpec>();
            foreach (var spec in hometownInfoSpec)
            {
                hometownInfoSpecDic[spec.HometownType] = spec;
            }

            //接続先設定値読込
            yield return loader.LoadAsync<ProtocolHostSpecList>(AssetLoader.Type.Spec, "ProtocolHostSpecList");
            // The host list is stored as loaded. The exclusion list and the parameter definition
            // list that follow are also kept only as lists.
            protocolHostSpec = loader.GetAsset<ProtocolHostSpecList>().list;

            //排他クラス設定値読込
            yield return LoadSpec<ExclusionModelSpecList>(loader, l => exclusionModelSpec = l.list);

            //選手パラメータ種類設定読込
            yield return loader.LoadAsync<PlayerParamDefinesSpecList>(AssetLoader.Type.Spec, "PlayerParamDefinesSpecList");
            playerParamDefinsSpec = loader.GetAsset<PlayerParamDefinesSpecList>().list;

            // 特殊能力
            yield return loader.LoadAsync<PotentialInfoSpecList>(AssetLoader.Type.Spec, "PotentialInfoSpecList");
            potentialInfoSpec = loader.GetAsset<PotentialInfoSpecList>().list;
            potentialInfoSpecDic = new MultipleDictionary<int, int, PotentialInfoSpec>();
            foreach (var spec in potentialInfoSpec)
            {
                // Potential info is added by the (PotentialId, Level) pair through
                // MultipleDictionary.Add, rather than through the indexer used by the other pair
                // tables in this coroutine.
                potentialInfoSpecDic.Add(spec.PotentialId, spec.Level, spec);
            }

            // 特殊能力の抽選テーブルを取得
            var levelSelectorTable = new Dictionary<int, RankSelector<int, int>>();//特殊能力レベル抽選生成器;
            yield return LoadSpec<PotentialLevelSpecList>(loader, l => { });

            potentialPlayerTypeToLevelSelectorDic = new Dictionary<CommonDefine.PlayerType, RankSelector<int, int>>();
            yield return LoadSpec<PotentialLevelPatternSpecList>(loader, l => { });

            //分割アトラスの端末ごとの分割情報の読み込み
            atlasLoadedDevicesSpec = new List<AtlasLoadedDevicesSpec>();
            yield return loader.LoadAsync<AtlasLoadedDevicesSpecList>(AssetLoader.Type.Spec, "AtlasLoadedDevicesSpecList");
            // The atlas device, load info and setting lists are each stored as loaded, without
            // lookup tables.
            atlasLoadedDevicesSpec = loader.GetAsset<AtlasLoadedDevicesSpecList>().list;

            //分割アトラスの読み込み情報の読み込み
            atlasLoadedInfoSpec = new List<AtlasLoadedInfoSpec>();
            yield return loader.LoadAsync<AtlasLoadedInfoSpecList>(AssetLoader.Type.Spec, "AtlasLoadedInfoSpecList");
            atlasLoadedInfoSpec = loader.GetAsset<AtlasLoadedInfoSpecList>().list;

            //分割アトラスの容量設定情報の読み込み
            yield return loader.LoadAsync<AtlasLoadedSettingSpecList>(AssetLoader.Type.Spec, "AtlasLoadedSettingSpecList");
            atlasLoadedSettingSpec = loader.GetAsset<AtlasLoadedSettingSpecList>().list;

            //ペナルティ補正読み込み設定
            conditionCorrectionSpec = new Dictionary<ConditionCorrection.Conditioncorrectiontype, ConditionCorrectionSpec>();
            // The dictionary is created before the load, so it exists and is empty even if nothing
            // is added below.
            yield return loader.LoadAsync<ConditionCorrectionSpecList>(AssetLoader.Type.Spec, "ConditionCorrectionSpecList");
            // This load and the four after it are the ones guarded by loader.isDone. When the flag
            // is false, the body is skipped: here that leaves conditionCorrectionSpec empty, and
            // for the later tables it leaves the field unchanged by this coroutine.
            if (loader.isDone)
            {
                foreach (var spec in loader.GetAsset<ConditionCorrectionSpecList>().list)
                {
                    // The Ability column is cast to the enum key, and Add throws ArgumentException
                    // if two rows share the same Ability.
                    conditionCorrectionSpec.Add((ConditionCorrection.Conditioncorrectiontype)spec.Ability, spec);
                }
            }

            // チームロゴ表示優先テーブル
            yield return loader.LoadAsync<TeamLogoPresetSpecList>(AssetLoader.Type.Spec, "TeamLogoPresetSpecList");
            if (loader.isDone)
            {
                teamlogoPresetSpecList = loader.GetAsset<TeamLogoPresetSpecList>().list;
            }

            // 補佐官画像設定
            yield return loader.LoadAsync<SecretaryImageSpecList>(AssetLoader.Type.Spec, "SecretaryImageSpecList");
            if (loader.isDone)
            {
                secretaryImageSpec = loader.GetAsset<SecretaryImageSpecList>().list;
            }

            //プレゼントボックス画像設定
            yield return loader.LoadAsync<PresentboxInfoSpecList>(AssetLoader.Type.Spec, "PresentboxInfoSpecList");
            if (loader.isDone)
            {
                presentboxInfoSpec = loader.GetAsset<PresentboxInfoSpecList>().list;
            }

            //順位変動同ランクにおける順位降下ボーダー設定
            yield return loader.LoadAsync<RankUpDownBorderSpecList>(AssetLoader.Type.Spec, "RankUpDownBorderSpecList");
            if (loader.isDone)
            {
                rankUpDownBorderSpec = loader.GetAsset<RankUpDownBorderSpecList>().list;
            }

            // UnLoadAll runs once, after the last table has been read, and every GetAsset call
            // above comes before it. Setting the local to null drops this coroutine's reference to
            // the loader.
            loader.UnLoadAll();
            loader = null;
        }
    }
}
