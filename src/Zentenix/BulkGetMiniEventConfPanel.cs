/*
 * Shows the YP and MP amounts returned by a bulk facility-event check. Start looks up the result
 * label and the close button by child name, registers the close handler, subscribes to the
 * HomeTown stream and appends open and close tweens that target this object. When
 * FinishRequestBulkCheckFacilityEvent arrives, SetUp writes both amounts into the label and opens
 * the panel. The close button closes the panel and posts ChangeEnableZoom carrying true.
 */
namespace Zentenix
{
	public class BulkGetMiniEventConfPanel : UIElement, ICueReceiver<HomeTownCue>
	{
        public UILabel resultLabel;
        public UIButtonCustom closeButton;

        Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;
        Cue.CallBackTable<HomeTownCue> callBackTableHT;

        readonly string LABEL_CAPTION2_NAME = "Label_Caption_2";
        readonly string BUTTON_CLOSE_NAME = "Button_Close";

        // Use this for initialization
        private void Start()
		{
            // These name lookups replace any references assigned in the inspector.
            resultLabel = UnityExtention.FindChild<UILabel>(this.gameObject, LABEL_CAPTION2_NAME, true);
            closeButton = UnityExtention.FindChild<UIButtonCustom>(this.gameObject, BUTTON_CLOSE_NAME, true);

            EventDelegate.Add( closeButton.onClick, OnClick );
            AddCueReceiver( Cue.Stream.HomeTown, this );
            {
                var open = new Tween();
                open.Direction = AnimationOrTween.Direction.Forward;
                open.IncludeChildren = true;
                open.Group = 3;
                open.TargetIfExternal = gameObject;
                Basic.OpenTweens.Add( open );
            }
            {
                var close = new Tween();
                close.Direction = AnimationOrTween.Direction.Forward;
                close.IncludeChildren = true;
                close.Group = 4;
                close.TargetIfExternal = gameObject;
                Basic.CloseTweens.Add( close );
            }
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveCueReceiver(this);
        }
        // Update is called once per frame
        private void Update()
		{

		}


		void OnClick()
		{
			if (UIButton.current == closeButton)
			{
				SeHandler.Play(SystemSeID.Cancel);
				Close(null);
				// Posted after Close, so the zoom cue goes out as the panel is dismissed.
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeEnableZoom).With(true));
			}
		}
		private void UIECloseFinished()
		{
		}
		private void UIEOpenFinished()
		{
            
		}

        public void OnReceivedCue(HomeTownCue cue)
        {
            if (callBackTableHT == null)
            {
                callBackTableHT = new Cue.CallBackTable<HomeTownCue>
                {
                    {HomeTownCue.Id.FinishRequestBulkCheckFacilityEvent, x=>{
                        // The cue parameter is cast directly, so it must be a
                        // BulkCheckFacilityEvent.Response or the cast throws.
                        SetUp((Zentenix.ProtocolService.BulkCheckFacilityEvent.Response)x.parameter);
                    } },
                };
            }
            callBackTableHT.Execute(cue);
        }

        void SetUp(Zentenix.ProtocolService.BulkCheckFacilityEvent.Response res)
        {
            string getYp = res.getYp.ToString();
            string getMp = res.getMp.ToString();

            // The two numbers fill the YP and MP wildcards of the text entry; for example, getYp
            // 120 and getMp 5 put "120" and "5" into them.
            resultLabel.text = GetText(Zentenix.TextId.HOMETOWN_BULK_GET_YP_MP, new System.Collections.Generic.Dictionary<Zentenix.TextWildCard, string> { { Zentenix.TextWildCard.YP, getYp }, { Zentenix.TextWildCard.MP, getMp } });

            Open();
        }
    }
}
