/*
 * Lists a team's tournament results. Setup writes the record count and fills a scroll view with
 * one row per tournament entry, showing the entry's name, a place sprite or a numeric rank, and a
 * trophy chosen by GetTrophySpriteName. Start creates the scroll view controller that Enable and
 * Setup both use, so both need Start to have run, and OnDestroy disposes it.
 */
namespace Zentenix
{
	using UnityEngine;
	using System.Collections.Generic;
	using Zentenix.Define;
	using Zentenix.ProtocolService;
	using Zentenix.ProtocolService.Param;

	public class OwnerInformationTitlePanel_Tournament : UIElement
	{
		public UILabel		                    labelTotal 	            = null;
        /// <summary>
        /// Instantiated once per tournament entry. It needs children named Label_Name, Result_1,
        /// Result_2, Result_3, Label_Result and Trophy for each part of the row to be set.
        /// </summary>
        public GameObject                       prefabItem              = null;

        private AppUIScrollViewController       scrollViewController    = null;

        private void Start()
        {
            Basic.AllowInput = true;
            // スクロールビューコントローラ作成
            GameObject	objScrollView	= UnityExtention.FindChildPath(this.gameObject, ("Scroll View"));
            GameObject	objScrollbar	= UnityExtention.FindChildPath(this.gameObject, ("Scroll Bar"));
            this.scrollViewController	= new AppUIScrollViewController(objScrollView,objScrollbar,false);
        }

        /// <summary>
        /// The null check covers a panel destroyed before Start created the controller.
        /// </summary>
        public override void OnDestroy()
        {
            labelTotal = null;
            prefabItem = null;
            
            if( this.scrollViewController != null )
            {
                this.scrollViewController.Dispose();
                this.scrollViewController = null;
            }
            base.OnDestroy(); 
        }
			
        /// <summary>
        /// The tween is put in its end state, the scroll position is reset, and then the tween is
        /// reset to its beginning and played forward, so each call replays the opening from the
        /// same start.
        /// </summary>
        public void Enable()
        {
            SeHandler.Play(SystemSeID.WindowSlideIn);

            // Tweenコンポーネントを一旦閉じた状態にしておく。
            NGUIExtensions.ResetToEnding(GetComponent<UIPlayTween>(), false);
			
				// 先にスクロールを初期値位置に戻しておく。
           this.scrollViewController.Open( false );

            // Tweenコンポーネントを一旦開いた状態にしておく。
            NGUIExtensions.ResetToBeginning(GetComponent<UIPlayTween>()); 
            GetComponent<UIPlayTween>().Play(true);
        }

