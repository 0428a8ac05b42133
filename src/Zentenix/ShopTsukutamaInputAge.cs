/*
 * Lets the user pick a birth date from three scroll lists, confirm it in a dialog, and send it to
 * the server before closing with the result. The first CoOpen fills the year, month and day lists
 * once; later opens reuse them. Decide plays a sound and starts CoSetDayOfBirth, which reads the
 * centered labels of the three lists, waits on a two-button dialog and then sends a SetBirthday
 * request. On success the panel closes with an Args telling the caller whether the user counts as
 * an adult. The Close button closes with null instead.
 */
using UnityEngine;

namespace Zentenix
{
	public class ShopTsukutamaInputAge : UIElement
	{
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Decide;
			public UIButton Close;
		}

		/// <summary>
		/// Close argument read by the opener's close handler; adult stays false unless the server
		/// reports underAge 2.
		/// </summary>
		public class Args
		{
			public bool adult;

			public Args()
			{
				adult = false;
			}

			public Args(bool adult)
			{
				this.adult = adult;
			}
		}

		public ButtonGroup Buttons;
		[SerializeField]
		private GameObject scrollViewYear;
		[SerializeField]
		private GameObject scrollViewMonth;
		[SerializeField]
		private GameObject scrollViewDay;
		[SerializeField]
		private GameObject listItemYear;
		[SerializeField]
		private GameObject listItemMonth;
		[SerializeField]
		private GameObject listItemDay;
		/// <summary>
		/// Set after the first open so the lists are built only once; reopening keeps the labels
		/// and the last centered choices.
		/// </summary>
		private bool scrollViewInitialized;

		private void Start ()
		{
			EventDelegate.Add(Buttons.Decide.onClick, OnClick);
			EventDelegate.Add(Buttons.Close.onClick, OnClick);
		}
		
		private void Update ()
		{
		}

		public void OnClick ()
		{
			// Both buttons share this handler, so UIButton.current tells which one was pressed.
			if (UIButton.current == Buttons.Decide) {
				SeHandler.Instance.Play(SystemSeID.SU0002);
				StartCoroutine(CoSetDayOfBirth());
			} else if (UIButton.current == Buttons.Close) {
				Basic.AllowInput = false;
				SeHandler.Instance.Play(SystemSeID.SU0003);
				// Closing with null rather than an Args is how ShopTsukutamaListItem learns the
				// input was abandoned, and it then cancels its purchase.
				Close (null);
			}
		}
		
		protected override System.Collections.IEnumerator CoOpen (object o)
		{
			if( !scrollViewInitialized ) {
				InitializeScrollView();
				scrollViewInitialized = true;
			}
			
			yield return StartCoroutine(base.CoOpen (o));
		}

		private void InitializeScrollView ()
		{
			// Children are added in order, so the year list runs from 1900 at index 0 to 2010 at
			// index 110.
			for (int year = 1900; year <= 2010; year++) {
				GameObject ojbInstance = NGUITools.AddChild (scrollViewYear, listItemYear);
				UILabel label = ojbInstance.GetComponent<UILabel> ();
				label.text = year.ToString ();
			}
			
			for (int month = 1; month <= 12; month++) {
				GameObject ojbInstance = NGUITools.AddChild (scrollViewMonth, listItemMonth);
				UILabel label = ojbInstance.GetComponent<UILabel> ();
				label.text = month.ToString ();
			}
			
			for (int day = 1; day <= 31; day++) {
				GameObject ojbInstance = NGUITools.AddChild (scrollViewDay, listItemDay);
				UILabel label = ojbInstance.GetComponent<UILabel> ();
				label.text = day.ToString ();
			}

			// Reset position
			scrollViewYear.GetComponent<UIScrollView>().ResetPosition();
			// The grid is laid out again after the new children are added and before centering, so
			// CenterOn works on their positions in the grid.
			scrollViewYear.GetComponent<UIGrid>().Reposition();
			// Index 80 is the 81st year added, 1980, provided the year list holds only the added
			// items.
			scrollViewYear.GetComponent<UIScrollView>().centerOnChild.CenterOn(scrollViewYear.transform.GetChild(80));
			
			// Reset position
			scrollViewMonth.GetComponent<UIScrollView>().ResetPosition();
			scrollViewMonth.GetComponent<UIGrid>().Reposition();
			scrollViewMonth.GetComponent<UIScrollView>().centerOnChild.CenterOn(scrollViewMonth.transform.GetChild(0));
			
			// Reset position
			scrollViewDay.GetComponent<UIScrollView>().ResetPosition();
			scrollViewDay.GetComponent<UIGrid>().Reposition();
			scrollViewDay.GetComponent<UIScrollView>().centerOnChild.CenterOn(scrollViewDay.transform.GetChild(0));
		}

