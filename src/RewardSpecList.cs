/*
 * Stores table-shaped game data as Unity assets. Each row class is a plain serializable record,
 * and each matching ScriptableObject wraps a List of those rows so the asset can hold the whole
 * table. None of the classes has behavior; lookup, filtering and joining happen elsewhere. The
 * tables link to each other through shared id fields such as RewardId, ExciteMatchId, CampaignId
 * and NpcTeamId.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Serializable attribute is what lets Unity store instances of this class inside the list
/// field of RewardSpecList; without it the rows would not be saved with the asset.
/// </summary>
[System.Serializable]
public class RewardSpec
{
	/// <summary>
	/// Nothing here stops one RewardId from appearing on several rows, so readers must decide how
	/// to handle repeats.
	/// </summary>
	public long RewardId;
	public int ItemType;
	public int ItemId;
	public int Count;
	public string CommentId;
}

/// <summary>
/// Unity persists public fields, so the list must stay a public field for the asset's rows to load.
/// </summary>
public class RewardSpecList : ScriptableObject
{
	/// <summary>
	/// Starts as an empty list, so a newly created asset has zero rows rather than a null list.
	/// </summary>
	public List<RewardSpec> list = new List<RewardSpec>();
}

[System.Serializable]
public class DropSkillMaterialSpec
{
	public int MaterialType;
	public int MaterialLevel;
	public int ItemId;
}

public class DropSkillMaterialSpecList : ScriptableObject
{
	public List<DropSkillMaterialSpec> list = new List<DropSkillMaterialSpec>();
}

[System.Serializable]
public class ExciteMatchConditionRewardSpec
{
	public int ConditionRank;
	public int MedalNum;
	public int NormalSkillMaterialNum;
	public int RareSkillMaterialNum;
	public int SuperRareSkillMaterialNum;
}

public class ExciteMatchConditionRewardSpecList : ScriptableObject
{
	public List<ExciteMatchConditionRewardSpec> list = new List<ExciteMatchConditionRewardSpec>();
}

[System.Serializable]
public class ExciteMatchPracticeDisplayOrderSpec
{
	public int NpcTeamId;
	public int DisplayOrder;
}

public class ExciteMatchPracticeDisplayOrderSpecList : ScriptableObject
{
	public List<ExciteMatchPracticeDisplayOrderSpec> list = new List<ExciteMatchPracticeDisplayOrderSpec>();
}

[System.Serializable]
public class ExciteMatchRankedRewardSpec
{
	public int ExciteMatchId;
	/// <summary>
	/// RankBegin and RankEnd bound a rank span for each row. Nothing here checks that RankBegin
	/// does not exceed RankEnd, or that spans for one ExciteMatchId do not overlap.
	/// </summary>
	public int RankBegin;
	public int RankEnd;
	public int AddMedalNum;
	/// <summary>
	/// Declared as int, while RewardSpec.RewardId and the quest tables use long, so joining them
	/// relies on widening int to long.
	/// </summary>
	public int RewardId;
}

public class ExciteMatchRankedRewardSpecList : ScriptableObject
{
	public List<ExciteMatchRankedRewardSpec> list = new List<ExciteMatchRankedRewardSpec>();
}

[System.Serializable]
public class ExciteMatchSpec
{
	public int ExciteMatchId;
	public string Name;
	/// <summary>
	/// Start and end times are kept as raw strings with no format or parsing applied here, so
	/// callers must convert them.
	/// </summary>
	public string StartAt;
	public string EndAt;
	public int BeginnerConditionId;
	public int IntermediateConditionId;
	public int AdvancedConditionId;
	/// <summary>
	/// Three fixed NPC team slots rather than a list, so a match row can name at most three teams.
	/// </summary>
	public int NpcTeamId1;
	public int NpcTeamId2;
	public int NpcTeamId3;
}

public class ExciteMatchSpecList : ScriptableObject
{
	public List<ExciteMatchSpec> list = new List<ExciteMatchSpec>();
}

[System.Serializable]
public class MedalPrizeSpec
{
	public int MedalPrizeId;
	public int SortOrder;
	public string PrizeName;
	public int PrizeType;
	public string TextId;
	public int PrizeId;
	public int PrizeNum;
	public int ExchangeableNum;
	public int RequiredMedalNum;
	public int StockResetTiming;
	public int StockResetWeek;
	public int StockResetDay;
	/// <summary>
	/// The reset time is kept as a string next to the numeric timing, week and day fields, and
	/// nothing here validates it.
	/// </summary>
	public string StockResetTime;
}

public class MedalPrizeSpecList : ScriptableObject
{
	public List<MedalPrizeSpec> list = new List<MedalPrizeSpec>();
}

[System.Serializable]
public class SpecialMedalCampaignSpec
{
	public int CampaignId;
	public string StartAt;
	public string EndAt;
	public string BannerUrl;
}

public class SpecialMedalCampaignSpecList : ScriptableObject
{
	public List<SpecialMedalCampaignSpec> list = new List<SpecialMedalCampaignSpec>();
}

[System.Serializable]
public class SpecialMedalPrizeSpec
{
	public int SpecialMedalPrizeId;
	public int CampaignId;
	public int SortOrder;
	public string PrizeName;
	public int PrizeType;
	public int PrizeId;
	public int PrizeNum;
	public int ExchangeableNum;
	public int RequiredMedalNum;
}

public class SpecialMedalPrizeSpecList : ScriptableObject
{
	public List<SpecialMedalPrizeSpec> list = new List<SpecialMedalPrizeSpec>();
}

[System.Serializable]
public class QuestAllPrizeSpec
{
	public int QuestType;
	public long RewardId;
}

public class QuestAllPrizeSpecList : ScriptableObject
{
	public List<QuestAllPrizeSpec> list = new List<QuestAllPrizeSpec>();
}

[System.Serializable]
public class QuestDailySpec
{
	public int QuestType;
	public long QuestId;
	public int QuestCategory;
	public string QuestTitle;
	public string QuestDetail;
	public int AriseOwnerLv;
	public int AriseLeague;
	/// <summary>
	/// Each condition is stored as three int codes plus a long value, repeated for the two arise
	/// conditions and the clear condition.
	/// </summary>
	public int AriseCond1Large;
	public int AriseCond1Middle;
	public int AriseCond1Small;
	public long AriseCond1Val;
	public int AriseCond2Large;
	public int AriseCond2Middle;
	public int AriseCond2Small;
	public long AriseCond2Val;
	public int ClearCondLarge;
	public int ClearCondMiddle;
	public int ClearCondSmall;
	public long ClearCondVal;
	public int ShortcutLink;
	public int Priority;
	public long RewardId;
}

public class QuestDailySpecList : ScriptableObject
{
	public List<QuestDailySpec> list = new List<QuestDailySpec>();
}

[System.Serializable]
public class BaseballSoulNeedRarityUpSpec
{
	public int Cost;
	public int Type;
	public int RarityUpB;
	public int RarityUpA;
	public int RarityUpS;
	public int RarityUpSs;
	public int RarityUpRs;
}

public class BaseballSoulNeedRarityUpSpecList : ScriptableObject
{
	public List<BaseballSoulNeedRarityUpSpec> list = new List<BaseballSoulNeedRarityUpSpec>();
}
