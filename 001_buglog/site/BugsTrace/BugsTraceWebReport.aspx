<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.BugsTraceWebReport" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.BugsTraceWebReport" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Bug Report</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Bug Report" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="BugsTraceTableControl1UpdateProgress" runat="server" AssociatedUpdatePanelID="BugsTraceTableControl1UpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="BugsTraceTableControl1UpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:BugsTraceTableControl1 ID="BugsTraceTableControl1" runat="server">
  <h2><asp:Literal ID="BugsTraceTitle1" runat="server" Text="Bug Report" /></h2>
  <table border="1" cellspacing="0" cellpadding="3">
  <tr><th><asp:LinkButton ID="DataLabel1" runat="server" Text="Data" CausesValidation="false" /></th><th><asp:LinkButton ID="PriorityLabel1" runat="server" Text="Priority" CausesValidation="false" /></th><th><asp:LinkButton ID="StatusLabel1" runat="server" Text="Status" CausesValidation="false" /></th><th><asp:LinkButton ID="AssignedToLabel" runat="server" Text="Assigned To" CausesValidation="false" /></th><th><asp:LinkButton ID="FixedByLabel" runat="server" Text="Fixed By" CausesValidation="false" /></th><th><asp:Literal ID="BugDescriptionLabel1" runat="server" Text="Bug Description" /></th><th><asp:Literal ID="EnviromentLabel1" runat="server" Text="Enviroment" /></th><th><asp:Literal ID="StepsToReproduceLabel1" runat="server" Text="Steps To Reproduce" /></th><th><asp:Literal ID="NoteLabel1" runat="server" Text="Note" /></th><th><asp:LinkButton ID="UserIDLabel1" runat="server" Text="User" CausesValidation="false" /></th></tr>
  <asp:Repeater ID="BugsTraceTableControl1Repeater" runat="server"><ItemTemplate>
    <buglog:BugsTraceTableControl1Row ID="BugsTraceTableControl1Row" runat="server"><tr>
      <td><asp:Literal ID="Data2" runat="server" Text="" /></td>
      <td><asp:Literal ID="Priority1" runat="server" Text="" /></td>
      <td><asp:Literal ID="Status1" runat="server" Text="" /></td>
      <td><asp:Literal ID="AssignedTo1" runat="server" Text="" /></td>
      <td><asp:Literal ID="FixedBy1" runat="server" Text="" /></td>
      <td><asp:Literal ID="BugDescription1" runat="server" Text="" /></td>
      <td><asp:Literal ID="Enviroment1" runat="server" Text="" /></td>
      <td><asp:Literal ID="StepsToReproduce1" runat="server" Text="" /></td>
      <td><asp:Literal ID="Note1" runat="server" Text="" /></td>
      <td><asp:Literal ID="UserId2" runat="server" Text="" /></td>
    </tr></buglog:BugsTraceTableControl1Row>
  </ItemTemplate></asp:Repeater>
  </table>
</buglog:BugsTraceTableControl1>
</ContentTemplate></asp:UpdatePanel>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
