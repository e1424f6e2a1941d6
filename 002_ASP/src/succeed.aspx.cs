/*
 * Shows the result of a placed order, found by the Id query value. It sets the order number, the
 * amount, a message that depends on the payment method, and a query string built from number and
 * amount.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class cart_succeed : System.Web.UI.Page
{
    public string public_msg1;
    public string public_no;
    public string public_je;
    public string public_zffs;
    public string public_No;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!(Page.IsPostBack))
        {
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                public_no = STR.StrToInt(Request.QueryString.Get("Id"));
                DataTable myTable;
                myTable = DB.GetTable("select * from cpo where id=" + public_no);
                foreach (DataRow row in myTable.Rows)
                {
                    public_no = row["Ono"].ToString();
                    public_je = STR.JG(row["moneys"].ToString(), 1);
                    public_zffs = row["Payment"].ToString();

                }
                // An empty amount means no order row matched the Id, so the response ends with the
                // error text.
                if (public_je + "a" != "a")
                {
                    // Carries the order number, not the row id, plus the amount formatted by
                    // STR.JG.
                    public_No = "?Id=" + public_no + "&Je=" + public_je;
                    // The message depends on whether the stored payment text equals this literal.
                    // Any other payment gets the pay-now message.
                    if (public_zffs == "货到付款")
                    {
                        public_msg1 = "订单已提交，我们会尽快安排客服人员与你联系！您还可以选择在线支付";
                    }
                    else
                    {
                        public_msg1 = "还差一步，请立即支付（请您在3日内付清款项，否则订单会被自动取消）";
                    }
                }
                else
                {
                    Response.Write("无效的订单号");
                    Response.End();
                }
            }
            else
            {
                Response.Write("无效的订单号");
                Response.End();
            }
        }
    }
}
