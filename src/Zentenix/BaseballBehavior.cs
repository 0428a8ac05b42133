/*
 * Base for a player character during baseball playback. Start caches sibling components and wraps
 * the Animator's controller in an AnimatorOverrideController for later clip swaps. It then
 * registers on the Player message layer, creates the callback table and calls the subclass hook.
 * Update and LateUpdate forward to virtual hooks, and LateUpdate then applies any pending return
 * to the stand position. Incoming messages handle StandBy and Reposition before running the
 * callback registered for that type. Animation events send messages and attach effects to body
 * parts, and Sleep and Wakeup switch the component set off and on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// 野球パフォーマンス中に動きを司るコンポーネントの抽象クラスです。
    /// </summary>
    public abstract class BaseballBehavior : MonoBehaviour, IBaseballLookTarget, IBaseballMessageBehavior
    {
        /// <summary>
        /// Null when no BaseballLookController is on the object; the look methods then do nothing,
        /// except SetLookAt, which logs an error.
        /// </summary>
        private BaseballLookController lookController;
        public int throwingBallParameterId;

        /// <summary>
        /// Set by ResetPosition and consumed once in LateUpdate, so several requests in one frame
        /// move the object once.
        /// </summary>
        private bool requestRevertPosition = false; // 立ち位置復帰リクエスト

        public Animator animator { get; private set; }
        /// <summary>
        /// Created in Start around the Animator's original controller and assigned as the
        /// Animator's controller; Sleep replaces it with a fresh one and OnDestroy destroys it.
        /// </summary>
        public AnimatorOverrideController animatorOverrideController { get; private set; }

        public CharacterController characterController { get; private set; }
        protected BaseballPlayerEquipment equipment { get; private set; }
        protected BaseballPlayerProcedural procedural { get; private set; }
        protected BaseballPlayerAvatar avatar { get; private set; }

        public IBaseballPersonalAppearanceData appearanceData { get; private set; }
        public Baseball.ConstBaseballScene.Role role { get; private set; }
        /// <summary>
        /// Recomputed from role and appearanceData on each read; both are set by SetPersonality or
        /// UpdatePersonality, and the location lookups key on this value.
        /// </summary>
        public Baseball.ConstBaseballScene.Area locationArea { get { return role.ToArea(appearanceData); } }

        public BaseballLookController.State CurrentLookAtState
        {
            get
            {
                // Reports Invalid when Start found no look controller.
                if (lookController != null) return lookController.CurrentState;
                return BaseballLookController.State.Invalid;
            }
        }

        /// <summary>
        /// メッセージ受信時に処理を行うコールバック関数群
        /// </summary>
        protected Dictionary<BaseballEventMessage.MessageType, Action<BaseballEventMessage>> responseCallback { get; private set; }

        /// <summary>
        /// 野球パフォーマンスの対象座標を取得します。
        /// </summary>
        /// <param name="pos">座標</param>
        /// <param name="rot">回転</param>
        /// <returns>取得成功</returns>
        public virtual bool TryGetLocation(out Vector3 pos, out Quaternion rot)
        {
            // Outputs stay at origin and identity and false is returned when the engine's location
            // for this area is null. LateUpdate's position reset calls this through virtual
            // dispatch, so a subclass override changes where resets go.
            pos = Vector3.zero;
            rot = Quaternion.identity;
            var data = BaseballPlaybackEngine.Instance.locations[locationArea];
            if (data != null)
            {
                pos = data.position;
                rot = data.rotation;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 野球パフォーマンスの対象座標を取得します。
        /// </summary>
        /// <param name="pos">座標</param>
        /// <param name="rot">回転</param>
        /// <returns>取得成功</returns>
        protected bool TryGetLocationLv(out Vector3 pos, out Quaternion rot)
        {
            pos = Vector3.zero;
            rot = Quaternion.identity;
            // Same lookup as TryGetLocation but on the locationsLv table, and not overridable.
            var data = BaseballPlaybackEngine.Instance.locationsLv[locationArea];
            if (data != null)
            {
                pos = data.position;
                rot = data.rotation;
                return true;
            }
            return false;
        }

        /// <summary>
        /// responseCallback only exists after this runs, so OnReceiveEventMessage needs Start to
        /// have run first. OnBehaviorStart is called last so subclasses see every cached component
        /// and the empty callback table.
        /// </summary>
        private void Start()
        {
            animator = GetComponent<Animator>();
            lookController = GetComponent<BaseballLookController>();

            if (animator != null)
            {
                // Kept so Sleep can rebuild a fresh override controller on the same base
                // controller.
                defaultRuntimeAnimatorController = animator.runtimeAnimatorController;
                animatorOverrideController = new AnimatorOverrideController();
                animatorOverrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
                // From here the Animator plays through the override, which
                // CoOverrideAnimationClips and CoOverrideCutSceneAnimationClip fill in.
                animator.runtimeAnimatorController = animatorOverrideController;
            }
            characterController = GetComponent<CharacterController>();
            equipment = GetComponent<BaseballPlayerEquipment>();
            procedural = GetComponent<BaseballPlayerProcedural>();
            avatar = GetComponent<BaseballPlayerAvatar>();

            if (BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.Register(BaseballMessageManager.Layer.Player, this);
            }
            else
            {
                Debug.LogError("not found BaseballMessageManager.");
            }

            responseCallback = new Dictionary<BaseballEventMessage.MessageType, Action<BaseballEventMessage>>();

            OnBehaviorStart();
        }

        private void Update()
        {
            OnBehaviorUpdate();
        }

        private void LateUpdate()
        {
            // The subclass hook runs first so a pending reset wins over any placement it made this
            // frame.
            OnBehaviorLateUpdate();

            // 立ち位置への復帰リクエストがある場合は立ち位置に戻す
            if (requestRevertPosition)
            {
                Vector3 pos;
                Quaternion rot;
                if (TryGetLocation(out pos, out rot))
                {
                    var t = transform;
                    t.position = pos;
                    t.rotation = rot;
                }
                // Cleared even when no location is found, so a failed lookup is not retried on
                // later frames.
                requestRevertPosition = false;
            }
        }

        /// <summary>
        /// Unregisters before destroying so no further messages are delivered; Unity removes the
        /// GameObject at the end of the frame.
        /// </summary>
        public void Remove()
        {
            if (BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.Unregister(this);
            }
            GameObject.Destroy(this.gameObject);
        }

        private void OnDestroy()
        {
            // The animator check stands in for the override's existence, since Start creates both
            // together; the base controller is detached before the override is destroyed.
            if (animator != null)
            {
                animatorOverrideController.runtimeAnimatorController = null;
                GameObject.Destroy(animatorOverrideController);
                animatorOverrideController = null;
            }
            if (BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.Unregister(this);
            }
        }

        private bool isSleep;
        /// <summary>
        /// False after Sleep and true again after Wakeup.
        /// </summary>
        public bool activeListener { get { return !this.isSleep; } }

        /// <summary>
        /// Entry point from the message manager; all handling goes through the virtual
        /// OnReceiveEventMessage.
        /// </summary>
        public void ReceiveEventMessage(BaseballEventMessage message)
        {
            OnReceiveEventMessage(message);
        }

        /// <summary>
        /// 立ち位置に戻す
        /// </summary>
        protected void ResetPosition()
        {
            requestRevertPosition = true;
        }

        private RuntimeAnimatorController defaultRuntimeAnimatorController;
        /// <summary>
        /// 野球パフォーマンス中の機能を一時停止する
        /// </summary>
        public void Sleep()
        {
            // Replacing the override with a fresh one on the original controller drops every clip
            // swapped in since Start, so after Wakeup the character plays default clips until
            // overrides are applied again.
            if (animator != null)
            {
                animatorOverrideController.runtimeAnimatorController = null;
                GameObject.Destroy(animatorOverrideController);
                animatorOverrideController = null;
                animatorOverrideController = new AnimatorOverrideController();
                animatorOverrideController.runtimeAnimatorController = defaultRuntimeAnimatorController;
                animator.runtimeAnimatorController = animatorOverrideController;
                animator.enabled = false;
            }
            // Expects equipment, avatar and procedural components on the object; a missing one
            // throws here, and the same holds in Wakeup.
            equipment.enabled = false;
            avatar.enabled = false;
            procedural.enabled = false;
            // A disabled component gets no Update or LateUpdate, so a pending position reset waits
            // until Wakeup.
            this.enabled = false;
            var action = GetComponent<BaseballActionMonoBehavior>();
            if (action != null) action.enabled = false;
            if (characterController != null) characterController.enabled = false;
            this.isSleep = true;
        }

        /// <summary>
        /// 野球パフォーマンス中の機能を再開する
        /// </summary>
        public void Wakeup()
        {
            // Only re-enables the Animator; the override controller built in Sleep stays in place.
            if(animator != null) { animator.enabled = true; }
            equipment.enabled = true;
            avatar.enabled = true;
            procedural.enabled = true;
            this.enabled = true;
            var action = GetComponent<BaseballActionMonoBehavior>();
            if (action != null) action.enabled = true;
            if (characterController != null) characterController.enabled = true;
            this.isSleep = false;
        }

        /// <summary>
        /// 準備開始時に処理を行います
        /// </summary>
        protected virtual void OnBehaviorStart()
        {
        }

        /// <summary>
        /// 毎フレームの処理を行います
        /// </summary>
        protected virtual void OnBehaviorUpdate()
        {
        }

        /// <summary>
        /// 毎フレームの処理の終了直前に処理を行います
        /// </summary>
        protected virtual void OnBehaviorLateUpdate()
        {
        }

        /// <summary>
        /// メッセージ受信時に処理を行います
        /// </summary>
        /// <param name="message">メッセージ</param>
        protected virtual void OnReceiveEventMessage(BaseballEventMessage message)
        {
            // StandBy parks the character at the shared StandByPosition with identity rotation.
            if (message.message == BaseballEventMessage.MessageType.StandBy)
            {
                this.transform.position = ConstBaseballScene.StandByPosition;
                this.transform.rotation = Quaternion.identity;
            }
            else if (message.message == BaseballEventMessage.MessageType.Reposition)
            {
                // The CharacterController is switched back on before the subclass repositions,
                // since cutscene setup turns it off.
                if (characterController != null && !characterController.enabled)
                {
                    characterController.enabled = true;
                }
                ResponseReposition(message);
                // The move to the stand position itself happens in LateUpdate, after
                // ResponseReposition has run.
                ResetPosition();
            }
            // コールバック処理
            if (responseCallback.ContainsKey(message.message))
            {
                // Runs after the built-in handling, so a callback sees StandBy or Reposition
                // changes already applied; the table holds one callback per message type.
                responseCallback[message.message].Invoke(message);
            }
        }

        /// <summary>
        /// Each subclass prepares for a Reposition here; the position itself is reset afterwards
        /// through ResetPosition.
        /// </summary>
        protected abstract void ResponseReposition(BaseballEventMessage message);

        #region ベースアニメーション向けイベント
        // ベースアニメーション向けメッセージ処理
        public void OnSignal(AnimationEvent evt)
        {
            try
            {
                // The event's int parameter is cast to a Layer and its string parsed as a
                // MessageType name; an unknown name throws and the catch logs it.
                BaseballMessageManager.Layer layer = (BaseballMessageManager.Layer)evt.intParameter;
                BaseballEventMessage.MessageType message = (BaseballEventMessage.MessageType)Enum.Parse(typeof(BaseballEventMessage.MessageType), evt.stringParameter);
                if ((BaseballPlaybackEngine.Instance != null) && (BaseballMessageManager.Instance != null))
                {
                    // Also passes this component's hash code along with the message.
                    BaseballMessageManager.Instance.SendEventMessage(layer, InstantiateEventMessage(message, evt), this.GetHashCode());
                }
            }
            catch(Exception e)
            {
                Debug.LogError(e);
            }
        }
        public void OnGroupSignal(AnimationEvent evt)
        {
            try
            {
                // Same as OnSignal, but the int names a LayerGroup and no hash code is passed.
                BaseballMessageManager.LayerGroup layer = (BaseballMessageManager.LayerGroup)evt.intParameter;
                BaseballEventMessage.MessageType message = (BaseballEventMessage.MessageType)Enum.Parse(typeof(BaseballEventMessage.MessageType), evt.stringParameter);
                if ((BaseballPlaybackEngine.Instance != null) && (BaseballMessageManager.Instance != null))
                {
                    BaseballMessageManager.Instance.SendEventMessage(layer, InstantiateEventMessage(message, evt));
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
        public void OnCreateEffect(AnimationEvent evt)
        {
            try
            {
                var effectName = evt.stringParameter;
                // An empty name is logged and ignored; a name the asset cache does not resolve is
                // skipped without a log.
                if (string.IsNullOrEmpty(effectName))
                {
                    Debug.LogError("Effect Name is Empty.");
                    return;
                }
                var effectGo = BaseballPlaybackEngine.Instance.assetCache.GetEffect(effectName);
                if (effectGo != null){ AddEffectAsset(evt, effectGo); }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
        public void OnCreateGroundEffect(AnimationEvent evt)
        {
            try
            {
                // フェンス外野手からのアクセスは無視する
                if (role == ConstBaseballScene.Role.Right || role == ConstBaseballScene.Role.Center || role == ConstBaseballScene.Role.Left)
                {
                    return;
                }

                var effectName = evt.stringParameter;
                if (string.IsNullOrEmpty(effectName))
                {
                    Debug.LogError("Effect Name is Empty.");
                    return;
                }
                var effectGo = BaseballPlaybackEngine.Instance.assetCache.GetEffect(effectName);
                if (effectGo != null)
                {
                    AddEffectAsset(evt, effectGo);

                    // ベースランナー、バッターにエフェクトを付与した場合は軽い足音を鳴らす
                    if (role == ConstBaseballScene.Role.Runner1st || role == ConstBaseballScene.Role.Runner2nd || role == ConstBaseballScene.Role.Runner3rd || role == ConstBaseballScene.Role.Batter)
                    {
                        SeHandler.Instance.Play(1005);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
        private void AddEffectAsset(AnimationEvent evt, UnityEngine.Object asset)
        {
            try
            {
                // The event's int parameter picks the body part used as parent; if the equipment
                // returns no transform for it, nothing is created.
                var body = (BaseballPlayerEquipment.BodyParts)evt.intParameter;
                var parent = equipment.GetTransform(body);
                if (parent != null)
                {
                    // If the asset is not a GameObject the cast yields null, and the resulting
                    // exception is logged by the catch.
                    var instance = (UnityEngine.Object.Instantiate(asset) as GameObject).transform;
                    instance.parent = parent;
                    instance.localPosition = Vector3.zero;
                    instance.localRotation = Quaternion.identity;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
        private BaseballEventMessage InstantiateEventMessage(BaseballEventMessage.MessageType type, AnimationEvent evt)
        {
            switch (type)
            {
                // ReleaseBat messages carry the event's float parameter; every other type gets a
                // plain message with the current at-bat data.
                case BaseballEventMessage.MessageType.ReleaseBat:
                    return new BaseballReleaseBatEventMessage(BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData, evt.floatParameter, this.gameObject);
                default:
                    return new BaseballEventMessage(type, this.gameObject, BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData);
            }
        }
        #endregion

        #region IBaseballParsonality
        /// <summary>
        /// Only stores the values; nothing is rebuilt until UpdatePersonality or
        /// CoRebuildProceduralTextures runs.
        /// </summary>
        public void SetPersonality(IBaseballPersonalAppearanceData data, Baseball.ConstBaseballScene.Role role)
        {
            appearanceData = data;
            this.role = role;
        }

        public IEnumerator CoRebuildProceduralTextures()
        {
            if (procedural != null)
            {
                // Waits for the procedural component's texture rebuild; without that component the
                // coroutine ends at once.
                yield return StartCoroutine(procedural.CoRebuildProceduralTextures(this.appearanceData, this.role, false));
            }
        }

        protected void UpdatePersonality(IBaseballPersonalAppearanceData data, Baseball.ConstBaseballScene.Role role)
        {
            // Role is set before delegating because the other overload reads this.role for the
            // size flag and the repository key.
            this.role = role;
            UpdatePersonality(data);
        }
        
        /// <summary>
        /// 外見的特徴を更新します
        /// </summary>
        protected void UpdatePersonality(IBaseballPersonalAppearanceData data, bool rebuild = true)
        {
            appearanceData = data;
            // Catcher and Batter are flagged small for procedural setup.
            var isSmall = role == Baseball.ConstBaseballScene.Role.Catcher || role == Baseball.ConstBaseballScene.Role.Batter;
            // With rebuild false only the avatar and the repository entry are refreshed.
            if (procedural != null && rebuild)
            {
                procedural.Setup(appearanceData, this.role, isSmall);
            }
            if (avatar != null)
            {
                avatar.Setup(appearanceData, this.role);
            }
            if (BaseballObjectRepository.Instance != null)
            {
                // Registers this object under its current role, so a role change here re-registers
                // under the new role.
                BaseballObjectRepository.Instance.Register(this.role, this.gameObject);
            }
        }

        /// <summary>
        /// 象徴的な見た目（防具・ユニフォームなど）を更新します
        /// </summary>
        /// <param name="visual">見た目</param>
        protected void UpdateEquipment(Baseball.VisualType visual)
        {
            if (equipment != null)
            {
                equipment.RemoveEquipments();
                equipment.Setup(appearanceData, visual, false);
            }
        }


        #endregion

        /// <summary>
        /// アニメーションクリップを置き換えます
        /// </summary>
        /// <param name="clipPair">置き換えるアニメーションクリップの配列</param>
        /// <param name="callback">完了コールバック</param>
        /// <returns></returns>
        protected IEnumerator CoOverrideAnimationClips(IDictionary<string, string> clipPair, Action callback)
        {
            var animationClipCache = BaseballPlaybackEngine.Instance.persistentData.AnimationClipCache;
            foreach (var clip in clipPair)
            {
                // Setting an override slot to null returns it to the base controller's clip.
                if (clip.Key.Equals(clip.Value))  // キーと値が同じならアニメの差し替えは行わない
                {
                    animatorOverrideController[clip.Key] = null;
                }
                else
                {
                    // A name missing from the cache leaves the slot's current override in place.
                    var clipAsset = animationClipCache.GetClip(clip.Value);
                    if (clipAsset != null)
                    {
                        animatorOverrideController[clip.Key] = clipAsset;
                    }
                }
            }
            // A zero-length update applies the new clips before the callback runs; despite being a
            // coroutine, the whole method completes in its first step.
            animator.Update(0.0f);
            if (callback != null) { callback(); }
            yield break;
        }

        /// <summary>
        /// カットシーン用アニメーションクリップを置き換えます
        /// </summary>
        /// <param name="message">カットシーン開始メッセージ</param>
        /// <param name="role">役割</param>
        /// <param name="callback">完了コールバック</param>
        /// <returns></returns>
        protected IEnumerator CoOverrideCutSceneAnimationClip(BaseballCutSceneBeginEventMessage message, Baseball.ConstBaseballScene.Role role, Action callback = null)
        {
            // Does nothing, and skips the callback, unless the message holds both character and
            // animation info for the role.
            var info = message.GetCharacterInfo(role);
            if (info != null)
            {
                var anim = message.GetAnimationInfo(role);
                if (anim != null)
                {
                    animatorOverrideController["EV_ACT"] = anim.clip;
                    // Turned off so the controller does not work against the direct transform
                    // placement below; a later Reposition message turns it back on.
                    if (characterController != null) { characterController.enabled = false; }
                    // Waits one frame after swapping the EV_ACT clip, then jumps to the EventAct
                    // state with a zero-length crossfade and updates so the pose applies before
                    // the transform is placed.
                    yield return null;
                    animator.CrossFade(ConstAnimatorStateName.EventAct, 0.0f);
                    animator.Update(0.0f);
                    transform.position = info.position;
                    transform.rotation = info.rotation;
                    if (callback != null) { callback(); }
                }
            }
            yield break;
        }

        /// <summary>
        /// メッセージを送信します
        /// </summary>
        /// <param name="layer">送信先</param>
        /// <param name="message">メッセージ</param>
        protected void SendEventMessage(BaseballMessageManager.Layer layer, BaseballEventMessage message)
        {
            // Messages are dropped without a log when no manager exists.
            if (BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.SendEventMessage(layer, message);
            }
        }

        /// <summary>
        /// メッセージを遅延送信します
        /// </summary>
        /// <param name="layer">送信先</param>
        /// <param name="message">メッセージ</param>
        /// <param name="delaySeconds">遅延秒数</param>
        protected void SendEventMessage(BaseballMessageManager.Layer layer, BaseballEventMessage message, float delaySeconds)
        {
            if (BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.SendEventMessage(layer, message, delaySeconds);
            }
        }

        #region IBaseballLookTarget


        /// <summary>
        /// 注視対象を設定します。
        /// </summary>
        /// <param name="target">注視対象</param>
        public void SetLookAt(IBaseballLookTarget target)
        {
            // Only SetLookAt logs when the look controller is missing; ResetLookAt and
            // SetWeightParameter just do nothing.
            if (lookController != null)
            {
                lookController.SetLookAt(target);
            }
            else
            {
                Debug.LogError("not found lookController.");
            }
        }

        /// <summary>
        /// 注視状態をリセットします。
        /// </summary>
        /// <param name="interpolate">If set to <c>true</c> interpolate.</param>
        public void ResetLookAt(bool interpolate = true)
        {
            if (lookController != null)
            {
                lookController.ResetLookAt(interpolate);
            }
        }

        /// <summary>
        /// コンポーネントの重みを直接設定します
        /// </summary>
        /// <param name="weight">全体の重み</param>
        /// <param name="bodyWeight">体幹の重み</param>
        /// <param name="headWeight">頭部の重み</param>
        /// <param name="eyesWeight">目線の重み</param>
        /// <param name="clampWeight">目線の可動域に対する重み</param>
        public void SetWeightParameter(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight)
        {
            if (lookController != null)
            {
                lookController.SetWeightParameter(weight, bodyWeight, headWeight, eyesWeight, clampWeight);
            }
        }

        /// <summary>
        /// Both look properties route through virtual methods, so a subclass changes its look
        /// behavior by overriding IsLookActive or GetLookPosition.
        /// </summary>
        public bool activeLookTarget
        {
            get { return this.IsLookActive();}
        }

        public Vector3 lookPosition
        {
            get { return this.GetLookPosition(); }
        }

        protected virtual bool IsLookActive()
        {
            return true;
        }

        protected virtual Vector3 GetLookPosition()
        {
            // Default target is one unit above the transform's origin.
            return this.transform.position + (Vector3.up * 1.0f);
        }

        #endregion


    }
}
