<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_productselect" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择商品</title>
<script>
// 返回"编号,图片,名称,价格"给打开选择框的页面(pickProduct)
function pick(v) { top.returnValue = v; if (top.opener && top.opener.pickProduct) top.opener.pickProduct(v); top.close(); }
</script>
</head>
<body>
<form id="form1" runat="server">
<p>分类：<asp:DropDownList ID="s_lb" runat="server" /> 名称：<asp:TextBox ID="s_mc" runat="server" />
<asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /><asp:Label ID="lab_where" runat="server" Visible="false" /></p>
<table border="1">
<tr><th>编号</th><th>名称</th><th>价格</th><th>选择</th></tr>
<asp:Repeater ID="data1" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("s_mc") %></td><td><%# Eval("s_jg") %></td>
<td><a href="javascript:;" data-v="<%# HttpUtility.HtmlAttributeEncode(Eval("id") + "," + STR.FirstLogo(Eval("s_logo").ToString(), "158_126/") + "," + Eval("s_mc") + "," + STR.JG(Eval("s_jg").ToString(), 2)) %>" onclick="pick(this.getAttribute('data-v'))">选择</a></td></tr>
</ItemTemplate></asp:Repeater>
<tr id="nodata1" runat="server"><td colspan="4">没有商品</td></tr>
</table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
</body>
</html>
