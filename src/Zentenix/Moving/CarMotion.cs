/*
 * Builds the waypoint path a car follows through a grid of unit cells, one cell at a time. The
 * static SetUpMotion must run first. It picks the offset tables for the side set by
 * CarManager.IsLeftLane and derives the second-lane tables from them by mirroring. A CarMotion is
 * then built for one car, and its Add*Motion methods are called cell by cell. Each call appends
 * Motion waypoints (cell coordinate plus a table offset, a heading pattern and a world position)
 * to motionList. It then tags the last waypoint with the next cell, its heading and its lane. All
 * instances share the static tables, so calling SetUpMotion again changes every path built
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix.Moving
{
    /// <summary>
    /// Instances hold only one car's start cell, route and accumulated waypoints; all geometry
    /// lives in static four-entry tables indexed by (int)Direction.
    /// </summary>
    public class CarMotion
    {
        /// <summary>
        /// Offsets from a cell's centre to where a car first appears, used only by AddStartMotion
        /// when isFirst is true; each entry sits 0.25 off centre, and SetUpMotion replaces them
        /// with r_startPoints, which is this table negated, when IsLeftLane is false.
        /// </summary>
        private static Vector2[] startPoints = new Vector2[]
        {
            new Vector2(-0.25f,0),
            new Vector2(0, -0.25f),
            new Vector2(0.25f,0),
            new Vector2(0, 0.25f),
        };        
        
        /// <summary>
        /// borderPoints gives the lane-1 point on the exit edge of a cell for each heading, e.g.
        /// entry 0 is (-0.25, -0.5): half a cell along the travel axis and one lane offset across
        /// it; borderPoints_2ndLane stays null until SetUpMotion fills it.
        /// </summary>
        private static Vector2[] borderPoints_2ndLane, borderPoints = new Vector2[]
        {
            new Vector2(-(LaneCenter),   -(GridBorder     ) ),
            new Vector2(    GridBorder ,  -(LaneCenter)     ),
            new Vector2(    LaneCenter ,      GridBorder   ),
            new Vector2(-(GridBorder)  ,      LaneCenter )
        };

        /// <summary>
        /// The first five names have no initializer and stay null until SetUpMotion derives them,
        /// so every Add*Motion call that uses a second-lane or 2to1 table needs SetUpMotion to have
        /// run; the A/B tables are the two interior waypoints of a turn, the uTurn tables the four
        /// of a U-turn, and the r_ tables the replacements used when IsLeftLane is false. In the
        /// default set, uTurnPoints1A/1B hold the same values as rightTurnPointsA/B.
        /// </summary>
        private static Vector2[]    
            laneChangePoints_2to1, leftTurnPointsA_2ndLane, leftTurnPointsB_2ndLane, rightTurnPointsA_2ndLane, rightTurnPointsB_2ndLane,
            leftTurnPointsA = new Vector2[]
            {
                new Vector2(-(LaneCenter ),      OutSideTurn),
                new Vector2(-(OutSideTurn),   -(LaneCenter) ),
                new Vector2(    LaneCenter,   -(OutSideTurn)),
                new Vector2(  OutSideTurn ,      LaneCenter )
            }, leftTurnPointsB = new Vector2[]
            {
                new Vector2(-(OutSideTurn),      LaneCenter),
                new Vector2(-(LaneCenter) ,   -(OutSideTurn)),
                new Vector2(  OutSideTurn ,   -(LaneCenter)),
                new Vector2(  LaneCenter  ,    OutSideTurn)
            }, rightTurnPointsA = new Vector2[]
            {
                new Vector2(-(LaneCenter ),   -(InSideTurn) ),
                new Vector2(   InSideTurn,    -(LaneCenter) ),
                new Vector2(    LaneCenter,       InSideTurn),
                new Vector2(  -(InSideTurn),     LaneCenter )
            }, rightTurnPointsB = new Vector2[]
            {
                new Vector2(-(InSideTurn),    -(LaneCenter) ),
                new Vector2(    LaneCenter,   -(InSideTurn) ),
                new Vector2(   InSideTurn,       LaneCenter ),
                new Vector2(-(LaneCenter),       InSideTurn ),
            }, 
            uTurnPoints1A = new Vector2[]
            {
                new Vector2(-(LaneCenter ),  -(InSideTurn) ),
                new Vector2(  InSideTurn,    -(LaneCenter) ),
                new Vector2(  LaneCenter,      InSideTurn),
                new Vector2(-(InSideTurn),    LaneCenter )
            }, uTurnPoints1B = new Vector2[]
            {
                new Vector2( -(InSideTurn),  -(LaneCenter) ),
                new Vector2(  LaneCenter,    -(InSideTurn) ),
                new Vector2( InSideTurn,       LaneCenter ),
                new Vector2(-(LaneCenter),     InSideTurn )
            }, uTurnPoints2A = new Vector2[]
            {
                new Vector2(   InSideTurn,   -(LaneCenter) ),
                new Vector2(  LaneCenter,      InSideTurn ),
                new Vector2( -(InSideTurn),    LaneCenter ),
                new Vector2(-(LaneCenter),  -(InSideTurn) )
            }, uTurnPoints2B = new Vector2[]
            {
                new Vector2(  LaneCenter,    -(InSideTurn)),
                new Vector2(   InSideTurn,      LaneCenter ),
                new Vector2(-(LaneCenter),     InSideTurn ),
                new Vector2(-(InSideTurn),  -(LaneCenter) )
            }, 
            laneChangePoints_1to2 = new Vector2[]
            {
                new Vector2(-(LaneCenter),       0  ),
                new Vector2(       0     , -(LaneCenter) ),
                new Vector2(  LaneCenter ,           0 ),
                new Vector2(        0         ,  LaneCenter )
            }, 
            leftTurnPointsA_1to2 = new Vector2[]
            {
                new Vector2(-(LaneCenter),   -(InSideTurn) ),
                new Vector2(   InSideTurn,   -(LaneCenter) ),
                new Vector2(    LaneCenter,      InSideTurn ),
                new Vector2(  -(InSideTurn),      LaneCenter )
            }, leftTurnPointsB_1to2 = new Vector2[]
            {
                new Vector2(-(OutSideTurn),   -(LaneCenter) ),
                new Vector2(    LaneCenter,   -(OutSideTurn) ),
                new Vector2(   OutSideTurn,       LaneCenter ),
                new Vector2(-(LaneCenter),       OutSideTurn )
            }, rightTurnPointsA_1to2 = new Vector2[]
            {
                new Vector2(-(LaneCenter),      OutSideTurn ),
                new Vector2(-(OutSideTurn),  -(LaneCenter) ),
                new Vector2(    LaneCenter,  -(OutSideTurn) ),
                new Vector2(   OutSideTurn,      LaneCenter )
            }, rightTurnPointsB_1to2 = new Vector2[]
            {
                new Vector2(-(InSideTurn),       LaneCenter ),
                new Vector2( -(LaneCenter) ,  -(InSideTurn) ),
                new Vector2(  InSideTurn ,      -(LaneCenter) ),
                new Vector2( LaneCenter ,          InSideTurn )
            }, leftTurnPointsA_2to1 = new Vector2[]
            {
                new Vector2(    LaneCenter ,   OutSideTurn ),
                new Vector2(-(OutSideTurn),       LaneCenter ),
                new Vector2(-(LaneCenter),    -(OutSideTurn) ),
                new Vector2(  OutSideTurn,    -(LaneCenter) )
            }, leftTurnPointsB_2to1 = new Vector2[]
            {
                new Vector2(    InSideTurn,      LaneCenter ),
                new Vector2(-(LaneCenter),    InSideTurn ),
                new Vector2( -(InSideTurn),    -(LaneCenter) ),
                new Vector2( LaneCenter,     -(InSideTurn) )
            }, rightTurnPointsA_2to1 = new Vector2[]
            {
                new Vector2(     LaneCenter,    -(InSideTurn) ),
                new Vector2(    InSideTurn,     LaneCenter ),
                new Vector2(  -(LaneCenter),   InSideTurn ),
                new Vector2( -(InSideTurn),     -(LaneCenter) )
            }, rightTurnPointsB_2to1 = new Vector2[]
            {
                new Vector2(  OutSideTurn,      -(LaneCenter) ),
                new Vector2(  (LaneCenter),    OutSideTurn ),
                new Vector2(  -(OutSideTurn),    LaneCenter ),
                new Vector2(  -LaneCenter,      -(OutSideTurn) )
            }, r_startPoints = new Vector2[]
            {
                new Vector2(LaneCenter,0),
                new Vector2(0, LaneCenter),
                new Vector2(-(LaneCenter),0),
                new Vector2(0, -(LaneCenter)),
            }, r_borderPoints = new Vector2[]
            {
                new Vector2(LaneCenter, -(GridBorder)),
                new Vector2(GridBorder , LaneCenter),
                new Vector2(-(LaneCenter), GridBorder),
                new Vector2(-(GridBorder), -(LaneCenter))
            }, r_leftTurnPointsA = new Vector2[]
            {
                new Vector2(LaneCenter, -(InSideTurn)),
                new Vector2(InSideTurn , LaneCenter),
                new Vector2(-(LaneCenter), InSideTurn),
                new Vector2(-(InSideTurn), -(LaneCenter))
            }, r_leftTurnPointsB = new Vector2[]
            {
                new Vector2(InSideTurn, -(LaneCenter)),
                new Vector2(LaneCenter , InSideTurn),
                new Vector2(-(InSideTurn), LaneCenter),
                new Vector2(-(LaneCenter), -(InSideTurn))
            }, r_rightTurnPointsA = new Vector2[]
            {
                new Vector2(LaneCenter, OutSideTurn),
                new Vector2(-(OutSideTurn) , LaneCenter),
                new Vector2(-(LaneCenter), -(OutSideTurn)),
                new Vector2(OutSideTurn, -(LaneCenter))
            }, r_rightTurnPointsB = new Vector2[]
            {
                new Vector2(OutSideTurn, LaneCenter),
                new Vector2(-(LaneCenter) , OutSideTurn),
                new Vector2(-(OutSideTurn), -(LaneCenter)),
                new Vector2(LaneCenter, -(OutSideTurn))
            }, r_uTurnPoints1A = new Vector2[]
            {
                new Vector2(LaneCenter, -(InSideTurn)),
                new Vector2(InSideTurn , LaneCenter),
                new Vector2(-(LaneCenter), InSideTurn),
                new Vector2(-(InSideTurn), -(LaneCenter))
            }, r_uTurnPoints1B = new Vector2[]
            {
                new Vector2(InSideTurn, -(LaneCenter)),
                new Vector2(LaneCenter , InSideTurn),
                new Vector2(-(InSideTurn), LaneCenter),
                new Vector2(-(LaneCenter), -(InSideTurn))
            }, r_uTurnPoints2A = new Vector2[]
            {
                new Vector2(-(InSideTurn), -(LaneCenter)),
                new Vector2(LaneCenter , -(InSideTurn)),
                new Vector2(InSideTurn, LaneCenter),
                new Vector2(-(LaneCenter), InSideTurn),
            }, r_uTurnPoints2B = new Vector2[]
            {
                new Vector2(-(LaneCenter), -(InSideTurn)),
                new Vector2(InSideTurn , -(LaneCenter)),
                new Vector2(LaneCenter, InSideTurn),
                new Vector2(-(InSideTurn), LaneCenter)
            }, r_laneChangePoints_1to2 = new Vector2[]
            {
                new Vector2(LaneCenter, 0),
                new Vector2(0 , LaneCenter),
                new Vector2(-(LaneCenter), 0),
                new Vector2(0, -(LaneCenter))
            }, r_leftTurnPointsA_1to2 = new Vector2[]
            {
                new Vector2(LaneCenter, -(OutSideTurn)),
                new Vector2(OutSideTurn , LaneCenter),
                new Vector2(-(LaneCenter), OutSideTurn),
                new Vector2(-(OutSideTurn), -(LaneCenter))
            }, r_leftTurnPointsB_1to2 = new Vector2[]
            {
                new Vector2(InSideTurn, -(LaneCenter)),
                new Vector2(LaneCenter , InSideTurn),
                new Vector2(-(InSideTurn), LaneCenter),
                new Vector2(-(LaneCenter), -(InSideTurn))
            }, r_rightTurnPointsA_1to2 = new Vector2[]
            {
                new Vector2(LaneCenter, InSideTurn),
                new Vector2(-(InSideTurn) , LaneCenter),
                new Vector2(-(LaneCenter), -(InSideTurn)),
                new Vector2(InSideTurn, -(LaneCenter))
            }, r_rightTurnPointsB_1to2 = new Vector2[]
            {
                new Vector2(OutSideTurn, LaneCenter),
                new Vector2(-(LaneCenter) , OutSideTurn),
                new Vector2(-(OutSideTurn), -(LaneCenter)),
                new Vector2(LaneCenter, -(OutSideTurn))
            }, r_leftTurnPointsA_2to1 = new Vector2[]
            {
                new Vector2(-(LaneCenter), -(InSideTurn)),
                new Vector2(InSideTurn , -(LaneCenter)),
                new Vector2(LaneCenter, InSideTurn),
                new Vector2(-(InSideTurn), LaneCenter)
            }, r_leftTurnPointsB_2to1 = new Vector2[]
            {
                new Vector2(-(OutSideTurn), -(LaneCenter)),
                new Vector2(LaneCenter , -(OutSideTurn)),
                new Vector2(OutSideTurn, LaneCenter),
                new Vector2(-(LaneCenter), OutSideTurn)
            }, r_rightTurnPointsA_2to1 = new Vector2[]
            {
                new Vector2(-(LaneCenter), OutSideTurn),
                new Vector2(-(OutSideTurn) , -(LaneCenter)),
                new Vector2(LaneCenter, -(OutSideTurn)),
                new Vector2(OutSideTurn, LaneCenter)
            }, r_rightTurnPointsB_2to1 = new Vector2[]
            {
                new Vector2(-(InSideTurn), LaneCenter),
                new Vector2(-(LaneCenter) , -(InSideTurn)),
                new Vector2(InSideTurn, -(LaneCenter)),
                new Vector2(LaneCenter, InSideTurn)
            };

        /// <summary>
        /// Lane centre offset from the cell centre; with GridBorder at 0.5 a border point lies
        /// exactly on the shared edge of two unit cells.
        /// </summary>
        private const float LaneCenter = 0.25f;
        private const float GridBorder = 0.5f;
        /// <summary>
        /// The two turn offsets sit 0.15 either side of LaneCenter (0.25 + 0.15 = 0.4, 0.25 - 0.15
        /// = 0.1), giving the wider and tighter corner waypoints.
        /// </summary>
        private const float OutSideTurn = 0.4F;
        private const float InSideTurn = 0.1f;
        /// <summary>
        /// Set once by the constructor from integer cell coordinates; Route is stored as passed,
        /// and neither is read by the shown methods.
        /// </summary>
        public Vector2 StartPosition;
        public List<CarRoute> Route; 
        /// <summary>
        /// Appended to in call order by every Add*Motion method; AppendNextGrid edits its last
        /// element, so order of calls defines the path.
        /// </summary>
        public List<CarMotion.Motion> motionList = new List<CarMotion.Motion>();

        public CarMotion(int x, int y, List<CarRoute> route)
        {
            // The coordinates are stored as given; no waypoint is added here, so motionList stays
            // empty until AddStartMotion or another Add* call.
            StartPosition = new Vector2(x, y);
            Route = route;
        }

        /// <summary>
        /// Run before building any motion: it fills the null second-lane and 2to1 tables, which all
        /// non-start methods may read, and it overwrites the shared static tables in place for
        /// every instance.
        /// </summary>
        public static void SetUpMotion()
        {
            // When IsLeftLane is false, every first-lane table is replaced by a clone of its r_
            // counterpart; the clone keeps the r_ arrays untouched so a later call starts again
            // from the same values.
            if (!CarManager.IsLeftLane)
            {
                startPoints = r_startPoints.Clone() as Vector2[];
                borderPoints = r_borderPoints.Clone() as Vector2[];
                leftTurnPointsA = r_leftTurnPointsA.Clone() as Vector2[];
                leftTurnPointsB = r_leftTurnPointsB.Clone() as Vector2[];
                rightTurnPointsA = r_rightTurnPointsA.Clone() as Vector2[];
                rightTurnPointsB = r_rightTurnPointsB.Clone() as Vector2[];
                uTurnPoints1A = r_uTurnPoints1A.Clone() as Vector2[];
                uTurnPoints1B = r_uTurnPoints1B.Clone() as Vector2[];
                uTurnPoints2A = r_uTurnPoints2A.Clone() as Vector2[];
                uTurnPoints2B = r_uTurnPoints2B.Clone() as Vector2[];
                laneChangePoints_1to2 = r_laneChangePoints_1to2.Clone() as Vector2[];
                leftTurnPointsA_1to2 = r_leftTurnPointsA_1to2.Clone() as Vector2[];
                leftTurnPointsB_1to2 = r_leftTurnPointsB_1to2.Clone() as Vector2[];
                rightTurnPointsA_1to2 = r_rightTurnPointsA_1to2.Clone() as Vector2[];
                rightTurnPointsB_1to2 = r_rightTurnPointsB_1to2.Clone() as Vector2[];
                leftTurnPointsA_2to1 = r_leftTurnPointsA_2to1.Clone() as Vector2[];
                leftTurnPointsB_2to1 = r_leftTurnPointsB_2to1.Clone() as Vector2[];
                rightTurnPointsA_2to1 = r_rightTurnPointsA_2to1.Clone() as Vector2[];
                rightTurnPointsB_2to1 = r_rightTurnPointsB_2to1.Clone() as Vector2[];
            }
            // Each derived table is cloned before MirroredPoints mutates it; Vector2 is a struct,
            // so the clone holds independent values and mirroring leaves borderPoints and the
            // other sources unchanged.
            borderPoints_2ndLane = borderPoints.Clone() as Vector2[];
            laneChangePoints_2to1 = laneChangePoints_1to2.Clone() as Vector2[];
            // Left and right are swapped on purpose: mirroring a right-turn path into the other
            // lane yields the left-turn path for that lane, and the reverse.
            leftTurnPointsA_2ndLane = rightTurnPointsA.Clone() as Vector2[];
            leftTurnPointsB_2ndLane = rightTurnPointsB.Clone() as Vector2[];
            rightTurnPointsA_2ndLane = leftTurnPointsA.Clone() as Vector2[];
            rightTurnPointsB_2ndLane = leftTurnPointsB.Clone() as Vector2[];

            // Mirroring happens after the IsLeftLane swap above, so the second-lane tables always
            // follow whichever first-lane set is active.
            MirroredPoints(borderPoints_2ndLane);
            MirroredPoints(laneChangePoints_2to1);
            MirroredPoints(leftTurnPointsA_2ndLane);
            MirroredPoints(leftTurnPointsB_2ndLane);
            MirroredPoints(rightTurnPointsA_2ndLane);
            MirroredPoints(rightTurnPointsB_2ndLane);
        }

        /// <summary>
        /// Negates the component across the travel axis in place: entries 0 and 2 have their border
        /// value in y, so x flips; entries 1 and 3 flip y. Example: (-0.25, -0.5) becomes (0.25,
        /// -0.5), the same edge point in the other lane; the array needs at least four entries.
        /// </summary>
        public static void MirroredPoints(Vector2[] points)
        {
            points[0].x *= -1;
            points[1].y *= -1;
            points[2].x *= -1;
            points[3].y *= -1;
        }


        /// <summary>
        /// For the first cell, adds an appear point at time rate 0 and a run to the exit border,
        /// then tags the next cell; otherwise it adds only one time-0 waypoint on the chosen lane's
        /// border and sets no next cell.
        /// </summary>
        public void AddStartMotion(int x, int y, Direction direction, int lane, bool isFirst)
        {
            var _direction = Dir4To8(direction);
            if (isFirst) // 1マスのみ
            {
                // Time rate 0 marks a waypoint reached instantly; later points use 1.
                AddMotion(0, (int)_direction, GetPoint(startPoints, x, y, direction));
                AddMotion(1, (int)_direction, GetPoint(borderPoints, x, y, direction));
                // lane == 2 only tags the next cell as second lane; the two waypoints above are
                // taken from the first-lane tables whatever lane is passed.
                AppendNextGrid(NextGridPoint(x, y, direction), direction, lane == 2);
            }
            else if (lane == 1)
            {
                // Any lane value other than 1 falls to the second-lane border below.
                AddMotion(0, (int)_direction, GetPoint(borderPoints, x, y, direction));
            }
            else
            {
                AddMotion(0, (int)_direction, GetPoint(borderPoints_2ndLane, x, y, direction));
            }
        }

        /// <summary>
        /// Adds one waypoint at the cell's exit edge in the current lane, then tags the
        /// neighbouring cell; e.g. cell (2,3) with direction index 1 and default tables ends at
        /// (2.5, 2.75).
        /// </summary>
        public void AddStraightMotion(int x, int y, Direction direction, int lane)
        {
            var _direction = Dir4To8(direction);
            if (lane == 1)
            {
                AddMotion(1, (int)_direction, GetPoint(borderPoints, x, y, direction));
            }
            else
            {
                AddMotion(1, (int)_direction, GetPoint(borderPoints_2ndLane, x, y, direction));
            }
            // NextGridPoint works on copies of x and y, so this call leaves the caller's
            // coordinates untouched.
            AppendNextGrid(NextGridPoint(x, y, direction), direction, lane == 2);
        }

        /// <summary>
        /// ※進行方向の判定なし
        /// </summary>
        /// <param name="x">グリッドのX座標</param>
        /// <param name="y">グリッドのY座標</param>
        /// <param name="direction">車の向いている方向</param>
        /// <param name="action">車の行動</param>
        public void AddLaneChangeMotion(int x, int y, Direction direction, CarAction action)
        {
            // The heading pattern starts as the car's current direction; only the crossing leg
            // below is rotated.
            var _direction = Dir4To8(direction);

            switch (action)
            {
                case CarAction.Change1stLane:
                    // First leg ends at mid-cell on the lane being left, e.g. (x+0.25, y) for
                    // index 0 with default tables, then a diagonal leg reaches the lane-1 border.
                    AddMotion(1, (int)_direction, GetPoint(laneChangePoints_2to1, x, y, direction));
                    AddMotion(1, (int)Turn(_direction, InvertByLane(Direction8.LeftUp)), GetPoint(borderPoints, x, y, direction));
                    break;
                case CarAction.Change2ndLane:
                    AddMotion(1, (int)_direction, GetPoint(laneChangePoints_1to2, x, y, direction));
                    // Mirror of the case above: mid-cell on lane 1, then a diagonal leg to the
                    // second-lane border, with the diagonal flipped by InvertByLane when
                    // IsLeftLane is false.
                    AddMotion(1, (int)Turn(_direction, InvertByLane(Direction8.RightUp)), GetPoint(borderPoints_2ndLane, x, y, direction));
                    break;
            }
            // This runs for any action, including ones matching neither case; then no waypoint is
            // added and the tag goes on whatever waypoint was last, which needs motionList to be
            // non-empty.
            AppendNextGrid(NextGridPoint(x, y, direction), direction, action == CarAction.Change2ndLane);
        }

        /// <summary>
        /// A corner adds two interior waypoints looked up with the entry direction and one
        /// exit-border waypoint looked up with nextDirection, rotating the pattern a diagonal step
        /// and then a full side step.
        /// </summary>
        public void AddCornerMotion(int x, int y, Direction direction, Direction nextDirection, CarAction action, int lane)
        {
            var _direction = Dir4To8(direction);
            switch (action)
            {
                case CarAction.TurnLeft:
                    if (lane == 1)
                    {
                        // With default tables and index 0 a left turn passes (x-0.25, y+0.4) then
                        // (x-0.4, y+0.25) before the exit edge.
                        AddMotion(1, (int)_direction, GetPoint(leftTurnPointsA, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.LeftUp), GetPoint(leftTurnPointsB, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.Left), GetPoint(borderPoints, x, y, nextDirection));
                    }
                    else
                    {
                        AddMotion(1, (int)_direction, GetPoint(leftTurnPointsA_2ndLane, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.LeftUp), GetPoint(leftTurnPointsB_2ndLane, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.Left), GetPoint(borderPoints_2ndLane, x, y, nextDirection));
                    }
                    break;
                case CarAction.TurnRight:
                    if (lane == 1)
                    {
                        // Right turns use the inner 0.1 offsets in the default set, e.g. (x-0.25,
                        // y-0.1) then (x-0.1, y-0.25) for index 0.
                        AddMotion(1, (int)_direction, GetPoint(rightTurnPointsA, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.RightUp), GetPoint(rightTurnPointsB, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.Right), GetPoint(borderPoints, x, y, nextDirection));
                    }
                    else
                    {
                        AddMotion(1, (int)_direction, GetPoint(rightTurnPointsA_2ndLane, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.RightUp), GetPoint(rightTurnPointsB_2ndLane, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.Right), GetPoint(borderPoints_2ndLane, x, y, nextDirection));
                    }
                    break;
                // The U-turn uses only first-lane tables whatever lane is passed, rotating the
                // pattern through three steps flipped by InvertByLane and a final Down, which is
                // not flipped.
                case CarAction.UTurn:
                    AddMotion(1, (int)_direction, GetPoint(uTurnPoints1A, x, y, direction));
                    AddMotion(1, (int)Turn(_direction, InvertByLane(Direction8.RightUp)), GetPoint(uTurnPoints1B, x, y, direction));
                    AddMotion(1, (int)Turn(_direction, InvertByLane(Direction8.Right)), GetPoint(uTurnPoints2A, x, y, direction));
                    AddMotion(1, (int)Turn(_direction, InvertByLane(Direction8.RightDown)), GetPoint(uTurnPoints2B, x, y, direction));
                    AddMotion(1, (int)Turn(_direction, Direction8.Down), GetPoint(borderPoints, x, y, nextDirection));
                    break;

            }
            // The tag uses nextDirection, so the next cell is the neighbour on the exit side, not
            // straight ahead of the entry heading.
            AppendNextGrid(NextGridPoint(x, y, nextDirection), nextDirection, lane == 2);
        }

        /// <summary>
        /// Combines a turn with a lane change: lane is the lane the car ends in, so lane 1 reads
        /// the 2to1 entry tables and exits on borderPoints, lane 2 reads the 1to2 tables and exits
        /// on borderPoints_2ndLane.
        /// </summary>
        public void AddLaneChangeCornerMotion(int x, int y, Direction direction, Direction nextDirection, CarAction action, int lane)
        {
            var _direction = Dir4To8(direction);
            switch (action)
            {
                case CarAction.TurnLeft:
                    if (lane == 1)
                    {
                        AddMotion(1, (int)_direction, GetPoint(leftTurnPointsA_2to1, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.LeftUp), GetPoint(leftTurnPointsB_2to1, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.Left), GetPoint(borderPoints, x, y, nextDirection));
                    }
                    else
                    {
                        AddMotion(1, (int)_direction, GetPoint(leftTurnPointsA_1to2, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.LeftUp), GetPoint(leftTurnPointsB_1to2, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.Left), GetPoint(borderPoints_2ndLane, x, y, nextDirection));
                    }
                    break;
                case CarAction.TurnRight:
                    if (lane == 1)
                    {
                        AddMotion(1, (int)_direction, GetPoint(rightTurnPointsA_2to1, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.RightUp), GetPoint(rightTurnPointsB_2to1, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.Right), GetPoint(borderPoints, x, y, nextDirection));
                    }
                    else
                    {
                        AddMotion(1, (int)_direction, GetPoint(rightTurnPointsA_1to2, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.RightUp), GetPoint(rightTurnPointsB_1to2, x, y, direction));
                        AddMotion(1, (int)Turn(_direction, Direction8.Right), GetPoint(borderPoints_2ndLane, x, y, nextDirection));
                    }
                    break;
                // Identical to the U-turn in AddCornerMotion, ending on the first-lane border.
                case CarAction.UTurn:
                    AddMotion(1, (int)_direction, GetPoint(uTurnPoints1A, x, y, direction));
                    AddMotion(1, (int)Turn(_direction, InvertByLane(Direction8.RightUp)), GetPoint(uTurnPoints1B, x, y, direction));
                    AddMotion(1, (int)Turn(_direction, InvertByLane(Direction8.Right)), GetPoint(uTurnPoints2A, x, y, direction));
                    AddMotion(1, (int)Turn(_direction, InvertByLane(Direction8.RightDown)), GetPoint(uTurnPoints2B, x, y, direction));
                    AddMotion(1, (int)Turn(_direction, Direction8.Down), GetPoint(borderPoints, x, y, nextDirection));
                    break;

            }
            AppendNextGrid(NextGridPoint(x, y, nextDirection), nextDirection, lane == 2);
        }

        /// <summary>
        /// Stores the grid-space point and its world position together, so later readers need not
        /// convert again; NextGrid is left null here.
        /// </summary>
        public void AddMotion(float time, int pattern, Vector2 point)
        {
            var motion = new Motion();
            motion.TimeRate = time;
            motion.Pattern = pattern;
            motion.Point = point;
            // World conversion is done by QuarterGrid at the moment of adding, so points added
            // before any change to that mapping keep their old world position.
            motion.WorldPoint = QuarterGrid.GridToWorldPoint3(point);
            motionList.Add(motion);
        }

        /// <summary>
        /// Needs at least one waypoint already in motionList; with an empty list the index Count -
        /// 1 is -1 and List throws.
        /// </summary>
        public void AppendNextGrid(Vector2 nextGridPoint, Direction direction, bool is2ndLane)
        {
            var gridInfo = new GridInfo();
            gridInfo.Point = nextGridPoint;
            gridInfo.Direction = direction;
            gridInfo.is2ndLane = is2ndLane;
            var last = motionList[motionList.Count - 1];
            // Motion is a class, so setting the field on this reference updates the element stored
            // in motionList.
            last.NextGrid = gridInfo;
        }

        /// <summary>
        /// Returns a new list of grid-space points in waypoint order, empty when no motion has been
        /// added; world points are not included.
        /// </summary>
        public List<Vector2> GetGridPointList()
        {
            var list = new List<Vector2>();
            foreach (var m in motionList)
            {
                list.Add(m.Point);
            }
            return list;
        }

        private Vector2 NextGridPoint(int x, int y, Direction direction)
        {
            // The ints arrive by value, so GoForward moves only these local copies.
            CarRoute.GoForward(ref x, ref y, direction);
            return new Vector2(x, y);
        }

        /// <summary>
        /// One waypoint: TimeRate is 0 or 1 as passed by the builders, Pattern is a Direction8
        /// value cast to int, and Point and WorldPoint hold the same position in grid and world
        /// space.
        /// </summary>
        public class Motion
        {
            public float TimeRate;
            public int Pattern;
            public Vector2 Point;
            public Vector3 WorldPoint;
            /// <summary>
            /// Set only on the last waypoint of each cell's segment; other waypoints keep null.
            /// </summary>
            public GridInfo NextGrid;
        }
        /// <summary>
        /// Describes the cell a segment leads into: its integer coordinate stored as Vector2, the
        /// heading on entry, and whether the car is in the second lane.
        /// </summary>
        public class GridInfo
        {
            public Vector2 Point;
            public Direction Direction;
            public bool is2ndLane;
        }

        /// <summary>
        /// Adds the table entry for the heading to the cell coordinate; a direction whose value is
        /// 4 or more returns the cell coordinate itself, so the waypoint falls at the cell's
        /// integer position.
        /// </summary>
        private Vector2 GetPoint(Vector2[] point, int x, int y, Direction direction)
        {
            var p = new Vector2(x, y);
            if ((int)direction < 4)
            {
                return p + point[(int)direction];
            }
            return p;
        }

        /// <summary>
        /// Maps the four Direction values by name onto Direction8; any other value yields
        /// Direction8.Directions.
        /// </summary>
        public static Direction8 Dir4To8(Direction direction)
        {
            switch (direction)
            {
                case Direction.Up:
                    return Direction8.Up;
                case Direction.Right:
                    return Direction8.Right;
                case Direction.Down:
                    return Direction8.Down;
                case Direction.Left:
                    return Direction8.Left;
                default:
                    return Direction8.Directions;
            }
        }
        /// <summary>
        /// When IsLeftLane is false, each left and right variant is swapped (RightUp↔LeftUp,
        /// Right↔Left, RightDown↔LeftDown); Up, Down and any other value pass through, as they all
        /// do when IsLeftLane is true.
        /// </summary>
        public static Direction8 InvertByLane(Direction8 direction)
        {
            if (!CarManager.IsLeftLane)
            {
                switch(direction)
                {
                    case Direction8.RightUp:
                        return Direction8.LeftUp;
                    case Direction8.Right:
                        return Direction8.Left;
                    case Direction8.RightDown:
                        return Direction8.LeftDown;
                    case Direction8.LeftDown:
                        return Direction8.RightDown;
                    case Direction8.Left:
                        return Direction8.Right;
                    case Direction8.LeftUp:
                        return Direction8.RightUp;
                }
            }
            return direction;
        }
        /// <summary>
        /// Adds two Direction8 values as integers and wraps at 8, so a heading value of 6 plus a
        /// turn value of 3 gives 9 % 8 = 1.
        /// </summary>
        public static Direction8 Turn(Direction8 current, Direction8 next)
        {
            return (Direction8)(((int)current + (int)next) % 8);
        }
    }
}
