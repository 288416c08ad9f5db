<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.SearchEditStatusPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.SearchEditStatusPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Search Edit Status" /></title></head>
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
<div><asp:Literal id="StatusTitle" runat="server" Text="Status" /> <asp:TextBox id="StatusSearchArea" runat="server" /> <AJAX:AutoCompleteExtender id="StatusSearchAreaAutoCompleteExtender" runat="server" TargetControlID="StatusSearchArea" ServiceMethod="GetAutoCompletionList_StatusSearchArea" MinimumPrefixLength="2" /> <uc:ThemeButton id="StatusSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /> <uc:ThemeButton id="StatusFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></div>
<div><asp:Literal id="StatusIDLabel" runat="server" Text="Status ID" /> <asp:TextBox id="StatusIDFromFilter" runat="server" /> <asp:Label id="StatusIDRangeFilterText" runat="server" Text="to" /> <asp:TextBox id="StatusIDToFilter" runat="server" /></div>
<div><asp:Literal id="StatusLabel" runat="server" Text="Status" /> <asp:ListBox id="StatusFilter" runat="server" SelectionMode="Multiple" Rows="4" /> <asp:ImageButton id="StatusNewButton" runat="server" AlternateText="New" CausesValidation="false" /> <asp:ImageButton id="StatusCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /> <asp:ImageButton id="StatusDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton id="StatusSaveButton" runat="server" AlternateText="Save" /> <asp:ImageButton id="StatusRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" /> <asp:ImageButton id="StatusResetButton" runat="server" AlternateText="Reset" CausesValidation="false" /></div>
<div><uc:PaginationShort id="StatusPagination" runat="server" /></div>
<asp:Panel id="StatusRecordControlPanel" runat="server">
<div><asp:Literal id="StatusIDLabel1" runat="server" Text="Status ID" /> <asp:TextBox id="StatusID" runat="server" /> <Sample:RequiredFieldValidator id="StatusIDRequiredFieldValidator" runat="server" ControlToValidate="StatusID" ErrorMessage="Status ID is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="StatusIDTextBoxMaxLengthValidator" runat="server" ControlToValidate="StatusID" MaxLength="10" ErrorMessage="Status ID is too long (at most 10 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="StatusLabel1" runat="server" Text="Status" /> <asp:TextBox id="Status" runat="server" /> <Sample:RequiredFieldValidator id="StatusRequiredFieldValidator" runat="server" ControlToValidate="Status" ErrorMessage="Status is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="StatusTextBoxMaxLengthValidator" runat="server" ControlToValidate="Status" MaxLength="25" ErrorMessage="Status is too long (at most 25 characters)." Text="*" Display="Dynamic" /></div>
</asp:Panel>
</rc:StatusRecordControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
