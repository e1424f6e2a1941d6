/*
 * Handles the browser's return from the tenpay gateway. PayResponseHandler checks the signature
 * against the stored key. When pay_result is 0, the order named by sp_billno moves from state
 * '000' to '100', and then doShow is called with show.aspx.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using tenpay;


public partial class OnlinePayment_tenpay_return_url :System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
       
         string key = "";

    //商户订单号

    string out_trade_no = Request.QueryString["sp_billno"];

    
    key = DB.Readzid("select BankKey from bank where name='财付通'", "BankKey");

    

    //创建PayResponseHandler实例

    PayResponseHandler resHandler = new PayResponseHandler(Context);
    resHandler.setKey(key);


    bool isTenpaySign = resHandler.isTenpaySign();

    if (isTenpaySign)
    {

        string transaction_id = resHandler.getParameter("transaction_id");

        string total_fee = resHandler.getParameter("total_fee");

        string pay_result = resHandler.getParameter("pay_result");



        //只有pay_result为0时才代表支付成功

        if ("0".Equals(pay_result))
        {
            // Amounts here are in fen. For example, an order with moneys 12.5 gives
            // round(1250.0,0)=1250, so it only matches total_fee 1250 and any other amount updates
            // no row.
            String sqlstr = "update cpo set Payment='财付通[已经支付]',state='100',time2=getdate() where ono='" + (out_trade_no ?? "").Replace("'", "''") + "' and state='000' and round(moneys*100,0)=@total_fee";
            //付款金额(分)须等于订单金额
            DB.ExecuteSql(sqlstr, new SqlParameter[] { new SqlParameter("@total_fee", double.Parse(STR.StrToFloat(total_fee))) });
          

            //处理支付成功逻辑


            resHandler.doShow("show.aspx");

        }else{
            
             Response.Write("支付失败");
        }
    }
    else
    {
         Response.Write("认证签名失败");
    }

    

    }
}
