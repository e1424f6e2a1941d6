<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_base_nedit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑新闻栏目</title></head>
<body>
<form id="form1" runat="server">
<p><a href="nmanage.aspx">新闻栏目</a> <asp:Label ID="lab_id" runat="server" Visible="false" /></p>
<p>上级 <asp:DropDownList ID="s_lb" runat="server" /></p>
<p>名称 <asp:TextBox ID="s_mc" runat="server" /></p>
<p>排序 <asp:TextBox ID="sort" runat="server" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
