/*
 * Signals the start of a cut scene, carrying the scene info and the animation data for each role,
 * and offers lookups over both. Each lookup returns the first entry for a role, or null when none
 * matches. Exist is that same null check.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballCutSceneBeginEventMessage : BaseballEventMessage
	{
		public BaseballCutSceneInfoList.CutSceneInfo CutSceneInfo { get; private set; }		// 再生するカットシーンの情報
		public List<BaseballCutSceneAnimationInfo> animationInfo { get; private set; }		// 再生するアニメーションの情報

		// コンストラクタ
		public BaseballCutSceneBeginEventMessage(BaseballCutSceneInfoList.CutSceneInfo info, List<BaseballCutSceneAnimationInfo> list) : base(BaseballEventMessage.MessageType.CutSceneBegin)
		{
			this.CutSceneInfo	= info;
			this.animationInfo	= list;
		}

		// セットされているキャラクターの情報を返す
		public BaseballCutSceneInfoList.CharacterInfo GetCharacterInfo(ConstBaseballScene.Role role)
		{
			return CutSceneInfo.characterInfoList.FirstOrDefault(item => item.role == role);
		}

		// 指定ロールのアニメーション情報を返す
		public BaseballCutSceneAnimationInfo GetAnimationInfo(ConstBaseballScene.Role role)
		{
			return animationInfo.FirstOrDefault(item => item.role == role);
		}

		public bool Is(string eventName)
		{
			// Exact, case-sensitive comparison; a null scene name throws instead of returning
			// false.
			return CutSceneInfo.name.Equals(eventName);
		}

		// 指定したキャラクターがいるかどうか
		public bool Exist(ConstBaseballScene.Role role)
		{
			return (animationInfo.FirstOrDefault(item => item.role == role) != null);
		}

		// イベント名からインニング終わりかどうか
		public bool IsInningChange()
		{
			// Matches by prefix only, so any name that starts with EV_END_INNING counts, including
			// names with a suffix.
			return CutSceneInfo.name.StartsWith("EV_END_INNING");
		}
	}
}
