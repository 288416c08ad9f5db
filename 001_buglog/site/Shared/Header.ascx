<%@ Control Language="C#" AutoEventWireup="false" Inherits="buglog.UI.Header" %>
<div><b>Bug Log</b> <a href="../Security/SignIn.aspx">Sign In</a> | <a href="../Security/SignOut.aspx">Sign Out</a></div>
