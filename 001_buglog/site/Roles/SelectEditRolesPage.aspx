<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.SelectEditRolesPage" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.SelectEditRolesPage" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PaginationShort" Src="~/Shared/PaginationShort.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Roles One by One</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Roles One by One" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="RolesRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="RolesRecordControlUpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="RolesRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:RolesRecordControl ID="RolesRecordControl" runat="server">
  <p><asp:ImageButton ID="RolesNewButton" runat="server" AlternateText="New" ToolTip="New" CausesValidation="false" /> <asp:ImageButton ID="RolesDeleteButton" runat="server" AlternateText="Delete" ToolTip="Delete" CausesValidation="false" /> <asp:ImageButton ID="RolesSaveButton" runat="server" AlternateText="Save" ToolTip="Save" /></p>
  <uc:PaginationShort ID="RolesPagination" runat="server" />
  <table>
    <tr><th><asp:Literal ID="UserIDLabel" runat="server" Text="User" /></th><td><asp:DropDownList ID="UserId1" runat="server" /> <Compat:RequiredFieldValidator ID="UserId1RequiredFieldValidator" runat="server" ControlToValidate="UserId1" ErrorMessage="User is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></td></tr>
    <tr><th><asp:Literal ID="RoleLabel" runat="server" Text="Role" /></th><td><asp:TextBox ID="Role" runat="server" MaxLength="50" /> <BC:TextBoxMaxLengthValidator ID="RoleTextBoxMaxLengthValidator" runat="server" ControlToValidate="Role" MaxLength="50" ErrorMessage="Role is too long (at most 50 characters)." Text="*" Display="Dynamic" /></td></tr>
  </table>
</buglog:RolesRecordControl>
</ContentTemplate></asp:UpdatePanel>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
