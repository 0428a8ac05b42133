/*
 * Drives the rarity-up challenge panel in the scout scene. It listens on the Scout cue stream:
 * MainPanelOpen caches the ScoutModel, RarityUpBonusCardSet fills the panel with a card and opens
 * it, and a RarityUp BonusTimeEnd closes it. The YP button checks ypcost against the player's ap
 * and starts the challenge directly. The YC button opens a confirm panel that is handed
 * StartRarityUpChallenge and the YC cost. The challenge coroutine calls the server, updates the
 * top-bar points and plays the evolution and result animations, then refreshes scout info.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CautionPanelStyle = Zentenix.Scout.ScoutCautionPanelType;

namespace Zentenix
{
	public class RarityUpChallengePanel : UIElement, ICueReceiver<ScoutCue>
	{
		/// <summary>
		/// Base costs multiplied by the cost argument in GetRarityUpTP; for example legend 1 with
		/// cost 2 gives 1500 * 2 = 3000.
		/// </summary>
		private const int NormalYP = 1000;		//通常消費
		private const int LegendYP = 1500;       //伝説消費
		/// <summary>
		/// Type codes sent to RequestPlayRarityUpScout; also used to decide whether the YP display
		/// offset applies.
		/// </summary>
		private const int YPChallenge = 1;		//YPを使ってランク上スカウト
		private const int YCChallenge = 2;      //YCを使ってランク確定スカウト

		[System.Serializable]
		public class PanelCollection
		{
			public UIButton ypButton;
			public UIButton ycButton;
			public UILabel ycButtonLabel;
			public UILabel ypLabel;
			public UIButton returnButton;
			public GameObject cardParent;
			public UILabel nameCaption;
			public UILabel rareCaption;
			public UILabel noUpCaption;
			public BonusCountValues timer;
			public GameObject effect;
		}

		public PanelCollection collection;		//パネルの構成物一覧。
		/// <summary>
		/// Reset to 0 in Start and changed only by GetRarityUpTP. The YP button compares it with
		/// ap, and the challenge subtracts it from the shown points.
		/// </summary>
		public int ypcost;						//消費YP

		public Camera scoutSceneCamera;
		public ScoutAnimationManager scoutAnimationManager;
		ScoutSceneWorker worker;
		Zentenix.ProtocolService.Param.HitPlayerInfo info;
		/// <summary>
		/// Label texts captured in Start, before any card has been set on the panel.
		/// </summary>
		string saveNameString;
		string saveRareString;

		void Start()
		{
			// Registered here and removed in OnDestroy, so cues stop arriving once the panel is
			// destroyed.
			AddCueReceiver(Cue.Stream.Scout, this);
			ypcost = 0;
			saveNameString = collection.nameCaption.text;
			saveRareString = collection.rareCaption.text;
			worker = SceneManager.FindWorker<ScoutSceneWorker>();

			EventDelegate.Add(collection.ycButton.onClick, OnClickYCButton);
			EventDelegate.Add(collection.ypButton.onClick, OnClickYPButton);
			EventDelegate.Add(collection.returnButton.onClick, OnClickReturnButton);

		}

		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			base.OnDestroy();
		}

		Cue.CallBackTable<ScoutCue> callBackTable;
		ScoutModel Scout;
		public void OnReceivedCue(ScoutCue cue)
		{
			// The dispatch table is built on the first cue and reused for every later one.
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<ScoutCue>() {
					{ ScoutCue.Id.MainPanelOpen, OnReceivedCue_MainPanelOpen },
					{ ScoutCue.Id.RarityUpBonusCardSet, OnReceivedCue_CardSet },
					{ ScoutCue.Id.BonusTimeEnd, OnReceivedCue_BonusTimeEnd }
				};
			}
			callBackTable.Execute(cue);
		}

		void OnReceivedCue_CardSet(ScoutCue cue)
		{
			var param = (ScoutCue.RarityUpCardParam)cue.parameter;
			AddRarityUpCard(param.info);
		}

		void OnReceivedCue_MainPanelOpen(ScoutCue cue)
		{
			// Only the first MainPanelOpen model is kept. OnClickYPButton reads Scout, so that cue
			// must arrive before the YP button is pressed.
			if (Scout == null)
			{
				Scout = (ScoutModel)cue.parameter;
			}
		}

		void OnReceivedCue_BonusTimeEnd(ScoutCue cue)
		{
			// The parameter is a boxed int converted to the bonus enum; ending timers for other
			// bonuses are ignored.
			var id = (Zentenix.Scout.ScoutBonusId)(int)cue.parameter;
			if (id != Zentenix.Scout.ScoutBonusId.RarityUp)
			{
				return;
			}
			ClosePanel();
		}

		void OnClickYCButton()
		{
			SeHandler.Instance.Play(0);
			// useYC copies the current useYCpoint, which stays 0 until the request in
			// CoSetUseSCLabel has answered.
			PostCue(
				new ScoutCue(Cue.Category.UI, ScoutCue.Id.BonusConfirmPanelOpen).With(new ScoutCue.BonusConfirmParam()
				    {
						type = CautionPanelStyle.YCUseRarityUpConfirm,
						act = StartRarityUpChallenge,
						useYC = useYCpoint
					})
			);
		}

		void OnClickYPButton()
		{
			SeHandler.Instance.Play(0);
			// Too few points opens the caution panel and stops. Otherwise the challenge runs with
			// ycFlg false, which selects the YP type.
			if (ypcost > Scout.scoutInfo.pointInfo.ap)
			{
				PostCue(
					new ScoutCue(Cue.Category.UI, ScoutCue.Id.ScoutCautionPanelOpen)
				);
				return;
			}
			StartRarityUpChallenge(false);
		}

		void OnClickReturnButton()
		{
			SeHandler.Instance.Play(1);
            ClosePanel();
		}

		void StartRarityUpChallenge(bool ycFlg)
		{
            // MainPanelUpdate is posted right after the coroutine starts, before the server has
            // answered.
            StartCoroutine(CoGetRarityUpScoutAnimation(ycFlg));
			PostCue(
				new ScoutCue(Cue.Category.UI, ScoutCue.Id.MainPanelUpdate)
			);
		}

		public void AddRarityUpCard(Zentenix.ProtocolService.Param.PlayerInfo info)
		{
			var pInfo = new PlayerInfoExtends(info);
            var p = PlayerInfoExtends.GetPlayerSpec(pInfo.playerInfo);
			// The card texture load and the YC cost request run as separate coroutines while the
			// captions below are filled.
			StartCoroutine(worker.CoLoadBigCardTexture(pInfo, collection.cardParent, scoutSceneCamera, BigCardLoader.Mode.CardOnly));
			StartCoroutine(CoSetUseSCLabel());

			collection.ypLabel.text = GetText(TextId.SCOUT_RARITY_UP_YP);
			collection.nameCaption.text = saveNameString;
			collection.rareCaption.text = saveRareString;
			var rarity = (Zentenix.Define.Player.Rarity)info.rare;
			// Wildcards must be set before GetText, which expands them into the template text.
			SetWildCard(TextWildCard.LastName, p.LastName);
			collection.nameCaption.text = GetText(TextId.SCOUT_RARITY_UP_PLAYER_CONFIRM);
			// The next rarity is shown only while rarity + 1 is within Max. At Max itself, the
			// rare caption is hidden and noUpCaption is shown instead.
			if( ((int)rarity + 1) <= (int)Zentenix.Define.Player.Rarity.Max)
			{
				collection.rareCaption.gameObject.SetActive(true);
				collection.noUpCaption.gameObject.SetActive(false);
				SetWildCard(TextWildCard.RarityDirect, rarity.ToString());
				SetWildCard(TextWildCard.RarityUpDirect, ((Zentenix.Define.Player.Rarity)((int)rarity + 1)).ToString());
				collection.rareCaption.text = GetText(TextId.SCOUT_RARITY_UP_LATER);
			}
			else
			{
				collection.rareCaption.gameObject.SetActive(false);
				collection.noUpCaption.gameObject.SetActive(true);
			}
			collection.timer.BonusEffectSet((int)Zentenix.Scout.ScoutBonusId.RarityUp, worker.timer.GetTimeString());
            // OpenPanel waits 0.3 seconds before showing the effect and opening.
            StartCoroutine(OpenPanel());
		}

        private int useYCpoint;
		public IEnumerator CoSetUseSCLabel()
		{
			bool finish = false;
			// The callback stores the YC cost and sets finish; the loop below checks it once per
			// frame.
			ProtocolCommon.RequestGetUseSCCount(Zentenix.Define.CommonDefine.ConsumptionSce.ChallengeOptimal, response =>
			    {
					finish = true;
					useYCpoint = response.useSC;
				});
			while (!finish)
			{
				yield return null;
			}
			SetWildCard(TextWildCard.ConstValue2, useYCpoint.ToString());
			collection.ycButtonLabel.text = GetText(TextId.SCOUT_RARITY_UP_CERTAINTY);
		}

		public IEnumerator CoGetRarityUpScoutAnimation(bool ycFlg)
		{
			int type = ycFlg ? YCChallenge : YPChallenge;
			var info = new Zentenix.ProtocolService.Param.HitPlayerInfo();
			// Value passed on to the animation if the response leaves it unchanged.
			var isSuccess = 2; //標準の表演出

			var servicePlayRarityUp = worker.RequestPlayRarityUpScout(type, response =>
			{
				info = response.evolutionPlayer;
				isSuccess = response.isSuccess;
				ClosePanel();
			});
			yield return WaitTask(servicePlayRarityUp);
			// Only a version error ends the coroutine here; other status codes continue into the
			// animation.
			if (servicePlayRarityUp.statusCode == ProtocolStatusCode.ErrorVersionInvalid)
            {
                yield break;
            }

            scoutAnimationManager.gameObject.SetActive(true);

			int offsetYP = 0;
			// For a YP challenge with isSuccess above 0, the shown ap is lowered by ypcost for the
			// length of the animation and then raised again in the callback. For example, 5000 ap
			// with a cost of 1000 shows 4000, then 5000.
			if (type == YPChallenge && isSuccess > 0)
			{
				servicePlayRarityUp.response.pointInfo.ap -= ypcost;
				offsetYP = ypcost;
			}
			var task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(servicePlayRarityUp.response.pointInfo));
			yield return WaitTask(task);
            yield return StartCoroutine(worker.CoRequestGetScoutInfo());

			List<Zentenix.ProtocolService.Param.PlayerInfo> materialList = new List<Zentenix.ProtocolService.Param.PlayerInfo>();
			// The hit player becomes the single material card, after its remaining count is set
			// from ScoutDefines.
			info.hitPlayer.remaining = Zentenix.Scout.ScoutDefines.GetReminingNum();
			materialList.Add(info.hitPlayer);

			scoutAnimationManager.SetScoutData(scoutSceneCamera, info.player, materialList, info.evolutionPlayer, scoutAnimationManager.gameObject, isSuccess, () =>
			{
				//表示を戻す必要がある数値を表示する。
				if (offsetYP > 0)
				{

					worker.ChangeVisibleTopBar(true);
					servicePlayRarityUp.response.pointInfo.ap += offsetYP;
					PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(servicePlayRarityUp.response.pointInfo));
				}
				else
				{
					worker.ChangeVisibleTopBar(true);
				}
			});
			// The top bar is hidden before the animations; the SetScoutData callback shows it
			// again.
			worker.ChangeVisibleTopBar(false);
			scoutAnimationManager.ClearScoutAnimation();
			yield return StartCoroutine(scoutAnimationManager.EvolutionAnimation(false));
            yield return StartCoroutine(scoutAnimationManager.BonusScoutResult(info));

            //スカウト情報を更新して、パネルの残時間を変更する
            yield return StartCoroutine(worker.CoRequestGetScoutInfo());
            PostCue(
 		        new ScoutCue(Cue.Category.UI, ScoutCue.Id.MainPanelUpdate)
			);
			yield return null;
			// The animation object is switched off one frame after MainPanelUpdate is posted.
			scoutAnimationManager.gameObject.SetActive(false);
		}


		//スカウトにかかるランクアップTPを取得
		void GetRarityUpTP( int legend , int cost )
		{
			int value = NormalYP;
			// Only legend == 1 uses LegendYP; every other value uses NormalYP.
			if( legend == 1)
			{
				value = LegendYP;
			}
			ypcost = value * cost;
			SetWildCard(TextWildCard.YP, ypcost.ToString());
			collection.ypLabel.text = GetText(TextId.SCOUT_RARITY_UP_YP);
		}

		public void ClosePanel()
		{
			collection.effect.SetActive(false);
            Close();
			// Removes loaded cards from cardParent but keeps the child named "Effect", so the next
			// AddRarityUpCard starts from an empty parent.
			foreach ( Transform trans in collection.cardParent.gameObject.transform)
			{
				if( trans.name != "Effect")
				{
					Destroy(trans.gameObject);
				}
			}
		}
		public IEnumerator OpenPanel()
		{
			yield return new WaitForSeconds(0.3f);
			SeHandler.Instance.Play(3);
			collection.effect.SetActive(true);
			Open();
		}
	}
}
