<%@ Control Language="C#" Inherits="Welririx.MeterManagement.Water.ManageWMTRReadingReviewInformation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx.Framework" %>
<wx:GroupArea id="gaMain" runat="server">
	<wx:GroupArea id="gaMeterType" runat="server">
		<wx:Label id="Label1" runat="server" Text="Meter Type" />
		<wx:EditBox id="ebMeterType" runat="server" CommonID="ReadingReviewSetup.MeterType.Code" />
		<wx:Label id="lblDefault" runat="server" />
	</wx:GroupArea>
	<wx:GroupArea id="gaExceptionColors" runat="server">
		<div>
			<wx:Label id="lbl1" runat="server" Text="Highest" />
			<wx:EditBox id="ebHighestUsage" runat="server" CommonID="ReadingReviewSetup.HighestUsage" />
			<wx:ColorSelector id="clrTxtHighestUsage" runat="server" CommonID="ReadingReviewSetup.High3Text" />
			<wx:ColorSelector id="clrBkHighestUsage" runat="server" CommonID="ReadingReviewSetup.High3Background" />
			<wx:DropDownBox id="ddDefaultAction7" runat="server" CommonID="ReadingReviewSetup.High3DefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess7" runat="server" CommonID="ReadingReviewSetup.High3Process" />
		</div>
		<div>
			<wx:Label id="lbl2" runat="server" Text="Higher" />
			<wx:EditBox id="ebHigherUsage" runat="server" CommonID="ReadingReviewSetup.HigherUsage" />
			<wx:ColorSelector id="clrTxtHigherUsage" runat="server" CommonID="ReadingReviewSetup.High2Text" />
			<wx:ColorSelector id="clrBkHigherUsage" runat="server" CommonID="ReadingReviewSetup.High2Background" />
			<wx:DropDownBox id="ddDefaultAction6" runat="server" CommonID="ReadingReviewSetup.High2DefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess6" runat="server" CommonID="ReadingReviewSetup.High2Process" />
		</div>
		<div>
			<wx:Label id="lbl3" runat="server" Text="High" />
			<wx:EditBox id="ebHighUsage" runat="server" CommonID="ReadingReviewSetup.HighUsage" />
			<wx:ColorSelector id="clrTxtHighUsage" runat="server" CommonID="ReadingReviewSetup.High1Text" />
			<wx:ColorSelector id="clrBkHighUsage" runat="server" CommonID="ReadingReviewSetup.High1Background" />
			<wx:DropDownBox id="ddDefaultAction5" runat="server" CommonID="ReadingReviewSetup.Hi1DefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess5" runat="server" CommonID="ReadingReviewSetup.High1Process" />
		</div>
		<div>
			<wx:Label id="lbl4" runat="server" Text="Normal" />
			<wx:EditBox id="ebNormalUsage" runat="server" CommonID="ReadingReviewSetup.NormalUsage" />
		</div>
		<div>
			<wx:Label id="lbl5" runat="server" Text="Low" />
			<wx:EditBox id="ebLowUsage" runat="server" CommonID="ReadingReviewSetup.LowUsage" />
			<wx:ColorSelector id="clrTxtLowUsage" runat="server" CommonID="ReadingReviewSetup.Low1Text" />
			<wx:ColorSelector id="clrBkLowUsage" runat="server" CommonID="ReadingReviewSetup.Low1Background" />
			<wx:DropDownBox id="ddDefaultAction8" runat="server" CommonID="ReadingReviewSetup.Low1DefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess8" runat="server" CommonID="ReadingReviewSetup.Low1Process" />
		</div>
		<div>
			<wx:Label id="lbl6" runat="server" Text="Lower" />
			<wx:EditBox id="ebLowerUsage" runat="server" CommonID="ReadingReviewSetup.LowerUsage" />
			<wx:ColorSelector id="clrTxtLowerUsage" runat="server" CommonID="ReadingReviewSetup.Low2Text" />
			<wx:ColorSelector id="clrBkLowerUsage" runat="server" CommonID="ReadingReviewSetup.Low2Background" />
			<wx:DropDownBox id="ddDefaultAction9" runat="server" CommonID="ReadingReviewSetup.Low2DefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess9" runat="server" CommonID="ReadingReviewSetup.Low2Process" />
		</div>
		<div>
			<wx:Label id="lbl7" runat="server" Text="Lowest" />
			<wx:EditBox id="ebLowestUsage" runat="server" CommonID="ReadingReviewSetup.LowestUsage" />
			<wx:ColorSelector id="clrTxtLowestUsage" runat="server" CommonID="ReadingReviewSetup.Low3Text" />
			<wx:ColorSelector id="clrBkLowestUsage" runat="server" CommonID="ReadingReviewSetup.Low3Background" />
			<wx:DropDownBox id="ddDefaultAction10" runat="server" CommonID="ReadingReviewSetup.Low3DefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess10" runat="server" CommonID="ReadingReviewSetup.Low3Process" />
		</div>
		<div>
			<wx:Label id="lblNoReading" runat="server" Text="No Current Reading" />
			<wx:ColorSelector id="clrBkNoCurrentReading" runat="server" CommonID="ReadingReviewSetup.NoReadingBackground" />
			<wx:DropDownBox id="ddDefaultAction1" runat="server" CommonID="ReadingReviewSetup.NoReadingDefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess1" runat="server" CommonID="ReadingReviewSetup.NoReadingProcess" />
		</div>
		<div>
			<wx:Label id="lblNoAccount" runat="server" Text="No Account" />
			<wx:ColorSelector id="clrTxtNoAcct" runat="server" CommonID="ReadingReviewSetup.NoAccountText" />
			<wx:ColorSelector id="clrBkNoAcct" runat="server" CommonID="ReadingReviewSetup.NoAccountBackground" />
			<wx:DropDownBox id="ddDefaultAction2" runat="server" CommonID="ReadingReviewSetup.NoAccountDefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess2" runat="server" CommonID="ReadingReviewSetup.NoAccountProcess" />
		</div>
		<div>
			<wx:Label id="lblZeroUsage" runat="server" Text="Zero Usage" />
			<wx:ColorSelector id="clrTxtZeroUsage" runat="server" CommonID="ReadingReviewSetup.ZeroUsageText" />
			<wx:ColorSelector id="clrBkZeroUsage" runat="server" CommonID="ReadingReviewSetup.ZeroUsageBackground" />
			<wx:DropDownBox id="ddDefaultAction3" runat="server" CommonID="ReadingReviewSetup.ZeroUsageDefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess3" runat="server" CommonID="ReadingReviewSetup.ZeroUsageProcess" />
		</div>
		<div>
			<wx:Label id="lblNegativeUsage" runat="server" Text="Negative Usage" />
			<wx:ColorSelector id="clrTxtNegUsage" runat="server" CommonID="ReadingReviewSetup.NegativeUsageText" />
			<wx:ColorSelector id="clrBkNegUsage" runat="server" CommonID="ReadingReviewSetup.NegativeUsageBackground" />
			<wx:DropDownBox id="ddDefaultAction4" runat="server" CommonID="ReadingReviewSetup.NegativeUsageDefaultAction">
				<wx:DropDownItem Text="Accept" Value="ACCEPT" />
				<wx:DropDownItem Text="Re-read" Value="REREAD" />
			</wx:DropDownBox>
			<wx:DropDownBox id="ddProcess4" runat="server" CommonID="ReadingReviewSetup.NegativeUsageProcess" />
		</div>
		<div>
			<wx:Label id="lblEstReading" runat="server" Text="Estimated Reading" />
			<wx:ColorSelector id="clrTxtEstReading" runat="server" CommonID="ReadingReviewSetup.EstimatedText" />
			<wx:ColorSelector id="clrBkEstReading" runat="server" CommonID="ReadingReviewSetup.EstimatedBackground" />
		</div>
		<wx:TextTemplate id="ttDefaultColors" runat="server">
			<wx:Label id="labelDefaultColors" runat="server" Text="Use Default Colors" OnClick="OnClickSetupUseDefaultColors" />
		</wx:TextTemplate>
	</wx:GroupArea>
	<wx:GroupArea id="gaServiceRequest" runat="server">
		<div><wx:Label id="Label5" runat="server" Text="Re-read Request Type" /> <wx:EditBox id="ebRequestType" runat="server" OnClick="OnRequestTypePopup" /></div>
		<div><wx:Label id="Label3" runat="server" Text="Cancel Re-read Resolution Code" /> <wx:EditBox id="ebCancelRereadResoultion" runat="server" CommonID="ReadingReviewSetup.CancelRereadResolutionCode.Code" /></div>
		<div><wx:Label id="Label4" runat="server" Text="Mark Re-read As Cycle" /> <wx:CheckBox id="cbMarkReread" runat="server" CommonID="ReadingReviewSetup.MarkRereadAsCycle" /></div>
		<div><wx:Label id="Label2" runat="server" Text="Days Back For Current Reading" /> <wx:EditBox id="ebCurrentReadingPastDays" runat="server" CommonID="ReadingReviewSetup.DaysBackForCurrentReading" /></div>
		<div>Upon Cycle Read Approval <wx:EditBox id="ebformulaCycleRead" runat="server" CommonID="ReadingReviewSetup.UponCycleReadApproval.HandlerDisplayName" OnClick="OnAddFormulaCycle" OnChange="OnConditionFormulaChange" /></div>
		<div>Upon Additional Read Approval <wx:EditBox id="ebformulaAdditionalRead" runat="server" CommonID="ReadingReviewSetup.UponAdditionalReadApproval.HandlerDisplayName" OnClick="OnAddFormulaAdditional" OnChange="OnConditionFormulaChange" /></div>
	</wx:GroupArea>
	<wx:TextTemplate id="ttCommentsLink" runat="server">
		<wx:Label id="lblAddViewComments" runat="server" OnClick="OnClickComments" />
	</wx:TextTemplate>
	<wx:GroupArea id="gaComments" runat="server">
		<wx:UserControlContainer id="uccComments" runat="server" />
	</wx:GroupArea>
</wx:GroupArea>
