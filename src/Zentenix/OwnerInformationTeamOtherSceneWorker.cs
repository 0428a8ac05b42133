using System.Collections;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Scene worker of another team's owner information (ScenePattern.OwnerInformationTeamOther,
	/// parameters: team id, optional tournament id, read by the side panel). It is added on top of
	/// the current scene; closing the side panel terminates it and raises onTerminateEnd.
	/// </summary>
	public class OwnerInformationTeamOtherSceneWorker : SceneWorker
	{
		/// <summary>サイドパネル（プロフィール・連覇記録・オーダー・ホームタウン）</summary>
		public OwnerInformationTeamOtherSidePanel sidePanel = null;

		/// <summary>The shown team was invited to the guild while this scene is open.</summary>
		public bool m_isInvited = false;

		/// <summary>Raised once the scene has been terminated (closed).</summary>
		public event AppUIEventHandler onTerminateEnd;

		public IEnumerator Start()
		{
			yield return WaitForLoadAsset();

			while (!ApplicationCore.dataReady)
			{
				yield return null;
			}

			if (sidePanel == null)
			{
				sidePanel = GetComponentInChildren<OwnerInformationTeamOtherSidePanel>(true);
			}
			if (sidePanel == null)
			{
				yield break;
			}

			sidePanel.onCloseFinish += OnCloseFinish;

			// 相手チームの情報を集める
			sidePanel.Setup();
			while (sidePanel.isReady == false)
			{
				yield return null;
			}

			WindowManager.ChangeTopBarDepth(300, false);
			sidePanel.Open();
			Basic.AllowInput = true;
		}

		void OnCloseFinish(UIElement element, object arg)
		{
			WindowManager.UndoTopBarDepth();
			TerminateScene();
		}

		public override void TerminateScene()
		{
			base.TerminateScene();
			if (onTerminateEnd != null)
			{
				onTerminateEnd(this, null);
			}
		}

		public override void OnDestroy()
		{
			sidePanel = null;
			base.OnDestroy();
		}
	}
}
