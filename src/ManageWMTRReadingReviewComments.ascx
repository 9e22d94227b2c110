<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx.Framework" %>
<wx:HTMLComments id="htmlComments" runat="server" CommonID="ReadingReviewSetup.Comments" />
