<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_5_adedit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑广告</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<p><a href="admanage.aspx">广告列表</a> <asp:Label ID="LAB_ID" runat="server" Visible="false" /></p>
<p>类别 <asp:DropDownList ID="s_lb" runat="server">
<asp:ListItem Value="0">首页轮换广告</asp:ListItem>
<asp:ListItem Value="1">其他广告</asp:ListItem>
</asp:DropDownList> <asp:CheckBox ID="p1" runat="server" Text="暂停显示" /></p>
<p>名称 <asp:TextBox ID="s_mc" runat="server" /></p>
<p>链接 <asp:TextBox ID="s_url" runat="server" Columns="60" /></p>
<p>图片 <asp:TextBox ID="s_logo" runat="server" Columns="40" /> <input type="file" id="File1" runat="server" />
<asp:Button ID="BTN_UPFILE" runat="server" Text="上传" OnClick="BTN_UPFILE_Click" /> (jpg/gif, 500KB以内)</p>
<p><asp:Label ID="s_logo_ys" runat="server" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
