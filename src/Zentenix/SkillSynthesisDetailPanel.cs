/*
 * Shows the detail view for one skill synthesis recipe and runs the synthesis request.
 * SetSynthesisParameter fills the labels, material rows, cost and create-count limit from a
 * SynthesisDataProperty, and it is called again after every local data change. OnClick routes
 * button presses; the decide button starts ExecCreateSkill, which sends CreateSkill, waits for the
 * response callback and then branches on the stored status into SynthesisSuccess or
 * SynthesisFailed. OnCreateMaterial adds exchanged quantities to every recipe's materials and
 * redraws. The fields property, request_res, select_create_num and create_max are the state these
 * paths share.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.Define.Skill;
using SkillDefines = Zentenix.Define.Skill.SkillDefines;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;
using SkillCategory = Zentenix.Define.CommonDefine.SkillCategory;

namespace Zentenix {

public class SkillSynthesisDetailPanel : UIElement {
	
	[Serializable]
	public class MaterialParamGroup {
		public GameObject parentObj;
		public UISprite icon;
		public UISprite level;
		public UILabel name;
		public UILabel beforeNum;
		public UILabel afterNum;
		public UILabel shortage;
		public UIButton exchangeButton;
		public int materialId;
	};

	public float SynthesisSuccessWaitTime = 2.5f;

	/// <summary>
	/// Only one caption is shown at a time: index 0 for the normal case, index 1 for a material
	/// shortage and index 2 for a level shortage.
	/// </summary>
	public List<UILabel> CaptionLabels;
	public UILabel SkillName;
	public UISprite SkillIconSprite;
	public UISprite SkillLvSprite;
	/// <summary>
	/// Must hold at least four labels, since SetSynthesisParameter writes indices 0 to 3.
	/// </summary>
	public List<UILabel> UpParameterList;
	/// <summary>
	/// Must hold at least four rows, since SetSynthesisParameter and the drumroll handler index 0
	/// to 3.
	/// </summary>
	public List<MaterialParamGroup> MaterialList;
	public UILabel NeedYp;
	public UILabel CreateNum;
	public UIButtonCustom DecideButton;
	public UIButtonCustom CancelButton;
	public UIButtonCustom CreateNumButton;
	public GameObject CoutionPanel;
	public GameObject ShineAnime;
	public GameObject SuccessAnime;
	public SkillSynthesisListPanel SynthesisListPanel;
	public SkillSettingPanel SettingPanel;

	public GameObject DrumrollPanel;
	public UIButtonCustom DrumrollDecideButton;
	public UIButtonCustom DrumrollCancelButton;

	/// <summary>
	/// The recipe currently shown. OnCreateMaterial replaces it with the matching entry from the
	/// worker's refreshed list.
	/// </summary>
	SynthesisDataProperty property;
	Color32 SkillItemNameColor = new Color32(247, 147, 30, 255);
	Color32 SkillMaterialItemNameColor = new Color32(255, 255, 255, 255);
	/// <summary>
	/// Written by the response handler before it invokes its callback, then read by ExecCreateSkill
	/// and SynthesisFailed.
	/// </summary>
	StatusCode request_res;
	/// <summary>
	/// Chosen number of creations. It is reset to 1 on every SetSynthesisParameter call.
	/// </summary>
	private int select_create_num = 1;
	/// <summary>
	/// Upper bound for the create-count drumroll: the smaller of the material limit and the point
	/// limit.
	/// </summary>
	private int create_max;
	private SkillChangeMaterialWindow m_skillChangeMaterialWindow;
	
	void Start() {
		EventDelegate.Add(DecideButton.onClick,		new EventDelegate.Callback(OnClick));
		EventDelegate.Add(CancelButton.onClick,		new EventDelegate.Callback(OnClick));
		EventDelegate.Add(CreateNumButton.onClick,	new EventDelegate.Callback(OnClick));

		// Rows without a Button_Change child, or whose child has no UIButton, keep a null
		// exchangeButton. Later code checks for that null.
		foreach (MaterialParamGroup group in MaterialList) {
			GameObject buttonExchange = group.parentObj.FindChildPath ("Button_Change");
			if (buttonExchange != null) {
				group.exchangeButton = buttonExchange.GetComponent<UIButton> ();

				if (group.exchangeButton != null) {
					// A per-row local is captured so that each lambda passes its own row to
					// OnClickExchange.
					MaterialParamGroup sendMaterial = group;
					EventDelegate.Add (group.exchangeButton.onClick, () => { this.OnClickExchange (sendMaterial); });
				}
			}
		}

		Basic.AllowInput = true;
	}

	public void SetSynthesisParameter(SynthesisDataProperty prop) {
		var worker = SceneManager.FindWorker<SkillSceneWorker>();

		// Without a SkillSceneWorker the panel is left unchanged.
		if (worker == null)
			return;

		// The close handler is attached only once, on the first call, because the window reference
		// is cached.
		if (m_skillChangeMaterialWindow == null) {
			m_skillChangeMaterialWindow = worker.GetChagneMaterialWindow();
			m_skillChangeMaterialWindow.onClose += OnCloseChangeMaterial;
		}

		property = prop;

		// ItemSpec取得.
		var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(property.skillData.itemId);

		// 適用スキルアイコン画像設定.
		SkillIconSprite.spriteName = spec.ImageName;

		// 適用スキルレベルアイコン設定.
		SkillDefines.SetLevelIcon(SkillLvSprite, property.skillData.level);

		// 適用スキル名.
		SkillName.text = property.skillData.name;

		// Fills up to four effect labels, using only parameters whose value is positive, and
		// blanks the rest. For example, params {0, 5, 3} give two lines and clear labels 2 and 3.
		// The batter and pitcher branches differ only in the text function they call.
		if (property.skillData.kind == SkillKind.Batter) {
			var pos = 0;
			foreach (var up in property.skillData.upParameters) {
				if (0 >= up.param)
					continue;
	
				UpParameterList[pos].text = SkillDefines.GetBatterSkillEffectText(up.type, up.param);
				++pos;

				if (4 <= pos)
					break;
			}

			for (int i = pos; i < 4; i++)
				UpParameterList [i].text = string.Empty;
		}
		else {
			var pos = 0;
			foreach (var up in property.skillData.upParameters) {
				if (0 >= up.param)
					continue;
	
				UpParameterList[pos].text = SkillDefines.GetPitcherSkillEffectText(up.type, up.param);
				++pos;

				if (4 <= pos)
					break;
			}

			for (int i = pos; i < 4; i++)
				UpParameterList [i].text = string.Empty;
		}

		// Starts high and shrinks to the minimum of count / num over all materials, using integer
		// division. For example, counts 7 and 10 with nums 2 and 3 give min(3, 3) = 3.
		int maxCount = 9999999;
		for (int i = 0; i < 4; i++) {
			if(i < property.materials.Count) {
				MaterialList[i].parentObj.SetActive(true);

				var prm = property.materials[i];
				// A material counts as a skill when GetSkillInfoSpec returns a spec. This choice
				// sets the name color and hides the exchange button.
				var isItemSkill = ( null != MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(prm.id) );
  				MaterialList[i].materialId = prm.id;
				MaterialList [i].icon.spriteName = prm.iconName;
				SkillDefines.SetLevelIcon (MaterialList [i].level, prm.level);
				if (isItemSkill) {
					MaterialList [i].name.color = SkillItemNameColor;
				} else {
					MaterialList [i].name.color = SkillMaterialItemNameColor;
				}
  				MaterialList[i].name.text = prm.name + " " + GetText(TextId.COMM_MULTIPLICATION) + " " + prm.num;
				MaterialList[i].beforeNum.text = prm.count.ToString();
				maxCount = Math.Min(maxCount, prm.count / prm.num);
				// A material that can cover one creation shows the count left afterwards;
				// otherwise the shortage label replaces it.
				if (prm.count >= prm.num)
				{
					MaterialList[i].afterNum.gameObject.SetActive(true);
					MaterialList[i].shortage.gameObject.SetActive(false);
					MaterialList[i].afterNum.text = GetText(TextId.COMM_ARROW_RIGHT) + " " + (prm.count - prm.num);
				}
				else
				{
					MaterialList[i].afterNum.gameObject.SetActive(false);
					MaterialList[i].shortage.gameObject.SetActive(true);
				}
				// The exchange button appears only for a non-skill material that is short and has
				// at least one exchange entry from the worker.
				if(MaterialList [i].exchangeButton != null) {
					if (isItemSkill) {
						MaterialList [i].exchangeButton.gameObject.SetActive (false);
					} else if (prm.count >= prm.num) {
						MaterialList [i].exchangeButton.gameObject.SetActive (false);
					} else {
						List<SkillExchangeInfo> infoList = worker.GetSkillExchangeInfo (prm.id);

						if (infoList.Count > 0) {
							MaterialList [i].exchangeButton.gameObject.SetActive (true);
						} else {
							MaterialList [i].exchangeButton.gameObject.SetActive (false);
						}
					}
				}
			} else {
				// Rows beyond the material count are hidden.
				MaterialList[i].parentObj.SetActive(false);
			}
		}

		NeedYp.text = StringConversion.CommaStyle(prop.costYp) + GetText(TextId.COMM_PARAMETER_YP);
		// Integer division of the owned points by the per-creation cost. For example, ap 1000 and
		// costYp 300 give 3.
		int maxAP = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap / property.costYp;

		create_max = Math.Min(maxCount, maxAP);
		// With a limit of zero the count picker cannot be opened.
		CreateNumButton.isEnabled = create_max > 0;
		select_create_num = 1;
		// The wildcard is set before GetText so that the TimeNum placeholder in the count text is
		// filled with the current value.
		SetWildCard(TextWildCard.TimeNum, select_create_num.ToString());
		CreateNum.text = GetText(TextId.SKILL_CREATE_NUM);

		// A cost shortage takes priority over a level shortage. Either one disables the decide
		// button.
		if (prop.isLessCost) {
			CaptionLabels [0].gameObject.SetActive (false);
			CaptionLabels [1].text = GetText (TextId.SKILL_PARTS_SHORTAGE_ERROR_INFO);
			CaptionLabels [1].NoLocalize ();
			CaptionLabels [1].gameObject.SetActive (true);
			CaptionLabels [2].gameObject.SetActive (false);
			DecideButton.isEnabled = false;
		}
		else if (prop.isLessLevel) {
			CaptionLabels [0].gameObject.SetActive (false);
			CaptionLabels [1].gameObject.SetActive (false);
			CaptionLabels [2].gameObject.SetActive (true);
			DecideButton.isEnabled = false;
		}
		else {
			CaptionLabels [0].gameObject.SetActive (true);
			CaptionLabels [1].gameObject.SetActive (false);
			CaptionLabels [2].gameObject.SetActive (false);
			DecideButton.isEnabled = true;
		}
		CancelButton.isEnabled = true;
	}

	/// <summary>
	/// Shared click handler for all registered buttons. It dispatches on UIButton.current.
	/// </summary>
	void OnClick() {
		if (UIButton.current == DecideButton) {
			SeHandler.Instance.Play (SystemSeID.Click);
			
			// 合成実行
			StartCoroutine (ExecCreateSkill ());
		} 
		else if( UIButton.current == CancelButton ) {
			SeHandler.Instance.Play (SystemSeID.Cancel);
		}
		else if( UIButton.current == CreateNumButton ) {
			List<DrumrollElementInfo> managementCodes = new List<DrumrollElementInfo>();
			// Offers the choices 1 to min(create_max, 10). For example, create_max 25 gives 1..10.
			// The wildcard is reset for each i so that every element gets its own number in its
			// label.
			int max = Math.Min (create_max,10);
			for(int i = 1; i <= max; i++) {
				SetWildCard(TextWildCard.TimeNum, i.ToString());
				var element = new DrumrollElementInfo(i,  GetText(TextId.SKILL_CREATE_NUM));
				managementCodes.Add(element);
			}
			DrumrollPanel.GetComponent<UIDrumrollWindow>().SetDrumrollList(managementCodes, select_create_num);

			DrumrollPanel.GetComponent<UIDrumrollWindow>().SetTitle(GetText (TextId.SKILL_CREATE_NUM_TITLE));
			DrumrollPanel.GetComponent<UIDrumrollWindow>().SetCaption(GetText (TextId.SKILL_CREATE_NUM_CAPTION));
			// The target selection is applied in the tween callback, after the button tween runs.
			StartCoroutine(CoActionTween(CreateNumButton.gameObject, () => {
				DrumrollPanel.GetComponent<UIDrumrollWindow>().SetTarget(select_create_num);
			}));

			SeHandler.Instance.Play (SystemSeID.Click);
		}
		else if( UIButton.current == DrumrollDecideButton ) {
			// Recomputes each row's required amount and remaining count for the chosen multiple.
			// For example, num 2, count 7 and a choice of 3 show ×6 and 1 left.
			var drumroll = DrumrollPanel.GetComponent<UIDrumrollWindow>().GetSelectedElement (UIDrumrollWindow.Pos1st);
			select_create_num = (int)drumroll.id;
			SetWildCard(TextWildCard.TimeNum, select_create_num.ToString());
			CreateNum.text = GetText(TextId.SKILL_CREATE_NUM);
			for (int i = 0; i < 4; i++) {
				if(i < property.materials.Count) {
					// 合成必要素材数
					var prm = property.materials[i];
					MaterialList[i].name.text = prm.name + " " + GetText(TextId.COMM_MULTIPLICATION) + " " + (prm.num * select_create_num);
					//合成実行後素材数
					var after = prm.count - prm.num * select_create_num;
					MaterialList[i].afterNum.text = GetText(TextId.COMM_ARROW_RIGHT) + " " + after;
				}
			}
			// The displayed cost scales linearly with the chosen count.
			int ypValue = property.costYp * select_create_num;
			NeedYp.text = StringConversion.CommaStyle(ypValue) + GetText(TextId.COMM_PARAMETER_YP);
			SeHandler.Instance.Play (SystemSeID.Click);
		}
		else if( UIButton.current == DrumrollCancelButton ) {
			SeHandler.Instance.Play (SystemSeID.Cancel);
		}
	}

	/// <summary>
	/// Opens the exchange window for the row's material under the category currently selected in
	/// the synthesis panel; other kinds open nothing. onCreate is attached on each open and
	/// detached again in OnCloseChangeMaterial.
	/// </summary>
	void OnClickExchange(MaterialParamGroup param) {
		var worker = SceneManager.FindWorker<SkillSceneWorker>();

		if (worker != null) {
			var kind = worker.synthesisPanel.selectSkillCategory;

			switch (kind) {
			case SkillKind.Batter:
				m_skillChangeMaterialWindow.Open(new SkillChangeMaterialWindow.Argument(SkillCategory.Batter, param.materialId));
				m_skillChangeMaterialWindow.onCreate += OnCreateMaterial;
				break;
			case SkillKind.Pitcher:
				m_skillChangeMaterialWindow.Open(new SkillChangeMaterialWindow.Argument(SkillCategory.Pitcher, param.materialId));
				m_skillChangeMaterialWindow.onCreate += OnCreateMaterial;
				break;
			}
		}
	}

	void OnFinished()
	{
		// オブジェクトを非表示に戻します
		UIPlayTween t = CancelButton.GetComponent<UIPlayTween> ();
		t.Play(true);

		// ここでメッセージを閉じているので入力が可能になっています
		// メッセージは閉じているけど入力待ち状態を防いでおきます
		Basic.AllowInput = true;
	}

	IEnumerator ExecCreateSkill()
	{
		PointInfo pointInfo = null;

		// Both buttons stay disabled while the request is in flight. Only the failure paths
		// re-enable them here.
		DecideButton.isEnabled = false;
		CancelButton.isEnabled = false;

		// スキル合成処理実行.
		bool isLoaded = false;
		RequestCreateSkill(property.skillData.formulaId, response => {
			isLoaded = true;
			pointInfo = response.pointInfo;
		});

		// Polls once per frame until the response callback sets isLoaded.
		while (!isLoaded)
		{
			yield return null;
		}

		// ステータスコードを返した時は成功時処理は抜けるためブロックする
		{
			// 通信結果に合わせて処理を出し分ける
			StatusCode result = request_res;
			if (result == StatusCode.OK)
			{
				// An OK status without point info is handled as a failure.
				if(pointInfo==null) {
					SynthesisFailed();
					DecideButton.isEnabled = true;
					CancelButton.isEnabled = true;
				} else {
					// 合成成功.
					yield return StartCoroutine(SynthesisSuccess(pointInfo));
				}
			}
			else
			{
				// 合成失敗.
				SynthesisFailed();
				DecideButton.isEnabled = true;
				CancelButton.isEnabled = true;
			}
		}
	}

	/// <summary>
	/// Attaches the response handler after issuing the request. The handler stores the status in
	/// request_res before calling onAction, so ExecCreateSkill sees the status once isLoaded
	/// becomes true.
	/// </summary>
	void RequestCreateSkill(int formulaId, Action<CreateSkill.Response> onAction)
	{
		var apiCreateSkill = new CreateSkill();
		apiCreateSkill.request.formulaId = formulaId;
		ProtocolManager.Request(apiCreateSkill);

		apiCreateSkill.onReceiveResponse += (s) => {
			// ここでサーバからのレスポンス取得
			var r = s.responseObject as CreateSkill.Response;
			
			// 通信結果から取得
			request_res = (StatusCode)r.status;
			
			// IEnumerator側にコールバック
			if (onAction != null)
				onAction(r);
		};
	}

	IEnumerator SynthesisSuccess(PointInfo pointInfo)
	{
		// Updates local counts first, capping the skill count at 9999999, so the setting panel
		// reflects the new item before the animations play.
		WindowManager.InputGuard (true);

		// 作成したスキル数をローカルデータで更新
		++property.skillData.count;
		if (9999999 < property.skillData.count)
			property.skillData.count = 9999999;
		SettingPanel.UpdateItemNum (property.skillData.id, property.skillData.count);
		SettingPanel.RefleshSkillList ();

		// 素材として利用したアイテム数をローカルデータで更新
		foreach (var mat in property.materials) {
			// Each material drops by one creation's amount, floored at 0. If what remains cannot
			// cover another creation, the recipe is flagged isLessCost.
			mat.count = Math.Max(mat.count - mat.num, 0);
			if (mat.count < mat.num) {
				property.isLessCost = true;
			}

			// 素材がスキルならスキル所持数更新
			if ( null != MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(mat.id) ) {
				SettingPanel.UpdateItemNum (mat.id, mat.count);
				SettingPanel.RefleshSkillList ();
				// Materials that are skills also have their owned count pushed to the list panel,
				// and the coroutine waits for that update.
				yield return StartCoroutine (SynthesisListPanel.UpdateSkillNum (mat.id, mat.count));
			}
		}

		// The point update finishes before the owner level-up check is posted.
		if (null != pointInfo) {
			// 消費ポイントの更新.
			SimpleTask taskPoint = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(pointInfo));
			yield return WaitTask(taskPoint);

			// レベルアップしているかどうかチェック.
			SimpleTask ownerLevelUp = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
			yield return WaitTask(ownerLevelUp);
		}

		// 合成効果音.
		SeHandler.Instance.Play(138);
		// Input stays blocked for the duration of the two animations.
		Basic.AllowInput = false;

		// 光の演出を再生.
		yield return StartCoroutine(CoActionTween(ShineAnime));
		// 金の演出を再生.
		SeHandler.Instance.Play(112);
		yield return StartCoroutine(CoActionTween(SuccessAnime));
		Basic.AllowInput = true;


		// 新しいパラメータで更新.
		SetSynthesisParameter(property);

		// SetSynthesisParameter runs first, which resets the create count to 1 and recomputes the
		// limits from the reduced counts.
		SynthesisListPanel.UpdateSynthesisDataProperties(property);
	}

	/// <summary>
	/// Maps the stored status to the matching dialog or caution panel. Any other status gets the
	/// generic error dialog.
	/// </summary>
	void SynthesisFailed()
	{
		// 通信結果に合わせて処理を出し分ける
		switch (request_res)
		{
		// YPが足りません.
		case StatusCode.InsufficientYpError:
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton
				(GetText(TextId.COMM_CONFIRM),
				 GetText(TextId.COMM_MES_YP_SHORTAGE_ERROR),
				 GetText(TextId.COMM_OK));

			break;

		// 素材不足.
		case StatusCode.SynthesisLackParts:
			CoutionPanel.GetComponent<SkillCautionPanel>().SetPanelType(SkillCautionPanel.PanelType.MaterialLack);
			CoutionPanel.GetComponent<SkillCautionPanel>().Open();
			break;

		case StatusCode.SynthesisLackOwnerLevel:
			// ホームへ。
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
				request_res, (SystemDialogManager.Button b) => {
					// スキル入手シーン用APIを利用せずとも
					// 手持ちアイテムの数を素材欄に表示出来そうだが
					// このエラーが発生する時はリだだでスキル上げ画面に遷移出来るはずがない。
					// ゆえに、使い勝手を考えると追加で使用するコストに対しメリット小と判断し、
					// 素材足りない画面をスキップしてホームに戻らす。
					SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();
					// After the dialog is dismissed, the scene returns to the main screen.
					worker.GoToMain();
				});
			break;

		default:
			// ゲームサーバーエラーダイアログ.
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(request_res);
			break;

		}
	}

	/// <summary>
	/// Pairs with the subscription made in OnClickExchange.
	/// </summary>
	private void OnCloseChangeMaterial(object sender, object args) {
		m_skillChangeMaterialWindow.onCreate -= OnCreateMaterial;
	}

	/// <summary>
	/// args is expected to be a list of ExchangeResult. For every recipe, isLessCost is cleared,
	/// and each material adds the num of the first result with the same id, capped at 9999999,
	/// before the shortage flag is recomputed. For example, count 1 with num 3 plus an exchange of
	/// 4 gives 5, which is no longer short.
	/// </summary>
	private void OnCreateMaterial(object sender, object args) {
		var worker = SceneManager.FindWorker<SkillSceneWorker>();

		var properties = worker.GetSkilSynthesisDataList ();

		var exchangeResults = (List<SkillChangeMaterialWindow.ExchangeResult>)args;

		foreach (var data in properties) {
			data.isLessCost = false;

			foreach (var mat in data.materials) {
				foreach (var exchangeResult in exchangeResults) {
					if (mat.id != exchangeResult.materialId)
						continue;

					mat.count += exchangeResult.num;

					if (9999999 < mat.count)
						mat.count = 9999999;

					break;
				}

				if (mat.count < mat.num) {
					data.isLessCost = true;
				}
			}
		}

		// Re-selects the shown recipe by skill id from the refreshed list.
		property = properties.Find(s => s.skillData.id == property.skillData.id);

		SetSynthesisParameter(property);

		SynthesisListPanel.UpdateSynthesisDataProperties(property);
	}
}

}
