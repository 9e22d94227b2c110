/*
 * Maintains the reading-review setups kept per water meter type. The page pairs a tree of meter
 * types with an information pane that is swapped in and out of the "uccInformation" slot. One
 * setup component and one ServiceRequest holder live in CompList under fixed keys, and every
 * handler reads and writes them there. The "Action" state value ("Create" or "Modify") decides
 * what Save does, and the holder carries the chosen reread request type until Save copies it onto
 * the setup. Context menus, lookups and popups call back into public handlers, which reload the
 * setup, redraw the tree and swap the pane.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.ServerApplication;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.CRM;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// Applet behind the reading-review setup page. The context menus built in AddContextMenu name
	/// their handlers by method-name strings, so those public handlers must keep their names.
	/// </summary>
	public class ManageWMTRReadingReviewSetupApplet : VisualApplet
	{
		/// <summary>
		/// CompList key for the single setup component that every handler edits, saves, deletes or
		/// reloads.
		/// </summary>
		public const string m_READING_REVIEW_SETUP				= "ReadingReviewSetup";
		/// <summary>
		/// Declared key for the setup collection. RenderMeterTypeNodes creates a fresh collection
		/// with NewComponent each time and does not store it in CompList.
		/// </summary>
		public const string m_READING_REVIEW_SETUPS				= "ReadingReviewSetupCollection";

		/// <summary>
		/// Monikers passed to NewComponent to create the setup component and the setup collection.
		/// </summary>
		private const string m_READING_REVIEW_SETUPMoniker		= "Welririx.MeterManagement.Water.ReadingReviewSetup";
		private const string m_READING_REVIEW_SETUPSMoniker		= "Welririx.MeterManagement.Water.ReadingReviewSetupCollection";

		/// <summary>
		/// File names appended to PagePath: the page itself, the information pane, the blank pane
		/// that fills the same slot, and the comments control.
		/// </summary>
		private const string m_WATER_READING_REVIEW_SETUPPage	    = "ManageWMTRReadingReviewSetup.aspx";
		private const string m_WATER_READING_REVIEW_SETUP_INFOPage	= "ManageWMTRReadingReviewInformation.ascx";
		private const string m_WATER_READING_REVIEW_SETUP_BLANKPage	= "ManageWMTRReadingReviewBlank.ascx";
		private const string m_WATER_READING_REVIEW_SETUP_COMMENTSPage = "ManageWMTRReadingReviewComments.ascx";

		/// <summary>
		/// Moniker of the child applet that OnRequestTypePopup opens to look up a request type.
		/// </summary>
		private const string m_REQUESTTYPELookApplet			= "Welririx.CRM.RequestTypeLookupApplet";

		/// <summary>
		/// Id of the tree's root node. OnClickSetupNode compares the acted-on node id to it, and
		/// AddContextMenu gives any id that starts with it the root menu.
		/// </summary>
		private const string m_NODE_TYPE_ROOT					= "Root";
		/// <summary>
		/// State key under which the information pane's client-id prefix is saved, so
		/// OnClickComments can build the id of the comments control inside that pane.
		/// </summary>
		private const string m_SVUCCDecoratorId					= "DecoratorName";
		private const string m_ServiceRequest					= "ServiceRequest";
		private const string m_ADDVIEWCOMMENTSLabel				= "lblAddViewComments";
		private const string m_METERTYPEEditBox					= "ebMeterType";
		private const string m_COMMENTSUserControl				= "uccComments";
		/// <summary>
		/// Full view path that InitView passes to SetViewPage.
		/// </summary>
		protected override string PageUrl
		{
			get { return (PagePath + "/" + m_WATER_READING_REVIEW_SETUPPage); }
		}

		/// <summary>
		/// Id of the "[default]" tree node. RenderMeterTypeNodes sets it from a setup whose meter
		/// type is blank and whose key is above 1. Being an instance field, it keeps its last value
		/// across renders.
		/// </summary>
		private string m_DefaultSetupKey						= NullDefault.StringDefault;

        /// <summary>
        /// Result codes raised by this applet itself, and the setup component's duplicate meter type
        /// code with the id of its local string, which the clone applet reads too.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long FAILOperation = 1L;
            public const long NOTFOUNDControl = 3L;
            public static long ComponentIsNull = 0;
            public static long TreeStateIsNull = 2;
            /// <summary>
            /// Taken from the setup component's own codes, so OnClickSetupSave can test Result.Code
            /// from a failed create directly against it.
            /// </summary>
            public const long SetupForMeterTypeAlreadyExists = ReadingReviewSetup.ResultCodes.SetupForMeterTypeAlreadyExists;
            public const string MeterTypeDuplicate_Str = "ERRORMetertypeDuplicate";
        }

		public ManageWMTRReadingReviewSetupApplet()
			: base()
		{}

		#region VisualApplet
		//**************************************************
		// Function: SetDefaultValues()
		//
		// Description: 
		//	 This function is called when:
		//		1> A new applet object is created (through a call of 
		//		   Page.CallChildWindow()).
		//		2> A new state is created through Applet.NewState() by a 
		//		   call such as Page.OpenApplet().
		//
		// Return: Result
		//**************************************************

		protected override Result SetDefaultValues()
		{
			Result l_reTemp		= Result.Success;

			// Page validation mode is None here. OnClickSetupSave calls ValidatePageControls
			// itself before it saves.
			PageValidationMode	= PageValidationMode.None;

			l_reTemp			= l_reTemp + base.SetDefaultValues();

			if (l_reTemp.IsSuccess)
			{
				// instantiate ReadingReviewSetup
				IReadingReviewSetup l_RRSetup = (IReadingReviewSetup)NewComponent(m_READING_REVIEW_SETUPMoniker, CurrentUser);
				if (l_RRSetup != null)
					CompList.Add(l_RRSetup, m_READING_REVIEW_SETUP);

				// instantiate ServiceRequest
				IServiceRequest l_objServiceRequest = (IServiceRequest)NewComponent("Welririx.CRM.ServiceRequest", CurrentUser);
				if (l_objServiceRequest != null)
					CompList.Add(l_objServiceRequest, m_ServiceRequest);
			}
			return l_reTemp;
		}

		/// <summary>
		/// Clears the three state values this applet writes, besides the base settings.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue("Action");
			ClearStateValue("NodeID");
			ClearStateValue(m_SVUCCDecoratorId);
		}

		//**************************************************
		// Function: InitView()
		//
		// Description:
		//	 Creates objects that need to be created before method LoadLocalStrings 
		//   is called. After InitView is called, the applet is in the State and Life 
		//	 Cycle and therefore the Page is available.
		//
		// Return: Result
		//**************************************************
		public override Result InitView()
		{
			Result l_reTemp		= Result.Success;

			// SetViewPage runs only for users with view access. Without it the method still
			// returns Success, but no view page is set.
			if (CurrentUser.HasAccess((int) Welririx.MeterManagement.Water.Constants.Functions.View_ReadingReviewSetup ))
			{
				l_reTemp			= l_reTemp + SetViewPage(PageUrl);
			}

			return l_reTemp;
		}

		//**************************************************
		// Function: InitialLoad()
		//
		// Description:
		//	 Performs initialization necessary to render the view to the browser.
		//   m_COMP_LIST class level variable.
		//
		// Return: Result
		//**************************************************
		protected override Result InitialLoad()
		{
			// Steps run in order and only while the result is still a success: base load, tab
			// title, then CheckDefaultSetup on the setup component. A missing component adds a
			// ComponentIsNull error, which stops the later steps.
			Result l_reTemp		= Result.Success;

			l_reTemp			= l_reTemp + base.InitialLoad();
			if (l_reTemp.IsSuccess)
			{
				l_reTemp		= l_reTemp + SetViewTabTitle("Reading Review Setup");
			}

			if (l_reTemp.IsSuccess)
			{
				IReadingReviewSetup		l_objRRSetup = CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
				if (l_objRRSetup != null)
				{
					l_reTemp	= l_reTemp + l_objRRSetup.CheckDefaultSetup();
				}
				else
				{
					l_reTemp	= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in Initial Load.");
				}
			}

			if (l_reTemp.IsSuccess)
			{
				// Save starts disabled until a node is clicked or Create Setup is chosen. It is
				// hidden outright when the user has neither Modify nor Create access. The tree and
				// the root's context menu are drawn afterwards.
				l_reTemp							= l_reTemp + Page.AddCommand(new CmdSetInternalButtonDisabled("navSetupBar", "btnSave", true));
				if ((!CurrentUser.HasAccess((int) Welririx.MeterManagement.Water.Constants.Functions.Modify_ReadingReviewSetup )) && (!CurrentUser.HasAccess((int) Welririx.MeterManagement.Water.Constants.Functions.Create_ReadingReviewSetup )))
				{
					l_reTemp						= l_reTemp + Page.AddCommand(new CmdSetInternalButtonVisible("navSetupBar", "btnSave", false));
				}

				l_reTemp							= l_reTemp + RenderMeterTypeNodes();

				if (l_reTemp.IsSuccess)
				{
					// add tree node context menu commands
					l_reTemp						= l_reTemp + AddContextMenu(m_NODE_TYPE_ROOT, NullDefault.StringDefault);
				}
			}

			return l_reTemp;
		}

		//**************************************************
		// Function: InitialLoad()
		//
		// Description:
		//	 Performs initialization necessary to render the view to the browser.
		//   m_COMP_LIST class level variable.
		//
		// Return: Result
		//**************************************************
		protected override Result InitialLoad(string p_ControlId)
		{
			// Called as each user control loads, with that control's id. It runs only when the
			// setup component exists. With a null control id, only the tree selection is restored.
			Result l_reTemp		= Result.Success;

			IReadingReviewSetup l_objRRSetup = CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
			if (l_objRRSetup != null)
			{
				if (p_ControlId != null)
				{
					// Taken together, the two branches disable the pane whenever the user lacks
					// Modify access, whether or not they have Create.
					if ((p_ControlId.Equals("uccInformation")) && 
						(!CurrentUser.HasAccess((int) Welririx.MeterManagement.Water.Constants.Functions.Modify_ReadingReviewSetup )) && 
						(!CurrentUser.HasAccess((int) Welririx.MeterManagement.Water.Constants.Functions.Create_ReadingReviewSetup ))				)
					{
						l_reTemp = l_reTemp + DisableSetupPane();
					}
					else if ((p_ControlId.Equals("uccInformation")) && 
						(CurrentUser.HasAccess((int) Welririx.MeterManagement.Water.Constants.Functions.Create_ReadingReviewSetup )) && 
						(!CurrentUser.HasAccess((int) Welririx.MeterManagement.Water.Constants.Functions.Modify_ReadingReviewSetup ))				)
					{
						l_reTemp = l_reTemp + DisableSetupPane();
					}
					// The prefix before "ebMeterType" in the information pane's client id is saved
					// to state. OnClickComments later joins that prefix with "uccComments".
					if (p_ControlId.Equals("uccInformation"))
					{
						string	l_sDecoratorName;
						l_reTemp = l_reTemp +GetDecoratorAppenderName(m_METERTYPEEditBox, out l_sDecoratorName);
						SaveStateValue(m_SVUCCDecoratorId, l_sDecoratorName);
					}
					// Fills the process drop-downs for any non-null control id, not only the
					// information pane.
					l_reTemp = l_reTemp + GetProcessList() ;
				}
				if (l_reTemp.IsSuccess)
				{
					// Retain the Selected Meter Type from state
					TreeSelectionState		l_trSelectionState	= new TreeSelectionState();
					if (GetStateValue("Action") != null)
					{
						if (Converter.CastToString(GetStateValue("Action")) != "Create")
						{
							l_trSelectionState.SelectedNodeIds.Add(Converter.CastToString(l_objRRSetup.ReadingReviewSUKey));
						}
						else if (Converter.CastToString(GetStateValue("Action")) == "Modify")
						{
							l_trSelectionState.SelectedNodeIds.Add(Converter.CastToString(l_objRRSetup.ReadingReviewSUKey));
						}
					}
					l_reTemp = l_reTemp + SetControlValue(GetDecoratedName("trWaterMeterTypes"), l_trSelectionState);
				}

			}

			return l_reTemp;
		}

		/// <summary>
		/// Toggles the comments control between the comments page and the blank page. The text of
		/// the "lblAddViewComments" label serves as the toggle state. The target control id is the
		/// saved decorator prefix plus "uccComments"; for example, a prefix "uccInformation_" gives
		/// "uccInformation_uccComments".
		/// </summary>
		public Result OnClickComments()
		{
			Result l_reTemp = Result.Success;
			object l_objLabelValue	= GetControlValueContaining(m_ADDVIEWCOMMENTSLabel);
			string l_sLabel		= NullDefault.StringDefault;
			if (l_objLabelValue != null)
				l_sLabel	= Converter.CastToString(l_objLabelValue);
			object l_objDecoratorValue					= GetStateValue(m_SVUCCDecoratorId);
			string l_sDecoratorID				= NullDefault.StringDefault;
			if (l_objDecoratorValue != null)
				l_sDecoratorID	= Converter.CastToString(l_objDecoratorValue);


			// Only the exact text "Hide Comments" hides the comments. Any other label text,
			// including a missing label, shows them.
			if (l_sLabel.Equals("Hide Comments")) //then clear the user control and switch the label back
			{

				object l_objActionValue				= GetStateValue("Action");
				string l_sAction				= NullDefault.StringDefault;
				if (l_objActionValue != null)
					l_sAction					= Converter.CastToString(l_objActionValue);
				if (l_sAction.Equals("Create"))
				{
					// When hiding, the label goes back to "Add Comments" while creating, and to
					// "Update Comments" in every other case, including when no Action is set.
					l_reTemp	= l_reTemp + SetControlValueContaining(m_ADDVIEWCOMMENTSLabel, "Add Comments");
				}
				else
				{
					l_reTemp	= l_reTemp + SetControlValueContaining(m_ADDVIEWCOMMENTSLabel, "Update Comments");
				}
				l_reTemp	= l_reTemp + SwapView( l_sDecoratorID + m_COMMENTSUserControl, PagePath + "/" + m_WATER_READING_REVIEW_SETUP_BLANKPage);
			}
			else
			{
				l_reTemp	= l_reTemp + SetControlValueContaining(m_ADDVIEWCOMMENTSLabel, "Hide Comments");
				//note that we pass in the actual decorator id here.  This instructs the class pass in the right params when Comments page is loaded.
				l_reTemp	= l_reTemp + SwapView( l_sDecoratorID + m_COMMENTSUserControl, PagePath + "/" + m_WATER_READING_REVIEW_SETUP_COMMENTSPage);
			}

			return l_reTemp;
		}

		/// <summary>
		/// Handles a click on a tree node. The root blanks the pane and disables Save. Any other
		/// node id is a setup key, because RenderMeterTypeNodes uses ReadingReviewSUKey as the node
		/// id. The key is cast to int, Save is enabled, and that setup is shown.
		/// </summary>
		public Result OnClickSetupNode()
		{
			Result l_reTemp							= Result.Success;
			TreeSelectionState	l_objTreeState	= GetControlValue("trWaterMeterTypes") as TreeSelectionState;
			if (l_objTreeState != null)
			{
				if (l_objTreeState.ActionNodeId == m_NODE_TYPE_ROOT)
				{
					l_reTemp	= l_reTemp + Page.AddCommand(new CmdSetInternalButtonDisabled("navSetupBar", "btnSave", true));
					l_reTemp	= l_reTemp + SwapBlankMeterTypePane();
				}
				else
				{
					l_reTemp	= l_reTemp + Page.AddCommand(new CmdSetInternalButtonDisabled("navSetupBar", "btnSave", false));

					int l_iSetupKey		= Converter.CastToInt(l_objTreeState.ActionNodeId);
					l_reTemp			= l_reTemp + RenderMeterTypePane(l_iSetupKey);
				}
			}
			else
			{
				l_reTemp		= l_reTemp + new Result(this, ResultCodesApplet.TreeStateIsNull, ResultSeverity.Error, "NULL WaterMeterTypes Tree State in " + "OnClickSetupNode().");
			}
			return l_reTemp;
		}

		/// <summary>
		/// Save runs in this order: usage thresholds, page controls, request type and formula copy,
		/// the REREAD requirement check, then create or modify according to Action. If threshold
		/// validation fails, its code is turned into an inline message for one field.
		/// </summary>
		public Result OnClickSetupSave()
		{
			Result l_reTemp						= Result.Success;

			IReadingReviewSetup l_objRRSetup	= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
			if (l_objRRSetup != null)
			{
				l_reTemp						= l_reTemp + l_objRRSetup.ValidateUsageExceptionLevels();

				if (l_reTemp.IsSuccess)
				{
					// validate page controls
					if (ValidatePageControls())
					{
						// Must run before ValidateRequestType, because that check reads the
						// request type which this call copies from the ServiceRequest holder onto
						// the setup.
						l_reTemp		= l_reTemp + SetRequestTypeAndFormula(l_objRRSetup);

						if	(l_reTemp.IsSuccess)
						{
							bool l_bIsRequestType;
							bool l_bIsCancelResolution;
							ValidateRequestType(l_objRRSetup, out l_bIsRequestType, out l_bIsCancelResolution);
							if ( (l_bIsRequestType && l_bIsCancelResolution))
							{
								string l_strAction			= Converter.CastToString(GetStateValue("Action"));

								if (l_strAction == "Create")
								{
									// CreateMeterType validates the meter type and then creates
									// the record. On success Action becomes "Modify", so the next
									// Save modifies. The tree is redrawn and the pane is reloaded
									// with the key the setup component now holds.
									l_reTemp				= l_reTemp + CreateMeterType();
									// display error message inline
									if (l_reTemp.IsSuccess)
									{
										if (ValidatePageControls())
										{
											SaveStateValue("Action", "Modify");
											l_reTemp		= l_reTemp + RenderMeterTypeNodes();
											l_reTemp		= l_reTemp + RenderMeterTypePane(l_objRRSetup.ReadingReviewSUKey);
										}
									}
									else if (l_reTemp.Code == ResultCodesApplet.SetupForMeterTypeAlreadyExists)
									{
										string	l_strBadResult	= NullDefault.StringDefault;
										string l_Message		= NullDefault.StringDefault;
										l_strBadResult			= ResultCodesApplet.MeterTypeDuplicate_Str;
										l_reTemp				= l_reTemp + Strings.LoadLocalString(ref l_Message, this, l_strBadResult);
										// the meter type entered goes in front of the message
										string l_strMeterType	= Converter.CastToString(GetControlValueContaining(GetDecoratedName(m_METERTYPEEditBox))).Trim() + " ";
										l_Message				= l_Message.Insert(0, l_strMeterType);
										l_reTemp				= DisplayMessage(l_Message, l_strBadResult, GetDecoratedName(m_METERTYPEEditBox));
									}
									else
										if (l_reTemp.Code == ReadingReviewSetup.ResultCodes.MeterTypeBlank)
										{
											string	l_strBadResult	= NullDefault.StringDefault;
											string l_Message		= NullDefault.StringDefault;
											l_strBadResult			= "ERRORMetertypeBlank";
											l_reTemp				= DisplayMessage(l_Message, l_strBadResult, GetDecoratedName(m_METERTYPEEditBox));
										}
								}
								else if (l_strAction == "Modify")
								{
									// The applet is marked clean only once the modify goes
									// through, so a failed save keeps its unsaved changes.
									l_reTemp				= l_reTemp + ModifyMeterType();

									if (l_reTemp.IsSuccess)
									{
										this.IsClean			= true;
										// Save is disabled again after a successful modify.
										// Clicking a setup node or choosing Create Setup enables
										// it again.
										l_reTemp                =  l_reTemp + Page.AddCommand(new CmdSetInternalButtonDisabled("navSetupBar", "btnSave", true));
									}
								}
							}
							else
							{
								// Both messages can appear together when the request type and the
								// cancel re-read resolution code are both missing.
								if (!l_bIsRequestType)
								{
									l_reTemp				= l_reTemp + Page.AddCommand(new CmdSetValidationMsg(GetDecoratedName("ebRequestType"), "Request Type required."));
								}
								if (!l_bIsCancelResolution)
								{
									l_reTemp				= l_reTemp + Page.AddCommand(new CmdSetValidationMsg(GetDecoratedName("ebCancelRereadResoultion"), "Cancel Re-read Resolution Code required."));
								}
							}

						}
					}
				}
				else
				{
					// Each threshold code is mapped to a local-string id and the field that gets
					// the message. For example, HighNotAboveNormal shows the "ERRORHighUsage" text
					// at "ebHighUsage". The result is replaced by DisplayMessage's result. Codes
					// with no case, or an Action other than Create or Modify, return the original
					// failure unchanged.
					string l_strBadResult       = NullDefault.StringDefault;
					string l_Message            = NullDefault.StringDefault;
                    string l_strAction = Converter.CastToString(GetStateValue("Action"));
					if (l_strAction == "Create")
					{
						switch (l_reTemp.Code)
						{
							case ReadingReviewSetup.ResultCodes.MeterTypeBlank:
								l_strBadResult  = "ERRORMetertypeBlank";
								l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName(m_METERTYPEEditBox));
								break;

							case ReadingReviewSetup.ResultCodes.HighNotAboveNormal:
								l_strBadResult  = "ERRORHighUsage";
								l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebHighUsage"));
								break;

							case ReadingReviewSetup.ResultCodes.HigherNotAboveHigh:
								l_strBadResult  = "ERRORHigherUsage";
								l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebHigherUsage"));
								break;

							case ReadingReviewSetup.ResultCodes.HighestNotAboveHigher:
								l_strBadResult  = "ERRORHighestUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebHighestUsage"));
								break;

							case ReadingReviewSetup.ResultCodes.NegativeLowestUsage:
								l_strBadResult  = "ERRORLowestUsage";
								l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowestUsage"));
								break;

                            // Zero and negative lowest usage both mark "ebLowestUsage", but load
                            // different string ids.
                            case ReadingReviewSetup.ResultCodes.ZeroLowestUsage:
                                l_strBadResult  = "ZEROLowestUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowestUsage"));
                                break;

							case ReadingReviewSetup.ResultCodes.LowerNotAboveLowest:
								l_strBadResult  = "ERRORLowerUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowerUsage"));
								break;

							case ReadingReviewSetup.ResultCodes.LowNotAboveLower:
								l_strBadResult  = "ERRORLowUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowUsage"));
								break;

							// LowNotAboveLower and LowNotBelowNormal both mark "ebLowUsage", with
							// different texts.
							case ReadingReviewSetup.ResultCodes.LowNotBelowNormal:
								l_strBadResult  = "ERRORLowNormalUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowUsage"));
								break;
						}
					}
					else if (l_strAction == "Modify")
					{
						// The Modify switch has no MeterTypeBlank case, so under Modify that code
						// is returned as it came.
						switch (l_reTemp.Code)
						{
							case ReadingReviewSetup.ResultCodes.HighNotAboveNormal:
								l_strBadResult  = "ERRORHighUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebHighUsage"));
								break;

							case ReadingReviewSetup.ResultCodes.HigherNotAboveHigh:
								l_strBadResult  = "ERRORHigherUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebHigherUsage"));
								break;

							case ReadingReviewSetup.ResultCodes.HighestNotAboveHigher:
								l_strBadResult  = "ERRORHighestUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebHighestUsage"));
								break;

							case ReadingReviewSetup.ResultCodes.NegativeLowestUsage:
								l_strBadResult  = "ERRORLowestUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowestUsage"));
								break;

                            case ReadingReviewSetup.ResultCodes.ZeroLowestUsage:
                                l_strBadResult  = "ZEROLowestUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowestUsage"));
                                break;

							case ReadingReviewSetup.ResultCodes.LowerNotAboveLowest:
								l_strBadResult  = "ERRORLowerUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowerUsage"));
								break;

							case ReadingReviewSetup.ResultCodes.LowNotAboveLower:
								l_strBadResult  = "ERRORLowUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowUsage"));
								break;

							case ReadingReviewSetup.ResultCodes.LowNotBelowNormal:
								l_strBadResult  = "ERRORLowNormalUsage";
                                l_reTemp        = DisplayMessage(l_Message, l_strBadResult, GetDecoratedName("ebLowUsage"));
								break;
						}
					}
				}
			}
			else
			{
				l_reTemp		= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in " + "OnClickSetupSave().");
			}

			return l_reTemp;
		}

		/// <summary>
		/// Loads the default setup into a separate new component, so the edited setup is not
		/// replaced as a whole. Only the background and text colour properties are copied across;
		/// thresholds, actions and the meter type stay as they were. If no default row is found,
		/// the method adds a FAILOperation error.
		/// </summary>
		public Result OnClickSetupUseDefaultColors()
		{
			Result l_reTemp					= Result.Success;
			IReadingReviewSetup l_objRRSetupDefault	= NewComponent(m_READING_REVIEW_SETUPMoniker, CurrentUser)
				as IReadingReviewSetup;
			if (l_objRRSetupDefault != null)
			{
				l_reTemp					= l_reTemp + l_objRRSetupDefault.LoadDefaultSetup();
				if (l_reTemp.IsSuccess)
				{
					if (!l_reTemp.IsNoDataFound)
					{
						IReadingReviewSetup l_objRRSetup	= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
						if (l_objRRSetup != null)
						{
							l_objRRSetup.High1Background		= l_objRRSetupDefault.High1Background;
							l_objRRSetup.High2Background		= l_objRRSetupDefault.High2Background;
							l_objRRSetup.High3Background		= l_objRRSetupDefault.High3Background;
							l_objRRSetup.Low1Background			= l_objRRSetupDefault.Low1Background;
							l_objRRSetup.Low2Background			= l_objRRSetupDefault.Low2Background;
							l_objRRSetup.Low3Background			= l_objRRSetupDefault.Low3Background;
							l_objRRSetup.High1Text				= l_objRRSetupDefault.High1Text;
							l_objRRSetup.High2Text				= l_objRRSetupDefault.High2Text;
							l_objRRSetup.High3Text				= l_objRRSetupDefault.High3Text;
							l_objRRSetup.Low1Text				= l_objRRSetupDefault.Low1Text;
							l_objRRSetup.Low2Text				= l_objRRSetupDefault.Low2Text;
							l_objRRSetup.Low3Text				= l_objRRSetupDefault.Low3Text;
							l_objRRSetup.EstimatedBackground	= l_objRRSetupDefault.EstimatedBackground;
							l_objRRSetup.EstimatedText			= l_objRRSetupDefault.EstimatedText;
							l_objRRSetup.NegativeUsageBackground= l_objRRSetupDefault.NegativeUsageBackground;
							l_objRRSetup.NegativeUsageText		= l_objRRSetupDefault.NegativeUsageText;
							l_objRRSetup.NoAccountBackground	= l_objRRSetupDefault.NoAccountBackground;
							l_objRRSetup.NoAccountText			= l_objRRSetupDefault.NoAccountText;
							l_objRRSetup.NoReadingBackground	= l_objRRSetupDefault.NoReadingBackground;
							l_objRRSetup.ZeroUsageBackground	= l_objRRSetupDefault.ZeroUsageBackground;
							l_objRRSetup.ZeroUsageText			= l_objRRSetupDefault.ZeroUsageText;

							// After the copy, focus moves to the highest-usage box.
							l_reTemp							= l_reTemp + Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebHighestUsage")));
						}
						else
						{
							l_reTemp						= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in " + "OnClickSetupUseDefaultColors().");
						}
					}
					else
					{
						l_reTemp							= l_reTemp + new Result(this, ResultCodesApplet.FAILOperation, ResultSeverity.Error, "Missing default record in " + "Reading Review Setup Table.");
					}
				}
			}
			else
			{
				l_reTemp								= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in " + "OnClickSetupUseDefaultColors().");
			}

			return l_reTemp;
		}

		/// <summary>
		/// ActionNodeId is the node whose context menu was used. It is converted to an int key and
		/// handed to the clone applet, which reports back through OnSelectSetupClonePopupClose.
		/// </summary>
		public Result OnSelectSetupClone()
		{
			Result l_reTemp						= Result.Success;
			
			TreeSelectionState	l_objTreeState	= GetControlValue("trWaterMeterTypes") as TreeSelectionState;
			if (l_objTreeState != null)
			{
				int l_iSetupKey	= Converter.CastToInt(l_objTreeState.ActionNodeId);
				l_reTemp		= l_reTemp + CallChildApplet("Welririx.MeterManagement.Water.ManageWMTRReadingReviewCloneApplet", 
					new EventDelegate(OnSelectSetupClonePopupClose), l_iSetupKey);
			}
			else
			{
				l_reTemp		= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Tree Selection State in " + "OnSelectSetupClone().");
			}

			return l_reTemp;
		}

		/// <summary>
		/// Acts only when the first value is "Refresh". The second value must then hold the key of
		/// the setup to display, and the tree is redrawn before that setup is loaded into the pane.
		/// Any other first value leaves the page as it is.
		/// </summary>
		public Result OnSelectSetupClonePopupClose(params object[] arrInfo)
		{
			Result l_reTemp					= Result.Success;
			if ((arrInfo != null) && (arrInfo.Length > 0))
			{
				if (Converter.CastToString(arrInfo[0]).Equals("Refresh"))
				{
					l_reTemp			= l_reTemp + RenderMeterTypeNodes();
					l_reTemp			= l_reTemp + RenderMeterTypePane(Converter.CastToInt(arrInfo[1]));
				}
			}

			return l_reTemp;
		}

		/// <summary>
		/// Loads the default setup into the shared component as the starting values for a new one.
		/// Comments are blanked even if the load fails. If no default row exists, a FAILOperation
		/// error is added and Action stays unchanged.
		/// </summary>
		public Result OnSelectSetupCreateSetup()
		{
			Result l_reTemp					= Result.Success;
			IReadingReviewSetup l_objRRSetup= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
			if (l_objRRSetup != null)
			{
				l_reTemp					= l_reTemp + l_objRRSetup.LoadDefaultSetup();
				l_objRRSetup.Comments		= NullDefault.StringDefault;
				if (l_reTemp.IsSuccess)
				{
					if (!l_reTemp.IsNoDataFound)
					{
						// Resets the fields a new setup must not inherit: days back, cancel code,
						// request type keys, both approval handler keys and the mark-as-cycle
						// flag.
						l_objRRSetup.DaysBackForCurrentReading	= 0;
						l_objRRSetup.CancelRereadResolutionCode.Code				= NullDefault.StringDefault;
						l_objRRSetup.RereadRequestType.RequestTypeKey				= 1;
						((IServiceRequest)CompList.GetByID(m_ServiceRequest)).RequestType.RequestTypeKey	= 1;
						l_objRRSetup.UponCycleReadApproval.HandlerKey				= 1;
						l_objRRSetup.UponAdditionalReadApproval.HandlerKey			= 1;
						l_objRRSetup.MarkRereadAsCycle								= false;
						// Action becomes "Create", so the next Save creates a record. The pane is
						// swapped in, the meter type box gets focus and is marked required, the
						// request type and comments displays are blanked, Save is enabled and
						// shown, and the label reads "Add Comments".
						SaveStateValue("Action", "Create");
						l_reTemp					= l_reTemp + SwapMeterTypePane();
						l_reTemp					= l_reTemp + Page.AddCommand(new CmdSetFocus(GetDecoratedName(m_METERTYPEEditBox)));
						l_reTemp					= l_reTemp + Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(m_METERTYPEEditBox),"Required",true));
						l_reTemp					= l_reTemp + Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebRequestType"),"TextValue"," "));
						l_reTemp					= l_reTemp + Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("htmlComments"),"html","&nbsp;"));
						l_reTemp					= l_reTemp + Page.AddCommand(new CmdSetInternalButtonDisabled("navSetupBar", "btnSave", false));
						l_reTemp					= l_reTemp + Page.AddCommand(new CmdSetInternalButtonVisible("navSetupBar", "btnSave", true));
						if (l_reTemp.IsSuccess)
						{
							l_reTemp				= l_reTemp + SetCommentsLabel("ADD");
						}
					}
					else
					{
						l_reTemp					= l_reTemp + new Result(this, ResultCodesApplet.FAILOperation, ResultSeverity.Error, "Default record not found in Reading " + "Review Setup Table.");
					}
				}
			}
			else
			{
				l_reTemp							= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Read Review Setup component in " + "OnSelectSetupCreateSetup().");
			}

			return l_reTemp;
		}

		/// <summary>
		/// Asks for confirmation in a Yes/No box. The answer arrives in OnConfirmSetupDelete.
		/// </summary>
		public Result OnSelectSetupDelete()
		{
			Result l_reTemp						= Result.Success;

			l_reTemp							= l_reTemp + OpenMessageBox("Do you want to Delete the Setup?",
				CmdShowMessageBox.MessageBoxType.YesNo,
				new EventDelegate(OnConfirmSetupDelete),
				CmdShowMessageBox.MessageBoxButton.YesNo_No);

			return l_reTemp;
		}

		/// <summary>
		/// Acts only when the first value is "Yes". The key again comes from ActionNodeId, the node
		/// whose menu was used. Only a successful delete clears the component, redraws the tree and
		/// blanks the pane.
		/// </summary>
		public Result OnConfirmSetupDelete(params object[]p_DeleteYesNo)
		{
			Result l_reTemp						= Result.Success;
			if (p_DeleteYesNo!=null && p_DeleteYesNo.Length >0)
			{
				if (Converter.CastToString(p_DeleteYesNo[0]).Equals("Yes"))
				{
					TreeSelectionState l_objTreeState	= GetControlValue("trWaterMeterTypes") as TreeSelectionState;
					if (l_objTreeState != null)
					{
						IReadingReviewSetup l_objRRSetup	= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
						if (l_objRRSetup != null)
						{
							int	l_iSetupKey					= Converter.CastToInt(l_objTreeState.ActionNodeId);
							l_reTemp						= l_reTemp + l_objRRSetup.DeleteReadingReviewSetup(l_iSetupKey);

							if (l_reTemp.IsSuccess)
							{
								l_reTemp					= l_reTemp + l_objRRSetup.Clear();
								l_reTemp					= l_reTemp + RenderMeterTypeNodes();
								l_reTemp					= l_reTemp + SwapBlankMeterTypePane();
							}
						}
						else
						{
							l_reTemp					= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Read Review Setup component in " + "OnSelectSetupDelete().");
						}
					}
					else
					{
						l_reTemp					= l_reTemp + new Result(this, ResultCodesApplet.TreeStateIsNull, ResultSeverity.Error, "NULL Tree Selection State in " + "OnSelectSetupDelete().");
					}
				}
			}
			return l_reTemp;
		}

		/// <summary>
		/// The current text of "ebRequestType" goes to the lookup as its starting value. The result
		/// is the call's result alone.
		/// </summary>
		public Result OnRequestTypePopup()
		{
			Result l_reTemp						= Result.Success;
			string l_sRequestType				= NullDefault.StringDefault;

			object l_objRequestTypeValue		= GetControlValue("ebRequestType");
			if (l_objRequestTypeValue != null)
			{
				l_sRequestType				= Converter.CastToString(l_objRequestTypeValue);
			}
			l_reTemp							= CallChildApplet(m_REQUESTTYPELookApplet,  new EventDelegate(OnSelectRequestType), l_sRequestType);

			return l_reTemp;
		}

		public Result OnSelectRequestType(params object[] keys)
		{
			Result l_reTemp						= Result.Success;
			if (keys != null  &&  keys.Length > 0)
			{
				// The lookup returns the request type code first. It is loaded into the
				// ServiceRequest holder, shown in the box, and copied onto the setup on Save.
				string l_sRequestType			= keys[0].ToString().Trim();

				// Holder found: its request type code is set and then loaded by id.
				IServiceRequest l_objSR			= (IServiceRequest)CompList.GetByID(m_ServiceRequest);

				if (l_objSR != null)
				{
					l_objSR.RequestType.RequestType							= l_sRequestType;
					// LoadByID's result replaces the running result. The box shows the chosen code
					// whether or not the load succeeds.
					l_reTemp												= l_objSR.RequestType.LoadByID();
					SetControlValue("ebRequestType", l_sRequestType);
				}
				else
				{
					l_reTemp												= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL ServiceRequest component in " + "OnSelectRequestType().");
				}
			}

			return l_reTemp;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Builds one node's context menu. A root id gets only Create. "[default]" gets Create and
		/// "Clone [default]" but no Delete. Any other node gets Create, "Clone &lt;name&gt;" and
		/// "Delete &lt;name&gt;"; for a node "42" with text "A1" the entries are "Clone A1" and
		/// "Delete A1". Each entry carries the function id the user needs.
		/// </summary>
		private Result AddContextMenu(string p_sNodeId, string p_sNodeText)
		{
			Result l_reTemp	= Result.Success;
			// unhide and disable node context menu entries
			MenuCommandCollection	l_objMC			= new MenuCommandCollection();
			MenuCommand				l_objMCCreate	= new MenuCommand("Create Setup", "OnSelectSetupCreateSetup");
			l_objMCCreate.ViewAccessId				= (int) Welririx.MeterManagement.Water.Constants.Functions.Create_ReadingReviewSetup;

			if (p_sNodeId.StartsWith(m_NODE_TYPE_ROOT))
			{			
				l_objMC.Add(l_objMCCreate);
			}
			else if (p_sNodeText.Equals("[default]"))
			{
				l_objMC.Add(l_objMCCreate);
				MenuCommand				l_objMCClone	= new MenuCommand("Clone [default]", "OnSelectSetupClone");
				l_objMCClone.ViewAccessId				= (int) Welririx.MeterManagement.Water.Constants.Functions.Create_ReadingReviewSetup;
				l_objMC.Add(l_objMCClone);
			}
			else
			{
				// add tree node context menu commands
				l_objMC.Add(l_objMCCreate);
				string	l_sTitle				= "Clone " + p_sNodeText;
				MenuCommand				l_objMCClone	= new MenuCommand(l_sTitle, "OnSelectSetupClone");
				l_objMCClone.ViewAccessId				= (int) Welririx.MeterManagement.Water.Constants.Functions.Create_ReadingReviewSetup;
				l_objMC.Add(l_objMCClone);
				string	l_sDeleteTitle			= "Delete " + p_sNodeText;
				MenuCommand				l_objMCDelete	= new MenuCommand(l_sDeleteTitle, "OnSelectSetupDelete");
				l_objMCDelete.ViewAccessId				= (int) Welririx.MeterManagement.Water.Constants.Functions.Delete_ReadingReviewSetup;
				l_objMC.Add(l_objMCDelete);
			}

			// add context menu
			l_reTemp						= l_reTemp + Page.AddCommand(new CmdAddTreeContextMenuCommands("trWaterMeterTypes", p_sNodeId, true, l_objMC));

			return l_reTemp;
		}

		/// <summary>
		/// ValidateMeterType runs before CreateReadingReviewSetup. When it fails, its result, not a
		/// create, reaches OnClickSetupSave, which matches the codes there.
		/// </summary>
		private Result CreateMeterType()
		{
			Result l_reTemp						= Result.Success;

			IReadingReviewSetup	l_objRRSetup	= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
			if (l_objRRSetup != null)
			{
				l_reTemp						= l_reTemp + l_objRRSetup.ValidateMeterType();
				if (l_reTemp.IsSuccess)
				{
					l_reTemp					= l_reTemp + l_objRRSetup.CreateReadingReviewSetup();
				}
			}
			else
			{
				l_reTemp						= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in " + "CreateMeterType().");
			}
			return l_reTemp;
		}

		/// <summary>
		/// Attaches a validation message to a control. An empty p_sMsg makes it load the text for
		/// p_sMsgID. When p_sControlID is null or equals NullDefault.StringDefault, no command is
		/// added, and only the string-load result is returned.
		/// </summary>
		private Result DisplayMessage(string p_sMsg, string p_sMsgID, string p_sControlID)
		{
			Result l_reTemp						= Result.Success;

			string l_sMessage					= NullDefault.StringDefault;
			if (p_sMsg != null)
			{
				l_sMessage						= p_sMsg;
			}

			if (l_sMessage.Length <= 0)
			{
				l_reTemp						= l_reTemp + Strings.LoadLocalString(ref l_sMessage, this, p_sMsgID);
			}

			string l_sControlID					= NullDefault.StringDefault;
			if (p_sControlID != null)
			{
				l_sControlID					= p_sControlID;
			}

			if (l_sControlID != NullDefault.StringDefault)
			{
				l_reTemp						= l_reTemp + Page.AddCommand(new CmdSetValidationMsg(l_sControlID, l_sMessage));
			}

			return l_reTemp;
		}

		/// <summary>
		/// Returns the part of the edit box's client id that comes before its control id. For
		/// example, a client id "uccInformation_ebMeterType" with control id "ebMeterType" yields
		/// "uccInformation_". If the id is not found, or sits at index 0, the default is kept. It
		/// returns Success in every case.
		/// </summary>
		private Result GetDecoratorAppenderName(string p_sControlId, out string p_sDecoratorName)
		{
			Result l_reTemp						= Result.Success;
			p_sDecoratorName					= NullDefault.StringDefault;
			EditBox l_objEditBox				= (EditBox)FindControl(p_sControlId);
			if (l_objEditBox != null)
			{
				int	l_iMeterTypeIndex			= l_objEditBox.ClientID.IndexOf(p_sControlId);
				if (l_iMeterTypeIndex > 0)
				{
					p_sDecoratorName			= l_objEditBox.ClientID.Substring(0, l_iMeterTypeIndex);
				}
			}
			return l_reTemp;
		}

		private Result ModifyMeterType()
		{
			Result l_reTemp						= Result.Success;

			IReadingReviewSetup	l_objRRSetup	= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
			if (l_objRRSetup != null)
			{
				// The "[default]" display text is turned into a blank meter type before saving.
				// RenderMeterTypeNodes treats a blank meter type as the default setup.
				if (l_objRRSetup.MeterType.Code == "[default]")
					l_objRRSetup.MeterType.Code = " ";

				l_reTemp						= l_reTemp + l_objRRSetup.ModifyReadingReviewSetup();

				if (l_reTemp.IsSuccess)
				{
					// The default setup's pane is swapped in again so it shows "[default]" in a
					// label, keeps the meter type box empty and disabled, and shows its request
					// type again, which the next Save would otherwise read as cleared.
					if (l_objRRSetup.MeterType.Code.Trim().Length <= 0)
					{
						l_reTemp				= l_reTemp + SwapView("uccInformation", PagePath + "/" + m_WATER_READING_REVIEW_SETUP_INFOPage);
						l_reTemp				= l_reTemp + SetControlValue(GetDecoratedName("ebRequestType"), l_objRRSetup.RereadRequestType.RequestType);
						l_reTemp				= l_reTemp + Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("labelDefaultColors"), "Visible", false));
						l_reTemp				= l_reTemp + Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(m_METERTYPEEditBox), "TextValue", NullDefault.StringDefault));
						l_reTemp				= l_reTemp + SetControlValue(GetDecoratedName("lblDefault"), "[default]");
						l_reTemp				= l_reTemp + Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(m_METERTYPEEditBox), "enabled", false));
						if (l_reTemp.IsSuccess)
						{
							l_reTemp			= l_reTemp + SetCommentsLabel("MOD");
						}
					}
				}
			}
			else
			{
				l_reTemp						= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in " + "ModifyMeterType().");
			}

			return l_reTemp;
		}

		/// <summary>
		/// Loads the setup whose meter type code equals p_sMeterType. If the load succeeds, Action
		/// becomes "Modify", the pane is swapped in, the meter type box is disabled and the label
		/// reads "Update Comments".
		/// </summary>
		private Result RefreshMeterTypePane(string p_sMeterType)
		{
			Result l_reTemp								= Result.Success;
			IReadingReviewSetup l_objRRSetup					= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
			if (l_objRRSetup != null)
			{
				DBOperativeCollection	l_objDBOperative		= new DBOperativeCollection();
				l_objDBOperative.Add(new IDOperativeByCommonID("MeterManagement.Water", "ReadingReviewSetup.MeterType.Code", ComparisonOperator.EqualTo, p_sMeterType));
				l_reTemp							= l_reTemp + l_objRRSetup.Load(l_objDBOperative);

				if (l_reTemp.IsSuccess)
				{
					SaveStateValue("Action", "Modify");
					l_reTemp						= l_reTemp + SwapMeterTypePane();
					if (l_reTemp.IsSuccess)
					{
						l_reTemp					= l_reTemp + Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(m_METERTYPEEditBox), "enabled", false));
					}
					if (l_reTemp.IsSuccess)
					{
						l_reTemp					= l_reTemp + SetCommentsLabel("MOD");
					}
				}
			}
			else
			{
				l_reTemp							= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in " + "RefreshMeterTypePane().");
			}

			return l_reTemp;
		}

		/// <summary>
		/// Redraws the tree. The root is reset, then every setup is loaded sorted by meter type
		/// ascending, and each setup with a non-blank meter type becomes a node whose id is its
		/// key. The "[default]" node is added last. For setups {2 blank, 5 "A", 7 "B"}, the nodes
		/// are 5 "A", 7 "B", then 2 "[default]".
		/// </summary>
		private Result RenderMeterTypeNodes()
		{
			Result l_reTemp								= Result.Success;

			// reset tree node
			l_reTemp									= l_reTemp + Page.AddCommand(new CmdResetNode("trWaterMeterTypes", m_NODE_TYPE_ROOT));

			IReadingReviewSetupCollection l_objRRSetups		= (IReadingReviewSetupCollection)NewComponent(m_READING_REVIEW_SETUPSMoniker, CurrentUser);
			if (l_objRRSetups != null)
			{
				l_reTemp								= l_reTemp + l_objRRSetups.SetOrderBy("MeterType", OrderByDirection.Ascending);
				l_reTemp								= l_reTemp + l_objRRSetups.Load();

				if (l_reTemp.IsSuccess)
				{
					// When the load finds no rows, the tree stays reset with no nodes and no
					// default node.
					if (!l_reTemp.IsNoDataFound)
					{
						foreach (IReadingReviewSetup l_objRRSetup in l_objRRSetups)
						{
							if (l_objRRSetup.MeterType.Code.Trim().Length > 0)
							{
								TreeNodeWeb		l_objTreeNode		= new TreeNodeWeb(Converter.CastToString(l_objRRSetup.ReadingReviewSUKey),
									Converter.CastToString(l_objRRSetup.MeterType));
								l_objTreeNode.IconUrl					= "none";
								l_objTreeNode.MightHaveChildren			= false;
								l_reTemp								= l_reTemp + Page.AddCommand(new CmdAddTreeNode("trWaterMeterTypes", m_NODE_TYPE_ROOT, l_objTreeNode, true));

								// The first failed node add stops the loop, and no context menu is
								// added for that node.
								if (!l_reTemp.IsSuccess)
									break;
								// add tree node context menu commands
								l_reTemp								= l_reTemp + AddContextMenu(Converter.CastToString(l_objRRSetup.ReadingReviewSUKey), l_objRRSetup.MeterType.Code);
							}
							else if (l_objRRSetup.ReadingReviewSUKey > 1)
							{
								m_DefaultSetupKey						= Converter.CastToString(l_objRRSetup.ReadingReviewSUKey);
							}

						}
						TreeNodeWeb l_objTreeNodeDefault			= new TreeNodeWeb(m_DefaultSetupKey, "[default]");
						l_objTreeNodeDefault.IconUrl				= "none";
						l_objTreeNodeDefault.MightHaveChildren		= false;
						l_reTemp									= l_reTemp + Page.AddCommand(new CmdAddTreeNode("trWaterMeterTypes", m_NODE_TYPE_ROOT, l_objTreeNodeDefault, true));

						if (l_reTemp.IsSuccess)
						{
							// add tree node context menu commands
							l_reTemp								= l_reTemp + AddContextMenu(m_DefaultSetupKey, "[default]");
						}
					}
				}
			}
			else
			{
				l_reTemp								= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in " + "RenderMeterTypeNodes().");
			}

			l_reTemp									= l_reTemp + l_objRRSetups.Clear();

			return l_reTemp;
		}

		/// <summary>
		/// Loads the setup with the given key into the shared component and shows it for editing
		/// with Action "Modify". If no row is found, the tree is redrawn and the blank pane is
		/// shown instead.
		/// </summary>
		private Result RenderMeterTypePane(int p_SetupKey)
		{
			Result l_reTemp							= Result.Success;
			IReadingReviewSetup l_objRRSetup				= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
			if (l_objRRSetup != null)
			{
				l_objRRSetup.ReadingReviewSUKey		= p_SetupKey;
				l_reTemp							= l_reTemp + l_objRRSetup.LoadByKey();

				if (l_reTemp.IsSuccess)
				{
					if (!l_reTemp.IsNoDataFound)
					{
				
						SaveStateValue("Action", "Modify");

						l_reTemp					= l_reTemp + SwapMeterTypePane();
						// The request type box is set directly on the server control when
						// FindControl finds it, rather than through a page command.
						EditBox l_objEditBoxUC		= FindControl("ebRequestType") as EditBox;
						if (l_objEditBoxUC != null)
						{
							l_objEditBoxUC.Text		= l_objRRSetup.RereadRequestType.RequestType;
						}
						// The holder gets the setup's request type, so Save keeps it unless the box is changed.
						IServiceRequest l_objSR		= (IServiceRequest)CompList.GetByID(m_ServiceRequest);
						l_objSR.RequestType.RequestTypeKey		= l_objRRSetup.RereadRequestType.RequestTypeKey;
						l_objSR.RequestType.RequestType			= l_objRRSetup.RereadRequestType.RequestType;
						l_objSR.RequestType.RequestDescription	= l_objRRSetup.RereadRequestType.RequestDescription;

						if (l_reTemp.IsSuccess)
						{
							// A blank meter type marks the default setup: the box is emptied,
							// "[default]" is shown in a label and "labelDefaultColors" is hidden.
							// For other setups that label is made visible.
							if (l_objRRSetup.MeterType.Code.Trim().Length <= 0)
							{
								l_reTemp			= l_reTemp + Page.AddCommand(new CmdSetControlAttribute(
									GetDecoratedName(m_METERTYPEEditBox), "TextValue", 
									NullDefault.StringDefault));
								l_reTemp			= l_reTemp + SetControlValue(GetDecoratedName("lblDefault"), "[default]");
								l_reTemp			= l_reTemp + Page.AddCommand(new 
									CmdSetControlAttribute(GetDecoratedName("labelDefaultColors"), "Visible", false));
							}
							else
							{
								l_reTemp			= l_reTemp + Page.AddCommand(new 
									CmdSetControlAttribute(GetDecoratedName("labelDefaultColors"), "Visible", true));
							}

							// disable when editing but not when creating new setup
							l_reTemp				= l_reTemp + Page.AddCommand(new 
								CmdSetControlAttribute(GetDecoratedName(m_METERTYPEEditBox), "enabled", false));
							l_reTemp				= l_reTemp + Page.AddCommand(new 
								CmdSetFocus(GetDecoratedName("ebHighestUsage")));
						}
						if (l_reTemp.IsSuccess)
						{
							l_reTemp				= l_reTemp + SetCommentsLabel("MOD");
						}
					}
					else
					{
						// The key no longer matches a stored setup, so the tree is redrawn from
						// the database and the pane is blanked.
						l_reTemp					= l_reTemp + RenderMeterTypeNodes();
						l_reTemp					= l_reTemp + SwapBlankMeterTypePane();
					}
				}
			}
			else
			{
				l_reTemp							= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in " + "RenderMeterTypePane().");
			}

			return l_reTemp;
		}

		/// <summary>
		/// The blank pane and the information pane share the "uccInformation" slot; each swap
		/// replaces the other.
		/// </summary>
		private Result SwapBlankMeterTypePane()
		{
			Result l_reTemp						= Result.Success;

			l_reTemp							= l_reTemp + SwapView("uccInformation", PagePath + "/" + m_WATER_READING_REVIEW_SETUP_BLANKPage);

			return l_reTemp;
		}

		private Result SwapMeterTypePane()
		{
			Result l_reTemp						= Result.Success;

			l_reTemp							= l_reTemp + SwapView("uccInformation", PagePath + "/" + m_WATER_READING_REVIEW_SETUP_INFOPage);

			return l_reTemp;
		}

		/// <summary>
		/// The mode is matched without regard to case. "ADD", "VIEW" and "MOD" set the label; any
		/// other mode leaves it unchanged. A missing label adds a NOTFOUNDControl error.
		/// </summary>
		private Result SetCommentsLabel(string p_strMode)
		{
			Result l_reTemp						= Result.Success;
			Label l_objLabelControl				= FindControl(m_ADDVIEWCOMMENTSLabel) as Label;
			if (l_objLabelControl					!= null)
			{
				switch (p_strMode.ToUpper())
				{
					case "ADD":
						l_objLabelControl.Text	= "Add Comments";
						break;
					case "VIEW":
						l_objLabelControl.Text	= "View Comments";
						break;
					case "MOD":
						l_objLabelControl.Text	= "Update Comments";
						break;
				}
			}
			else
			{
				l_reTemp						= l_reTemp + new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Label Control not found in " + "SetCommentsLabel().");
			}
			return l_reTemp;
		}

		private Result DisableSetupPane()
		{
			// block action but allow user to view comments
			Result l_reTemp			= Result.Success;
			// Save is hidden and disabled first. This happens even when "gaMain" is not found
			// afterwards.
			l_reTemp				= l_reTemp + Page.AddCommand(new CmdSetInternalButtonVisible("navSetupBar", "btnSave", false));
			l_reTemp				= l_reTemp + Page.AddCommand(new CmdSetInternalButtonDisabled("navSetupBar", "btnSave", true));
			GroupArea l_objGroupArea	= (GroupArea)FindControl("gaMain");
			if (l_objGroupArea != null)
			{
				// Only GroupAreas directly inside "gaMain" are walked, one level down. Controls
				// placed directly in "gaMain" or nested deeper are not touched.
				foreach (Control l_objControl in l_objGroupArea.Controls)
				{
					// Get GroupArea controls
					if (l_objControl is GroupArea)
					{
						// if GroupArea, loop through child controls
						foreach (Control c in l_objControl.Controls)
						{
							if (c is EditBox)
							{
								((EditBox)c).Enabled = false;
							}
							else if (c is ColorSelector)
							{
								((ColorSelector)c).Enabled = false;
							}
							else if (c is HTMLComments)
							{
								((HTMLComments)c).Enabled = false;
							}
							else if (c is TextTemplate)
							{
								// Text templates are hidden rather than disabled.
								c.Visible = false;
							}
						}
					}
				}
			}
			else
			{
				l_reTemp	= l_reTemp + new Result(this, ResultCodesApplet.FAILOperation, ResultSeverity.Error, "FindControl GroupArea gaMain failed in DisableSetupPane().");
			}
			return l_reTemp;
		}

        /// <summary>
        /// Shows a 500 by 200 message box titled "Reading Review Setup". The text comes from the
        /// local string for p_sMsgID; if Strings is null, the id itself is shown.
        /// </summary>
        private Result DisplayMessage(string p_sMsgID, CmdShowMessageBox.MessageBoxType p_msgType)
        {
            Result l_reTemp = Result.Success;

            // get message by ID from local resource
            string l_sMessage = p_sMsgID;
            if (Strings != null)
            {
                l_reTemp = l_reTemp + LoadLocalString(ref l_sMessage, p_sMsgID);
            }

            // show message
            l_reTemp = l_reTemp + OpenMessageBox(l_sMessage, p_msgType, 500, 200, true, "Reading Review Setup", "");

            return l_reTemp;
        }

		/// <summary>
		/// Both flags start true. They can turn false only when the request type or the cancel code
		/// is blank and at least one of the ten default actions equals "REREAD", ignoring case. For
		/// example, a blank request type, a set cancel code and Low2DefaultAction "Reread" give
		/// bIsRequestType false and bIsCancelResolution true.
		/// </summary>
		private void ValidateRequestType(IReadingReviewSetup p_objReadingReviewSetup, out bool bIsRequestType, out bool bIsCancelResolution)
		{
			string	l_sActionCode	= "REREAD";
			bIsRequestType		= true;
			bIsCancelResolution	= true;
			if ((p_objReadingReviewSetup.RereadRequestType.RequestType.Equals(NullDefault.StringDefault) ) ||
				 (p_objReadingReviewSetup.CancelRereadResolutionCode.Code.Equals(NullDefault.StringDefault)))
			{
				if ((Converter.CastToString(p_objReadingReviewSetup.NoReadingDefaultAction).ToUpper().Equals(l_sActionCode))
					|| (Converter.CastToString(p_objReadingReviewSetup.NoAccountDefaultAction).ToUpper().Equals(l_sActionCode))
					|| (Converter.CastToString(p_objReadingReviewSetup.ZeroUsageDefaultAction).ToUpper().Equals(l_sActionCode))
					|| (Converter.CastToString(p_objReadingReviewSetup.NegativeUsageDefaultAction).ToUpper().Equals(l_sActionCode))
					|| (Converter.CastToString(p_objReadingReviewSetup.Hi1DefaultAction).ToUpper().Equals(l_sActionCode))
					|| (Converter.CastToString(p_objReadingReviewSetup.High2DefaultAction).ToUpper().Equals(l_sActionCode))
					|| (Converter.CastToString(p_objReadingReviewSetup.High3DefaultAction).ToUpper().Equals(l_sActionCode))
					|| (Converter.CastToString(p_objReadingReviewSetup.Low1DefaultAction).ToUpper().Equals(l_sActionCode))
					|| (Converter.CastToString(p_objReadingReviewSetup.Low2DefaultAction).ToUpper().Equals(l_sActionCode))
					|| (Converter.CastToString(p_objReadingReviewSetup.Low3DefaultAction).ToUpper().Equals(l_sActionCode))
					)
				{
					if (p_objReadingReviewSetup.RereadRequestType.RequestType.Equals(NullDefault.StringDefault))
					{
						bIsRequestType				= false;
					}
					if (p_objReadingReviewSetup.CancelRereadResolutionCode.Code.Equals(NullDefault.StringDefault))
					{
						bIsCancelResolution			= false;
					}
				}
			}
		}

		private Result GetProcessList()
		{
			Result l_reTemp						= Result.Success;
			// Looks up "ddProcess1" to "ddProcess10" under their decorated names. Drop-downs that
			// are not found are skipped.
			for (int i = 1; i<=10;i++)
			{
				string l_sControlId = "ddProcess" + Converter.CastToString(i) ;
				DropDownBox ddProcess = (DropDownBox)FindControl(GetDecoratedName(l_sControlId) );
				if (ddProcess != null)
				{
					l_reTemp	= l_reTemp + FillProcessList(ddProcess);
				}
			}
			return l_reTemp;
		}

		/// <summary>
		/// Lists the members of the enum type that ZeroUsageProcess has, leaving out the member
		/// whose value converts to "None". Each item shows the member name, and "Exceptions" is
		/// selected. Items are appended to whatever the list already holds.
		/// </summary>
		private Result FillProcessList(DropDownBox ddProcessList)
		{
			Result l_reTemp									= Result.Success;

			IReadingReviewSetup	l_objRRSetup							= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;

			if (l_objRRSetup != null )
			{
				Type l_objProcessType = l_objRRSetup.ZeroUsageProcess.GetType(); 
				int i=NullDefault.IntDefault;
				foreach (string l_sProcessName in Enum.GetNames(l_objProcessType)) 
				{
					if (Converter.CastToString(Enum.Parse(l_objProcessType, l_sProcessName)) != "None")
					{
						// The value comes from Enum.GetValues at the running index. This relies on
						// GetNames and GetValues listing the members in the same order.
						ddProcessList.Items.Add(new DropDownItem(l_sProcessName, Converter.CastToString(Enum.GetValues(l_objProcessType).GetValue(i))));
					}
					i++;
				}
				ddProcessList.SelectedValue						= "Exceptions";
			}
			return l_reTemp;
		}
		/// <summary>
		/// Applies the page's blanks before Save validates. An empty formula box resets that
		/// approval handler to key 1 with no display name. An empty request type box sets the
		/// holder's key to 1. Key 1 on the holder then clears the setup's request type and
		/// description; any other key copies the holder's key, type and description onto the setup.
		/// </summary>
		private Result SetRequestTypeAndFormula(IReadingReviewSetup p_objReadingReviewSetup)
		{
			Result		l_reTemp				= Result.Success;

			IServiceRequest objSR				= (IServiceRequest)CompList.GetByID(m_ServiceRequest);

			if (objSR != null)
			{
				if (Converter.CastToString(GetControlValue(GetDecoratedName("ebformulaAdditionalRead"))) == NullDefault.StringDefault)
				{
					p_objReadingReviewSetup.UponAdditionalReadApproval.HandlerKey = 1;
					p_objReadingReviewSetup.UponAdditionalReadApproval.HandlerDisplayName = NullDefault.StringDefault;
				}
				if (Converter.CastToString(GetControlValue(GetDecoratedName("ebformulaCycleRead"))) == NullDefault.StringDefault)
				{
					p_objReadingReviewSetup.UponCycleReadApproval.HandlerKey = 1;
					p_objReadingReviewSetup.UponCycleReadApproval.HandlerDisplayName = NullDefault.StringDefault;
				}
				object l_objValue					= GetControlValueContaining("ebRequestType");
				// A null box value leaves the holder as it is, so a request type picked earlier or
				// loaded with the setup is kept.
				if (l_objValue != null)
				{
					string l_sValue					= Converter.CastToString(l_objValue);
					if (l_sValue.Equals(NullDefault.StringDefault))
					{
						objSR.RequestType.RequestTypeKey	= 1;
					}
				}
				// A cleared request type makes ValidateRequestType report "Request Type required."
				// whenever a default action is REREAD.
				if (objSR.RequestType.RequestTypeKey == 1)
				{
					p_objReadingReviewSetup.RereadRequestType.RequestTypeKey				= 1;
					p_objReadingReviewSetup.RereadRequestType.RequestType				= NullDefault.StringDefault;
					p_objReadingReviewSetup.RereadRequestType.RequestDescription			= NullDefault.StringDefault;
				}
				else
				{
					p_objReadingReviewSetup.RereadRequestType.RequestTypeKey				= objSR.RequestType.RequestTypeKey;
					p_objReadingReviewSetup.RereadRequestType.RequestType				= objSR.RequestType.RequestType;
					p_objReadingReviewSetup.RereadRequestType.RequestDescription			= objSR.RequestType.RequestDescription;
				}
			}
			else
			{
				l_reTemp							= l_reTemp + new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "ServiceRequest Object is Null in SetRequestType().");
			}
			return l_reTemp;
		}

		/// <summary>
		/// Opens the formula popup for the cycle-read approval. The box's display name is turned
		/// into a handler key. A key of 0 means the name was empty or not found, and then the key
		/// argument is left out of the call. The choice returns through OnCloseFormulaCyclePopup.
		/// </summary>
		public Result OnAddFormulaCycle()
		{
			Result		l_reTemp				= Result.Success;

            EventDelegate l_objCallback	= new EventDelegate(OnCloseFormulaCyclePopup);

			int l_iKey							= 0;
			string l_sDisplayName				= NullDefault.StringDefault;
			if (!string.IsNullOrEmpty(ControlValues["ebformulaCycleRead"] as string))
			{
				l_sDisplayName					= ControlValues["ebformulaCycleRead"] as string;
				l_iKey							= GetHandlerKey(l_sDisplayName);
			}
			if (l_iKey != 0)
			{
                l_reTemp = CallChildApplet("Welririx.EventMaintenance.FormulaPopupApplet", l_objCallback,
				true ,
				"Welririx.MeterManagement.Water.WaterMeterAnalysis" ,
				"UponCycleReadingApprovalFormula" ,
				l_iKey,
				0 ,
				"Select a formula",
				0,
				0,
				0 );
			}
			else
			{
				l_reTemp = CallChildApplet("Welririx.EventMaintenance.FormulaPopupApplet", 
					l_objCallback,
					true ,
					"Welririx.MeterManagement.Water.WaterMeterAnalysis" ,
					"UponCycleReadingApprovalFormula" ,
					0 ,
					"Select a formula",
					0,
					0,
					0 );
			}
			return l_reTemp;
		}

		/// <summary>
		/// Same flow as OnAddFormulaCycle, but for the additional-read approval formula and its
		/// box. The choice returns through OnCloseFormulaAdditionalPopup.
		/// </summary>
		public Result OnAddFormulaAdditional()
		{
			Result		l_reTemp				= Result.Success;

			EventDelegate l_objCallback			= new EventDelegate(OnCloseFormulaAdditionalPopup);

			int l_iKey							= 0;
			string l_sDisplayName				= NullDefault.StringDefault;
			if (!string.IsNullOrEmpty(ControlValues["ebformulaAdditionalRead"] as string))
			{
				l_sDisplayName					= ControlValues["ebformulaAdditionalRead"] as string;
				l_iKey							= GetHandlerKey(l_sDisplayName);
			}
			if (l_iKey != 0)
			{
				l_reTemp = CallChildApplet("Welririx.EventMaintenance.FormulaPopupApplet", 
					l_objCallback,
					true ,
					"Welririx.MeterManagement.Water.WaterMeterAnalysis" ,
					"UponAdditionalReadingApprovalFormula" ,
					l_iKey,
					0 ,
					"Select a formula",
					0,
					0,
					0 );
			}
			else
			{
				l_reTemp = CallChildApplet("Welririx.EventMaintenance.FormulaPopupApplet", 
					l_objCallback,
					true ,
					"Welririx.MeterManagement.Water.WaterMeterAnalysis" ,
					"UponAdditionalReadingApprovalFormula" ,
					0 ,
					"Select a formula",
					0,
					0,
					0 );
			}
			return l_reTemp;
		}

		/// <summary>
		/// Clears an approval handler whose display name is blank after trimming, so a name erased
		/// on the page also drops the stored handler. A missing setup component returns Success.
		/// </summary>
		public Result OnConditionFormulaChange()
		{
			Result l_reTemp						= Result.Success;

			IReadingReviewSetup l_objRRSetup	= CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
			
			if (l_objRRSetup != null)
			{
				if (l_objRRSetup.UponAdditionalReadApproval.HandlerDisplayName.Trim().Length == 0)
				{
					l_reTemp					= l_reTemp + l_objRRSetup.UponAdditionalReadApproval.Clear();
				}
				if (l_objRRSetup.UponCycleReadApproval.HandlerDisplayName.Trim().Length == 0)
				{	
					l_reTemp					= l_reTemp + l_objRRSetup.UponCycleReadApproval.Clear();
				}
			}
            return l_reTemp;
		}

        /// <summary>
        /// Acts only when exactly two values come back. The first is the chosen handler key: its
        /// display name is shown in the box and the key is stored on the setup's cycle-read
        /// approval.
        /// </summary>
        public Result OnCloseFormulaCyclePopup(params object[] vals)
        {
            Result l_reTemp = Result.Success;
            if (vals.Length == 2)
            {
				SetControlValueContaining("ebformulaCycleRead", GetHandlerDisplayName((int) vals[0]));
                IReadingReviewSetup l_objRRSetup = CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
                if (l_objRRSetup != null)
                {
                    l_objRRSetup.UponCycleReadApproval.HandlerKey = (int)vals[0];
                }
            }
            return l_reTemp;
        }
		/// <summary>
		/// Same as the cycle callback, but it updates the additional-read box and the setup's
		/// additional-read approval.
		/// </summary>
		public Result OnCloseFormulaAdditionalPopup(params object[] vals)
		{
			Result l_reTemp = Result.Success;
			if (vals.Length == 2)
			{
				SetControlValue("ebformulaAdditionalRead", GetHandlerDisplayName((int) vals[0]));
				IReadingReviewSetup l_objRRSetup = CompList.GetByID(m_READING_REVIEW_SETUP) as IReadingReviewSetup;
				if (l_objRRSetup != null)
				{
					l_objRRSetup.UponAdditionalReadApproval.HandlerKey = (int)vals[0];
				}
			}
			return l_reTemp;
		}

        /// <summary>
        /// Loads a new event-handler component by key. If the load fails, it returns an empty
        /// string.
        /// </summary>
        private string GetHandlerDisplayName(int handlerKey)
        {
            string l_sDisplayName = string.Empty;
            IEventHandler l_objEventHandler = NewComponent("Welririx.Core.EventHandler") as IEventHandler;
            l_objEventHandler.HandlerKey = handlerKey;
            Result l_Result = l_objEventHandler.LoadByKey();
            if (l_Result.IsSuccess)
            {
                l_sDisplayName = l_objEventHandler.HandlerDisplayName;
            }
            return l_sDisplayName;
        }

        /// <summary>
        /// Finds the handler whose display name matches exactly and returns the first match's key.
        /// It returns 0 when nothing matches or the load fails, and the formula handlers treat 0 as
        /// no key.
        /// </summary>
        private int GetHandlerKey(string displayName)
        {
            int l_iHandlerKey = 0;

            IEventHandlerCollection l_objEventHandlerCollection = NewComponent("Welririx.Core.EventHandlerCollection") as IEventHandlerCollection;
            DBOperativeCollection l_objDBOperativeCollection = new DBOperativeCollection();
            l_objDBOperativeCollection.Add(new IDOperativeByCommonID("Core", "EventHandler.HandlerDisplayName", ComparisonOperator.EqualTo,
                displayName));

            Result l_Result = l_objEventHandlerCollection.Load(l_objDBOperativeCollection);
            if (l_Result.IsSuccess && l_objEventHandlerCollection.List.Count > 0)
            {
                l_iHandlerKey = l_objEventHandlerCollection[0].HandlerKey;
            }
            return l_iHandlerKey;
        }


		#endregion
	}
}