        public void Setup(ProtocolService.GetBaseBallTeamTitle.Response response)
        {
			// The count comes from response.tournamentTitleNum, not from the length of the list
			// shown below.
			labelTotal.text		= GetText(TextId.OWNER_RECORD_NUM, new Dictionary<TextWildCard, string>(){
                                                    {TextWildCard.Value227, response.tournamentTitleNum.ToString()}
                                                });

            // Removes the rows of any earlier Setup, so repeated calls replace rows instead of
            // appending them.
            this.scrollViewController.RemoveAll();

            foreach( BaseBallTeamTournamentTitleDetail data in response.tournamentTitleList )
            {
                GameObject item = this.scrollViewController.AddItem( prefabItem,  false);

                UILabel label = UnityExtention.FindChild(item, "Label_Name", true).GetComponent<UILabel>();
                if (label != null)
                {
                    label.text = data.name;
                }

                UISprite resultSprite1 = UnityExtention.FindChild(item, "Result_1", true).GetComponent<UISprite>();
                UISprite resultSprite2 = UnityExtention.FindChild(item, "Result_2", true).GetComponent<UISprite>();
                UISprite resultSprite3 = UnityExtention.FindChild(item, "Result_3", true).GetComponent<UISprite>();
                
                // Ranks 1, 2 and 3 each show exactly one of Result_1 to Result_3. Label_Result is
                // left as the prefab sets it.
                if( data.rank == 1)
                {
                    if ( resultSprite1 != null )
                    {
                        resultSprite1.gameObject.SetActive(true);
                    }
                    if ( resultSprite2 != null )
                    {
                        resultSprite2.gameObject.SetActive(false);
                    }
                    if ( resultSprite3 != null )
                    {
                        resultSprite3.gameObject.SetActive(false);
                    }
                }
                else if(data.rank == 2)
                {
                    if ( resultSprite1 != null )
                    {
                        resultSprite1.gameObject.SetActive(false);
                    }
                    if ( resultSprite2 != null )
                    {
                        resultSprite2.gameObject.SetActive(true);
                    }
                    if ( resultSprite3 != null )
                    {
                        resultSprite3.gameObject.SetActive(false);
                    }
                }
                else if(data.rank == 3)

                {
                    if ( resultSprite1 != null )
                    {
                        resultSprite1.gameObject.SetActive(false);
                    }
                    if ( resultSprite2 != null )
                    {
                        resultSprite2.gameObject.SetActive(false);
                    }
                    if ( resultSprite3 != null )
                    {
                        resultSprite3.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Any other rank, including 0 or negative values, hides all three place
                    // sprites and writes the number into Label_Result instead. For example, rank 7
                    // shows "7".
                    if ( resultSprite1 != null )
                    {
                        resultSprite1.gameObject.SetActive(false);
                    }
                    if ( resultSprite2 != null )
                    {
                        resultSprite2.gameObject.SetActive(false);
                    }
                    if ( resultSprite3 != null )
                    {
                        resultSprite3.gameObject.SetActive(false);
                    }

                    UILabel resultLabel = UnityExtention.FindChild(item, "Label_Result", true).GetComponent<UILabel>();
                    if ( resultLabel != null )
                    {
                        resultLabel.gameObject.SetActive(true);
                        resultLabel.text = data.rank.ToString();
                    }
                }

                UISprite trophy = UnityExtention.FindChild(item, "Trophy", true).GetComponent<UISprite>();
                // A null sprite name disables the trophy sprite, so the prefab's default trophy is
                // not shown.
                var    spriteName = GetTrophySpriteName(data.tournament_id, data.rank, data.type) ;
                if (spriteName != null)
                {
                    if (trophy != null)
                    {
                        trophy.spriteName = spriteName;
                    }
                }
                else
                {
                    if (trophy != null)
                    {
                        trophy.enabled = false;
                    }
                }
                
            }
        }

        //大会トロフィー
        private string GetTrophySpriteName(int tournament_id,int rank, int type)
        {
            // Ranks below 1 skip straight to the null return. Examples: rank 2 with type 1 gives
            // TROPHY_TOURNAMENT_B_2nd, rank 7 gives BEST10, rank 50 gives BEST100, and rank 150
            // gives null.
            if (rank > 0)
            {
                // For ranks 1 to 3, type 0, 1 or 2 selects the A, B or C trophy. Any other type
                // falls out of the switch and past the remaining branches to the null return.
                var target_type = type;
                if (rank == 1)
                {
                    switch (target_type)
                    {
                        case 0:     return "TROPHY_TOURNAMENT_A_1st";
                        case 1:     return "TROPHY_TOURNAMENT_B_1st";
                        case 2:     return "TROPHY_TOURNAMENT_C_1st";
                    }
                }
                else if (rank == 2)
                {
                    switch (target_type)
                    {
                        case 0:     return "TROPHY_TOURNAMENT_A_2nd";
                        case 1:     return "TROPHY_TOURNAMENT_B_2nd";
                        case 2:     return "TROPHY_TOURNAMENT_C_2nd";
                    }
                }
                else if (rank == 3)
                {
                    
                    switch (target_type)
                    {
                        case 0:     return "TROPHY_TOURNAMENT_A_3rd";
                        case 1:     return "TROPHY_TOURNAMENT_B_3rd";
                        case 2:     return "TROPHY_TOURNAMENT_C_3rd";
                    }
				}
                else if (rank <= 10)
                {
                    // Reached only for ranks 4 to 10, since ranks 1 to 3 were handled above.
                    return "TROPHY_TOURNAMENT_BEST10";
                }
                else if (rank <= 100)
                {
                    // Covers ranks 11 to 100.
                    return "TROPHY_TOURNAMENT_BEST100";
                }
            }
            // Reached for ranks below 1, for ranks above 100, and for ranks 1 to 3 with a type
            // other than 0, 1 or 2.
            return null;
        }
    }
}
