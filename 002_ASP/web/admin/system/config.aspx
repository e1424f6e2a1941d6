<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_config" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>网站设置</title></head>
<body>
<form id="form1" runat="server">
<p>网站名称：<asp:TextBox ID="txt1" runat="server" /></p>
<p>网站地址：<asp:TextBox ID="txt2" runat="server" />（以 / 结尾）</p>
<p>关键字：<asp:TextBox ID="txt8" runat="server" /></p>
<p>描述：<asp:TextBox ID="txt9" runat="server" /></p>
<p>版权信息：<textarea id="txt10" runat="server" rows="3" cols="50"></textarea></p>
<p>运费：<asp:TextBox ID="txt11" runat="server" /> 元</p>
<p>LOGO：<input id="url" runat="server" type="text" /></p>
<p><asp:CheckBox ID="kefu" runat="server" Text="开启在线客服" />
<asp:CheckBox ID="link" runat="server" Text="首页显示友情链接" />
<asp:CheckBox ID="wurl" runat="server" Text="URL重写" /> 扩展名：<asp:TextBox ID="ext" runat="server" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
