/*
 * Plans a car's path on a grid road map as a list of steps, each giving how many cells to drive
 * forward before an action. Create walks the map from a start cell, trying a turn to the near
 * side, then straight, then the far side, then a U-turn. On four-lane straights it randomly
 * inserts lane changes. CarManager.IsLeftLane mirrors which side counts as near, and
 * CarManager.Instance.OddsLaneChange sets the lane-change chance. The static helpers rotate
 * directions and step grid coordinates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix.Moving
{
    public class CarRoute
    {
        /// <summary>
        /// Cells driven in the current direction before Action is performed.
        /// </summary>
        public int Forward;
        public CarAction Action;

        public CarRoute(int forward, CarAction action)
        {
            this.Forward = forward;
            this.Action = action;
        }

        #region  static method
        /// <summary>
        /// Generates steps until at least count exist. A turn followed by a forced return to the
        /// first lane adds two steps in one pass, so the result can hold count + 1. prevRoute, when
        /// given, must be non-empty, because its last action is read.
        /// </summary>
        public static List<CarRoute> Create(RouteMap map, int startX, int startY, Direction direction, int count, bool is2ndLane, List<CarRoute> prevRoute, bool isFirst)
        {
            int gx = startX;
            int gy = startY;
            Direction dir = direction;
            List<CarRoute> routes = new List<CarRoute>();
            int forward = 0;
            // A continuing route first moves one cell off the start, and that cell counts toward
            // the first step's forward.
            if (!isFirst)
            {
                GoForward(ref gx, ref gy, dir);
                forward = 1;
            }
            bool LaneChanged = false;
            // If the previous route ended with a lane change, another lane change is blocked until
            // the next turn.
            if (prevRoute != null)
            {
                CarAction prevAction = prevRoute[prevRoute.Count - 1].Action;
                if (prevAction == CarAction.Change1stLane || prevAction == CarAction.Change2ndLane)
                {
                    LaneChanged = true;
                }
            }
            // With IsLeftLane the near-side turn is Left; otherwise the sides swap, so the same
            // search order serves either driving side.
            Direction turnLeft = (CarManager.IsLeftLane) ? Direction.Left : Direction.Right;
            Direction turnRight = (CarManager.IsLeftLane) ? Direction.Right : Direction.Left;
            CarAction actionToLeft = (CarManager.IsLeftLane) ? CarAction.TurnLeft : CarAction.TurnRight;
            CarAction actionToRight = (CarManager.IsLeftLane) ? CarAction.TurnRight : CarAction.TurnLeft;
            while (routes.Count < count)
            {
                // Near-side turn: record the cells driven so far, enter the new direction by one
                // cell and clear the lane-change block. Arriving on road that is not four-lane
                // while in the second lane adds a Change1stLane step with forward 0.
                if (map.isPassableNext(gx, gy, Turn(dir, turnLeft)))
                {
                    dir = Turn(dir, turnLeft);
                    routes.Add(new CarRoute(forward, actionToLeft));
                    GoForward(ref gx, ref gy, dir);
                    forward = 1;
                    LaneChanged = false;
                    bool is4Lane = map.is4Lane(gx, gy);
                    if (!is4Lane && is2ndLane)
                    {   
                        is2ndLane = false;
                        routes.Add(new CarRoute(0, CarAction.Change1stLane));                        
                    }
                }
                //Straight?
                else if (map.isPassableNext(gx, gy, Turn(dir, Direction.Up)))
                {
                    // Straight on: on a four-lane straight cell with no lane change since the last
                    // turn, changeLaneAtRandom may switch lanes. The change step records the cells
                    // driven so far, and forward restarts at 0.
                    bool laneChanged = false;
                    if (!laneChanged)
                    {
                        //4LaneStraight?
                        bool is4LaneStraight = map.is4LaneStraight(gx, gy);
                        if (is4LaneStraight)
                        {
                            if (is2ndLane)
                            {
                                if (!LaneChanged && changeLaneAtRandom())
                                {
                                    is2ndLane = false;
                                    routes.Add(new CarRoute(forward, CarAction.Change1stLane));
                                    forward = 0;
                                    LaneChanged = true;
                                    laneChanged = true;
                                }
                            }
                            else
                            {
                                if (!LaneChanged && changeLaneAtRandom())
                                {
                                    is2ndLane = true;
                                    routes.Add(new CarRoute(forward, CarAction.Change2ndLane));
                                    forward = 0;
                                    LaneChanged = true;
                                    laneChanged = true;
                                }
                            }
                        }
                    }

                    // Without a random change, leaving four-lane road while in the second lane
                    // forces a move back to the first lane.
                    if (!laneChanged)
                    {
                        bool is4Lane = map.is4Lane(gx, gy);
                        if (!is4Lane && is2ndLane)
                        {
                            //1st lane
                            is2ndLane = false;
                            routes.Add(new CarRoute(forward, CarAction.Change1stLane));
                            forward = 0;
                            LaneChanged = true;
                            laneChanged = true;
                        }
                    }
                    // Each straight cell adds one to forward, so a run of straight cells merges
                    // into the next step's count. Example: from a first start with IsLeftLane set,
                    // three straight cells and then a left turn give the step (3, TurnLeft).
                    GoForward(ref gx, ref gy, dir);
                    forward++;

                } 
                else  if (map.isPassableNext(gx, gy, Turn(dir, turnRight)))
                {
                    // Far-side turn, tried only when neither the near side nor straight ahead is
                    // passable; it uses the same bookkeeping as the near-side turn.
                    dir = Turn(dir, turnRight);
                    routes.Add(new CarRoute(forward, actionToRight));
                    GoForward(ref gx, ref gy, dir);
                    forward = 1;
                    LaneChanged = false;
                    bool is4Lane = map.is4Lane(gx, gy);
                    if (!is4Lane && is2ndLane)
                    {
                        is2ndLane = false;
                        routes.Add(new CarRoute(0, CarAction.Change1stLane));                        
                    }                                
                }
                else
                {
                    // Dead end: reverse direction and move one cell. A U-turn also re-enables lane
                    // changes.
                    dir = Turn(dir, Direction.Down);
                    routes.Add(new CarRoute(forward, CarAction.UTurn));
                    GoForward(ref gx, ref gy, dir);
                    forward = 1;
                    LaneChanged = false;
                }
            }
            if (CarManager.DebugLog)
            {
                foreach (CarRoute r in routes)
                {
                }
            }
            return routes;
        }

        /// <summary>
        /// Adds the two enum values modulo 4, so next acts as a relative turn applied to current.
        /// </summary>
        public static Direction Turn(Direction current, Direction next)
        {
            return (Direction)(((int)current + (int)next) % 4);
        }

        /// <summary>
        /// Lane changes and any action not listed keep the current direction.
        /// </summary>
        public static Direction Turn(Direction current, CarAction action)
        {
            Direction turn = Direction.Up;
            switch (action)
            {
                case CarAction.TurnLeft: turn = Direction.Left; break;
                case CarAction.TurnRight: turn = Direction.Right;break;
                case CarAction.UTurn: turn = Direction.Down; break;
                case CarAction.Change1stLane: turn = Direction.Up; break;
                case CarAction.Change2ndLane: turn = Direction.Up; break;
            }
            return Turn(current, turn);
        }

        /// <summary>
        /// Returns the target lane number for lane-change actions and 0 for all others.
        /// </summary>
        public static int LaneChangeNo(CarAction action)
        {
            switch (action)
            {
                case CarAction.Change1stLane: return 1;
                case CarAction.Change2ndLane: return 2;
                default: return 0;
            }
        }
        public static void GoForward(ref int x, ref int y, Direction direction)
        {
            GoForward(ref x, ref y, direction, 1);
        }
        /// <summary>
        /// y grows downward: Up decreases y and Down increases it. Any other direction leaves the
        /// coordinates unchanged.
        /// </summary>
        public static void GoForward(ref int x, ref int y, Direction direction, int step)
        {
            switch (direction)
            {
                case Direction.Up: y -= step; break;
                case Direction.Right: x += step; break;
                case Direction.Down: y += step; break;
                case Direction.Left: x -= step; break;
                default: break;
            }
        }

        /// <summary>
        /// Steps one cell opposite to direction, by way of a U-turn.
        /// </summary>
        public static void GoBack(ref int x, ref int y, Direction direction)
        {
            GoForward(ref x, ref y, Turn(direction, CarAction.UTurn), 1);
        }
        #endregion
        /// <summary>
        /// Random.value lies in [0, 1], so OddsLaneChange 0.3 gives about a 30% chance per eligible
        /// straight cell, and 0 never changes lane.
        /// </summary>
        private static bool changeLaneAtRandom()
        {
            float random = UnityEngine.Random.value;
            return random < CarManager.Instance.OddsLaneChange;
        }
    }
}
