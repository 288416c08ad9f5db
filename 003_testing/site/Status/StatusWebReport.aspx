<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.StatusWebReport" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.StatusWebReport" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Status Web Report" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="StatusTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="StatusTableControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="StatusTableControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:StatusTableControl id="StatusTableControl" runat="server">
<div><asp:Literal id="StatusTitle" runat="server" Text="Status" /> <asp:Label id="StatusTotalItems" runat="server" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th><asp:Literal id="StatusLabel1" runat="server" Text="Status" /></th><th><asp:Literal id="StatusIDLabel1" runat="server" Text="Status ID" /></th></tr>
<asp:Repeater id="StatusTableControlRepeater" runat="server"><ItemTemplate>
<rc:StatusTableControlRow id="StatusTableControlRow" runat="server"><tr><td><asp:Literal id="Status" runat="server" /></td><td><asp:Literal id="StatusID" runat="server" /></td></tr></rc:StatusTableControlRow>
</ItemTemplate></asp:Repeater>
</table>
</rc:StatusTableControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
