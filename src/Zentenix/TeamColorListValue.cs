/*
 * Shows a single team color entry: an icon background picked by the spec's Category, the name, a
 * rank bar and a NEW mark. IconSet either looks the spec up by number through ApplicationModel or
 * takes it directly. Both paths end in SimpleInfoSet, which the main panel's list also calls
 * directly for each row.
 */
using Zentenix;
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
public class TeamColorListValue : MonoBehaviourExtends
{
    [System.Serializable]
    public class TeamColorItem
    {
        public UISprite IconBG;
        public UILabel Name;
        public UISlider Bar;
        public GameObject NewMark;
    }

    #region public variables
    public TeamColorItem item;
    #endregion

    #region private variables
    /// <summary>
    /// The rank is divided by this value to fill the slider, e.g. rank 4 gives 0.5 and rank 8 gives
    /// a full bar.
    /// </summary>
    private const float MaxTeamColorRank = 8.0f;
    /// <summary>
    /// Category must be 0 to 3; any other value makes the dictionary indexer throw
    /// KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<int, string> teamColorSprite = new Dictionary<int, string>()
    {
        {0, "UIParts_teamcolor_common"},
        {1, "UIParts_teamcolor_fielder"},
        {2, "UIParts_teamcolor_pitcher"},
        {3, "UIParts_teamcolor_manager"}
    };
    #endregion

    #region public method

    /// <summary>
    /// アイコンセット
    /// </summary>
    /// <param name="teamColorNo">チームカラーID</param>
    public void IconSet(int teamColorNo)
    {
        TeamColorSpec spec = ApplicationModel.Instance.GetTeamColorSpec(teamColorNo);
        item.IconBG.spriteName = teamColorSprite[spec.Category];

        // The NEW mark is hidden on this path, because newColor defaults to false.
        SimpleInfoSet(spec);
    }

    /// <summary>
    /// アイコンセット
    /// </summary>
    /// <param name="spec">マスター</param>
    /// <param name="newColor">NEWフラグ</param>
    public void IconSet(TeamColorSpec spec, bool newColor)
    {
		item.IconBG.spriteName = teamColorSprite[spec.Category];

        SimpleInfoSet(spec, newColor);
    }

    /// <summary>
    /// NEWマーク削除
    /// </summary>
    public void DeleteNewMark()
    {
        item.NewMark.SetActive(false);
    }

    /// <summary>
    /// セット
    /// </summary>
    /// <param name="spec">マスター</param>
    /// <param name="newColor">NEWフラグ</param>
    public void SimpleInfoSet(TeamColorSpec spec, bool newColor = false)
    {
        item.Name.text = spec.Name;
        item.Bar.value = spec.Rank / MaxTeamColorRank;

        if (newColor == true)
        {
            item.NewMark.SetActive(true);
        }
        else
        {
            item.NewMark.SetActive(false);
        }
    }
    #endregion
}
}
