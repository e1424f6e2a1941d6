<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_ledit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑友情链接</title></head>
<body>
<form id="form1" runat="server">
<p><a href="lmanage.aspx">友情链接</a> <asp:Label ID="LAB_ID" runat="server" Visible="false" /><asp:Label ID="LAB_STATE" runat="server" Visible="false" /></p>
<p>类型 <asp:RadioButtonList ID="LB" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal">
<asp:ListItem Value="0">文字链接</asp:ListItem><asp:ListItem Value="1">图片链接</asp:ListItem></asp:RadioButtonList></p>
<p>网站名称 <asp:TextBox ID="MC" runat="server" /></p>
<p>网址 <asp:TextBox ID="URL" runat="server" Columns="60" /></p>
<p>图片地址 <asp:TextBox ID="LOGO" runat="server" Columns="60" /> <%= p_EditState != null && p_EditState != "0" ? "<img src=\"" + p_EditState + "\" height=\"31\" alt=\"\" />" : "" %></p>
<p>联系人 <asp:TextBox ID="NAME" runat="server" /> 邮箱 <asp:TextBox ID="EMAIL" runat="server" /></p>
<p>说明 <asp:TextBox ID="DETAILS" runat="server" TextMode="MultiLine" Columns="60" Rows="3" /></p>
<p>排序 <asp:TextBox ID="sort" runat="server" /></p>
<p>审核 <asp:RadioButtonList ID="STATE" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal">
<asp:ListItem Value="0">未通过</asp:ListItem><asp:ListItem Value="1">通过</asp:ListItem></asp:RadioButtonList></p>
<p>推荐 <asp:RadioButtonList ID="s_p1" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal">
<asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
