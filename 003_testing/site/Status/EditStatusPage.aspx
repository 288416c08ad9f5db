<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.EditStatusPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.EditStatusPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Edit Status" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="StatusRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="StatusRecordControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="StatusRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:StatusRecordControl id="StatusRecordControl" runat="server">
<div><asp:Literal id="StatusTitle" runat="server" Text="Status" /></div>
<div><asp:Literal id="StatusIDLabel" runat="server" Text="Status ID" /> <asp:TextBox id="StatusID" runat="server" /> <Sample:RequiredFieldValidator id="StatusIDRequiredFieldValidator" runat="server" ControlToValidate="StatusID" ErrorMessage="Status ID is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="StatusIDTextBoxMaxLengthValidator" runat="server" ControlToValidate="StatusID" MaxLength="10" ErrorMessage="Status ID is too long (at most 10 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="StatusLabel" runat="server" Text="Status" /> <asp:TextBox id="Status" runat="server" /> <Sample:RequiredFieldValidator id="StatusRequiredFieldValidator" runat="server" ControlToValidate="Status" ErrorMessage="Status is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="StatusTextBoxMaxLengthValidator" runat="server" ControlToValidate="Status" MaxLength="25" ErrorMessage="Status is too long (at most 25 characters)." Text="*" Display="Dynamic" /></div>
</rc:StatusRecordControl>
<div><uc:ThemeButton id="SaveButton" runat="server" Button-Text="Save" /> <uc:ThemeButton id="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" /></div>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
