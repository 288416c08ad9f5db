<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.ShowRolesTablePage" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.ShowRolesTablePage" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Roles</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Roles" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="RolesTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="RolesTableControlUpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="RolesTableControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:RolesTableControl ID="RolesTableControl" runat="server">
  <h2>Roles (<asp:Label ID="RolesTotalItems" runat="server" Text="" />)</h2>
  <p><asp:ImageButton ID="RolesNewButton" runat="server" AlternateText="New" ToolTip="New" CausesValidation="false" /> <asp:ImageButton ID="RolesEditButton" runat="server" AlternateText="Edit" ToolTip="Edit" CausesValidation="false" /> <asp:ImageButton ID="RolesDeleteButton" runat="server" AlternateText="Delete" ToolTip="Delete" CausesValidation="false" /></p>
  <uc:Pagination ID="RolesPagination" runat="server" />
  <table border="1" cellspacing="0" cellpadding="3">
  <tr><th></th><th></th><th><asp:LinkButton ID="UserIDLabel1" runat="server" Text="User" CausesValidation="false" /></th><th><asp:LinkButton ID="RoleLabel1" runat="server" Text="Role" CausesValidation="false" /></th></tr>
  <asp:Repeater ID="RolesTableControlRepeater" runat="server"><ItemTemplate>
    <buglog:RolesTableControlRow ID="RolesTableControlRow" runat="server"><tr>
      <td><asp:CheckBox ID="RolesRecordRowSelection" runat="server" /></td>
      <td><asp:ImageButton ID="RolesRowViewButton" runat="server" AlternateText="View" ToolTip="View" CausesValidation="false" /></td>
      <td><asp:Literal ID="UserId1" runat="server" Text="" /></td>
      <td><asp:Literal ID="Role" runat="server" Text="" /></td>
    </tr></buglog:RolesTableControlRow>
  </ItemTemplate></asp:Repeater>
  </table>
</buglog:RolesTableControl>
</ContentTemplate></asp:UpdatePanel>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
