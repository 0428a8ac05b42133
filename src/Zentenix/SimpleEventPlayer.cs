/*
 * Plays a single event scene made of an optional event image panel and a secretary panel that
 * speaks lines, and then destroys its own GameObject. Callers choose the image with SetImageId,
 * SetAssetName or SetEventPrefab, each of which clears the other two, and can set a title and a
 * sound. They then start a CoPlay overload, which waits for Start, loads the panels into
 * Widgets.Workspace, waits until the secretary stops playing and closing, closes the panels and
 * destroys the object. PlayWithoutSecretary only opens the event panel and leaves closing to
 * Close. The static IsEventPlaying flag is set in Start and by each play coroutine. SkipMode, set
 * in Update when the EventSkipHelper reports a skip, makes the coroutines return before loading or
 * break out of their waits.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// イベント戦時使用のイベント再生コンポーネント
    /// </summary>
    public class SimpleEventPlayer : MonoBehaviourExtends
    {
        /// <summary>
        /// 練習結果イベントの種類 (EventPanelTrainingResult.Receiver.type): 1 = 野手, それ以外は投手.
        /// </summary>
        public enum TrainingType
        {
            Fielder = 1,
            Pitcher = 2,
        }

        [Serializable]
        public class WidgetsGroup
        {
            public UIPanel Workspace;
        }
		
        public WidgetsGroup Widgets;
		/// <summary>
		/// Passed to secretaryPanel.OpenDelay right after a play coroutine first creates the
		/// secretary panel.
		/// </summary>
		public float SecretaryOpenAnimeDelay = 1.5f;
		/// <summary>
		/// If true when a play coroutine passes its start wait, the coroutine returns without
		/// showing anything. If it becomes true later, the wait loops break and the coroutine goes
		/// on to close the panels.
		/// </summary>
		public bool SkipMode = false;
		/// <summary>
		/// Update polls the EventSkipHelper only while this is true.
		/// </summary>
		public bool SkipEnabled = false;
		public  Action onEventSkipped;
		/// <summary>
		/// Static, so every instance shares it; any player that finishes or is destroyed clears it,
		/// even if another is still playing.
		/// </summary>
		public static bool IsEventPlaying = false;
        
        private bool isStarted = false;
        private UIPanel panel;
        private SecretaryPanel secretaryPanel;
        private EventPanel eventPanel;
        private string eventTitle; 
        /// <summary>
        /// The image source: a nonzero imageId, a non-empty assetName or a non-null eventPrefab.
        /// The play coroutines check them in the order assetName, imageId, eventPrefab, and if none
        /// is set no event panel is created.
        /// </summary>
        private int imageId = 0;
        private string assetName = string.Empty;
        /// <summary>
        /// -1 means no sound; any id of 0 or more is played when the panels open.
        /// </summary>
        private int sound = -1;
        private GameObject eventPrefab;

      	public event AppUIEventHandler onOpen;

        /// <summary>
        /// 開始処理
        /// </summary>
        void Start()
        {
			// The nearest UIPanel among the parents; the play coroutines place the Workspace one
			// depth above it.
			panel = NGUITools.FindInParents<UIPanel>(gameObject);
			// The play coroutines wait for this flag, so panel is looked up before they use it.
			isStarted = true;
			IsEventPlaying = true;
        }
        
		/// <summary>
		/// 更新
		/// </summary>
		void Update()
		{
			if(SkipEnabled == true)
			{
				// Polled every frame while SkipEnabled is true; onEventSkipped is invoked on each
				// frame that reports a skip.
				if(MonoBehaviourSingleton<EventSkipHelper>.Instance.InvokeSkip() == true)
				{
					SkipMode = true;
					onEventSkipped.Call();
				}
			}
		}

        /// <summary>
        /// 破棄処理
        /// </summary>
        void OnDestroy()
        {
			IsEventPlaying = false;
            eventPrefab = null;
            secretaryPanel = null;
            eventPanel = null;
            CleanUpAfter();
        }

        /// <summary>
        /// 画像ID指定
        /// </summary>
        /// <param name="id">画像ID</param>
        public void SetImageId(int id)
        {
            // Clears the other two image sources so only the id is used.
            imageId = id;
            assetName = string.Empty;
            eventPrefab = null;
        }

        /// <summary>
        /// アセット名指定
        /// </summary>
        /// <param name="aname">アセット名</param>
        public void SetAssetName(string aname)
        {
            imageId = 0;
            assetName = aname;
            eventPrefab = null;
        }

        /// <summary>
        /// Prefab指定
        /// </summary>
        /// <param name="prefab">Prefab</param>
        public void SetEventPrefab(GameObject prefab)
        {
            imageId = 0;
            assetName = string.Empty;
            eventPrefab = prefab;
        }

        /// <summary>
        /// イベントタイトル指定
        /// </summary>
        /// <param name="title"></param>
        public void SetEventTitle(string title)
        {
            eventTitle = title;
        }

        /// <summary>
        /// SE指定
        /// </summary>
        /// <param name="id">ID</param>
        public void SetSeID(int id)
        {
            sound = id;
        }

        /// <summary>
        /// 再生
        /// </summary>
        /// <returns>Coroutine</returns>
        public Coroutine Play(SecretarySerifSet[] serifs, object actionObject = null)
        {
            // Same as PlayWithWildCard with no wild card dictionaries.
            return StartCoroutine(CoPlay(serifs, null, actionObject));
        }

        /// <summary>
        /// 再生
        /// </summary>
        /// <returns>Coroutine</returns>
        public Coroutine PlayWithWildCard(SecretarySerifSet[] serifs, List<Dictionary<TextWildCard, string>> wildCardDictionaries, object actionObject = null)
        {
            return StartCoroutine(CoPlay(serifs, wildCardDictionaries, actionObject));
        }

        /// <summary>
        /// 再生
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator CoPlay(SecretarySerifSet[] serifs, List<Dictionary<TextWildCard, string>> wildCardDictionaries = null, object actionObject = null)
        {
            // Play can be called before Unity has run Start on this component, so the coroutine
            // waits for it one frame at a time.
            while (!isStarted)
            {
                yield return null;
            }
			
			IsEventPlaying = true;

			// The check comes after the start wait, so a skip requested before playback begins
			// suppresses the whole event.
			if(SkipMode == true)
			{
				IsEventPlaying = false;
				yield break;
			}

            // With no lines, the coroutine returns without creating panels and, unlike the normal
            // end, without destroying the GameObject.
            if (serifs == null)
            {
                IsEventPlaying = false;
                yield break;
            }
            
            if (panel)
            {
                // Places the Workspace just above the containing panel; a parent depth of 5 gives
                // 6.
                Widgets.Workspace.depth = panel.depth + 1;
            }

            // イベント画像生成
            if (!String.IsNullOrEmpty(assetName))
            {
                yield return StartCoroutine(CoLoadEventPanelAsset(assetName, (p) => {eventPanel = p;} ));           
            }
            else if (imageId != 0)
            {
                yield return StartCoroutine(CoCreateEventPanel(imageId, (p) => {eventPanel = p;} ));           
            }
            else if (eventPrefab != null)
            {
                eventPanel = CreateEventPanel(eventPrefab);
            }
            
            // 秘書の生成
            if (secretaryPanel == null)
            {
                // The secretary panel is created only when the field is still empty; CoCreate
                // hands the new panel to the lambda.
                yield return StartCoroutine(CoLoadSecretaryPanel((p) => {secretaryPanel = p;} ));           
                
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            }
            
            if (eventPanel != null)
            {
                eventPanel.Open();
                eventPanel.SetTitle(eventTitle);
            }   

            if (actionObject != null)
            {
                // This call expects an event panel; with no image source set, eventPanel is null
                // here and the call throws.
                eventPanel.Action(actionObject);
            }
            
            if (sound >= 0)
            {
                SeHandler.Instance.Play(sound);
            }
            
            // 秘書ウィンドウオープンと同時に再生
            secretaryPanel.SetEventSerif(serifs, wildCardDictionaries);
            secretaryPanel.SetSerifFinishCallBack(null);

            // The component's onOpen event is raised from the secretary's open callback, that is,
            // when the secretary panel opens.
            secretaryPanel.SetOpenCallBack(() =>
            {
                // オープンコールバック呼び出し
                if (onOpen != null)
                {
                    onOpen(this, null);
                }
            });

            // 再生終了待ち
            yield return StartCoroutine(CoWaitForSecretaryPlay());
            
            // 再生終了したらウィンドウ閉じ
            if (secretaryPanel != null)
            {
                // Runs after the wait ends, whether the lines finished or SkipMode broke the loop.
                secretaryPanel.Close(true);
            }
            
            if (eventPanel != null)
            {
                eventPanel.Close();
            }
            
            // Waits until the secretary leaves the Closing state before clearing the flag and
            // destroying this object, which also runs OnDestroy.
            yield return StartCoroutine(CoWaitForSecretaryClose());
            
            IsEventPlaying = false;
			
            Destroy(gameObject);
        }

		/// <summary>
        /// 再生
        /// </summary>
        /// <returns>IEnumerator</returns>
		public IEnumerator CoPlay(string serif, int secretaryImageId, object actionObject = null)
        {
            // Same flow as the array overload, but adds one line with a secretary image id and
            // registers no open callback, so onOpen is not raised on this path.
            while (!isStarted)
            {
                yield return null;
            }

			IsEventPlaying = true;

			if(SkipMode == true)
			{
				IsEventPlaying = false;
				yield break;
			}

            if (serif == null)
            {
                IsEventPlaying = false;
                yield break;
            }
       
            if (panel)
            {
                Widgets.Workspace.depth = panel.depth + 1;
            }

            // イベント画像生成
            if (!String.IsNullOrEmpty(assetName))
            {
                yield return StartCoroutine(CoLoadEventPanelAsset(assetName, (p) => {eventPanel = p;} ));           
            }
            else if (imageId != 0)
            {
                yield return StartCoroutine(CoCreateEventPanel(imageId, (p) => {eventPanel = p;} ));           
            }
            else if (eventPrefab != null)
            {
                eventPanel = CreateEventPanel(eventPrefab);
            }

            // 秘書の生成
            if (secretaryPanel == null)
            {
                yield return StartCoroutine(CoLoadSecretaryPanel((p) => {secretaryPanel = p;} ));           
                
                secretaryPanel.OpenDelay(this.SecretaryOpenAnimeDelay);
            }

			if (eventPanel != null)
            {
                eventPanel.Open();
                eventPanel.SetTitle(eventTitle);
            }   

            if (actionObject != null)
            {
                eventPanel.Action(actionObject);
            }

            if (sound >= 0)
            {
                SeHandler.Instance.Play(sound);
            }
            
            // 秘書ウィンドウオープンと同時に再生
            secretaryPanel.AddEventSerif(serif, secretaryImageId);
            secretaryPanel.SetSerifFinishCallBack(null);

			// 再生終了待ち
            yield return StartCoroutine(CoWaitForSecretaryPlay());
            
            // 再生終了したらウィンドウ閉じ
            if (secretaryPanel != null)
            {
                secretaryPanel.Close(true);
            }
            
            if (eventPanel != null)
            {
                eventPanel.Close();
            }
            
            yield return StartCoroutine(CoWaitForSecretaryClose());
            
            IsEventPlaying = false;
			
            Destroy(gameObject);
        }

        /// <summary>
        /// EventPanelの再生(秘書なし) 
        /// </summary>
        /// <returns>Coroutine</returns>
		public Coroutine PlayWithoutSecretary(Action<EventPanel> onAction, object actionObject = null)
		{
			// Only opens the event panel; this object is neither destroyed nor is IsEventPlaying
			// cleared until Close or OnDestroy.
			return StartCoroutine(CoPlayWithoutSecretary(onAction, actionObject));
		}

        /// <summary>
        /// EventPanelの再生(秘書なし) 
        /// </summary>
        /// <returns>IEnumerator</returns>
		public IEnumerator CoPlayWithoutSecretary(Action<EventPanel> onAction, object actionObject = null)
		{
			 // Has no secretary wait, so the coroutine ends right after the panel opens and the
			 // sound is played.
			 while (!isStarted)
            {
                yield return null;
            }

			IsEventPlaying = true;

			if(SkipMode == true)
			{
				IsEventPlaying = false;
				yield break;
			}

			if (panel)
            {
                Widgets.Workspace.depth = panel.depth + 1;
            }

            // イベント画像生成
            if (!String.IsNullOrEmpty(assetName))
            {
                yield return StartCoroutine(CoLoadEventPanelAsset(assetName, (p) => {eventPanel = p;} ));           
            }
            else if (imageId != 0)
            {
                yield return StartCoroutine(CoCreateEventPanel(imageId, (p) => {eventPanel = p;} ));           
            }
            else if (eventPrefab != null)
            {
                eventPanel = CreateEventPanel(eventPrefab);
            }

			// 再生
			if (onAction != null)
            {
                // Gets the panel before Open so the caller can set it up; the panel is null when
                // no image source is set.
                onAction(eventPanel);
            }


			if (eventPanel != null)
            {
                eventPanel.Open();
            }

			if (actionObject != null)
            {
                // Like the other paths, this expects eventPanel to be non-null.
                eventPanel.Action(actionObject);
            }

          	if (sound >= 0)
            {
                SeHandler.Instance.Play(sound);
            }
		}

        /// <summary>
        /// 閉じる
        /// </summary>
        public void Close()
        {
            // Closes the event panel, if there is one, and destroys this object; OnDestroy then
            // clears IsEventPlaying.
            if (eventPanel != null)
            {
                eventPanel.Close();
            }

            Destroy(gameObject);
        }

        /// <summary>
        /// Next無効化
        /// </summary>
        public void DisableNext(bool disable)
        {
            // Needs the secretary panel that a CoPlay overload creates; before that,
            // secretaryPanel is null and this throws.
            secretaryPanel.DisableNext(disable);
        }

        /// <summary>
        /// 秘書再生終了待ち
        /// </summary>
        /// <returns>IEnumerator</returns>
        private IEnumerator CoWaitForSecretaryPlay()
        {
            // Loops while the secretary panel exists (a destroyed Unity object tests false) and is
            // Opening or Playing; SkipMode ends the wait early.
            while (secretaryPanel && ((secretaryPanel.State == SecretaryPanel.PanelState.Playing || secretaryPanel.State == SecretaryPanel.PanelState.Opening)))
            {
				if(SkipMode == true)
				{
					break;
				}

                yield return null;
            }
        }

        /// <summary>
        /// 秘書終了待ち
        /// </summary>
        /// <returns>IEnumerator</returns>
        private IEnumerator CoWaitForSecretaryClose()
        {
            // Loops while the secretary panel reports Closing, reading secretaryPanel.State
            // directly, and SkipMode ends the wait early.
            while (secretaryPanel.State == SecretaryPanel.PanelState.Closing)
            {
				if(SkipMode == true)
				{
					break;
				}

                yield return null;
            }
        }
        

        /// <summary>
        /// EventPanel読み込み
        /// </summary>
        /// <param name="assetName">アセット名</param>
        /// <param name="action">EventPanel引き渡しAction</param>
        /// <returns>IEnumerator</returns>
        private IEnumerator CoLoadEventPanelAsset(string assetName, Action<EventPanel> action)
        {
            // Loads the prefab, instantiates it under the Workspace, unloads the loader's assets
            // and only then hands the new panel to the action.
            AssetLoader loader = AssetLoader.Create();
            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, assetName);
            GameObject prefab = loader.GetAsset<GameObject>();
            EventPanel ep = CreateEventPanel(prefab);
            loader.UnLoadAll();
            action.Call(ep);
        }        

        /// <summary>
        /// EventPanel生成
        /// </summary>
        /// <param name="imageId">画像ID</param>
        /// <param name="action">EventPanel引き渡しAction</param>
        /// <returns>IEnumerator</returns>
        private IEnumerator CoCreateEventPanel(int imageId, Action<EventPanel> action)
        {
            string assetName;
            
            // An id missing from eventPanelNameTable falls back to the entry for key 0; if that
            // key is also missing, the indexer throws KeyNotFoundException.
            if (!EventPlayerSceneWorker.eventPanelNameTable.TryGetValue(imageId, out assetName))
            {
                assetName = EventPlayerSceneWorker.eventPanelNameTable[0];
            }
            
            yield return StartCoroutine(CoLoadEventPanelAsset(assetName, action));           
        }



        /// <summary>
        /// EventPanel生成
        /// </summary>
        /// <param name="prefab">Prefab</param>
        /// <returns>EventPanel</returns>
        private EventPanel CreateEventPanel(GameObject prefab)
        {
            // Instantiates the prefab as a child of the Workspace, activates it and sets the layer
            // of the whole hierarchy to the Workspace's layer.
            GameObject go = NGUITools.AddChild(Widgets.Workspace.gameObject, prefab);
            NGUITools.SetActive(go, true);
            NGUITools.SetChildLayer(go.transform, Widgets.Workspace.gameObject.layer);
            
            // Returns null when the prefab root has no EventPanel component.
            return go.GetComponent<EventPanel>();
        }
        
        /// <summary>
        /// Panel_Secretary生成
        /// </summary>
        /// <param name="action">SecretaryPanel引き渡しAction</param>
        /// <returns>IEnumerator</returns>
        private IEnumerator CoLoadSecretaryPanel(Action<SecretaryPanel> action)
        {
            // Creates the secretary panel under the Workspace and passes it to the action when it
            // is ready.
            yield return StartCoroutine(SecretaryPanel.CoCreate(Widgets.Workspace.gameObject, action));
        }
    }
}
