<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="admin_news_edit" %>
<%@ Register Assembly="YangControls" Namespace="YangControls" TagPrefix="yang" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑新闻</title></head>
<body>
<form id="form1" runat="server">
<p><a href="manage.aspx">新闻列表</a> <asp:Label ID="LAB_ID" runat="server" Visible="false" /><asp:Label ID="LAB_STATE" runat="server" Visible="false" /></p>
<p>栏目 <yang:YangDropDownList ID="s_lb" runat="server" /></p>
<p>标题 <asp:TextBox ID="s_mc" runat="server" Columns="60" /></p>
<p>来源 <asp:TextBox ID="s_ly" runat="server" /></p>
<p><asp:CheckBox ID="recommend" runat="server" Text="推荐" /> <asp:CheckBox ID="home" runat="server" Text="首页" /></p>
<p>内容<br /><textarea id="s_details" runat="server" cols="80" rows="15"></textarea></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
