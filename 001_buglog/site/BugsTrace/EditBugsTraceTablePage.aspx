<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.EditBugsTraceTablePage" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.EditBugsTraceTablePage" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Edit Bugs</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Edit Bugs" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="BugsTraceTableControl1UpdateProgress" runat="server" AssociatedUpdatePanelID="BugsTraceTableControl1UpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="BugsTraceTableControl1UpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:BugsTraceTableControl1 ID="BugsTraceTableControl1" runat="server">
  <h2><asp:Literal ID="BugsTraceTitle1" runat="server" Text="Bugs" /> (<asp:Label ID="BugsTraceTotalItems1" runat="server" Text="" />)</h2>
  <table>
    <tr><th><asp:Literal ID="AssignedToLabel3" runat="server" Text="Assigned To" /></th><td><asp:DropDownList ID="AssignedToFilter1" runat="server" AutoPostBack="true" /></td></tr>
    <tr><th><asp:Literal ID="FixedByLabel3" runat="server" Text="Fixed By" /></th><td><asp:DropDownList ID="FixedByFilter1" runat="server" AutoPostBack="true" /></td></tr>
  </table>
  <p><asp:ImageButton ID="BugsTraceAddButton1" runat="server" AlternateText="Add" ToolTip="Add" CausesValidation="false" /> <asp:ImageButton ID="BugsTraceEditButton1" runat="server" AlternateText="Edit" ToolTip="Edit" CausesValidation="false" /> <asp:ImageButton ID="BugsTraceDeleteButton1" runat="server" AlternateText="Delete" ToolTip="Delete" CausesValidation="false" /> <asp:ImageButton ID="BugsTraceSaveButton1" runat="server" AlternateText="Save" ToolTip="Save" /> <asp:ImageButton ID="BugsTraceRefreshButton1" runat="server" AlternateText="Refresh" ToolTip="Refresh" CausesValidation="false" /> <asp:ImageButton ID="BugsTraceResetButton1" runat="server" AlternateText="Reset" ToolTip="Reset" CausesValidation="false" /></p>
  <uc:Pagination ID="BugsTracePagination1" runat="server" />
  <table border="1" cellspacing="0" cellpadding="3">
  <tr><th><asp:CheckBox ID="BugsTraceToggleAll1" runat="server" onclick="var c=this.form.getElementsByTagName('input');for(var i=0;i<c.length;i++){if(c[i].type=='checkbox'&&c[i]!=this)c[i].checked=this.checked;}" /></th><th><asp:LinkButton ID="DataLabel1" runat="server" Text="Data" CausesValidation="false" /></th><th><asp:LinkButton ID="PriorityLabel1" runat="server" Text="Priority" CausesValidation="false" /></th><th><asp:LinkButton ID="StatusLabel1" runat="server" Text="Status" CausesValidation="false" /></th><th><asp:LinkButton ID="AssignedToLabel2" runat="server" Text="Assigned To" CausesValidation="false" /></th><th><asp:LinkButton ID="FixedByLabel2" runat="server" Text="Fixed By" CausesValidation="false" /></th><th><asp:LinkButton ID="BugDescriptionLabel1" runat="server" Text="Bug Description" CausesValidation="false" /></th><th><asp:LinkButton ID="EnviromentLabel1" runat="server" Text="Enviroment" CausesValidation="false" /></th><th><asp:LinkButton ID="StepsToReproduceLabel1" runat="server" Text="Steps To Reproduce" CausesValidation="false" /></th><th><asp:LinkButton ID="NoteLabel1" runat="server" Text="Note" CausesValidation="false" /></th><th><asp:LinkButton ID="UserIDLabel1" runat="server" Text="User" CausesValidation="false" /></th></tr>
  <asp:Repeater ID="BugsTraceTableControl1Repeater" runat="server"><ItemTemplate>
    <buglog:BugsTraceTableControl1Row ID="BugsTraceTableControl1Row" runat="server"><tr>
      <td><asp:CheckBox ID="BugsTraceRecordRowSelection1" runat="server" /></td>
      <td><asp:TextBox ID="Data2" runat="server" Columns="10" /></td>
      <td><asp:DropDownList ID="Priority1" runat="server" /></td>
      <td><asp:DropDownList ID="Status1" runat="server" /></td>
      <td><asp:DropDownList ID="AssignedTo1" runat="server" /></td>
      <td><asp:DropDownList ID="FixedBy1" runat="server" /></td>
      <td><asp:TextBox ID="BugDescription1" runat="server" MaxLength="2000" /></td>
      <td><asp:TextBox ID="Enviroment1" runat="server" MaxLength="2000" /></td>
      <td><asp:TextBox ID="StepsToReproduce1" runat="server" MaxLength="2000" /></td>
      <td><asp:TextBox ID="Note1" runat="server" MaxLength="2000" /></td>
      <td><asp:DropDownList ID="UserId2" runat="server" /></td>
    </tr></buglog:BugsTraceTableControl1Row>
  </ItemTemplate></asp:Repeater>
  </table>
</buglog:BugsTraceTableControl1>
</ContentTemplate></asp:UpdatePanel>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
