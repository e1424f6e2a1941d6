<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_news_manage" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>新闻管理</title></head>
<body>
<form id="form1" runat="server">
<p><a href="edit.aspx">添加新闻</a></p>
<p>栏目 <asp:DropDownList ID="s_lb" runat="server" /> 标题 <asp:TextBox ID="s_mc" runat="server" />
<asp:Button ID="btn_search" runat="server" Text="搜索" OnClick="btn_search_Click" /><asp:Label ID="LAB_WHERE" runat="server" Visible="false" /></p>
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><a href="view.aspx?Id=<%# Eval("id") %>" target="_blank"><%# Eval("s_mc") %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="s_ly" HeaderText="来源" />
<asp:BoundColumn DataField="hits" HeaderText="点击" />
<asp:BoundColumn DataField="addtime" HeaderText="时间" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="edit.aspx?Id=<%# Eval("id") %>">编辑</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="nodata1" runat="server"><td>没有新闻</td></tr></table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
<p><asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
