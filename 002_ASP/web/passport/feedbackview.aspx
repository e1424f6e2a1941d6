<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_feedbackview" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>反馈详情</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<h3><%= title %></h3>
<p><%= details %></p>
<p>回复：<%= answer %> <%= endtime %></p>
<p><a href="feedback.aspx">返回</a></p>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
