/*
 * Starts an Alipay payment for an order and redirects the browser to the gateway. It needs Id and
 * Je in the query, loads the partner values from the bank table and the amount from the cpo row
 * whose ono equals Id. Gateway.AliPay.CreatUrl then builds the address, with return and notify
 * pages under Application["domainName"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class OnlinePayment_alipay_pay : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Je must be present, but the amount charged is taken from the order row, not from the
            // query.
            if (Request.QueryString.Count > 1 && STR.ContactKey(Request.QueryString.AllKeys, "Id") && STR.ContactKey(Request.QueryString.AllKeys, "Je"))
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

                string out_trade_no = STR.GetStr(Request.QueryString["Id"], 32);
                // With no matching order the amount stays "0" and becomes 0.00.
                string moneys = "0";
                foreach (DataRow dr in DB.GetTable("select * from cpo where ono='" + (out_trade_no ?? "").Replace("'", "''") + "'").Rows)
                {
                    moneys = dr["moneys"].ToString();
                }
                // Math.Round on a decimal rounds halves to even by default, so 12.345 gives 12.34
                // and 12.355 gives 12.36.
                decimal price = Math.Round(decimal.Parse(moneys), 2);
                moneys = price.ToString();

                string gateway = "https://www.alipay.com/cooperate/gateway.do?";

                string service = "create_partner_trade_by_buyer";


                string _input_charset = "MD5";
                string subject = "在线付款";
                string body = "在线购买产品";

                string payment_type = "1";//1代表商品购买
                string quantity = "1";

                string show_url = Application["domainName"].ToString(); ;
                
                // domainName is joined with no separator, so it must end with "/".
                string return_url = Application["domainName"].ToString() + "OnlinePayment/Alipay/Alipay_Return.aspx";
                string notify_url = Application["domainName"].ToString() + "OnlinePayment/Alipay/Alipay_Notify.aspx";
                string input_charset = "utf-8";
                string method = "POST";
                string logistics_types = "0";
                string trade_site = "BUYER_PAY";
                string express_type = "EXPRESS";
                string express_fee = "0";
                string pay_fee_type = "BUYER_PAY";

                Session["Pay_Alipay"] = "1";
                Gateway.AliPay alipay = new Gateway.AliPay();
                string ZFURL = alipay.CreatUrl(gateway, service, BankPartner, _input_charset, out_trade_no, subject, body, payment_type, moneys, show_url, BankId, BankKey, return_url, input_charset, notify_url, method, logistics_types, trade_site, express_type, express_fee, pay_fee_type, quantity);
                Response.Redirect(ZFURL);
                return;
            }
            Response.Write("没有任何参数，无法完成支付。"); Response.End();
        }
        // Every first-load branch above ends the response, so this message is shown only on a
        // postback.
        Response.Write("此次交易已经过时，请重新支付。"); Response.End();
    }
}
