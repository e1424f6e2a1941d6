/*
 * Handles a signed status notice from the gateway. After isTenpaySign passes and retcode is 0,
 * status 3 marks order mch_vno paid and status 5 records that receipt was confirmed, and both echo
 * the order number. Every other outcome writes a short message and changes nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using tenpay;

public partial class OnlinePayment_tenpay_show_url : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //---- 密钥 ---- 

    string key = DB.Readzid("select BankKey from bank where name='财付通'", "BankKey");

    PayResponseHandler resHandler = new PayResponseHandler(Context);
    resHandler.setKey(key);

    
    //1、校验签名
    bool signOK = resHandler.isTenpaySign();
    if (signOK)  //请求合法
    {
        String retcode = resHandler.getParameter("retcode");
        String status = resHandler.getParameter("status");
        String mch_vno = resHandler.getParameter("mch_vno");

        if ("0".Equals(retcode))
        {
                int statusValue=int.Parse(status);
                if (statusValue == 3)
                {
                    //更新订单，订单状态改为已经付款
                    String sqlstr = "update cpo set Payment='财付通[已经支付]',state='100',time2=getdate() where ono='" + (mch_vno ?? "").Replace("'", "''") + "' and state='000'";
                    // This update compares no amount, but the state='000' condition still stops a
                    // second status-3 notice from changing an order that has already moved on.
                    DB.ExecuteSql(sqlstr);
                    String msg="支付成功";
                    Response.Write(msg + "<br/>");
                    Response.Write("商家定单号:" + mch_vno + "(根据此定单号进行查询)<br/>");
                }
                else if (statusValue == 5)
                {
                    //更新订单状态为确认收货
                    String sqlstr = "update cpo set state='011',time3=getdate() where ono='" + (mch_vno ?? "").Replace("'", "''") + "'";
                    // This update has no state condition, so every status-5 notice sets state
                    // '011' and refreshes time3, whatever state the order is in.
                    DB.ExecuteSql(sqlstr);
                    String msg="收货确认成功";
                    Response.Write(msg + "<br/>");
                    Response.Write("商家定单号:" + mch_vno + "(根据此定单号进行查询)<br/>");
                }
                else
                {
                    String msg="异常错误";
                    Response.Write(msg + "<br/>");
                }
        }
        else
        {
            Response.Write("支付失败");
        }
    }
    else
    {
           Response.Write("认证签名失败");
    
    }


    }
}
