<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_5_indexedit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑首页板块</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<p><a href="indexmanage.aspx">板块列表</a> <asp:Label ID="LAB_ID" runat="server" Visible="false" /></p>
<p>商品分类 <asp:DropDownList ID="s_lb" runat="server" /></p>
<p>名称 <asp:TextBox ID="s_mc" runat="server" /></p>
<p>排序 <asp:TextBox ID="sort" runat="server" /> 样式 <asp:TextBox ID="s_ys" runat="server" /></p>
<p>图片 <asp:TextBox ID="s_logo" runat="server" Columns="40" /> <input type="file" id="File1" runat="server" />
<asp:Button ID="BTN_UPFILE" runat="server" Text="上传" OnClick="BTN_UPFILE_Click" /> (jpg/gif, 500KB以内)</p>
<p><asp:Label ID="s_logo_ys" runat="server" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
