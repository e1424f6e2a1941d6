<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_help" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= tit %> - 帮助中心</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<div class="help_menu">
<asp:Repeater ID="cdata" runat="server"><ItemTemplate><h3><%# Eval("s_mc") %></h3><ul><%# st(Eval("id").ToString()) %></ul></ItemTemplate></asp:Repeater>
</div>
<div class="help_main"><h1><%= tit %></h1><div><%= cont %></div></div>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
