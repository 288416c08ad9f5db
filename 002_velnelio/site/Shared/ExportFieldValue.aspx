<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ExportFieldValue" %>
