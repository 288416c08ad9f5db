<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.ShowPriorityLevelPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.ShowPriorityLevelPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Show Priority Level" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="PriorityLevelRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="PriorityLevelRecordControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="PriorityLevelRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:PriorityLevelRecordControl id="PriorityLevelRecordControl" runat="server">
<div><asp:Literal id="PriorityLevelTitle" runat="server" Text="Priority Level" /> <asp:ImageButton id="PriorityLevelDialogEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></div>
<div><asp:Literal id="PriorityLevelLabel" runat="server" Text="Priority Level" /> <asp:Literal id="PriorityLevel" runat="server" /></div>
</rc:PriorityLevelRecordControl>
<div><uc:ThemeButton id="OKButton" runat="server" Button-Text="OK" /> <uc:ThemeButton id="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" /></div>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
