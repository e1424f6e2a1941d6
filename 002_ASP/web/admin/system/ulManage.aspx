<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_ulManage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员等级</title></head>
<body>
<form id="form1" runat="server">
<asp:DataGrid ID="RichData1" runat="server" AutoGenerateColumns="false" OnItemDataBound="RichData1_ItemDataBound"
 OnEditCommand="RichData1_EditCommand" OnCancelCommand="RichData1_CancelCommand" OnUpdateCommand="RichData1_UpdateCommand">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" ReadOnly="true" />
<asp:BoundColumn DataField="name" HeaderText="等级名称" />
<asp:BoundColumn DataField="exp" HeaderText="升级所需消费" />
<asp:BoundColumn DataField="zk" HeaderText="折扣" />
<asp:BoundColumn DataField="score" HeaderText="积分倍数" />
<asp:EditCommandColumn EditText="编辑" UpdateText="保存" CancelText="取消" HeaderText="操作" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
