<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.EditPriorityLevelTablePage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.EditPriorityLevelTablePage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Edit Priority Level Table" /></title></head>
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
<div><asp:Literal id="PriorityLevelTitle" runat="server" Text="Priority Level" /> <asp:Label id="PriorityLevelTotalItems" runat="server" /> <asp:TextBox id="PriorityLevelSearchArea" runat="server" /> <uc:ThemeButton id="PriorityLevelSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /></div>
<div><asp:Literal id="PriorityLevelLabel" runat="server" Text="Priority Level" /> <asp:DropDownList id="PriorityLevelFilter" runat="server" AutoPostBack="true" /> <asp:ImageButton id="PriorityLevelAddButton" runat="server" AlternateText="Add" CausesValidation="false" /> <asp:ImageButton id="PriorityLevelEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton id="PriorityLevelDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton id="PriorityLevelSaveButton" runat="server" AlternateText="Save" /> <asp:ImageButton id="PriorityLevelRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" /> <asp:ImageButton id="PriorityLevelResetButton" runat="server" AlternateText="Reset" CausesValidation="false" /></div>
<div><uc:Pagination id="PriorityLevelPagination" runat="server" /> <asp:CheckBox id="PriorityLevelToggleAll" runat="server" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th colspan="4"></th><th><asp:LinkButton id="PriorityLevelLabel1" runat="server" Text="Priority Level" CausesValidation="false" /></th></tr>
<asp:Repeater id="PriorityLevelTableControlRepeater" runat="server"><ItemTemplate>
<rc:PriorityLevelTableControlRow id="PriorityLevelTableControlRow" runat="server"><tr><td><asp:CheckBox id="PriorityLevelRecordRowSelection" runat="server" /></td><td><asp:ImageButton id="PriorityLevelRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /></td><td><asp:ImageButton id="PriorityLevelRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></td><td><asp:ImageButton id="PriorityLevelRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /></td><td><asp:TextBox id="PriorityLevel" runat="server" /><Sample:RequiredFieldValidator id="PriorityLevelRequiredFieldValidator" runat="server" ControlToValidate="PriorityLevel" ErrorMessage="Priority Level is required." Text="*" Display="Dynamic" /></td></tr></rc:PriorityLevelTableControlRow>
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
