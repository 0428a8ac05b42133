/*
 * Declares CostType: Nomal at 0 and Legend at 1, whose comments tie them to contract years.
 */
namespace Zentenix.Define
{
    public class RarityUpScoutProbability
    {
        public RarityUpScoutProbability()
        {
        }

        public enum CostType {
            /** 通常（1.2年目,7年目～） */
            Nomal = 0,
            /** レジェンド（3～6年目） */
            Legend = 1
        }
    }
}
