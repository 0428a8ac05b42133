/*
 * Rebuilds a scrollable list of game results grouped into GameList panels, then slides the panels
 * into place. AddGameResultListData tears down the previous panels, fills GameList slots from the
 * input in order and calls SetListTweenPostion, which holds an input guard while the panels
 * animate. When the last tween finishes, InvalidateAfterAnimation restores the scrollbar and
 * reorders the scroll content. GameListObjects and GameResultObjects are the state all three
 * methods share.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Zentenix;

namespace Zentenix
{
	public class ResultListManager : UIElement
	{
		public UIScrollView ScrollView;
		
		public GameObject GameListPrefab;
	
		// リスト
		public List<GameObject> GameListObjects = new List<GameObject>();
		public List<GameObject> GameResultObjects = new List<GameObject>();
	
		void Start ()
		{
			AllowInput = true;
			if(ScrollView==null)
				ScrollView = GetComponentInChildren<UIScrollView>();
		}
	
		void Update ()
		{
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			GameListPrefab = null;
		}
	
		/// <summary>
		/// Earlier slots and panels are destroyed first so repeated calls do not stack entries; the
		/// out lists are always assigned, and stay empty when gr is empty.
		/// </summary>
		public void AddGameResultListData(List<GameResultList> gr, out List<GameObject> listObjects, out List<GameObject> resultObjects)
		{
			foreach(GameObject gro in GameResultObjects)
			{
				NGUITools.Destroy(gro);
			}
			GameResultObjects.Clear();
			
			
			foreach(GameObject glo in GameListObjects)
			{
				NGUITools.Destroy(glo);
			}
			NGUITools.SetActive(ScrollView.verticalScrollBar.gameObject, false);
			GameListObjects.Clear();
			
			ScrollView.gameObject.DestroyChildren();
			
			listObjects = new List<GameObject>();
			resultObjects = new List<GameObject>();
			
			if(gr.Count != 0)
			{
				int group = 0;
				int group_count = 0;
				var temp_game_schedule = "00/00 00:00";
				GameObject gameList_object = null;
				GameList game_list = null;
				GameResultList last_gr = null;
				foreach(GameResultList GR in gr)
				{
					// A new panel starts whenever the schedule changes or the current panel's
					// slots are full; with two slots per panel, schedules A, A, A, B give panels
					// [A, A], [A] and [B]. On the first entry game_list is still null, so this
					// relies on that entry's schedule differing from the placeholder.
					if(GR.gameSchedule != temp_game_schedule || group_count >= game_list.ResultList.Count)     //GameListが入りきれば新しくインスタンスを生成する
					{
						//下に伸びる縦画面用
						gameList_object = NGUITools.AddChild(ScrollView.gameObject, GameListPrefab);
						game_list = gameList_object.GetComponent<GameList>();
						group_count = 0;
						temp_game_schedule = GR.gameSchedule;
						game_list.SettingList(GR.gameSchedule);
						GameListObjects.Add(game_list.gameObject);
						group++;
					}
					
					if(gameList_object == null || game_list == null)
					{
						// Resetting to the placeholder schedule makes the next entry try to open a
						// new panel.
						temp_game_schedule = "00/00 00:00";
						continue;
					}

					NGUITools.SetActive(gameList_object, true);
					NGUITools.SetActive(game_list.ResultList[group_count].gameObject, true);
					game_list.ResultList[group_count].SetResultListDataNew(GR);
				
					GameResultObjects.Add(game_list.ResultList[group_count].gameObject);
					group_count++;
					last_gr = GR;
				}
				int count = 1;
				// Only when the final entry is in series 1, and only inside the result scene, does
				// the first panel get ChangeInvisible(3) then ChangeVisible(0) while every later
				// panel gets ChangeInvisible(3).
				if(last_gr!=null && last_gr.gameSeries==1)
				{
					foreach(var gl in GameListObjects)
					{
						GameList temp = gl.GetComponent<GameList>();
						
						if(count == 1 && SceneManager.FindWorker<ResultSceneWorker>())
						{
							temp.ChangeInvisible(3);
							temp.ChangeVisible(0);
						}	
						else if(count > 1 && SceneManager.FindWorker<ResultSceneWorker>())
						{
							temp.ChangeInvisible(3);
						}	
						count++;						
					}
				}

				listObjects = new List<GameObject>(GameListObjects);
				resultObjects = new List<GameObject>(GameResultObjects);
				SetListTweenPostion();
			}
	
		}
	
		public void SetListTweenPostion()
		{
			int panel_height = (int)ScrollView.GetComponent<UIPanel>().height;
			NGUITools.SetActive(ScrollView.verticalScrollBar.gameObject, false);
			ScrollView.ResetPosition();
			WindowManager.InputGuard(true);
			// 一個の高さをとる
			int list_height = (int)GameListPrefab.GetComponent<BoxCollider>().size.y;
	
			// セレクトアイテムの場所を取ってくる		
			int first_selected_index = GameListObjects.FindIndex(x => x.GetComponent<GameList>().CheckSelected()==true);
	
			// FindIndex gives -1 when no panel is selected, and that is clamped to 1 like index 0.
			if(first_selected_index <= 0)
				first_selected_index = 1;
			// 何処まで移動させる
			if(first_selected_index + panel_height/list_height - 1 > GameListObjects.Count)
			{
				// Pulls the start index back so a full window of rows fits: panel height 600 and
				// panel item height 100 give 6 rows, so 10 panels with index 7 give 7+6-1 = 12 >
				// 10 and the index becomes 10-6+1 = 5.
				first_selected_index = GameListObjects.Count-panel_height/list_height+1;
				if(first_selected_index <= 0)
						first_selected_index = 1;
			}
			UIPanel drag_panel = ScrollView.GetComponent<UIPanel>();
			Vector2 vec = drag_panel.GetViewSize();
			int VisibleCount = (int)(vec.y / list_height)+1;
		
			float delay = 0.0f;
			float count = 1.0f;
			int i = 0;
			
			TweenPosition tpLast = null;
			for(int j = 0 ; j < GameListObjects.Count ; ++j)
			{
				// Every panel starts from the same point, (index + rows) items below the top; with
				// the numbers above that is -(5+6)*100 = -1100.
				Vector3 start_pos = new Vector3(0.0f, (float)((first_selected_index+panel_height/list_height) * list_height * -1));
				
				var tween = GameListObjects[j].GetComponent<TweenPosition>();
				tween.to = new Vector3(0.0f, (float)(-list_height * j));			//stopping spot
				// Delays grow by 0.1 per panel, so the first panel waits 0.1 and the third 0.3.
				delay = count/10.0f;													//the delay that depends on stopping spot
				tween.from = start_pos;					//starting spot
				
				// Panels past the visible count are snapped to their final position instead of
				// tweened, so only the first rows animate.
				if(count > VisibleCount)
				{
					Vector3 change = GameListObjects[j].transform.localPosition;
					change = new Vector3(0.0f, (float)(-list_height * j));
	
					GameListObjects[j].transform.localPosition = change;
				}
				else
				{
					
					tween.delay = delay;
					
					var alpha = GameListObjects[j].GetComponent<TweenAlpha>();
					if(alpha!=null)
					{
						alpha.delay = tween.delay;	
					}
					tween.PlayForward();
					
					if(tween!=null)
	                {
	                    tpLast = tween;
	                }
				}
				count++;
				i++;
			}

			// The guard is released from the last played tween's finish callback; if no panel was
			// tweened or that tween already has callbacks, it is released at once and
			// InvalidateAfterAnimation is not called here.
			if(tpLast!=null && tpLast.onFinished.Count<=0)
			{
				tpLast.SetOnFinished(delegate() {
	                InvalidateAfterAnimation();
	                WindowManager.InputGuard(false);
	            	tpLast.onFinished.Clear();
	         	});
			}
			else
			{
				WindowManager.InputGuard(false);	
			}
		}
		
		public void InvalidateAfterAnimation()
	    {
	        ScrollView.UpdateScrollbars();
			ScrollView.ResetPosition();
			NGUITools.SetActive(ScrollView.verticalScrollBar.gameObject, true);
			ScrollView.GetComponent<UIScrollContent>().marginPage = GameListObjects.Count;
			ScrollView.GetComponent<UIScrollContent>().SortCurrentOrder();
	    }
	}
}
