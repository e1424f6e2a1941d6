<%@ Page Language="C#" AutoEventWireup="true" Inherits="join_usercheck" %>
