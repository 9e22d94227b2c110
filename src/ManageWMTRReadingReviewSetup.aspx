<%@ Page Language="C#" Inherits="Welririx.MeterManagement.Water.ManageWMTRReadingReviewSetupApplet" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx.Framework" %>
<table>
	<tr>
		<td><wx:Tree id="trWaterMeterTypes" runat="server" /></td>
		<td><wx:UserControlContainer id="uccInformation" runat="server" /></td>
	</tr>
</table>
