<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.AddPriorityLevelPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.AddPriorityLevelPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Add Priority Level" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="PriorityLevelRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="PriorityLevelRecordControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="PriorityLevelRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:PriorityLevelRecordControl id="PriorityLevelRecordControl" runat="server">
<div><asp:Literal id="PriorityLevelTitle" runat="server" Text="Priority Level" /></div>
<div><asp:Literal id="PriorityLevelLabel" runat="server" Text="Priority Level" /> <asp:TextBox id="PriorityLevel" runat="server" /> <Sample:RequiredFieldValidator id="PriorityLevelRequiredFieldValidator" runat="server" ControlToValidate="PriorityLevel" ErrorMessage="Priority Level is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="PriorityLevelTextBoxMaxLengthValidator" runat="server" ControlToValidate="PriorityLevel" MaxLength="25" ErrorMessage="Priority Level is too long (at most 25 characters)." Text="*" Display="Dynamic" /></div>
</rc:PriorityLevelRecordControl>
<div><uc:ThemeButton id="SaveButton" runat="server" Button-Text="Save" /> <uc:ThemeButton id="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" /></div>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
