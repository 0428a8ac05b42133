namespace Zentenix.Quest
{
    /// <summary>
    /// 新人クエストのカテゴリ (QuestCategory of t_quest_category_rookie, numbered from 0): four kinds.
    /// </summary>
    public enum RookieQuestCategory
    {
        COUNT = 4,
    }
}
