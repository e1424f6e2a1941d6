<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_all" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>全部分类 - <%= Application["title"] %></title></head>
<body>
<uc:header ID="header1" runat="server" />
<h1>全部分类</h1>
<asp:Repeater ID="data1" runat="server"><ItemTemplate><div class="all_item"><h2><a href="<%# STR.goURL(Eval("id").ToString(), "0", "0") %>"><%# Eval("name") %></a></h2><div><%# ReturnChild(Eval("id").ToString()) %></div></div></ItemTemplate></asp:Repeater>
<uc:foot ID="foot1" runat="server" />
</body>
</html>
