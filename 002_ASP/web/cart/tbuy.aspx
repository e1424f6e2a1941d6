<%@ Page Language="C#" AutoEventWireup="true" Inherits="cart_tbuy" %>
