<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_base_nmanage" %>
<%@ Register Assembly="YangControls" Namespace="YangControls" TagPrefix="yang" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>新闻栏目</title></head>
<body>
<form id="form1" runat="server">
<p><a href="nedit.aspx">添加栏目</a> <asp:LinkButton ID="Btn_Expand" runat="server" Text="展开" OnClick="Btn_Expand_Click" />
<asp:LinkButton ID="Btn_Edit" runat="server" Text="编辑选中" OnClick="Btn_Edit_Click" />
<asp:LinkButton ID="Btn_Del" runat="server" Text="删除选中" OnClick="Btn_Del_Click" /></p>
<yang:YangTreeView ID="YangTreeView1" runat="server" />
</form>
</body>
</html>
