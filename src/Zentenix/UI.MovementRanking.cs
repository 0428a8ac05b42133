/*
 * Draws a chart of how each team's rank changes across days or games. SetMovement clears any
 * earlier chart and sorts the teams. It then builds one captioned column (MovementRankingValue)
 * per rankInfo entry and takes an x per column and a y per rank row from them. Last, it adds a
 * team row (MovementRankingTeam) and a UILineDrawer for each team. The line drawers, each team's
 * rank list and the column list stay in fields of MovementRanking. SelectTeamMovement reads them
 * to mark one team, so it has no effect until SetMovement has filled them, and ContensDestroy
 * empties them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;


namespace Zentenix
{
    /// <summary>
    /// Chart controller: SetMovement rebuilds everything from a list of team results, and
    /// SelectTeamMovement recolours one team's line and its box in each column.
    /// </summary>
    public class MovementRanking : UIElement
    {
        ///////////////////////////////////////////////////////////////////////////////////////
        // Static Variables, Constant value.
        ///////////////////////////////////////////////////////////////////////////////////////
        private const int pennantGameCount = 6;
        /// <summary>
        /// Neither this constant nor pennantGameCount is read anywhere in the code below.
        /// </summary>
        private const int interleagueGameCount = 8;

        ///////////////////////////////////////////////////////////////////////////////////////
        // Material variables from the inspector.
        ///////////////////////////////////////////////////////////////////////////////////////
        public GameObject RankingTeamValueParent;
        public GameObject RankingTeamValuePrefab;
        public GameObject RankingCaptionParent;
        public GameObject RankingCaptionPrefab;
        public GameObject RankingTeamScoreParent;
        public GameObject RankingTeamScorePrefab;
        public GameObject LineCoverPrefab;
        public GameObject NoGameCaption;
        /// <summary>
        /// NormalColor and SelectedColor are line colours for unselected and selected teams;
        /// FirstColor and SecondColor alternate between neighbouring columns.
        /// </summary>
        public Color NormalColor;
        public Color SelectedColor;
        public Color FirstColor;
        public Color SecondColor;

        ///////////////////////////////////////////////////////////////////////////////////////
        // Private fields.
        ///////////////////////////////////////////////////////////////////////////////////////
        private Dictionary<long, UILineDrawer> LineGraphDictionary = new Dictionary<long, UILineDrawer>();
        /// <summary>
        /// Holds, per team id, the same rankInfo list that was passed in, so SelectTeamMovement can
        /// look up the team's rank in each column.
        /// </summary>
        private Dictionary<long, List<int>> TeamRankDictionary = new Dictionary<long, List<int>>();
        /// <summary>
        /// Columns in left-to-right order, the same order as rankInfo and pointXlist in
        /// SetMovement.
        /// </summary>
        private List<MovementRankingValue> GraphList = new List<MovementRankingValue>();
        /// <summary>
        /// Reset to 0 whenever the chart is cleared, so the next selection only tries to restore a
        /// previous line if some team has the id 0.
        /// </summary>
        private long selectedteamId;

        /// <summary>
        /// Before any data arrives, stops the linked scrolls and empties the three parents, so
        /// prefab children left there are not shown.
        /// </summary>
        private void Start()
        {
            UILinkScroll[] linkScrollArray = RankingTeamScoreParent.GetComponents<UILinkScroll>();
            foreach (UILinkScroll linkScroll in linkScrollArray)
            {
                linkScroll.StopLink();
            }

            this.RankingCaptionParent.DestroyChildren();
            this.RankingTeamScoreParent.DestroyChildren();
            this.RankingTeamValueParent.DestroyChildren();
        }

        private void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            RankingCaptionPrefab = null;
            RankingTeamScorePrefab = null;
            RankingTeamValuePrefab = null;
            LineCoverPrefab = null;
        }

        /// <summary>
        /// now is passed on to the border lookup, and GameSeriesId 0 labels columns as days, any
        /// other value as games. The method rebuilds the whole chart on every call.
        /// </summary>
        public void SetMovement(
            List<ConfResultInfo> infoList,
            int GameSeriesId,
            bool now)
        {
            this.AllowInput = true;
            this.RankingCaptionParent.DestroyChildren();
            this.RankingTeamScoreParent.DestroyChildren();
            this.RankingTeamValueParent.DestroyChildren();

            // Clearing these is needed because Dictionary.Add further down throws on a team id
            // that is already present.
            if (this.LineGraphDictionary.Count > 0) this.LineGraphDictionary.Clear();
            if (this.TeamRankDictionary.Count > 0) this.TeamRankDictionary.Clear();
            if (this.GraphList.Count > 0) this.GraphList.Clear();

            UIScrollView scrollView = this.RankingTeamScoreParent.GetComponent<UIScrollView>();

            // With no teams or no entries, the chart shows only the no-game caption, with both
            // scrollbars hidden.
            if (infoList == null || infoList.Count == 0 || infoList[0].rankInfo.Count == 0)
            {
                NGUITools.SetActive(this.NoGameCaption, true);
                NGUITools.SetActive(scrollView.verticalScrollBar.gameObject, false);
                NGUITools.SetActive(scrollView.horizontalScrollBar.gameObject, false);
                return;
            }
            else
            {
                NGUITools.SetActive(this.NoGameCaption, false);
            }

            // Both borders stay 0 when there are more than 12 teams, and since rows and seqNum + 1
            // start at 1, no up or down border is shown then.
            int rankUpBorder = 0, rankDoenBorder = 0;
            int leagueRankType = infoList[0].leagueRankType;
            if (infoList.Count <= 12)
            {
                GameScoreUtility.RankUpDownBorder((Zentenix.Define.CommonDefine.League)leagueRankType, out rankUpBorder, out rankDoenBorder, true, now);
            }

            UILinkScroll[] linkScrollArray = RankingTeamScoreParent.GetComponents<UILinkScroll>();
            foreach (UILinkScroll linkScroll in linkScrollArray)
            {
                linkScroll.StopLink();
            }
            this.selectedteamId = 0;

            NGUITools.SetActive(scrollView.verticalScrollBar.gameObject, false);
            NGUITools.SetActive(scrollView.horizontalScrollBar.gameObject, false);
            NGUITools.SetActive(NoGameCaption, false);

            // Counts how many whole columns fit in the panel, for example a 600-wide panel with
            // 100-wide columns gives 6.
            int displayableValuesX = (int)(RankingTeamScoreParent.GetComponent<UIPanel>().width / RankingTeamScorePrefab.GetComponent<BoxCollider>().size.x);

            // Sorts teams by their last positive rank, ascending. FindLast returns 0 when no rank
            // is positive, so those teams come first, and List.Sort does not keep the order of
            // ties.
            infoList.Sort((a, b) =>
            {
                return a.rankInfo.FindLast(r => r > 0) - b.rankInfo.FindLast(r => r > 0);
            });

            List<float> pointXlist = new List<float>();

            List<float> pointYList = new List<float>();

            bool yList = false;

            int cnt = 1;

            // Walks i from the last entry down to 0 and moves each column left by i column widths.
            // The first column created (caption 1) is therefore the leftmost, and pointXlist[k] is
            // the x of the column for rankInfo[k].
            for (int i = infoList[0].rankInfo.Count - 1; i >= 0; i--)
            {
                GameObject captionObject = NGUITools.AddChild(this.RankingCaptionParent, RankingCaptionPrefab);

                MovementRankingDay movementRankingDay = captionObject.GetComponent<MovementRankingDay>();
                if (GameSeriesId == 0)
                {
                    SetWildCard(TextWildCard.DAY_COUNT, cnt.ToString());
                    movementRankingDay.CaptionLabel.text = GetText(TextId.PENNANT_DAY_COUNT_WC);
                }
                else
                {
                    SetWildCard(TextWildCard.GAME_COUNT, cnt.ToString());
                    movementRankingDay.CaptionLabel.text = GetText(TextId.PENNANT_GAME_COUNT_WC);
                }
                cnt++;

                Vector3 captionPosition = captionObject.transform.localPosition;
                captionPosition.x -= (RankingCaptionPrefab.GetComponent<BoxCollider>().size.x * i);
                captionObject.transform.localPosition = captionPosition;

                GameObject valueObject = NGUITools.AddChild(this.RankingTeamScoreParent, RankingTeamScorePrefab);
                MovementRankingValue movementRankingValue = valueObject.GetComponent<MovementRankingValue>();

                // The stripe colour alternates on the parity of i, so neighbouring columns always
                // differ.
                if (i % 2 == 0)
                {
                    movementRankingValue.SetGraph(infoList.Count, FirstColor, rankUpBorder, rankDoenBorder);
                }
                else
                {
                    movementRankingValue.SetGraph(infoList.Count, SecondColor, rankUpBorder, rankDoenBorder);
                }

                Vector3 valuePosition = valueObject.transform.localPosition;
                valuePosition.x -= (RankingTeamScorePrefab.GetComponent<BoxCollider>().size.x * i);
                valueObject.transform.localPosition = valuePosition;

                this.GraphList.Add(movementRankingValue);

                pointXlist.Add(valuePosition.x);

                // Every column has the same box layout, so the row heights are read once from the
                // first column and used as the y for rank 1, 2, 3 and so on.
                if (!yList)
                {
                    pointYList = movementRankingValue.GetPointHeight(infoList.Count);
                    yList = true;
                }
            }

            // If the counts do not line up, the method returns here with the columns built but no
            // team rows, lines or scroll setup.
            if (pointYList.Count != infoList.Count) return;
            if (pointXlist.Count != infoList[0].rankInfo.Count) return;

            GameObject lineCoverObject = NGUITools.AddChild(this.RankingTeamScoreParent, LineCoverPrefab);
            UISprite lineSprite = lineCoverObject.GetComponent<UISprite>();
            // The cover spans from the first column to the last, for example 7 columns of width
            // 100 give 600. Both sizes use integer arithmetic, so fractions are truncated.
            int width = (int)RankingTeamScorePrefab.GetComponent<BoxCollider>().size.x * (pointXlist.Count - 1);
            int height = (int)RankingTeamScorePrefab.GetComponent<BoxCollider>().size.y * (infoList.Count - 1) / 36;
            lineSprite.SetDimensions(width, height);
            lineSprite.depth = 100;

            int seqNum = 0;
            foreach (ConfResultInfo info in infoList)
            {
                bool rankup = false, rankdown = false;
                // seqNum + 1 is the team's place in the sorted list, so the row at a border place
                // gets the up or down marker.
                if (seqNum + 1 == rankUpBorder)
                {
                    rankup = true;
                }
                if (seqNum + 1 == rankDoenBorder)
                {
                    rankdown = true;
                }

                this.TeamRankDictionary.Add(info.teamId, info.rankInfo);

                GameObject teamValueObject = NGUITools.AddChild(this.RankingTeamValueParent, RankingTeamValuePrefab);
                MovementRankingTeam movementRankingTeam = teamValueObject.GetComponent<MovementRankingTeam>();
                movementRankingTeam.SetTeam(info, rankup, rankdown);
                Vector3 valuePosition = teamValueObject.transform.localPosition;
                valuePosition.y -= RankingTeamValuePrefab.GetComponent<BoxCollider>().size.y * seqNum;
                teamValueObject.transform.localPosition = valuePosition;

                List<Vector2> pointList = new List<Vector2>();
                for (int i = 0; i < info.rankInfo.Count; i++)
                {
                    // rankInfo values are 1-based ranks used directly as indexes into pointYList;
                    // a rank of 0 marks an unranked day and adds no point, and every other entry
                    // is expected to be in 1..infoList.Count.
                    if (info.rankInfo[i] <= 0) continue;
                    pointList.Add(new Vector2(pointXlist[i], pointYList[info.rankInfo[i] - 1]));
                }

                // Each team gets its own UILineDrawer component on the same cover object.
                UILineDrawer lineGraph = lineCoverObject.AddComponent<UILineDrawer>();
                lineGraph.LineWidth = 2;
                lineGraph.SetPosition(pointList);
                // A duplicate teamId in infoList makes this Add, or the one into
                // TeamRankDictionary, throw.
                this.LineGraphDictionary.Add(info.teamId, lineGraph);

                seqNum++;
            }

            // Children were added at computed positions, so the grids and scroll views are laid
            // out again and scrolled back to the start.
            this.RankingCaptionParent.GetComponent<UIGrid>().Reposition();
            this.RankingCaptionParent.GetComponent<UIScrollView>().ResetPosition();

            this.RankingTeamValueParent.GetComponent<UIScrollContent>().SortCurrentOrder();
            this.RankingTeamValueParent.GetComponent<UIScrollView>().ResetPosition();

            scrollView.UpdateScrollbars();
            scrollView.ResetPosition();

            Boolean disableLink = false;

            // If all columns fit, the score view scrolls only vertically, and its horizontally
            // linked scrolls are not started.
            if (infoList[0].rankInfo.Count <= displayableValuesX)
            {
                scrollView.movement = UIScrollView.Movement.Vertical;
                disableLink = true;
            }
            else
            {
                scrollView.movement = UIScrollView.Movement.Unrestricted;
                disableLink = false;
            }

            linkScrollArray = RankingTeamScoreParent.GetComponents<UILinkScroll>();
            foreach (UILinkScroll linkScroll in linkScrollArray)
            {
                // Horizontal links start only when horizontal scrolling is on, and links of any
                // other type always start.
                if (linkScroll.Movement != UILinkScroll.MovementType.Horizontal || !disableLink)
                {
                    linkScroll.StartLink();
                }
            }

            NGUITools.SetActive(scrollView.verticalScrollBar.gameObject, true);
            NGUITools.SetActive(scrollView.horizontalScrollBar.gameObject, true);
            // Starts with the player's own team selected and no sound. If that team is not in the
            // list, the lookup fails and no team is marked.
            this.SelectTeamMovement(ApplicationModel.Instance.teamInfo.teamId,false);
        }

        /// <summary>
        /// Restores the previous line to its normal colour and lowers the shared sprite's depth by
        /// one, then raises it again for the new team. With a valid previous team the depth ends
        /// where it was. An unknown teamId leaves nothing selected, but selectedteamId keeps its
        /// old value.
        /// </summary>
        public void SelectTeamMovement(long teamId, bool sound = true)
        {
            if (this.LineGraphDictionary.ContainsKey(this.selectedteamId))
            {
                this.LineGraphDictionary[this.selectedteamId].gameObject.GetComponentInParent<UISprite>().depth--;
                this.LineGraphDictionary[this.selectedteamId].UpdateDepth();
                this.LineGraphDictionary[this.selectedteamId].LineColor = this.NormalColor;
            }

            if (!this.LineGraphDictionary.ContainsKey(teamId)) return;

            if (SeHandler.Instance != null && sound)
                SeHandler.Instance.Play(SeId.PENNANT_TEAM_SELECT);

            UILineDrawer selectGraph = this.LineGraphDictionary[teamId];
            selectGraph.gameObject.GetComponentInParent<UISprite>().depth++;
            selectGraph.UpdateDepth();
            selectGraph.LineColor = SelectedColor;
            this.selectedteamId = teamId;

            int column = 0;
            // GraphList holds columns in the same order as rankInfo entries, so the team's rank at index column is
            // the rank it had on that day.
            foreach (MovementRankingValue graph in this.GraphList)
            {
                // A rank of 0 on a day clears that column's highlight, and a rank from 1 up marks
                // box rank − 1.
                graph.UpdateColor(this.TeamRankDictionary[teamId][column]);
                column++;
            }
        }

        /// <summary>
        /// Removes everything SetMovement built and resets the selection, so a later
        /// SelectTeamMovement does not reach drawers that were destroyed.
        /// </summary>
        public void ContensDestroy()
        {
            this.RankingCaptionParent.DestroyChildren();
            this.RankingTeamScoreParent.DestroyChildren();
            this.RankingTeamValueParent.DestroyChildren();

            if (this.LineGraphDictionary.Count > 0) this.LineGraphDictionary.Clear();
            if (this.TeamRankDictionary.Count > 0) this.TeamRankDictionary.Clear();
            if (this.GraphList.Count > 0) this.GraphList.Clear();
            this.selectedteamId = 0;
        }
    }

    public class MovementRankingDay : MonoBehaviourExtends
    {
        public UILabel CaptionLabel;

        private void Start()
        {
        }

        private void Update()
        {
        }
    }

    /// <summary>
    /// One team row of the chart, with name, logo, current rank, an own-team marker and border
    /// markers.
    /// </summary>
    public class MovementRankingTeam : MonoBehaviourExtends
    {

        public UILabel TeamNameLabel;

        public GameObject TeamLogoPlace;

        public UISprite RankIcon;

        public UILabel RankLabel;

        public GameObject UserColor;

        public GameObject RankDownBorder;

        public GameObject RankUpBorder;

        private long teamId;

        /// <summary>
        /// Only ranks 1–3 have a background sprite, and any other rank hides the icon.
        /// </summary>
        private Dictionary<int, string> RankIconDictionary = new Dictionary<int, string>()
        {
            {1, "UIParts_ranking_team_BG_1"},
            {2, "UIParts_ranking_team_BG_2"},
            {3, "UIParts_ranking_team_BG_3"}
        };

        private void Start()
        {
        }

        private void Update()
        {
        }

        /// <summary>
        /// The shown rank is the last positive entry in rankInfo, and with none it is 0, which
        /// shows a hyphen and hides the icon.
        /// </summary>
        public void SetTeam(ConfResultInfo info, bool rankUp = false, bool rankDown = false)
        {
            int rank = info.rankInfo.FindLast(r => r > 0);
            this.teamId = info.teamId;
            this.TeamNameLabel.text = info.teamName;
            // オーナー権限入りのチーム名。
            UITeamName.SetShiftOwnerInformation(this.TeamNameLabel.gameObject,
                info.teamName,
                info.teamId,
                false);

            if (this.RankIconDictionary.ContainsKey(rank))
            {
                this.RankIcon.spriteName = this.RankIconDictionary[rank];
            }
            else
            {
                NGUITools.SetActive(this.RankIcon.gameObject, false);
            }

            if(rank > 0)
            {
                this.RankLabel.text = rank.ToString();
            }
            else
            {
                this.RankLabel.text = GetText(TextId.COMM_HYPHEN);
            }

            MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.TeamLogoPlace.GetComponent<UIWidget>(), info.teamLogo);

            // Uses the teamId field set at the start of this method to mark the player's own team.
            if (teamId == ApplicationModel.Instance.teamInfo.teamId)
            {
                NGUITools.SetActive(this.UserColor, true);
            }
            else
            {
                NGUITools.SetActive(this.UserColor, false);
            }

            UIButton button = base.gameObject.GetComponent<UIButton>();

            // Each call adds one more click handler that calls PostCueNR with a cue carrying this
            // team's id, so each row object should only be set once.
            EventDelegate ed = new EventDelegate(this, "PostCueNR");
            PennantCue cue = new PennantCue(Cue.Category.UI, PennantCue.Id.SelectTeamMovement);
            ed.parameters[0].value = cue.With(teamId);
 
            button.onClick.Add(ed);

            // The border markers are switched only when both are assigned, and otherwise they keep
            // their prefab state.
            if(RankDownBorder != null && RankUpBorder != null)
            {
                NGUITools.SetActive(RankDownBorder, rankDown);
                NGUITools.SetActive(RankUpBorder, rankUp);
            }
        }
    }

    /// <summary>
    /// One chart column: a vertical stack of boxes, one per rank row, whose points mark the
    /// selected team's rank.
    /// </summary>
    public class MovementRankingValue : MonoBehaviourExtends
    {
        public Color NormalColor;
        public Color SelectedColor;
        public List<GraphBox> GraphBoxList;

        /// <summary>
        /// 0-based index of the box whose point is currently marked, or -1 when none is.
        /// </summary>
        private int SelectedNumber = -1;

        private void Start()
        {
        }
               
        private void Update()
        {
        }

        /// <summary>
        /// Needs at least two boxes, because the row height is the y gap between the first two. For
        /// example, boxes at y 0 and -40 with count 12 give a 40-high row and a collider 480 high
        /// centred at y -220, so it runs from y 20 down to -460.
        /// </summary>
        public void SetGraph(int count,Color color,int rankUp = 0,int rankDown = 0)
        {            
            int defaultBoxHieght = (int)GraphBoxList[0].BoxObject.transform.localPosition.y - (int)GraphBoxList[1].BoxObject.transform.localPosition.y;

            this.gameObject.GetComponent<BoxCollider>().size = new Vector3(GraphBoxList[0].BoxObject.GetComponent<UISprite>().width, defaultBoxHieght * count);
            this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, this.gameObject.GetComponent<BoxCollider>().size.y / 2 * -1 + defaultBoxHieght / 2);
            int row = 0;
            foreach (GraphBox graphBox in GraphBoxList)
            {                
                graphBox.BoxObject.GetComponent<UISprite>().color = color;
                graphBox.Point.color = NormalColor;
                row++;
                // row is 1-based; boxes past the team count are hidden but still
                // recoloured.
                if (row > count)
                {
                    NGUITools.SetActive(graphBox.BoxObject, false);
                }
                // Rows without both border objects skip the border handling.
                if (graphBox.RankDownBorder == null || graphBox.RankUpBorder == null)
                {
                    continue;
                }
                NGUITools.SetActive(graphBox.RankDownBorder, false);
                NGUITools.SetActive(graphBox.RankUpBorder, false);
                // rankUp and rankDown are 1-based rows, and with the default 0 neither marker is
                // shown.
                if (row == rankUp)
                {
                    NGUITools.SetActive(graphBox.RankUpBorder, true);
                }
                if (row != rankDown)
                {
                    continue;
                }
                NGUITools.SetActive(graphBox.RankDownBorder, true);
            }
        }

        /// <summary>
        /// Puts the previously marked point back to NormalColor before marking the new one, so at
        /// most one point per column is highlighted.
        /// </summary>
        public void UpdateColor(int number)
        {
            if (SelectedNumber >= 0)
            {
                GraphBoxList[this.SelectedNumber].Point.color = this.NormalColor;
            }
            
            // number is a 1-based rank; 0 marks an unranked day and marks no box.
            if (number <= 0)
            {
                this.SelectedNumber = -1;
                return;
            }
            this.GraphBoxList[number - 1].Point.color = this.SelectedColor;
            this.SelectedNumber = number - 1;
        }

        /// <summary>
        /// Returns the y of the box at the 0-based index, or 0 when that list entry is null. An
        /// index outside the list throws.
        /// </summary>
        public float GetPointVector(int number)
        {
            if (GraphBoxList[number] != null)
            {
                return this.GraphBoxList[number].BoxObject.transform.localPosition.y;
            }
            return 0;
        }

        /// <summary>
        /// Returns the y of the first count boxes, top to bottom, so entry r − 1 is the height for
        /// rank r. A count above the list size throws.
        /// </summary>
        public List<float> GetPointHeight(int count)
        {
            List<float> list = new List<float>();
            for (int i = 0; i < count; i++)
            {
                list.Add(this.GraphBoxList[i].BoxObject.transform.localPosition.y);
            }

            return list;
        }

        /// <summary>
        /// Serializable, so the Unity inspector can edit the GraphBoxList entries.
        /// </summary>
        [Serializable]
        public class GraphBox
        {
            public GameObject BoxObject;
            public UISprite Point;
            public GameObject RankDownBorder;
            public GameObject RankUpBorder;
        }
    }
}
