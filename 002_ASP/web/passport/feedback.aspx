<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_feedback" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>意见反馈</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<p>标题：<asp:TextBox ID="title" runat="server" MaxLength="50" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="title" ErrorMessage="请填写标题" /></p>
<p>类别：<asp:RadioButtonList ID="stype" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">建议</asp:ListItem><asp:ListItem>咨询</asp:ListItem><asp:ListItem>投诉</asp:ListItem></asp:RadioButtonList></p>
<p>内容：<asp:TextBox ID="details" runat="server" TextMode="MultiLine" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="details" ErrorMessage="请填写内容" /></p>
<p>邮箱：<asp:TextBox ID="email" runat="server" /></p>
<p><asp:Button ID="btn_state1" runat="server" Text="提交" OnClick="btn_state1_Click" /></p>
<table>
<tr><th>标题</th><th>类别</th><th>时间</th><th>回复</th></tr>
<asp:Repeater ID="Data1" runat="server"><ItemTemplate>
<tr><td><a href="feedbackview.aspx?Id=<%# Eval("id") %>"><%# Eval("s_mc") %></a></td><td><%# Eval("s_lb") %></td><td><%# Eval("time1") %></td><td><%# Eval("state").ToString() == "1" ? "已回复" : "未回复" %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
