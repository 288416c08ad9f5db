<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.SelectFileToImport" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Import</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Import" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<p>CSV file: <asp:FileUpload ID="InputFile" runat="server" /></p>
<p><uc:ThemeButton ID="ImportButton" runat="server" Button-Text="Import" Button-CausesValidation="false" /> <uc:ThemeButton ID="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" /></p>
<p><asp:Label ID="ImportMessage" runat="server" Text="" /></p>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
