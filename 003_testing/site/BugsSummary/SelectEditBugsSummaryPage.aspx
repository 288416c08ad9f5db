<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.SelectEditBugsSummaryPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.SelectEditBugsSummaryPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Select Edit Bugs Summary" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="BugsSummaryRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="BugsSummaryRecordControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="BugsSummaryRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:BugsSummaryRecordControl id="BugsSummaryRecordControl" runat="server">
<div><asp:Literal id="BugsSummaryTitle" runat="server" Text="Bugs Summary" /> <asp:TextBox id="BugsSummarySearchArea" runat="server" /> <AJAX:AutoCompleteExtender id="BugsSummarySearchAreaAutoCompleteExtender" runat="server" TargetControlID="BugsSummarySearchArea" ServiceMethod="GetAutoCompletionList_BugsSummarySearchArea" MinimumPrefixLength="2" /> <uc:ThemeButton id="BugsSummarySearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /> <uc:ThemeButton id="BugsSummaryFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></div>
<div><asp:Literal id="userIDLabel" runat="server" Text="User" /> <asp:ListBox id="userIDFilter" runat="server" SelectionMode="Multiple" Rows="4" /></div>
<div><asp:Literal id="PriorityIDLabel" runat="server" Text="Priority" /> <asp:ListBox id="PriorityIDFilter" runat="server" SelectionMode="Multiple" Rows="4" /> <asp:ImageButton id="BugsSummaryNewButton" runat="server" AlternateText="New" CausesValidation="false" /> <asp:ImageButton id="BugsSummaryCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /> <asp:ImageButton id="BugsSummaryDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton id="BugsSummarySaveButton" runat="server" AlternateText="Save" /> <asp:ImageButton id="BugsSummaryRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" /> <asp:ImageButton id="BugsSummaryResetButton" runat="server" AlternateText="Reset" CausesValidation="false" /></div>
<div><uc:PaginationShort id="BugsSummaryPagination" runat="server" /></div>
<asp:Panel id="BugsSummaryRecordControlPanel" runat="server">
<div><asp:Literal id="DateLabel" runat="server" Text="Date" /> <asp:TextBox id="Date1" runat="server" /> <app:CalendarExtendarClass id="Date1CalendarExtender" runat="server" /> <Sample:RequiredFieldValidator id="Date1RequiredFieldValidator" runat="server" ControlToValidate="Date1" ErrorMessage="Date is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="Date1TextBoxMaxLengthValidator" runat="server" ControlToValidate="Date1" MaxLength="20" ErrorMessage="Date is too long (at most 20 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="BugIdLabel" runat="server" Text="Bug ID" /> <asp:Literal id="BugId" runat="server" /></div>
<div><asp:Literal id="userIDLabel1" runat="server" Text="User" /> <asp:Literal id="UserId1" runat="server" /></div>
<div><asp:Literal id="PriorityIDLabel1" runat="server" Text="Priority" /> <asp:DropDownList id="PriorityID" runat="server" /> <app:FvLlsHyperLink id="PriorityIDFvLlsHyperLink" runat="server" Text="..." Target="_blank" onclick="window.open(this.href, '_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;" NavigateUrl="~/Shared/LargeListSelector.aspx?Table=PriorityLevel&amp;Field=PriorityID&amp;DisplayField=PriorityLevel&amp;Target=PriorityID" /> <Sample:RequiredFieldValidator id="PriorityIDRequiredFieldValidator" runat="server" ControlToValidate="PriorityID" ErrorMessage="Priority is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></div>
<div><asp:Literal id="StatusIDLabel" runat="server" Text="Status" /> <asp:DropDownList id="StatusID" runat="server" /> <app:FvLlsHyperLink id="StatusIDFvLlsHyperLink" runat="server" Text="..." Target="_blank" onclick="window.open(this.href, '_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;" NavigateUrl="~/Shared/LargeListSelector.aspx?Table=Status&amp;Field=StatusID&amp;DisplayField=Status&amp;Target=StatusID" /> <Sample:RequiredFieldValidator id="StatusIDRequiredFieldValidator" runat="server" ControlToValidate="StatusID" ErrorMessage="Status is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></div>
<div><asp:Literal id="AssignedLabel" runat="server" Text="Assigned To" /> <asp:DropDownList id="Assigned" runat="server" /> <app:FvLlsHyperLink id="AssignedFvLlsHyperLink" runat="server" Text="..." Target="_blank" onclick="window.open(this.href, '_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;" NavigateUrl="~/Shared/LargeListSelector.aspx?Table=Users&amp;Field=UserID&amp;DisplayField=LastName&amp;Target=Assigned" /></div>
<div><asp:Literal id="FixedByLabel" runat="server" Text="Fixed By" /> <asp:DropDownList id="FixedBy" runat="server" /> <app:FvLlsHyperLink id="FixedByFvLlsHyperLink" runat="server" Text="..." Target="_blank" onclick="window.open(this.href, '_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;" NavigateUrl="~/Shared/LargeListSelector.aspx?Table=Users&amp;Field=UserID&amp;DisplayField=LastName&amp;Target=FixedBy" /></div>
<div><asp:Literal id="DescriptionLabel" runat="server" Text="Description" /> <asp:TextBox id="Description" runat="server" Columns="60" /> <BaseClasses:TextBoxMaxLengthValidator id="DescriptionTextBoxMaxLengthValidator" runat="server" ControlToValidate="Description" MaxLength="450" ErrorMessage="Description is too long (at most 450 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="EnvironmentLabel" runat="server" Text="Environment" /> <asp:TextBox id="Environment" runat="server" Columns="60" /> <BaseClasses:TextBoxMaxLengthValidator id="EnvironmentTextBoxMaxLengthValidator" runat="server" ControlToValidate="Environment" MaxLength="450" ErrorMessage="Environment is too long (at most 450 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="StepsToReproduceLabel" runat="server" Text="Steps To Reproduce" /> <asp:TextBox id="StepsToReproduce" runat="server" Columns="60" /> <BaseClasses:TextBoxMaxLengthValidator id="StepsToReproduceTextBoxMaxLengthValidator" runat="server" ControlToValidate="StepsToReproduce" MaxLength="450" ErrorMessage="Steps To Reproduce is too long (at most 450 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="NoteLabel" runat="server" Text="Note" /> <FCKeditorV2:FCKeditor id="Note" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /></div>
<div><asp:Literal id="ImageAttachmentLabel" runat="server" Text="Image Attachment" /> <asp:FileUpload id="ImageAttachment" runat="server" /></div>
</asp:Panel>
</rc:BugsSummaryRecordControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
