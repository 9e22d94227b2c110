/*
 * Declares the labels, edit boxes, color selectors, drop-downs, group areas and other controls of
 * a user control as protected fields, and wires its page events; it loads and saves no data
 * itself. ASP.NET fills each field only when the control's markup declares a control with exactly
 * the same ID, so a field whose name matches no ID stays null. OnInit runs InitializeComponent
 * before the base Init, which subscribes Page_Load to Load and ebRequestType_TextChanged to that
 * edit box's TextChanged event. Both subscribed handlers have empty bodies, so the control's
 * display comes from its markup and its bound controls.
 */
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.ServerApplication;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.UI;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	///		Summary description for ManageWMTRReadingReviewInformation.
	/// </summary>
	public class ManageWMTRReadingReviewInformation : System.Web.UI.UserControl
	{
		/// <summary>
		/// Controls that share a suffix belong together, such as lblZeroUsage with clrBkZeroUsage
		/// and clrTxtZeroUsage; each selector of a pair is its own field and binds on its own.
		/// </summary>
		protected Welririx.UI.Web.Controls.Label lblNoReading;
		protected Welririx.UI.Web.Controls.Label lblZeroUsage;
		protected Welririx.UI.Web.Controls.Label lblNegativeUsage;
		protected Welririx.UI.Web.Controls.TextTemplate ttDefaultColors;
		protected Welririx.UI.Web.Controls.Label lblNoAccount;
		protected Welririx.UI.Web.Controls.Label lblEstReading;
		/// <summary>
		/// The edit boxes ebHighestUsage through ebLowestUsage cover seven levels, while clrBk and
		/// clrTxt selectors are declared for six of them; ebNormalUsage has no selector pair.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebHighestUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkNoCurrentReading;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkZeroUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkNegUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkNoAcct;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkEstReading;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkHighestUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtZeroUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtNegUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtNoAcct;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtEstReading;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtHighestUsage;
		protected Welririx.UI.Web.Controls.EditBox ebHigherUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtHigherUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkHigherUsage;
		protected Welririx.UI.Web.Controls.EditBox ebHighUsage;
		protected Welririx.UI.Web.Controls.EditBox ebNormalUsage;
		protected Welririx.UI.Web.Controls.EditBox ebLowUsage;
		protected Welririx.UI.Web.Controls.EditBox ebLowerUsage;
		protected Welririx.UI.Web.Controls.EditBox ebLowestUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtHighUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtLowUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtLowerUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrTxtLowestUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkHighUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkLowUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkLowerUsage;
		protected Welririx.UI.Web.Controls.ColorSelector clrBkLowestUsage;
		/// <summary>
		/// These numbered labels are bound by ID like every other field, so renaming one here
		/// without renaming its markup ID leaves it null.
		/// </summary>
		protected Welririx.UI.Web.Controls.Label lbl1;
		protected Welririx.UI.Web.Controls.Label lbl2;
		protected Welririx.UI.Web.Controls.Label lbl3;
		protected Welririx.UI.Web.Controls.Label lbl4;
		protected Welririx.UI.Web.Controls.Label lbl5;
		protected Welririx.UI.Web.Controls.Label lbl6;
		protected Welririx.UI.Web.Controls.Label lbl7;
		protected Welririx.UI.Web.Controls.EditBox ebRequestType;
		protected Welririx.UI.Web.Controls.GroupArea gaServiceRequest;
		protected Welririx.UI.Web.Controls.GroupArea gaComments;
		protected Welririx.UI.Web.Controls.GroupArea gaMain;
		protected Welririx.UI.Web.Controls.GroupArea gaMeterType;
		protected Welririx.UI.Web.Controls.EditBox ebMeterType;
		protected Welririx.UI.Web.Controls.Label lblDefault;
		protected Welririx.UI.Web.Controls.Label Label1;
		protected Welririx.UI.Web.Controls.Label Label2;
		protected Welririx.UI.Web.Controls.Label Label3;
		protected Welririx.UI.Web.Controls.Label Label4;
		/// <summary>
		/// ddDefaultAction1 to ddDefaultAction10 and ddProcess1 to ddProcess10 share the numbers 1
		/// to 10, so each number names one default-action drop-down and one process drop-down.
		/// </summary>
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction1;
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction2;
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction3;
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction4;
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction5;
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction6;
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction7;
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction8;
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction9;
		protected Welririx.UI.Web.Controls.DropDownBox ddDefaultAction10;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess1;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess2;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess3;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess4;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess5;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess6;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess7;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess8;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess9;
		protected Welririx.UI.Web.Controls.DropDownBox ddProcess10;
		protected Welririx.UI.Web.Controls.TextTemplate ttCommentsLink;
		protected Welririx.UI.Web.Controls.UserControlContainer uccComments;
		protected Welririx.UI.Web.Controls.EditBox ebCurrentReadingPastDays;
		/// <summary>
		/// The field name must match the markup ID character for character, including its current
		/// spelling, or the field is not bound.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebCancelRereadResoultion;
		protected Welririx.UI.Web.Controls.Label Label5;
		protected Welririx.UI.Web.Controls.CheckBox cbMarkReread;
		protected Welririx.UI.Web.Controls.GroupArea gaExceptionColors;

		/// <summary>
		/// Subscribed to Load in InitializeComponent, so it runs on every request for the control,
		/// postbacks included, after the child controls above have been bound.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent must run here, before Load is raised, or Page_Load and the
		/// TextChanged handler would never be subscribed and would not run.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Runs after the handlers are attached, so the control's Init event fires to any
			// outside subscribers with the wiring already in place.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// hook up the event handlers.
			this.ebRequestType.TextChanged += new System.EventHandler (this.ebRequestType_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Not subscribed in InitializeComponent, so no event invokes this method.
		/// </summary>
		private void htmlComments_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Called through TextChanged on ebRequestType during a postback in which that edit box's
		/// text changed.
		/// </summary>
		private void ebRequestType_TextChanged(object sender, System.EventArgs e)
		{

		}
	}
}
