/*
 * Defines top-bar cues on Stream.TopBar, storing the Id as an int in the Cue base and recovering
 * its name through idName. UpdateNewsParam carries two protocol lists together in one object:
 * banner entries and flow-text entries.
 */
using System.Collections.Generic;

namespace Zentenix
{
using Param = ProtocolService.Param;

public class TopBarCue : Cue
{
    public TopBarCue(Category category, Id id)
        : base(Stream.TopBar, category, (int)id)
    {
    }

    protected override string idName
    {
        get { return ((Id)id).ToString(); }
    }

    public enum Id
    {
        UpdateAll,
        UpdatePoint,
        UpdateYP,
        UpdateTsukuroTama,
        UpdateNews,
        ResetNews,
        Logout,
        Config,
        BannerOpen,
        BannerClose,

        /// <summary>
        /// The To... members run as one block from ToTournament to ToWeb, each with its own
        /// sequential value. Adding new members after BannerHide keeps all of these values stable.
        /// </summary>
        ToTournament,//大会へ移動ボタン
        ToEvent,//イベントへ移動ボタン
        ToShopGacha,//ガチャ画面へ移動ボタン
        ToShopShop,//ショップモードへ移動ボタン
        ToShopPlatinum,//プラチナリーグモードへ移動ボタン
        ToShopNormalScout,//一般へ移動ボタン
        ToShopSpecialScout,//特別へ移動ボタン
        ToAbroad,//海外留学
        ToSkillSetting,//スキル設定ボタン
        ToSkillSynthesis,//スキル合成ボタン
        ToSupportcentor,//サポートセンターボタン
        ToMakingPlayer,//選手製作ボタン
        ToContractExtension,//契約延長ボタン
        ToFanclub,//ファンクラブボタン
        ToHometown,//帰省ボタン
        ToExcitematch,//盛り上がれ勝利へ移動ボタン
        ToWeb,//Webボタン

        CheckOwnerLevelupEvent,

        OpenFriendFollowListSortWindow,

        TukutamaShopOpen, //つくって球団購入ページを開いたときのキュー
        OpenedTsukuDama,
        ClosedTsukuDama,
        // バナー
        BannerShow,
        BannerHide,
    }

    public class UpdateNewsParam
    {
        /// <summary>
        /// Neither list has an initializer, so either may be null when the object arrives.
        /// </summary>
        public List<Param.BannerInfo> bannerInfoList;
        public List<Param.FlowTextInfo> flowTextInfoList;
    }
}
}
