/*
 * Shows a guild's GvG result history in a scrolling list. Open takes a guild id and sends a
 * GetGvgResult request. The response handler stores the reply in a field and, on success, calls
 * Setup. Setup reads that stored reply, fills one list cell per result, and only then calls the
 * parameterless Open. A failed status shows an error dialog that closes the window when dismissed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class OwnerGuildGvGResultWindow : AppUIWindow
	{
        private AppUIButton m_closeButton = null;

        private AppUIScrollViewController m_resultListScrollView = null;

		/// <summary>
		/// Holds the latest reply so that Setup, which takes no parameters, can read its results.
		/// </summary>
		private Zentenix.ProtocolService.GetGvgResult.Response m_getGvgResultResponse = null;

        public OwnerGuildGvGResultWindow(AppUIControl parent, GameObject go)
            : base(parent, go, Type.None)
		{
			InitializeUI();
		}

		public override void Dispose()
		{
			// The scroll view is disposed and cleared before base.Dispose, so a second Dispose
			// call skips it.
			if (m_resultListScrollView != null)
			{
				m_resultListScrollView.Dispose();
				m_resultListScrollView = null;
			}
			
			base.Dispose();
		}
		
		public void InitializeUI()
		{
			m_closeButton = GetButton("Panel_GvG_Result/Button_Close");
			// If the close button is missing from the prefab, the window can still close through
			// the error dialog path.
			if(m_closeButton != null)
			{
				m_closeButton.onClick += OnClickClose;
			}
			
			GameObject scrollViewBase = GetGameObjectFromPath("Panel_GvG_Result/Scroll View");
			m_resultListScrollView = new AppUIScrollViewController(scrollViewBase);
		}

        public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

        public override void Open(object args)
		{
			GetGvgResult tGetGvgResult = new GetGvgResult();
			// args must be a boxed long, because unboxing a boxed int or any other type throws
			// InvalidCastException.
			tGetGvgResult.request.guildId = (long)args;
			tGetGvgResult.onReceiveResponse += OnReceiveGetGvgResult;
			ProtocolManager.Request(tGetGvgResult);
		}

		private void OnReceiveGetGvgResult(ProtocolServiceBase res)
		{
			// A null reply or a reply of another type ends handling here, with no dialog and no
			// Close.
			m_getGvgResultResponse = res.responseObject as GetGvgResult.Response;

			if(m_getGvgResultResponse == null)
			{
				return;
			}

			if(m_getGvgResultResponse.status == (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS)
			{
				Setup();
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)m_getGvgResultResponse.status, (_) =>{
					Close();
				});
			}
		}

		private void Setup()
		{
			// Setup needs the parent scene to supply the cell prefab, so under any other scene
			// type nothing is filled and the window is not opened.
			OwnerGuildSceneManager tParentSceneManager = ParentScene as OwnerGuildSceneManager;
			if(tParentSceneManager == null)
			{
				return;
			}

			GameObject listCellObject = tParentSceneManager.GetPrefabFromName("gvgresultlist");
			if(listCellObject == null)
			{
				return;
			}
			// Existing cells are removed first, so a repeated response rebuilds the list instead
			// of adding to it.
			m_resultListScrollView.RemoveAll ();

			foreach(GvgResultInfo rInfo in m_getGvgResultResponse.results)
			{
				GameObject resultCell = m_resultListScrollView.AddItem(listCellObject,false);
				
                // A cell that could not be created is skipped, and the other results are still
                // shown.
                if (resultCell == null)
                {
                    continue;
                }

				{
						GameObject nameLabelObject = resultCell.FindChildPath("Label_Term");
					
						if (nameLabelObject != null)
						{
							
							UILabel tLabel = nameLabelObject.GetComponent<UILabel>();
							
							if(tLabel != null)
							{
								// DateTime.Parse uses the current culture and throws
								// FormatException on a string it cannot read, which stops the
								// whole Setup.
								DateTime tStart = DateTime.Parse(rInfo.startAt);
								DateTime tEnd   = DateTime.Parse(rInfo.endAt);

								// In the "yyyy/MM/dd" format, each '/' is replaced by the current
								// culture's date separator.
								var args = new Dictionary<TextWildCard, string>() {
									{ TextWildCard.EventTime, tStart.ToString("yyyy/MM/dd") },
									{ TextWildCard.EndTime, 	tEnd.ToString("yyyy/MM/dd")},
								};

								tLabel.text = GetText(TextId.EVENT_GVG_GUILD_EVENT_TERM, args);
							}
							
							// On each label whose text is written here, the UILocalizeCustom
							// component is turned off.
							UILocalizeCustom tLocalizeLabel = nameLabelObject.GetComponent<UILocalizeCustom>();
							if(tLocalizeLabel != null)
							{
								tLocalizeLabel.enabled = false;
							}
						}
					}
					{
						GameObject nameLabelObject = resultCell.FindChildPath("Label_Ranikng");
					
						if (nameLabelObject != null)
						{
							
							UILabel tLabel = nameLabelObject.GetComponent<UILabel>();
							
							if(tLabel != null)
							{
                                tLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(rInfo.rank);
							}
							
							UILocalizeCustom tLocalizeLabel = nameLabelObject.GetComponent<UILocalizeCustom>();
							if(tLocalizeLabel != null)
							{
								tLocalizeLabel.enabled = false;
							}
						}
                    }
					{
						GameObject nameLabelObject = resultCell.FindChildPath("Label_Defeat");
					
						if (nameLabelObject != null)
						{
							
							UILabel tLabel = nameLabelObject.GetComponent<UILabel>();
							
							if(tLabel != null)
							{
								tLabel.text = rInfo.winNum.ToString();
							}
							
							UILocalizeCustom tLocalizeLabel = nameLabelObject.GetComponent<UILocalizeCustom>();
							if(tLocalizeLabel != null)
							{
								tLocalizeLabel.enabled = false;
							}
						}
                    }

					{
						GameObject nameLabelObject = resultCell.FindChildPath("Label_Pt");
					
						if (nameLabelObject != null)
						{
							
							UILabel tLabel = nameLabelObject.GetComponent<UILabel>();
							
							if(tLabel != null)
							{
								// For example, a gp of 1500 fills the GpValue wildcard with
								// "1500".
								var args = new Dictionary<TextWildCard, string>() {
									{ TextWildCard.GpValue, rInfo.gp.ToString() },
								};
								tLabel.text = GetText(TextId.EVENT_GVG_GUILD_EVENT_RESULT_POINT, args);
							}
							
							UILocalizeCustom tLocalizeLabel = nameLabelObject.GetComponent<UILocalizeCustom>();
							if(tLocalizeLabel != null)
							{
								tLocalizeLabel.enabled = false;
							}
						}
					}
			}

			// The list is opened first, and then the window itself, only after every cell is
			// filled.
			m_resultListScrollView.Open(true);
			Open();
		}

		private void OnClickClose(object sender, object args)
		{
			Close();
		}
	}
}
