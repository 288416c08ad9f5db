<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.ShowBugsSummaryPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.ShowBugsSummaryPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Show Bugs Summary" /></title></head>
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
<div><asp:Literal id="BugsSummaryTitle" runat="server" Text="Bugs Summary" /> <asp:ImageButton id="BugsSummaryDialogEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></div>
<div><asp:Literal id="DateLabel" runat="server" Text="Date" /> <asp:Literal id="Date1" runat="server" /></div>
<div><asp:Literal id="BugIdLabel" runat="server" Text="Bug ID" /> <asp:Literal id="BugId" runat="server" /></div>
<div><asp:Literal id="userIDLabel" runat="server" Text="User" /> <asp:LinkButton id="UserId1" runat="server" CausesValidation="false" /></div>
<div><asp:Literal id="PriorityIDLabel" runat="server" Text="Priority" /> <asp:LinkButton id="PriorityID" runat="server" CausesValidation="false" /></div>
<div><asp:Literal id="StatusIDLabel" runat="server" Text="Status" /> <asp:LinkButton id="StatusID" runat="server" CausesValidation="false" /></div>
<div><asp:Literal id="AssignedLabel" runat="server" Text="Assigned To" /> <asp:LinkButton id="Assigned" runat="server" CausesValidation="false" /></div>
<div><asp:Literal id="FixedByLabel" runat="server" Text="Fixed By" /> <asp:LinkButton id="FixedBy" runat="server" CausesValidation="false" /></div>
<div><asp:Literal id="DescriptionLabel" runat="server" Text="Description" /> <asp:Literal id="Description" runat="server" /></div>
<div><asp:Literal id="EnvironmentLabel" runat="server" Text="Environment" /> <asp:Literal id="Environment" runat="server" /></div>
<div><asp:Literal id="StepsToReproduceLabel" runat="server" Text="Steps To Reproduce" /> <asp:Literal id="StepsToReproduce" runat="server" /></div>
<div><asp:Literal id="NoteLabel" runat="server" Text="Note" /> <asp:Literal id="Note" runat="server" /></div>
<div><asp:Literal id="ImageAttachmentLabel" runat="server" Text="Image Attachment" /> <asp:Image id="ImageAttachment" runat="server" /></div>
</rc:BugsSummaryRecordControl>
<div><uc:ThemeButton id="OKButton" runat="server" Button-Text="OK" /> <uc:ThemeButton id="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" /></div>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
