using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// PlayTweenの使い回し
    /// </summary>
    public class PlayTweenManager : MonoBehaviourSingleton<PlayTweenManager>
    {
        /// <summary>
        /// tweenGroup of the tweens a borrowed PlayTween plays (0 is the group a fresh one starts with)
        /// </summary>
        public enum TweenGroup
        {
            Test = 1,
        }

        /// <summary>
        /// prefab
        /// </summary>
        public GameObject PlayTweenPrefab;
        /// <summary>
        /// 継続保持対象の一覧
        /// </summary>
        private List<UIPlayTween> holdTweens = new List<UIPlayTween>();

        /// <summary>
        /// 初期化
        /// </summary>
        private void Start()
        {
#if UNITY_EDITOR
            if (PlayTweenPrefab == null)
            {
                CCLog.Error("[PlayTween]prefab is null");
            }
#endif
        }

        /// <summary>
        /// 使えるPlayTweenを取得する
        /// </summary>
        public UIPlayTween GetObject()
        {
            GameObject go = ObjectPool.Instance.GetObject(this.PlayTweenPrefab);
            var ret = go.GetComponent<UIPlayTween>();

            if (ret == null)
            {
                CCLog.Error("Something wrong");
            }

            this.InitializePlayTween(ret);

            return ret;
        }

        /// <summary>
        /// PlayTweenを返却する
        /// </summary>
        public void ReleaseObject(UIPlayTween playTween)
        {
            MaintenanceHoldList();

            if (playTween.IsPlaying())
            {
                holdTweens.Add(playTween);
                return;
            }

            Release( playTween );
        }
        
        /// <summary>
        ///  様々なオブジェクトを渡されるため、思い当たった必要な初期化処理は手動列挙
        /// </summary>
        /// <param name="p">PlayTween</param>
        private void InitializePlayTween(UIPlayTween p)
        {
            p.tweenTarget = null;
            p.includeChildren = true;
            p.tweenGroup = 0;
            p.trigger = AnimationOrTween.Trigger.OnClick;
            p.playDirection = AnimationOrTween.Direction.Forward;
            p.ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
            p.resetOnPlay = true;
            p.resetIfDisabled = false;
            p.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
            p.onFinished.Clear();
        }

        /// <summary>
        /// 継続保持対象の一覧を整備する
        /// </summary>
        private void MaintenanceHoldList()
        {
            if (holdTweens.IsNullOrEmpty())
            {
                return;
            }

            List<UIPlayTween> removeList = null;

            foreach (var item in holdTweens)
            {
                if (item.IsPlaying())
                {
                    continue;
                }

                removeList = removeList ?? new List<UIPlayTween>();
                removeList.Add(item);
            }

            if (removeList == null)
            {
                return;
            }

            foreach (var item in removeList)
            {
                Release(item);
                holdTweens.Remove(item);
            }
            removeList.Clear();
        }

        /// <summary>
        /// PlayTweenを破棄する
        /// </summary>
        /// <param name="playTween">Tween</param>
        private void Release(UIPlayTween playTween)
        {
            playTween.tweenTarget = null;
            playTween.onFinished.Clear();

            ObjectPool.Instance.ReleaseObject(playTween.gameObject);
        }

    }

}
