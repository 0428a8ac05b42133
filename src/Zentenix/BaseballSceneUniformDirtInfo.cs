/*
 * Computes how dirty each player's uniform is at every at-bat scene of a game, from the slides
 * runners make. Per-player counters sit in a two-entry array, grouped twenty to a team.
 * SetupSceneUniformDirtInfo walks the innings in play order and keeps, for each team side, a stack
 * of team snapshots whose newest entry is the current state; each at-bat gets both sides' current
 * snapshots before that scene's slides are applied. SetupOffenseTeamUniformDirtInfo counts the
 * slides on a scratch snapshot, and a changed scratch is copied onto the stack, so scenes already
 * assigned keep the object they were given.
 */
namespace Zentenix
{
    using System.Collections.Generic;
    using Zentenix.Baseball;

    public class BaseballScenePlayerUniformDirtInfo
    {
        /// <summary>
        /// Index 0 counts head-first slides and index 1 counts feet-first slides, as
        /// SetupOffenseTeamUniformDirtInfo increments them.
        /// </summary>
        public int[] m_dirtCountList = new int[2];
        public BaseballScenePlayerUniformDirtInfo( )
        {
        }

        public static void copy( BaseballScenePlayerUniformDirtInfo dst, BaseballScenePlayerUniformDirtInfo src )
        {
            // Copies values, so dst keeps its own array.
            for ( int i = 0; i < 2; i++ )
            {
                dst.m_dirtCountList[ i ] = src.m_dirtCountList[ i ];
            }
        }
    }

    public class BaseballSceneTeamUniformDirtInfo
    {
        /// <summary>
        /// One entry per roster index, matching the twenty-slot roster.
        /// </summary>
        public BaseballScenePlayerUniformDirtInfo[ ] m_playerDirtInfoList = new BaseballScenePlayerUniformDirtInfo[20];
        public BaseballSceneTeamUniformDirtInfo( )
        {
            for(int i = 0; i < 20; i++ )
            {
                m_playerDirtInfoList[ i ] = new BaseballScenePlayerUniformDirtInfo( );
            }
        }

        public static void copy( BaseballSceneTeamUniformDirtInfo dst, BaseballSceneTeamUniformDirtInfo src )
        {
            for ( int i = 0; i < 20; i++ )
            {
                // Per-player value copy; the player objects in dst are reused, not replaced.
                BaseballScenePlayerUniformDirtInfo.copy( dst.m_playerDirtInfoList[ i ], src.m_playerDirtInfoList[ i ] );
            }
        }
    }
    public class BaseballSceneUniformDirtInfo
    {
        public BaseballSceneUniformDirtInfo( )
        {
            
        }

