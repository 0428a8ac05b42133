/*
 * Keeps a top bar alive across scene loads. It shows the owner's name, level or grade, an
 * experience bar, the team name and logo, and two point balances. It reacts to TopBarCue messages
 * through a lazily built callback table. Point changes mostly go through CoPointUpdate: it swaps
 * the shared ApplicationModel.pointInfo, may fetch level-up rows from the server into
 * relationLevelUpInfoList, starts per-type tweens in CoChangePointAnimation that repaint through
 * UpdatePoint each frame, and then refreshes all widgets with CoUpdateWidgets. CheckUpdateExp
 * records a pending level-up in ownerLevel, and a later CheckOwnerLevelupEvent cue plays it as a
 * chain of popups in CoOwnerLevelUp. The changePointTweens slots work as per-type locks: a new
 * tween of a type waits for its slot to empty, and widget refreshes wait for all slots.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Zentenix.ProtocolService;
using Param = Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
   /// <summary>
   /// Receives TopBarCue messages because Start registers it on the TopBar cue stream; OnDestroy
   /// removes it again.
   /// </summary>
   public class TopBarSceneWorker :
      SceneWorker,
      ICueReceiverBase, ICueReceiver<TopBarCue>
   {
      /// <summary>
      /// The new modifier hides a nested type of the same name in SceneWorker; these numbers are of
      /// the kind TopBarAnimationContorol writes into PlayTweener.tweenGroup.
      /// </summary>
      public new class TweenGroup
      {
         public const int ShowBuildButton = 3;
         public const int HideBuildButton = 4;
      }

      /// <summary>
      /// CoOwnerLevelUp instantiates SimpleEventPlayer once for every level-up, grade-up or
      /// progress popup; OnDestroy clears the reference.
      /// </summary>
      [System.Serializable]
      public class PrefabGroup
      {
         public GameObject  SimpleEventPlayer;
      }

      /// <summary>
      /// Only bannerController is driven by this class, through ChangeMode, ChangeBannerMode and
      /// TsukutamaOpen.
      /// </summary>
      [System.Serializable]
      public class WidgetGroup
      {
         public BannerController bannerController;
         public UITexture        Banner1;
         public UITexture        Banner2;
      }

      /// <summary>
      /// ForTop is switched off on entering Compact mode and back on when leaving it; Awake
      /// searches TopBar for the sale icon.
      /// </summary>
      [System.Serializable]
      public class TopBarWidgetCollection
      {
         public GameObject TopBar;
         public GameObject ForTop;
      }

      /// <summary>
      /// Display targets wired in the inspector; CoUpdateWidgets, UpdatePoint and CoOwnerLevelUp
      /// write to them.
      /// </summary>
      [System.Serializable]
      public class ReferenceCollection
      {
         public PropertyReference OwnerName;         //オーナー名
         public PropertyReference OwnerLevel;        //オーナーレベル
         public PropertyReference NextLevelPoint;    //次のレベルまでの経験値
         /// <summary>
         /// Holds a 0..1 fraction computed by GetExpProgress; its GameObject is also the tween
         /// target registered for PointType.Exp in Awake.
         /// </summary>
         public UIProgressBar OwnerExpBar;
         public PropertyReference TeamName;          //チーム名
         public UIWidget TeamLogoPlace;           //チームロゴ
         public PropertyReference YPoint;            //Yポイント
         public PropertyReference YCoin;             //Yコイン
         public UIProgressBar MPBar;

         /// <summary>
         /// CoUpdateWidgets stretches this button's BoxCollider vertically while a sale is running.
         /// </summary>
         public UIButton TukuButton;                 //作る珠ボタン.

         public GameObject SaleIcon;                 //セールアイコン
         /// <summary>
         /// Each object is active only when a next level exists, so the "points to next level"
         /// display disappears at the cap.
         /// </summary>
         public List<GameObject> OwnerLevelRemaining;  //レベル残量のオブジェクト（次レベルが無しの表示切り替え用)
      }

      /// <summary>
      /// Carries a pending level-up from CheckUpdateExp to CoOwnerLevelUp. New == 0 means nothing
      /// is pending, and CoOwnerLevelUp sets New, NewGrade and NewGradeLevel back to 0 when it
      /// finishes. CurrentExpLimit is the value the Exp bar stops at before the popups play, and
      /// the value the later tween resumes from.
      /// </summary>
      public class OwnerLevelInfo {
         public int Current;
         public int New;
         public int CurrentExpLimit;
         public int NewExp;
         public int CurrentGrade;
         public int NewGrade;
         public int CurrentGradeLevel;
         public int NewGradeLevel;
      }

      /// <summary>
      /// Exp, YP, MP and YC index the four-slot arrays changePointTweens and changePointObjects. MP
      /// never gets a target object, because CoChangePointAnimation sends MP changes out as a cue
      /// instead.
      /// </summary>
      public enum PointType
      {
         Exp = 0,
         YP,
         MP,
         YC,
         Count,
      }

      /// <summary>
      /// ChangeMode treats Compact specially for the ForTop widget and Main specially for the
      /// banner; the other two values only pass through the generic path.
      /// </summary>
      public enum Mode
      {
         Main,
         HomeTown,
         Compact,
         CompactHomeTown
      }

      // 値変化アニメーションの表示時間。

      public const float ValueChangeAnimationDuration = 1.2f;
      /// <summary>
      /// Exp and YP tweens use this shorter time when the UpdatePoint cue came from a
      /// SkillSynthesisDetailPanel; YC always uses the normal duration.
      /// </summary>
      private const float ValueChangeHighSpeedAnimationDuration = 0.3f;
      // 並行実行しても良いタスクの最大数.

      private const int TaskCountMax = 5;

      public PrefabGroup Prefabs;

      /// <summary>
      /// This one component serves every TopBarAnimationContorol call, and each call overwrites its
      /// target and group.
      /// </summary>
      public UIPlayTween PlayTweener;
      /// <summary>
      /// Handed to WindowManager once assets have loaded, and kept on the UITop layer by Update.
      /// </summary>
      public GameObject TopBarArea;
      public WidgetGroup Widgets;
      public TopBarWidgetCollection Widget;
      public ReferenceCollection References;
      public UIPanel PanelUiTop;


      /// <summary>
      /// Starts at -1, so the first CoUpdateWidgets always writes the level label and grade. Later
      /// refreshes rewrite them only while userInfo.ownerLevel still equals the stored value.
      /// </summary>
      private int topBarLevel = -1;                                     // Top Barに表示してるレベル.
      /// <summary>
      /// A slot is non-null while a CoChangePointAnimation of that PointType is running.
      /// CoUpdateWidgets, CoOwnerLevelUp and a second animation of the same type all wait for the
      /// relevant slots to clear.
      /// </summary>
      private UITweener[] changePointTweens = new UITweener[4] { null, null, null, null };
      /// <summary>
      /// Awake fills the Exp, YP and YC slots with the objects TweenValue animates; the MP slot
      /// stays null.
      /// </summary>
      private GameObject[] changePointObjects = new GameObject[4] { null, null, null, null };
      /// <summary>
      /// The pending level-up state described on OwnerLevelInfo. It is written by CheckUpdateExp
      /// and consumed and reset by CoOwnerLevelUp.
      /// </summary>
      private OwnerLevelInfo ownerLevel = new OwnerLevelInfo();

      /// <summary>
      /// Found on, or added to, the Owner_Grade child in Start, only after
      /// ApplicationCore.dataReady is true.
      /// </summary>
      private OwnerGradeManager GradeManager;

      // varidate用チームロゴ番号変数.

      private int currentTeamLogoId = -1;

      // HomeTownUI
      private HomeTownSceneWorker HTScene;
      public System.Action<object, HomeTownUIEventArgs> HomeTownUIEvent;

      /// <summary>
      /// Starts as Main, the enum default, so Awake's ChangeMode(Compact) passes the same-mode
      /// check and actually hides ForTop and the banner.
      /// </summary>
      private TopBarSceneWorker.Mode
      currentMode;

      /// <summary>
      /// Built on the first received cue and reused for every later one.
      /// </summary>
      private Cue.CallBackTable<TopBarCue>
      callBackTable;

      private AppUIHelpButton m_helpButton;

      public AppUIHelpButton HelpButton { get{ return m_helpButton;}}

      //SEイベント用
      private SimpleEventPlayer eventPlayer;

      /// <summary>
      /// BoxCollider of TukuButton, resized by CoUpdateWidgets depending on the sale flag.
      /// </summary>
      private BoxCollider tsukurouShopCollider;
      private Vector3 defaultTsukurouShopColliderSize = Vector3.zero;
      /// <summary>
      /// Height multiplier applied during a sale; for example, a default size of (100, 40, 1)
      /// becomes (100, 64, 1).
      /// </summary>
      private readonly float tsukurouShopColliderExpand = 1.6f;

      /// <summary>
      /// Server rows describing levels and grades between an old and a new level. CoPointUpdate
      /// replaces the list, CheckUpdateExp, UpdatePoint and CoOwnerLevelUp read it, and
      /// CoOwnerLevelUp empties it at the end.
      /// </summary>
      private List<Zentenix.ProtocolService.Param.OwnerLevelUpInfo> relationLevelUpInfoList = new List<Zentenix.ProtocolService.Param.OwnerLevelUpInfo>();

      //フレンドフォロワー一覧ドラムロール.
      public GameObject DrumrollFollowList;  //フレンド、フェローリスト用のドラムロールを外部からアタッチ.

      private AppUIButton m_mySetButton;

      /// <summary>
      /// Runs before Start. It makes the bar persistent, resolves widgets that need no model data,
      /// and puts the bar into Compact mode immediately.
      /// </summary>
      public override void Awake()
      {
         base.Awake();

         // Both this object and Root survive scene loads, which is why OnDestroy destroys Root
         // explicitly.
         DontDestroyOnLoad(gameObject);
         DontDestroyOnLoad(Root.gameObject);

         // The inspector value for SaleIcon is replaced only when this child path exists.
         var go = this.Widget.TopBar.FindChildPath("Bar/YC_BG/Effect/Icon_Sale");

         if (go != null)
            this.References.SaleIcon = go;

         // When TukuButton has no BoxCollider, the stored default size stays Vector3.zero.
         this.tsukurouShopCollider = this.References.TukuButton.GetComponent<BoxCollider>();
         if (this.tsukurouShopCollider != null) {
            this.defaultTsukurouShopColliderSize = this.tsukurouShopCollider.size; 
         }

         // 演出変化ポイントイメージを登録
         this.changePointObjects[(int)PointType.Exp] = this.References.OwnerExpBar.gameObject;
         // YPoint and YCoin tween on the objects their PropertyReference targets, so the tweened
         // value and the displayed text share one GameObject.
         this.changePointObjects[(int)PointType.YP] = this.References.YPoint.target.gameObject;
         this.changePointObjects[(int)PointType.YC] = this.References.YCoin.target.gameObject;

         // isImmediate true hides the banner without animation, because the bar has not been shown
         // yet.
         this.ChangeMode(Mode.Compact, true);
      }

      /// <summary>
      /// Runs as a coroutine in several stages: cue registration and help button first, then a wait
      /// for model data, then atlas proxies and the grade manager, then asset loading, and only
      /// then the first widget refresh.
      /// </summary>
      private IEnumerator Start()
      {
         // Registering first means cues can arrive during the data wait below; UpdateAll and point
         // cues then queue behind CoUpdateWidgets' tween wait.
         this.AddCueReceiver(Cue.Stream.TopBar, this);

         //ヘルプボタン.

         GameObject topBarNew;

         // The help button is created only when both Top_Bar_New and its Button_Help child exist;
         // otherwise HelpButton stays null and SetSceneId does nothing.
         GameObject go = topBarNew = Root.gameObject.FindChild( "Top_Bar_New", true );

         if ( topBarNew != null )
         {
            go = topBarNew.FindChild( "Button_Help", true );

            if (go != null) {
                m_helpButton = new AppUIHelpButton( go );
            }
         }

         // Polls once per frame; grade and widget work below reads ApplicationModel, which is not
         // usable before this flag is set.
         while (!ApplicationCore.dataReady)
            yield return null;

         // The proxy loads are started but not awaited, so they can finish after the widgets first
         // appear.
         var holder = UnityExtention.FindGo(this.Root.gameObject, "Resident_AtlasHolder");
         // 確定でプロキシを読み込む
         if (holder)
         {
            StartCoroutine(AtlasProxy.LoadPrefab(holder, "AtlasProxy_PlayerImage_Small"));
            StartCoroutine(AtlasProxy.LoadPrefab(holder, "AtlasProxy_Item"));
         }

         // ownergrade関連処理.
         var gradeAnchor = Root.gameObject.FindChild( "Owner_Grade", true );
         // Reuses an existing OwnerGradeManager on the anchor, or attaches a new one.
         this.GradeManager = gradeAnchor.GetComponent<OwnerGradeManager>();

         if ( this.GradeManager == null )
            this.GradeManager = gradeAnchor.AddComponent<OwnerGradeManager>();

         // Grade 0 and grade level 0 start the grade display in its empty state until
         // CoUpdateWidgets sets the real grade.
         this.GradeManager.SetOwnerGrade(0,0);

         // The bar is handed to WindowManager and filled only after its assets finish loading.
         yield return this.WaitForLoadAsset();

         WindowManager.ManageTopBar(TopBarArea);

         this.UpdateWidgets();
      }

      private void AddDebugButton()
      {
         var bt = this.References.YPoint.target.transform.parent.FindChild("Icon");
         NGUITools.AddWidgetCollider(bt.gameObject);
         var BtOnClick = bt.gameObject.AddComponent<UIButtonCustom>();
         EventDelegate.Add(BtOnClick.onClick, new EventDelegate.Callback(TownDrawSceneWorker.OutputTownLog));
      }

      /// <summary>
      /// Checks only the root object's layer each frame, so the recursive relayering runs only when
      /// the root is off UITop.
      /// </summary>
      private void Update()
      {
         // UITopに直接アタッチしたけど大会一覧とマイセットが押せないので、レイヤーを取得してBarに直接に指定する（NGUIのUITOPだとレイヤーをコードで指定しちゃ行けないので）
         if( TopBarArea != null && TopBarArea.layer != LayerMask.NameToLayer("NGUI : UITop") )
         {
            // Moves every descendant as well, so children added after an earlier pass are covered.
            WindowManager.ChangeLayersRecursively( TopBarArea.transform, LayerMask.NameToLayer("NGUI : UITop") );
         }
      }

      /// <summary>
      /// Releases the help button and WindowManager registration, destroys the persistent Root, and
      /// leaves the cue stream before base cleanup runs.
      /// </summary>
      public override void OnDestroy()
      {
         if (m_helpButton != null) {
             m_helpButton.Finalize();
             m_helpButton = null;
         }

         WindowManager.UnmanageTopBar();

         // The implicit bool test on Root skips destruction when Root is already destroyed during
         // shutdown.
         if ( Root )  
            Destroy( Root.gameObject );

         this.RemoveCueReceiver(this);

         this.DrumrollFollowList = null;

         this.Prefabs.SimpleEventPlayer = null;
         this.Prefabs = null;

         base.OnDestroy();
      }

      /// <summary>
      /// When a HomeTownSceneWorker is added, this worker passes itself in so the home-town scene
      /// can reach the top bar.
      /// </summary>
      public override void OnAddedWorker(SceneWorker addedWorker)
      {
         base.OnAddedWorker(addedWorker);
         if (addedWorker is HomeTownSceneWorker)
         {
            HTScene = addedWorker as HomeTownSceneWorker;
            
            if (HTScene != null)
               HTScene.setTB(this);
         } 
      }

      /// <summary>
      /// Returns at once; the refresh itself waits until no point tween is running.
      /// </summary>
      public void UpdateWidgets()
      {
         StartCoroutine( CoUpdateWidgets() );
      }

      /// <summary>
      /// Coroutine handlers are wrapped in StartCoroutine, so Execute returns without waiting for
      /// them; StartTask and FinishTask inside the handlers tell the cue system when work really
      /// ends.
      /// </summary>
      public void OnReceivedCue(TopBarCue cue)
      {
         if (this.callBackTable == null)
         {
            this.callBackTable = new Cue.CallBackTable<TopBarCue>()
            {
               { TopBarCue.Id.UpdateAll,                    this.OnReceivedCue_UpdateAll},
               { TopBarCue.Id.UpdatePoint,                  c => StartCoroutine(this.OnReceivedCue_UpdatePoint(c))},
               { TopBarCue.Id.UpdateYP,                     c => StartCoroutine(this.OnReceivedCue_UpdateYP(c))},
               { TopBarCue.Id.UpdateTsukuroTama,            c => StartCoroutine(this.OnReceivedCue_UpdateTsukuroTama(c))},
               { TopBarCue.Id.Logout,                       c => this.OnLogout()},
               { TopBarCue.Id.Config,                       c => this.OnConfig()},
               { TopBarCue.Id.CheckOwnerLevelupEvent,       c => StartCoroutine(this.CheckOwnerLevelUp(c))},
               { TopBarCue.Id.OpenFriendFollowListSortWindow,OpenFriendFollowListSortWindow},

               { TopBarCue.Id.TukutamaShopOpen,             c => this.TukutamaObjectControl((bool)c.parameter)},
               { TopBarCue.Id.BannerShow,                   OnReceivedCue_BannerShow },
               { TopBarCue.Id.BannerHide,                   OnReceivedCue_BannerHide },
            };
         }
         // The TukutamaShopOpen entry unboxes its parameter as bool, and the handlers cast their
         // parameters as well, so a sender must pass the matching type.
         this.callBackTable.Execute(cue);
      }

      /// <summary>
      /// The cue parameter must be a FollowListDrumrollWindow.PostSetting. Every call instantiates
      /// a fresh DrumrollFollowList under PanelUiTop and configures its drums.
      /// </summary>
      private void OpenFriendFollowListSortWindow( TopBarCue cue )
      {
         FollowListDrumrollWindow.PostSetting setting = (FollowListDrumrollWindow.PostSetting)cue.parameter;

         GameObject obj = AddChild( this.PanelUiTop.gameObject, this.DrumrollFollowList );
         FollowListDrumrollWindow script = obj.GetComponent<FollowListDrumrollWindow>();
         script.SetttingDrums( setting );
      }

      private void OnReceivedCue_UpdateAll(TopBarCue cue)
      {
         this.UpdateWidgets();
      }

      /// <summary>
      /// The parameter is the full new PointInfo. The sender is passed along, so a
      /// SkillSynthesisDetailPanel gets the short animation.
      /// </summary>
      private IEnumerator OnReceivedCue_UpdatePoint(TopBarCue cue)
      {
         var pointInfo = (Param.PointInfo)cue.parameter;
         cue.StartTask(this);
         yield return StartCoroutine(this.CoPointUpdate(pointInfo,cue.sender));
         cue.FinishTask(this);
      }

      /// <summary>
      /// Deep-copies the model's pointInfo before changing ap. CoPointUpdate then still sees the
      /// untouched model object as "old"; editing it in place would make old and new the same
      /// object, and no YP change would be detected.
      /// </summary>
      private IEnumerator OnReceivedCue_UpdateYP(TopBarCue cue)
      {
         var yp = (int)cue.parameter;
         var pointInfo = (Param.PointInfo)DeepCopyUtils.DeepCopy(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo);
         pointInfo.ap = yp;
         cue.StartTask(this);
         yield return StartCoroutine(this.CoPointUpdate(pointInfo));
         cue.FinishTask(this);
      }

      /// <summary>
      /// Same copy pattern as OnReceivedCue_UpdateYP, applied to the vm value that the YC display
      /// shows.
      /// </summary>
      private IEnumerator OnReceivedCue_UpdateTsukuroTama(TopBarCue cue)
      {
         var tsukuro_tama = (int)cue.parameter;
         var pointInfo = (Param.PointInfo)DeepCopyUtils.DeepCopy(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo);
         pointInfo.vm = tsukuro_tama;
         cue.StartTask(this);
         yield return StartCoroutine(this.CoPointUpdate(pointInfo));
         cue.FinishTask(this);
      }

      /// <summary>
      /// Installs the new PointInfo in the model, gathers level-up rows when a level change is
      /// possible, starts one tween per changed value, and finally refreshes the widgets without
      /// touching the experience section.
      /// </summary>
      private IEnumerator CoPointUpdate(Param.PointInfo pointInfo,object sender = null)
      {
         // Captured before the swap; every change test below compares against this previous
         // object.
         var old = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;
         MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = pointInfo;

         // Starts from an empty list, so rows from an earlier update never feed this comparison.
         this.relationLevelUpInfoList = new List<Zentenix.ProtocolService.Param.OwnerLevelUpInfo>();

         // Each request below asks up to nextLevel + 1, so the response also holds the threshold
         // row after the new level; for example, moving from level 5 to 7 requests rows 5 through
         // 8.
         int nextLevel = OwnerGradeManager.GetOwnerLevelFromGrade(pointInfo);
         // The four branches differ only in the starting level. They cover, in order: the server
         // reporting a new level, the next-level threshold already being reached, a stored
         // preOwnerLevel, and experience at or beyond nextLevelInfo.exp.
         if ( old.currentLevel != pointInfo.currentLevel )
         {
            int oldLevel = OwnerGradeManager.GetOwnerLevelFromGrade(old);
            var task = this.RequestGetOwnerLevelUpInfo(oldLevel,nextLevel + 1, (res) =>
                  {
                     this.relationLevelUpInfoList = new List<Param.OwnerLevelUpInfo>(res.infoList);
                  }
                  );

            // Waiting here means CheckUpdateExp below already sees the fetched rows.
            yield return this.WaitTask(task);
         }
         else if ( MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo != null &&
                  OwnerGradeManager.GetOwnerLevelFromGrade(MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo) <=
                  OwnerGradeManager.GetOwnerLevelFromGrade(pointInfo) )
         {
            int oldLevel = OwnerGradeManager.GetOwnerLevelFromGrade(MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo);
            var task = this.RequestGetOwnerLevelUpInfo(oldLevel,nextLevel + 1, (res) =>
                  {
                     this.relationLevelUpInfoList = new List<Param.OwnerLevelUpInfo>(res.infoList);
                  }
                  );

            yield return this.WaitTask(task);
         }
         else if ( MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null &&
                  MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel != 0 )
         {
            var task = this.RequestGetOwnerLevelUpInfo(MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel,nextLevel + 1, (res) =>
                  {
                     this.relationLevelUpInfoList = new List<Param.OwnerLevelUpInfo>(res.infoList);
                  }
                  );

            yield return this.WaitTask(task);
         }else if ( MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null &&
                  MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo != null &&
                  pointInfo.experience >= MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo.exp )
         {
            int oldLevel = OwnerGradeManager.GetOwnerLevelFromGrade(MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo);
            var task = this.RequestGetOwnerLevelUpInfo(oldLevel,nextLevel + 1, (res) =>
                  {
                     this.relationLevelUpInfoList = new List<Param.OwnerLevelUpInfo>(res.infoList);
                  }
                  );

            yield return this.WaitTask(task);
         }

         // Only this sender type gets the 0.3 s animations for Exp and YP.
         bool isHighSpeedAnim = sender != null && sender is SkillSynthesisDetailPanel;

         int oldExp;
         int NewExp;
         // CheckUpdateExp also records any pending level-up in ownerLevel, which CoOwnerLevelUp
         // plays later.
         if ( CheckUpdateExp(pointInfo,old,out oldExp,out NewExp) )
         {
            // A negative bound from CheckUpdateExp skips the Exp animation.
            if (oldExp >= 0 && NewExp >= 0)
            {
               if (isHighSpeedAnim)
               {
                  StartCoroutine( this.CoChangePointAnimation( PointType.Exp, oldExp, NewExp, ValueChangeHighSpeedAnimationDuration) );
               }
               else
               {
                  StartCoroutine( this.CoChangePointAnimation( PointType.Exp, oldExp, NewExp,ValueChangeAnimationDuration) );
               }
            }

            if ( oldExp < 0 )
               oldExp = 0;
            if ( NewExp < 0 )
               NewExp = 0;
         }
         // Each changed value gets its own coroutine; these are started, not awaited, so YP and YC
         // run in parallel.
         if ( old.ap != pointInfo.ap )
         {
            if (isHighSpeedAnim)
            {
               StartCoroutine( this.CoChangePointAnimation( PointType.YP, old.ap, pointInfo.ap, ValueChangeHighSpeedAnimationDuration) );
            }
            else
            {
               StartCoroutine( this.CoChangePointAnimation( PointType.YP, old.ap, pointInfo.ap,ValueChangeAnimationDuration) );
            }
         }
         if ( old.vm != pointInfo.vm )
         {
            StartCoroutine( this.CoChangePointAnimation( PointType.YC, old.vm, pointInfo.vm,ValueChangeAnimationDuration) );
         }

         // false leaves the experience bar and next-level text to the running Exp tween;
         // CoUpdateWidgets itself first waits for every tween to end.
         yield return StartCoroutine( this.CoUpdateWidgets(false) );
      }

      // TopBarのExpを更新するかの判定
      private bool CheckUpdateExp(Param.PointInfo pointInfo,Param.PointInfo old, out int oldExp,out int NewExp )
      {
         // Decides whether the experience bar should animate, and from which value to which. It
         // updates ownerLevel along the way. reflesh is true only when a stored preOwnerLevel is
         // consumed; in that case oldExp is set equal to NewExp below, so the bar jumps instead of
         // animating.
         bool reflesh = false;
         // Without a stored previous level, the starting level comes from currentLevelInfo, or
         // from old experience through the local spec table when there is none.
         if ( MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel == 0 )
         {
            int currentLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null ? OwnerGradeManager.GetOwnerLevelFromGrade(MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo) : 0;

            if ( MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo == null )
               GetExpProgress( old.experience,out currentLevel );

            // Current and its grade are overwritten only when no level-up is pending, so an
            // unplayed level-up keeps its original starting point.
            if ( this.ownerLevel.New == 0 )
            {
               ownerLevel.Current = currentLevel;

               this.ownerLevel.CurrentGrade = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null ?
                                                      MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.grade : 0;
               this.ownerLevel.CurrentGradeLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null ?
                                                            MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.grade_level : 0;
            }
         }
         else
         {
            // Uses the stored previous level as the starting point and resets it to 0, so it is
            // consumed exactly once.
            ownerLevel.Current = MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel;
            this.ownerLevel.CurrentGrade = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null ?
                                                   MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.grade : 0;
            this.ownerLevel.CurrentGradeLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null ?
                                                         MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.grade_level : 0;
            MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel = 0;
            reflesh = true;
         }

         // Kept for CoOwnerLevelUp, which later animates from CurrentExpLimit to this value.
         ownerLevel.NewExp = pointInfo.experience;

         // While a level-up is pending, no Exp animation is requested, so the bar is not redrawn
         // ahead of the popups.
         if ( this.ownerLevel.New > 0 )
         {
            oldExp = 0; NewExp = 0;
            return false;
         }

         // The server-row path: experience changed (or reflesh is set) and currentLevelInfo
         // exists, or the new level has reached the next row's level.
         if ( ((reflesh || old.experience != pointInfo.experience) &&
               MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null) ||
              (MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo != null &&
               OwnerGradeManager.GetOwnerLevelFromGrade(MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo) <=
               OwnerGradeManager.GetOwnerLevelFromGrade(pointInfo)) )
         {
            int level = OwnerGradeManager.GetOwnerLevelFromGrade(pointInfo);
            oldExp = old.experience;
            GetExpProgress(pointInfo.experience);

            // A level change records New and copies it into userInfo.ownerLevel; the grade comes
            // from pointInfo when both grade fields are positive, or is derived for levels above
            // MaxOwnerLevel.
            if ( level != ownerLevel.Current )
            {
               MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel = ownerLevel.New = level;
               if ( pointInfo.grade > 0 && pointInfo.grade_level > 0 )
               {
                  this.ownerLevel.NewGrade = pointInfo.grade;
                  this.ownerLevel.NewGradeLevel = pointInfo.grade_level;
               }else if ( level > OwnerGradeManager.MaxOwnerLevel )
               {
                  OwnerGradeManager.GetDisplayLevelFromLevel(level,out ownerLevel.NewGrade,out ownerLevel.NewGradeLevel );
               }

               if ( !relationLevelUpInfoList.IsNullOrEmpty() )
               {
                  // Looks for the row one step past the current level, grade or grade level.
                  var opList = relationLevelUpInfoList.Find(x => x.level == ownerLevel.Current + 1 ||
                                                            x.grade == ownerLevel.CurrentGrade + 1 ||
                                                            x.grade_level == ownerLevel.CurrentGradeLevel + 1 ||
                                                            x.level == OwnerGradeManager.GetDisplayLevelFromLevel(ownerLevel.Current) + 1);
                  
                  if ( opList == null )
                  {
                     // With no such step, the bar stops one short of the (level + 1) row's exp, or
                     // of the level row's exp when that is missing; for example, a level 9 row
                     // with exp 1200 gives 1199.
                     NewExp = relationLevelUpInfoList.Find((x) =>{ return x.level == (level+1); }) == null ? 
                        relationLevelUpInfoList.Find((x) =>{ return x.level == level; }).exp-1 :
                        relationLevelUpInfoList.Find((x) =>{ return x.level == (level+1); }).exp-1;
                     return true;
                  }
               }

               var limitInfo = relationLevelUpInfoList.Find(x => x.level == ownerLevel.Current + 1 ||
                                                                                   x.grade == ownerLevel.CurrentGrade + 1 ||
                                                                                   x.grade_level == ownerLevel.CurrentGradeLevel + 1 ||
                                                                                   x.level == OwnerGradeManager.GetDisplayLevelFromLevel(ownerLevel.Current) + 1);
               // The tween stops one short of the next threshold, and that stop is remembered in
               // CurrentExpLimit; for example, Current 5 with a level 6 row at exp 800 animates to
               // 799, and CoOwnerLevelUp later continues from 799 to NewExp.
               NewExp = ownerLevel.CurrentExpLimit = limitInfo != null ? limitInfo.exp-1 : pointInfo.experience;

               if ( reflesh )
                  oldExp = NewExp;
            }else
               NewExp = pointInfo.experience;

            return true;
         }else if ( (old.experience != pointInfo.experience || reflesh) )
         {
            int level;
            GetExpProgress(pointInfo.experience,out level);
            oldExp = old.experience;

            if ( level > ownerLevel.Current )
            {
               MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel = ownerLevel.New = level;

               // The level-up target is the spec after the current level; without one, the bar
               // stops at the current spec's Exp instead.
               OwnerLevelSpec next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOwnerLevelSpec(ownerLevel.Current+1);

               if ( next == null )
               {
                  OwnerLevelSpec current = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOwnerLevelSpec(ownerLevel.Current);
                  NewExp = current.Exp;

                  return true;
               }

               // Same one-short-of-threshold rule as the server path: a next spec Exp of 500 makes
               // the bar stop at 499.
               NewExp = ownerLevel.CurrentExpLimit = next.Exp - 1;

               if ( reflesh )
                  oldExp = NewExp;
            }
            else
               NewExp = pointInfo.experience;

            return true;
         }
         else
         {
            // Nothing changed, so both bounds are 0 and the caller starts no Exp tween.
            oldExp = 0; NewExp = 0;

            return false;
         }
      }

      /// <summary>
      /// Redraws every widget from ApplicationModel. Passing false skips the experience section,
      /// leaving it to a tween that was just started.
      /// </summary>
      private IEnumerator CoUpdateWidgets( bool isUpdateOwnerLevel = true )
      {
         // Waits for all tweens, so a running animation's final UpdatePoint is not overwritten by
         // this refresh.
         while (this.changePointTweens.Any(tween => tween != null))
            yield return null;

         var userInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo;
         var pointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;

         var teamInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo;

         // タグセット.
         this.References.OwnerName.Set(userInfo.ownerName);

         // The level label and grade are written on the first refresh, and afterwards only while
         // the model's level still matches topBarLevel.
         if ( this.topBarLevel < 0 || this.topBarLevel == userInfo.ownerLevel)
         {
            this.topBarLevel = userInfo.ownerLevel;
            int grade, grade_level;
            // GetDisplayLevelFromLevel also outputs a derived grade; that grade is used only above
            // MaxOwnerLevel when the server sent grade 0 and grade level 0.
            this.References.OwnerLevel.Set(
               TextManager.GetGameParamterText( TextManager.GameParameterType.OwnerLevel, OwnerGradeManager.GetDisplayLevelFromLevel(userInfo.ownerLevel,out grade,out grade_level) ) );

            if ( userInfo.ownerLevel >  OwnerGradeManager.MaxOwnerLevel && pointInfo.grade == 0 && pointInfo.grade_level == 0 )
               this.GradeManager.SetOwnerGrade(grade, grade_level);
            else
               this.GradeManager.SetOwnerGrade(pointInfo.grade, pointInfo.grade_level);
         }

         // オーナーの情報で表示切り替え
         if (userInfo.ownerLevel > 0 && isUpdateOwnerLevel)
         {
            // Server rows, when present, define the bar's range; otherwise the local
            // OwnerLevelSpec table does.
            if ( MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null )
            {
               // 次のレベルのデータありの表示
               if ( MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo != null &&
                    MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo.level != 0 )
               {
                  // Fills the bar from the current row's exp to the next row's exp; for example,
                  // rows at 1000 and 1500 with 1250 exp give 0.5.
                  References.OwnerExpBar.value = GetExpProgress(userInfo.ownerLevel, pointInfo.experience);
                  int nextLevelPoint = MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo.exp - pointInfo.experience;

                  // 負の値になってるケースが確認されてるので0を渡す.
                  if ( nextLevelPoint < 0 ) nextLevelPoint = 0;
                  References.NextLevelPoint.Set(nextLevelPoint);
               }
               else
               {
                  // A missing next row, or one with level 0, means the cap, so the bar is shown
                  // full.
                  References.OwnerExpBar.value = 1.0f;
               }

               foreach ( var obj in this.References.OwnerLevelRemaining )
                  NGUITools.SetActive( obj, MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo != null );
            }
            else
            {
               // The local-table path derives both the bar fraction and the remaining points from
               // userInfo.ownerLevel.
               References.OwnerExpBar.value = GetExpProgress(userInfo.ownerLevel, pointInfo.experience);

               OwnerLevelSpec NextLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOwnerLevelSpec(userInfo.ownerLevel + 1);
               if (NextLevel != null)
               {
                  int nextLevelPoint = NextLevel.Exp - pointInfo.experience;

                  // 負の値になってるケースが確認されてるので0を渡す.
                  if ( nextLevelPoint < 0 ) nextLevelPoint = 0;

                  References.NextLevelPoint.Set(nextLevelPoint);
               }

               foreach ( var obj in this.References.OwnerLevelRemaining )
                  NGUITools.SetActive( obj, NextLevel != null );
            }
         }

         // チーム情報の表示.
         References.TeamName.Set(userInfo.teamName);

         // During the tutorial, before a team name exists, the logo slot is hidden instead of
         // showing an empty logo.
         if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial &&
             string.IsNullOrEmpty(userInfo.teamName))
         {
            NGUITools.SetActive( this.References.TeamLogoPlace.gameObject,false );
         }else
         {
            NGUITools.SetActive( this.References.TeamLogoPlace.gameObject,true );

            // currentTeamLogoId starts at -1, so the first refresh always loads the logo; later
            // refreshes reload it only when the icon id changes.
            if ( this.currentTeamLogoId != userInfo.teamIcon )
            {
               this.currentTeamLogoId = userInfo.teamIcon;
               MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.References.TeamLogoPlace,this.currentTeamLogoId,false);
            }
         }



         // ここで向こうに投げて親方に投げる.
         this.PostCue( new MainMenuCue( Cue.Category.Data, MainMenuCue.Id.UpdatePointInfo ).With( pointInfo ) );
         // Both MainMenuCue posts go out on every refresh, after the name, level and team widgets
         // above are written.
         this.PostCue( new MainMenuCue( Cue.Category.Data, MainMenuCue.Id.UpdateTeamInfo ).With( teamInfo ) );

         References.YPoint.Set(TextManager.GetGameParamterText( TextManager.GameParameterType.YP, pointInfo.ap ));
         References.YCoin.Set(TextManager.GetGameParamterText( TextManager.GameParameterType.YC, pointInfo.vm ));

         // The sale icon appears only while both the sale flag is set and the shop button itself
         // is visible.
         NGUITools.SetActive( this.References.SaleIcon, 
               MonoBehaviourSingleton<ApplicationModel>.Instance.isYCSale && this.References.TukuButton.gameObject.activeSelf);

         // During a sale the collider height grows by tsukurouShopColliderExpand; otherwise it
         // goes back to the size captured in Awake.
         if (MonoBehaviourSingleton<ApplicationModel>.Instance.isYCSale)
         {
            this.tsukurouShopCollider.size = new Vector3(this.defaultTsukurouShopColliderSize.x,
                  this.defaultTsukurouShopColliderSize.y * this.tsukurouShopColliderExpand,
                  this.defaultTsukurouShopColliderSize.z);
         }
         else
         {
            this.tsukurouShopCollider.size = this.defaultTsukurouShopColliderSize;
         }
      }


      /// <summary>
      /// The optional parameter is a GameObject. The cue is bracketed by StartTask and FinishTask
      /// only when a level-up is actually played.
      /// </summary>
      private IEnumerator CheckOwnerLevelUp(TopBarCue cue)
      {
         GameObject addPlace = null;

         if ( cue.parameter != null )
            addPlace = (GameObject)cue.parameter;

         // Returns at once when nothing is pending or a sequence is already running, so two cues
         // cannot play the popups twice.
         if ( this.ownerLevel.New == 0 || this.ownerLevelUpTask )
         {
            yield break;
         }

         cue.StartTask(this);
         yield return StartCoroutine(this.CoOwnerLevelUp(addPlace));
         cue.FinishTask(this);
      }

      /// <summary>
      /// True from the start of CoOwnerLevelUp until it finishes or exits early; CheckOwnerLevelUp
      /// reads it as its guard.
      /// </summary>
      private bool ownerLevelUpTask = false;

      /// <summary>
      /// Plays the pending level-up. It shows the new level, plays one level-up or grade-up popup
      /// per grade step, then progress popups between consecutive rows, and finally refreshes the
      /// widgets and clears the pending state.
      /// </summary>
      private IEnumerator CoOwnerLevelUp(GameObject addPlace)
      {
         if ( this.ownerLevel.New == 0 )
         {
            this.ownerLevelUpTask = false;
            yield break;
         }
         this.ownerLevelUpTask = true;

         // Waits for running tweens, so the Exp animation started below does not collide with one
         // from CoPointUpdate.
         while (this.changePointTweens.Any(tween => tween != null))
            yield return null;

         // The label and grade jump to the new values before any popup is shown.
         this.References.OwnerLevel.Set(OwnerGradeManager.GetDisplayLevelFromLevel(ownerLevel.New));
         this.GradeManager.SetOwnerGrade( this.ownerLevel.NewGrade, this.ownerLevel.NewGradeLevel );
         //演出

         List<Zentenix.ProtocolService.Param.OwnerLevelUpInfo> infoList = this.relationLevelUpInfoList.IsNullOrEmpty() &&
            this.relationLevelUpInfoList.Find(x => x.level == this.ownerLevel.New + 1) == null &&
            this.relationLevelUpInfoList.Find(x => x.grade == this.ownerLevel.NewGrade + 1) == null &&
            this.relationLevelUpInfoList.Find(x => x.grade_level == this.ownerLevel.NewGradeLevel + 1) == null &&
            this.relationLevelUpInfoList.Find(x => x.level == OwnerGradeManager.GetDisplayLevelFromLevel(this.ownerLevel.New) + 1) == null? new List<Param.OwnerLevelUpInfo>()
            : new List<Param.OwnerLevelUpInfo>(this.relationLevelUpInfoList);

         // With server rows, the request goes one past the level that the new grade and grade
         // level map to; without them, it goes to New.
         int requestLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null ?
                                    OwnerGradeManager.GetOwnerLevelFromGrade(this.ownerLevel.NewGrade, this.ownerLevel.NewGradeLevel, this.ownerLevel.New) + 1: this.ownerLevel.New;
         // Rows come from the server only when no usable cached rows exist.
         if ( infoList.IsNullOrEmpty() )
         {
            var task = this.RequestGetOwnerLevelUpInfo(this.ownerLevel.Current, requestLevel, (res) =>
            {
               infoList = new List<Param.OwnerLevelUpInfo>(res.infoList);
            });

            yield return WaitTask(task);

            // Reads the response again after the wait, in case the callback did not fill infoList.
            if ( task != null && task.response != null && !task.response.infoList.IsNullOrEmpty() )
            {
               infoList = new List<Param.OwnerLevelUpInfo>(task.response.infoList);
            }
         }

         // The loop keeps two rows in reserve when server info exists and some row lies above New;
         // otherwise it keeps one.
         int count = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null &&
                     infoList.Find( x => x.level > this.ownerLevel.New ) != null ? 2 : 1;


         bool expUpdate = false; 
         while ( infoList.Count > count )
         {
            // Each pass compares the first two rows: the same grade means a level-up popup, a
            // different grade means a grade-up popup.
            var currentInfo = infoList[0];
            var nextInfo = infoList[1];

            bool gradeUpdate = false;

            // Rows above MaxOwnerLevel that arrive without grade data get it derived before they
            // are compared.
            if ( currentInfo.level > OwnerGradeManager.MaxOwnerLevel && currentInfo.grade == 0 && currentInfo.grade_level == 0 )
               OwnerGradeManager.GetDisplayLevelFromLevel(currentInfo);

            if ( nextInfo.level > OwnerGradeManager.MaxOwnerLevel && nextInfo.grade == 0 && nextInfo.grade_level == 0 )
               OwnerGradeManager.GetDisplayLevelFromLevel(nextInfo);

            if ( currentInfo.grade == nextInfo.grade && currentInfo.grade_level == nextInfo.grade_level )
            {
               // The last row at or below New inside the current grade; its display level becomes
               // the popup's "after" value.
               var targetInfo = infoList.FindLast(x => x.level <= this.ownerLevel.New && 
                                               x.grade == currentInfo.grade && x.grade_level == currentInfo.grade_level);

               // レベルアップ演出
               if ( addPlace == null )
                  addPlace = Root.gameObject;
               var go = NGUITools.AddChild(this.Root.gameObject,this.Prefabs.SimpleEventPlayer);
               this.eventPlayer = go.GetComponent<SimpleEventPlayer>();
               // Cleared here so a later CheckUpdateExp does not reuse the previous level.
               MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel = 0;

               // The Exp tween from CurrentExpLimit to NewExp starts only once per sequence, on
               // whichever popup comes first.
               if ( !expUpdate )
               {
                  StartCoroutine( this.CoChangePointAnimation(PointType.Exp, this.ownerLevel.CurrentExpLimit,
                              this.ownerLevel.NewExp, ValueChangeAnimationDuration) );
                  expUpdate = true;
               }

               this.eventPlayer.SetImageId(20004);

               this.eventPlayer.SetEventTitle( this.GetText(TextId.EVENT_GAME_OWNER_LVUP_CAPTION) );
               var nextlevel = infoList.Find(x => x.grade != currentInfo.grade || x.grade_level != currentInfo.grade_level  ) != null? infoList.FindLast(x => x.grade == currentInfo.grade && x.grade_level == currentInfo.grade_level  ) 
                  : infoList.Find( x => x.level == this.ownerLevel.New);

               int beforeLevel = OwnerGradeManager.GetDisplayLevelFromLevel(currentInfo);
               int afterLevel = OwnerGradeManager.GetDisplayLevelFromLevel(targetInfo);

               // The before and after values reach the popup text through wildcards, so they must
               // be set before Play.
               this.SetWildCard(TextWildCard.OwnerLevelup_BeforeValue,beforeLevel.ToString());
               this.SetWildCard(TextWildCard.OwnerLevelup_AfterValue,afterLevel.ToString());
               this.eventPlayer.SetSeID(109);

               SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet(20004);
               yield return this.eventPlayer.Play(serifs,null);

               // Stays in this loop until the popup's player component is destroyed, which Unity's
               // overloaded equality reports as null.
               while (this.eventPlayer != null)
                  yield return null;
            }
            else
            {
               // Grade change between the first two rows: a grade-up popup is shown, and the
               // progress loop below stops after one pass.
               gradeUpdate = true;
               if ( addPlace == null )
                  addPlace = Root.gameObject;
               var go = NGUITools.AddChild(this.Root.gameObject,this.Prefabs.SimpleEventPlayer);
               this.eventPlayer = go.GetComponent<SimpleEventPlayer>();
               MonoBehaviourSingleton<ApplicationModel>.Instance.preOwnerLevel = 0;

               if ( !expUpdate )
               {
                  StartCoroutine( this.CoChangePointAnimation(PointType.Exp, this.ownerLevel.CurrentExpLimit,
                              this.ownerLevel.NewExp, ValueChangeAnimationDuration) );
                  expUpdate = true;
               }

               this.eventPlayer.SetAssetName("EV_GAME_OWNER_GRADEUP");
               
               this.eventPlayer.SetEventTitle( this.GetText(TextId.EVENT_GAME_OWNER_GRADEUP_CAPTION) );

               // ここだけ微妙に仕様が違うので（表示している段位が変わるので）欠損するケースを防ぐ
               if ( currentInfo.grade == 0 && currentInfo.grade_level == 0 )
                  this.SetWildCard(TextWildCard.OwnerLevelup_ValueSetGradeLv,
                        OwnerGradeManager.GetOwnerGradeName( nextInfo.grade, nextInfo.grade_level ));
               else
               {
                  this.SetWildCard(TextWildCard.OwnerLevelup_ValueSetGradeLv,
                        OwnerGradeManager.GetOwnerGradeName( currentInfo.grade, currentInfo.grade_level ));
                  this.SetWildCard(TextWildCard.OwnerLevelup_ValueSetGradeLvAfter,
                        OwnerGradeManager.GetOwnerGradeName( nextInfo.grade, nextInfo.grade_level ));
               }

               this.eventPlayer.SetSeID(208);

               // （欠損問題対応）B1昇級の場合のチェック入れる
               int serifId = currentInfo.grade == 0 && currentInfo.grade_level == 0 ? 20069 : 20068;

               SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet(serifId);

               // The popup receives old grade, old grade level, new grade and new grade level, in
               // that order.
               List<int> gradeInfoList = new List<int>(){ currentInfo.grade, currentInfo.grade_level, nextInfo.grade, nextInfo.grade_level};
               yield return this.eventPlayer.Play(serifs,gradeInfoList );

               while (this.eventPlayer != null)
                  yield return null;
            }

            // With fewer than two rows left there is nothing to compare, so the pending state is
            // cleared and the coroutine ends. This exit skips the final widget refresh and the
            // notification reset.
            if ( infoList.Count < 2 )
            {
               this.ownerLevel.New = 0;
               this.ownerLevel.NewGrade = 0;
               this.ownerLevel.NewGradeLevel = 0;
               this.ownerLevelUpTask = false;
               yield break;
            }

            // 次の経験値から次の昇級判定のために現在のInfoにして
            MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo = infoList[infoList.Count-2];
            // The last two rows become the model's current and next level info, which later
            // GetExpProgress and UpdatePoint calls use.
            MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo = infoList[infoList.Count-1];

            // Two rows at the same level mean the cap; dropping the next info makes the widgets
            // show a full bar.
            if ( MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo.level == MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.level )
            {
               MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo = null;
               infoList.RemoveAt(infoList.Count-1);
            }

            // レベルアップ情報演出
            eventPlayer.SetSeID(110);

            // 確定昇級イベントは無い方で作成する
            int secretaryId = gradeUpdate ? 20070 : 20006;
            SecretarySerifSet[] infoSerifs = TextSecretaryTable.GetSerifSet(secretaryId);

            // 次の経験値の更新のない進捗更新はタイトルとスタンプは固定のセリフ
            int loopCount = MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo != null ? infoList.Count - 1 : infoList.Count;
            // Each pass shows a progress popup for infoList[0] to infoList[1] and then drops the
            // head. For example, four rows with a next level give loopCount 3 and at most two
            // popups.
            for ( int i = 1; i < loopCount; ++ i )
            {
               {
                  int beforeLevel = OwnerGradeManager.GetDisplayLevelFromLevel(infoList[0]);
                  this.SetWildCard(TextWildCard.OwnerLevelup_BeforeValue,beforeLevel.ToString());

                  int afterLevel = OwnerGradeManager.GetDisplayLevelFromLevel(infoList[1]);
                  this.SetWildCard(TextWildCard.OwnerLevelup_AfterValue,afterLevel.ToString());
               }

               var goInfo = NGUITools.AddChild(Root.gameObject, Prefabs.SimpleEventPlayer);
               this.eventPlayer = goInfo.GetComponent<SimpleEventPlayer>();
               eventPlayer.SetAssetName("EV_GAME_OWNER_LVUP_INFO");
               eventPlayer.SetEventTitle( MonoBehaviourSingleton<TextManager>.Instance.GetTextWithTag(TextId.EVENT_GAME_OWNER_LVUP_INFO_TITLE,null,false) );

               // Only the pair being shown is passed to the popup.
               List<Zentenix.ProtocolService.Param.OwnerLevelUpInfo> currentList = new List<Param.OwnerLevelUpInfo>(){ infoList[0], infoList[1] };
               yield return eventPlayer.Play(infoSerifs, currentList);

               infoList.RemoveAt(0);
               
               while (this.eventPlayer != null)
                  yield return null;

               //2回目以降かつ、グレード変更ありの場合
               if ( infoList.Count > 2 && infoList[0].grade_level != infoList[1].grade_level )
                  break;

               //最終グレードに昇級が行われる場合は、最終グレード演出以外は出さない
               if ( gradeUpdate )
                  break;
            }
         }

         // Refreshes after all popups, then clears the pending level-up and the cached rows so the
         // next point update starts clean.
         yield return StartCoroutine( this.CoUpdateWidgets() );
         this.ownerLevel.New = 0;
         this.ownerLevel.NewGrade = 0;
         this.ownerLevel.NewGradeLevel = 0;
         this.relationLevelUpInfoList = new List<Param.OwnerLevelUpInfo>();
         this.ownerLevelUpTask = false;

         MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.ResetOnOwnerLevelup();
      }

      /// <summary>
      /// Called on every frame of a tween with the current value, and once more with the end value.
      /// For Exp it re-selects current and next level rows as the value crosses thresholds, so the
      /// label, grade and bar follow the animation.
      /// </summary>
      private void UpdatePoint(PointType type,int value)
      {
         switch ( type )
         {
            case PointType.Exp:
               // レベルアップ対応
               if ( !this.relationLevelUpInfoList.IsNullOrEmpty() )
               {
                  // Picks the last row in list order whose exp is at most the value.
                  MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo = this.relationLevelUpInfoList.FindLast(x => x.exp <= value);

                  // 自身で持っている差分情報に次の段位が無かったらキャップ分としてリストの最後の情報詰める
                  if ( MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo == null )
                  {
                     MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo = this.relationLevelUpInfoList[ this.relationLevelUpInfoList.Count - 1 ];

                     this.References.OwnerLevel.Set(OwnerGradeManager.GetDisplayLevelFromLevel(MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo));

                     this.GradeManager.SetOwnerGrade(MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.grade, MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.grade_level);
                  }

                  // The next row is level + 1; when none exists, level 1 of the next grade is used
                  // instead.
                  MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo =
                     this.relationLevelUpInfoList.Find(x => x.level == MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.level + 1);

                  if ( MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo == null )
                  {
                     MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo =
                        this.relationLevelUpInfoList.Find(x => x.level == 1 && x.grade == MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.grade + 1);
                  }
               }

               int level = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null ? OwnerGradeManager.GetDisplayLevelFromLevel(MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo) : 0;
               int grade = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null ? MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.grade : 0;
               int grade_level = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null ? MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.grade_level : 0;

               if ( MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null )
               {
                  // With server rows the bar spans the chosen rows; otherwise the level is taken
                  // from the spec table for this value.
                  References.OwnerExpBar.value = GetExpProgress(value);
               }
               else
               {
                  References.OwnerExpBar.value = GetExpProgress(value, out level);
               }


               bool result = false;
               // result marks whether a next level exists; it drives the remaining-points objects
               // and the label update below.
               if ( MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo != null &&
                    MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo.level != 0 )
               {
                  // Remaining points are the next threshold minus the value; for example, a next
                  // exp of 1500 at value 1320 shows 180.
                  References.NextLevelPoint.Set(MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo.exp - value);
                  result = true;
               }else
               {
                  OwnerLevelSpec next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOwnerLevelSpec(level + 1);
                  if (next != null)
                  {
                     References.NextLevelPoint.Set(next.Exp - value);
                  result = true;
                  }
               }

               foreach ( var obj in this.References.OwnerLevelRemaining )
                  obj.SetActive( result );

               // int.Parse needs the label's current text to be a plain integer.
               int tempCurrent = int.Parse( (string)this.References.OwnerLevel.Get() );
               // The label and grade change only when the bar is not full, a next level exists,
               // and the label does not already show the pending new level.
               if ( References.OwnerExpBar.value != 1.0f && result
                        && !(tempCurrent == OwnerGradeManager.GetDisplayLevelFromLevel(this.ownerLevel.New)) )
               {
                  References.OwnerLevel.Set(level);
                  this.GradeManager.SetOwnerGrade(grade,grade_level);
               }

               break;

            case PointType.YP:
               References.YPoint.Set(TextManager.GetGameParamterText(TextManager.GameParameterType.YP, value));
               break;

            case PointType.YC:
               References.YCoin.Set(TextManager.GetGameParamterText(TextManager.GameParameterType.YC, value));
               break;
         }
      }

      /// <summary>
      /// Bar fraction for a level and exp value. It prefers the model's server rows when both are
      /// present with non-zero levels, falls back to the spec table, and returns 1.0 at the cap,
      /// when no level + 1 spec exists.
      /// </summary>
      private static float GetExpProgress(int level, int exp)
      {
         OwnerLevelSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOwnerLevelSpec(level);
         OwnerLevelSpec refspec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOwnerLevelSpec(level + 1);

         if ( MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo != null &&
              MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo != null &&
              MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.level != 0 &&
              MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo.level != 0 )
         {
            return (float)(exp - MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.exp) / (float)(MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo.exp -  MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.exp);
         }
         else if ( refspec != null )
         {
            return (float)(exp - spec.Exp) / (float)(refspec.Exp - spec.Exp);
         }

         return 1.0f;
      }

      /// <summary>
      /// Derives the level from exp through the spec table and returns the fraction inside that
      /// level; for example, specs at 200 and 400 with exp 300 give level L and 0.5. A missing next
      /// spec returns 1.0.
      /// </summary>
      private static float GetExpProgress(int exp, out int level)
      {
         OwnerLevelSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOwnerLevelSpecFromExp(exp);
         level = spec.Level;

         OwnerLevelSpec next = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOwnerLevelSpec(level + 1);

         if (next == null)
            return 1.0f;

         return (float)(exp - spec.Exp) / (float)(next.Exp - spec.Exp);
      }

      /// <summary>
      /// Uses only the model's server rows and returns 1.0 when either row is missing.
      /// </summary>
      private static float GetExpProgress(int exp)
      {

         if ( MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo == null ||
              MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo == null )
         {
            return 1.0f;
         }

         return (float)(exp - MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.exp) / (float)(MonoBehaviourSingleton<ApplicationModel>.Instance.nextLevelInfo.exp -  MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo.exp);
      }

      /// <summary>
      /// Always lets the banner follow the mode; BannerShow and BannerHide call this overload with
      /// isImmediate false, so the banner animates.
      /// </summary>
      public void ChangeMode(Mode mode,bool isImmediate=false)
      {
         this.ChangeMode(mode, true, isImmediate);
      }

      /// <summary>
      /// Returns early when the mode does not change, so repeating the same mode does not re-show
      /// or re-hide the banner.
      /// </summary>
      public void ChangeMode(Mode mode, bool bannerChanged, bool isImmediate)
      {
         if ( mode == this.currentMode )
            return;
         
         // ForTop is shown when leaving Compact and hidden when entering it; switches between two
         // non-compact modes leave it as it is.
         if ( this.currentMode == TopBarSceneWorker.Mode.Compact )
         {
            NGUITools.SetActive(this.Widget.ForTop,true);
         }
         else if ( mode == TopBarSceneWorker.Mode.Compact )
         {
            NGUITools.SetActive(this.Widget.ForTop,false);
         }

         if (mode == Mode.Main)
         {
            // Main activates the banner controller before ChangeBannerMode calls Show on it.
            this.Widgets.bannerController.SetActive();
         }

         if (bannerChanged)
         {
            this.ChangeBannerMode(mode, isImmediate);
         }

         this.currentMode = mode;
      }

      /// <summary>
      /// Main shows the banner and every other mode hides it.
      /// </summary>
      public void ChangeBannerMode(TopBarSceneWorker.Mode mode, bool isImmediate = false)
      {
         if (mode == Mode.Main)
         {
            this.Widgets.bannerController.Show( isImmediate );
         }
         else
         {
            this.Widgets.bannerController.Hide( isImmediate );
         }
      }

      public void OnWarningYP()
      {
      }

      public void OnLogout()
      {
         // Opens the logout scene; the Logout cue calls this.
         SceneManager.AddScene(ScenePattern.Logout);
      }

      public void OnConfig()
      {
         // Opens the option scene; the Config cue calls this.
         SceneManager.AddScene(ScenePattern.Option);
      }

      /// <summary>
      /// Retargets the shared PlayTweener and plays the given tween group forward on the popup.
      /// </summary>
      public void TopBarAnimationContorol(GameObject popup, int tweenGroup)
      {
         this.PlayTweener.tweenTarget = popup;
         this.PlayTweener.tweenGroup = tweenGroup;
         this.PlayTweener.Play(true);
      }

      /// <summary>
      /// These start/end variants only animate the display and leave ApplicationModel unchanged.
      /// </summary>
      public void ChangeExpAnimation(int start, int end)
      {
         StartCoroutine(this.CoChangePointAnimation(PointType.Exp, start, end, ValueChangeAnimationDuration));
      }

      public void ChangeYPAnimation(int start, int end)
      {
         StartCoroutine(this.CoChangePointAnimation(PointType.YP, start, end, ValueChangeAnimationDuration));
      }

      public void ChangeMPAnimation(int start, int end)
      {
         StartCoroutine(this.CoChangePointAnimation(PointType.MP, start, end, ValueChangeAnimationDuration));
      }

      public void ChangeYCAnimation(int start, int end)
      {
         StartCoroutine(this.CoChangePointAnimation(PointType.YC, start, end, ValueChangeAnimationDuration));
      }

      /// <summary>
      /// Applies the delta to the model first, then animates from the old value to the new one; for
      /// example, ap 50 with delta -20 animates 50 to 30.
      /// </summary>
      public void ChangeYPAnimation(int delta)
      {
         int oldYP = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap;
         MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap += delta;
         StartCoroutine(this.CoChangePointAnimation(PointType.YP, oldYP, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap, ValueChangeAnimationDuration));
      }

      /// <summary>
      /// MP has no local tween, so this change is forwarded to the home-town UI by
      /// CoChangePointAnimation.
      /// </summary>
      public void ChangeMPAnimation(int delta)
      {
         int oldMP = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp;
         MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp += delta;
         StartCoroutine(this.CoChangePointAnimation(PointType.MP, oldMP, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp, ValueChangeAnimationDuration));
      }

      /// <summary>
      /// Animates one displayed value from start to end. MP is forwarded as a HomeTownUICue; every
      /// other type takes its changePointTweens slot, repaints through UpdatePoint each frame,
      /// plays sound effects, and releases the slot at the end.
      /// </summary>
      private IEnumerator CoChangePointAnimation(
            PointType type, int start, int end , float defaultDuration = ValueChangeAnimationDuration)
      {
         if (type == PointType.MP)
         {
            var send = new HomeTownUITopBarPanel.SendUpdatePoint(PointType.MP, start, end);

            yield return this.PostCue(new HomeTownUICue(Cue.Category.Data, HomeTownUICue.Id.FixUITopBarPoint).With(send));
         }
         else
         {
            // Waits for a running animation of the same type, so two tweens never share one
            // target.
            while (this.changePointTweens[(int)type] != null)
               yield return null;

            int abs = System.Math.Abs(start - end);
            float duration = defaultDuration;

            // Storing the tween in the slot is what blocks CoUpdateWidgets, CoOwnerLevelUp and
            // later animations of this type.
            TweenValue tween = TweenValue.Begin(this.changePointObjects[(int)type], start, end, duration);
            this.changePointTweens[(int)type] = tween;

            bool yp = false;
            bool yc = false;
            if ( type == PointType.YP && abs > 0 )
            {
               // YP plays one sound at the start and another at the end; an unchanged value plays
               // neither.
               SeHandler.Instance.Play(101);
               yp = true;
            }
            else if ( type == PointType.YC && abs > 0)
            {
               yc = true;
            }

            int count = 0;
            int old = start;
            while (tween.value != end)
            {
               this.UpdatePoint(type, (int)tween.value);

               // YC plays one tick each time the integer value changes, at most abs ticks in
               // total; for example, 10 to 13 plays at most three.
               if ( old != (int)tween.value && count < abs && yc )
               {
                  // SE 増えてく瞬間
                  SeHandler.Instance.Play(182);
                  count ++;
                  old = (int)tween.value;
               }

               yield return null;
            }

            // A final update with the exact end value, so the display does not keep a mid-tween
            // value.
            this.UpdatePoint(type, end);

            // A YC change that produced fewer ticks than its size gets one closing tick.
            if ( yc && count < abs )
            {
               // SE カンストした瞬間
               SeHandler.Instance.Play(182);
            }

            if ( yp )
            {
               SeHandler.Instance.Play(102);
            }

            // Frees the slot, which lets waiting animations and widget refreshes continue.
            this.changePointTweens[(int)type] = null;
         }
      }


      /// <summary>
      /// Sends a level-up info request for the level range and returns the task, so callers can
      /// wait on it. The response object, cast to GetOwnerLevelUpInfo.Response, is handed to
      /// onAction; the empty error handler keeps failures silent.
      /// </summary>
      private GetOwnerLevelUpInfo RequestGetOwnerLevelUpInfo(int oldLevel,int newLevel, System.Action<GetOwnerLevelUpInfo.Response> onAction = null )
      {
         GetOwnerLevelUpInfo task = new GetOwnerLevelUpInfo();
         task.request.oldLevel = oldLevel;
         task.request.newLevel = newLevel;

         // エラーの場合テキスト表示なし
         task.onReceiveResponseError += delegate(ProtocolServiceBase s)
            {
            };

         task.onReceiveResponse += delegate(ProtocolServiceBase s)
         {
            var result = s.responseObject as GetOwnerLevelUpInfo.Response;

            if ( onAction != null )
               onAction(result);
         };

         ProtocolManager.Request(task);

         return task;
      }

      /// <summary>
      /// Opens the shop. The banner and the shop button are hidden while the shop is open and
      /// restored in its close callback. OpenedTsukuDama is posted right after Open is called,
      /// while ClosedTsukuDama is posted only when the callback reports success.
      /// </summary>
      public void TsukutamaOpen()
      {
         if (this.currentMode == Mode.Main) //バナーが表示されているので折りたたむ
         {
            Widgets.bannerController.Hide(false);
         }

         this.References.TukuButton.gameObject.SetActive(false);
         this.References.TukuButton.isEnabled=false;
         this.References.SaleIcon.SetActive(false);

         SeHandler.Instance.Play(0);
         MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((resultOk) =>
         {
            // The banner is shown again only if the bar is still in Main mode when the shop
            // closes.
            if (this.currentMode == Mode.Main)
            {
               NGUITools.SetActive(Widgets.bannerController.gameObject, true);
               Widgets.bannerController.Show(false);
            }
            this.References.TukuButton.gameObject.SetActive(true);
            this.References.TukuButton.isEnabled=true;

            if ( MonoBehaviourSingleton<ApplicationModel>.Instance.isYCSale ) {
               this.References.SaleIcon.SetActive(true);
            }
            if (resultOk)
            {
               this.PostCue(new TopBarCue(Cue.Category.UI, TopBarCue.Id.ClosedTsukuDama));
            }
         });

         this.PostCue(new TopBarCue(Cue.Category.UI, TopBarCue.Id.OpenedTsukuDama));
      }

      private void OnReceivedCue_BannerShow(TopBarCue cue)
      {
         // This goes through the two-argument overload, so bannerChanged is true and the banner
         // animates in.
         this.ChangeMode(Mode.Main,false);
      }

      private void OnReceivedCue_BannerHide(TopBarCue cue)
      {
         this.ChangeMode(Mode.Compact,false);
      }

      /// <summary>
      /// true hides and disables the shop button and sale icon; false restores the button and shows
      /// the icon only during a sale.
      /// </summary>
      public void TukutamaObjectControl(bool tukutamaNotEnable)
      {
         if ( tukutamaNotEnable )
         {
            this.References.TukuButton.gameObject.SetActive(false);
            this.References.TukuButton.isEnabled = false;
            this.References.SaleIcon.SetActive(false);
         }else
         {
            this.References.TukuButton.gameObject.SetActive(true);
            this.References.TukuButton.isEnabled = true;
            if ( MonoBehaviourSingleton<ApplicationModel>.Instance.isYCSale ) {
               this.References.SaleIcon.SetActive(true);
            }
         }
      }

      /// <summary>
      /// Finds the live top bar and forwards the id to its help button; nothing happens when either
      /// is missing.
      /// </summary>
      public static void SetSceneId( Zentenix.Define.UnifiedUrl.Id id )
      {
         TopBarSceneWorker script = SceneManager.FindWorker<TopBarSceneWorker>();

         if ( script != null && script.HelpButton != null )
         {
            script.HelpButton.SetSceneId( id );
         }
      }
   }
}
