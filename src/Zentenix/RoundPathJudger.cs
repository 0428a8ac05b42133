/*
 * Works out the shape of each path cell on a BuildingGridMap from which nearby cells are also
 * paths, and groups adjacent cells into multi-cell lane patterns. CheckRoundPath and
 * CheckRoundTwoPath collect RoundPath flags for cells one and two steps away, and GetPattern turns
 * those flags into a single-cell PathPattern. SetMap must run before the other grid methods: it
 * stores the shared map and, the first time, builds matchTables from PatternTable.
 * CheckMultiLanePattern uses that index to see whether a cell completes a 2x2, 2x1 or 1x2 table,
 * then links the matched cells through a shared MultiLine.LinkList or dissolves the cell's old
 * group. CheckMultiLaneWalk and DisableRoundPath later rewrite or break up those groups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// Every member is static or a nested class, so all callers share one map and one set of
    /// tables.
    /// </summary>
    public class RoundPathJudger : MonoBehaviourExtends
    {
        /// <summary>
        /// Nothing here fills this table, but Dispose calls Clear on it, so it has to be assigned
        /// before Dispose runs.
        /// </summary>
        public static Dictionary<PathPattern, PathSpriteProperty> SpritePropertyTable;

        /// <summary>
        /// Pairs a grid of single-cell patterns with the combined pattern that the whole block
        /// takes when every cell on the map matches its entry.
        /// </summary>
        private class MatchPatternTable
        {
            public PathPattern ResultPattern;
            /// <summary>
            /// Indexed [row, column], meaning [y offset, x offset] from the block's top-left cell.
            /// </summary>
            public PathPattern[,] matchingPattern;

            public MatchPatternTable(PathPattern resultPattern, PathPattern[,] matchingPattern)
            {
                this.ResultPattern = resultPattern;
                this.matchingPattern = matchingPattern;
            }
        }

        /// <summary>
        /// One cell of a table, with its offset from the table's top-left corner; a map cell at (x,
        /// y) that fills this slot means the block starts at (x - baseX, y - baseY).
        /// </summary>
        private class MatchPatternTableInfo
        {
            public int baseX;
            public int baseY;
            public MatchPatternTable table;
        }

        /// <summary>
        /// Built once by SetMap. Keys are single-cell patterns, and each value lists every table
        /// slot holding that pattern; for example, Cross2x2 alone adds four Cross entries, one per
        /// corner.
        /// </summary>
        private static Dictionary<PathPattern, List<MatchPatternTableInfo>> matchTables;

        /// <summary>
        /// GetPattern sorts incoming flags with these three lists: orthogonal neighbours, diagonal
        /// neighbours, and the distance-two flags from CheckRoundTwoPath. A flag found in none of
        /// them is ignored.
        /// </summary>
        static List<RoundPath> Neighbor = new List<RoundPath>() { RoundPath.TopCenter, RoundPath.MiddleLeft, RoundPath.MiddleRight, RoundPath.BottomCenter };
        static List<RoundPath> SlantNeighbor = new List<RoundPath>() { RoundPath.TopLeft, RoundPath.TopRight, RoundPath.BottomLeft, RoundPath.BottomRight };
        static List<RoundPath> TwoSlantNeighbor = new List<RoundPath>() { RoundPath.TopTwoCenter, RoundPath.TopTwoRightLeft, RoundPath.MiddleTwoLeft, RoundPath.MiddleTwoLeftUpDown, RoundPath.MiddleTwoRight, RoundPath.MiddleTwoRightUpDown, RoundPath.BottomTwoCenter, RoundPath.BottomTwoLeftRight };

        /// <summary>
        /// スプライトの画像を決める目的で使用
        /// </summary>
        public static Dictionary<PathPattern, int> SpriteNumTable = new Dictionary<PathPattern, int>()
        {
            { PathPattern.StraightVertical, 1 },
            { PathPattern.StraightHorizontal, 2 },
            { PathPattern.Cross, 3 },
            { PathPattern.WalkDown, 4 },
            { PathPattern.WalkUp, 5 },
            { PathPattern.WalkRight, 6 },
            { PathPattern.WalkLeft, 7 },
            { PathPattern.LUpLeft, 8 },
            { PathPattern.LUpRight, 9 },
            { PathPattern.LDownLeft, 10 },
            { PathPattern.LDownRight, 11 },
            { PathPattern.TUp, 12 },
            { PathPattern.TDown, 13 },
            { PathPattern.TLeft, 14 },
            { PathPattern.TRight, 15 },
            { PathPattern.DeadUp, 16 },
            { PathPattern.DeadDown, 17 },
            { PathPattern.DeadLeft, 18 },
            { PathPattern.DeadRight, 19 },
            { PathPattern.ClosedSpace, 20 },
            { PathPattern.MedialStripVertical, 21 },
            { PathPattern.MedialStripHorizontal, 22 },
            { PathPattern.Cross2x1, 23 },
            { PathPattern.Cross1x2, 24 },
            { PathPattern.T1x2Up, 25 },
            { PathPattern.T1x2Down, 26 },
            { PathPattern.T2x1Left, 27 },
            { PathPattern.T2x1Right, 28 },
            { PathPattern.I1x2WalkDown, 29 },
            { PathPattern.I1x2WalkUp, 30 },
            { PathPattern.I2x1WalkRight, 31 },
            { PathPattern.I2x1WalkLeft, 32 },
            { PathPattern.Cross2x2, 33 },
            { PathPattern.L2x2UpLeft, 34 },
            { PathPattern.L2x2UpRight, 35 },
            { PathPattern.L2x2DownLeft, 36 },
            { PathPattern.L2x2DownRight, 37 },
            { PathPattern.T2x2Up, 38 },
            { PathPattern.T2x2Down, 39 },
            { PathPattern.T2x2Left, 40 },
            { PathPattern.T2x2Right, 41 },
            { PathPattern.SignalLookDown, 42 },
            { PathPattern.SignalLookUp, 43 },
            { PathPattern.SignalLookRight, 44 },
            { PathPattern.SignalLookLeft, 45 },
            { PathPattern.Set2x1Vertical, 1 },
            { PathPattern.Set1x2Horizontal, 2 },
        };

        /// <summary>
        /// The order of this list matters. SetMap appends slots in this order and
        /// CheckMultiLanePattern takes the first table that matches, so for a Cross cell the 2x2
        /// tables are tried before Cross1x2 and Cross2x1. The Set2x1Vertical table is one row by
        /// two columns, and Set1x2Horizontal is two rows by one column.
        /// </summary>
        static List<MatchPatternTable> PatternTable = new List<MatchPatternTable>()
        {
            new MatchPatternTable(PathPattern.Cross2x2, new PathPattern[,]
            {
                {PathPattern.Cross, PathPattern.Cross}, 
                {PathPattern.Cross, PathPattern.Cross}
            }),
            new MatchPatternTable(PathPattern.L2x2UpLeft, new PathPattern[,]
            {
                {PathPattern.Cross, PathPattern.TLeft}, 
                {PathPattern.TUp, PathPattern.LUpLeft}
            }),
            new MatchPatternTable(PathPattern.L2x2UpRight, new PathPattern[,]
            {
                {PathPattern.TRight, PathPattern.Cross}, 
                {PathPattern.LUpRight, PathPattern.TUp}
            }),
            new MatchPatternTable(PathPattern.L2x2DownLeft, new PathPattern[,]
            {
                {PathPattern.TDown, PathPattern.LDownLeft}, 
                {PathPattern.Cross, PathPattern.TLeft}
            }),
            new MatchPatternTable(PathPattern.L2x2DownRight, new PathPattern[,]
            {
                {PathPattern.LDownRight, PathPattern.TDown}, 
                {PathPattern.TRight, PathPattern.Cross}
            }),
            new MatchPatternTable(PathPattern.T2x2Up, new PathPattern[,]
            {
                {PathPattern.Cross, PathPattern.Cross}, 
                {PathPattern.TUp, PathPattern.TUp}
            }),
            new MatchPatternTable(PathPattern.T2x2Down, new PathPattern[,]
            {
                {PathPattern.TDown, PathPattern.TDown}, 
                {PathPattern.Cross, PathPattern.Cross}
            }),
            new MatchPatternTable(PathPattern.T2x2Left, new PathPattern[,]
            {
                {PathPattern.Cross, PathPattern.TLeft}, 
                {PathPattern.Cross, PathPattern.TLeft}
            }),
            new MatchPatternTable(PathPattern.T2x2Right, new PathPattern[,]
            {
                {PathPattern.TRight, PathPattern.Cross}, 
                {PathPattern.TRight, PathPattern.Cross}
            }),
            new MatchPatternTable(PathPattern.Set2x1Vertical, new PathPattern[,]
            {
                {PathPattern.TRight, PathPattern.TLeft}
            }),
            new MatchPatternTable(PathPattern.Set1x2Horizontal, new PathPattern[,]
            {
                {PathPattern.TDown}, 
                {PathPattern.TUp}
            }),
            new MatchPatternTable(PathPattern.Cross1x2, new PathPattern[,]
            {
                {PathPattern.Cross, PathPattern.Cross}
            }),
            new MatchPatternTable(PathPattern.Cross2x1, new PathPattern[,]
            {
                {PathPattern.Cross}, 
                {PathPattern.Cross}
            }),
            new MatchPatternTable(PathPattern.T1x2Up, new PathPattern[,]
            {
                {PathPattern.Cross}, 
                {PathPattern.TUp}
            }),
            new MatchPatternTable(PathPattern.T1x2Down, new PathPattern[,]
            {
                {PathPattern.TDown}, 
                {PathPattern.Cross}
            }),
            new MatchPatternTable(PathPattern.T2x1Left, new PathPattern[,]
            {
                {PathPattern.Cross, PathPattern.TLeft}
            }),
            new MatchPatternTable(PathPattern.T2x1Right, new PathPattern[,]
            {
                {PathPattern.TRight, PathPattern.Cross}
            }),
        };

        /// <summary>
        /// The grid that every lookup here reads, indexed map[x, y] with y growing downward (Top is
        /// y - 1). SetMap sets it and Dispose clears it.
        /// </summary>
        static BuildingGridMap map;

        /// <summary>
        /// Created on the first DisableRoundPath call and kept afterwards; Dispose leaves it in
        /// place, so its scan arrays persist between calls.
        /// </summary>
        static HeavyLaneChecker heavyLaneChecker;

        /// <summary>
        /// Replaces the map on every call. The slot index depends only on the static PatternTable,
        /// so it is built just once.
        /// </summary>
        public static void SetMap(BuildingGridMap setmap)
        {
            map = setmap;
            if (matchTables == null)
            {
                matchTables = new Dictionary<PathPattern, List<MatchPatternTableInfo>>();
                foreach (var item in PatternTable)
                {
                    PathPattern[,] p = item.matchingPattern;
                    for (int i = 0; i < p.GetLength(0); i++)
                    {
                        for (int j = 0; j < p.GetLength(1); j++)
                        {
                            // i walks rows and j walks columns, so a slot's x offset is j and its
                            // y offset is i.
                            MatchPatternTableInfo info = new MatchPatternTableInfo
                            {
                                baseX = j,
                                baseY = i,
                                table = item,
                            };
                            PathPattern key = p[i, j];
                            List<MatchPatternTableInfo> list;
                            if (matchTables.ContainsKey(key))
                            {
                                list = matchTables[key];
                            }
                            else
                            {
                                list = new List<MatchPatternTableInfo>();
                                matchTables.Add(key, list);
                            }
                            list.Add(info);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 座標から横5マス y5マスのパス対象のリストを作成
        /// </summary>
        public static List<GameObject> GetRoundPathList(DrawnPath p)
        {
            // Visits the 5x5 square centred on p one row at a time, starting at the smallest y.
            // Cells that do not hold a DrawnPath fail the as-cast and are skipped.
            List<GameObject> list = new List<GameObject>();
            int minX = p.x - 2;
            int maxX = p.x + 2;
            int minY = p.y - 2;
            int maxY = p.y + 2;
            for (int i = minY; i <= maxY; i++)
            {
                for (int j = minX; j <= maxX; j++)
                {
                    DrawnPath path = map[j, i] as DrawnPath;
                    if (path != null)
                    {
                        list.Add(path.gameObject);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 渡されたパスの配列から、繋がったパスのパターンを調べる
        /// 繋がりがパターンに当てはまらなかった場合は最後に見たパターンで判定を終了する
        /// </summary>
        /// <param name="plist">周囲のパスの配置</param>
        public static PathPattern GetPattern(List<RoundPath> plist)
        {
            // Each flag goes into at most one bucket: neighbours decide the basic shape, while
            // diagonals and distance-two flags only refine the straight cases.
            List<RoundPath> neighbors = new List<RoundPath>();
            List<RoundPath> slants = new List<RoundPath>();
            List<RoundPath> twoSlants = new List<RoundPath>();
            foreach (var item in plist)
            {
                if (Neighbor.Contains(item))
                {
                    neighbors.Add(item);
                }
                else if (SlantNeighbor.Contains(item))
                {
                    slants.Add(item);
                }
                else if (TwoSlantNeighbor.Contains(item))
                {
                    twoSlants.Add(item);
                }
            }

            // Every branch below assigns a value for distinct flags, so Cross survives only for
            // four neighbours or for a count outside 0 to 4, which needs duplicate flags in plist.
            PathPattern pattern = PathPattern.Cross;
            switch (neighbors.Count)
            {
                case 0:
                    pattern = PathPattern.ClosedSpace;
                    break;
                case 1:
                    if (neighbors.Contains(RoundPath.TopCenter))
                    {
                        pattern = PathPattern.DeadUp;
                    }
                    else if (neighbors.Contains(RoundPath.MiddleLeft))
                    {
                        pattern = PathPattern.DeadLeft;
                    }
                    else if (neighbors.Contains(RoundPath.MiddleRight))
                    {
                        pattern = PathPattern.DeadRight;
                    }
                    else if (neighbors.Contains(RoundPath.BottomCenter))
                    {
                        pattern = PathPattern.DeadDown;
                    }
                    break;
                // With two neighbours, all six possible pairs are handled: vertical, horizontal,
                // and the four L shapes.
                case 2:
                    if (neighbors.Contains(RoundPath.TopCenter) && neighbors.Contains(RoundPath.BottomCenter))
                    {

                        // Example: plist {TopCenter, BottomCenter, TopLeft} gives two vertical
                        // neighbours and one top diagonal, so WalkUp; if BottomTwoCenter and
                        // BottomTwoLeftRight are also present, the result becomes
                        // StraightVertical.
                        switch (slants.Count)
                        {
                            case 0:
                                pattern = PathPattern.StraightVertical;
                                break;
                            case 1:
                                //現在チェックしているグリッドが上マスの時
                                if (slants.Contains(RoundPath.TopLeft) || slants.Contains(RoundPath.TopRight))
                                {
                                    pattern = PathPattern.WalkUp;
                                    if (twoSlants.Contains(RoundPath.BottomTwoCenter) && twoSlants.Contains(RoundPath.BottomTwoLeftRight))
                                    {
                                        pattern = PathPattern.StraightVertical;
                                    }
                                }
                                //現在チェックしているグリッドが下マスの時
                                else if (slants.Contains(RoundPath.BottomLeft) || slants.Contains(RoundPath.BottomRight))
                                {
                                    pattern = PathPattern.WalkDown;
                                    if (twoSlants.Contains(RoundPath.TopTwoCenter) && twoSlants.Contains(RoundPath.TopTwoRightLeft))
                                    {
                                        pattern = PathPattern.StraightVertical;
                                    }
                                }
                                break;
                            case 2:
                                //上マスに歩き２つ
                                if (slants.Contains(RoundPath.TopLeft) && slants.Contains(RoundPath.TopRight))
                                {
                                    pattern = PathPattern.WalkUp;
                                    if (twoSlants.Contains(RoundPath.BottomTwoCenter) && twoSlants.Contains(RoundPath.BottomTwoLeftRight))
                                    {
                                        pattern = PathPattern.StraightVertical;
                                    }
                                }
                                //下マスに歩き２つ
                                else if (slants.Contains(RoundPath.BottomLeft) && slants.Contains(RoundPath.BottomRight))
                                {
                                    pattern = PathPattern.WalkDown;
                                    if (twoSlants.Contains(RoundPath.TopTwoCenter) && twoSlants.Contains(RoundPath.TopTwoRightLeft))
                                    {
                                        pattern = PathPattern.StraightVertical;
                                    }
                                }
                                //上下とも斜めが二つ
                                else if (
                                    (slants.Contains(RoundPath.TopLeft) && slants.Contains(RoundPath.BottomRight)) ||
                                    (slants.Contains(RoundPath.TopRight) && slants.Contains(RoundPath.BottomLeft)) ||
                                    (slants.Contains(RoundPath.TopLeft) && slants.Contains(RoundPath.BottomLeft)) ||
                                    (slants.Contains(RoundPath.TopRight) && slants.Contains(RoundPath.BottomRight))
                                    )
                                {
                                    pattern = PathPattern.StraightVertical;
                                }
                                break;
                            // With three distinct diagonals, one of the four is always absent, so
                            // this test holds and the result is StraightVertical.
                            case 3:
                                //歩き３つの時は歩かないマスがあるかみて判定する
                                if (!slants.Contains(RoundPath.TopLeft) ||
                                    !slants.Contains(RoundPath.TopRight) ||
                                    !slants.Contains(RoundPath.BottomLeft) ||
                                    !slants.Contains(RoundPath.BottomRight)
                                    )
                                {
                                    pattern = PathPattern.StraightVertical;
                                }
                                break;
                            case 4:
                                //歩き４つは縦直線
                                pattern = PathPattern.StraightVertical;
                                break;
                        }
                    }
                    //左右が繋がっている場合の横直線
                    else if (neighbors.Contains(RoundPath.MiddleLeft) && neighbors.Contains(RoundPath.MiddleRight))
                    {
                        // Mirrors the vertical branch: a diagonal on the right gives WalkRight
                        // unless MiddleTwoLeft and MiddleTwoLeftUpDown are both set, and a
                        // diagonal on the left gives WalkLeft unless MiddleTwoRight and
                        // MiddleTwoRightUpDown are both set.
                        switch (slants.Count)
                        {
                            case 0:
                                pattern = PathPattern.StraightHorizontal;
                                break;
                            case 1:
                                if (slants.Contains(RoundPath.TopRight) || slants.Contains(RoundPath.BottomRight))
                                {
                                    pattern = PathPattern.WalkRight;
                                    if (twoSlants.Contains(RoundPath.MiddleTwoLeft) && twoSlants.Contains(RoundPath.MiddleTwoLeftUpDown))
                                    {
                                        pattern = PathPattern.StraightHorizontal;
                                    }
                                }
                                else if (slants.Contains(RoundPath.TopLeft) || slants.Contains(RoundPath.BottomLeft))
                                {
                                    pattern = PathPattern.WalkLeft;
                                    if (twoSlants.Contains(RoundPath.MiddleTwoRight) && twoSlants.Contains(RoundPath.MiddleTwoRightUpDown))
                                    {
                                        pattern = PathPattern.StraightHorizontal;
                                    }
                                }
                                break;
                            case 2:
                                if (slants.Contains(RoundPath.TopRight) && slants.Contains(RoundPath.BottomRight))
                                {
                                    pattern = PathPattern.WalkRight;
                                    if (twoSlants.Contains(RoundPath.MiddleTwoLeft) && twoSlants.Contains(RoundPath.MiddleTwoLeftUpDown))
                                    {
                                        pattern = PathPattern.StraightHorizontal;
                                    }
                                }
                                else if (slants.Contains(RoundPath.TopLeft) && slants.Contains(RoundPath.BottomLeft))
                                {
                                    pattern = PathPattern.WalkLeft;
                                    if (twoSlants.Contains(RoundPath.MiddleTwoRight) && twoSlants.Contains(RoundPath.MiddleTwoRightUpDown))
                                    {
                                        pattern = PathPattern.StraightHorizontal;
                                    }
                                }
                                else if (
                                        (slants.Contains(RoundPath.TopRight) && slants.Contains(RoundPath.BottomLeft)) ||
                                        (slants.Contains(RoundPath.TopLeft) && slants.Contains(RoundPath.BottomRight)) ||
                                        (slants.Contains(RoundPath.TopLeft) && slants.Contains(RoundPath.TopRight)) ||
                                        (slants.Contains(RoundPath.BottomLeft) && slants.Contains(RoundPath.BottomRight))
                                    )
                                {
                                    pattern = PathPattern.StraightHorizontal;
                                }
                                break;
                            case 3:
                                //歩き３つの時は歩かないマスがあるかみて判定する
                                if (!slants.Contains(RoundPath.TopLeft) ||
                                    !slants.Contains(RoundPath.TopRight) ||
                                    !slants.Contains(RoundPath.BottomLeft) ||
                                    !slants.Contains(RoundPath.BottomRight)
                                    )
                                {
                                    pattern = PathPattern.StraightHorizontal;
                                }
                                break;
                            case 4:
                                //歩き４つは横直線
                                pattern = PathPattern.StraightHorizontal;
                                break;
                        }
                    }
                    //上方向と左方向につながっている場合のL字
                    else if (neighbors.Contains(RoundPath.TopCenter) && neighbors.Contains(RoundPath.MiddleLeft))
                    {
                        // Diagonals and distance-two flags play no part in L, T, dead-end or cross
                        // shapes.
                        pattern = PathPattern.LUpLeft;
                    }
                    //上方向と右方向につながっている場合のL字
                    else if (neighbors.Contains(RoundPath.TopCenter) && neighbors.Contains(RoundPath.MiddleRight))
                    {
                        pattern = PathPattern.LUpRight;
                    }
                    //下方向と左方向につながっている場合のL字
                    else if (neighbors.Contains(RoundPath.BottomCenter) && neighbors.Contains(RoundPath.MiddleLeft))
                    {
                        pattern = PathPattern.LDownLeft;
                    }
                    //下方向と右方向につながっている場合のL字
                    else if (neighbors.Contains(RoundPath.BottomCenter) && neighbors.Contains(RoundPath.MiddleRight))
                    {
                        pattern = PathPattern.LDownRight;
                    }
                    break;
                // The T shape is picked by the one missing orthogonal neighbour; for example, a
                // missing BottomCenter gives TUp and a missing MiddleRight gives TLeft.
                case 3:
                    if (!neighbors.Contains(RoundPath.BottomCenter))
                    {
                        pattern = PathPattern.TUp;
                    }
                    else if (!neighbors.Contains(RoundPath.MiddleRight))
                    {
                        pattern = PathPattern.TLeft;
                    }
                    else if (!neighbors.Contains(RoundPath.MiddleLeft))
                    {
                        pattern = PathPattern.TRight;
                    }
                    else if (!neighbors.Contains(RoundPath.TopCenter))
                    {
                        pattern = PathPattern.TDown;
                    }
                    break;
                case 4:
                    pattern = PathPattern.Cross;
                    break;
            }
            return pattern;
        }

        /// <summary>
        /// パスパターンが占めるマスの数を求める
        /// </summary>
        /// <param name="pattern"></param>
        public static int GetCellSize(PathPattern pattern)
        {
            // Counts the grid cells a pattern stands for: 1 for single-cell shapes and the two Set
            // patterns, 2 for the 2x1 and 1x2 shapes, and 4 for the 2x2 shapes.
            switch (pattern)
            {
                case PathPattern.None:
                    return 0;
                case PathPattern.StraightVertical:
                case PathPattern.StraightHorizontal:
                case PathPattern.Cross:
                case PathPattern.WalkDown:
                case PathPattern.WalkUp:
                case PathPattern.WalkRight:
                case PathPattern.WalkLeft:
                case PathPattern.LUpLeft:
                case PathPattern.LUpRight:
                case PathPattern.LDownLeft:
                case PathPattern.LDownRight:
                case PathPattern.TUp:
                case PathPattern.TDown:
                case PathPattern.TRight:
                case PathPattern.TLeft:
                case PathPattern.DeadUp:
                case PathPattern.DeadDown:
                case PathPattern.DeadLeft:
                case PathPattern.DeadRight:
                case PathPattern.Set2x1Vertical:
                case PathPattern.Set1x2Horizontal:
                    return 1;
                case PathPattern.Cross2x1:
                case PathPattern.Cross1x2:
                case PathPattern.T1x2Up:
                case PathPattern.T1x2Down:
                case PathPattern.T2x1Left:
                case PathPattern.T2x1Right:
                case PathPattern.I1x2WalkDown:
                case PathPattern.I1x2WalkUp:
                case PathPattern.I2x1WalkRight:
                case PathPattern.I2x1WalkLeft:
                    return 2;
                case PathPattern.Cross2x2:
                case PathPattern.L2x2UpLeft:
                case PathPattern.L2x2UpRight:
                case PathPattern.L2x2DownLeft:
                case PathPattern.L2x2DownRight:
                case PathPattern.T2x2Up:
                case PathPattern.T2x2Down:
                case PathPattern.T2x2Left:
                case PathPattern.T2x2Right:
                    return 4;
            }
            // Patterns not listed, such as ClosedSpace and the SignalLook values, fall through to
            // 0.
            return 0;
        }

        /// <summary>
        /// A cell counts as a path only when it holds an object whose type is 1; empty cells return
        /// false.
        /// </summary>
        public static bool IsPath(int x, int y)
        {
            DrawnObject drawnObject = map[x, y];
            if (drawnObject != null && drawnObject.type == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A non-path cell returns None. No table contains None, so IsMatchPatternTable rejects any
        /// block that has an empty cell.
        /// </summary>
        public static PathPattern GetPathPattern(int x, int y)
        {
            DrawnObject drawnObject = map[x, y];
            if (drawnObject != null && drawnObject.type == 1)
            {
                DrawnPath d = drawnObject as DrawnPath;
                return d.PathPattern;
            }
            return PathPattern.None;
        }

        /// <summary>
        /// Prefers the group pattern when the cell belongs to a linked group, so a member of a
        /// Cross2x2 block reports Cross2x2 instead of its own Cross.
        /// </summary>
        public static PathPattern GetPatternWithMultiLane(int x, int y)
        {
            DrawnObject drawnObject = map[x, y];
            if (drawnObject != null && drawnObject.type == 1)
            {
                DrawnPath d = drawnObject as DrawnPath;
                if (d.MultiLine.Pattern != PathPattern.None)
                {
                    return d.MultiLine.Pattern;
                }
                else
                {
                    return d.PathPattern;
                }
            }
            return PathPattern.None;
        }

        /// <summary>
        /// 渡された位置からグリッドマップを参照して周囲のパスの配置を確認していく
        /// </summary>
        /// <param name="p"></param>
        public static void CheckRoundPath(GridPoint p, List<RoundPath> result)
        {
            //上
            //左上
            if (IsPath(p.x - 1, p.y - 1))
            {
                // Flags are appended in a fixed order and result is never cleared here, so reusing
                // a list without clearing it adds duplicate flags, which GetPattern may then read
                // as Cross.
                result.Add(RoundPath.TopLeft);
            }
            //中央
            if (IsPath(p.x, p.y - 1))
            {
                result.Add(RoundPath.TopCenter);
            }
            //右上
            if (IsPath(p.x + 1, p.y - 1))
            {
                result.Add(RoundPath.TopRight);
            }
            //横
            //左
            if (IsPath(p.x - 1, p.y))
            {
                result.Add(RoundPath.MiddleLeft);
            }
            //右
            if (IsPath(p.x + 1, p.y))
            {
                result.Add(RoundPath.MiddleRight);
            }
            //下
            //左下
            if (IsPath(p.x - 1, p.y + 1))
            {
                result.Add(RoundPath.BottomLeft);
            }
            //中央
            if (IsPath(p.x, p.y + 1))
            {
                result.Add(RoundPath.BottomCenter);
            }
            //右下
            if (IsPath(p.x + 1, p.y + 1))
            {
                result.Add(RoundPath.BottomRight);
            }
        }

        /// <summary>
        /// Looks two cells away: straight out along each axis, plus the two cells beside each of
        /// those points, which are merged into one UpDown or RightLeft flag.
        /// </summary>
        public static void CheckRoundTwoPath(GridPoint p, List<RoundPath> result)
        {
            //カカト部分
            if (IsPath(p.x - 2, p.y - 1) || IsPath(p.x - 2, p.y + 1))
            {
                // Set when either (x-2, y-1) or (x-2, y+1) is a path; the other three merged flags
                // follow the same rule on their own side.
                result.Add(RoundPath.MiddleTwoLeftUpDown);
            }
            if ((IsPath(p.x + 2, p.y - 1) || IsPath(p.x + 2, p.y + 1)))
            {
                result.Add(RoundPath.MiddleTwoRightUpDown);
            }
            if ((IsPath(p.x - 1, p.y - 2) || IsPath(p.x + 1, p.y - 2)))
            {
                result.Add(RoundPath.TopTwoRightLeft);
            }
            if ((IsPath(p.x - 1, p.y + 2) || IsPath(p.x + 1, p.y + 2)))
            {
                result.Add(RoundPath.BottomTwoLeftRight);
            }

            //横
            //左
            if (IsPath(p.x - 2, p.y))
            {
                result.Add(RoundPath.MiddleTwoLeft);
            }
            //右
            if (IsPath(p.x + 2, p.y))
            {
                result.Add(RoundPath.MiddleTwoRight);
            }

            //上
            if (IsPath(p.x, p.y - 2))
            {
                result.Add(RoundPath.TopTwoCenter);
            }
            //下
            if (IsPath(p.x, p.y + 2))
            {
                result.Add(RoundPath.BottomTwoCenter);
            }
        }

        /// <summary>
        /// pにあるPathが、2x2などの複合パターンに当てはまらないかチェックし通知する
        /// 通知時は、指定したパターンが優先される
        /// return
        /// 複合パターンに当てはまった場合はリンクリスト
        /// 当てはまらなかった場合はリンクを解除したパスのリスト(リンクが無ければnull)
        /// </summary>
        /// <param name="p"></param>
        public static List<DrawnPath> CheckMultiLanePattern(DrawnPath p)
        {
            // Needs SetMap to have run, because matchTables is built there. If p's pattern appears
            // in no table, infos stays null and the cell goes straight to unlinking.
            List<MatchPatternTableInfo> infos;
            matchTables.TryGetValue(p.PathPattern, out infos);
            if (infos != null)
            {
                foreach (var item in infos)
                {
                    // Example: p at (10, 6) with LUpLeft fills the bottom-right slot of L2x2UpLeft
                    // (baseX 1, baseY 1). The block then starts at (9, 5), and the check needs
                    // Cross at (9, 5), TLeft at (10, 5), TUp at (9, 6) and LUpLeft at (10, 6).
                    int startX = p.x - item.baseX;
                    int startY = p.y - item.baseY;

                    //検索対象のパターンが全て検出できたか返す
                    if (IsMatchPatternTable(item.table.matchingPattern, startX, startY))
                    {
                        // The two Set patterns need their own linker, which gives the two cells
                        // different patterns; every other table gives all its cells the same
                        // result pattern.
                        if (item.table.ResultPattern == PathPattern.Set2x1Vertical ||
                            item.table.ResultPattern == PathPattern.Set1x2Horizontal)
                        {
                            LinkDrawPathStraight(startX, startY, item.table.ResultPattern);
                        }
                        else
                        {
                            LinkDrawnPath(item.table, startX, startY);
                        }
                        // p is one of the cells just linked, so its LinkList is now the new group
                        // list.
                        return p.MultiLine.LinkList;
                    }
                }
            }

            // When nothing matches, p's old group is dissolved; the result is the former members,
            // or null if p had no group.
            return UnlinkDrawnPath(p);
        }

        /// <summary>
        /// bx, byを起点にしたパスの配置がパターンテーブルに一致するか判定する
        /// </summary>
        /// <param name="table"></param>
        /// <param name="bx"></param>
        /// <param name="by"></param>
        static bool IsMatchPatternTable(PathPattern[,] table, int bx, int by)
        {
            // Returns false at the first cell whose own pattern differs from the table; group
            // patterns are not consulted.
            int y = table.GetLength(0);
            int x = table.GetLength(1);
            for (int i = 0; i < y; i++)
            {
                for (int j = 0; j < x; j++)
                {
                    PathPattern p = GetPathPattern(bx + j, by + i);
                    if (p != table[i, j])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// bx, byの位置と1を足した位置のパスで横向きか縦向きの２マスリンクを作る
        /// </summary>
        /// <param name="bx"></param>
        /// <param name="by"></param>
        static void LinkDrawPathStraight(int bx, int by, PathPattern pattern)
        {
            // The two cells get crossed patterns. For Set1x2Horizontal, (bx, by) gets
            // StraightHorizontal and the cell below it gets Set1x2Horizontal. For Set2x1Vertical,
            // (bx, by) gets StraightVertical and the cell to its right gets Set2x1Vertical. Both
            // cells are marked IsHead.
            DrawnPath head, linked;
            PathPattern headPattern, linkedPattern;
            if (pattern == PathPattern.Set1x2Horizontal)
            {
                head = map[bx, by] as DrawnPath;
                linkedPattern = PathPattern.StraightHorizontal;
                linked = map[bx, by + 1] as DrawnPath;
                headPattern = PathPattern.Set1x2Horizontal;

            }
            else
            {
                head = map[bx, by] as DrawnPath;
                linkedPattern = PathPattern.StraightVertical;
                linked = map[bx + 1, by] as DrawnPath;
                headPattern = PathPattern.Set2x1Vertical;
            }
            List<DrawnPath> list = new List<DrawnPath>();
            // A cell's previous group is dissolved only when its current group pattern differs
            // from the one about to be written.
            if (head.MultiLine.Pattern != linkedPattern)
            {
                UnlinkDrawnPath(head);
            }
            head.MultiLine.Pattern = linkedPattern;
            head.MultiLine.NoCheckMulti = false;
            head.MultiLine.IsHead = true;
            head.MultiLine.LinkList = list;
            if (linked.MultiLine.Pattern != headPattern)
            {
                UnlinkDrawnPath(linked);
            }
            linked.MultiLine.Pattern = headPattern;
            linked.MultiLine.NoCheckMulti = false;
            linked.MultiLine.IsHead = true;
            linked.MultiLine.LinkList = list;
            // The cell holding the Set pattern is added first, so list[0] is that cell;
            // CheckMultiLaneWalk and IsMultiLaneCrossWalkAround rely on this to find the
            // orientation.
            list.Add(linked);
            list.Add(head);
        }

        /// <summary>
        /// 設定されたパターンで対象のパスをリンクリストで連携させる
        /// </summary>
        /// <param name="table"></param>
        /// <param name="bx"></param>
        /// <param name="by"></param>
        static void LinkDrawnPath(MatchPatternTable table, int bx, int by)
        {
            // Every matched cell gets the table's result pattern and one shared list. A cell that
            // already belongs to a group with a different pattern has that whole group dissolved
            // first.
            List<DrawnPath> list = new List<DrawnPath>();
            int y = table.matchingPattern.GetLength(0) - 1;
            int x = table.matchingPattern.GetLength(1) - 1;

            // Walking from the bottom-right cell backwards makes that corner the first list entry
            // and the only cell with IsHead set.
            for (int i = y; i >= 0; i--)
            {
                for (int j = x; j >= 0; j--)
                {
                    DrawnPath path = map[bx + j, by + i] as DrawnPath;
                    // Tiles already holding this result leave their old list without unlinking it;
                    // others drop their old group first.
                    if (path.MultiLine.Pattern != table.ResultPattern)
                    {
                        UnlinkDrawnPath(path);
                    }
                    else
                    {
                        path.MultiLine.LinkList.Remove(path);
                    }
                    list.Add(path);
                    path.MultiLine.Pattern = table.ResultPattern;
                    path.MultiLine.LinkList = list;
                    path.MultiLine.NoCheckMulti = false;
                    if (j == x && i == y)
                    {
                        path.MultiLine.IsHead = true;
                    }
                    else
                    {
                        path.MultiLine.IsHead = false;
                    }
                }
            }
        }

        /// <summary>
        /// Resets every member of p's group to no pattern, no head flag and an empty list.
        /// NoCheckMulti is left untouched, and DisableRoundPath clears it afterwards.
        /// </summary>
        static List<DrawnPath> UnlinkDrawnPath(DrawnPath p)
        {
            if (p.MultiLine.LinkList.Count <= 0)
            {
                return null;
            }
            // The members share one list object, so clearing it inside a loop over that same list
            // would throw for modifying a collection during enumeration; iterating over a copy
            // avoids that and also gives the caller the former members.
            List<DrawnPath> copyList = new List<DrawnPath>(p.MultiLine.LinkList);
            foreach (var item in copyList)
            {
                item.MultiLine.IsHead = false;
                item.MultiLine.LinkList.Clear();
                item.MultiLine.Pattern = PathPattern.None;
            }
            return copyList;
        }

        /// <summary>
        /// ２つ以上の横向きや２つ以上の縦向きのレーンと交点がある場合はウォーク不可
        /// </summary>
        /// <param name="drawnPath"></param>
        public static void CheckMultiLaneWalk(DrawnPath drawnPath)
        {
            // Acts only on two-cell Set groups, which it finds through the pattern of list[0]. A
            // walk pattern is written only when exactly one side of the pair touches a crossing
            // lane and the cell two steps out on the opposite side does not.
            List<DrawnPath> list = drawnPath.MultiLine.LinkList;
            if (list.Count == 0)
            {
                return;
            }
            PathPattern walkPattern = PathPattern.None;

            // For Set1x2Horizontal the two cells are stacked vertically, so the crossings to check
            // lie in the columns to the left and right.
            if (list[0].MultiLine.Pattern == PathPattern.Set1x2Horizontal)
            {
                bool left = IsMultiLaneCrossWalkAround(list, -1, 0);
                bool right = IsMultiLaneCrossWalkAround(list, 1, 0);
                // Example: a crossing at x - 1 and none at x + 1 or x + 2 gives I2x1WalkLeft.
                if (left && !right)
                {
                    if (!IsMultiLaneCrossWalkAround(list, 2, 0))
                    {
                        walkPattern = PathPattern.I2x1WalkLeft;
                    }
                }
                else if (!left && right)
                {
                    if (!IsMultiLaneCrossWalkAround(list, -2, 0))
                    {
                        walkPattern = PathPattern.I2x1WalkRight;
                    }
                }
            }
            else if (list[0].MultiLine.Pattern == PathPattern.Set2x1Vertical)
            {
                bool up = IsMultiLaneCrossWalkAround(list, 0, -1);
                bool down = IsMultiLaneCrossWalkAround(list, 0, 1);
                // For Set2x1Vertical the two cells sit side by side, so the checks look at the
                // rows above and below.
                if (down && !up)
                {
                    if (!IsMultiLaneCrossWalkAround(list, 0, -2))
                    {
                        walkPattern = PathPattern.I1x2WalkDown;
                    }
                }
                else if (!down && up)
                {
                    if (!IsMultiLaneCrossWalkAround(list, 0, 2))
                    {
                        walkPattern = PathPattern.I1x2WalkUp;
                    }
                }
            }
            if (walkPattern == PathPattern.None)
            {
                return;
            }
            //ウォーク可能ならパターンを書き換える
            bool writePattern = true;
            // Every member of the group takes the walk pattern, and only the first one in list
            // order keeps IsHead.
            foreach (var item in drawnPath.MultiLine.LinkList)
            {
                item.MultiLine.IsHead = writePattern;
                item.MultiLine.NoCheckWalk = false;
                item.MultiLine.Pattern = walkPattern;
                writePattern = false;
            }
        }

        /// <summary>
        /// Tests whether the row or column offset by (stepX, stepY) from the pair holds a lane that
        /// crosses it. First the cell offset from list[0] is checked for any multi-cell crossing, T
        /// or L group pattern. Then, for each member, the offset cell is checked for a single-cell
        /// shape that opens toward the pair: TRight, TLeft or Cross for horizontal sets, and TUp,
        /// TDown or Cross for vertical sets.
        /// </summary>
        static bool IsMultiLaneCrossWalkAround(List<DrawnPath> linkList, int stepX, int stepY)
        {
            DrawnPath focType = linkList[0];
            PathPattern createPattern = GetPatternWithMultiLane(focType.x + stepX, focType.y + stepY);
            switch (createPattern)
            {
                case PathPattern.Cross2x1:
                case PathPattern.Cross1x2:
                case PathPattern.T1x2Up:
                case PathPattern.T1x2Down:
                case PathPattern.T2x1Left:
                case PathPattern.T2x1Right:
                case PathPattern.Cross2x2:
                case PathPattern.L2x2UpLeft:
                case PathPattern.L2x2UpRight:
                case PathPattern.L2x2DownLeft:
                case PathPattern.L2x2DownRight:
                case PathPattern.T2x2Up:
                case PathPattern.T2x2Down:
                case PathPattern.T2x2Left:
                case PathPattern.T2x2Right:
                    return true;
                default:
                    bool horizontal = linkList[0].MultiLine.Pattern == PathPattern.Set1x2Horizontal;

                    //周りにクロスパターンが2つ以上あるかどうか
                    int crossCounter = 0;
                    foreach (var item in linkList)
                    {
                        createPattern = GetPatternWithMultiLane(item.x + stepX, item.y + stepY);
                        if (horizontal)
                        {
                            switch (createPattern)
                            {
                                case PathPattern.TRight:
                                case PathPattern.TLeft:
                                case PathPattern.Cross:
                                    return true;
                            }
                        }
                        else
                        {
                            switch (createPattern)
                            {
                                case PathPattern.TUp:
                                case PathPattern.TDown:
                                case PathPattern.Cross:
                                    return true;
                            }
                        }
                        if (createPattern == PathPattern.Cross)
                        {
                            crossCounter++;
                        }
                    }
                    if (crossCounter == 2)
                    {
                        return true;
                    }
                    return false;
            }
        }

        /// <summary>
        /// Passes the work to the shared checker, which keeps its scan arrays between calls.
        /// </summary>
        public static void DisableRoundPath(GridPoint p)
        {
            if (heavyLaneChecker == null)
            {
                heavyLaneChecker = new HeavyLaneChecker();
            }
            heavyLaneChecker.DisableRoundPath(p);
        }

        /// <summary>
        /// The map is dropped, but matchTables is kept, so a later SetMap reuses the existing
        /// index.
        /// </summary>
        public static void Dispose()
        {
            SpritePropertyTable.Clear();
            SpritePropertyTable = null;
            map = null;
        }

        /// <summary>
        /// Works on a 5x5 window centred on a grid point. Window index k maps to grid coordinate
        /// centre + k - ArrayOffset, so index 2 is the centre row or column.
        /// </summary>
        class HeavyLaneChecker
        {
            const int ArrayOffset = 2;
            const int NG = -3;
            /// <summary>
            /// Per window row, minScanX and maxScanX hold the path run found by CheckHorizon, and
            /// minFocusX and maxFocusX hold the columns to unlink. Entries are written only for
            /// rows scanned or focused in the current call, and only those rows are read.
            /// </summary>
            int[] minScanX = new int[5];
            int[] maxScanX = new int[5];
            int[] minFocusX = new int[5];
            int[] maxFocusX = new int[5];

            public HeavyLaneChecker()
            {
            }

            /// <summary>
            /// 渡された座標を中心に横5縦5のエリアを精査する
            /// 重複したパスを判別し、当該パスのリンクを解除してNoCheckMultiをFalseにする
            /// </summary>
            public void DisableRoundPath(GridPoint p)
            {
                // Nothing happens unless the centre row has a run of at least three path cells
                // through the centre, searched across the whole window width.
                if (!CheckHorizon(p, 0, 2, 4))
                {
                    return;
                }

                //精査開始Y値、終了Y値
                int minY = 2;
                int maxY = 2;

                //上下方向認識
                if (CheckHorizon(p, minScanX[ArrayOffset], 1, maxScanX[ArrayOffset]))
                {
                    // Row 0 is scanned only when row 1 qualifies, and only within row 1's run, so
                    // each outer row's run lies inside the run of the row nearer the centre.
                    if (CheckHorizon(p, minScanX[ArrayOffset - 1], 0, maxScanX[ArrayOffset - 1]))
                    {
                        minY = 0;
                    }
                    else
                    {
                        minY = 1;
                    }
                }
                // Rows 3 and 4 are handled the same way below the centre.
                if (CheckHorizon(p, minScanX[ArrayOffset], 3, maxScanX[ArrayOffset]))
                {
                    if (CheckHorizon(p, minScanX[ArrayOffset + 1], 4, maxScanX[ArrayOffset + 1]))
                    {
                        maxY = 4;
                    }
                    else
                    {
                        maxY = 3;
                    }
                }

                //左右方向の認識、minY、maxYに２以上の差があれば認識する
                if (maxY - minY < 2)
                {
                    return;
                }

                //初期化
                for (int i = minY; i <= maxY; i++)
                {
                    // Focus starts at the centre column alone, so the centre cell of every row
                    // from minY to maxY is unlinked even when no three-row band qualifies.
                    minFocusX[i] = ArrayOffset;
                    maxFocusX[i] = ArrayOffset;
                }

                // Tries each band of three consecutive rows that starts at or above the centre and
                // fits between minY and maxY. The columns common to all three runs widen the focus
                // of those rows when the overlap spans at least three cells.
                for (int i = minY; i < ArrayOffset + 1; i++)
                {
                    if (i + ArrayOffset > maxY)
                    {
                        break;
                    }
                    int min = 0;//最大の最小
                    int max = 4;//最小の最大
                    for (int j = 0; j < ArrayOffset + 1; j++)
                    {
                        min = Math.Max(min, minScanX[i + j]);
                        max = Math.Min(max, maxScanX[i + j]);
                    }
                    // Example: a lone 3x3 block of paths around p gives runs [1, 3] in rows 1 to
                    // 3. The band starting at row 1 then has min 1 and max 3, a width of 2, so all
                    // three rows get focus [1, 3] and nine cells are unlinked.
                    if (max - min < ArrayOffset)
                    {
                        continue;
                    }
                    for (int j = 0; j < ArrayOffset + 1; j++)
                    {
                        minFocusX[i + j] = Math.Min(min, minFocusX[i + j]);
                        maxFocusX[i + j] = Math.Max(max, maxFocusX[i + j]);
                    }
                }
                for (int i = minY; i <= maxY; i++)
                {
                    for (int j = minFocusX[i]; j <= maxFocusX[i]; j++)
                    {
                        // Converts window indices back to grid cells; ArrayOffset and 2 have the
                        // same value here.
                        DrawnPath focPath = map[p.x + j - 2, p.y + i - ArrayOffset] as DrawnPath;
                        if (focPath != null)
                        {
                            RoundPathJudger.UnlinkDrawnPath(focPath);
                            focPath.MultiLine.NoCheckMulti = false;
                        }
                    }
                }
            }

            /// <summary>
            /// currentYの列を中心から左右にスキャンし、連続したパスが3マス以上あれば
            /// その範囲を記録してTrueを返す
            /// </summary>
            bool CheckHorizon(GridPoint p, int minX, int currentY, int maxX)
            {
                // The scan starts only if the centre cell of this row is a path, then moves
                // outward through columns 1 to minX and 3 to maxX. The bounds passed in limit it
                // to the run of the row closer to the centre.
                if (IsPath(p.x, p.y - ArrayOffset + currentY))
                {
                    for (int i = 1; i >= minX; i--)
                    {
                        if (!IsPath(p.x + i - ArrayOffset, p.y - ArrayOffset + currentY))
                        {
                            // The first gap on the left sets the run's left edge just inside it;
                            // with no gap, minX keeps the bound it was given.
                            minX = i + 1;
                            break;
                        }
                    }
                    for (int i = ArrayOffset + 1; i <= maxX; i++)
                    {
                        if (!IsPath(p.x + i - ArrayOffset, p.y - ArrayOffset + currentY))
                        {
                            maxX = i - 1;
                            break;
                        }
                    }
                    // A run of three or more columns, meaning an index difference of at least 2,
                    // is recorded for this row; shorter runs record nothing and return false.
                    if (maxX - minX >= ArrayOffset)
                    {
                        minScanX[currentY] = minX;
                        maxScanX[currentY] = maxX;
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
