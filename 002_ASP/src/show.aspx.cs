/*
 * Confirmation page that only shows an alert asking the user to check the order status, closes the
 * window and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class OnlinePayment_tenpay_show : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Write("<script language='javascript'>alert('支付完成.请及时登录会员中心检查订单状态是否变化!');window.close();</script>");
        Response.End();
    }
}
