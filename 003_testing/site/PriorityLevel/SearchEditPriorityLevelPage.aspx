<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.SearchEditPriorityLevelPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.SearchEditPriorityLevelPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Search Edit Priority Level" /></title></head>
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
<div><asp:Literal id="PriorityLevelTitle" runat="server" Text="Priority Level" /> <asp:TextBox id="PriorityLevelSearchArea" runat="server" /> <AJAX:AutoCompleteExtender id="PriorityLevelSearchAreaAutoCompleteExtender" runat="server" TargetControlID="PriorityLevelSearchArea" ServiceMethod="GetAutoCompletionList_PriorityLevelSearchArea" MinimumPrefixLength="2" /> <uc:ThemeButton id="PriorityLevelSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /> <uc:ThemeButton id="PriorityLevelFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></div>
<div><asp:Literal id="PriorityLevelLabel" runat="server" Text="Priority Level" /> <asp:ListBox id="PriorityLevelFilter" runat="server" SelectionMode="Multiple" Rows="4" /> <asp:ImageButton id="PriorityLevelNewButton" runat="server" AlternateText="New" CausesValidation="false" /> <asp:ImageButton id="PriorityLevelCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /> <asp:ImageButton id="PriorityLevelDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton id="PriorityLevelSaveButton" runat="server" AlternateText="Save" /> <asp:ImageButton id="PriorityLevelRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" /> <asp:ImageButton id="PriorityLevelResetButton" runat="server" AlternateText="Reset" CausesValidation="false" /></div>
<div><uc:PaginationShort id="PriorityLevelPagination" runat="server" /></div>
<asp:Panel id="PriorityLevelRecordControlPanel" runat="server">
<div><asp:Literal id="PriorityLevelLabel1" runat="server" Text="Priority Level" /> <asp:TextBox id="PriorityLevel" runat="server" /> <Sample:RequiredFieldValidator id="PriorityLevelRequiredFieldValidator" runat="server" ControlToValidate="PriorityLevel" ErrorMessage="Priority Level is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="PriorityLevelTextBoxMaxLengthValidator" runat="server" ControlToValidate="PriorityLevel" MaxLength="25" ErrorMessage="Priority Level is too long (at most 25 characters)." Text="*" Display="Dynamic" /></div>
</asp:Panel>
</rc:PriorityLevelRecordControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
