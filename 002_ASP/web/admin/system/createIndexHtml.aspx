<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_createIndexHtml" %>
