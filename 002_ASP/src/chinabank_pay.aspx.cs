/*
 * Prepares the fields of a payment form for one order, which the page markup reads from the
 * protected fields below. It proceeds only when the query string has more than one key, including
 * Id and Je matched without regard to case; otherwise the response ends with nothing written. The
 * merchant id and key come from the bank table, and the amount comes from the cpo order whose ono
 * equals Id, rounded to two places. v_md5info is the uppercase MD5 hex of amount, currency, order
 * id, merchant id, return URL and key, joined in that order. Shipping and orderer fields stay
 * empty.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class OnlinePayment_chinabank_pay : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString.Count > 1 && STR.ContactKey(Request.QueryString.AllKeys, "Id") && STR.ContactKey(Request.QueryString.AllKeys, "Je"))
        {
            string key = "";
            foreach (DataRow dr in DB.GetTable("select * from bank where name='网银在线'").Rows)
            {
                v_mid = dr["BankId"].ToString();
                key = dr["BankKey"].ToString();
            }

            // The path is appended with no separator, so domainName must end with '/'.
            v_url = Application["domainName"].ToString() + "OnlinePayment/chinabank/Receive.aspx";
            //商户变量申明======================================================
            v_oid = STR.GetStr(Request.QueryString["Id"], 32);
            // Stays "0" when no order matches; otherwise the last matching row's amount is used.
            v_amount = "0";
            foreach (DataRow dr in DB.GetTable("select * from cpo where ono='" + (v_oid ?? "").Replace("'", "''") + "'").Rows)
            {
                v_amount = dr["moneys"].ToString();
            }
            // Rounds to two decimal places, for example "12.3456" becomes "12.35"; a non-numeric
            // value throws.
            v_amount = System.Math.Round(decimal.Parse(v_amount), 2).ToString();
            // With no order id, one is made from yyyyMMdd, the merchant id and HHmmss.
            if (v_oid == null || v_oid.Equals(""))
            {
                DateTime dt = System.DateTime.Now;
                string date = dt.ToString("yyyyMMdd");
                string time = dt.ToString("HHmmss");
                v_oid = date + v_mid + time;
            }
            v_moneytype = "CNY";

            // The concatenation order is part of the signature; changing it changes the hash.
            string md5Source = v_amount + v_moneytype + v_oid + v_mid + v_url + key;
            // The hash is hex text, and ToUpper guarantees it is uppercase.
            v_md5info = FormsAuthentication.HashPasswordForStoringInConfigFile(md5Source, "md5").ToUpper();
            //---------------------------送货信息---------------------
            v_rcvname = ""; //收货人姓名
            v_rcvaddr = ""; //收货人地址
            v_rcvtel = ""; //收货人电话
            v_rcvpost = ""; //收货人邮编
            v_rcvemail = ""; //收货人Email
            v_rcvmobile = ""; //收货人手机号
            //--------------------------送货信息----------------------
            //---------------------------订货信息---------------------
            v_ordername = ""; //订货人姓名
            v_orderaddr = ""; //订货人地址
            v_ordertel = ""; //订货人电话
            v_orderpost = "";  //订货人邮编
            v_orderemail = ""; //订货人Email
            v_ordermobile = "";//订货人手机号

            //--------------------------订货信息----------------------
            remark1 = "在线付款";
            // Request[...] looks in the query string, form, cookies and server variables, and
            // gives null if the name is in none of them.
            remark2 = Request["remark2"]; 

            // Returning here skips Response.End, so the page renders with these fields.
            return;
        }
        Response.End();
    }
    protected string v_amount;
    protected string v_moneytype;
    protected string v_md5info;
    protected string v_mid;
    protected string v_url;
    protected string v_oid;
    //送货人信息
    protected string v_rcvname;
    protected string v_rcvaddr;
    protected string v_rcvtel;
    protected string v_rcvpost;
    protected string v_rcvemail;
    protected string v_rcvmobile;
    //订货人信息
    protected string v_ordername;
    protected string v_orderaddr;
    protected string v_ordertel;
    protected string v_orderpost;
    protected string v_orderemail;
    protected string v_ordermobile;
    //备注信息
    protected string remark1;
    protected string remark2;
}
