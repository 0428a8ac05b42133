/*
 * Lets the player turn owned skill materials of one category into a chosen target material, using
 * up to five exchange rows. Open takes an Argument, and Setup looks up the target's specs, fills
 * the header, fetches the worker's exchange entries, sorts them by showOrder and gives the
 * matching ones to the rows. Each row steps its count with its minus and plus buttons and raises
 * onChange, and the window answers by totaling the creation count and YP and by enabling OK. OK
 * sends the chosen rows to the server; on success onCreate receives the count changes, the rows
 * are rebuilt, and the effect and top bar update run in a coroutine.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Zentenix.Define.Skill;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using CommonDefine = Zentenix.Define.CommonDefine;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	/*
	 * あるスキル素材を、同カテゴリスキル素材に交換するために
	 * 使用するスキル素材を選択するためのウィンドウ
	 */
	public class SkillChangeMaterialWindow : AppUIWindow 
	{
		/// <summary>
		/// Open arguments: the category whose exchange entries are listed and the item id of the
		/// material to create.
		/// </summary>
		public class Argument
		{
			public CommonDefine.SkillCategory	skillCategory;
			public int							materialId;

			public Argument( CommonDefine.SkillCategory	category,  int material )
			{
				skillCategory	= category;
				materialId		= material;
			}
		}

		/// <summary>
		/// One owned-count change reported through onCreate. num is positive for the created
		/// material and negative for each consumed one.
		/// </summary>
		public class ExchangeResult
		{
			public int		materialId;
			public int		num;
		}

		/// <summary>
		/// Number of exchange rows. It must match the five rows built in InitializeUI, because
		/// UpdateExchangeMaterialList indexes the list from zero up to this value.
		/// </summary>
		private const int	MATERIAL_EXCHANGE_ROOT_MAX	= 5;

		/// <summary>
		/// Row objects in screen order, built once in InitializeUI and reused on every Setup.
		/// </summary>
		private List<ExchangeMaterial> m_exchangeMaterialList;

		private AppUIButton	m_cancelButton;
		private AppUIButton	m_decideButton;

		private AppUILabel	m_targetMaterialLabel;			// 生成スキル素材名称
		private AppUILabel	m_targetMaterialNumLabel;		// 生成後素材所持数
		private AppUILabel	m_needYPLabel;					// 必要YP数

		private UISprite	m_targetMaterialSprite;			// 生成物画像
		private UISprite	m_targetMaterialLevelSprite;	// 生成物画像

		/// <summary>
		/// Item id of the material being created, kept from Setup for the header, the owned-count
		/// label and the first ExchangeResult.
		/// </summary>
		private int			m_targetMaterialId;

		private CommonDefine.SkillCategory	m_selectedCategory;

		private	SkillChangeMaterialEffectWindow   m_skillChangeMaterialEffectWindow;
		/// <summary>
		/// Exchange entries fetched in Setup and sorted by showOrder. They are kept so the rows can
		/// be rebuilt from the same entries after a successful exchange.
		/// </summary>
		private	List<SkillExchangeInfo>		m_skillExchangeInfoList;

		/// <summary>
		/// Colors for the total YP label: red while the player's ap is below the needed total,
		/// white otherwise.
		/// </summary>
		private Color32		colorShortage = new Color32(255, 40 , 40, 255);
		private Color32		colorDefault  = new Color32(255, 255, 255, 255);

		/*
		 * 交換素材用表示用構造体
		 */
		public class ExchangeMaterial
		{
			/// <summary>
			/// Raised by SetExchange after every change to the row's labels. The window subscribes
			/// in CreateExchangeMaterial to recompute its totals.
			/// </summary>
			public event AppUIEventHandler	onChange;

			public GameObject		m_baseGameObject;

			public AppUIButton		m_leftButton;
			public AppUIButton		m_rightButton;

			public AppUILabel		m_exchangeNumLabel;				// 交換数
			public AppUILabel		m_rateUseMaterialNumLabel;		// 交換レート(使用素材)
			public AppUILabel		m_rateTargetMaterialNumLabel;	// 交換レート(生成物)
			public AppUILabel		m_afterUseMaterialNumLabel;		// 交換素材所持数(生成物生成後所持数)
			public AppUILabel		m_needYPNumLabel;				// 必要YP数

            public UISprite m_useMaterialSprite;			// 素材使用数変更後画像
            public UISprite m_useMaterialLevelSprite;	// 素材使用数変更後画像
            public UISprite m_targetMaterialLevelSprite;	// 生成物画像

			public string			m_path;
			public int				m_useMaterialId;		// 使用素材ID
			public int				m_targetMaterialId;		// 生成物ID
			public int				m_rateUseMaterial;		// 使用素材交換レート
			public int				m_rateTargetMaterial;	// 生成物交換レート
			public int				m_rateYP;				// YP交換レート
			public int				m_haveUseMaterial;		// 所持素材数
			public int				m_exchangeNum;			// 交換数
			public int				m_exchangeId;			// 交換ID

			/// <summary>
			/// Set when a click lands the count on an end of its range, which is zero going down or
			/// the maximum going up. Further clicks are ignored until onPress fires again and
			/// clears it, so a run of clicks stops at the end instead of wrapping.
			/// </summary>
			private bool			m_pauseRepeat;

			/*
			 * 表示データを空にリセット
			 */
			public void Reset()
			{
				// Zeroes only the data; labels and sprites keep their text until Setup runs again.
				// With m_exchangeNum and m_exchangeId at zero, the row adds nothing to the totals
				// and is skipped by the request.
				m_useMaterialId				= 0;
				m_targetMaterialId			= 0;
				m_rateUseMaterial			= 0;
				m_rateTargetMaterial		= 0;
				m_rateYP					= 0;
				m_haveUseMaterial			= 0;
				m_exchangeNum				= 0;
				m_exchangeId				= 0;
			}

			/*
			 * UI初期化
			 */
			public void Initialize( string path )
			{
				m_path						= path;

				Reset();

				// The buttons are bound only here. Initialize is called only from
				// CreateExchangeMaterial, so the handlers are not added again when rows are
				// refilled.
				m_leftButton.onClick		+= OnClickLeft;
				m_leftButton.onPress		+= OnPressLeft;
				m_leftButton.SetType( AppUIButton.Type.None );
				m_leftButton.SetNoWait( true );
				m_rightButton.onClick		+= OnClickRight;
				m_rightButton.onPress		+= OnPressRight;
				m_rightButton.SetType( AppUIButton.Type.None );
				m_rightButton.SetNoWait( true );

				m_pauseRepeat	= false;
			}

			/// <summary>
			/// Fills the row from one exchange entry and the owned count of the material it
			/// consumes; a null entry hides the row. If any of the six spec lookups fails, the row
			/// stays visible with the data it already held. When called from
			/// UpdateExchangeMaterialList, that data is all zero.
			/// </summary>
			public	void	Setup( SkillExchangeInfo info, int haveUseNum )
			{
				if( info == null )
				{
					m_baseGameObject.SetActive( false );
					return;
				}

				m_baseGameObject.SetActive( true );
				ItemSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec( info.itemId );
				if( spec == null )
				{
					return;
				}
				
				SkillMaterialLevelSpec levelSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpec( info.itemId );
				if( levelSpec == null )
				{
					return;
				}
				
				SkillLevelIconNameSpec nameSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillLevelIconNameSpec( levelSpec.Level );
				if( nameSpec == null )
				{
					return;
				}

				ItemSpec targetSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec( info.materialId );
				if( targetSpec == null )
				{
					return;
				}
				
				SkillMaterialLevelSpec targetLevelSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpec( info.materialId );
				if( targetLevelSpec == null )
				{
					return;
				}
				
				SkillLevelIconNameSpec targetNameSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillLevelIconNameSpec( targetLevelSpec.Level );
				if( targetNameSpec == null )
				{
					return;
				}
				
				// The consumed-material sprites show the image and level icon of info.materialId,
				// while the remaining level sprite shows the level icon of info.itemId.
				if( m_useMaterialSprite != null )
				{
					m_useMaterialSprite.spriteName		= targetSpec.ImageName;
				}
				if( m_useMaterialLevelSprite != null )
				{
					m_useMaterialLevelSprite.spriteName	= targetNameSpec.IconName;
				}
				if( m_targetMaterialLevelSprite != null )
				{
					m_targetMaterialLevelSprite.spriteName= nameSpec.IconName;
				}

				if( m_rateUseMaterialNumLabel != null )
				{
					Dictionary<TextWildCard, string>	textReplace = new Dictionary<TextWildCard, string>()
						{
							{ TextWildCard.SkilmaterialCostNum,	info.materialNum.ToString() },
						};
					m_rateUseMaterialNumLabel.Text	= MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.SKILLCHANGE_COST_MATERIALS_NUM1, textReplace );
				}
				if( m_rateTargetMaterialNumLabel != null )
				{
					Dictionary<TextWildCard, string>	textReplace = new Dictionary<TextWildCard, string>()
						{
							{ TextWildCard.ChangeMaterialCostNum,	info.itemNum.ToString() },
						};
					m_rateTargetMaterialNumLabel.Text	= MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.SKILLCHANGE_COST_MATERIALS_NUM2, textReplace );
				}
				if( m_needYPNumLabel != null )
				{
					Dictionary<TextWildCard, string>	textReplace = new Dictionary<TextWildCard, string>()
						{
							{ TextWildCard.CostYPNum,		StringConversion.CommaStyle (info.yp) },
						};
					m_needYPNumLabel.Text	= MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.SKILLCHANGE_COST_YP_NUM, textReplace );
				}

				// Both buttons are disabled when the player cannot afford even one exchange, and
				// GetCreateMax would be zero in that case. For example, materialNum 3 with 2 owned
				// disables both.
				if( haveUseNum < info.materialNum )
				{
					m_leftButton.Enabled	= false;
					m_rightButton.Enabled	= false;
				}
				else
				{
					m_leftButton.Enabled	= true;
					m_rightButton.Enabled	= true;
				}
				
				// The count starts at zero each time the row is filled, so a successful exchange
				// followed by UpdateExchangeMaterialList clears all selections. SetExchange then
				// refreshes the labels and raises onChange.
				m_useMaterialId				= info.materialId;
				m_targetMaterialId			= info.itemId;
				m_rateUseMaterial			= info.materialNum;
				m_rateTargetMaterial		= info.itemNum;
				m_rateYP					= info.yp;
				m_haveUseMaterial			= haveUseNum;
				m_exchangeNum				= 0;
				m_exchangeId				= info.exchangeId;
				SetExchange();
			}

			/// <summary>
			/// Redraws the count label and the owned-after label, then notifies the window. For
			/// example, 10 owned, 3 used per 2 made and a count of 4 show 10 and 10 - 6 = 4.
			/// </summary>
			public void SetExchange()
			{
				if( m_exchangeNumLabel != null )
				{
					Dictionary<TextWildCard, string>	textReplace = new Dictionary<TextWildCard, string>()
						{
							{ TextWildCard.ChangeMaterialNum,	GetCreateMaterialNum().ToString() },
						};
					m_exchangeNumLabel.Text		= MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.SKILLCHANGE_WANT_CHAMGE_MATERIALS_NUM, textReplace );
				}
				if( m_afterUseMaterialNumLabel != null )
				{
					Dictionary<TextWildCard, string>	textReplace = new Dictionary<TextWildCard, string>()
						{
							{ TextWildCard.SkilmaterialHaveNum,	m_haveUseMaterial.ToString() },
							{ TextWildCard.SkilmaterialNum,		( m_haveUseMaterial - GetNeedMaterialNum()).ToString() },
						};
					m_afterUseMaterialNumLabel.Text	= MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.SKILLCHANGE_OWN_MATERIALS_NUM1, textReplace );
				}

				if( onChange != null )
				{
					onChange( this, null );
				}
			}

			/// <summary>
			/// YP for this row's current count: the YP rate times the number of exchange units. For
			/// example, 2 made per unit, a count of 6 and a YP rate of 100 give 100 * (6 / 2) =
			/// 300. An empty row has a zero rate and returns 0.
			/// </summary>
			public int	GetNeedYP()
			{
				if( m_rateTargetMaterial <= 0 )
				{
					return 0;
				}

				return m_rateYP * ( m_exchangeNum / m_rateTargetMaterial );
			}

			public int	GetExchangeId()
			{
				return m_exchangeId;
			}

			/// <summary>
			/// Materials consumed at the current count, counted in the same units as GetNeedYP. For
			/// example, 3 used per 2 made and a count of 6 give 3 * 3 = 9.
			/// </summary>
			public int GetNeedMaterialNum()
			{
				if( m_rateTargetMaterial <= 0 )
				{
					return 0;
				}

				return m_rateUseMaterial * ( m_exchangeNum / m_rateTargetMaterial );
			}

			public int GetCreateMaterialNum()
			{
				return m_exchangeNum;
			}

			/// <summary>
			/// Largest count reachable with the owned materials, always a whole number of units.
			/// For example, 10 owned with 3 used per 2 made gives (10 / 3) * 2 = 3 * 2 = 6.
			/// </summary>
			public int GetCreateMax()
			{
				return (m_haveUseMaterial / m_rateUseMaterial) * m_rateTargetMaterial;
			}

			/// <summary>
			/// Re-arms clicking after an end of the range was reached.
			/// </summary>
			public void OnPressLeft( System.Object sender, System.Object args )
			{
				m_pauseRepeat		= false;
			}

			/// <summary>
			/// Steps down by one unit and wraps below zero to the maximum. With a unit of 2 and a
			/// maximum of 6 the count goes 6, 4, 2, 0, and at 0 clicks pause. After a new press,
			/// the next click gives -2, which wraps to 6.
			/// </summary>
			public void OnClickLeft( System.Object sender, System.Object args )
			{
				if( m_pauseRepeat == true )
				{
					return;
				}
				
				m_exchangeNum -= m_rateTargetMaterial;
				if( m_exchangeNum < 0 )
				{
					m_exchangeNum = GetCreateMax();
				}
				
				if( m_exchangeNum == 0 )
				{
					m_pauseRepeat	= true;
				}
				
				SeHandler.Play( 199 );
				SetExchange();
			}

			public void OnPressRight( System.Object sender, System.Object args )
			{
				m_pauseRepeat		= false;
			}

			/// <summary>
			/// Steps up by one unit and wraps past the maximum to zero. With a unit of 2 and a
			/// maximum of 6 the count goes 0, 2, 4, 6, and at 6 clicks pause. After a new press,
			/// the next click gives 8, which wraps to 0. With a maximum of 0, the first click
			/// returns 0 and pauses.
			/// </summary>
			public void OnClickRight( System.Object sender, System.Object args )
			{
				if( m_pauseRepeat == true )
				{
					return;
				}
				
				m_exchangeNum += m_rateTargetMaterial;
				if( m_exchangeNum > GetCreateMax() )
				{
					m_exchangeNum = 0;
				}
				
				if( m_exchangeNum == GetCreateMax() )
				{
					m_pauseRepeat	= true;
				}

				SeHandler.Play( 199 );
				SetExchange();
			}

		}

		//-----------------------------------------------.
		// コンストラクタ.
		//-----------------------------------------------.

		public SkillChangeMaterialWindow( AppUIControl parent, GameObject go )
			: base( parent, go, AppUIWindow.Type.None, true, false )
		{
			// UI初期化.
			this.InitializeUI();
		}

		/// <summary>
		/// Raised after a successful exchange with a List of ExchangeResult describing how owned
		/// counts change.
		/// </summary>
		public event AppUIEventHandler onCreate;

		/// <summary>
		/// Looks up the window's controls by path and builds the five rows. It is called once, from
		/// the constructor.
		/// </summary>
		public void InitializeUI()
		{
			// ボタン登録.
			m_cancelButton	= this.GetButton( "Panel_ChangeMaterial/Set_Button/Button_Cancel" );
			if( m_cancelButton != null )
			{
				m_cancelButton.onClick			+= OnClickCancel;

				// Each button's UIPlayTween is destroyed, so the button no longer runs that tween.
				UIPlayTween	cancelTween			= m_cancelButton.gameObject.GetComponent<UIPlayTween>();
				Object.Destroy( cancelTween );
			}

			m_decideButton	= this.GetButton( "Panel_ChangeMaterial/Set_Button/Button_OK" );
			if( m_decideButton != null )
			{
				m_decideButton.onClick			+= OnClickDecide;

				UIPlayTween	pandeTween			= m_decideButton.gameObject.GetComponent<UIPlayTween>();
				Object.Destroy( pandeTween );
			}

			m_targetMaterialLabel = this.GetLabel("Panel_ChangeMaterial/Set_BaseMaterial/Label_MaterialName");
			m_targetMaterialNumLabel = this.GetLabel("Panel_ChangeMaterial/Set_NumMaterials/Label_Num");
			m_needYPLabel = this.GetLabel("Panel_ChangeMaterial/Set_TotalYP/Label_Num");

            GameObject go = null;
            go = GetGameObjectFromPath("Panel_ChangeMaterial/Set_BaseMaterial/SkilMaterial_Icon");
			if (go != null) m_targetMaterialSprite = go.GetComponent<UISprite>();

            go = GetGameObjectFromPath("Panel_ChangeMaterial/Set_BaseMaterial/SkilMaterial_Lv");
            if (go != null) m_targetMaterialLevelSprite = go.GetComponent<UISprite>();

			// The order of the rows here is the display order that UpdateExchangeMaterialList
			// fills.
			m_exchangeMaterialList		= new List<ExchangeMaterial>();
			m_exchangeMaterialList.Add( CreateExchangeMaterial( "Panel_ChangeMaterial/Set_Material1" ) );
			m_exchangeMaterialList.Add( CreateExchangeMaterial( "Panel_ChangeMaterial/Set_Material2" ) );
			m_exchangeMaterialList.Add( CreateExchangeMaterial( "Panel_ChangeMaterial/Set_Material3" ) );
			m_exchangeMaterialList.Add( CreateExchangeMaterial( "Panel_ChangeMaterial/Set_Material4" ) );
			m_exchangeMaterialList.Add( CreateExchangeMaterial( "Panel_ChangeMaterial/Set_Material5" ) );
		}

		/// <summary>
		/// Binds one row to the UI objects under path. Each label is passed to
		/// NGUIExtensions.NoLocalize, because the row writes its own text from TextManager.
		/// </summary>
		public	ExchangeMaterial	CreateExchangeMaterial( string path )
		{
			ExchangeMaterial material		= new ExchangeMaterial();
			material.m_baseGameObject		= GetGameObjectFromPath(path);

			material.m_leftButton			= GetButton( path + "/Button_Minus" );

			material.m_rightButton			= GetButton( path + "/Button_Plus" );

			material.m_exchangeNumLabel		= GetLabel( path + "/Label_Num_NumChangeMaterials" );
			NGUIExtensions.NoLocalize(material.m_exchangeNumLabel);
			material.m_rateUseMaterialNumLabel	= GetLabel( path + "/Set_Materials/Label_NumMaterials1" );
			NGUIExtensions.NoLocalize(material.m_rateUseMaterialNumLabel);
			material.m_rateTargetMaterialNumLabel= GetLabel( path + "/Set_Materials/Label_NumMaterials2" );
			NGUIExtensions.NoLocalize(material.m_rateTargetMaterialNumLabel);
			material.m_afterUseMaterialNumLabel	= GetLabel( path + "/Set_OwnMaterial/Label_OwnMaterials" );
			NGUIExtensions.NoLocalize(material.m_afterUseMaterialNumLabel);
			material.m_needYPNumLabel		= GetLabel( path + "/Set_YP/Label_NumYP" );
			NGUIExtensions.NoLocalize(material.m_needYPNumLabel);

            GameObject go = null;

            go = GetGameObjectFromPath(path + "/SkilMaterial_Icon");
            if (go != null) material.m_useMaterialSprite = go.GetComponent<UISprite>();

            go = GetGameObjectFromPath(path + "/SkilMaterial_Lv");
            if (go != null) material.m_useMaterialLevelSprite = go.GetComponent<UISprite>();

            go = GetGameObjectFromPath(path + "/Set_Materials/SkilMaterial_Lv");
            if (go != null) material.m_targetMaterialLevelSprite = go.GetComponent<UISprite>();

			// Initialize runs after all the controls are found because it wires the buttons.
			// onChange is attached last, and Initialize raises no event.
			material.Initialize( path );
			material.onChange				+= OnChange;

			return material;
		}

		//-------------------------------------.
		// ウインドウ展開.
		//-------------------------------------.

		public override void Open(object args)
		{
			// Arguments of any other type are ignored and the window stays closed, since only
			// Setup calls Open.
			Argument openArgument = args as Argument;

			if( openArgument != null )
			{
				this.Setup( openArgument.skillCategory, openArgument.materialId );
			}
		}

		/// <summary>
		/// Loads the header for the target material, fills the rows, then opens the window. A
		/// missing worker or spec returns early without opening.
		/// </summary>
		private void Setup( CommonDefine.SkillCategory category, int materialId )
		{
			m_targetMaterialId		= materialId;
			m_selectedCategory		= category;

			SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();
			if( worker == null )
			{
				return;
			}

			// The finished-effect handler is added only on the first Setup, so reopening the
			// window does not subscribe it twice.
			if( m_skillChangeMaterialEffectWindow == null )
			{
				m_skillChangeMaterialEffectWindow	= worker.GetChagneMaterialEffectWindow();
				m_skillChangeMaterialEffectWindow.onFinishedEffect	+= OnFinishedEffect;
			}

			ItemSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec( m_targetMaterialId );
			if( spec == null )
			{
				return;
			}

			SkillMaterialLevelSpec levelSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpec( m_targetMaterialId );
			if( levelSpec == null )
			{
				return;
			}
			
			SkillLevelIconNameSpec nameSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillLevelIconNameSpec( levelSpec.Level );
			if( nameSpec == null )
			{
				return;
			}

			if( m_targetMaterialLabel != null )
			{
				m_targetMaterialLabel.Text	= spec.Name;
				NGUIExtensions.NoLocalize( m_targetMaterialLabel );
			}

			if( m_targetMaterialSprite != null )
			{
				m_targetMaterialSprite.spriteName	= spec.ImageName;
			}

			if( m_targetMaterialLevelSprite != null )
			{
				m_targetMaterialLevelSprite.spriteName	= nameSpec.IconName;
			}

			if( m_targetMaterialNumLabel != null )
			{
				NGUIExtensions.NoLocalize( m_targetMaterialNumLabel );
			}

			if( m_needYPLabel != null )
			{
				NGUIExtensions.NoLocalize( m_needYPLabel );
			}

			m_skillExchangeInfoList		= worker.GetSkillExchangeInfo( m_targetMaterialId );
			// Sorts ascending by showOrder. The category filter in UpdateExchangeMaterialList
			// keeps this order.
			m_skillExchangeInfoList.Sort( ( a,b ) => {	return a.showOrder - b.showOrder; } );

			UpdateExchangeMaterialList( m_skillExchangeInfoList, m_selectedCategory	);

			this.Open();
		}

		/// <summary>
		/// Resets all rows, then fills them in order with the entries whose category matches.
		/// Entries beyond five are dropped, and unused rows are hidden. For example, seven matches
		/// fill all five rows, while two matches fill rows 0 and 1 and hide rows 2 to 4. Owned
		/// counts are read again through GetMaterialNum on each call.
		/// </summary>
		private void	UpdateExchangeMaterialList(List<SkillExchangeInfo> exchangeInfoList, CommonDefine.SkillCategory category )
		{
			for( int i = 0; i < MATERIAL_EXCHANGE_ROOT_MAX; ++i )
			{
				m_exchangeMaterialList[i].Reset();
			}

			List<SkillExchangeInfo>	exchangeList = exchangeInfoList.FindAll( (obj) => { return obj.category == (int)category; } );
			int	exchangeListCount	= Mathf.Min( exchangeList.Count, MATERIAL_EXCHANGE_ROOT_MAX );
			int exchangeListIndex	= 0;
			for( int j = 0; j < exchangeListCount; ++j )
			{
				m_exchangeMaterialList[exchangeListIndex].Setup( exchangeList[j], GetMaterialNum( exchangeList[j].materialId ) );
				++exchangeListIndex;
			}

			for( ; exchangeListIndex < MATERIAL_EXCHANGE_ROOT_MAX; ++exchangeListIndex )
			{
				m_exchangeMaterialList[exchangeListIndex].Setup( null, 0 );
			}
		}


		/*
		 * OKボタンタッチイベント
		 */
		private void OnClickDecide(object sender, object args)
		{
			// Refuses the request when the player's ap is below the summed YP of all rows and
			// shows a one-button dialog instead.
			if( MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap < GetNeedYP() )
			{
				// ダイアログ表示.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					GetText(TextId.COMM_CONFIRM),
					GetText(TextId.COMM_MES_YP_SHORTAGE_ERROR),
					GetText(TextId.COMM_OK));
				return;
			}

			ExchangeSkillMaterial param	= new ExchangeSkillMaterial();
			param.request.exchangeInfoList	= new List<RequestSkillExchangeInfo>();

			// Only rows with an exchange id above zero and a nonzero count are sent. Hidden or
			// zeroed rows have exchange id 0 or count 0.
			foreach( ExchangeMaterial material in m_exchangeMaterialList )
			{
				if( material.GetExchangeId() > 0 && material.GetCreateMaterialNum() > 0 )
				{
					RequestSkillExchangeInfo info	= new RequestSkillExchangeInfo();
					info.exchangeId					= material.GetExchangeId();
					info.itemNum					= material.GetCreateMaterialNum();

					param.request.exchangeInfoList.Add( info );
				}
			}

			param.onReceiveResponse					+= OnReceiveExchangeSkillMaterial;
			ProtocolManager.Request( param );
		}

		/// <summary>
		/// Status 0 means success. The onCreate list is built before UpdateExchangeMaterialList,
		/// because refilling the rows sets every count back to zero and the totals would then read
		/// 0.
		/// </summary>
		private void OnReceiveExchangeSkillMaterial( ProtocolServiceBase response )
		{
			ExchangeSkillMaterial.Response res = response.responseObject as ExchangeSkillMaterial.Response;
			if( res.status == 0 )
			{
				if( onCreate != null )
				{
					// The first entry is the created material with the total count. It is followed
					// by one negative entry for each of the five rows, including hidden rows with
					// id 0 and 0 consumed.
					List<ExchangeResult>	exchanges	= new List<ExchangeResult>();
					ExchangeResult			baseResult	= new ExchangeResult();
					baseResult.materialId				= m_targetMaterialId;
					baseResult.num						= GetCreateNum();
					exchanges.Add( baseResult );

					foreach( ExchangeMaterial material in m_exchangeMaterialList )
					{
						ExchangeResult exchangeResult	= new ExchangeResult();
						exchangeResult.materialId		= material.m_useMaterialId;
						exchangeResult.num				= -material.GetNeedMaterialNum();
						exchanges.Add( exchangeResult );
					}

					onCreate( this, exchanges );
				}

				UpdateExchangeMaterialList( m_skillExchangeInfoList, m_selectedCategory );

				MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine( CoCreateMaterial( res ) );
			}
			else
			{
	            // On failure the status code is shown. For COMMUNITY_NO_SKILL_DATA, the dialog's
	            // callback sends the skill scene worker back to its main screen.
	            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
	                (StatusCode)res.status,
	                delegate (SystemDialogManager.Button button)
	                {
						if( res.status == (int)StatusCode.COMMUNITY_NO_SKILL_DATA )
						{
							SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();
							if( worker != null )
							{
								worker.GoToMain();	//ここに入ったときはSkillSceneを再取得するエラーのはずなので、このタイミングで出て行く
							}
						}
					},
					false );
			}
		}

		/// <summary>
		/// Starts the effect and its sound coroutine without waiting on the sound. It then posts a
		/// top bar point update with the server's pointInfo and waits for it, so the owner level-up
		/// check is posted only after that task finishes.
		/// </summary>
		private IEnumerator CoCreateMaterial( ExchangeSkillMaterial.Response res )
		{
			// エフェクト再生.
			m_skillChangeMaterialEffectWindow.PlayEffect();
			MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine( CoPlayEffectSE() );

			//-------------------------------------
			// トップバー情報更新.
			SimpleTask taskPoint = MonoBehaviourSingleton<CueManager>.Instance.Post(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(res.pointInfo));
			yield return MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine( taskPoint.CoWait() );

			SimpleTask ownerLevelUp = MonoBehaviourSingleton<CueManager>.Instance.Post(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
			yield return MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine( ownerLevelUp.CoWait() );
		}

		/// <summary>
		/// Plays two system sounds half a second apart.
		/// </summary>
		private IEnumerator CoPlayEffectSE()
		{
			SeHandler.Instance.Play( (int)SeCueId.SYS_SKILLCREATE );
			yield return new WaitForSeconds(0.5f);
			SeHandler.Instance.Play( (int)SeCueId.MAX_POPUP );

			yield break;
		}

		/// <summary>
		/// When the effect window reports that its effect has finished, the follow-up get effect is
		/// played.
		/// </summary>
		private void OnFinishedEffect( System.Object sender, System.Object args )
		{
			m_skillChangeMaterialEffectWindow.PlayGetEffect();
		}
		
		/*
		 * Cancelボタンタッチイベント
		 */
		private void OnClickCancel(object sender, object args)
		{
			this.Close();
		}

		/// <summary>
		/// Recomputes the window totals whenever a row changes. For example, 4 target materials
		/// owned and rows creating 6 in total show 4 and 10. The YP label turns red when ap is
		/// below the total, and OK is enabled only when something will be created.
		/// </summary>
		private void OnChange(object sender, object args)
		{
			int createNum	= GetCreateNum();
			int needYP		= GetNeedYP();

			if( m_targetMaterialNumLabel != null )
			{
				Dictionary<TextWildCard, string>	textReplace = new Dictionary<TextWildCard, string>()
					{
						{ TextWildCard.SkilmaterialHaveNum,	GetMaterialNum( m_targetMaterialId ).ToString() },
						{ TextWildCard.SkilmaterialNum,		( GetMaterialNum( m_targetMaterialId ) + createNum ).ToString() },
					};
				m_targetMaterialNumLabel.Text	= MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.SKILLCHANGE_OWNMATERIALS_NUM, textReplace );
			}
			if( m_needYPLabel != null )
			{
				Dictionary<TextWildCard, string>	textReplace = new Dictionary<TextWildCard, string>()
					{
						{ TextWildCard.Num,	StringConversion.CommaStyle(needYP) },
					};
				m_needYPLabel.Text				= MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.SKILLCHANGE_TOTAL_YP_NUM, textReplace );

				if( MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap < GetNeedYP() )
				{
					m_needYPLabel.SetColor( colorShortage );
				}
				else
				{
					m_needYPLabel.SetColor( colorDefault );
				}
			}

			if( createNum > 0 )
			{
				m_decideButton.Enabled		= true;
			}
			else
			{
				m_decideButton.Enabled		= false;
			}
		}

		/// <summary>
		/// Sum of the counts across all five rows; hidden rows add 0.
		/// </summary>
		private int GetCreateNum()
		{
			int	createNum	= 0;
			foreach(ExchangeMaterial material in m_exchangeMaterialList)
			{
				createNum	+= material.GetCreateMaterialNum();
			}

			return createNum;
		}

		/// <summary>
		/// Sum of each row's GetNeedYP, compared against pointInfo.ap in OnChange and
		/// OnClickDecide.
		/// </summary>
		private int GetNeedYP()
		{
			int	needYP	= 0;
			foreach(ExchangeMaterial material in m_exchangeMaterialList)
			{
				needYP	+= material.GetNeedYP();
			}

			return needYP;
		}

		/// <summary>
		/// Owned count for an item id, taken from the first matching material entry in the worker's
		/// synthesis data, or 0 when none matches.
		/// </summary>
		private int GetMaterialNum( int material_id )
		{
			SkillSceneWorker worker = SceneManager.FindWorker<SkillSceneWorker>();

			List<SynthesisDataProperty> skillSynthesisDataList = worker.GetSkilSynthesisDataList();
			foreach (var param in skillSynthesisDataList)
			{
				foreach (var synthParam in param.materials)
				{
					if (synthParam.id == material_id)
					{
						return synthParam.count;
					}
				}
			}

			return 0;
		}
	}
}
