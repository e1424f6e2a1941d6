<%@ Page Language="C#" AutoEventWireup="true" Inherits="Product_sCartConfirmation" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>积分兑换</title>
<script type="text/javascript">
function select() { var r = document.getElementsByName('udz1'); for (var i = 0; i < r.length; i++) if (r[i].checked) document.getElementById('odz').style.display = r[i].value == '0' ? 'block' : 'none'; }
function check_form() { return true; }
</script></head>
<body>
<uc:header ID="header1" runat="server" />
<form id="form1" runat="server">
<ul><%= isFoundFlase %></ul>
<h2>收货地址</h2>
<asp:RadioButtonList ID="udz1" runat="server" />
<div id="odz" style="<%= sidz %>">
<p>收货人：<asp:TextBox ID="ONAME" runat="server" /></p>
<p>地区：<input name="cmbProvince" /> <input name="cmbCity" /> <input name="cmbArea" /></p>
<p>地址：<asp:TextBox ID="OADDRESS" runat="server" /></p>
<p>电话：<asp:TextBox ID="OTEL" runat="server" /> 手机：<asp:TextBox ID="OPHONE" runat="server" /> 邮编：<asp:TextBox ID="OCODE" runat="server" /></p>
</div>
<p>备注：<asp:TextBox ID="s_bz" runat="server" /></p>
<h2>兑换清单</h2>
<table>
<tr><th></th><th>商品</th><th>市场价</th><th>所需积分</th><th>数量</th><th>积分</th><th>小计</th></tr>
<%= Pays %>
</table>
<%= zMoney %>
<p><a href="sdefault.aspx">返回积分购物车</a> <asp:Button ID="btn_ok" runat="server" Text="确认兑换" OnClick="btn_ok_Click1" /></p>
</form>
<uc:foot ID="foot1" runat="server" />
</body>
</html>
