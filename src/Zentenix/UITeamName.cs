/*
 * Shows a team name as an underlined, clickable NGUI label that opens another team's owner
 * information scene. Set stores the team and tournament ids, adds a button and a box collider when
 * missing, sets the button colors and sizes the collider to the label's drawn area. A click with a
 * nonzero team id adds the scene, polls each frame until its worker exists, then forwards that
 * worker's terminate end through onOnCloseOwnerInformation. The static helpers find the component
 * under a GameObject and enable or disable its button, calling Set only when both id and name are
 * valid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	/// <summary>
	/// チーム名の表示及びボタン処理を行うクラスです。
	/// </summary>
	public class UITeamName : MonoBehaviour {

		/// <summary>
		/// チーム名ラベル
		/// </summary>
		public UILabel labelTeamName;

		/// <summary>
		/// Hover and pressed use the same color. The own-team default color is applied only when
		/// Set asks for it and the id matches the user's team.
		/// </summary>
		public static readonly Color32 colorHOver = new Color32(193, 22, 22, 255);
		public static readonly Color32 colorPressed = new Color32(193, 22, 22, 255);
		public static readonly Color32 colorDisabled = new Color32(255, 255, 255, 255);

		public static readonly Color32 colorOwnDefault = new Color32(254, 213, 45, 255);

		/// <summary>
		/// チームインフォメーションタブをシーンキューで閉じたら発生するイベント
		/// </summary>
		public event AppUIEventHandler onOnCloseOwnerInformation;

		/// <summary>
		/// Zero means no team, and OnClick then returns without a sound or scene change.
		/// </summary>
		private long team_id;
		private int tournament_id = 0;

		// Use this for initialization
		void Start () {
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Set(string name, long _team_id, bool _is_eneble_own_default_color=false, int _tournament_id = 0 ) {

			team_id = _team_id;
			tournament_id = _tournament_id;

			if( null == labelTeamName ) {
				labelTeamName = gameObject.GetComponent<UILabel>();
			}
			// NGUI's [u] tags underline the name.
			labelTeamName.text = "[u]" + name + "[/u]";

			UIButtonCustom uiBtnCustom = GetComponent<UIButtonCustom>();
			if( null == uiBtnCustom ) {
				uiBtnCustom = gameObject.AddComponent<UIButtonCustom>();
			}
			if( null != uiBtnCustom ) {
				uiBtnCustom.tweenTarget = labelTeamName.gameObject;
				uiBtnCustom.CooldownDuration = 1.0f;
				uiBtnCustom.hover = colorHOver;
				uiBtnCustom.pressed = colorPressed;
				uiBtnCustom.disabledColor = colorDisabled;
				// If the ids differ, the button keeps whatever default color it already had.
				if (_is_eneble_own_default_color) {
					if (_team_id == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId) {
						uiBtnCustom.defaultColor = colorOwnDefault;
					}
				}
			}

			BoxCollider boxCollider = GetComponent<BoxCollider>();
			if( null == boxCollider ) {
				boxCollider = gameObject.AddComponent<BoxCollider>();
			}
			if( boxCollider ) {
				boxCollider.enabled = true;
				if( null != labelTeamName ) {
					var region = labelTeamName.drawRegion;
					// A draw region other than the full 0,0,1,1 means only part of the label is
					// drawn, so the collider follows drawingDimensions. For example, dims
					// (-40,-10,40,10) give center (0,0) and size (80,20).
					if( region.x != 0f || region.y != 0f || region.z != 1f || region.w != 1f )
					{
						var dims = labelTeamName.drawingDimensions;
						boxCollider.center = new Vector3((dims.x + dims.z) * 0.5f, (dims.y + dims.w) * 0.5f);
						boxCollider.size = new Vector3(dims.z - dims.x, dims.w - dims.y);
					}
					else
					{
						// With the full region, the collider spans the bottom-left and top-right
						// corners. For example, (-50,-12) and (50,12) give center (0,0) and size
						// (100,24).
						var corners = labelTeamName.localCorners;
						boxCollider.center = Vector3.Lerp(corners[0], corners[2], 0.5f);
						boxCollider.size = corners[2] - corners[0];
					}
				}

			}

		}

		/// <summary>
		/// UIDragScrollView is added first so drags on the name still scroll the parent view, and
		/// then Set runs.
		/// </summary>
		public void SetWithDragScroll(string name, long _team_id, bool _is_eneble_own_default_color = false, int _tournament_id = 0) {
			if( gameObject.GetComponent<UIDragScrollView>() == null ) {
				gameObject.AddComponent<UIDragScrollView>();
			}
			Set( name, _team_id, _is_eneble_own_default_color, _tournament_id );
		}

		/// <summary>
		/// デフォルトカラーの変更
		/// </summary>
		/// <param name="defaultColor"></param>
		public void		SetDefaultColor( Color defaultColor) {
			UIButtonCustom btn = GetComponent<UIButtonCustom>();
			if( null == btn ) {
				btn = gameObject.AddComponent<UIButtonCustom>();
			}
			if( null != btn ) {
				btn.defaultColor = defaultColor;
			}
		}

		// ----------------------------------------------------------------------

		public void Enabled( bool enable ) {
			BoxCollider boxCollider = GetComponent<BoxCollider>();
			if( boxCollider != null) {
				boxCollider.enabled = enable;
			}
		}

		// ----------------------------------------------------------------------

		void OnClick() {
			if (team_id == 0) {
				return;
			}
			SeHandler.Play( SystemSeID.Click );
			StartCoroutine( CoAddScene() );
		}

		private IEnumerator CoAddScene() {

			SceneManager.AddScene( ScenePattern.OwnerInformationTeamOther, team_id, tournament_id );  // 他人のオーナーインフォメーションシーン
			// 生成待ち
			OwnerInformationTeamOtherSceneWorker worker;
			// The worker may not exist right after AddScene, so this polls once per frame until it
			// can be found.
			while ((worker = SceneManager.FindWorker<OwnerInformationTeamOtherSceneWorker>()) == null) {
				yield return null;
			}
			worker.onTerminateEnd += OnTerminateEndOwnerInformation;

		}

		private void OnTerminateEndOwnerInformation(object sender, object args) {
			// 登録されていれば呼ぶ
			if( onOnCloseOwnerInformation != null ) {
				onOnCloseOwnerInformation( this, args );
			}
		}

		// 会社ポップアップ共通処理
		public static void SetShiftOwnerInformation( GameObject go, string teamName, long teamId , bool _is_eneble_own_default_color = false, int _tournament_id = 0) {
			if( null == go ) {
				return;
			}
			UITeamName label = go.GetComponentInChildren<UITeamName>();
			if( null !=  label ) {
				UIButtonCustom btn = label.GetComponent<UIButtonCustom>();
				// With a zero or negative id, or an empty name, the button is disabled and Set is
				// skipped, so the earlier text and ids stay in place.
				if( teamId <= 0 || teamName.Length <= 0 ) {
					if( null != btn ) {
						btn.isEnabled = false;
					}
				}
				else {
					if( null != btn ) {
						btn.isEnabled = true;
					}
					label.Set( teamName, teamId, _is_eneble_own_default_color, _tournament_id );
				}

				if( label.GetComponent<UIDragScrollView>() == null ) {
					label.gameObject.AddComponent<UIDragScrollView>();
				}
			}
		}

		// 会社ポップアップ共通処理
		public static void ClearShiftOwnerInformation( GameObject go) {
			if( null == go ) {
				return;
			}
			UITeamName label = go.GetComponentInChildren<UITeamName>();
			if( null !=  label ) {
				UIButtonCustom btn = label.GetComponent<UIButtonCustom>();
				if( null != btn ) {
					btn.isEnabled = false;
				}
			}
		}
	}
}
