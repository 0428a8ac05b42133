/*
 * Defines integer BGM IDs and a table that maps each ID to its cue name, its acb/awb file names
 * and a main-BGM flag. BgmSelector turns scene or league state into one of these IDs, and
 * IsMainBgm reads the flag back from the table.
 */
using System.Collections.Generic;

// BGM識別ID。 IDをそのまま配列のインデックスとして使用するので、この列挙子の並び順を変更しないこと!!
static class BgmIDs
{
	// システムBGM

	public const int Title   =  1;

	// メインBGM
	public const int Minor   =  2;
	public const int Major   =  3;
	public const int Premier =  4;
	public const int Digest  =  5;

	// その他BGM
	public const int Team    =  6;
	public const int Guild   =  7;
	public const int GvG     =  8;


	/// <summary>
	/// BGM ID に対応する BgmCriInfo の Dictionary。
	/// <para>インデックスを BGM ID の値とするので、リストではなく Dictionary を使用しています。</para>
	/// </summary>
	public static readonly Dictionary<int, BgmCriInfo> InfoTable
		= new Dictionary<int, BgmCriInfo>()
	{
		// 順番を ID の値と一致させています。
		{ Title  , new BgmCriInfo(Title, "bgm_title", "BGM_01_title", isMain: true) },
		
		{ Minor  , new BgmCriInfo(Minor, "bgm_main_minor", "BGM_02_main_minor", isMain: true) },
		{ Major  , new BgmCriInfo(Major, "bgm_main_major", "BGM_03_main_major", isMain: true) },
		{ Premier, new BgmCriInfo(Premier, "bgm_main_premier", "BGM_04_main_premier", isMain: true) },
		{ Digest , new BgmCriInfo(Digest, "bgm_digest", "BGM_05_digest", isMain: true) },
		
		{ Team   , new BgmCriInfo(Team, "bgm_team", "BGM_06_team") },
		{ Guild  , new BgmCriInfo(Guild, "bgm_gvg_normal", "BGM_07_gvg_normal", isMain: true) },
		{ GvG    , new BgmCriInfo(GvG, "bgm_gvg_hard", "BGM_08_gvg_hard")},
	};
	
	// IDを使用してisMainBgmを取得する
	public static bool IsMainBgm(int bgmId) {
		// IDs absent from InfoTable give false instead of throwing, such as the 0 that BgmSelector
		// returns for Bgm.Other. Team (6) and GvG (8) are in the table but not flagged, so they
		// also give false, while Guild (7) gives true.
		BgmCriInfo info;
		if (InfoTable.TryGetValue(bgmId, out info)) {
			return info.isMainBgm;
		} else {
			return false;
		}
	}
}

public class BgmCriInfo
{
	public int Id;					// ID 固有番号
	
	/// <summary>acb ファイルまたは acf ファイルの名前</summary>
	public string CriAcbFilename;
	
	/// <summary>awb の名前</summary>
	public string CriAwbFilename;	// 省略時は acb と同じ名前
	
	public string CueName;
	
	/// <summary>メインBGMかどうか</summary>
	public bool isMainBgm;




	public BgmCriInfo(int id, string cueName, string criAcbFilename, string criAwbFilename = null, bool isMain = false)
	{
		Id = id;

		CueName = cueName;

		CriAcbFilename = criAcbFilename;
		// A null or empty awb name falls back to the acb name; for example, Title uses
		// "BGM_01_title" for both files.
		if (string.IsNullOrEmpty(criAwbFilename))
		{
			CriAwbFilename = criAcbFilename;
		}
		else
		{
			CriAwbFilename = criAwbFilename;
		}

		isMainBgm = isMain;
	}
}
