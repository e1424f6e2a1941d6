<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_lmanage" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>友情链接</title></head>
<body>
<form id="form1" runat="server">
<p><a href="ledit.aspx">添加链接</a></p>
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false" OnItemDataBound="data1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="s_lb" HeaderText="类型" />
<asp:BoundColumn DataField="s_mc" HeaderText="网站" />
<asp:BoundColumn DataField="s_url" HeaderText="地址" />
<asp:BoundColumn DataField="state" HeaderText="审核" />
<asp:BoundColumn DataField="sort" HeaderText="排序" />
<asp:TemplateColumn><ItemTemplate><a href="ledit.aspx?Id=<%# Eval("id") %>">编辑</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="nodata1" runat="server"><td>没有友情链接</td></tr></table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
<p><asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="审核通过" OnClick="Button2_Click" /></p>
</form>
</body>
</html>
