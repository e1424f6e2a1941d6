/*
 * Handles the gateway's server-to-server payment notice. It reads the partner id and key from the
 * bank table, asks the gateway set in the AlipayGateway app setting to confirm notify_id, and
 * recomputes the MD5 signature over the posted fields. It writes to the database only when both
 * checks pass and the status is TRADE_FINISHED. A body of "uid,1" credits that user's balance once
 * per trade number; any other body marks the matching unpaid cpo order as paid. The reply is plain
 * "success" or "fail".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Text;

public partial class OnlinePayment_Alipay_Notify : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String key = "";
        string partnerId = "";
        //根据银行名称读取账户
        foreach (DataRow dr in DB.GetTable("select * from bank where name='支付宝'").Rows)
        {
            partnerId = dr["BankPartner"].ToString();
            key = dr["BankKey"].ToString();
        }
        //以POST方式通知的参数
        NameValueCollection def = Request.Form;
        string Verify = System.Configuration.ConfigurationManager.AppSettings["AlipayGateway"] + "service=notify_verify&partner=" + partnerId + "&notify_id=" + def["notify_id"];
        // The remote answer must be exactly "true" for the notice to be accepted below.
        string verifyResult = new OnlinePayment_Alipay_Return().Get_Http(Verify, 120000);

        //获取签名：除sign、sign_type和空值外按名排序
        string[] tmpstr = Gateway.AliPay.BubbleSort(def.AllKeys);
        StringBuilder sb = new StringBuilder();
        // Builds "name=value&" pairs in sorted key order, for example "a=1&b=2&", skipping empty
        // values and the two signature fields.
        for (int i = 0; i < tmpstr.Length; i++)
        {
            if (def[tmpstr[i]] != "" && tmpstr[i] != "sign" && tmpstr[i] != "sign_type")
            {
                sb.Append(tmpstr[i] + "=" + def[tmpstr[i]] + "&");
            }
        }
        // The trailing '&' is trimmed and the key is appended with no separator, for example
        // "a=1&b=2" followed by the key, then hashed as UTF-8.
        string mysign = Gateway.AliPay.GetMD5(sb.ToString().TrimEnd('&') + key, "utf-8");

        if (mysign == def["sign"] && verifyResult == "true")
        {
            if (def["trade_status"] == "TRADE_FINISHED")
            {
                string[] body = def["body"].Split(',');
                if (body.Length == 2 && body[1] == "1")
                {
                    //在线充值(body为"用户id,1")：每笔交易只记一次
                    int uid = int.Parse(body[0]);
                    // double.Parse throws if total_fee is missing or not a number.
                    double moneys = double.Parse(def["total_fee"]);
                    // The insert adds a row only when no pay row has this trade_no yet. A repeated
                    // notice therefore affects 0 rows and skips the balance update, which runs
                    // only when exactly 1 row was inserted.
                    if (DB.ExecuteSql("insert into pay(uid,moneys,ono) select @uid,@moneys,@ono where not exists (select id from pay where ono=@ono)", new SqlParameter[] { new SqlParameter("@uid", uid), new SqlParameter("@moneys", moneys), new SqlParameter("@ono", def["trade_no"]) }) == 1)
                    {
                        DB.ExecuteSql("update u set money1=money1+@moneys where id=@uid", new SqlParameter[] { new SqlParameter("@uid", uid), new SqlParameter("@moneys", moneys) });
                    }
                }
                else
                {
                    //付款金额须等于订单金额
                    DB.ExecuteSql("update cpo set Payment='支付宝[即时到帐]',state='100',time2=getdate() where ono=@ono and state='000' and round(moneys,2)=@total_fee", new SqlParameter[] { new SqlParameter("@ono", def["out_trade_no"]), new SqlParameter("@total_fee", double.Parse(STR.StrToFloat(def["total_fee"]))) });
                }
            }
            // Written for every verified notice, including ones whose status is not TRADE_FINISHED
            // and which changed nothing.
            Response.Write("success");
        }
        else
        {
            Response.Write("fail");
        }
    }
}
