<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_exit" %>
