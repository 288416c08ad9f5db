<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.ShowStatusTablePage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.ShowStatusTablePage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Show Status Table" /></title></head>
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
<div><asp:Literal id="StatusTitle" runat="server" Text="Status" /> <asp:Label id="StatusTotalItems" runat="server" /> <asp:TextBox id="StatusSearchArea" runat="server" /> <AJAX:AutoCompleteExtender id="StatusSearchAreaAutoCompleteExtender" runat="server" TargetControlID="StatusSearchArea" ServiceMethod="GetAutoCompletionList_StatusSearchArea" MinimumPrefixLength="2" /> <uc:ThemeButton id="StatusSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /> <uc:ThemeButton id="StatusFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></div>
<div><asp:Literal id="StatusIDLabel" runat="server" Text="Status ID" /> <asp:TextBox id="StatusIDFromFilter" runat="server" /> <asp:Label id="StatusIDRangeFilterText" runat="server" Text="to" /> <asp:TextBox id="StatusIDToFilter" runat="server" /></div>
<div><asp:Literal id="StatusLabel" runat="server" Text="Status" /> <asp:DropDownList id="StatusFilter" runat="server" AutoPostBack="true" /> <asp:ImageButton id="StatusNewButton" runat="server" AlternateText="New" CausesValidation="false" /> <asp:ImageButton id="StatusEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton id="StatusCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /> <asp:ImageButton id="StatusDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton id="StatusPDFButton" runat="server" AlternateText="PDF" CausesValidation="false" /> <asp:ImageButton id="StatusWordButton" runat="server" AlternateText="Word" CausesValidation="false" /> <asp:ImageButton id="StatusExportExcelButton" runat="server" AlternateText="Excel" CausesValidation="false" /> <asp:ImageButton id="StatusExportButton" runat="server" AlternateText="CSV" CausesValidation="false" /> <asp:ImageButton id="StatusImportButton" runat="server" AlternateText="Import" CausesValidation="false" /> <asp:ImageButton id="StatusRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" /> <asp:ImageButton id="StatusResetButton" runat="server" AlternateText="Reset" CausesValidation="false" /></div>
<div><uc:Pagination id="StatusPagination" runat="server" /> <asp:CheckBox id="StatusToggleAll" runat="server" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th colspan="5"></th><th><asp:LinkButton id="StatusIDLabel1" runat="server" Text="Status ID" CausesValidation="false" /></th><th><asp:LinkButton id="StatusLabel1" runat="server" Text="Status" CausesValidation="false" /></th></tr>
<asp:Repeater id="StatusTableControlRepeater" runat="server"><ItemTemplate>
<rc:StatusTableControlRow id="StatusTableControlRow" runat="server"><tr><td><asp:CheckBox id="StatusRecordRowSelection" runat="server" /></td><td><asp:ImageButton id="StatusRowCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /></td><td><asp:ImageButton id="StatusRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /></td><td><asp:ImageButton id="StatusRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></td><td><asp:ImageButton id="StatusRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /></td><td><asp:Literal id="StatusID" runat="server" /></td><td><asp:Literal id="Status" runat="server" /></td></tr></rc:StatusTableControlRow>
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
