/*
 * Keeps the baseball UI panels in one place: a scene-wide instance maps each UIKind to a panel
 * GameObject configured in the inspector, and callers switch panels on and off through it. Awake
 * blanks the culling masks of the Camera_2D and Camera_3D children, and CullingMaskOn restores one
 * layer to each. Start builds the lookup, so Toggle, Show, ShowNotAnimation, HideAll and
 * InitializeUI depend on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// UIの表示非表示を制御するクラス
	/// シーン上に１つだけ存在
	/// </summary>
	public class BaseballUISelector : MonoBehaviour
	{
		// UIの種類
		public enum UIKind
		{
			InningController = 0,
			ScoreBoard,
			ScoreMini,
			ChangeInning,
			ProfileBatter,
			PlayerVS,
			Opening,
			StartingMember,
		}

		[System.Serializable]
		private class UIData
		{
			public UIKind kind;
			public GameObject obj;
		}
		
		// 自身のインスタンス
		private static BaseballUISelector	instance;

		// キーとなるUI種別に対して切り替えたいUIの配列
		[SerializeField] private List<UIData>	uiList;

		private Dictionary<UIKind, GameObject>	uiDictionary;
			
		
		/// <summary>
		/// 自身のインスタンスを返す
		/// </summary>
		public static  BaseballUISelector	Instance {
			// The instance is looked up in the scene on first access or after OnDestroy has
			// cleared it; if no selector exists, this returns null.
			get {
				if( instance == null ){
					instance = GameObject.FindObjectOfType< BaseballUISelector >();
				}
				
				return instance;
			}
			
		}
		
		
		/// <summary>
		/// カメラ初期化
		/// </summary>
		void Awake()
		{
			// ライティングがおかしくなるためカメラを非アクティブに
			CullingMaskOff();
		}


		/// <summary>
		/// ディクショナリ初期化
		/// </summary>
		void Start()
		{
			// インスペクタ設定からディクショナリを作成
			uiDictionary = new Dictionary<UIKind, GameObject>();
			foreach( UIData data in uiList )
			{				
				// Dictionary.Add throws ArgumentException when two entries share a kind, so each
				// UIKind may appear only once in uiList.
				uiDictionary.Add( data.kind, data.obj );
			}
		}
		
		
		// Update is called once per frame
		void Update () {
		
		}
		
		
		void OnDestroy()
		{
			instance = null;
		}
		
		
		/// <summary>
		/// UIを表示に入ったタイミングで呼ばれる
		/// </summary>
		public void InitializeUI(){
			// Only the InningController panel is prepared here; its game speed button is
			// initialised with a null argument.
			if( uiDictionary.ContainsKey( UIKind.InningController ) )
			{
				GameObject uiObj = uiDictionary[UIKind.InningController];
				if( uiObj != null ){
					BaseballUIInningController controller = uiObj.GetComponent<BaseballUIInningController>();
					if( controller != null ){
						controller.InitGameSpeedButton( null );
					}
				}
			}
		}
		
		
		/// <summary>
		/// ライティングがおかしくなるのでとりあえず2D、3D両方カメラを殺す
		/// </summary>
		private void CullingMaskOff()
		{
			// A mask of 0 selects no layers, so neither camera draws anything until CullingMaskOn
			// is called.
			SetCameraCullingMask( "Camera_2D", 0 );  
			SetCameraCullingMask( "Camera_3D", 0 );  
		}
		

		/// <summary>
		/// ライティングがおかしくなるのでとりあえず2D、3D両方カメラを生き返らせる
		/// </summary>
		public void CullingMaskOn()
		{
			// Each camera gets a single bit: NameToLayer returns the layer index, and shifting 1
			// by that index builds the mask.
			SetCameraCullingMask( "Camera_2D", 1 << LayerMask.NameToLayer("NGUI : Baseball 2D") );  
			SetCameraCullingMask( "Camera_3D", 1 << LayerMask.NameToLayer("NGUI : Baseball 3D") );  
		}
		
		/// <summary>
		/// 指定したカメラのカリングマスクを設定する
		/// </summary>
		private void SetCameraCullingMask( string cameraName, int layer)
		{
			// Cameras are found by name among this object's children; a missing object or Camera
			// component is ignored.
			GameObject cameraObj = UnityExtention.FindChild( this.gameObject, cameraName, true );
			if( cameraObj != null )
			{
				Camera camera = cameraObj.GetComponent<Camera>();
				if( camera != null )
				{
					camera.cullingMask = layer;
				}
			}
		}
		
		/// <summary>
		/// 指定したUI種別だけ表示
		/// </summary>
		public void Toggle( UIKind k )
		{
			// Every mapped panel is touched: the chosen one is activated and its tween played, and
			// all others are deactivated. Unlike Show, no OnShowUI message is sent.
			foreach( KeyValuePair<UIKind, GameObject> pair in uiDictionary )
			{
				if( pair.Key == k )
				{
					pair.Value.SetActive( true );
					PlayTweenAnimation( pair.Value );
				}
				else
				{
					pair.Value.SetActive( false );
				}
			}
		}
		
		
		/// <summary>
		/// 指定したUI種別だけ表示
		/// </summary>
		public void Show( UIKind k )
		{
			// Unmapped kinds are ignored, and other panels stay as they are.
			if( uiDictionary.ContainsKey( k ) )
			{
				GameObject obj = uiDictionary[k];
				obj.SetActive( true );
				// DontRequireReceiver lets panels without an OnShowUI method take the call without
				// an error being logged.
				obj.SendMessage( "OnShowUI", SendMessageOptions.DontRequireReceiver );
				PlayTweenAnimation( obj );
			}
		}
		
		/// <summary>
		/// アニメーションを実行しない
		/// </summary>
		public void ShowNotAnimation( UIKind k )
		{
			if( uiDictionary.ContainsKey( k ) )
			{
				GameObject obj = uiDictionary[k];
				obj.SetActive( true );
				obj.SendMessage( "OnShowUI", SendMessageOptions.DontRequireReceiver );
			}
		}
		
		
		/// <summary>
		/// 全非表示
		/// </summary>
		public void HideAll()
		{
			foreach( GameObject obj in uiDictionary.Values )
			{
				obj.SetActive( false );
			}
		}
		
		
		/// <summary>
		/// UIPlayTweenコンポーネントがあればUI自身にアニメを再生させる
		/// </summary>
		private void PlayTweenAnimation(GameObject obj )
		{
			// The component is fetched by type name; a panel without one is shown without
			// animation.
			UIPlayTween tween = obj.GetComponent( "UIPlayTween" ) as UIPlayTween;
			if( tween != null )
			{
				tween.Play( true );
			}
		}
	}
}
