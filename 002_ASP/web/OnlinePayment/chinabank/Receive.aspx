<%@ Page Language="C#" AutoEventWireup="true" Inherits="Receive" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>网银在线</title></head><body>订单 <%= v_oid %>：<%= v_pstring %></body></html>
