/*
 * Builds the signed redirect that starts a payment. On a first request carrying Id and Je, it
 * loads the merchant id and key from the bank table, reads the order amount from cpo, fills a
 * PayRequestHandler and redirects the browser to its URL. Missing parameters, or a postback, end
 * the response with a message instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tenpay;

public partial class OnlinePayment_tenpay_pay : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Je only has to be present. The amount charged is read from the stored order, not
            // from the query string.
            if (Request.QueryString.Count > 1 && STR.ContactKey(Request.QueryString.AllKeys, "Id") && STR.ContactKey(Request.QueryString.AllKeys, "Je"))
            {
                string bargainor_id = "";
                string key = "";
                // If several bank rows match, the id and key both come from the last row.
                foreach (DataRow dr in DB.GetTable("select * from bank where name='财付通'").Rows)
                {
                    bargainor_id = dr["BankId"].ToString();
                    key = dr["BankKey"].ToString();
                }

                //---- 获得支付所需要的信息 ----
                //您所在系统中的订单号，确保每次提交都唯一性。
                string sp_billno = STR.GetStr(Request.QueryString["Id"], 32);
                // If no cpo row has this ono, money stays "0" and the request goes out with
                // total_fee 0.
                string money = "0";
                foreach (DataRow dr in DB.GetTable("select * from cpo where ono='" + (sp_billno ?? "").Replace("'", "''") + "'").Rows)
                {
                    money = dr["moneys"].ToString();
                }
                DateTime dt=DateTime.Now;
                string date = dt.ToString("yyyyMMdd");
                string strTest = "";
                dt = DateTime.Now;
                strTest = strTest + dt.ToString("HHmmss") + TenpayUtil.BuildRandomStr(4);
                // transaction_id is made of bargainor_id, then the date as yyyyMMdd, then the time
                // as HHmmss, then BuildRandomStr(4). For example, a 10-character bargainor_id plus
                // four random characters gives 28 characters.
                string transaction_id = bargainor_id + date + strTest;
                //return_url，页面跳转同步通知页面路径
                //需http://格式的完整路径，不允许加?id=123这类自定义参数
                string return_url = Application["domainName"].ToString() + "OnlinePayment/tenpay/return_url.aspx";

                //---- 创建PayRequestHandler实例 ----

                PayRequestHandler reqHandler = new PayRequestHandler(Context);

                //设置密钥
                reqHandler.setKey(key);

                //初始化
                reqHandler.init();

                // The gateway takes fen, so moneys 12.5 becomes 1250, which matches the
                // round(moneys*100,0) check on the return page.
                double total_fee_double = double.Parse(money) * 100;
                //---- 设置请求参数 ----

                //商户号
                reqHandler.setParameter("bargainor_id", bargainor_id);

                //外部订单号

                reqHandler.setParameter("sp_billno", sp_billno);


                //财付通交易单号
                reqHandler.setParameter("transaction_id", transaction_id);

                //返回地址

                reqHandler.setParameter("return_url", return_url);

                //商品名称

                reqHandler.setParameter("desc", "订单号：" + sp_billno);

                //总金额

                reqHandler.setParameter("total_fee", total_fee_double.ToString());

                //字符编码
                reqHandler.setParameter("cs", "utf-8");

                //用户ip
                reqHandler.setParameter("spbill_create_ip", this.Page.Request.UserHostAddress);

                //获取请求带参数的url
                String requestUrl = reqHandler.getRequestURL();
                Response.Redirect(requestUrl);
                return;
            }
            else
            {
                Response.Write("没有任何参数，无法完成支付。");
                Response.End();
                return;
            }
        }
        else
        {
            Response.Write("此次交易已经过时，请重新支付。");
            Response.End();
            return;
        }
    }
}
