/*
 * Pennant quest categories with explicit values 0 to 2; VictoryNum is the default.
 */
namespace Zentenix.Quest
{
    public enum PennantQuestCategory
    {
        VictoryNum = 0,
        Ranking    = 1,
        Record     = 2,
    }
}
