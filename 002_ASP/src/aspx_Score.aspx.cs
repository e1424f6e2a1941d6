/*
 * Shows the detail view of one points-redeemable product (a cp row with s_ck='1' and score='1'),
 * chosen by the Id query value. On first load the row's fields are copied into public strings, and
 * the image list and option list are turned into HTML. The hit count is then incremented and three
 * fixed content entries from c are loaded. A missing Id, or an id that matches no product, ends
 * the response with a short message.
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

public partial class aspx_score : System.Web.UI.Page
{
    public string pic1;
    public string alpic;
    /*以下供调用*/
    public string p_mc;
    public string button_buynow;
    public string pid, msId;
    public string a1, a2, a5, a6, a7, mslist;
    public string akzname, akzvalue;
    public string about1, about2, about3;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            alpic = "";
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                pid = STR.StrToInt(Request.QueryString["Id"]);
                // Each matching row overwrites the same fields, so if more than one row is read,
                // the last one wins.
                foreach (DataRow dr in DB.GetTable("select * from cp where s_ck='1' and score='1' and id=" + pid + "").Rows)
                {
                    p_mc = dr["s_mc"].ToString();
                    a1 = dr["scores"].ToString();
                    a2 = STR.JG(dr["s_jg"].ToString(), 1);
                    a7 = STR.JG(dr["s_jg1"].ToString(), 1);
                    a5 = dr["s_buy"].ToString();
                    a6 = STR.ToText(dr["s_details"].ToString());
                    alpic = dr["s_logo"].ToString();
                    button_buynow = dr["taobao"].ToString();
                    msId = dr["ms"].ToString();
                    akzname = dr["kzname"].ToString();
                    akzvalue = dr["kzvalue"].ToString();
                    mslist = "<div class=\"pc3\">兑换积分：<div class=\"jg2\">市场价：￥" + a7 + "</div><div class=\"jg1\"><span id=\"zjg\">" + a1 + "</span></div></div>";
                }
                // p_mc is still null when no row matched, and null plus "a" equals "a". So this
                // branch runs only for a found product, and an empty s_mc is also treated as not
                // found.
                if (p_mc + "a" != "a")
                {
                    string[] s = alpic.Split(',');
                    alpic = "";
                    for (int i = 0; i < s.Length; i++)
                    {
                        // s_logo is a comma-separated list of file names. The first becomes the
                        // large picture, and each entry gets a 78_62 thumbnail whose zom attribute
                        // holds the full-size path. An empty s_logo still yields one item with an
                        // empty file name.
                        if (i == 0) { pic1 = "../attached/image/" + s[i]; }
                        alpic = alpic + "<li><img src=\"../attached/image/78_62/" + s[i] + "\" zom=\"../attached/image/" + s[i] + "\" /></li>";
                    }
                    // Entries have the form "price,label", separated by '|'. An entry without a
                    // comma (such as the empty one after a trailing '|') is skipped.
                    if (akzvalue + "a" != "a")
                    {
                        string[] d = akzvalue.Split('|');
                        akzvalue = "<div class=\"pckz\">" + akzname + ":<ul class=\"property\">";
                        string[] d1 = { "", "" };
                        for (int i = 0; i < d.Length; i++)
                        {
                            d1 = d[i].Split(',');
                            if (d1.Length < 2) continue;
                            // The jg attribute carries the price part and the hidden radio keeps
                            // the whole entry as its value; the visible text is the label part.
                            // For "5,Large" that gives jg="5" and the text Large.
                            akzvalue = akzvalue + "<li jg=\"" + d1[0] + "\"><input type=\"radio\" name=\"s_bz\" value=\"" + d[i] + "\" style=\"display:none\" />" + d1[1] + "</li>";
                        }
                        akzvalue = akzvalue + "</ul></div>";
                    }
                    // Runs on every first-load view of a found product, after the page data is
                    // built, and never on the not-found paths.
                    DB.ExecuteSql("update cp set hits=hits+1 where id=" + pid);
                    // Content rows 7, 20 and 28 of c fill about1 to about3 by id, so their order
                    // in the result does not matter. A missing row leaves its field null.
                    foreach (DataRow dr in DB.GetTable("select id,s_details from c where id in (7,20,28)").Rows)
                    {
                        if (dr["id"].ToString() == "7") { about1 = STR.ToText(dr["s_details"].ToString()); }
                        if (dr["id"].ToString() == "20") { about2 = STR.ToText(dr["s_details"].ToString()); }
                        if (dr["id"].ToString() == "28") { about3 = STR.ToText(dr["s_details"].ToString()); }
                    }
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
