/*
 * Pairs a team-training id with the team side it belongs to; the field defaults of -1 and None are
 * always replaced by the only constructor's arguments.
 */
namespace Zentenix
{
    public class BaseballSceneTeamTrainingExecData
    {
        public int m_id = -1;
        public ConstBaseballCommon.TeamSide m_teamSide = ConstBaseballCommon.TeamSide.None;

        public BaseballSceneTeamTrainingExecData(int id, ConstBaseballCommon.TeamSide teamSide)
        {
	        m_id = id;
	        m_teamSide = teamSide;
        }

        public int Id {
            get { return m_id; }
		}

		public ConstBaseballCommon.TeamSide TeamSide {
            get { return m_teamSide; }
		}
	}
}
