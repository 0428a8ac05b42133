/*
 * Shows one facility's next-level preview and the list of conditions needed to level it up, and
 * turns the level-up button on once every condition is met. A FirstUpdate cue supplies the
 * LevelUpInfo and opens the window. After a short delay, CoOpen fills the facility header through
 * SetInstitutionCollection, which hands off to a per-type setup method, and then builds the
 * condition icons through SetLevelUpIcon. Icon clicks and the level-up button both go through
 * CoDistinctionPanelOpen, which posts cues that open child panels. When a child item panel closes,
 * its cue raises the satisfied count and rechecks the icons and the button. The fields LevelUp,
 * GetItemNum, icon and LevelUpButton are set during opening and read by LevelUpButtonCheck; the
 * static ItemRetrieveCheck tests one condition against the application model.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService.Param;
using Zentenix.HomeTown;

namespace Zentenix
{
	public class LevelUpMainPanel : UIElement
				, ICueReceiver<LevelUpCue>
	{
		/// <summary>
		/// At or above this level the level-up button is disabled and the header shows the level as
		/// fixed text instead of a current-to-next pair.
		/// </summary>
		private const int MaxLv = 10;
		/// <summary>
		/// Per-icon stagger added to the start delay: icon i waits 0.6 + 0.1 * i seconds, so the
		/// third icon (i = 2) starts sliding at 0.8 s.
		/// </summary>
		private const float ListAnimationDeley = 0.1f;
		private const float ListStartAnimationDeley = 0.6f;
		/// <summary>
		/// With this many conditions or fewer, the icons are centered and drag scrolling is
		/// removed; with more, they are laid out left to right and scroll.
		/// </summary>
		private const int MaxIconNum = 5;	//一ページ表示数
		private const int IconSize = 144;	//アイコンサイズ
		/// <summary>
		/// Added to both the current and the next max player counts when addNumPlatinum is 1.
		/// </summary>
		private const int PlatinumStudyAddNum = 2;              //プラチナに紐づくハワイの追加人数

		public InstitutionCollection institution;
		/// <summary>
		/// Indexed by condition count minus one; any count at or beyond the array length uses the
		/// last entry.
		/// </summary>
		public IconAreaCollection[] iconArea;

		public GameObject OpenWindowObject;
		public GameObject IconPrefab;

		public UILabel IconNumLabel;
		public UILabel IconLevelLabel;

		public FacilityPrefabManager facilityPrefabManager;

		// ハイライト同期のためメイン画面６条件のボタン追加
		public UIButton leftArrowButton;
		public UIButton rightArrowButton;
		public UIButton closeButton;

		/// <summary>
		/// Built on the first received cue and reused afterwards.
		/// </summary>
		private Cue.CallBackTable<LevelUpCue> cueCallBackTable = null;

		/// <summary>
		/// Set only by the first FirstUpdate cue; a later FirstUpdate keeps the first value.
		/// </summary>
		private LevelUpInfo LevelUp = null;
		/// <summary>
		/// Number of satisfied conditions. It is seeded from the conditions with isComplete == 1
		/// and raised by one per LevelUpItemPanelClose cue; LevelUpButtonCheck compares it with
		/// conditions.Count.
		/// </summary>
		private int GetItemNum = 0;
		/// <summary>
		/// Icon area chosen in SetLevelUpIcon; the loop there declares a local of the same name, so
		/// the field is reached as this.icon.
		/// </summary>
		private IconAreaCollection icon = null;
		/// <summary>
		/// Stays null until SetLevelUpIcon picks an area, and LevelUpButtonCheck returns early
		/// while it is null.
		/// </summary>
		private UIButton LevelUpButton = null;


		/// <summary>
		/// Horizontal step between icons in the centered layout.
		/// </summary>
		int widthX = IconSize;						//アイコンサイズ毎にアイコンを整列させるためのサイズ


		/// <summary>
		/// Starting x offset by icon count, used only when the count is at most MaxIconNum. With 3
		/// icons the targets are -144, 0 and 144.
		/// </summary>
		Dictionary<int, int> widthPosition = new Dictionary<int, int>()	//何個アイコンがるか個数別に開始位置を調整（6だけは各自で作成するならここでの管理は不要）
		{ {1, 0}, {2, -72}, {3, -144}, {4, -226}, {5, -293}, {6, 0}};

		// ================================ public メソッド
		private void Start()
		{
			// Replaces whatever was assigned in the inspector with the singleton instance, which
			// PutFacilityImage then uses.
			facilityPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;
			// Registers for the LevelUp stream so OnReceivedCue gets cues; OnDestroy removes the
			// registration.
			AddCueReceiver(Cue.Stream.LevelUp, this);
			// Rewinds the window's tweens so CoOpen's Play(true) runs them from the start.
			OpenWindowObject.gameObject.ResetToBeginning();

			// ハイライト同期のためメイン画面６条件のボタン追加
			EventDelegate.Add( closeButton.onClick, delegate()
			{
				// This handler only adds the close sound to the button's click.
				SeHandler.Instance.Play( (int)eSE.SE_ID_CMN_CLOSE );
			} );

		}

		/// <summary>
		/// 破棄時
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			// Unregisters so cues are no longer delivered to a destroyed panel.
			RemoveCueReceiver(this);
			this.IconPrefab = null;
		}

		/// <summary>
		/// Cueを受け取る
		/// </summary>
		public void OnReceivedCue(LevelUpCue cue)
		{
			if (this.cueCallBackTable == null)
			{
				this.cueCallBackTable = new Cue.CallBackTable<LevelUpCue>
				{
					{LevelUpCue.Id.FirstUpdate, OnReceivedCue_FirstUpdate},
					{LevelUpCue.Id.LevelUpItemPanelClose, OnReceivedCue_LevelUpConfirm},
					{LevelUpCue.Id.LevelUpEnd, OnReceivedCue_Close},
				};
			}
			// Dispatches the cue to the handler registered for its id in the table above.
			this.cueCallBackTable.Execute(cue);
		}

		public void OnClickGoToMain()
		{
			// Posts LevelUpEnd with false; OnReceivedCue_Close in this panel calls Close only for
			// true, so this cue does not close it here.
			this.PostCue(new LevelUpCue(Cue.Category.UI, LevelUpCue.Id.LevelUpEnd).With(false));
		}

		// ================================ private メソッド
		private void OnReceivedCue_Close(LevelUpCue cue)
		{
			// The parameter must be a bool, or the cast throws.
			var isClose = (bool)cue.parameter;
			if (isClose)
			{
				// 本画面を閉じる
				Close();
			}
		}
		private void OnItemDetailOpen(GameObject icon)
		{
			// Input stays blocked until CoDistinctionPanelOpen finishes and turns it back on.
			Basic.AllowInput = false;
			StartCoroutine(CoDistinctionPanelOpen(icon));
		}

		/// <summary>
		/// Handler for the level-up button; it runs the same coroutine with no icon, which selects
		/// the level-up path.
		/// </summary>
		private void OnLevelUpOpen()
		{
			Basic.AllowInput = false;
			StartCoroutine(CoDistinctionPanelOpen());
		}

		/// <summary>
		/// A non-null icon opens that condition's item panel; null means the level-up button was
		/// pressed.
		/// </summary>
		IEnumerator CoDistinctionPanelOpen(GameObject icon = null)
		{
			// ハイライト同期のためメイン画面６条件の決定音変更
			SeHandler.Instance.Play( (int)eSE.SE_ID_CMN_CONFIRM );

			// Waits 0.3 s after the confirm sound before posting; input stays disabled during this
			// time.
			yield return new WaitForSeconds(0.3f);

			if(icon != null)
			{
				this.PostCue(new LevelUpCue(Cue.Category.UI, LevelUpCue.Id.LevelUpItemPanelOpen).With(icon));
			}
			else
			{
				// When the task count has reached the maximum (for example max 3 and 3 tasks), an
				// error cue is posted instead of opening the level-up panel.
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.maxTaskCount <= MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo.Count ) {
					// タスク数が上限に達している時
					// Yesキャンセルはなしのエラーだけのウインドウ出す
					this.PostCue(new LevelUpCue(Cue.Category.UI, LevelUpCue.Id.ConstructionError));
				} else {
					// Passes this facility's type and time from LevelUp.param to the level-up
					// panel.
					this.PostCue(new LevelUpCue(Cue.Category.UI, LevelUpCue.Id.LevelUpPanelOpen).With(new LevelUpCue.FacilityParam()
					{
						type = LevelUp.param.type,
						time = LevelUp.param.time,
					}));
				}
				
			}
			// Re-enabled on every branch after the cue has been posted.
			Basic.AllowInput = true;
		}

		void OnReceivedCue_FirstUpdate(LevelUpCue cue)
		{
			// Only the first cue's data is stored.
			if (LevelUp == null)
			{
				LevelUp = (LevelUpInfo)cue.parameter; //データの取得
			}

			// Opens the window now; the content is filled later by CoOpen after its delay.
			this.Open();

			StartCoroutine(CoOpen());

			// Lifts the input guard once opening has started.
			WindowManager.InputGuard(false);
		}

		//子供のウィンドウが消えて１つめのアイコンを消した分
		void OnReceivedCue_LevelUpConfirm(LevelUpCue cue)
		{
			// One more condition counts as satisfied per closed item panel, and the "Num / MaxNum"
			// label is rebuilt from it.
			GetItemNum++;

			SetWildCard(TextWildCard.Num, GetItemNum.ToString());
			SetWildCard(TextWildCard.MaxNum, LevelUp.conditions.Count.ToString());
			IconNumLabel.text = this.GetText(TextId.HOMETOWN_LEVELUP_CONDITION);

			//条件を満たさなくなったアイテムのチェック印を外す
			foreach (Transform trans in this.icon.Scroll.transform)
			{
				var script = trans.GetComponent<LevelUpIconValue>();
				if (script.iconSetFlg)
				{
					bool retrave= ItemRetrieveCheck(script.itemId);
					if (retrave==false)
					{
						script.CheckmarkOff();
					}
				}
			}
			// Re-evaluates the button with the updated count.
			LevelUpButtonCheck();
        }

		IEnumerator CoOpen()
		{
			// Waits 0.4 s, then lays out the header and icons before playing the open tweens.
			yield return new WaitForSeconds(0.4f);

			//施設の情報設置
			this.SetInstitutionCollection();

			//レベルアップに必要なアイテム設置
			this.SetLevelUpIcon();

			// Plays every UIPlayTween on the window object forward.
			var playTweens = OpenWindowObject.GetComponents<UIPlayTween>();
			foreach (var tween in playTweens)
			{
				tween.Play(true);
			}
		}

		/// <summary>
		/// アイコン変更
		/// </summary>
		private void SetLevelUpIcon()
		{
			this.closeButton.gameObject.SetActive( true );

			// With no conditions, both labels are cleared and no icon area is set up;
			// LevelUpButtonCheck returns at once if no button has been chosen yet.
			if (LevelUp.conditions.Count <=0)
			{
				this.LevelUpButtonCheck();

				this.IconNumLabel.text = string.Empty;
				this.IconLevelLabel.text = string.Empty;
				return;
			}

			// Seeds the satisfied count from the conditions the data already marks complete.
			GetItemNum = LevelUp.conditions.Where(n => n.isComplete== 1).Count();
			SetWildCard(TextWildCard.Num, GetItemNum.ToString());
			SetWildCard(TextWildCard.MaxNum, LevelUp.conditions.Count.ToString());
			IconNumLabel.text = this.GetText(TextId.HOMETOWN_LEVELUP_CONDITION);
			
			// Value2 is the next level, the current level plus one.
			SetWildCard(TextWildCard.Value2, (LevelUp.param.level+1).ToString() );
			IconLevelLabel.text = this.GetText(TextId.HOMETOWN_LEVELUP_NEXT);

			// Chooses the area sized for the condition count: with 3 areas, 2 conditions use
			// iconArea[1] and 7 conditions use iconArea[2].
			if (LevelUp.conditions.Count >= iconArea.Length)
			{
				 icon = iconArea[iconArea.Length-1];
			}
			else
			{
				icon = iconArea[LevelUp.conditions.Count-1];
			}
			//各要素をOnにしてAddイベントを登録
			this.LevelUpButton = icon.LevelUp;
			// Wires the chosen area's button to OnLevelUpOpen.
			EventDelegate.Add(LevelUpButton.onClick, OnLevelUpOpen);

			icon.IconArea.gameObject.SetActive(true);
			// Clears icons from an earlier build; Unity's Destroy takes effect at the end of the
			// frame.
			foreach (Transform trans in icon.Scroll.transform)
			{
				UnityEngine.Object.Destroy(trans.gameObject);
			}

			//アイコン設置
			List<GameObject> objList = new List<GameObject>();
			foreach (var conditions in LevelUp.conditions)
			{
				// The local icon shadows the field; the parent is reached through this.icon.
				GameObject icon = NGUITools.AddChild(this.icon.Scroll.gameObject, IconPrefab);
				icon.SetActive(true);

				// Icons that all fit need no drag scrolling, so the drag component is removed.
				if (LevelUp.conditions.Count <= MaxIconNum)
				{
					UnityEngine.Object.Destroy(icon.GetComponent<UIDragScrollView>());
				}

				objList.Add(icon);
				var item = icon.GetComponent<LevelUpIconValue>();

				// If the condition is met now, a complete one gets IconValueOff and an incomplete
				// one gets a check mark.
				if (ItemRetrieveCheck(conditions.conditionId) == true)
				{
					if (conditions.isComplete == 1)
					{
						item.IconValueOff(conditions.conditionId);
					}
					else
					{
						item.CheckmarkSet();
					}
				}
				item.IconValueSet(conditions.conditionId);
				// Clicking an icon routes the icon object to OnItemDetailOpen.
				item.OnClickAction = (target) => OnItemDetailOpen(target);

				// Complete conditions get IconValueOff again after IconValueSet.
				if (conditions.isComplete == 1)
				{
					item.IconValueOff(conditions.conditionId);
				}
			}

			//5アイテムまで設置
			var half = this.icon.Scroll.panel.width;

			// Capped at MaxIconNum so it is a valid key of widthPosition.
			int itemNum = Math.Min(objList.Count, MaxIconNum);

			for (int i = 0; i < objList.Count; i++)
			{
				var obj = objList[i].gameObject;
				var twPos = obj.GetComponent<TweenPosition>();
				twPos.from = new Vector3(half, 0, 0);

				// In scrolling layout icon i targets x = 144 * i, starting at 0.
				if (objList.Count>MaxIconNum)
				{
					twPos.to = new Vector3(IconSize * i, 0, 0);
				}
				else
				{
					twPos.to = new Vector3(widthPosition[itemNum] + widthX * i, 0, 0);
				}
				twPos.delay = ListStartAnimationDeley + ListAnimationDeley * i;
				// Places each icon at the start point at once so it waits there during its delay.
				obj.transform.localPosition = new Vector3(half, 0, 0);
			}

			//スクロールで戻る処理
			if (objList.Count > MaxIconNum)
			{
				// Scroll bounds for the centered child: the left bound is fixed at 288, and the
				// right bound is 144 * (n - 3); with 7 icons it is 576.
				var limitLeftX = 288;
				var limitRightX = IconSize * (objList.Count - 2) - IconSize;

				var scrollReturnSpeed = 0.05f;
				var centerOnChild = this.icon.Scroll.GetComponent<UICenterOnChild>();
				centerOnChild.onCenter = (GameObject go) =>
				{
					// A child centered outside the bounds nudges the scroll back by 0.05 and
					// returns without touching the arrows.
					if (limitLeftX > go.transform.localPosition.x)
					{
						this.icon.Scroll.Scroll(scrollReturnSpeed);
						return;
					}
					if (limitRightX < go.transform.localPosition.x)
					{
						this.icon.Scroll.Scroll(-scrollReturnSpeed);
						return;
					}

						// ハイライト同期のためメイン画面６条件の端までスライドしたら、
						// スライドのボタンを非活性に変更する
						int selectedIndex = objList.FindIndex( x => x == go );
						int range = 3;

						leftArrowButton.isEnabled = 
							( selectedIndex >= range );
						rightArrowButton.isEnabled =
							(( selectedIndex + 1 ) <= ( objList.Count - range ));
				};
			}

			LevelUpButtonCheck();
		}

		void LevelUpButtonCheck()
		{
			// No area has been chosen yet (for example, there are no conditions), so the button is
			// left unchanged.
			if (this.LevelUpButton == null)
			{
				return;
			}
			
			// The checks run in order and each one disables the button and returns; only when all
			// of them pass is it enabled.
			if (LevelUp.param.level >= LevelUpMainPanel.MaxLv)
			{
				LevelUpButton.isEnabled = false;
				return;
			}

			// Every condition must be counted as satisfied, so a count below conditions.Count
			// disables the button.
			if (GetItemNum < LevelUp.conditions.Count)
			{
				LevelUpButton.isEnabled = false;
				return;
			}

			// Any task with facilityKind 1 whose townItemId equals this facility's type disables
			// the button.
			if( MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo.FindAll( x => x.facilityKind == 1 && x.townItemId == LevelUp.param.type ).Count != 0 ) {
				LevelUpButton.isEnabled = false;
				return;
			}

			LevelUpButton.isEnabled = true;
		}

		/// <summary>
		/// Compares the application model's current values with the condition spec for id and
		/// returns false at the first requirement not reached. It returns true only when all of
		/// them are reached. Because it is static, it can be used without a panel instance.
		/// </summary>
		public static bool ItemRetrieveCheck(string id)
		{
			var condition = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingConditionSpec(id);

			//MPチェック
			var pointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp < condition.Mp)
			{
				return false;
			}
			//ASPチェック
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap < condition.Yp)
			{
				return false;
			}
			//オーナーレベルチェック
			if( MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel < condition.OwnerLevel
			   || OwnerGradeManager.GetOwnerLevelFromGrade( pointInfo.grade, pointInfo.grade_level, MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel ) < condition.OwnerLevel ) {
				return false;
			}
			//人口チェック
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.population < condition.Population)
			{
				return false;
			}
			//生活チェック
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.life < condition.Life)
			{
				return false;
			}
			//経済チェック
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.economy < condition.Economy)
			{
				return false;
			}
			//娯楽チェック
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.amusement < condition.Amusement)
			{
				return false;
			}
			//交通チェック
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.traffic < condition.Traffic)
			{
				return false;
			}
			//リーグレーティングチェック
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueRankType < condition.League)
			{
				return false;
			}
			//スタジアムのレベルチェック
			if (condition.StadiumLevel > 0)
			{
				var _footballClub = MonoBehaviourSingleton<ApplicationModel>.Instance.ballClubFacilityInfoDictonary[(int)BallClubFacilityType.Stadium];
				var _Spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec(_footballClub.facilityId);

				//スタジアムのレベルが足りない
				if (_Spec.Level < condition.StadiumLevel)
				{
					return false;
				}
			}

			// The facility check runs only when both the company id and the required level are
			// positive.
			if (condition.CompanyId > 0 && condition.CompanyLevel > 0)
			{
				var _condition_Status = new FacilityInfo();
				// Starts at -1 and is filled through ref by the lookup; after the call, only a
				// value of 3 fails the check.
				_condition_Status.status = -1;
				//機関チェックが行われる
				var max_facilitylevel = MonoBehaviourSingleton<ApplicationModel>.Instance.GetMaxLevelInExistFacility(condition.CompanyId, ref _condition_Status);
				// A highest existing level below the requirement fails the check.
				if (max_facilitylevel < condition.CompanyLevel)
				{
					return false;
				}

				//建てる途中の場合は建てていないと判定するためfalseを返す
				if (_condition_Status.status == 3)
				{
					return false;
				}
			}

			return true;
		}


		//各施設情報の設置
		private void SetInstitutionCollection()
		{
			// Cleared first, so a facility type not handled by the switch below keeps an empty
			// name and effect.
			institution.InstitutionName.text = string.Empty;
			institution.InstitutionLv.text = string.Empty;
			institution.InstitutionEffect.text = string.Empty;

			//レベルが10以上は
			if (LevelUp.param.level >= MaxLv)
			{
                // At max level the level text is the level label followed by a literal "10".
                institution.InstitutionLv.text = this.GetText(TextId.COMM_PARAMETER_LEVEL) + "10";
			}
			else
			{
                // Value is the current level and Value2 the next, filled into the next-info text.
                SetWildCard(TextWildCard.Value, LevelUp.param.level.ToString());
                SetWildCard(TextWildCard.Value2, (LevelUp.param.level + 1).ToString());
                institution.InstitutionLv.text = this.GetText(TextId.HOMETOWN_LEVELUP_NEXT_INFO);
			}

			// Removes the previous facility image before adding the prefab for this type and
			// level.
			institution.InstitutionImage.gameObject.DestroyChildren();
			PutFacilityImage(institution.InstitutionImage.gameObject, LevelUp.param.type, LevelUp.param.level);
			var type = (Zentenix.HomeTown.BallClubFacilityType)LevelUp.param.type;

			// Each case fills the name and effect labels for its facility type from level and
			// level + 1 specs.
			switch (type)
			{
				case Zentenix.HomeTown.BallClubFacilityType.Stadium:
					this.setupStadiumStatus(LevelUp.param.level);
					break;
				case Zentenix.HomeTown.BallClubFacilityType.Support:
					this.setupSupportStatus(LevelUp.param.level);
					break;
				case Zentenix.HomeTown.BallClubFacilityType.Scout:
					this.setupScoutStatus(LevelUp.param.level);
					break;
				case Zentenix.HomeTown.BallClubFacilityType.StudyAbroad:
					this.setupStudyAbroadStatus(LevelUp.param.level);
					break;
				case Zentenix.HomeTown.BallClubFacilityType.Practice:
					this.setupTrainingStatus(LevelUp.param.level);
					break;
				case Zentenix.HomeTown.BallClubFacilityType.Skill:
					this.setupSkillStatus(LevelUp.param.level);
					break;
				case Zentenix.HomeTown.BallClubFacilityType.FanClub:
					this.setupFanClubStatus(LevelUp.param.level);
					break;
			}
		}

		/// <summary>
		/// 施設の表示を変更
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="type"></param>
		/// <param name="level"></param>
		private void PutFacilityImage(GameObject parent, int type, int level)
		{
			var prefab = facilityPrefabManager.GetPrefab(type, level);
			var source = this.AddChild( parent, prefab);

			//中心になるように場所を補完
			var bounds = NGUIMath.CalculateRelativeWidgetBounds(source.transform);
			// Offsets the child by its bounds center so the image is centered on the parent; a
			// center of (20, -10) gives position (-20, 10).
			source.transform.localPosition = new Vector3(-bounds.center.x, -bounds.center.y, 0);
		}

		private void setupScoutStatus(int level)
		{
			this.institution.InstitutionName.text = this.GetText(TextId.COMM_SCOUT_NAME);
			var current = MonoBehaviourSingleton<ApplicationModel>.Instance.GetScoutCenterSpec(level);
			var next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetScoutCenterSpec(level + 1);
			string statusText = null;
			// A null next spec means there is no further level, so only the current value is
			// shown.
			if (next == null)
			{
                SetWildCard(TextWildCard.Value, current.NormalNum.ToString());
                statusText = this.GetText(TextId.HOMETOWN_SCOUT_TYPE);
			}
			else if (current.NormalNum == next.NormalNum)
			{
				statusText = this.GetText(TextId.HOMETOWN_SCOUT_BONUS);
			}
			else
			{
                SetWildCard(TextWildCard.Value, current.NormalNum.ToString());
                SetWildCard(TextWildCard.Value2, next.NormalNum.ToString());
                statusText = this.GetText(TextId.HOMETOWN_SCOUT_TYPE_NEXT);
			}

			this.institution.InstitutionEffect.text = statusText;
		}

		private void setupSupportStatus(int level)
		{
			this.institution.InstitutionName.text = this.GetText(TextId.COMM_SUPPORT_NAME);
			var current = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSupportCenterLevelSpec(level);
			var next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSupportCenterLevelSpec(level + 1);
			// Misc parameter 1's value is added to each training count shown below.
			var _Misc = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(1);
			var statusText = String.Empty;

			//育成プレイヤー育成回数増加分も含める.
			int Player_Training_Count = _Misc.Value;
			if (next == null)
			{
				// The shared Value wildcard is set and its text fetched right away, then
				// overwritten for the next line, so each SetWildCard must come just before its
				// GetText.
				SetWildCard(TextWildCard.Value, (Player_Training_Count + current.OriginalPlayerTrainingCount).ToString());
				statusText = this.GetText(TextId.HOMETOWN_SUPPORT_TRAINING_WC);
                SetWildCard(TextWildCard.Value, current.BpIncLimit.ToString());
                statusText += ("\n" + this.GetText(TextId.HOMETOWN_SUPPORT_BPMAX_WC));
                SetWildCard(TextWildCard.Value, current.SupportCenterDiscount.ToString());
                statusText += ("\n" + this.GetText(TextId.HOMETOWN_SUPPORT_DISCOUNT_WC));
			}
			else
			{
				// Only stats that change between levels are listed, and a newline is added only
				// when text already exists.
				if (current.OriginalPlayerTrainingCount != next.OriginalPlayerTrainingCount)
				{
                    SetWildCard(TextWildCard.Value, (Player_Training_Count + current.OriginalPlayerTrainingCount).ToString());
                    SetWildCard(TextWildCard.Value2, (Player_Training_Count + next.OriginalPlayerTrainingCount).ToString());
					statusText += this.GetText(TextId.HOMETOWN_SUPPORT_TRAINING_NEXT_WC);
				}

				if (current.BpIncLimit != next.BpIncLimit)
				{
					if (statusText.Length > 0)
					{
						statusText += "\n";
					}
                    SetWildCard(TextWildCard.Value, current.BpIncLimit.ToString());
                    SetWildCard(TextWildCard.Value2, next.BpIncLimit.ToString());
					statusText += this.GetText(TextId.HOMETOWN_SUPPORT_BPMAX_NEXT_WC);
				}

				if (current.SupportCenterDiscount != next.SupportCenterDiscount)
				{
					if (statusText.Length > 0)
					{
						statusText += "\n";
					}
                    SetWildCard(TextWildCard.Value, current.SupportCenterDiscount.ToString());
                    SetWildCard(TextWildCard.Value2, next.SupportCenterDiscount.ToString());
					statusText += this.GetText(TextId.HOMETOWN_SUPPORT_DISCOUNT_NEXT_WC);
				}
			}

			this.institution.InstitutionEffect.text = statusText;
		}

		private void setupStudyAbroadStatus(int level)
		{
			this.institution.InstitutionName.text = this.GetText(TextId.COMM_STUDYABROAD_NAME);
			var current = MonoBehaviourSingleton<ApplicationModel>.Instance.GetStudyCenterLevelSpec(level);
			var next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetStudyCenterLevelSpec(level + 1);
			var enableCountCurrent = 0;
			var enableCountNext = 0;

			// Forced to 1 when SystemSetting.IsCBTVersion is set; otherwise it takes
			// userInfo.isPlatinum.
			int addNumPlatinum = SystemSetting.IsCBTVersion ? 1 : MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.isPlatinum;

			var abroadPlaceSpecAl = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadPlaceSpecAll();

			var statusText = String.Empty;

			// Counts places whose first spec's level is at most the current level, and Premium
			// places only when addNumPlatinum is 1. Places at levels 1, 2 and 4 with current level
			// 2 give 2.
			foreach (var specs in abroadPlaceSpecAl.Values)
			{
				var spec = specs[0];

				//プラチナ会員のみ利用できる留学先はプラチナ会員の時だけ数える
				if (spec.Kind == (int)Zentenix.Define.AbroadPlace.Kind.Premium)
				{
					if (addNumPlatinum == 1 && spec.Level <= current.Level)
					{
						enableCountCurrent++;
					}
				}
				else if (spec.Level <= current.Level)
				{
					enableCountCurrent++;
				}
			}
			if (next == null)
			{
                SetWildCard(TextWildCard.Value, enableCountCurrent.ToString());
				statusText = this.GetText(TextId.HOMETOWN_STUDYABROAD_ENABLE_COUNT);

				var maxPlayers = current.MaxPlayers;
				if (addNumPlatinum == 1)
				{
					maxPlayers += PlatinumStudyAddNum;
				}
                SetWildCard(TextWildCard.Value, maxPlayers.ToString());

				statusText += "\n" + this.GetText(TextId.HOMETOWN_STUDYABROAD_PEOPLE);
                // The rate is shown with one decimal place.
                SetWildCard(TextWildCard.Value, current.Rate.ToString("0.0").ToString());
                statusText += "\n" + this.GetText(TextId.HOMETOWN_STUDYABROAD_EXP);
			}
			else
			{
				// Same count as above, done against the next level's spec.
				foreach (var specs in abroadPlaceSpecAl.Values)
				{
					var spec = specs[0];

					if (spec.Kind == (int)Zentenix.Define.AbroadPlace.Kind.Premium)
					{
						if (addNumPlatinum == 1 && spec.Level <= next.Level )
						{
							enableCountNext++;
						}
					}
					else if (spec.Level <= next.Level)
					{
						enableCountNext++;
					}
				}

				var currentMaxPlayers = current.MaxPlayers;
				var nextMaxPlayers = next.MaxPlayers;
								
				if (addNumPlatinum == 1)
				{
					currentMaxPlayers += PlatinumStudyAddNum;
					nextMaxPlayers += PlatinumStudyAddNum;
				}

                // Value is set even when the count line is skipped; the people line below
                // overwrites it before use.
                SetWildCard(TextWildCard.Value, enableCountCurrent.ToString());
				if (enableCountCurrent != enableCountNext)
				{
					SetWildCard(TextWildCard.Value2, enableCountNext.ToString());
					statusText = this.GetText(TextId.HOMETOWN_STUDYABROAD_ENABLE_COUNT_NEXT);
				}

				SetWildCard(TextWildCard.Value, currentMaxPlayers.ToString());
				// Compares the raw MaxPlayers values; the platinum bonus is added to both sides,
				// so it never changes the outcome.
				if (current.MaxPlayers != next.MaxPlayers)
				{
					SetWildCard(TextWildCard.Value2, nextMaxPlayers.ToString());
					if (statusText.Length > 0)
					{
						statusText += "\n";
					}
					statusText += this.GetText(TextId.HOMETOWN_STUDYABROAD_PEOPLE_NEXT);
				}

				if (current.Rate != next.Rate)
				{
					// Positive rates use one decimal place and others use the default format.
					if (0 < current.Rate) {
						SetWildCard(TextWildCard.Value, current.Rate.ToString("0.0"));
					} else {
                        SetWildCard(TextWildCard.Value, current.Rate.ToString());
					}
					if (0 < next.Rate) {
                        SetWildCard(TextWildCard.Value2, next.Rate.ToString("0.0"));
					} else {
                        SetWildCard(TextWildCard.Value2, next.Rate.ToString());
					}

					if (statusText.Length > 0)
					{
						statusText += "\n";
					}
					statusText += this.GetText(TextId.HOMETOWN_STUDYABROAD_EXP_NEXT);
				}
			}

			this.institution.InstitutionEffect.text = statusText;
		}

		private void setupStadiumStatus(int level)
		{
			institution.InstitutionName.text = this.GetText(TextId.COMM_STADIUM_NAME);
			var current = MonoBehaviourSingleton<ApplicationModel>.Instance.GetStadiumSpec(level);
			var next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetStadiumSpec(level + 1);
			string statusText = string.Empty;

			if (next == null)
			{
                SetWildCard(TextWildCard.Value, current.Capacity.ToString());
                statusText = this.GetText(TextId.HOMETOWN_STADIUM_PEOPLE);
                SetWildCard(TextWildCard.Value, current.BpIncLimit.ToString());
                statusText += ("\n" + this.GetText(TextId.HOMETOWN_SUPPORT_BPMAX_WC));
                statusText += ("\n" + this.GetText(TextId.HOMETOWN_STADIUM_GRADEUP));
			}
			else
			{
				if (current.Capacity == next.Capacity)
				{
                    SetWildCard(TextWildCard.Value, current.Capacity.ToString());
					statusText = this.GetText(TextId.HOMETOWN_STADIUM_PEOPLE);
				}
				else
				{
                    SetWildCard(TextWildCard.Value, current.Capacity.ToString());
                    SetWildCard(TextWildCard.Value2, next.Capacity.ToString());
					statusText = this.GetText(TextId.HOMETOWN_STADIUM_PEOPLE_NEXT);
				}

				// The BP line is shown only when both levels have a positive limit.
				if (current.BpIncLimit > 0 && next.BpIncLimit > 0)
				{
					if (current.BpIncLimit == next.BpIncLimit)
					{
                        SetWildCard(TextWildCard.Value, current.BpIncLimit.ToString());
						statusText += ("\n" + this.GetText(TextId.HOMETOWN_SUPPORT_BPMAX_WC));
					}
					else
					{
                        SetWildCard(TextWildCard.Value, current.BpIncLimit.ToString());
                        SetWildCard(TextWildCard.Value2, next.BpIncLimit.ToString());
						statusText += ("\n" + this.GetText(TextId.HOMETOWN_SUPPORT_BPMAX_NEXT_WC));
					}
				}
				// The grade-up line is added when the next level has a positive GradeUp.
				if (next.GradeUp > 0) {
					statusText += ("\n" + this.GetText(TextId.HOMETOWN_STADIUM_GRADEUP));
				}
			}

			institution.InstitutionEffect.text = statusText;
		}

		private void setupSkillStatus(int level)
		{
			this.institution.InstitutionName.text =  this.GetText(TextId.COMM_SKILL_NAME);
			var current = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInstitutionSpec(level);
			var next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInstitutionSpec(level + 1);
			var statusText = String.Empty;

			if (next == null)
			{
                SetWildCard(TextWildCard.Value, current.CreatableSkillLevel.ToString());
                statusText = this.GetText(TextId.HOMETOWN_SKILL_SYNTHESIS_LV);
                SetWildCard(TextWildCard.Value, current.DiscountRate.ToString());
                statusText += ("\n" + this.GetText(TextId.HOMETOWN_SKILL_DISCOUNT));
			}
			else
			{
				if (current.CreatableSkillLevel != next.CreatableSkillLevel)
				{
                    SetWildCard(TextWildCard.Value, current.CreatableSkillLevel.ToString());
                    SetWildCard(TextWildCard.Value2, next.CreatableSkillLevel.ToString());
                    statusText = this.GetText(TextId.HOMETOWN_SKILL_SYNTHESIS_LV_NEXT);
				}

				if (current.DiscountRate != next.DiscountRate)
				{
					if (statusText.Length > 0)
					{
						statusText += "\n";
					}
                    SetWildCard(TextWildCard.Value, current.DiscountRate.ToString());
                    SetWildCard(TextWildCard.Value2, next.DiscountRate.ToString());
                    statusText += this.GetText(TextId.HOMETOWN_SKILL_DISCOUNT_NEXT);
				}
			}

			this.institution.InstitutionEffect.text = statusText;
		}

		private void setupFanClubStatus(int level)
		{
			this.institution.InstitutionName.text = this.GetText(TextId.COMM_FANCLUB_NAME);
			var current = MonoBehaviourSingleton<ApplicationModel>.Instance.GetFanClubSpec(level);
			var next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetFanClubSpec(level + 1);
			var statusText = String.Empty;

			if (next == null)
			{
                SetWildCard(TextWildCard.Value, current.SubscriptionMax.ToString());
                statusText = this.GetText(TextId.HOMETOWN_FANCLUB_PEOPLE);
                SetWildCard(TextWildCard.Value, current.PracticablePlanNum.ToString());
                statusText += "\n" + this.GetText(TextId.HOMETOWN_FANCLUB_EVENT_COUNT);
                SetWildCard(TextWildCard.Value, current.PracticablePlanTypeNum.ToString());
                statusText += "\n" + this.GetText(TextId.HOMETOWN_FANCLUB_PLAN_COUNT);
                SetWildCard(TextWildCard.Value, current.PlanLvNum.ToString());
                statusText += "\n" + this.GetText(TextId.HOMETOWN_FANCLUB_PLAN_LV_WC);
			}
			else
			{
				if (current.SubscriptionMax!= next.SubscriptionMax)
				{
                    SetWildCard(TextWildCard.Value, current.SubscriptionMax.ToString());
                    SetWildCard(TextWildCard.Value2, next.SubscriptionMax.ToString());
                    statusText = this.GetText(TextId.HOMETOWN_FANCLUB_PEOPLE_NEXT);
				}

				if (current.PracticablePlanNum != next.PracticablePlanNum)
				{
                    SetWildCard(TextWildCard.Value, current.PracticablePlanNum.ToString());
                    SetWildCard(TextWildCard.Value2, next.PracticablePlanNum.ToString());

					if (statusText.Length > 0)
					{
						statusText += "\n";
					}

					statusText += this.GetText(TextId.HOMETOWN_FANCLUB_EVENT_COUNT_NEXT);
				}

				if (current.PracticablePlanTypeNum != next.PracticablePlanTypeNum)
				{
                    SetWildCard(TextWildCard.Value, current.PracticablePlanTypeNum.ToString());
                    SetWildCard(TextWildCard.Value2, next.PracticablePlanTypeNum.ToString());
					if (statusText.Length > 0)
					{
						statusText += "\n";
					}

					statusText += this.GetText(TextId.HOMETOWN_FANCLUB_PLAN_COUNT_NEXT);
				}

				if (current.PlanLvNum != next.PlanLvNum)
				{
					if (statusText.Length > 0)
					{
						statusText += "\n";
					}
                    SetWildCard(TextWildCard.Value, current.PlanLvNum.ToString());
                    SetWildCard(TextWildCard.Value2, next.PlanLvNum.ToString());
                    statusText += this.GetText(TextId.HOMETOWN_FANCLUB_PLAN_LV_NEXT_WC);
				}
			}
			this.institution.InstitutionEffect.text = statusText;
		}

		private void setupTrainingStatus(int level)
		{
			this.institution.InstitutionName.text = this.GetText(TextId.COMM_PRACTICE_NAME);
			var current = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFieldSpec(level);
			var next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFieldSpec(level + 1);
			var statusText = String.Empty;

			if (next == null)
			{
                // At max level this uses the GroundNum, BullpenNum and IndoorNum wildcards, while
                // the next-level branch uses Value and Value2.
                SetWildCard(TextWildCard.GroundNum, current.GroundAvailableNum.ToString());
                statusText = this.GetText(TextId.TRAINING_BATTER_PRACTICE_NUM_WC);
                SetWildCard(TextWildCard.BullpenNum, current.BullpenAvailableNum.ToString());
                statusText += "\n" + this.GetText(TextId.TRAINING_PITCHER_PRACTICE_NUM_WC);
                SetWildCard(TextWildCard.IndoorNum, current.IndoorAvailableNum.ToString());
                statusText += "\n" + this.GetText(TextId.TRAINING_PLAYER_CHEER_NUM_WC);
			}
			else
			{
				// Each changed count is appended with a leading newline.
				if (next.GroundAvailableNum != current.GroundAvailableNum)
				{
                    SetWildCard(TextWildCard.Value, current.GroundAvailableNum.ToString());
                    SetWildCard(TextWildCard.Value2, next.GroundAvailableNum.ToString());
                    statusText += "\n" + this.GetText(TextId.TRAINING_BATTER_PRACTICE_NUM_NEXT_WC);
				}

				if (next.BullpenAvailableNum != current.BullpenAvailableNum)
				{
                    SetWildCard(TextWildCard.Value, current.BullpenAvailableNum.ToString());
                    SetWildCard(TextWildCard.Value2, next.BullpenAvailableNum.ToString());
					statusText += "\n" + this.GetText(TextId.TRAINING_PITCHER_PRACTICE_NUM_NEXT_WC);
				}


				if (next.IndoorAvailableNum != current.IndoorAvailableNum)
				{
                    SetWildCard(TextWildCard.Value, current.IndoorAvailableNum.ToString());
                    SetWildCard(TextWildCard.Value2, next.IndoorAvailableNum.ToString());
					statusText += "\n" + this.GetText(TextId.TRAINING_CHEER_PRACTICE_NUM_NEXT_WC);
				}
			}

			this.institution.InstitutionEffect.text = statusText;
		}
	
		// ================================ subクラス等
		[Serializable]
		public class InstitutionCollection
		{
			/// <summary>
			/// Header widgets for the facility name, level text and effect text, plus the image
			/// parent filled by PutFacilityImage.
			/// </summary>
			public UILabel InstitutionName;
			public UILabel InstitutionLv;
			public UILabel InstitutionEffect;
			public UISprite InstitutionImage;
		}

		[Serializable]
		public class IconAreaCollection
		{
			/// <summary>
			/// One layout variant: the area object shown, the scroll view that holds the icons, and
			/// its level-up button.
			/// </summary>
			public GameObject IconArea;
			public UIScrollView Scroll;
			public UIButton LevelUp;
		}

	}
}
