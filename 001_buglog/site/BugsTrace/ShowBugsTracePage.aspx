<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.ShowBugsTracePage" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.ShowBugsTracePage" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Bug</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Bug" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="BugsTraceRecordControl1UpdateProgress" runat="server" AssociatedUpdatePanelID="BugsTraceRecordControl1UpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="BugsTraceRecordControl1UpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:BugsTraceRecordControl1 ID="BugsTraceRecordControl1" runat="server">
  <h2><asp:Literal ID="BugsTraceTitle1" runat="server" Text="Bug" /> <asp:ImageButton ID="BugsTraceDialogEditButton1" runat="server" AlternateText="Edit" ToolTip="Edit" CausesValidation="false" /></h2>
  <table>
    <tr><th><asp:Literal ID="DataLabel1" runat="server" Text="Data" /></th><td><asp:Literal ID="Data2" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="PriorityLabel1" runat="server" Text="Priority" /></th><td><asp:Literal ID="Priority1" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="StatusLabel1" runat="server" Text="Status" /></th><td><asp:Literal ID="Status1" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="AssignedToLabel1" runat="server" Text="Assigned To" /></th><td><asp:Literal ID="AssignedTo1" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="FixedByLabel1" runat="server" Text="Fixed By" /></th><td><asp:Literal ID="FixedBy1" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="BugDescriptionLabel1" runat="server" Text="Bug Description" /></th><td><asp:Literal ID="BugDescription1" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="EnviromentLabel1" runat="server" Text="Enviroment" /></th><td><asp:Literal ID="Enviroment1" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="StepsToReproduceLabel1" runat="server" Text="Steps To Reproduce" /></th><td><asp:Literal ID="StepsToReproduce1" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="NoteLabel1" runat="server" Text="Note" /></th><td><asp:Literal ID="Note1" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="UserIDLabel1" runat="server" Text="User" /></th><td><asp:Literal ID="UserId2" runat="server" Text="" /></td></tr>
  </table>
</buglog:BugsTraceRecordControl1>
</ContentTemplate></asp:UpdatePanel>
<p><uc:ThemeButton ID="OKButton" runat="server" Button-Text="OK" Button-CausesValidation="false" /> <uc:ThemeButton ID="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" /></p>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
