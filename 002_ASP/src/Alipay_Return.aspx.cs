/*
 * Handles the buyer's return from Alipay and marks the order paid only when two checks pass. It
 * reads the partner id and key from the bank table and asks the gateway, through Get_Http, to
 * confirm notify_id. It rebuilds the signature by sorting the query keys with BubbleSort, joining
 * them as key=value pairs, appending the key and hashing with GetMD5. The cpo row is updated only
 * when that hash equals sign, the gateway answers "true" and trade_status is TRADE_FINISHED; a
 * failed check shows an alert, and a verified but unfinished trade writes nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public partial class OnlinePayment_Alipay_Return : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            String key = "";
            string partnerId = "";
            //根据银行名称读取账户
            foreach (DataRow dr in DB.GetTable("select * from bank where name='支付宝'").Rows)
            {
                partnerId = dr["BankPartner"].ToString();
                key = dr["BankKey"].ToString();
            }
            string Verify = System.Configuration.ConfigurationManager.AppSettings["AlipayGateway"];
            String _input_charset = "utf-8";
            //以GET方式返回的参数
            Verify = Verify + "service=notify_verify&partner=" + partnerId + "&notify_id=" + Request.QueryString["notify_id"];
            // The timeout is 120000 ms, two minutes. On any failure Get_Http returns error text,
            // which never equals "true", so the order is left unchanged.
            string verifyResult = Get_Http(Verify, 120000);


            //获取签名
            NameValueCollection def = Request.QueryString;
            string[] release = def.AllKeys;
            //取得排好的顺序
            string[] tmpstr = BubbleSort(release);
            //临时存储------------------------------------------
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < tmpstr.Length; i++)
            {
                // Empty values and the sign fields are left out. The '&' is skipped only for the
                // last key in the sorted list, whether or not that key was kept.
                if (Request.QueryString[tmpstr[i]] != "" && tmpstr[i] != "sign" && tmpstr[i] != "sign_type")
                {
                    if (i == tmpstr.Length - 1)
                    {
                        sb.Append(tmpstr[i] + "=" + Request.QueryString[tmpstr[i]]);
                    }
                    else
                    {
                        sb.Append(tmpstr[i] + "=" + Request.QueryString[tmpstr[i]] + "&");
                    }
                }
            }
            // The key is appended right after the last pair, with no separator.
            sb.Append(key);
            string mysign = GetMD5(sb.ToString(), _input_charset);
            string sign = Request.QueryString["sign"];

            string out_trade_no = Request.QueryString["out_trade_no"];
            string trade_status = Request.QueryString["trade_status"];
            if (mysign == sign && verifyResult == "true")//判断签名与支付平台发来的签名是否相符&&是否经过支付平台校验
            {
                //判断支付状态
                if (trade_status == "TRADE_FINISHED")
                {
                    // The update matches only an order still in state '000' whose amount, rounded
                    // to two places, equals total_fee, so a repeated return or a different amount
                    // changes no row and an order moves to '100' at most once.
                    string sql = "update cpo set Payment='支付宝[即时到帐]',state='100',time2=getdate() where ono='" + (out_trade_no ?? "").Replace("'", "''") + "' and state='000' and round(moneys,2)=@total_fee";
                    //付款金额须等于订单金额
                    DB.ExecuteSql(sql, new SqlParameter[] { new SqlParameter("@total_fee", double.Parse(STR.StrToFloat(Request.QueryString["total_fee"]))) });
                    // The alert is written whether or not a row was updated.
                    Response.Write("<script language='javascript'>alert('充值完成.请及时登录管理中心检查是否到帐!');window.close();</script>");
                    Response.End();
                }
            }
            else
            {
                Response.Write("<script language='javascript'>alert('校验失败,数据可疑,支付失败!');window.close();</script>");
                Response.End();
            }
        }
    }
    /*
    * 功能：生成32位小写的MD5加密的编码
    * String s       需要加密的字符串
    * String _input_charset 加密编码集
    */
    public static string GetMD5(string s, string _input_charset)
    {
        // Each hash byte becomes two lowercase hex digits, for example 0x0a gives "a" padded to
        // "0a", so the result is always 32 characters.
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] t = md5.ComputeHash(System.Text.Encoding.GetEncoding(_input_charset).GetBytes(s));
        StringBuilder sb = new StringBuilder(32);
        for (int i = 0; i < t.Length; i++)
        {
            sb.Append(t[i].ToString("x").PadLeft(2, '0'));
        }
        return sb.ToString();
    }
    /*
     * 功能：返回一个字符串数组排序(冒泡)
     * String[] r 待排序的字符串    
     */
    public static string[] BubbleSort(string[] r)
    {
        int i, j;//交换标志 
        // Sorts the array in place and returns the same array; each pass carries the smallest
        // remaining key up to position i.
        for (i = 0; i < r.Length; i++)//最多做R.Length-1趟排序 
        {
            bool exchange = false;//本趟排序开始前，交换标志应为假

            for (j = r.Length - 2; j >= i; j--)//对当前无序区R[i..R.Length-1]自下向上扫描 
            {
                // CompareOrdinal orders by character code, so "Z" sorts before "a".
                if (string.CompareOrdinal(r[j + 1], r[j]) < 0)//交换条件 
                {
                    string temp;
                    temp = r[j + 1];
                    r[j + 1] = r[j];
                    r[j] = temp;
                    exchange = true;//发生了交换，故将交换标志置为真 
                }

            }
            if (!exchange)//本趟排序未发生交换，提前终止算法 
                break;
        }
        return r;
    }
    /*
     *功能：远程获取数据 
     *string a_strUrl 提交地址
     */
    public string Get_Http(string a_strUrl, int timeout)
    {
        try
        {
            string strResult;
            HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(a_strUrl);
            myReq.Timeout = timeout;
            HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
            Stream myStream = HttpWResp.GetResponseStream();
            StreamReader sr = new StreamReader(myStream, Encoding.Default);
            StringBuilder strBuilder = new StringBuilder();
            // ReadLine drops line breaks, so a reply of "true" followed by a newline still
            // compares equal to "true".
            while (-1 != sr.Peek())
            {
                strBuilder.Append(sr.ReadLine());
            }
            sr.Close();
            HttpWResp.Close();

            strResult = strBuilder.ToString();
            return strResult;
        }
        catch (Exception exc)
        {
            return "错误：" + exc.Message;
        }
    }
}
