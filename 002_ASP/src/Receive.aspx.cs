/*
 * Handles the payment return call. It rebuilds an MD5 signature from the posted fields and the
 * merchant key in the bank table, then marks the order paid when the signature agrees and the
 * status is 20. A wrong signature shows an alert and ends the response. A correct signature with
 * any other status writes nothing and lets the page render normally.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Receive : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string key = "";
        // If several bank rows match, the last row's key is the one used.
        foreach (DataRow dr in DB.GetTable("select * from bank where name='网银在线'").Rows)
        {
            key = dr["BankKey"].ToString();
        }
        //接收币网返回的支付结果，判断返回签名是否正确
        v_oid = Request["v_oid"];
        v_pstatus = Request["v_pstatus"];//支付状态  20 (支付成功)。  30 (支付失败)。
        v_pstring = Request["v_pstring"];
        v_pmode = Request["v_pmode"];
        v_md5str = Request["v_md5str"];
        v_amount = Request["v_amount"];
        v_moneytype = Request["v_moneytype"];
        remark1 = Request["remark1"];
        remark2 = Request["remark2"];

        //将 MD5res 与 v_md5str 对比，如果相等，则说明数据在传输过程中没有被篡改，可以进行数据库操作，如果不相等，则说明返回数据被篡改过。
        string md5Source = v_oid + v_pstatus + v_amount + v_moneytype + key;
        // The hash comes back as hex digits and is uppercased here. Because == on strings is
        // case-sensitive, v_md5str must also be uppercase to match.
        string MD5res = FormsAuthentication.HashPasswordForStoringInConfigFile(md5Source, "md5").ToUpper();
        if (MD5res == v_md5str)
        {
            if (v_pstatus.Equals("20"))
            {
                // The state='000' condition turns a repeated notification into a no-op once the
                // order is at '100'. Because moneys is rounded to 2 places, an order of 12.499
                // matches a paid amount of 12.5.
                String sqlstr = "update cpo set Payment='网银在线',state='100',time2=getdate() where ono='" + (v_oid ?? "").Replace("'", "''") + "' and state='000' and round(moneys,2)=@v_amount";
                //付款金额须等于订单金额
                DB.ExecuteSql(sqlstr, new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@v_amount", double.Parse(STR.StrToFloat(v_amount))) });
                Response.Write("<script language='javascript'>alert('充值完成.请及时登录管理中心检查是否到帐!');window.close();</script>");
                Response.End();
            }
        }
        else
        {
            Response.Write("<script language='javascript'>alert('校验失败,数据可疑!');window.close();</script>");
            Response.End();
        }
    }
    protected string v_oid;
    protected string v_pstatus;
    protected string v_pstring;
    protected string v_pmode;
    protected string v_md5info;
    protected string v_amount;
    protected string v_moneytype;
    protected string remark1;
    protected string remark2;
    protected string v_md5str;
    protected string status_msg;
}
