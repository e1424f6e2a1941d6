<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_indexada" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑首页广告位</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<p><a href="indexad.aspx">首页广告位</a> 广告位 <asp:Label ID="LAB_ID" runat="server" /></p>
<p>链接 <asp:TextBox ID="s_url" runat="server" Columns="60" /></p>
<p>图片 <asp:TextBox ID="s_logo" runat="server" Columns="40" /> <input type="file" id="File1" runat="server" />
<asp:Button ID="BTN_UPFILE" runat="server" Text="上传" OnClick="BTN_UPFILE_Click" /> (jpg/gif, 500KB以内)</p>
<p><asp:Label ID="s_logo_ys" runat="server" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
