<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.PriorityLevelWebReport" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.PriorityLevelWebReport" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Priority Level Web Report" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="PriorityLevelTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="PriorityLevelTableControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="PriorityLevelTableControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:PriorityLevelTableControl id="PriorityLevelTableControl" runat="server">
<div><asp:Literal id="PriorityLevelTitle" runat="server" Text="Priority Level" /> <asp:Label id="PriorityLevelTotalItems" runat="server" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th><asp:Literal id="PriorityLevelLabel1" runat="server" Text="Priority Level" /></th></tr>
<asp:Repeater id="PriorityLevelTableControlRepeater" runat="server"><ItemTemplate>
<rc:PriorityLevelTableControlRow id="PriorityLevelTableControlRow" runat="server"><tr><td><asp:Literal id="PriorityLevel" runat="server" /></td></tr></rc:PriorityLevelTableControlRow>
</ItemTemplate></asp:Repeater>
</table>
</rc:PriorityLevelTableControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
