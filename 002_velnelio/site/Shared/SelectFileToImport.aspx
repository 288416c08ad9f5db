<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.SelectFileToImport" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Import" /></title>
</head>
<body id="Body1" runat="server">
  <form id="Form1" runat="server" enctype="multipart/form-data">
    <BaseClasses:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
    <BaseClasses:BasePageSettings ID="PageSettings" runat="server" />
    <asp:ScriptManager ID="scriptManager1" runat="server" EnablePartialRendering="false" />
    <uc:Header ID="PageHeader" runat="server" />
    <uc:Menu ID="MenuV" runat="server" />
    <div>
      <Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
      <table>
        <tr><td>CSV file</td><td><asp:FileUpload ID="InputFile" runat="server" /></td></tr>
        <tr><td colspan="2">
          <uc:ThemeButton ID="ImportButton" runat="server" Button-Text="Import" />
          <uc:ThemeButton ID="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" />
        </td></tr>
      </table>
      <asp:Label ID="ImportMessage" runat="server" />
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
