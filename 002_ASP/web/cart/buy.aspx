<%@ Page Language="C#" AutoEventWireup="true" Inherits="product_buy" %>
