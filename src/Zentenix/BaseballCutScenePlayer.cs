/*
 * Plays a named cut scene for the current at-bat. Play stops any running coroutine and starts
 * CoPlay, which looks up the scene entry and loads each character's animation clip through
 * AssetLoader. It then sends messages that put field players on standby, begin the cut scene with
 * the loaded clips and hide the high-resolution stadium ground. After one frame it switches the
 * camera observer to the scene's camera state, calls the callback and destroys this component; a
 * missing entry only calls the callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
	public class BaseballCutSceneAnimationInfo 
	{
		public Zentenix.Baseball.ConstBaseballScene.Role   role;
		public AnimationClip                           clip;
		
	}
	
	
	public class BaseballCutScenePlayer : MonoBehaviour {

		/// <summary>
		/// Rebuilt by each CoLoadAsync and handed to the cut scene begin message; CoPlay waits for
		/// loading to finish before sending it, so the list is complete when it is sent.
		/// </summary>
		private List<BaseballCutSceneAnimationInfo> cutSceneAnimationInfoList;

		void Start () {
		
		}
	
		void Update () {
	
		}
		
		void OnDestroy()
		{
			Debug.Log("CutScene Player Stopped.");
		}
		
		public void Play(string eventName, Action callback)
		{
			// A second Play before the first finishes cancels the first, and the first scene's
			// callback is then never called.
			base.StopAllCoroutines();
			base.StartCoroutine(CoPlay(eventName, BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData, callback));
		}
		
		private IEnumerator CoPlay(string eventName, BaseballSceneAtBatData atbatData, Action callback)
		{
			// 演出データの取得
			BaseballCutSceneInfoList.CutSceneInfo info = BaseballPlaybackEngine.Instance.cutSceneInfoList.GetCutSceneInfo(eventName);
			if(info == null){
				if(callback != null){
					callback();
				}
				yield break;
			}
			
			// カットシーンデータのロード
			yield return StartCoroutine(CoLoadAsync(info, eventName));
			
			// 既存の守備側オブジェクトを待機させる
			BaseballMessageManager.Instance.SendEventMessage(
				BaseballMessageManager.Layer.FieldPlayer,
				new BaseballEventMessage(BaseballEventMessage.MessageType.StandBy)
			);
			
			// カメラステートにカットシーンイベント通知をする
			BaseballMessageManager.Instance.SendEventMessage(
				BaseballMessageManager.Layer.Player,
				new BaseballCutSceneBeginEventMessage(info, cutSceneAnimationInfoList)
			);		
			
			// 高解像度スタジアムデータを遮蔽
			BaseballMessageManager.Instance.SendEventMessage(
					BaseballMessageManager.Layer.Stadium,
					new BaseballHighresStadiumGroundEventMessage(false)
				);					
				
			yield return null;
			BaseballCameraObserver.Instance.SetEventCamera(atbatData, info.cameraStateName);
			
			if(callback != null){
				callback();
			}
			
			// Destroy(this) removes only this component and not its GameObject, so each player
			// component runs at most one scene.
			Destroy(this);
		}
		private IEnumerator CoLoadAsync(BaseballCutSceneInfoList.CutSceneInfo info, string eventName)
		{
			cutSceneAnimationInfoList = new List<BaseballCutSceneAnimationInfo>();
			
			bool isInningScene = IsInningChengeScene (eventName);

			foreach(BaseballCutSceneInfoList.CharacterInfo data in info.characterInfoList)
			{
				// Characters with no asset path are skipped, so the clip list can be shorter than
				// characterInfoList and lacks those roles.
				if(string.IsNullOrEmpty(data.assetFileName)) continue;
				
				AssetLoader loader = AssetLoader.Create();
				string clipFileName = data.clipFileName;
				AssetLoader.Type assetLoaderType = data.assetLoaderType; 

				string replaceClipName;
				AssetLoader.Type replaceAssetLoaderType;

				if (isInningScene && TryGetOverrideAnimationClipName(data, out replaceClipName, out replaceAssetLoaderType))
				{
					clipFileName = replaceClipName;
					assetLoaderType = replaceAssetLoaderType;
				}

				yield return loader.LoadAsync<AnimationClip>(assetLoaderType, clipFileName);
				AnimationClip asset = loader.GetAsset<AnimationClip>();
				// A failed load adds no entry; UnLoadAll runs after every character whether or not
				// a clip was found.
				if(asset != null)
				{
					BaseballCutSceneAnimationInfo item = new BaseballCutSceneAnimationInfo();
					item.role = data.role;
					item.clip = asset;
					cutSceneAnimationInfoList.Add(item);
				}
				loader.UnLoadAll();
			}

			yield break;
		}

		/// <summary>
		/// カットシーンの再生が攻守交代演出か判定する
		/// </summary>
		private bool IsInningChengeScene(string eventName)
		{
			// ファイル名に"EV_END_INNING"を含む場合は攻守交代演出とする
			if(eventName.IndexOf("EV_END_INNING") >= 0) { return true; }
			return false;
		}

		/// <summary>
		/// アニメーションクリップを置き換えるかをチェックする
		/// </summary>
		private bool TryGetOverrideAnimationClipName(BaseballCutSceneInfoList.CharacterInfo data, out string assetName, out AssetLoader.Type assetType)
		{
			// Out parameters must be assigned on every path; callers use them only when the method
			// returns true.
			assetName = string.Empty;
			assetType = AssetLoader.Type.Spec;

			// ランナーをチェックする
			if (data.role != Zentenix.Baseball.ConstBaseballScene.Role.Runner3rd)
			{
				BaseballBehavior behavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(data.role);
				if (behavior != null && behavior.appearanceData.ThrowsType == Zentenix.Define.Player.RightAndLeft.Left)
				{
					// 左投げ用の「F_JOG_LP_L」を取得する
					assetName = "F_JOG_LP_L";
					assetType = AssetLoader.Type.AnimFielder;
					return true;
				}
			}

			// オーバーライド不要
			return false;
		}
	}
}
