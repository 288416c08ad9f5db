<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowPriorityLevelPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowPriorityLevelPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Show Priority Level" /></title>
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
      <asp:UpdatePanel ID="PriorityLevelRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:PriorityLevelRecordControl ID="PriorityLevelRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="PriorityLevelTitle" runat="server" Text="Priority Level" />
                <asp:ImageButton ID="PriorityLevelDialogEditButton" runat="server" AlternateText="Edit" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="PriorityLevelLabel" runat="server" Text="Priority Level" />
              </td><td>
                <asp:Literal ID="PriorityLevel" runat="server" />
              </td></tr>
            </table>
          </sel:PriorityLevelRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="PriorityLevelRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="PriorityLevelRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
      <div>
        <uc:ThemeButton ID="OKButton" runat="server" Button-Text="OK" Button-CausesValidation="false" />
        <uc:ThemeButton ID="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" />
      </div>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
