<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowPriorityLevelTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowPriorityLevelTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="List Priority Level" /></title>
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
      <asp:UpdatePanel ID="PriorityLevelTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:PriorityLevelTableControl ID="PriorityLevelTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="PriorityLevelTitle" runat="server" Text="Priority Level" />
                <asp:Label ID="PriorityLevelTotalItems" runat="server" />
                <uc:Pagination ID="PriorityLevelPagination" runat="server" />
                <asp:ImageButton ID="PriorityLevelNewButton" runat="server" AlternateText="New" CausesValidation="false" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th><asp:CheckBox ID="PriorityLevelToggleAll" runat="server" /></th>
                <th><asp:Literal ID="PriorityLevelLabel1" runat="server" Text="Priority Level" /></th>
              </tr>
              <asp:Repeater ID="PriorityLevelTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:PriorityLevelTableControlRow ID="PriorityLevelTableControlRow" runat="server">
                    <tr>
                      <td><asp:CheckBox ID="PriorityLevelRecordRowSelection" runat="server" /></td>
                      <td><asp:Literal ID="PriorityLevel" runat="server" /></td>
                    </tr>
                  </sel:PriorityLevelTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:PriorityLevelTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="PriorityLevelTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="PriorityLevelTableControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
