<%@ Page Language="C#" Inherits="Welririx.MeterManagement.Water.ManageWMTRReadingReviewCloneApplet" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx.Framework" %>
<table>
	<tr>
		<td><wx:Label id="lblCloneMeterType" runat="server" Text="Clone Meter Type" /></td>
		<td><wx:EditBox id="ebCloneMeterType" runat="server" Enabled="false" /> <wx:Label id="lblDefault" runat="server" /></td>
	</tr>
	<tr>
		<td><wx:Label id="lblNewMeterType" runat="server" Text="New Meter Type" /></td>
		<td><wx:EditBox id="ebNewMeterType" runat="server" Required="true" CommonID="ReadingReviewSetup.MeterType.Code" /></td>
	</tr>
</table>
