/*
 * Specialises the generic state machine for the baseball camera and supplies the base class that
 * its states share. The machine's setters pass look targets, CameraState data and event messages
 * on only when the current state is a BaseballCameraState. The base state holds the point being
 * looked at. Its helpers ease that point toward a target, ease the field of view from an aperture
 * and a distance, shake the view with Perlin noise, clamp yaw around the original rotation and
 * decide whether to keep the batter in view. States act on the camera through Context.
 */
using UnityEngine;

namespace Zentenix
{
    public class BaseballCameraStateMachine : FiniteStateMachine<BaseballCameraMonoBehavior>
    {
        public Vector3 GetLookAt()
        {
            // Uses as, so the current state must be a BaseballCameraState. Any other state makes
            // the cast null, and reading lookAt then throws.
            var cameraState = this.currentState as BaseballCameraState;
            return cameraState.lookAt;
        }

        public void SetLookTargetObject( GameObject target )
        {
            if(this.currentState is BaseballCameraState cameraState)
                cameraState.SetLookTargetObject(target);
        }

        public void SetCameraState( BaseballCameraMonoBehavior.CameraState data )
        {
            if(this.currentState is BaseballCameraState cameraState)
                cameraState.SetCameraState(data);
        }

        public void SetTarget(BaseballEventMessage message)
        {
            if(this.currentState is BaseballCameraState cameraState)
                cameraState.SetTarget(message);
        }
    }

    public abstract class BaseballCameraState : AbstractState<BaseballCameraMonoBehavior>
    {
        /// <summary>
        /// Added in UpdateLookAt to raise the look position by one unit in y.
        /// </summary>
        public static readonly Vector3 playerPositionOffset = new Vector3(0, 1, 0);

        protected BaseballCameraObserver CameraObserver { get { return BaseballCameraObserver.Instance; } }
        /// <summary>
        /// 動かすカメラの Transform
        /// </summary>
        protected Transform transform { get { return Context.transform; } }
        protected BaseballSceneAtBatData CurrentAtBatData { get { return BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData; } }

        /// <summary>
        /// Starts as a fresh default instance so states work before SetCameraState is called.
        /// SetCameraState then swaps in the caller's object by reference, so later edits to that
        /// object are seen here.
        /// </summary>
        protected BaseballCameraMonoBehavior.CameraState cameraState = new BaseballCameraMonoBehavior.CameraState();

        public Vector3 lookAt; // camera look at to
        public Vector3 targetPosition;
        protected GameObject targetObject;

        /// <summary>
        /// Converts the enum to the same text key used when the states were added in
        /// SetupStateMachine.
        /// </summary>
        protected void ChangeState(BaseballCameraObserver.CameraStateName stateName)
        {
            this.ChangeState(stateName.ToString());
        }

        public virtual void SetLookTargetObject(GameObject target)
        {
            
        }

        public virtual void SetCameraState( BaseballCameraMonoBehavior.CameraState data )
        {
            cameraState = data;
        }
        
        public virtual void SetTarget(BaseballEventMessage message)
        {
            
        }

        protected virtual void UpdateLookAt( Vector3 lookPos, float fieldViewAperture ){
            // The look position is raised by playerPositionOffset and shifted by lookAtOffset
            // before the focus camera is moved there.
            lookPos += playerPositionOffset + cameraState.lookAtOffset;

            CameraObserver.focusCamera.transform.position = lookPos;

            // The field of view is eased using the lookAt field, not the shifted lookPos. Yaw is
            // clamped before the camera turns toward lookPos.
            this.fieldOfView(lookAt, fieldViewAperture);
            this.chackAnglesLimit();
            Context.transform.LookAt(lookPos, Vector3.up);
        }

        // lookAtToを少しずつ目的位置に
        public virtual Vector3 FollowTarget(Vector3 targetPosition, Vector3 LookAt)
        {
            // This parameter shadows the targetPosition field, and lookAtOffset is added to it
            // here.
            targetPosition += cameraState.lookAtOffset;

            Vector3 lookToDir   = targetPosition - LookAt;
            float   lookDistance = lookToDir.magnitude;
            // The step is distance × followSpeed × deltaTime, so the point closes a share of the
            // gap that grows with elapsed time. The step is capped at the gap, so it never
            // overshoots. Example: gap 10, followSpeed 2 and deltaTime 0.02 move the point 0.4.
            float   distSpeed = lookDistance * cameraState.followSpeed * Yto3Time.deltaTime;
			if (lookDistance < distSpeed)
			{
				distSpeed = lookDistance;
			}
            // Steps below followBallSpeed are set to zero, so the point holds still once the step
            // gets that small.
            if(distSpeed < BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.followBallSpeed){
                distSpeed = 0.0f;
            }

            LookAt += lookToDir.normalized * distSpeed;

            return LookAt;
        }

