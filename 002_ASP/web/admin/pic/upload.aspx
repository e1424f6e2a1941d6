<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_pic_upload" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上传图片</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<input id="File1" runat="server" type="file" accept=".jpg,.gif,.png" />
<asp:Button ID="BTN_UPFILE" runat="server" Text="上传图片" OnClick="BTN_UPFILE_Click" />
<% if (url != null) { %><a href="<%= url %>" target="_blank"><%= url %></a><script>if (parent != window && parent.addPhoto) parent.addPhoto('<%= url %>');</script><% } %>
</form>
</body>
</html>
