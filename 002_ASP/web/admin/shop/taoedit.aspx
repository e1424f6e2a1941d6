<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_taoedit" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑套餐</title>
<script>
function addRow(id, jg) {
    var li = document.createElement('li');
    li.innerHTML = '商品编号 <input name="pid" value="' + id + '" /> 套餐价 <input name="pjg" value="' + jg + '" /> <a href="javascript:;" onclick="this.parentNode.remove()">移除</a>';
    document.getElementById('cplist').appendChild(li);
}
function pickProduct(v) { var a = v.split(','); addRow(a[0], a[a.length - 1]); }
</script>
</head>
<body>
<form id="form1" runat="server">
<p>编号：<asp:Label ID="lab_id" runat="server" Text="0" /></p>
<p>套餐名称：<asp:TextBox ID="s_mc" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="s_mc" ErrorMessage="请填写套餐名称" /></p>
<p>商品：<input type="button" value="选择商品" onclick="window.open('dialog.aspx?lb=0&Id=0', 'dialog', 'width=700,height=500')" />
<input type="button" value="手工添加" onclick="addRow('', '')" /></p>
<ul id="cplist">
<% if (cplist != null) { string[] p = cplist[0].Split(','), j = cplist[1].Split(','); for (int i = 0; i < p.Length; i++) { %>
<li>商品编号 <input name="pid" value="<%: p[i] %>" /> 套餐价 <input name="pjg" value="<%: i < j.Length ? j[i] : "" %>" /> <a href="javascript:;" onclick="this.parentNode.remove()">移除</a></li>
<% } } %>
</ul>
<p>运费：<asp:TextBox ID="s_fre" runat="server" Text="0" />（0为卖家承担）</p>
<p>套餐介绍：<br /><textarea id="s_details" runat="server" rows="8" cols="70"></textarea></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /> <a href="taomanage.aspx">返回列表</a></p>
</form>
</body>
</html>
