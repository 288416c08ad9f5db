<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.SelectEditPriorityLevelPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.SelectEditPriorityLevelPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Select and Edit Priority Level" /></title>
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
                <asp:ImageButton ID="PriorityLevelSaveButton" runat="server" AlternateText="Save" />
              </td></tr>
            </table>
            <asp:Panel ID="PriorityLevelRecordControlPanel" runat="server">
              <table>
                <tr><td>
                  <asp:Literal ID="PriorityLevelLabel1" runat="server" Text="Priority Level" />
                </td><td>
                  <asp:TextBox ID="PriorityLevel" runat="server" />
                  <Compat:RequiredFieldValidator ID="PriorityLevelRequiredFieldValidator" runat="server" ControlToValidate="PriorityLevel" ErrorMessage="Priority Level is required." Text="*" Display="Dynamic" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="PriorityLevelTextBoxMaxLengthValidator" runat="server" ControlToValidate="PriorityLevel" MaxLength="25" ErrorMessage="Priority Level is too long (at most 25 characters)." Text="*" Display="Dynamic" />
                </td></tr>
              </table>
            </asp:Panel>
          </sel:PriorityLevelRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="PriorityLevelRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="PriorityLevelRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
