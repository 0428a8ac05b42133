/*
 * A panel of up to twelve team icons plus a round-number label. SetUITeamCircle fills the slots in
 * order: first the teams already listed, then the appearing team in the next slot marked as
 * current, and every later slot is set back to the question mark.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class GekitoJapanTeamCirclePanel : AppUIControl
    {
        List<GekitoJapanTeamCircleIcon> m_teamIconList;
        private AppUILabel m_roundNumLabel;

        public GekitoJapanTeamCirclePanel(AppUIControl parent, GameObject rootObject) : base(parent, rootObject)
        {
            InitializeUI();
        }

        private void InitializeUI()
        {
            m_teamIconList = new List<GekitoJapanTeamCircleIcon>();

            GameObject go;

            // Children named Team1 to Team12 are looked up. A missing child is skipped, which
            // shortens the list and moves later icons to lower indexes.
            for (int i = 0; i < 12; i++)
            {
                go = gameObject.FindChild("Team" + (i + 1), true);
                if (go != null)
                {
                    GekitoJapanTeamCircleIcon icon = new GekitoJapanTeamCircleIcon(go);
                    m_teamIconList.Add(icon);
                }
            }

            go = gameObject.FindChild("Circumference", true);
            if (go != null)
            {
                m_roundNumLabel = new AppUILabel(this, go);
            }
        }

        public void SetUITeamCircle(int roundNum, List<int> teamIdList, int appearTeamId)
        {
            if (m_roundNumLabel != null)
            {
                m_roundNumLabel.Text = roundNum.ToString();
            }

            for (int i = 0; i < teamIdList.Count; i++)
            {
                if (m_teamIconList[i] != null)
                {
                    m_teamIconList[i].SetStatus(teamIdList[i], false);
                }
            }

            // With 3 ids, for example, slots 0 to 2 get those teams, slot 3 gets appearTeamId with
            // the effect on, and slots 4 to 11 get -1. teamIdList.Count must be less than the
            // number of icons, or this index throws.
            m_teamIconList[teamIdList.Count].SetStatus(appearTeamId, true);

            for (int i = teamIdList.Count + 1; i < 12; i++)
            {
                if (m_teamIconList[i] != null)
                {
                    m_teamIconList[i].SetStatus(-1, false);
                }
            }
        }
    }
}
