/*
 * Builds a payment request for the online top-up form and sends the browser to the address the
 * gateway helper returns. Account values come from the bank table, the amount from the PRICE box,
 * and the site title and domain from application state. All of these are handed to
 * Gateway.AliPay.CreatUrl, and its result becomes the redirect target. The subject carries the
 * session's user id followed by ",1".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class Alipay_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The form opens its response in a new window, so the redirect to the gateway happens
        // there and this page stays open.
        form1.Target = "_blank";
    }
    protected void btn_ok_Click(object sender, ImageClickEventArgs e)
    {
        string BankId = "";
        string BankPartner = "";
        string BankKey = "";
        //根据银行名称读取账户
        foreach (DataRow dr in DB.GetTable("select * from bank where name='支付宝'").Rows)
        {
            BankId = dr["BankId"].ToString();
            BankPartner = dr["BankPartner"].ToString();
            BankKey = dr["BankKey"].ToString();
        }
        DateTime jj;
        jj = DateTime.Now;
        // "g" is the culture's short date and time pattern; the replacements below strip dashes,
        // colons and spaces, so only the culture's other characters remain in the stamp.
        string now = jj.ToString("g");
        now = now.Replace("-", "");
        now = now.Replace(":", "");
        now = now.Replace(" ", "");
        string gateway = "https://www.alipay.com/cooperate/gateway.do?";

        string service = "create_partner_trade_by_buyer";
        string partner = BankPartner; //合作伙伴在支付宝的ID

        string _input_charset = "MD5";
        string out_trade_no = Application["title"].ToString() + "在线充值";
        string subject = Session["user_id"].ToString() + ",1";
        string body = "1";
        string price = PRICE.Text;

        string payment_type = "1";

        string show_url = Application["domainName"].ToString();
        string partnerId = BankId;
        string key = BankKey;
        string return_url = Application["domainName"].ToString() + "/OnlinePayment/Alipay/Alipay_Return.aspx";
        string notify_url = Application["domainName"].ToString() + "/OnlinePayment/Alipay/Alipay_Notify.aspx";
        string input_charset = "utf-8";
        string method = "POST";
        string logistics_types = "0";
        string trade_site = "BUYER_PAY";
        string express_type = "EXPRESS";
        string express_fee = "0";
        string pay_fee_type = "BUYER_PAY";

        Gateway.AliPay alipay = new Gateway.AliPay();

        // Arguments are positional and must keep CreatUrl's parameter order; the time stamp goes
        // right after _input_charset.
        string ZFURL = alipay.CreatUrl(gateway, service, partner, _input_charset, now, out_trade_no, subject, body, price, show_url, partnerId, key, return_url, input_charset, notify_url, method, logistics_types, trade_site, express_type, express_fee, pay_fee_type, payment_type);
        Response.Redirect(ZFURL);
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.TextBox PRICE;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    #endregion
}
