/*
 * Builds the home page by filling public string fields with HTML fragments assembled from several
 * tables, and by binding four repeaters. The markup reads these fields and can call clid and clids
 * for each category block. The product id taken from the indexad row is reused to compute the
 * flash-sale countdown value in timeEnd. All of this runs only on the first load, not on
 * postbacks.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

public partial class aspx_mbindex : System.Web.UI.Page
{
    /// <summary>
    /// Concatenated links for up to 10 active banner ads, newest first.
    /// </summary>
    public string bannerbox;
    public string newsgg;
    public string indexAdA;
    public string indexAdB;
    public string indexAdC;
    public string indexAdD;
    public string indexAdE;
    public string indexAdF;

    /// <summary>
    /// Whole seconds from the local-time Unix epoch to the flash-sale time, as a string.
    /// </summary>
    public string timeEnd;
    public string PUB_LINK;
    public int pubi;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            pubi = 1;
            string cpid = "";
            //首页广告轮换
            foreach (DataRow dr in DB.GetTable("select top 10 s_mc,s_logo,s_url from ad where s_lb='0' and state='1' order by addtime desc,id desc").Rows)
            {
                bannerbox += "<a href=\"" + dr["s_url"].ToString() + "\" target=\"_blank\"><img src=\"" + dr["s_logo"].ToString() + "\" alt=\"" + dr["s_mc"].ToString() + "\" width=\"580\" height=\"350\" /></a>";
            }
            //首页广告
            foreach (DataRow dr in DB.GetTable("select top 1 * from indexad where id=1").Rows)
            {
                indexAdA = "<a href=\"" + dr["aurl"].ToString() + "\" target=\"_blank\"><img src=\"" + dr["alogo"].ToString() + "\" width=\"198\" height=\"85\" /></a>";
                indexAdB = "<a href=\"" + dr["burl"].ToString() + "\" target=\"_blank\"><img src=\"" + dr["blogo"].ToString() + "\" width=\"198\" height=\"60\" /></a>";
                // Slots C and D link to product pages through goURL. The other slots use the URLs
                // stored in the row.
                indexAdC = "<a href=\"" + STR.goURL("products", dr["cpid"].ToString()) + "\" target=\"_blank\"><img src=\"" + dr["clogo"].ToString() + "\" width=\"263\" height=\"145\" /></a>";
                // Kept for the countdown lookup below.
                cpid = dr["cpid"].ToString();
                indexAdD = "<a href=\"" + STR.goURL("products", dr["dpid"].ToString()) + "\" target=\"_blank\"><img src=\"" + dr["dlogo"].ToString() + "\" width=\"263\" height=\"145\" /></a>";
                indexAdE = "<a href=\"" + dr["eurl"].ToString() + "\" target=\"_blank\"><img src=\"" + dr["elogo"].ToString() + "\" width=\"176\" height=\"145\" /></a>";
                indexAdF = "<a href=\"" + dr["furl"].ToString() + "\" target=\"_blank\"><img src=\"" + dr["flogo"].ToString() + "\" width=\"1000\" height=\"100\" /></a>";

            }
            //最新资讯
            foreach (DataRow dr in DB.GetTable("select top 5 id,s_mc from news where s_lb=1 order by addtime desc,id desc").Rows)
            {
                newsgg += "<li><a href=\"" + STR.goURL("article", dr["id"].ToString()) + "\" target=\"_blank\">" + dr["s_mc"].ToString() + "</a></li>";
            }

            //1F
            data1.DataSource = DB.Query("select top 4 id,s_mc,s_logo,s_jg1,s_jg from cp where s_ck='1' and score='0' and p1='1' order by addtime desc,id desc");
            data1.DataBind();

            //2F
            data2.DataSource = DB.Query("select top 4 id,s_mc,s_logo,s_jg1,s_jg from cp where s_ck='1' and score='0' and p1='2' order by addtime desc,id desc");
            data2.DataBind();

            //3F
            data3.DataSource = DB.Query("select top 4 id,s_mc,s_logo,s_jg1,s_jg from cp where s_ck='1' and score='0' and p1='3' order by addtime desc,id desc");
            data3.DataBind();

            //副块
            data4.DataSource = DB.Query("select * from indexlb where 1=1 order by sort asc,id asc");
            data4.DataBind();

            //秒杀时间
            if (cpid != "")
            {
                // The result is non-empty only when that product has ms other than '0'. An empty
                // result falls back to now, so the countdown starts at zero.
                cpid = DB.Readzid("select mstime from cp where ms<>'0' and id=" + cpid, "mstime");
                if (string.IsNullOrEmpty(cpid))
                {
                    cpid = DateTime.Now.ToString();
                }
                // Subtracting the local epoch gives a span whose Ticks are 100-nanosecond units.
                // Dropping the last 7 digits divides by 10^7: 1.5 days gives 1296000000000 ticks,
                // which becomes "129600" seconds.
                System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                DateTime dts = DateTime.Parse(cpid);
                TimeSpan toNow = dts.Subtract(startTime);
                timeEnd = toNow.Ticks.ToString();
                timeEnd = timeEnd.Substring(0, timeEnd.Length - 7);
            }
           
            // The link section is built only when the application value "link" is "1". Links are
            // listed oldest first.
            if (Application["link"].ToString() == "1")
            {
                PUB_LINK = "<div class=\"link\"><b>友情链接:</b><a href='http://www.partner.example/'>合作网站</a>";
                foreach (DataRow dr in DB.GetTable("select s_mc,s_url from link where state='1' order by addtime asc,id asc").Rows)
                {
                    PUB_LINK += "<a href=\"" + STR.ToText(dr["s_url"].ToString()) + "\">" + dr["s_mc"].ToString() + "</a>";
                }
                PUB_LINK += "</div>";
            }
        }
    }
    /// <summary>
    /// Returns up to l child categories of category id as navigation labels, sorted by sort then
    /// id. Both id and l are spliced into the SQL text, so callers must pass number strings.
    /// </summary>
    public string clid(string id, string l)
    {
        string htmlstr = "";
        foreach (DataRow dr in DB.GetTable("select top " + l + " id,name from cpc where upid=" + id + " order by sort asc,id asc").Rows)
        {
            htmlstr += "<label class=\"pd_mod_nav\"><a href=\"" + STR.goURL(id, dr["id"].ToString(), "0") + "\" target=\"_blank\"><h3>" + dr["name"].ToString() + "</h3></a></label>";
        }
        return htmlstr;
    }
    /// <summary>
    /// Fetches one+two of the most-viewed active products whose category has parent id. The first
    /// one rows become large boxes with 260_208 images and the rest become small boxes with 188_150
    /// images. For example, one=1 and two=4 fetch 5 rows: 1 large box and 4 small. Fewer matching
    /// rows simply give fewer boxes.
    /// </summary>
    public string clids(string id,int one, int two)
    {
        string htmlstr = "";
        int i = one + two;
        // One-based position of the current row, compared against one to pick the box size.
        int id1 = 1;
        foreach (DataRow dr in DB.GetTable("select top " + i.ToString() + " * from cp where s_ck='1' and score='0' and s_lb in (select id from cpc where upid=" + id + ") order by hits desc,addtime desc,id desc").Rows)
        {
            if (id1 <= one)
            {
                htmlstr += "<div class=\"pd_b_box\"><div class=\"pd_b_img\"><a href=\"" + STR.goURL("products", dr["id"].ToString()) + "\" target=\"_blank\"><img src=\"" + STR.FirstLogo(dr["s_logo"].ToString(), "260_208/") + "\" />";
                htmlstr += "</a></div><div class=\"pd_b_t\"><a href=\"" + STR.goURL("products", dr["id"].ToString()) + "\" target=\"_blank\">" + dr["s_mc"].ToString() + "</a></div><div class=\"pd_price\">";
                htmlstr += "<label class=\"pd_m_price\">市场价:￥" + STR.JG(dr["s_jg1"].ToString(), 0) + "</label><label><strong class=\"green\">商城价:￥</strong><strong><span>" + STR.JG(dr["s_jg"].ToString(), 0) + "</span></strong></label><del></del></div></div>";
            }
            else
            {
                htmlstr += "<div class=\"pd_s_box\"><div class=\"pd_s_img\"><a href=\"" + STR.goURL("products", dr["id"].ToString()) + "\" target=\"_blank\"><img src=\"" + STR.FirstLogo(dr["s_logo"].ToString(), "188_150/") + "\" />";
                htmlstr += "</a></div><div class=\"pd_s_t\"><a href=\"" + STR.goURL("products", dr["id"].ToString()) + "\" target=\"_blank\">" + dr["s_mc"].ToString() + "</a></div><div class=\"pd_price\">";
                htmlstr += "<label class=\"m_price\">市场价:￥" + STR.JG(dr["s_jg1"].ToString(), 0) + "</label><label class=\"zp_price\"><b class=\"green\">商城价:￥</b><b><span>" + STR.JG(dr["s_jg"].ToString(), 0) + "</span></b></label><del></del></div></div>";
            }
            id1++;
        }
        return htmlstr;

    }

    #region 成员页属性声明区

    /// <summary>
    /// data1 to data3 each show the 4 newest products with p1 set to 1, 2 and 3 respectively.
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater data1;
    protected global::System.Web.UI.WebControls.Repeater data2;
    protected global::System.Web.UI.WebControls.Repeater data3;
    /// <summary>
    /// Rows of indexlb ordered by sort then id.
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater data4;
    #endregion
}
