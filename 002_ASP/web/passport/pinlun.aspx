<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_pinlun" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的评论</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<table>
<tr><th>商品</th><th>商品评分</th><th>服务评分</th><th>物流评分</th><th>评论</th><th>时间</th></tr>
<asp:Repeater ID="data1" runat="server"><ItemTemplate>
<tr><td><a href="<%# STR.goURL("products", Eval("pid").ToString()) %>"><%# Eval("s_mc") %></a></td><td><%# Eval("pa") %></td><td><%# Eval("pb") %></td><td><%# Eval("pc") %></td><td><%# Eval("pvalue") %></td><td><%# Eval("ptime") %></td></tr>
</ItemTemplate></asp:Repeater>
<tr id="nodata1" runat="server"><td colspan="6">暂无评论</td></tr>
</table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
