<%@ Page Language="C#" AutoEventWireup="true" Inherits="OnlinePayment_tenpay_return_url" %>
