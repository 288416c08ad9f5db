<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.BugsSummaryWebReport" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.BugsSummaryWebReport" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Bugs Summary Web Report" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="BugsSummaryTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="BugsSummaryTableControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="BugsSummaryTableControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:BugsSummaryTableControl id="BugsSummaryTableControl" runat="server">
<div><asp:Literal id="BugsSummaryTitle" runat="server" Text="Bugs Summary" /> <asp:Label id="BugsSummaryTotalItems" runat="server" /> <asp:TextBox id="BugsSummarySearchArea" runat="server" /> <AJAX:AutoCompleteExtender id="BugsSummarySearchAreaAutoCompleteExtender" runat="server" TargetControlID="BugsSummarySearchArea" ServiceMethod="GetAutoCompletionList_BugsSummarySearchArea" MinimumPrefixLength="2" /> <uc:ThemeButton id="BugsSummarySearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /> <uc:ThemeButton id="BugsSummaryFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></div>
<div><asp:Literal id="BugIdLabel1" runat="server" Text="Bug ID" /> <asp:TextBox id="BugIdFromFilter" runat="server" /> <asp:Label id="BugIdRangeFilterText" runat="server" Text="to" /> <asp:TextBox id="BugIdToFilter" runat="server" /></div>
<div><asp:Literal id="DateLabel1" runat="server" Text="Date" /> <asp:TextBox id="DateFromFilter" runat="server" /> <app:CalendarExtendarClass id="DateFromFilterCalenderExtender" runat="server" /> <asp:Label id="DateRangeFilterText" runat="server" Text="to" /> <asp:TextBox id="DateToFilter" runat="server" /> <app:CalendarExtendarClass id="DateToFilterCalenderExtender" runat="server" /></div>
<div><asp:Literal id="userIDLabel" runat="server" Text="User" /> <asp:DropDownList id="userIDFilter" runat="server" /></div>
<div><asp:Literal id="PriorityIDLabel" runat="server" Text="Priority" /> <asp:DropDownList id="PriorityIDFilter" runat="server" /></div>
<div><asp:Literal id="StatusIDLabel1" runat="server" Text="Status" /> <asp:DropDownList id="StatusIDFilter" runat="server" /></div>
<div><asp:Literal id="AssignedLabel1" runat="server" Text="Assigned To" /> <asp:DropDownList id="AssignedFilter" runat="server" /></div>
<div><asp:Literal id="FixedByLabel1" runat="server" Text="Fixed By" /> <asp:DropDownList id="FixedByFilter" runat="server" /> <asp:ImageButton id="BugsSummaryPDFButton" runat="server" AlternateText="PDF" CausesValidation="false" /> <asp:ImageButton id="BugsSummaryExportExcelButton" runat="server" AlternateText="Excel" CausesValidation="false" /> <asp:ImageButton id="BugsSummaryExportButton" runat="server" AlternateText="CSV" CausesValidation="false" /></div>
<div><uc:Pagination id="BugsSummaryPagination" runat="server" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th><asp:Literal id="DateLabel" runat="server" Text="Date" /></th><th><asp:LinkButton id="BugIdLabel" runat="server" Text="Bug ID" CausesValidation="false" /></th><th><asp:Literal id="userIDLabel1" runat="server" Text="User" /></th><th><asp:Literal id="PriorityIDLabel1" runat="server" Text="Priority" /></th><th><asp:Literal id="StatusIDLabel" runat="server" Text="Status" /></th><th><asp:Literal id="AssignedLabel" runat="server" Text="Assigned To" /></th><th><asp:Literal id="FixedByLabel" runat="server" Text="Fixed By" /></th><th><asp:Literal id="DescriptionLabel" runat="server" Text="Description" /></th><th><asp:Literal id="EnvironmentLabel" runat="server" Text="Environment" /></th><th><asp:Literal id="StepsToReproduceLabel" runat="server" Text="Steps To Reproduce" /></th><th><asp:Literal id="NoteLabel" runat="server" Text="Note" /></th><th><asp:Literal id="ImageAttachmentLabel" runat="server" Text="Image Attachment" /></th></tr>
<asp:Repeater id="BugsSummaryTableControlRepeater" runat="server"><ItemTemplate>
<rc:BugsSummaryTableControlRow id="BugsSummaryTableControlRow" runat="server"><tr><td><asp:Literal id="Date1" runat="server" /></td><td><asp:Literal id="BugId" runat="server" /></td><td><asp:Literal id="UserId1" runat="server" /></td><td><asp:Literal id="PriorityID" runat="server" /></td><td><asp:Literal id="StatusID" runat="server" /></td><td><asp:Literal id="Assigned" runat="server" /></td><td><asp:Literal id="FixedBy" runat="server" /></td><td><asp:Literal id="Description" runat="server" /></td><td><asp:Literal id="Environment" runat="server" /></td><td><asp:Literal id="StepsToReproduce" runat="server" /></td><td><asp:Literal id="Note" runat="server" /></td><td><asp:Image id="ImageAttachment" runat="server" /></td></tr></rc:BugsSummaryTableControlRow>
</ItemTemplate></asp:Repeater>
</table>
</rc:BugsSummaryTableControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
