/*
 * Shows a confirmation caption for spending skill key stones on a skill type change. It picks a
 * use caption or a buy caption by whether the owned count reaches
 * ExciteMatchSceneWorker.UseSkillKeyStone. SetSkillKeyCaption rebinds the chosen caption's OK
 * button on each call. The use path posts DecideSkillKeyStone with the stored type. The buy path
 * opens the stone shop and, after a successful purchase, calls SetSkillKeyCaption again with the
 * updated count.
 */
namespace Zentenix
{
    using UnityEngine;
    using System.Collections.Generic;

    public class OrderMatchSkillKeyCaption : UIElement
    {
        [System.Serializable]
        public class ConfirmUseStone
        {
            public GameObject CaptionObject;

            public UILabel UseStoneCaptionLabel;
            public UILabel ChangeSkillTypeLabel;
            public UILabel StoneCountLabel;

            public UIButton OkButton;
            public UIButton CancelButton;

            /// <summary>
            /// The first label shows the required count from UseSkillKeyStone, and StoneCountLabel
            /// shows the owned count passed in as stone.
            /// </summary>
            public void SetCaption(int stone, string type)
            {
                var stoneCount = ExciteMatchSceneWorker.UseSkillKeyStone.ToString();
                UseStoneCaptionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TICKET_SKILL_CHANGE_BALL_CONFIRM, new Dictionary<TextWildCard, string>() { { TextWildCard.SkillMenuStoneNum, stoneCount } });
                ChangeSkillTypeLabel.text = type;
                StoneCountLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_BP_TICKET_NUM_WC, new Dictionary<TextWildCard, string>() { { TextWildCard.NormalBpNum, stone.ToString() } });
            }
        }

        public ConfirmUseStone UseStoneCaption;
        public ConfirmUseStone BuyStoneCaption;

        /// <summary>
        /// Read by the use caption's OK handler when it is clicked, so it holds the type from the
        /// latest SetSkillKeyCaption call.
        /// </summary>
        private int currentType;

        // Use this for initialization
        void Start()
        {
            // Both captions are switched on and then off, which leaves both hidden until
            // SetSkillKeyCaption shows one.
            NGUITools.SetActive(BuyStoneCaption.CaptionObject, true);
            NGUITools.SetActive(UseStoneCaption.CaptionObject, true);
            AllowInput = true;
            NGUITools.SetActive(BuyStoneCaption.CaptionObject, false);
            NGUITools.SetActive(UseStoneCaption.CaptionObject, false);

            // Cancel only plays a sound here; no cue is posted.
            EventDelegate.Add(UseStoneCaption.CancelButton.onClick, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play(1);
                }
            });

            EventDelegate.Add(BuyStoneCaption.CancelButton.onClick, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play(1);
                }
            });
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// スキルキーストーンの所持数によって表示の出し分け
        /// </summary>
        public void SetSkillKeyCaption(int stoneCount, string type, int typeId)
        {
            currentType = typeId;
            // OK handlers are cleared first, so each call leaves only the handler of the caption
            // it shows.
            UseStoneCaption.OkButton.onClick.Clear();
            BuyStoneCaption.OkButton.onClick.Clear();

            // If UseSkillKeyStone were 3, an owned count of 3 would show the use caption and 2 the
            // buy caption.
            if (stoneCount >= ExciteMatchSceneWorker.UseSkillKeyStone)
            {
                NGUITools.SetActive(BuyStoneCaption.CaptionObject, false);
                NGUITools.SetActive(UseStoneCaption.CaptionObject, true);
                UseStoneCaption.SetCaption(stoneCount, type);

                EventDelegate.Add(UseStoneCaption.OkButton.onClick, () =>
                {
                    if (SeHandler.Instance != null)
                    {
                        SeHandler.Instance.Play(0);
                    }

                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.DecideSkillKeyStone).With(currentType));
                });
            }
            else
            {
                NGUITools.SetActive(BuyStoneCaption.CaptionObject, true);
                NGUITools.SetActive(UseStoneCaption.CaptionObject, false);


                BuyStoneCaption.SetCaption(stoneCount, type);

                EventDelegate.Add(BuyStoneCaption.OkButton.onClick, () =>
                {
                    if (SeHandler.Instance != null)
                    {
                        SeHandler.Instance.Play(0);
                    }

                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.BuyStone));
                    MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((resultOk) =>
                    {
                        // After a successful purchase the caption is rebuilt from
                        // ApplicationModel's pointInfo.vm, so enough stones switch it to the use
                        // caption; with a false result nothing more happens.
                        if (resultOk)
                        {
                            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ReturnBuyStone));
                            SetSkillKeyCaption(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm, type, typeId);
                        }
                    });
                });
            }

            // Input is re-enabled and the caption animation restarted on every call, including the
            // one made after a purchase.
            AllowInput = true;
            gameObject.ResetToBeginningWithPlay(3);

            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(3);
            }
        }
    }
}
