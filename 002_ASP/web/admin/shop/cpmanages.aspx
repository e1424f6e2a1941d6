<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_cpmanages" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>下架商品</title></head>
<body>
<form id="form1" runat="server">
<p><a href="cpedit.aspx">添加商品</a> | <a href="cpmanage.aspx">上架商品</a></p>
<p>分类：<asp:DropDownList ID="s_lb" runat="server" /> 名称：<asp:TextBox ID="s_mc" runat="server" />
<asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /><asp:Label ID="lab_where" runat="server" Visible="false" /></p>
<table border="1">
<tr><th>选择</th><th>编号</th><th>名称</th><th>价格</th><th>库存</th><th>时间</th><th>编辑</th></tr>
<asp:Repeater ID="data1" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="select1" value="<%# Eval("id") %>" /></td><td><%# Eval("id") %></td><td><%# Eval("s_mc") %></td>
<td><%# Eval("s_jg") %></td><td><%# Eval("s_sl") %></td><td><%# Eval("addtime") %></td><td><a href="cpedit.aspx?Id=<%# Eval("id") %>">编辑</a></td></tr>
</ItemTemplate></asp:Repeater>
<tr id="nodata1" runat="server"><td colspan="7">没有商品</td></tr>
</table>
<p>选中的商品：<asp:DropDownList ID="plstj" runat="server"><asp:ListItem Value="0">删除</asp:ListItem><asp:ListItem Value="1">审核上架</asp:ListItem></asp:DropDownList>
<asp:Button ID="btn_ok" runat="server" Text="执行" OnClick="btn_ok_Click" /></p>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
</body>
</html>
