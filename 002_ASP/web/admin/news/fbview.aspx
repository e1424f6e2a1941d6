<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_news_fbview" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>回复留言</title></head>
<body>
<form id="form1" runat="server">
<p><a href="fb.aspx">留言列表</a></p>
<asp:Repeater ID="data1" runat="server"><ItemTemplate>
<h2><%# Eval("s_mc") %></h2>
<p>类型：<%# Eval("s_lb") %> 邮箱：<%# Eval("email") %> IP：<%# Eval("ip") %> 时间：<%# Eval("time1") %></p>
<div><%# Eval("s_details") %></div>
</ItemTemplate></asp:Repeater>
<p>回复<br /><asp:TextBox ID="replay" runat="server" TextMode="MultiLine" Columns="60" Rows="6" /></p>
<p>状态 <asp:DropDownList ID="syy" runat="server">
<asp:ListItem Value="0">未回复</asp:ListItem>
<asp:ListItem Value="1">已回复</asp:ListItem>
</asp:DropDownList></p>
<p><asp:Button ID="Button1" runat="server" Text="回复" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
