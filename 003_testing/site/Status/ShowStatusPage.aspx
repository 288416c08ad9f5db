<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.ShowStatusPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.ShowStatusPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Show Status" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="StatusRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="StatusRecordControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="StatusRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:StatusRecordControl id="StatusRecordControl" runat="server">
<div><asp:Literal id="StatusTitle" runat="server" Text="Status" /> <asp:ImageButton id="StatusDialogEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></div>
<div><asp:Literal id="StatusIDLabel" runat="server" Text="Status ID" /> <asp:Literal id="StatusID" runat="server" /></div>
<div><asp:Literal id="StatusLabel" runat="server" Text="Status" /> <asp:Literal id="Status" runat="server" /></div>
</rc:StatusRecordControl>
<div><uc:ThemeButton id="OKButton" runat="server" Button-Text="OK" /> <uc:ThemeButton id="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" /></div>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
