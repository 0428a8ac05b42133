/*
 * Extension methods on FlightObjectSpec decide whether an object rotates, roll its rotation chance
 * as a percentage, and turn its angle into quarter turns.
 */
using UnityEngine;

namespace Zentenix {
    public static class FilightObjectSpecExtenstion {
        public const int RotateProbabilityMax = 100;
        public const int RotateAngleOne = 90;

        public static bool IsRotate(this FlightObjectSpec spec)
        {
            return spec.Rotate >= 1 && spec.RotateAngle > 1;
        }

        public static bool IsRotateConsiderationProbability(this FlightObjectSpec spec)
        {
            if(!spec.IsRotate()){
                return false;
            }

            // Integer Range excludes its maximum, so after the increment the roll is 1 to 100, and
            // a Rotate of 30 passes for thirty of the hundred values.
            int randVal = UnityEngine.Random.Range(0, RotateProbabilityMax);
            randVal++;
            if (randVal > spec.Rotate)
            {
                return false;
            }
            return true;
        }

        public static int GetRotateCount(this FlightObjectSpec spec)
        {
            if (spec.RotateAngle < 1 ) {
                return 0;
            }

            // A partial quarter rounds up: 135 gives 1, and the remainder 45 adds 1, so 2.
            int rotateCount = spec.RotateAngle / RotateAngleOne;
            if(spec.RotateAngle % RotateAngleOne > 0){
                rotateCount++;
            }
            return rotateCount;
        }
    }
}
