/*
 * Fallback match values, edited as an asset, that BaseballSettingsProxy and BaseballTeamDataProxy
 * read through BaseballSettingsProxy.Settings when scene info is absent.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    public class BaseballSettingsScriptableObject : ScriptableObject
    {
        public Object sceneData;
        public string sceneFileName;
        /// <summary>
        /// The Range attributes in this class only bound the inspector sliders; Unity does not
        /// check values assigned from code.
        /// </summary>
        [Range(1, 6)]
        public int stadiumLevel;
        public UIBaseballHelper.SceneType sceneType;
        public ConstBaseballCommon.Inning inning;
        public ConstBaseballCommon.TeamSide teamSide;
        public bool isNightGame;
        public int numGallery = 15000;
        public bool overrideTeamData;
        public Object teamData;
        [Range(1, 2)]
        public int umpireVoiceType;
        public ConstBaseballScene.UmpireStanceType umpireStanceType;
        [Range(1, 100)]
        public int ownerLevel;
        [Range(-1, 11)]
        public int homeNPB = -1;
        [Range(-1, 11)]
        public int visitorNPB = -1;
        public bool championShip;
        public UIBaseballHelper.GameType gameType;
    }
}
