<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_news_fb" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>留言反馈</title></head>
<body>
<form id="form1" runat="server">
<p>关键字 <asp:TextBox ID="s_mc" runat="server" /> <asp:Button ID="btn_search" runat="server" Text="搜索" OnClick="btn_search_Click" /><asp:Label ID="LAB_WHERE" runat="server" Visible="false" /></p>
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><a href="fbview.aspx?Id=<%# Eval("id") %>"><%# Eval("s_mc") %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="s_lb" HeaderText="类型" />
<asp:BoundColumn DataField="email" HeaderText="邮箱" />
<asp:BoundColumn DataField="state" HeaderText="状态" />
<asp:BoundColumn DataField="time1" HeaderText="时间" />
</Columns>
</asp:DataGrid>
<table><tr id="nodata1" runat="server"><td>没有留言</td></tr></table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
<p><asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
