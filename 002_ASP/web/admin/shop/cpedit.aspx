<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_cpedit" ValidateRequest="false" %>
<%@ Register Assembly="YangControls" Namespace="YangControls" TagPrefix="yang" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑商品</title>
<script>
function addPhoto(url) {
    var li = document.createElement('li');
    li.innerHTML = '<img src="' + url + '" class="photo" height="62"><input name="photo" type="hidden" value="' + url + '" /><span><a href="javascript:;" class="leftli">◄</a><a href="javascript:;" class="rightli">►</a><a href="javascript:;" class="del" imglll="' + url + '">X</a></span>';
    document.getElementById('photos').appendChild(li);
}
document.addEventListener('click', function (e) {
    var a = e.target, li = a.parentNode.parentNode;
    if (a.className == 'del') { var x = new XMLHttpRequest(); x.open('GET', '../pic/picdel.aspx?Path=' + encodeURIComponent(a.getAttribute('imglll'))); x.send(); li.remove(); }
    if (a.className == 'leftli' && li.previousElementSibling) li.parentNode.insertBefore(li, li.previousElementSibling);
    if (a.className == 'rightli' && li.nextElementSibling) li.parentNode.insertBefore(li.nextElementSibling, li);
});
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:Label ID="msg" runat="server" />
<p>编号：<asp:Label ID="lab_id" runat="server" /></p>
<p>商品名称：<asp:TextBox ID="s_mc" runat="server" Width="300" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="s_mc" ErrorMessage="请填写商品名称" /></p>
<p>淘宝链接：<asp:TextBox ID="taobao" runat="server" Width="300" /></p>
<p>分类：<yang:YangDropDownList ID="dropAddPurview" runat="server" /></p>
<p>规格：<asp:RadioButtonList ID="s_dw" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="500">500克</asp:ListItem><asp:ListItem Value="250">250克</asp:ListItem><asp:ListItem Value="100">100克</asp:ListItem><asp:ListItem Value="1000">1000克</asp:ListItem></asp:RadioButtonList></p>
<p>等级：<asp:RadioButtonList ID="s_zl" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem>特级</asp:ListItem><asp:ListItem>一级</asp:ListItem><asp:ListItem>二级</asp:ListItem><asp:ListItem>其它</asp:ListItem></asp:RadioButtonList></p>
<p>图片（第一张为主图）：</p>
<ul id="photos"><%= editUploadPicture %></ul>
<iframe src="../pic/upload.aspx" width="500" height="60" frameborder="0"></iframe>
<p>库存：<asp:TextBox ID="s_sl" runat="server" /></p>
<p>市场价：<asp:TextBox ID="s_jg1" runat="server" /> 本站价：<asp:TextBox ID="s_jg" runat="server" /></p>
<p>秒杀：<asp:RadioButtonList ID="ms" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList>
秒杀价：<asp:TextBox ID="msj" runat="server" Text="0" /><asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="msj" ValidationExpression="\d+(\.\d+)?" ErrorMessage="请填写数字" />
截止时间：<input id="mssj" runat="server" type="text" /></p>
<p>商品类型：<asp:RadioButtonList ID="score" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0">普通商品</asp:ListItem><asp:ListItem Value="1">积分商品</asp:ListItem></asp:RadioButtonList>
兑换积分：<asp:TextBox ID="scores" runat="server" Text="0" /></p>
<p>首页推荐：<asp:RadioButtonList ID="p1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0">不推荐</asp:ListItem><asp:ListItem Value="1">一楼</asp:ListItem><asp:ListItem Value="2">二楼</asp:ListItem><asp:ListItem Value="3">三楼</asp:ListItem></asp:RadioButtonList></p>
<p><asp:CheckBox ID="s_fre" runat="server" Text="免运费" /></p>
<p>包装选项名：<asp:TextBox ID="kzname" runat="server" />
选项（价格,名称|价格,名称）：<input name="kzvalue" type="text" size="60" value="<%: kzvalue %>" /></p>
<p>点击数：<asp:TextBox ID="hits" runat="server" Text="0" /></p>
<p>商品介绍：<br /><textarea id="s_details" runat="server" rows="10" cols="80"></textarea></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /> <a href="cpmanage.aspx">返回列表</a></p>
</form>
</body>
</html>
