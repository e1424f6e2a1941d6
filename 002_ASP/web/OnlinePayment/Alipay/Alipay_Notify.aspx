<%@ Page Language="C#" AutoEventWireup="true" Inherits="OnlinePayment_Alipay_Notify" %>
