/*
 * Fills and animates the result panel shown after a match. Start must run first: it wires the
 * buttons and finds, by absolute scene path, the boost labels, treasure box gauge, count badges
 * and platinum reward slot. SetResultCaption, called directly or through SetEventResultCaption,
 * then writes the win/lose/draw text, the medal and income labels with their boost multipliers,
 * the team logo, the reward icons and the treasure box count, and stores the medal total.
 * AppearResult plays tween group 1 and posts that stored medal total. Each reward icon animates
 * through tween group 10, which starts when that icon's position tween finishes and jumps to its
 * end state when the touch button runs EndEffect.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.ProtocolService;
using Zentenix.Define.Skill;


namespace Zentenix
{
    public class ExciteMatchResultCaption : MonoBehaviourExtends
    {
        public class MatchResultReceiver
		{
			public int win;
			public int lose;
			public int draw;
			public int medal;
			
			public MatchResultReceiver(int w, int l, int d, int m)
			{
				win = w;
				lose = l;
				draw = d;
				medal = m;
			}
		}
        
        //エンブレム置き場
        public GameObject TeamLogoPlace;
        
        //結果ラベル
        public UILabel ResultLabel;

        //報酬情報ラベル
        public UILabel RewardLabel;

        //報酬情報PrizeEvoラベル
        private GameObject RewardTwiceObject;

        //収入情報ラベル
        public UILabel IncomeLabel;

        //収入情報PrizeEvoラベル
        private GameObject IncomeTwiceObject;

        //ボタン情報
        public UIButton ReturnButton;
        /// <summary>
        /// Tap target shown only when the result has ball or card rewards. Pressing it hides it and
        /// calls EndEffect, so every group 10 icon tween jumps to its end state.
        /// </summary>
        public UIButton TouchButton;
        /// <summary>
        /// Skips the result screen by posting a SkipResult cue; no panel state is changed here.
        /// </summary>
        public UIButton BackButton;
        
        // 宝箱獲得数
        private GameObject TreasureBoxGaugeObject;
        /// <summary>
        /// Set in Start from the gauge's Count child and written only when the result's gauge value
        /// is positive.
        /// </summary>
        private UILabel TreasureBoxGaugeLabel;

        //条件アイテム部分
        [Serializable]
        public class RewardIcon
        {
            /// <summary>
            /// Root of one reward slot. SetIcon activates it, and SetResultCaption deactivates it
            /// when the slot has no material to show.
            /// </summary>
            public GameObject IconObject;
            public GameObject BallObject;
            public GameObject SkillObject;
            /// <summary>
            /// May be left empty in the inspector; Start then looks it up by the slot's 1-based
            /// position under the matching reward row.
            /// </summary>
            public GameObject CountObject;
            //アイテムスプライト
            public UISprite BallSprite;
            public UISprite SkillSprite;
            public UISprite LevelSprite;

            //獲得するアイテム情報をセットし、イベントをセットする
            public void SetIcon(DropSkillMaterial material)
            {
                // The slot is activated before anything is filled in, so an icon whose spec lookup
                // fails below still shows with only its ball sprite and count set.
                NGUITools.SetActive(IconObject, true);
                // The count badge is visible only for stacks of two or more; a single item hides
                // it but still gets its label text.
                NGUITools.SetActive(CountObject, (material.itemNum > 1));

				UILabel countLabel = CountObject != null ? CountObject.GetComponentInChildren<UILabel>() : null;
				if(countLabel != null){
					countLabel.NoLocalize();
					countLabel.text = TextManager.Instance.GetText(TextId.EXCITE_RESULT_PRIZE_MULTIPLE, new Dictionary<TextWildCard, string>
					{
						{TextWildCard.PRIZE, material.itemNum.ToString()}
					},
					false);				                                               
				}

                //アニメーションを最初にスキップしない
                var tweens = IconObject.GetComponentsInChildren<UITweener>();
                // Rewinds every tween under the icon so it starts from its first pose instead of
                // keeping the end state from an earlier call or from EndEffect.
                foreach (var tween in tweens)
                {
                    tween.ResetToBeginning();
                }

                //ボールのスプライトをセット
                if (BallSprite != null)
                {
                    // Rarity is mapped through a table with keys 0, 1 and 2 only; any other rarity
                    // throws KeyNotFoundException. Slots without a BallSprite, such as the
                    // platinum slot built in Start, skip this step.
                    BallSprite.spriteName = ExciteMatchResultCaption.IconSpriteNameDictionary[material.rarity];
                }

                //スキルカードのスプライトをセット
                SkillMaterialLevelSpec specData = ApplicationModel.Instance.GetSkillMaterialLevelSpec(material.itemId);
                // Without a level spec the method stops here, and the level and skill sprites keep
                // whatever they showed before.
                if (specData == null)
                    return;
                SkillDefines.SetMaterialLevelIcon(LevelSprite, specData.Level);
                // The material type must be one of the keys 1 to 15 in SkillIconDictionary, or the
                // lookup throws.
                ItemImageUtility.SetSprite(SkillSprite,
                                           ExciteMatchResultCaption.SkillIconDictionary[specData.MaterialType]);
            }

            //演出を開始させる
            public void StartEffect()
            {
                // Plays group 10 tweens forward from their current position without rewinding
                // them; SetIcon is what resets them to the start.
                foreach (var uiTweener in Array.FindAll(IconObject.GetComponentsInChildren<UITweener>(),
                                                        x => { return x.tweenGroup == 10; }))
                {
                    uiTweener.PlayForward();
                }
            }
        }

        //報酬情報部分
        [Serializable]
        public class RewardLine
        {
            /// <summary>
            /// List order is slot order. SetResultCaption fills slots from index 0 and hides the
            /// rest, and Start numbers their scene paths from 1.
            /// </summary>
            public List<RewardIcon> Icons;
        }
        
        //スキルのIDをスプライト名に変換するディクショナリ
        public static Dictionary<int, string> SkillIconDictionary = new Dictionary<int, string>()
        {
            {1, "UIparts_skill_material_icon_1"},
            {2, "UIparts_skill_material_icon_2"},
            {3, "UIparts_skill_material_icon_3"},
            {4, "UIparts_skill_material_icon_4"},
            {5, "UIparts_skill_material_icon_5"},
            {6, "UIparts_skill_material_icon_11"},
            {7, "UIparts_skill_material_icon_14"},
            {8, "UIparts_skill_material_icon_12"},
            {9, "UIparts_skill_material_icon_7"},
            {10, "UIparts_skill_material_icon_8"},
            {11, "UIparts_skill_material_icon_10"},
            {12, "UIparts_skill_material_icon_9"},
            {13, "UIparts_skill_material_icon_13"},
            {14, "UIparts_skill_material_icon_6"},
            {15, "UIparts_skill_material_icon_15"},
        };

        /// <summary>
        /// Maps a material's rarity to a capsule sprite name for the ball sprite in SetIcon.
        /// </summary>
        public static Dictionary<int, string> IconSpriteNameDictionary = new Dictionary<int, string>()
        {
            {0, "UIParts_icon_capsule_1"},
            {1, "UIParts_icon_capsule_2"},
            {2, "UIParts_icon_capsule_3"},
        };

        /// <summary>
        /// Slots for type 0 materials; Start resolves their count badges under the Win_Reward row.
        /// </summary>
        public RewardLine WinningLine;

        /// <summary>
        /// Slots for type 1 materials; Start resolves their count badges under the Order_Reward
        /// row.
        /// </summary>
        public RewardLine ConditionLine;

		/// <summary>
		/// Built in Start entirely from scene lookups rather than from the inspector; it has no
		/// BallSprite.
		/// </summary>
		private RewardIcon PlatinumIcon;
		private UIButton PlatinumButton;
		
        public UIPlayTween IconPlayer;

		/// <summary>
		/// Copied from the result in SetResultCaption and posted by AppearResult, so it stays 0
		/// until SetResultCaption has run.
		/// </summary>
		private int medalNum;
		
        void Start()
        {
            EventDelegate.Add(ReturnButton.onClick, ReturnCaption);
            EventDelegate.Add(BackButton.onClick, () =>
            {
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SkipResult));
            });
            EventDelegate.Add(TouchButton.onClick, () =>
            {
                NGUITools.SetActive(TouchButton.gameObject, false);
                EndEffect();
            });

            // 1-based slot number used to build each icon's count badge path; for example, the
            // second icon looks under Reward_2.
            int i = 1;
            RewardTwiceObject = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Text/Count_Medal");
            IncomeTwiceObject = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Text/Count_YP");

            TreasureBoxGaugeObject = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/TreasureBox");
            var treasureBoxCount = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/TreasureBox/Count");
            
            // The Count object must exist in the scene, since its label is read without a null
            // check.
            TreasureBoxGaugeLabel = treasureBoxCount.GetComponentInChildren<UILabel>();

            foreach (RewardIcon icon in ConditionLine.Icons)
            {
                if (icon.CountObject == null)
                {
                    GameObject obj = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/Order_Reward/Reward_" + i.ToString() + "/Count");
                    if (obj != null)
                    {
                       icon.CountObject = obj;
                    }
                }
                
                // Badges start hidden; SetIcon shows a badge only for stacks larger than one.
                if(icon.CountObject != null) NGUITools.SetActive(icon.CountObject, false);

                i++;
                // The loop stops at the first icon without a SkillObject, after that icon's badge
                // has been handled; later icons get no badge lookup and no fade handler.
                if (icon.SkillObject == null)
                    break;

                // SkillObject must carry a TweenAlpha. When its fade finishes, the touch button is
                // hidden, so the tap target goes away on its own once a reveal completes.
                EventDelegate.Add(icon.SkillObject.GetComponent<TweenAlpha>().onFinished,
                    () => { NGUITools.SetActive(TouchButton.gameObject, false); });
            }

            i = 1;
            // Same setup as the loop above, but for the win reward row with its own 1-based
            // numbering.
            foreach (RewardIcon icon in WinningLine.Icons)
            {
                if (icon.CountObject == null)
                {
                    GameObject obj = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/Win_Reward/Reward_" + i.ToString() + "/Count");
                    if (obj != null)
                    {
                        icon.CountObject = obj;
                    }
                }

                if (icon.CountObject != null) NGUITools.SetActive(icon.CountObject, false);

                i++;
                if (icon.SkillObject == null)
                    break;
                
                EventDelegate.Add(icon.SkillObject.GetComponent<TweenAlpha>().onFinished,
                    () => { NGUITools.SetActive(TouchButton.gameObject, false); });
            }

            //プラチナポイント部分をセットし、イベントを登録する            
            PlatinumIcon = new RewardIcon();
            PlatinumIcon.IconObject = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/Platinum");
            PlatinumIcon.SkillObject =
                GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/Platinum/Skill_Material");
            GameObject skillIcon = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/Platinum/Skill_Material");
            // Skill_Material and its Lv child must exist, since their sprites are read without
            // null checks.
            PlatinumIcon.SkillSprite = skillIcon.GetComponent<UISprite>();
            skillIcon = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/Platinum/Skill_Material/Lv");
            PlatinumIcon.LevelSprite = skillIcon.GetComponent<UISprite>();
            // The platinum count badge is optional; when it is missing, PlatinumIcon.CountObject
            // stays null and SetIcon skips the badge.
            GameObject obje = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/Platinum/Skill_Material/Count");
            if (obje != null)
            {
                PlatinumIcon.CountObject = obje;
                NGUITools.SetActive(PlatinumIcon.CountObject, false);
            }
            skillIcon = GameObject.Find("Panel_Resut_Qualification_Match_New/Result/Reward/Platinum/Button_Platinum");
            PlatinumButton = skillIcon.GetComponent<UIButton>();
            if (PlatinumButton != null)
            {
                // The platinum button opens the shop scene with the platinum transition;
                // SetResultCaption shows it only when no platinum material was won.
                EventDelegate.Add(PlatinumButton.onClick, () =>
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.Data, ExciteMatchCue.Id.CallShopScene).With(
                        Define.CommonDefine.Transition.ExciteTeamToGachaPlatinum));
                });
            }
        }

        void Update()
        {
			
        }
        
        //演出を開始させる
        public void AppearResult()
        {
            // Only group 1 tweens are rewound and played, so group 10 icon effects wait for their
            // own position tweens.
            UITweener[] tweens = gameObject.GetComponentsInChildren<UITweener>();
            foreach (UITweener tween in tweens)
            {
                if (tween.tweenGroup != 1)
                    continue;
                
                tween.ResetToBeginning();
                tween.PlayForward();
            }

            // The medal cue posted below carries medalNum from the last SetResultCaption call, so
            // that method must run before this one.
            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(135);
            }
            //獲得メダルをAPIで更新しておく
            PostCueNR(new MedalCue(Cue.Category.UI, MedalCue.Id.ExchangeMedalGet).With(medalNum));
        }

        //演出を終了させ、戻る状態にする
        public void EndEffect()
        {
            UITweener[] tweens = gameObject.GetComponentsInChildren<UITweener>();
            foreach (UITweener tween in tweens)
            {
                if (tween.tweenGroup != 10)
                    continue;

                // Jumps each group 10 tween straight to its final state; tweens in other groups
                // keep playing.
                tween.ResetToEnding();
            }
        }
		
		
        //ラベルなどをセットする
        public void SetResultCaption(Zentenix.ProtocolService.Param.ExciteMatchResult result)
        {

			string ResultLabelText = "";
						
			// 結果テキスト					
			SetWildCard(TextWildCard.VICTORY_NUMBER,  	 		 result.winNum.ToString());
			SetWildCard(TextWildCard.LOSE_NUMBER,  	   			 result.loseNum.ToString());
			SetWildCard(TextWildCard.DRAW_NUMBER,  			 	 result.drawNum.ToString());
			
			
			// The three wildcards are set above before the text is fetched, so the score text is
			// built from this result's counts.
			ResultLabelText = GetText(TextId.MAIN_MAINMENU_TOTAL_SCORE_WC);	//総合スコア
			
			ResultLabel.text = ResultLabelText;

            //獲得メダル情報/収入情報ラベルをセット
            NGUITools.SetActive(RewardTwiceObject, (result.medalBoostRate > 1));

            UILabel RewardEvoLabel;
            // RewardTwiceObject must have been found in Start. Its label gets the boost rate even
            // when the rate is 1 or lower and the object is hidden; for example, a rate of 2 shows
            // the object with 2 as the prize value.
            RewardEvoLabel = RewardTwiceObject.GetComponentInChildren<UILabel>();
			if(RewardEvoLabel != null){
				RewardEvoLabel.NoLocalize();
				
				RewardEvoLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(
					TextId.EXCITE_RESULT_PRIZE_MULTIPLE, new Dictionary<TextWildCard, string> {
						{TextWildCard.PRIZE, result.medalBoostRate.ToString()}
					},
					false
				);			                                                    											
			}

            // Works like the medal boost: the income boost object is shown only when ypBoostRate
            // is above 1.
            NGUITools.SetActive(IncomeTwiceObject, (result.ypBoostRate > 1));

            UILabel IncomeEvoLabel;
            IncomeEvoLabel = IncomeTwiceObject.GetComponentInChildren<UILabel>();
			if(IncomeEvoLabel != null){
				IncomeEvoLabel.NoLocalize();
				
				IncomeEvoLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(
					TextId.EXCITE_RESULT_PRIZE_MULTIPLE, new Dictionary<TextWildCard, string> {
						{TextWildCard.PRIZE, result.ypBoostRate.ToString()}
					},
					false
				);			                                                    											
			}

            // The medal and income labels are optional; each one is written only when it is
            // assigned.
            if (RewardLabel != null)
                RewardLabel.text = GetText(TextId.EXCITE_GET_MEDAL_BEELINE_WC, new Dictionary<TextWildCard, string>()
                {
                    {TextWildCard.COMM_MEDAL, result.medalNum.ToString()},
                }
                );
            if (IncomeLabel != null)
                IncomeLabel.text = GetText(TextId.COMM_GET_YP_WC, new Dictionary<TextWildCard, string>()
                {
                    {TextWildCard.COMM_YP, result.yp.ToString()}
                }
                );
            // Kept for AppearResult, which reports the medal total through MedalCue.
            medalNum = result.medalNum;
            //エンブレムの生成
            if (TeamLogoManager.IsExist)
            {
                TeamLogoManager.Instance.SetTeamLogoWidget(TeamLogoPlace.GetComponent<UIWidget>(),
                ApplicationModel.Instance.teamInfo.teamIcon);
            }
           
            // The touch button is shown when any type 0 or type 1 material was won. Its group 10
            // TweenAlpha must exist and is rewound so it can fade in again.
            if (result.skillMaterials.FindAll(x => x.type == 0 || x.type == 1).IsNullOrEmpty())
            {
                NGUITools.SetActive(TouchButton.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(TouchButton.gameObject, true);
                Array.Find(TouchButton.gameObject.GetComponents<TweenAlpha>(),
                            x => x.tweenGroup == 10).ResetToBeginning();

            }

            // If either reward row has no slots, the method returns here, which also skips the
            // platinum slot and the treasure box gauge.
            if (ConditionLine.Icons.IsNullOrEmpty() || WinningLine.Icons.IsNullOrEmpty())
                return;

            //獲得アイテム部分を、アイテムIDからスキルボールとスキルカードに分ける
            List<DropSkillMaterial> ballSkillMaterials = new List<DropSkillMaterial>();
            List<DropSkillMaterial> cardSkillMaterials = new List<DropSkillMaterial>();
            // Type 1 materials go to the condition row and type 0 materials go to the win row; a
            // row with no matching materials gets an empty list, so all its slots are hidden.
            if (result.skillMaterials.FindAll(x => x.type == 1).IsNullOrEmpty() == false)
                ballSkillMaterials = new List<DropSkillMaterial>(result.skillMaterials.FindAll(x => x.type == 1));

            if (result.skillMaterials.FindAll(x => x.type == 0).IsNullOrEmpty() == false)
                cardSkillMaterials = new List<DropSkillMaterial>(result.skillMaterials.FindAll(x => x.type == 0));

            //条件達成アイテムの生成
            int i = 0;
            // Slot i shows the i-th ball material, and leftover slots are hidden. For example, 2
            // balls in 4 slots fills slots 0 and 1 and hides 2 and 3; materials beyond the slot
            // count are not shown.
            foreach (RewardIcon icon in ConditionLine.Icons)
            {
                if (i >= ballSkillMaterials.Count)
                {
                    NGUITools.SetActive(icon.IconObject, false);
                    continue;
                }
                
                icon.SetIcon(ballSkillMaterials[i]);
                i++;
                
                // Clearing the handlers first means repeated calls replace the reveal handler
                // instead of stacking it. Each shown IconObject needs a TweenPosition.
                icon.IconObject.GetComponent<TweenPosition>().onFinished.Clear();
                var tweens = icon.IconObject.GetComponentsInChildren<UITweener>();
                // When the slot's slide-in finishes, its group 10 tweens restart, and the sound
                // plays once for each such tween.
                EventDelegate.Add(icon.IconObject.GetComponent<TweenPosition>().onFinished, delegate ()
                {
                    foreach (UITweener tween in tweens)
                    {
                        if (tween.tweenGroup != 10)
                            continue;
                        
                        tween.ResetToBeginning();
                        tween.PlayForward();
                        if (SeHandler.Instance != null)
                        {
                            SeHandler.Instance.Play(138);
                        }
                    }
                });
            }
            
            //勝利報酬アイテムの生成
            i = 0;
            // Same filling and reveal wiring as the condition row, using the type 0 card
            // materials.
            foreach (RewardIcon icon in WinningLine.Icons)
            {
                if (i >= cardSkillMaterials.Count)
                {
                    NGUITools.SetActive(icon.IconObject, false);
                    continue;
                }
                
               
                icon.SetIcon(cardSkillMaterials[i]);
                i++;
                
                icon.IconObject.GetComponent<TweenPosition>().onFinished.Clear();
                var tweens = icon.IconObject.GetComponentsInChildren<UITweener>();
                EventDelegate.Add(icon.IconObject.GetComponent<TweenPosition>().onFinished, delegate ()
                {
                    foreach (UITweener tween in tweens)
                    {
                        if (tween.tweenGroup != 10)
                            continue;
                        
                        tween.ResetToBeginning();
                        tween.PlayForward();
                        if (SeHandler.Instance != null)
                        {
                            SeHandler.Instance.Play(138);
                        }
                    }
                });
            }
            
            //プラチナアイテム部分のセット
            DropSkillMaterial platinum = result.skillMaterials.Find(x => x.type == 2);
            // Only the first type 2 material is used. With none, the skill sprite is hidden and
            // the shop button is shown; with one, the sprite is shown, the button is hidden and
            // the slot is filled.
            if (platinum == null)
            {
                if (PlatinumIcon.SkillObject != null)
                    NGUITools.SetActive(PlatinumIcon.SkillObject, false);

                if (PlatinumButton != null)
                    NGUITools.SetActive(PlatinumButton.gameObject, true);
            }
            else
            {
                if (PlatinumIcon.SkillObject != null)
                    NGUITools.SetActive(PlatinumIcon.SkillObject, true);
                
                if (PlatinumButton != null)
                    NGUITools.SetActive(PlatinumButton.gameObject, false);

                PlatinumIcon.SetIcon(platinum);
            }
            
            // 宝箱獲得数のセット
            if (result.treasureBoxGauge <= 0)
            {
                // A gauge of 0 or less hides the treasure box display, and its label keeps its
                // previous text.
                NGUITools.SetActive(TreasureBoxGaugeObject, false);
            }
            else
            {
                NGUITools.SetActive(TreasureBoxGaugeObject, true);
            
                TreasureBoxGaugeLabel.text = result.treasureBoxGauge.ToString();
            }
        }

        public void SetEventResultCaption(StartExciteMatchEventGame.Response response)
        {
			// Event matches reuse the same filling, using the match result carried in the
			// response.
			SetResultCaption(response.matchResult);
        }

        //ホームボタンの処理
        private void ReturnCaption()
        {
            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(1);
            }
            
            // The click sound plays right away, and the button is locked by the coroutine below.
            StartCoroutine(WaitReturnButton());            
        }

        IEnumerator WaitReturnButton()
        {
            UIPlayTween pt = ReturnButton.GetComponent<UIPlayTween>();

            // Without a UIPlayTween, the button is never disabled and nothing waits.
            if (pt == null)
                yield break;

            // Disabled so repeated taps are ignored while the button's tween plays.
            ReturnButton.isEnabled = false;
            
            UITweener tween = Array.Find(pt.tweenTarget.GetComponents<UITweener>(),
                x => x.tweenGroup == pt.tweenGroup);
            float WaitTime = 0;
            if (tween != null)
            {
                // The wait covers the first tween on the target whose group matches the play
                // tween; for example, a duration of 0.3 and a delay of 0.2 wait 0.5 seconds. If no
                // tween matches, the wait is 0.
                WaitTime = tween.duration + tween.delay;
            }

            yield return new WaitForSeconds(WaitTime);

            ReturnButton.isEnabled = true;
            
            yield break;
        }
        
        /// <summary>
        /// Plays group 10 effects on every active slot in both rows, then plays the sound once if
        /// at least one slot was active.
        /// </summary>
        private void StartRewardEffect()
        {
            bool canPlaySe = false;
            foreach (RewardIcon iconObject in ConditionLine.Icons)
            {
                if (iconObject.IconObject.activeInHierarchy)
                {
                    iconObject.StartEffect();
                    canPlaySe = true;
                }
            }
            foreach (RewardIcon iconObject in WinningLine.Icons)
            {
                if (iconObject.IconObject.activeInHierarchy)
                {
                    iconObject.StartEffect();
                    canPlaySe = true;
                }
            }
            
            if (canPlaySe && SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(138);
            }
        }
    }
}
