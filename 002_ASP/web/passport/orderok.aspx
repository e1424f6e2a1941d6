<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_orderok" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>确认收货</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<p>订单编号：<asp:Label ID="lab_id" runat="server" /></p>
<table>
<tr><th>商品</th><th>数量</th><th>商品评分</th><th>服务评分</th><th>物流评分</th><th>评论</th></tr>
<asp:Repeater ID="data1" runat="server"><ItemTemplate>
<tr><td><%# Eval("s_mc") %></td><td><%# Eval("psl") %></td>
<td><select name="a<%# Eval("id") %>"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select></td>
<td><select name="b<%# Eval("id") %>"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select></td>
<td><select name="c<%# Eval("id") %>"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select></td>
<td><textarea name="d<%# Eval("id") %>"></textarea></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<asp:Button ID="Button1" runat="server" Text="确认收货" OnClick="Button1_Click" />
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
