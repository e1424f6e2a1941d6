<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_login" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员登录</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<form method="post" action="usercheck.aspx">
<p>用户名：<input type="text" name="username11" /></p>
<p>密码：<input type="password" name="password11" /></p>
<p>保存登录：<select name="sku"><option value="0">不保存</option><option value="1">一天</option><option value="7">一周</option><option value="30">一个月</option><option value="365">一年</option></select></p>
<input type="hidden" name="redirect" value="<%: redirect %>" />
<p><input type="submit" value="登录" /> <a href="reg.aspx">注册</a> <a href="retrievepassword.aspx">忘记密码</a></p>
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
