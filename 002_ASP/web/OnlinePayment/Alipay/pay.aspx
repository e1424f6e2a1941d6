<%@ Page Language="C#" AutoEventWireup="true" Inherits="OnlinePayment_alipay_pay" %>