        // Aperture
        public void fieldOfView(Vector3 targetPosition, float aperture)
        {
            var camera = Context.cameraComponent;

            float targetDistance = (targetPosition - Context.transform.position).magnitude;
            // The field of view is twice the angle whose tangent is aperture/distance, in degrees.
            // For example, aperture 5 at distance 50 gives about 11.4.
            float targetFov = Mathf.Atan2( aperture, targetDistance ) * Mathf.Rad2Deg * 2;

            if( cameraState.zoomSpeed == 0f ){
                camera.fieldOfView = targetFov;
            }else{
                float oldFov = camera.fieldOfView;
                // Moves (target − current)/zoomSpeed × deltaTime toward the target; for example,
                // zoomSpeed 2 and deltaTime 0.02 close 1% of the gap. The checks below stop it
                // from passing the target in either direction.
                camera.fieldOfView += ( targetFov - camera.fieldOfView ) / cameraState.zoomSpeed * Yto3Time.deltaTime;
                if (targetFov - oldFov > 0)
                {
                    if (camera.fieldOfView > targetFov)
                    {
                        camera.fieldOfView = targetFov;
                    }
                } else if ( targetFov - oldFov < 0 ){
                    if (camera.fieldOfView < targetFov)
                    {
                        camera.fieldOfView = targetFov;
                    }
                } else {
                    camera.fieldOfView = targetFov;
                }
            }
        }

        /// <summary>
        /// Same formula as fieldOfView, but applied at once with no easing.
        /// </summary>
        public void LastFieldOfView(Vector3 targetPosition, float aperture)
        {
            var camera = Context.cameraComponent;

            float targetDistance = (targetPosition - Context.transform.position).magnitude;
            float targetFov = Mathf.Atan2( aperture, targetDistance ) * Mathf.Rad2Deg * 2;
            camera.fieldOfView = targetFov;
        }

        /*
        カメラがシェイクする時に呼び出す
         */
        public virtual void CameraShake(Vector3 pos, float time)
        {
            // The camera first faces pos. The shake then changes only lookAt, through a point on
            // screen that is converted to world space.
            Context.transform.LookAt(pos, Vector3.up);

            Context.shakeState.perlinPosition += time * Context.shakeState.frequency; // ノイズのチェック位置

            // シェイクする方向
            Vector2 shakeDir = new Vector2(
                Screen.width * 0.5f   - Context.shakeState.screenPosition.x,
                Screen.height * 0.5f  - Context.shakeState.screenPosition.y );

            // Direction from the current shake point back toward the screen centre. At the centre,
            // normalized yields zero, so no pull is added.
            shakeDir = shakeDir.normalized;

            // The x and y offsets come from Perlin samples taken at the current perlinPosition
            // along the two random directions seeded in Change.
            Vector3 inputVector = new Vector3(ShakeFBM(Context.shakeState.fbmVectorX * Context.shakeState.perlinPosition),
                ShakeFBM(Context.shakeState.fbmVectorY * Context.shakeState.perlinPosition), 0 );

            // elasticity scales the pull back toward the centre, which keeps the shake point from
            // drifting away.
            inputVector += (Vector3)shakeDir * Context.shakeState.elasticity;

            // The offset is scaled by time, so each step follows the time passed in.
            Context.shakeState.screenPosition += inputVector * time;

            // ScreenToWorldPoint takes the z of screenPosition, which Change set to 1, as the
            // distance in front of the camera.
            lookAt = Context.GetComponent<Camera>().ScreenToWorldPoint(Context.shakeState.screenPosition);
        }
	     
	    public float ShakeFBM(Vector2 vec)
	    {
	        float result = 0;
	     
		    // A single Perlin sample in about 0..1 is centred by subtracting 0.5 and then scaled
		    // by power.
		    result += Context.shakeState.power * ( Mathf.PerlinNoise( vec.x, vec.y ) - 0.5f );
	     
	        return result;
	    }

