<%@ Page Language="C#" AutoEventWireup="true" Inherits="OnlinePayment_tenpay_show_url" %>
