/*
 * Plain data holders and a lookup table for the present box: wrappers for a present receive
 * request and its result, a summary of power-up cards, and a localized category name for each item
 * type. The name table is built once, when PresentDefines is initialized, from whatever
 * TextManager returns at that moment.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;
using System;

namespace Zentenix.Present
{
	/// <summary>
	/// getCardInfos is declared as object, so readers must cast it to its concrete type.
	/// </summary>
	public class GetPresentCardInfo
	{
		public object getCardInfos;                                         // object getCardInfos[5] プレゼント：戦力アップカードのリスト
		public int presentCount;                                            // int presentCount プレゼント個数
		public int possesionPlayer;                                         // int possesionPlayer 所持人数
	}

	/// <summary>
	/// Names the box mode and the present IDs to receive; scoutAnimationSkipped starts as false, so
	/// the animation runs unless a caller sets it.
	/// </summary>
	public class PresentRecieveInfo
	{
		public CommonDefine.PresentBoxType itemType;						// 受け取る方法
		public List<long> itemIds;											// 受け取るプレゼントID
		public bool scoutAnimationSkipped = false;							// 得た年棒カードの演出を行わなくていいかどうか
	}
	/// <summary>
	/// Carries the same skip flag next to the server result, so whoever handles the result can
	/// decide on the animation without the original request.
	/// </summary>
	public class PresentRecieveResponse
	{
		public RecievePresentBox.Response response;							// レシーブ結果のレスポンス
		public bool scoutAnimationSkipped = false;							// 得た年棒カードの演出を行わなくていいかどうか
	}

	public class PresentDefines
	{
		/// <summary>
		/// A static readonly field is set up once, so the TextManager singleton must be ready on
		/// first use of PresentDefines, and later text changes are not picked up. Types mapped to
		/// String.Empty have no category label, and both consumable types share one label. A type
		/// outside these 21 keys makes the indexer throw KeyNotFoundException, so look names up
		/// with TryGetValue.
		/// </summary>
		public static readonly Dictionary<Zentenix.Define.ItemInfo.Type,string> PresentTypeDic = new Dictionary<Zentenix.Define.ItemInfo.Type, string>()
		{
			{ItemInfo.Type.Skill											,MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_SKILL)}					,
			{ItemInfo.Type.CardExp											,String.Empty}																						,
			{ItemInfo.Type.Exp												,String.Empty}																						,
			{ItemInfo.Type.Gold												,String.Empty}																						,
			{ItemInfo.Type.Stamina											,String.Empty}																						,
			{ItemInfo.Type.APAndBPMaxUp										,String.Empty}																						,
			{ItemInfo.Type.ScoutTicket										,MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_SCOUNTTICKET)}			,
			{ItemInfo.Type.RankupMaterialCard								,String.Empty}																						,
			{ItemInfo.Type.ContractTicket									,MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_CONTRACTTICKET)}			,
			{ItemInfo.Type.FrameUnlockTicket								,String.Empty}																						,
			{ItemInfo.Type.IconCategoryUnlockTicket							,String.Empty}																						,
			{ItemInfo.Type.NameEffectTicket									,String.Empty}																						,
			{ItemInfo.Type.TrainingTicket									,MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_TRAININGCARD)}			,
			{ItemInfo.Type.APAleady											,String.Empty}																						,
			{ItemInfo.Type.BPAleady											,String.Empty}																						,
			{ItemInfo.Type.APRecover										,String.Empty}																						,
			{ItemInfo.Type.BPRecover										,String.Empty}																						,
			{ItemInfo.Type.TeamPowerRecover									,MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_MP_RECOVER_TICKET)}			,
			{ItemInfo.Type.GachaTicket										,MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_GACHATICKET)}				,
			{ItemInfo.Type.ConsumableItem									,MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_ITEM)}					,
			{ItemInfo.Type.ConsumableRecoveryItem							,MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_ITEM)}					,
		};
	}
}