        public void chackAnglesLimit()
        {
            Vector3	curAngles	= Context.cameraComponent.transform.rotation.eulerAngles;
            Vector3	homeAngles	= Context.originalRotation.eulerAngles;
            Vector3 diffAngles  = curAngles - homeAngles;

            // Yaw may differ from the original by at most half of rotationLimit each way. Example:
            // with limit 180, original yaw 10 and current yaw 120, the difference of 110 exceeds
            // 90, so yaw becomes 100. The x and z angles are kept.
            float	delAngle = cameraState.rotationLimit * 0.5f;

            if( diffAngles.y > delAngle ){
                Context.cameraComponent.transform.rotation = Quaternion.Euler( new Vector3( curAngles.x, homeAngles.y + delAngle, curAngles.z) );
            }
            delAngle = cameraState.rotationLimit * -0.5f;
            if( diffAngles.y < delAngle ){
                Context.cameraComponent.transform.rotation = Quaternion.Euler( new Vector3( curAngles.x, homeAngles.y + delAngle, curAngles.z) );
            }
        }

        protected bool IsFocusBatter(BaseballSceneAtBatData atBatData)
        {
            // Fly balls never keep the batter in focus, and with no runner the batter always stays
            // in focus.
            if(atBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly)
                return false;
            
            // 走者あり
            if(atBatData.HasRunner == false)
                return true;

            bool focusBatter = true;
            // With runners on, any throw aimed at home or one of the three bases moves focus away
            // from the batter. Other throw targets leave focus on the batter.
            foreach(var throwingInfo in atBatData.fielderThrowingInfoList)
            {
                switch(throwingInfo.m_targetBaseId)
                {
                    case ConstBaseballCommon.TargetBaseId.Home:
                    case ConstBaseballCommon.TargetBaseId.First:
                    case ConstBaseballCommon.TargetBaseId.Second:
                    case ConstBaseballCommon.TargetBaseId.Third:
                        focusBatter = false;
                        break;
                }
            }

            return focusBatter;
        }

        protected float correctApertureByAtBatData()
        {
            float correctAperture = cameraState.aperture;
            // Only balls whose BattedBallPosId maps to the outfield area change the aperture; all
            // others keep cameraState.aperture as it is.
            if(BaseballSceneQuery.GetPositionAreaType(CurrentAtBatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield)
            {
                float deg = CurrentAtBatData.BattedResultInfo.BattedBallDirection * Mathf.Rad2Deg;
                // 右の人
                float ratio = 1;
                // The direction is mapped to a ratio: 0 at 50 degrees or less, 1 at 80 or more,
                // and linear between them, so 65 gives 0.5.
                if(deg <= 50)
                    ratio = 0;
                else if(deg >= 80)
                    ratio = 1;
                else
                    ratio = (deg - 50) / 30;

                // 引き率 lerp
                float zoomRate = ratio * BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.throwZoomRate + (1 - ratio) * BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.throwZoomRateRight;
                // zoomRate blends from throwZoomRateRight at ratio 0 to throwZoomRate at ratio 1,
                // then scales the aperture.
                correctAperture *= zoomRate;
            }
            return correctAperture;
        }

        protected void _followBallProc(float deltaTime, ref float lookCurrentPositionRate, Vector3 basePosition)
        {
            // targetObject must be set before this runs, since its transform is read straight
            // away.
            this.targetPosition = this.targetObject.transform.position;

            // リミット
            if(targetPosition.y > BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookAtHeightLimit){
                targetPosition.y = BaseballPlaybackEngine.Instance.fieldingParameter.cameraFieldingData.lookAtHeightLimit;
            }

            // 野手が最後までボールを受け取れてない時は、カメラを動かさない
            if(BaseballCameraObserver.Instance.ThrowingMarginTime > 0) {
                // ThrowingMarginTime lives on the shared observer, so this countdown is seen by
                // every state that reads it. While it runs, the blend rate is reset and the view
                // keeps following basePosition.
                BaseballCameraObserver.Instance.ThrowingMarginTime -= deltaTime;
                lookCurrentPositionRate = 0;
                this.lookAt = this.FollowTarget( basePosition, this.lookAt );
            }
            else if (lookCurrentPositionRate < 1f) {
                // After the wait, the rate that the caller holds through ref grows by deltaTime up
                // to 1, sliding the aim from basePosition to the target over that span. Once the
                // rate reaches 1, the target is followed directly.
                lookCurrentPositionRate += deltaTime;
                if(lookCurrentPositionRate > 1) lookCurrentPositionRate = 1;
                this.lookAt = this.FollowTarget(Vector3.Lerp(basePosition, this.targetPosition, lookCurrentPositionRate), this.lookAt);
            }
            else{
                this.lookAt = this.FollowTarget(this.targetPosition, this.lookAt);
            }
        }
    }
}
