/*
 * Starts the uniform and logo editing screen once application data and assets are ready, and adds
 * the top bar in preview mode if it is missing. The first scene parameter chooses logo-only mode,
 * which reads the logo int at index 1, or uniform mode, which reads the uniform list, logo,
 * premium flag and fan team id. In either mode it requests the matching screen transition and then
 * posts the setup cue. Without parameters it posts UniformSetup with null and 0. A Close cue
 * terminates the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; using Zentenix;

namespace Zentenix
{
/// <summary>
/// UI画面 ユニホーム・ロゴ編集
/// </summary>
public class UniformLogoEditSceneWorker : SceneWorker, ICueReceiver<UniformLogoEditCue>
{
	private Cue.CallBackTable<UniformLogoEditCue> callBackTable;

	public IEnumerator Start()
	{
		AddCueReceiver(Cue.Stream.UniformLogoEdit, this);

		while( ! ApplicationCore.dataReady )
		{
			yield return null;
		}

		yield return WaitForLoadAsset();

		// オーナー画面の上に表示するのでトップバー追加
		if (isPreview == true)
		{
			var topBar = SceneManager.FindWorker<TopBarSceneWorker>(); 
			if (topBar == null)
			{
				SceneManager.AddScene(ScenePattern.TopBar);
			}
		}

		object[] parameters = SceneManager.GetParameter(ScenePattern.UniformLogoEdit);
		if (parameters != null)
		{
			bool is_team_logo = (bool)parameters[0];
			if( is_team_logo )
			{
				int teamLogo = (int)parameters[1];
				yield return WaitTask(ProtocolCommon.RequestTransitionScreen(5, null));	// ロゴ画面
				PostCue( new UniformLogoEditCue(Cue.Category.UI, UniformLogoEditCue.Id.TeamLogoSetup).With(teamLogo) );
			}
			else
			{
				var uniform_list = parameters[1] as List<ProtocolService.Param.UniformInfo>;
				int teamLogo = (int)parameters[2];
				bool isPremium = (bool)parameters[3];
				int fanTeamId = (int)parameters[4];

				// Setup goes ahead only when the list has exactly two entries. Otherwise no setup
				// cue is posted.
				if( uniform_list != null && uniform_list.Count == 2 )
				{
					UniformLogoEditUniformPanel.UniformTeamLogo uniform_team_logo
						= new UniformLogoEditUniformPanel.UniformTeamLogo();

					uniform_team_logo.uniformInfoList = uniform_list;
					uniform_team_logo.teamLogo = teamLogo;
					uniform_team_logo.isPremium = isPremium;
					uniform_team_logo.fanTeamId = fanTeamId;
					yield return WaitTask(ProtocolCommon.RequestTransitionScreen(4, null));	// ユニフォーム画面
					PostCue( new UniformLogoEditCue(Cue.Category.UI, UniformLogoEditCue.Id.UniformSetup).With(uniform_team_logo) );
				}
			}
		}
		else
		{
			PostCue( new UniformLogoEditCue(Cue.Category.UI, UniformLogoEditCue.Id.UniformSetup).With(null).With(0) );
		}
	}

	// オブジェクトの破棄
	public override void OnDestroy()
	{
		RemoveCueReceiver(this);
		base.OnDestroy();
	}

	/// <summary>
	/// 受け取ったキュー
	/// </summary>
	/// <param name="cue">キューのデータ</param>
	public void OnReceivedCue(UniformLogoEditCue cue)
	{
		if (callBackTable == null)
		{
			// The table is built on first use and handles only Close. Other cue ids fall to
			// whatever Execute does with unknown ids.
			callBackTable = new Cue.CallBackTable<UniformLogoEditCue>() {
				{ UniformLogoEditCue.Id.Close,			OnReceivedCue_Close },
			};
		}
		callBackTable.Execute(cue);
	}

	/// <summary>
	/// 受け取ったキュー：クローズ
	/// </summary>
	/// <param name="cue">キューのデータ</param>
	private void OnReceivedCue_Close(UniformLogoEditCue cue)
	{
		TerminateScene();
	}
}
}
