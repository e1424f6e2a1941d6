<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_5_admanage" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>广告管理</title></head>
<body>
<form id="form1" runat="server">
<p><a href="adedit.aspx">添加广告</a></p>
<table>
<tr><th>选择</th><th>名称</th><th>图片</th><th>链接</th><th>类别</th><th>显示</th><th>时间</th><th></th></tr>
<asp:Repeater ID="data1" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="cplb" value="<%# Eval("id") %>" /></td><td><%# Eval("s_mc") %></td><td><img src="<%# Eval("s_logo") %>" height="40" alt="" /></td>
<td><%# Eval("s_url") %></td><td><%# Eval("s_lb") %></td><td><%# Eval("state") %></td><td><%# Eval("addtime") %></td><td><a href="adedit.aspx?Id=<%# Eval("id") %>">编辑</a></td></tr>
</ItemTemplate></asp:Repeater>
<tr id="nodata1" runat="server"><td colspan="8">没有广告</td></tr>
</table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
<p><asp:LinkButton ID="btn_del" runat="server" Text="删除选中" OnClick="LinkButton1_Click" /></p>
</form>
</body>
</html>
