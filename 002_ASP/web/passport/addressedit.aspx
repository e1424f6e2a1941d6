<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_addressedit" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑收货地址</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<script type="text/javascript">function check_form() { if (document.getElementById('form1').cmbProvince.value == '') { alert('请填写省份'); return false; } return true; }</script>
<form id="form1" runat="server">
<asp:Label ID="lab_id" runat="server" Visible="false" />
<p>收货人：<asp:TextBox ID="ONAME" runat="server" MaxLength="8" /></p>
<p>手机：<asp:TextBox ID="OPHONE" runat="server" MaxLength="12" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="OPHONE" ErrorMessage="请填写手机" /></p>
<p>电话：<asp:TextBox ID="OTEL" runat="server" MaxLength="20" /></p>
<p>地区：<input name="cmbProvince" value="<%: cmbProvince %>" /> <input name="cmbCity" value="<%: cmbCity %>" /> <input name="cmbArea" value="<%: cmbArea %>" /></p>
<p>地址：<asp:TextBox ID="OADDRESS" runat="server" MaxLength="80" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="OADDRESS" ErrorMessage="请填写地址" /></p>
<p>邮编：<asp:TextBox ID="OCODE" runat="server" MaxLength="6" /></p>
<p><asp:Button ID="btn_state1" runat="server" Text="保存" OnClick="btn_state1_Click" /> <a href="address.aspx">返回</a></p>
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
