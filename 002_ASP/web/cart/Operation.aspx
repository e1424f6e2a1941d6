<%@ Page Language="C#" AutoEventWireup="true" Inherits="Product_CartOperation" %>
