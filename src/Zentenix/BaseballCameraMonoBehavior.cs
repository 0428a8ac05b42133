/*
 * Runs a camera whose behaviour comes from a finite state machine of named camera states, ticked
 * in LateUpdate. SetupStateMachine must run first: it registers each state under the text of its
 * CameraStateName and registers the camera with the message manager. It then calls SetupParameter,
 * which records the starting pose and field of view, enters Reposition and sets bloom for night
 * games. Change switches to a named state, hands it the inspector CameraState and reseeds the
 * shake noise. Event messages and look targets are forwarded to whichever state is current.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Zentenix
{
    /// <summary>
    /// バイパス用の簡易カメラ。ステートマシンで必要な時だけ処理を呼び出します
    /// </summary>
    public class BaseballCameraMonoBehavior : MonoBehaviour, IBaseballMessageBehavior
    {
        public bool skipLoadFlag;

        public Vector3   originalPosition { get; private set; }       // オリジナルの座標
        public Quaternion originalRotation { get; private set; }      // オリジナルの回転
        public float originalFieldOfView { get; private set; }        // 元の視野角

        /// <summary>
        /// Read afresh on each access from the playback engine, so it reflects the current at-bat.
        /// </summary>
        public BaseballSceneAtBatData batData { get { return BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData; } }

        public CameraState cameraState;
        public ShakeState shakeState;

        public Camera            cameraComponent;

        BaseballCameraStateMachine stateMachine;

        /// <summary>
        /// Set once SetupParameter has run; Change checks it to run SetupParameter lazily.
        /// </summary>
        private bool cameraSetup = false;

        [Serializable]
        public class CameraState
        {
            public Vector3 lookAtFrom;                 // 見る位置(開始地点)
            public Vector3 lookAtOffset;               // 見る位置のオフセット
            float velocity;
            public float followSpeed;                  // ターゲットに追従する速度
            public float fieldOfViewFrom;              // 視野角(開始地点)
            /// <summary>
            /// Divisor in the state's fieldOfView easing; 0 makes the field of view jump straight
            /// to its target.
            /// </summary>
            public float zoomSpeed          = 2;       // ズームアップ・ダウンにかかる時間
            /// <summary>
            /// Base value that correctApertureByAtBatData scales and that the field of view is
            /// derived from through Atan2 against the target distance.
            /// </summary>
            public float aperture           = 5;       // 上下左右の倍率
            /// <summary>
            /// Total yaw range around the original rotation. chackAnglesLimit allows half of it
            /// each way, so 180 means plus or minus 90 degrees.
            /// </summary>
            public float rotationLimit      = 180;     // カメラの上下左右の回転制限
        }

        [Serializable]
        public class ShakeState
        {
            /// <summary>
            /// Multiplies the elapsed time to advance the noise sample position in CameraShake.
            /// </summary>
            public float                 frequency = 8;          // 1秒当たりの更新回数
            /// <summary>
            /// Scales each Perlin sample after it is centred on zero, so offsets stay within about
            /// plus or minus power/2.
            /// </summary>
            public float                 power = 5;               // 1フレームあたりの、移動量
            public Vector2 fbmVectorX;
            public Vector2 fbmVectorY;
            /// <summary>
            /// Distance along the two random noise directions. Change seeds it in 0..10 and
            /// CameraShake advances it.
            /// </summary>
            public float perlinPosition;
            /// <summary>
            /// Starts at the screen centre in Change and is pulled back toward it by elasticity on
            /// each shake step.
            /// </summary>
            public Vector3 screenPosition;
            public float elasticity = 0.5f;
        }
        
        void LateUpdate()
        {
            // Nothing runs until SetupStateMachine creates the machine. LateUpdate lets the camera
            // act after other scripts have run Update this frame.
            if(this.stateMachine == null) return;
            stateMachine.Update();
        }

        public void SetupStateMachine()
        {
            // States read this object as Context to reach its transform, Camera component and
            // shake settings.
            stateMachine = new BaseballCameraStateMachine();
            stateMachine.SetContext(this);
            // Each state is keyed by the text of its CameraStateName value, which is what Change
            // and ChangeState pass to SetState.
            stateMachine.Add(BaseballCameraObserver.CameraStateName.Reposition.ToString(), new BaseballCameraStateReposition());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.RotationLookAt.ToString(), new BaseballCameraRotationLookAt());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.RotationCamera.ToString(), new BaseballCameraRotationCamera());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.ZoomUp.ToString(), new BaseballCameraZoomUp());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.LookAt.ToString(), new BaseballCameraStateLookAtball());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.InFieldPlay.ToString(), new BAseballCameraStateInFieldPlay());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.OutFieldPlay.ToString(), new BAseballCameraStateOutFieldPlay());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.InFieldFly.ToString(), new BAseballCameraStateInFieldFly());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.OutFieldFly.ToString(), new BAseballCameraStateOutFieldFly());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.TagUp.ToString(), new BAseballCameraStateTagUp());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.Idle.ToString(), new BaseballCameraStateIdle());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.Scroll.ToString(), new BaseballCameraStateScroll());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.LookRunner.ToString(), new BaseballCameraStateLookRunner());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.LookHomeIn.ToString(), new BaseballCameraStateLookHomeIn());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.BatterSwitch.ToString(), new BaseballCameraBatterSwitched());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.PitcherSwitch.ToString(), new BaseballCameraPitcherSwitched());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.RunnerSwitch.ToString(), new BaseballCameraRunnerSwitched());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.FielderSwitch.ToString(), new BaseballCameraFielderSwitched());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.StealingSecond.ToString(), new BaseballCameraStealingSecond());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.StealingThird.ToString(), new BaseballCameraStealingThird());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.WildPitch.ToString(), new BaseballCameraWildPitch());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.ForceIn.ToString(), new BaseballCameraForceIn());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.LookManager.ToString(), new BaseballCameraStateLookManager());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.IntroBatter.ToString(), new BaseballCameraIntroBatter());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.SecondToThird.ToString(), new BaseballCameraSecondToThird());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.ThirdToSecond.ToString(), new BaseballCameraThirdToSecond());
            stateMachine.Add(BaseballCameraObserver.CameraStateName.Debug.ToString(), new BaseballCameraStateDebug());

            // Registering on the Camera layer is what lets ReceiveEventMessage receive messages.
            // Without a manager, setup continues but an error is logged.
            if (BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.Register(BaseballMessageManager.Layer.Camera, this);
            }
            else
            {
                Debug.LogError("not found BaseballMessageManager.");
            }

            this.SetupParameter();
        }

        private void SetupParameter()
        {
            // The Camera is fetched here so that the field of view and the states have it before
            // the first state is entered.
            this.cameraComponent = this.gameObject.GetComponent<Camera>();

            // This original pose is the reference that chackAnglesLimit clamps yaw against.
            this.originalPosition = this.transform.position;
            this.originalRotation = this.transform.rotation;
            this.originalFieldOfView = cameraComponent.fieldOfView;
            this.stateMachine.SetState(BaseballCameraObserver.CameraStateName.Reposition.ToString()); // テンプレートパターンでカメラの基本能力の初期化を行う
            
            if(BaseballSettingsProxy.Settings.isNightGame)
            {
                SetEnabledBloom(true);
            }
            else
            {
                SetEnabledBloom(false);
            }
            cameraSetup = true;
        }

        public void Change(string stateName)
        {
            // Lazy setup still needs the state machine from SetupStateMachine, because
            // SetupParameter calls SetState on it.
            if(!cameraSetup)
            {
                SetupParameter();
            }

            // The state is switched before its CameraState is passed, because SetCameraState only
            // reaches the current state.
            this.stateMachine.SetState(stateName);
            this.stateMachine.SetCameraState(cameraState);

            // カメラシェイク用フラクタルブロウモーション用パラメータをランダム設定
            float rndRad;
            // Each axis gets its own random unit direction, from an angle in 0..2π, so x and y
            // shake independently.
            rndRad  = UnityEngine.Random.value * (Mathf.PI * 2);
            shakeState.fbmVectorX = new Vector2( Mathf.Cos(rndRad), Mathf.Sin(rndRad) );
            
            rndRad  = UnityEngine.Random.value * (Mathf.PI * 2);
            shakeState.fbmVectorY = new Vector2( Mathf.Cos(rndRad), Mathf.Sin(rndRad) );
            
            shakeState.perlinPosition = UnityEngine.Random.value * 10;
            // Shake starts at the screen centre. A z of 1 is the distance in front of the camera
            // used when ScreenToWorldPoint turns the point back into world space.
            shakeState.screenPosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 1);
        }

        public bool activeListener
        {
            // activeSelf ignores whether parent objects are active.
            get { return this.gameObject.activeSelf; }
        }

        public void ReceiveEventMessage(BaseballEventMessage message)
        {
            // Null messages are dropped; all others go to the current state through SetTarget.
            if(message != null)
            {
                this.stateMachine.SetTarget(message);
            }
        }

        public void SetLookTargetObject( GameObject target )
        {
            this.stateMachine.SetLookTargetObject(target);
        }

        public void SetCameraState( CameraState data )
        {
            this.stateMachine.SetCameraState( data );
        }

        public void SetEnabledBloom(bool enable)
        {
            // Bloom is optional; without the component, this call does nothing.
            UnityStandardAssets.ImageEffects.Bloom bloomComponent =  this.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Bloom>();
            if(bloomComponent != null)
            {
                bloomComponent.enabled = enable;
            }
        }

        public string CurrentStateName
        {
            get
            {
                if (stateMachine != null)
                {
                    return stateMachine.CurrentState;
                }
                else
                {
                    // Before SetupStateMachine there is no machine, so the name reads "None".
                    return "None";
                }
            }
        }
    }
}
