/*
 * Holds values worked out ahead of a baseball play (batted ball detail, catch, relay and error
 * positions, ball velocity, adjusted pitch, timing and throw animation setup) for other code to
 * read.
 */
namespace Zentenix
{
using UnityEngine;
using System.Collections.Generic;

public class BaseballScenePrecompiledData
{
    public BaseballBattedBallParameter.BattedDetail battedDetail;
    public Vector3 battedBallPosition;
    public Vector3 battedRealCatchPosition;
    public Vector3 relayPosition;
    public Vector3 sideErrorPosition;
    public Vector3 overErrorPosition;
    public Vector3 ballVelocity;
    public ConstBaseballCommon.BreakingBallType modifiedBreakingBallType;
    public Vector2 modifiedPitchingCourse;
    public BaseballPlaytimeData playtimeData;
    public float waitTimeToChangeFieldingScene;
    public List<BaseballAnimationThrowSetup.ThrowAnimationParameter> animationParameterList;
    public string followThroughName;

    public BaseballScenePrecompiledData()
    {
        // Only playtimeData is created here; the list and string fields start as null and the
        // vectors start at zero.
        playtimeData = new BaseballPlaytimeData();
    }
}
}