        public static void SetupSceneUniformDirtInfo( BaseballSceneData sceneData )
        {
            // Rebuilt from scratch on each call as two stacks indexed by TeamSide, replacing any
            // earlier result.
            sceneData.TeamUniformDirtInfoStack = new List<BaseballSceneTeamUniformDirtInfo>[2];
            List< BaseballSceneTeamUniformDirtInfo>[] uniformDirtInfoStack = sceneData.TeamUniformDirtInfoStack;
            // Refers to the same array as uniformDirtInfoStack.
            List< BaseballSceneTeamUniformDirtInfo>[] uniformDirtInfoStackList = sceneData.TeamUniformDirtInfoStack;
            uniformDirtInfoStack[0] = new List<BaseballSceneTeamUniformDirtInfo>();
            uniformDirtInfoStack[1] = new List<BaseballSceneTeamUniformDirtInfo>();

            BaseballSceneTeamUniformDirtInfo[ ] curTeamDirInfo = new BaseballSceneTeamUniformDirtInfo[2];
            for ( ConstBaseballCommon.TeamSide teamSide = ConstBaseballCommon.TeamSide.Visitor;teamSide < ConstBaseballCommon.TeamSide.Num; teamSide++ )
            {
                uniformDirtInfoStack[ (int)teamSide ].Add( new BaseballSceneTeamUniformDirtInfo( ) );
                // Each stack starts with one zeroed snapshot, which stays the current state until
                // a slide happens.
                curTeamDirInfo[ (int)teamSide ] = uniformDirtInfoStack[ (int)teamSide ][ 0 ];
            }
            BaseballSceneInningData matchSceneInningData = null;
            BaseballSceneAtBatData matchSceneAtBatData = null;
            // Scratch snapshot reused for every scene; it is reloaded from the offense's current
            // state before each one.
            BaseballSceneTeamUniformDirtInfo topSceneUniformDirtInfo = new BaseballSceneTeamUniformDirtInfo( );
            ConstBaseballCommon.Inning lastInning = sceneData.GetLastInningNo();
            for ( ConstBaseballCommon.Inning inningNo = ConstBaseballCommon.Inning.No1; inningNo <= lastInning; inningNo++ )
			{
				for ( ConstBaseballCommon.InningSide inningSide = ConstBaseballCommon.InningSide.Top; inningSide < (ConstBaseballCommon.InningSide)2; inningSide++ )
				{
                    // Top halves are batted by the visitors and bottom halves by the home team;
                    // only that side's dirt can change in the half.
                    ConstBaseballCommon.TeamSide teamSide = (inningSide == ConstBaseballCommon.InningSide.Top) ? ConstBaseballCommon.TeamSide.Visitor : ConstBaseballCommon.TeamSide.Home;
                    matchSceneInningData = sceneData.GetMatchSceneInningData(inningNo, inningSide);
                    if ( matchSceneInningData == null )
                    {
                        continue;
                    }
                    int sceneCount = matchSceneInningData.getSceneNum();
                    for ( int i = 0; i < sceneCount; i++ )
                    {
                        BaseballSceneTeamUniformDirtInfo.copy( topSceneUniformDirtInfo, curTeamDirInfo[ (int)teamSide ] );

                        matchSceneAtBatData = matchSceneInningData.getMatchSceneAtBatDataFromSceneNo( i );
                        for ( ConstBaseballCommon.TeamSide scbTeamSide = ConstBaseballCommon.TeamSide.Visitor; scbTeamSide < ConstBaseballCommon.TeamSide.Num; scbTeamSide++ )
                        {
                            // Both sides get their state from before this scene's slides; the
                            // objects are shared with other scenes until a new snapshot replaces
                            // the current one.
                            matchSceneAtBatData.TeamUniformDirtInfoList[ (int)scbTeamSide ] = curTeamDirInfo[ (int)scbTeamSide ];
                        }
                        // Only Batted and Pitbat scenes add dirt.
                        switch (matchSceneAtBatData.SceneType)
                        {
						case ConstBaseballScene.SceneType.Batted:
						case ConstBaseballScene.SceneType.Pitbat:
                            int imgIdx = SetupOffenseTeamUniformDirtInfo( ref topSceneUniformDirtInfo, matchSceneAtBatData, teamSide );
                            // Example: a visitor with roster index 3 slides head-first, so scratch
                            // entry 3 at index 0 rises from 0 to 1, imgIdx is 1, and a copy is
                            // pushed; the next visitor scene sees 1 while this one still sees 0.
                            if ( imgIdx > 0 )
                            {
                                BaseballSceneTeamUniformDirtInfo newTeamUniformDirtInfo = new BaseballSceneTeamUniformDirtInfo();
                                // Copied because the scratch object is overwritten at the next
                                // scene.
                                BaseballSceneTeamUniformDirtInfo.copy( newTeamUniformDirtInfo, topSceneUniformDirtInfo );
                                uniformDirtInfoStack[ (int)teamSide ].Add( newTeamUniformDirtInfo );
                                // Count - 1 is the entry just added, since both names refer to the
                                // same array.
                                curTeamDirInfo[ (int)teamSide ] = uniformDirtInfoStack[ (int)teamSide ][ uniformDirtInfoStackList[ (int)teamSide ].Count - 1 ];
                            }
                            break;
                        default:
                            break;
                        }


                    }
                    
                }
            }
        }

        private static int SetupOffenseTeamUniformDirtInfo( ref BaseballSceneTeamUniformDirtInfo offenseTeamUniformDirtInfo, BaseballSceneAtBatData atBatData, ConstBaseballCommon.TeamSide offenseTeamSide)
        {
            int checkDirtCount = 0;
            // Visits runner slots from BaseId.Home up to, but not including, value 3.
            for (ConstBaseballCommon.BaseId baseId = ConstBaseballCommon.BaseId.Home; baseId < (ConstBaseballCommon.BaseId)3; baseId++)
            {
                BaseballSceneRunnerActionInfoRawData runnerActionInfo = atBatData.runnerActionInfoList[ (int)baseId ];
                ConstBaseballCommon.RosterType createRosterType = runnerActionInfo.RosterType;
                ConstBaseballCommon.SlidingType slidingType = runnerActionInfo.SlidingType;
                switch (slidingType)
                {
                case ConstBaseballCommon.SlidingType.Foot:
                    // Each slide adds one to that runner's roster slot, so the same player sliding
                    // twice counts twice.
                    offenseTeamUniformDirtInfo.m_playerDirtInfoList[ (int)createRosterType ].m_dirtCountList[ 1 ]++;
                    checkDirtCount++;
                    break;
                case ConstBaseballCommon.SlidingType.Head:
                    offenseTeamUniformDirtInfo.m_playerDirtInfoList[ (int)createRosterType ].m_dirtCountList[ 0 ]++;
                    checkDirtCount++;
                    break;
                default:
                    break;
                }
            }
            // Number of slides counted, not distinct players; zero means the snapshot did not
            // change.
            return checkDirtCount;
        }

    }
}
