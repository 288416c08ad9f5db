<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.TaskWebReport" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.TaskWebReport" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Report Tasks" /></title>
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
      <asp:UpdatePanel ID="TaskTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:TaskTableControl ID="TaskTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="TaskTitle" runat="server" Text="Tasks" />
                <asp:Label ID="TaskTotalItems" runat="server" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th></th>
                <th><asp:Literal ID="StartedDateLabel1" runat="server" Text="Started Date" /></th>
                <th><asp:Literal ID="TaskDscriptionLabel" runat="server" Text="Description" /></th>
                <th><asp:Literal ID="ExpectedEndDateLabel" runat="server" Text="Expected End Date" /></th>
                <th><asp:Literal ID="UserIDLabel1" runat="server" Text="User" /></th>
              </tr>
              <asp:Repeater ID="TaskTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:TaskTableControlRow ID="TaskTableControlRow" runat="server">
                    <tr>
                      <td></td>
                      <td><asp:Literal ID="StartedDate" runat="server" /></td>
                      <td><asp:Literal ID="TaskDscription" runat="server" /></td>
                      <td><asp:Literal ID="ExpectedEndDate" runat="server" /></td>
                      <td><asp:Literal ID="UserId1" runat="server" /></td>
                    </tr>
                  </sel:TaskTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:TaskTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
