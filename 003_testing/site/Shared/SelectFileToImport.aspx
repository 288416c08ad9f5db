<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.SelectFileToImport" %>
<%@ Register TagPrefix="sh" TagName="ThemeButton" Src="ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Import</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server" enctype="multipart/form-data">
<asp:ScriptManager id="scriptManager1" runat="server" />
<h3>Import</h3>
<div>File (CSV): <asp:FileUpload id="InputFile" runat="server" /></div>
<div><sh:ThemeButton id="ImportButton" runat="server" Button-Text="Import" /> <sh:ThemeButton id="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" /></div>
<div><asp:Label id="ImportMessage" runat="server" /></div>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</form>
</body>
</html>
