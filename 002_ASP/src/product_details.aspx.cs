/*
 * Shows the detail view of one regular product (a cp row with s_ck='1' and score='0') joined to
 * its cpc category, chosen by the Id query value. On first load the row fields are copied into
 * public strings and the price block mslist is built, either as a normal price or as a flash sale.
 * The flash sale stays active only while stock remains and the end time is ahead, and the
 * resulting msId is written back to cp together with the hit count. The page then builds the
 * category breadcrumb links, the image list, the option list and three fixed content entries.
 * Finally it adds one block for each active tc package whose list starts with this product.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class product_details : System.Web.UI.Page
{
    public string pic1;
    public string alpic;
    /*以下供调用*/
    public string p_mc;
    public string button_buynow;
    public string scjg;
    public string bigName,smallName;
    public string pid,msId;
    public string a1, a2, a3, a4, a5, a7, mslist;
    public string akzname,akzvalue,taocanText;
    public string about1, about2, about3, a6;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            alpic ="";
            // a, b and c hold the category id, its parent id and the stock s_sl. "0" is what
            // remains when no row or no parent is found.
            string a = "0";
            string b = "0";
            string c = "0";
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                pid = STR.StrToInt(Request.QueryString["Id"]);
                foreach (DataRow dr in DB.GetTable("select a.*,b.name as lbname from cp a,cpc b where a.s_lb=b.id and a.s_ck='1' and a.score='0' and a.id=" + pid + "").Rows)
                {
                    p_mc = dr["s_mc"].ToString();
                    // a1 and a2 are the same s_jg price passed to STR.JG with 1 and with 0. a7 is
                    // the market price taken from s_jg1.
                    a1 = STR.JG(dr["s_jg"].ToString(), 1);
                    a2 = STR.JG(dr["s_jg"].ToString(), 0);
                    a7 = STR.JG(dr["s_jg1"].ToString(), 1);
                    a4 = dr["s_dw"].ToString();
                    a3 = dr["s_zl"].ToString();
                    a5 = dr["s_buy"].ToString();
                    c = dr["s_sl"].ToString();
                    a6 = STR.ToText(dr["s_details"].ToString());
                    alpic = dr["s_logo"].ToString();
                    button_buynow = dr["taobao"].ToString();
                    a = dr["s_lb"].ToString();
                    msId = dr["ms"].ToString();
                    akzname = dr["kzname"].ToString();
                    akzvalue = dr["kzvalue"].ToString();
                    smallName = dr["lbname"].ToString();
                    // A non-zero ms marks a flash sale, and only then are msPrice and msTime read.
                    // Convert.ToDateTime throws if msTime cannot be parsed.
                    if(msId!="0")
                    {
                        DateTime endTime=Convert.ToDateTime(dr["msTime"].ToString());
                        // The sale counts as over when stock is "0" or the end time has passed. In
                        // that case msId is reset to "0", which the update further down writes
                        // back to cp, and scjg falls back to the regular price.
                        if (c == "0" || DateTime.Now > endTime)
                        {
                            mslist = "<div class=\"mspc\">限时特价：￥<span id=\"zjg\">" + STR.JG(dr["msPrice"].ToString(), 1) + "</span></div>";
                            mslist += "<div class=\"mspc\"><span>活动已结束</span></div>";
                            mslist += "<div class=\"mspc\">市&nbsp;&nbsp;场&nbsp;价：<span>￥" + a7 + "</span></div>";
                            msId = "0";
                            scjg = STR.JG(dr["s_jg"].ToString(), 1);
                        }
                        else
                        {
                            // Measures the time from the Unix epoch, converted to local time, up
                            // to the local end time.
                            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                            DateTime dtEnd = endTime;
                            TimeSpan tsOut = dtEnd.Subtract(dtStart);
                            long csc1 = tsOut.Ticks;
                            // 转成字串符，去除后七位，就成为10位的时间戳
                            // 精确到秒
                            string fullSecs = csc1.ToString();
                            // A tick is 100 ns, so dropping the last seven digits is integer
                            // division by 10,000,000, which gives whole seconds. For example,
                            // 17000000005000000 ticks become "1700000000"; the result goes into
                            // the endtime div's value attribute.
                            fullSecs = fullSecs.Substring(0, fullSecs.Length - 7);
                            mslist = "<div class=\"mspc\">限时特价：￥<span id=\"zjg\">" + STR.JG(dr["msPrice"].ToString(), 1) + "</span></div>";
                            mslist += "<div class=\"mspc\"><table cellpadding=\"0\" cellspacing=\"0\"><tr><td>剩余时间：</td><td><div class=\"endtime\" value=\"" + fullSecs + "\"></div></td></tr></table></div>";
                            mslist += "<div class=\"mspc\">市&nbsp;&nbsp;场&nbsp;价：<span>￥" + a7 + "</span></div>";
                            msId = "1";
                            scjg = STR.JG(dr["msPrice"].ToString(), 1);
                        }

                    }
                    else
                    {
                        mslist = "<div class=\"pc3\">商&nbsp;&nbsp;城&nbsp;价：<div class=\"jg2\">市场价：￥" + a7 + "</div><div class=\"jg1\">￥<span id=\"zjg\">" + a1 + "</span></div></div>";
                        scjg = STR.JG(dr["s_jg"].ToString(), 1);
                    }
                }
                if (p_mc + "a" != "a")
                {
                    // Looks up the parent of category a. If there is none, b stays "0" and bigName
                    // stays null, while smallName is still linked using b as "0".
                    foreach (DataRow dr in DB.GetTable("select id,name from cpc where id=(select upid from cpc where id=" + a + ")").Rows)
                    {
                        b = dr["id"].ToString();
                        bigName = "<a href=\"" + STR.goURL(b,"0", "1") + "\">" + dr["name"].ToString() + "</a>";
                    }
                    smallName = "<a href=\"" + STR.goURL(b, a, "1") + "\">" + smallName + "</a>";
                    // As on the points page, the first s_logo entry becomes the large picture and
                    // every entry gets a 78_62 thumbnail.
                    string[] s = alpic.Split(',');
                    alpic = "";
                    for (int i = 0; i < s.Length; i++)
                    {
                        if (i == 0){pic1 ="../attached/image/"+ s[i];}
                        alpic = alpic + "<li><img src=\"../attached/image/78_62/"+ s[i] +"\" zom=\"../attached/image/"+ s[i] +"\" /></li>";
                    }
                    if (akzvalue + "a" != "a")
                    {
                        string[] d=akzvalue.Split('|');
                        akzvalue = "<div class=\"pckz\">" + akzname + ":<ul class=\"property\">";
                        string[] d1 = { "", "" };
                        for (int i = 0; i < d.Length; i++)
                        {
                            // Each '|'-separated entry is split into a price, placed in the jg
                            // attribute, and a label, shown as text. The radio keeps the whole
                            // entry as its value.
                            d1 = d[i].Split(',');
                            akzvalue = akzvalue + "<li jg=\"" + d1[0] + "\"><input type=\"radio\" name=\"s_bz\" value=\"" + d[i] + "\" style=\"display:none\" />" + d1[1] + "</li>";
                        }
                        akzvalue = akzvalue + "</ul></div>";
                    }
                    // Increments hits and stores msId, so an expired or sold-out sale is cleared
                    // in cp on the next view.
                    DB.ExecuteSql("update cp set hits=hits+1,ms='" + msId + "' where id=" + pid);
                    // Uses the same by-id assignment as the points page, with content rows 23, 24
                    // and 25.
                    foreach (DataRow dr in DB.GetTable("select id,s_details from c where id in (23,24,25)").Rows)
                    {
                        if (dr["id"].ToString() == "23") { about1 = STR.ToText(dr["s_details"].ToString()); }
                        if (dr["id"].ToString() == "24"){about2 = STR.ToText(dr["s_details"].ToString());}
                        if (dr["id"].ToString() == "25"){about3 = STR.ToText(dr["s_details"].ToString());}
                    }
                    //套餐-start
                    string tcuserid = "0";
                    string tcpid = "0";
                    string tcpjg = "0";
                    // tc.pid is a comma-separated product list. The LIKE pattern matches only
                    // packages whose list begins with this product followed by a comma, and state
                    // '1' limits the result to active packages.
                    foreach (DataRow dr1 in DB.GetTable("select id,pid,pjg from tc where pid like '"+pid+",%' and state='1'").Rows)
                    {
                        tcuserid = dr1["id"].ToString();
                        tcpid = dr1["pid"].ToString();
                        tcpjg = dr1["pjg"].ToString();
                        if (tcuserid != "0")
                        {
                            double tcahejg=0;
                            double tcahejg1=0;
                            taocanText = taocanText + "<div class=\"taocan\">" +
                            "<div class=\"taol\"><ul>";
                            // The package's whole pid list is used as the IN list. Every product
                            // in it is listed with its image, name and original price, and their
                            // s_jg values are summed.
                            foreach (DataRow dr2 in DB.GetTable("select id,s_mc,s_logo,s_jg from cp where id in (" + tcpid + ")").Rows)
                            {
                                tcahejg = tcahejg + double.Parse(dr2["s_jg"].ToString());
                                taocanText = taocanText + "<li>" +
                                "<div><a href=\"" + STR.goURL("products", dr2["id"].ToString()) + "\" target=\"_blank\"><img src=\"" + STR.FirstLogo(dr2["s_logo"].ToString(), "78_62/") + "\" /></a></div>" +
                                "<div class=\"tcmc\"><a href=\"" + STR.goURL("products", dr2["id"].ToString()) + "\" target=\"_blank\">" + dr2["s_mc"].ToString() + "</a></div>" +
                                "<div class=\"tcjg\">原价：￥" + STR.JG(dr2["s_jg"].ToString(), 1) + "</div>" +
                                "</li>";
                            }
                            // pjg holds the package price parts as a comma-separated list, and
                            // their sum is the package price. For example, with products at 100
                            // and 50 and pjg "80,40", the package costs 120. After the next
                            // subtraction, tcahejg holds the saving of 150 - 120 = 30.
                            string[] tcpjgs = tcpjg.Split(',');
                            for (int i = 0; i < tcpjgs.Length; i++)
                            {
                                tcahejg1 = tcahejg1 + double.Parse(tcpjgs[i]);
                            }
                            tcahejg = tcahejg - tcahejg1;
                            taocanText = taocanText + "</ul></div>" +
                            "<div class=\"taor\">套餐价格：<span>￥" + STR.JG(tcahejg1.ToString(), 1) + "</span><br />节省：<span>￥" + STR.JG(tcahejg.ToString(),1) + "</span><br />" +
                            "<a href=\"" + STR.goURL("Packages", tcuserid) + "\" class=\"tcb\" target=\"_blank\">查看套餐</a>" +
                            "</div></div>";
                        }
                    }
                    //套餐-over
                }
                else
                {
                    Response.Write("该商品已经下架;");
                    Response.End();
                    return;
                }
            }
            else
            {
                Response.Write("找不到商品;");
                Response.End();
            }
        }
    }
}
