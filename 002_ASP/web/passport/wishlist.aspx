<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_wishlist" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的收藏</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<table>
<tr><th>商品</th><th>价格</th><th></th><th></th></tr>
<asp:Repeater ID="Data1" runat="server"><ItemTemplate>
<tr><td><a href="<%# linkstr(Eval("pid").ToString(), Eval("score").ToString()) %>"><%# Eval("s_mc") %></a></td><td><%# Eval("s_jg") %></td><td><a href="<%# linkbuy(Eval("pid").ToString(), Eval("score").ToString()) %>">购买</a></td><td><a href="wishlist.aspx?Id=<%# Eval("id") %>&amp;Lx=1">取消收藏</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
