<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.ExportFieldValue" %>
