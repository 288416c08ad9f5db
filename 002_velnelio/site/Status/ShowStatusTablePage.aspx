<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowStatusTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowStatusTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="List Status" /></title>
</head>
<body id="Body1" runat="server">
  <form id="Form1" runat="server">
    <BaseClasses:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
    <BaseClasses:BasePageSettings ID="PageSettings" runat="server" />
    <asp:ScriptManager ID="scriptManager1" runat="server" EnablePartialRendering="false" EnablePageMethods="true" />
    <uc:Header ID="PageHeader" runat="server" />
    <uc:Menu ID="MenuV" runat="server" />
    <div>
      <Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
      <asp:UpdatePanel ID="StatusTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:StatusTableControl ID="StatusTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="StatusTitle" runat="server" Text="Status" />
                <asp:ImageButton ID="StatusNewButton" runat="server" AlternateText="New" CausesValidation="false" />
                <asp:Label ID="StatusTotalItems" runat="server" />
                <uc:Pagination ID="StatusPagination" runat="server" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th><asp:CheckBox ID="StatusToggleAll" runat="server" /></th>
                <th><asp:Literal ID="StatusLabel1" runat="server" Text="Status" /></th>
                <th>Status</th>
              </tr>
              <asp:Repeater ID="StatusTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:StatusTableControlRow ID="StatusTableControlRow" runat="server">
                    <tr>
                      <td><asp:CheckBox ID="StatusRecordRowSelection" runat="server" /> <asp:ImageButton ID="StatusRowCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /> <asp:ImageButton ID="StatusRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton ID="StatusRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="StatusRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /></td>
                      <td><asp:Literal ID="Status" runat="server" /></td>
                      <td><asp:Literal ID="StatusID" runat="server" /></td>
                    </tr>
                  </sel:StatusTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:StatusTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
