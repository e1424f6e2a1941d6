<%@ Page Language="C#" %>
<%@ Register Assembly="ObtaNia" Namespace="ObtaNia" TagPrefix="ob" %>
<script runat="server">
    void btnShow_Click(object sender, EventArgs e)
    {
        lblResult.Text = "SelectedDate: " + dtDate.SelectedDate.ToString("yyyy-MM-dd") + ", ValidDateSelected: " + dtDate.ValidDateSelected + ", Time: " + tmTime.Time;
    }
</script>
<!DOCTYPE html>
<html>
<head><title>ObtaNia example</title></head>
<body>
<form id="form1" runat="server">
    <div>Date: <ob:DaintyDate ID="dtDate" runat="server" FormatType="DDMMYYYY" /></div>
    <div>Time: <ob:TimeMachine ID="tmTime" runat="server" ShowSeconds="true" /></div>
    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
    <asp:Label ID="lblResult" runat="server" />
</form>
</body>
</html>
