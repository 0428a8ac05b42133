/*
 * Declares Type, the source of personal player data for batting linkage: real team 1, birthplace 2
 * and birthday 3.
 */
namespace Zentenix.Define
{
    public class ProfileBattingLinkagePoint
    {
        public ProfileBattingLinkagePoint()
        {
        }

        public enum Type {
            /** 選手個人データ参照元：現実データ上のチーム */
            RealTeam = 1,
            /** 選手個人データ参照元：実際の出身地の場所 */
            BirthPlace = 2,
            /** 選手個人データ参照元：実際の誕生日 */
            Birthday = 3
        }
    }
}