		private System.Collections.IEnumerator CoSetDayOfBirth()
		{
			// The dialog callback writes these captured locals and the loop below polls them once
			// per frame.
			var isBusy = true;
			var isCancel = false;
			var title = GetText(TextId.COMM_CONFIRM);
			var dayOfBirth = GetStringDayOfBirth();
			var message = GetText(
				TextId.TUKUBALL_INPUT_BIRTHDAY_CONFIRMATION, 
				new System.Collections.Generic.Dictionary<TextWildCard, string>
				{
					{ TextWildCard.DayOfBirth, dayOfBirth },
					{ TextWildCard.ChangeMaxCount, IAPHelper.possibleMaxCharge.ToString() },
				});
			var buttonLeftStr = GetText(TextId.COMM_OK);
			var buttonRightStr = GetText(TextId.COMM_CANCEL);
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
				title, 
				message, 
				buttonLeftStr, 
				buttonRightStr, 
				(SystemDialogManager.Button button) => {
					if (button == SystemDialogManager.Button.Left) {
						isBusy = false;
						isCancel = false;
					} else if (button == SystemDialogManager.Button.Right) {
						isBusy = false;
						isCancel = true;
					}
				}
			);

			// A button other than Left or Right leaves isBusy true, so the loop keeps waiting.
			while (isBusy) {
				yield return null;
			}

			if (isCancel) {
				yield break;
			}

			var service = new Zentenix.ProtocolService.SetBirthday();
			// If reading the lists fails, the request carries 0.
			service.request.birthday = GetIntegerDayOfBirth();
			service.onReceiveResponse += (s) => {
				var response = s.responseObject as Zentenix.ProtocolService.SetBirthday.Response;
				if (response.status == 0) {
					// An underAge value of 2 matches OverAge in ShopTsukutamaListItem, so only
					// that value marks the user as an adult.
					Close(new Args(response.underAge == 2));
				} else {
					// On an error status the panel stays open and the user can pick again.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, null);
				}
			};

			yield return ProtocolManager.Request(service);
		}

		private int GetIntegerDayOfBirth()
		{
			// A missing component, no centered object or a non-numeric label throws and lands in
			// the catch, so 0 is returned.
			try {
				var year = scrollViewYear.GetComponent<UIScrollView>().centerOnChild.centeredObject.GetComponent<UILabel>().text;
				var month = scrollViewMonth.GetComponent<UIScrollView>().centerOnChild.centeredObject.GetComponent<UILabel>().text;
				var day = scrollViewDay.GetComponent<UIScrollView>().centerOnChild.centeredObject.GetComponent<UILabel>().text;
				var intYear = int.Parse(year);
				var intMonth = int.Parse(month);
				var intDay = int.Parse(day);
				// Month and day are padded to two digits, so 1985, 3 and 7 become "19850307" and
				// then the integer 19850307.
				var result = string.Format("{0}{1:D2}{2:D2}", intYear, intMonth, intDay);
				return int.Parse(result);
			} catch (System.Exception) {
			}
			return 0;
		}

		private string GetStringDayOfBirth()
		{
			// Labels are joined without padding, for example "1985/3/7"; any failure gives an
			// empty string.
			try {
				var year = scrollViewYear.GetComponent<UIScrollView>().centerOnChild.centeredObject.GetComponent<UILabel>().text;
				var month = scrollViewMonth.GetComponent<UIScrollView>().centerOnChild.centeredObject.GetComponent<UILabel>().text;
				var day = scrollViewDay.GetComponent<UIScrollView>().centerOnChild.centeredObject.GetComponent<UILabel>().text;
				return string.Format("{0}/{1}/{2}", year, month, day);
			} catch (System.Exception) {
			}
			return string.Empty;
		}
	}
}
