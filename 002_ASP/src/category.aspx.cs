/*
 * Builds a product listing page for one main category, driven entirely by query-string values read
 * on the first request. The main category id and optional subcategory pick the rows. P2, P3 and P4
 * select grade, weight and price bands, and P5 selects the sort order. Page_Load reads and
 * normalises these values, then renders each filter row as HTML link strings. Each filter row also
 * appends a SQL condition to the shared public_where, and the sort choice sets public_order. Only
 * after all of that does it call ProcedurePage, which counts matching rows, builds the pager
 * through goPage and binds one page of 15 rows from the SP_Pagination stored procedure to the
 * repeater.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;

public partial class aspx_category : System.Web.UI.Page
{
    protected string public_order;
    protected string public_where;

    protected string public_title;

    /// <summary>
    /// HTML for the subcategory, grade, weight, price and sort rows; they start null and are built
    /// by concatenation, which C# treats as appending to an empty string.
    /// </summary>
    protected string TJ_P1;
    protected string TJ_P2;
    protected string TJ_P3;
    protected string TJ_P4;
    protected string TJ_P5;

    /// <summary>
    /// Scratch holder for the base link of the subcategory row.
    /// </summary>
    protected string tempUrlString;

    /// <summary>
    /// Compact "current/total" indicator with previous and next arrows, filled as a side effect of
    /// goPage alongside its returned pager.
    /// </summary>
    protected string pageToptext;
    protected string pagetext;

    protected string P1;//二级选框
    protected string P2;//等级选框
    protected string P3;//一斤
    protected string P4;//价格
    protected string P5;

    /// <summary>
    /// Ids from the query string; smallId is copied into P1 and is part of every filter, sort and
    /// pager link.
    /// </summary>
    protected string bigId;
    protected string smallId;
    /// <summary>
    /// Current page number as text; forced to "1" when the parsed value is "0", then parsed with
    /// int.Parse before ProcedurePage is called.
    /// </summary>
    protected string PageCount;
    /// <summary>
    /// 页面load事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        // All work happens on the first request only; filters and paging change by following
        // links, never by postback.
        if (!IsPostBack)
        {

            P1 = "0";
            P2 = "0";
            P3 = "0";
            P4 = "0";
            P5 = "0";
            bigId = "0";
            smallId = "0";
            PageCount = "0";


            // Everything defaults to "0" first, so keys absent from the query string mean "All"
            // for each filter and the popularity sort.
            PageCount = STR.StrToInt(Request.QueryString["page"]);
            if (PageCount == "0")
                PageCount = "1";
            if (STR.ContactKey(Request.QueryString.AllKeys, "P2"))
                P2 = STR.StrToInt(Request.QueryString["P2"]);
            if (STR.ContactKey(Request.QueryString.AllKeys, "P3"))
                P3 = STR.StrToInt(Request.QueryString["P3"]);
            if (STR.ContactKey(Request.QueryString.AllKeys, "P4"))
                P4 = STR.StrToInt(Request.QueryString["P4"]);
            if (STR.ContactKey(Request.QueryString.AllKeys, "P5"))
                P5 = STR.StrToInt(Request.QueryString["P5"]);
            if (STR.ContactKey(Request.QueryString.AllKeys, "bigId"))
                bigId = STR.StrToInt(Request.QueryString["bigId"]);
            if (STR.ContactKey(Request.QueryString.AllKeys, "smallId"))
                smallId = STR.StrToInt(Request.QueryString["smallId"]);
            // A main category is required; without one the response ends and no list is built.
            if (bigId != "0")
            {
                P1 = smallId;
                string bigTitle = "";
                // Loads the top-level category's name (upid=0); an unknown or child id yields no
                // name.
                bigTitle = DB.Readzid("select name from cpc where upid=0 and id=" + bigId, "name");
                // Appending "a" makes the test true for both null and empty, so a missing category
                // ends the response here.
                if (bigTitle + "a" == "a")
                {
                    Response.End();
                }
                else
                {
                    public_title = "<label class=\"green\"><a href=\"" + STR.goURL(bigId, "0", "1") + "\">" + bigTitle + "</a></label>"; ;
                }
                // P1 is the selected subcategory. When one is set, the "All" link goes back to
                // subcategory 0 and the list is limited to that s_lb. Otherwise the list covers
                // every child of the main category.
                if (P1 != "0")
                {
                    tempUrlString = STR.goURL(bigId, "0", "1");
                    TJ_P1 = TJ_P1 + "<dd class=\"seled_all\"><a href='" + STR.isURL(tempUrlString) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + P4 + "&P5=" + P5 + "'>全部</a></dd><dd class=\"filter_choose\">";
                    public_where = " and s_lb=" + P1;
                }
                else
                {
                    TJ_P1 = TJ_P1 + "<dd class=\"seling_all\"><a>全部</a></dd><dd class=\"filter_choose\">";
                    public_where = " and s_lb in (select id from cpc where upid=" + bigId + ")";
                }
                // Renders one entry per child category in sort, then id, order. The selected one
                // is plain text and is appended to the page title; the others are links that keep
                // P2..P5 and return to page 1.
                DataTable dt = DB.GetTable("select id,name from cpc where upid=" + bigId + " order by sort asc,id asc");

                foreach (DataRow row in dt.Rows)
                {
                    if (P1 != row["id"].ToString())
                    {
                        tempUrlString = STR.goURL(bigId, row["id"].ToString(), "1");
                        TJ_P1 = TJ_P1 + "<div class=\"seled\"><a href='" + STR.isURL(tempUrlString) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + P4 + "&P5=" + P5 + "'>" + row["name"].ToString() + "</a></div>";
                    }
                    else
                    {
                        TJ_P1 = TJ_P1 + "<div class=\"seling\"><a>" + row["name"].ToString() + "</a></div>";
                        // A selected id that matches no child adds no title part, and the s_lb
                        // filter still applies.
                        public_title = public_title + "><label><h1>" + row["name"].ToString() + "</h1></label>";
                    }
                }

            }
            else
            {
                Response.End();
            }
            // Index i is the P2 value: z holds the labels and x holds the matching s_zl condition,
            // with index 0 meaning no condition. A P2 outside 0..4 matches nothing, so no
            // condition is added and every entry, including "All", stays a link.
            string[] z = { "全部", "特级", "一级", "二级", "其它" };
            string[] x = { "", " and s_zl='特级'", " and s_zl='一级'", " and s_zl='二级'", " and s_zl='其它'" };
            for (int i = 0; i <= 4; i++)
            {
                if (i.ToString() == P2)
                {
                    if (i != 0)
                    {
                        public_where = public_where + x[i];
                        TJ_P2 = TJ_P2 + "<div class=\"seling\"><a>" + z[i] + "</a></div>";
                    }
                    else
                    {
                        TJ_P2 = TJ_P2 + "<dd class=\"seling_all\"><a>" + z[i] + "</a></dd><dd class=\"filter_choose\">";
                    }
                }
                else
                {
                    if (i != 0)
                    {
                        // Links for the other grades keep the current subcategory and remaining
                        // filters, change only P2 and start again at page 1.
                        TJ_P2 = TJ_P2 + "<div class=\"seled\"><a href='" + STR.isURL(STR.goURL(bigId, smallId, "1")) + "P2=" + i + "&P3=" + P3 + "&P4=" + P4 + "&P5=" + P5 + "'>" + z[i] + "</a></div>";
                    }
                    else
                    {
                        TJ_P2 = TJ_P2 + "<dd class=\"seled_all\"><a href='" + STR.isURL(STR.goURL(bigId, smallId, "1")) + "P2=" + i + "&P3=" + P3 + "&P4=" + P4 + "&P5=" + P5 + "'>" + z[i] + "</a></dd><dd class=\"filter_choose\">";
                    }
                }
            }
            {
                // Same pattern for the P3 weight bands on s_dw. For example, P3=3 selects the
                // third band and appends " and s_dw>=251 and s_dw<=500".
                string[] z2 = { "全部", "50-100克", "101-250克", "251-500克", "501-1000克", "1000克以上" };
                string[] x2 = { "", " and s_dw>=50 and s_dw<=100", " and s_dw>=101 and s_dw<=250", " and s_dw>=251 and s_dw<=500", " and s_dw>=501 and s_dw<=1000", " and s_dw>1000" };
                for (int i = 0; i <= 5; i++)
                {
                    if (i.ToString() == P3)
                    {
                        if ( i != 0)
                        {
                            public_where = public_where + x2[i];
                            TJ_P3 = TJ_P3 + "<div class=\"seling\"><a>" + z2[i] + "</a></div>";
                        }
                        else
                        {
                            TJ_P3 = TJ_P3 + "<dd class=\"seling_all\"><a>" + z2[i] + "</a></dd><dd class=\"filter_choose\">";
                        }
                    }
                    else
                    {
                        if (i != 0)
                        {
                            TJ_P3 = TJ_P3 + "<div class=\"seled\"><a href='" + STR.isURL(STR.goURL(bigId, smallId, "1")) + "P2=" + P2 + "&P3=" + i + "&P4=" + P4 + "&P5=" + P5 + "'>" + z2[i] + "</a></div>";
                        }
                        else
                        {
                            TJ_P3 = TJ_P3 + "<dd class=\"seled_all\"><a href='" + STR.isURL(STR.goURL(bigId, smallId, "1")) + "P2=" + P2 + "&P3=" + i + "&P4=" + P4 + "&P5=" + P5 + "'>" + z2[i] + "</a></dd><dd class=\"filter_choose\">";
                        }
                    }
                }


                // Same pattern for the P4 price bands on s_jg. Band 1 has only an upper bound of
                // 300, and band 6 is everything above 3000.
                string[] z4 = { "全部", "0-300元", "301-600元", "601-1000元", "1001-1500元", "1501-3000元", "3000元以上" };
                string[] x4 = { "", " and s_jg<=300", " and s_jg>=301 and s_jg<=600", " and s_jg>=601 and s_jg<=1000", " and s_jg>=1001 and s_jg<=1500", " and s_jg>=1501 and s_jg<=3000", " and s_jg>3000" };
                for (int i = 0; i <= 6; i++)
                {
                    if (i.ToString() == P4)
                    {
                        if (i != 0)
                        {
                            public_where = public_where + x4[i];
                            TJ_P4 = TJ_P4 + "<div class=\"seling\"><a>" + z4[i] + "</a></div>";
                        }
                        else
                        {
                            TJ_P4 = TJ_P4 + "<dd class=\"seling_all\"><a>" + z4[i] + "</a></dd><dd class=\"filter_choose\">";
                        }
                    }
                    else
                    {
                        if (i != 0)
                        {
                            TJ_P4 = TJ_P4 + "<div class=\"seled\"><a href='" + STR.isURL(STR.goURL(bigId, smallId, "1")) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + i + "&P5=" + P5 + "'>" + z4[i] + "</a></div>";
                        }
                        else
                        {
                            TJ_P4 = TJ_P4 + "<dd class=\"seled_all\"><a href='" + STR.isURL(STR.goURL(bigId, smallId, "1")) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + i + "&P5=" + P5 + "'>" + z4[i] + "</a></dd><dd class=\"filter_choose\">";
                        }
                    }
                }
                // Set before the switch so that any P5 other than 0, 1 or 2 still sorts by
                // popularity.
                public_order = "hits desc,addtime desc,id desc";
                // Each case shows the active sort as plain text and the other two as links. Unlike
                // the filter links, these keep the current PageCount rather than resetting to page
                // 1.
                switch(P5)
                {
                    case "0":
                        TJ_P5 = "<label class='pro_px1'>人气</label><label class='pro_px2'><a href='" + STR.isURL(STR.goURL(bigId, smallId, PageCount)) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + P4 + "&P5=1'>价格由低到高</a></label>";
                        TJ_P5 = TJ_P5 + "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL(bigId, smallId, PageCount)) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + P4 + "&P5=2'>价格由高到低</a></label>";
                        public_order = "hits desc,addtime desc,id desc";
                        break;
                    case "1":
                        TJ_P5 = "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL(bigId, smallId, PageCount)) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + P4 + "&P5=0'>人气</a></label><label class='pro_px1'>价格由低到高</label>";
                        TJ_P5 = TJ_P5 + "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL(bigId, smallId, PageCount)) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + P4 + "&P5=2'>价格由高到低</a></label>";
                        public_order = "s_jg asc,addtime desc,id desc";
                        break;
                    case "2":
                        TJ_P5 = "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL(bigId, smallId, PageCount)) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + P4 + "&P5=0'>人气</a></label>";
                        TJ_P5 = TJ_P5 + "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL(bigId, smallId, PageCount)) + "P2=" + P2 + "&P3=" + P3 + "&P4=" + P4 + "&P5=1'>价格由低到高</a></label><label class='pro_px1'>价格由高到低</label>";
                        public_order = "s_jg desc,addtime desc,id desc";
                        break;
                    // An unknown P5 leaves TJ_P5 null, so no sort row is rendered.
                    default:
                        break;
                }
                // Must run last, because it reads public_where and public_order built above.
                ProcedurePage(int.Parse(PageCount));

            }

        }

    }
    /// <summary>
    /// 存储过程分页方法
    /// </summary>
    /// <param name="PageIndex">当前页数</param>
    private void ProcedurePage(int PageIndex)
    {
        int rocount;
        // Counts matching rows by loading every matching Id and taking the row count; the pager
        // uses this count, while the data comes from the stored procedure.
        rocount = DB.Query("select Id from cp where s_ck='1' and score='0'" + public_where).Tables[0].Rows.Count;
        // Page size 15 here must match @PageSize below, or the pager and the data would disagree.
        pagetext = goPage("list", PageIndex, rocount, 15);


        SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@TableNames", SqlDbType.VarChar,200),
                new SqlParameter("@PrimaryKey", SqlDbType.VarChar,100),
                new SqlParameter("@Order",SqlDbType.VarChar,200),
                new SqlParameter("@CurrentPage", SqlDbType.Int),
                new SqlParameter("@PageSize", SqlDbType.Int),
                new SqlParameter("@Fields", SqlDbType.VarChar,200),
                new SqlParameter("@Filter", SqlDbType.VarChar,200),
                new SqlParameter("@Group",SqlDbType.VarChar,200)};
        parameters[0].Value = "cp";
        parameters[1].Value = "id";
        parameters[2].Value = public_order;
        // For example, PageIndex 3 becomes CurrentPage 2 for the procedure.
        parameters[3].Value = PageIndex - 1;//从0开始，所以减一
        parameters[4].Value = 15;
        parameters[5].Value = "id,s_mc,s_logo,addtime,s_jg1,s_jg,s_buy,s_dw,taobao,p1";
        // Same condition as the count query, without its leading "and".
        parameters[6].Value = "s_ck='1' and score='0'" + public_where;
        parameters[7].Value = "";
        // Binds only the page returned by the procedure to the repeater.
        cpdata1.DataSource = DB.RunProcedure("SP_Pagination", parameters);
        cpdata1.DataBind();

    }
    /// <summary>
    /// Returns the bottom pager HTML and also fills pageToptext; every link carries the current
    /// filters and sort through Url.
    /// </summary>
    private string goPage(string url, int page, int allCount, int PageCount)
    {

        string pagetext = "";
        if (page <= 0)
        {
            page = 1;
        }
        int allpage = 0;

        // Rounds up: allCount 31 with 15 per page gives 31%15=1, so 31/15+1=3 pages.
        if (allCount % PageCount > 0)
        {
            allpage = (allCount / PageCount) + 1;
        }
        else
        {
            allpage = allCount / PageCount;
        }
        // An empty result still reports one page, so the pager shows page 1 of 1.
        if (allpage == 0)
        {
            allpage = 1;
        }
        // Shows up to six page links on each side, clamped to the valid range. For example, page
        // 10 of 12 shows pages 4 through 12.
        int first = page - 6;
        int last = page + 6;
        if (first < 1)
        {
            first = 1;
        }
        if (last > allpage)
        {
            last = allpage;
        }

        // Current filter and sort values, appended to each page link so that moving between pages
        // keeps them.
        string Url = "P2=" + P2 + "&P3=" + P3 + "&P4=" + P4 + "&P5=" + P5;

        pagetext = "<span class=\"all-page\">共<span class=\"num\">" + allpage + "</span>页</span>";
        if (page != 1)
        {
            pagetext = pagetext + "<a href=\"" + STR.isURL(STR.goURL(bigId, smallId, "1")) + Url + "\">首页</a>";
        }
        int Upage = 0;
        for (int i = first; i <= last; i++)
        {
            if (i == page)
            {
                pagetext = pagetext + "<span class=\"now-page\">" + i + "</span>";
                // Set only when the current page falls within 1..allpage. A page past the end,
                // such as 5 of 3, leaves the indicator without the number part, and the next link
                // still points beyond the end.
                pageToptext = "<label class=\"page_con\"><span class=\"now-page\">" + i.ToString() + "</span>/<span class=\"all-page\">" + allpage + "</span></label>";
            }
            else
            {
                pagetext = pagetext + "<a href=\"" + STR.isURL(STR.goURL(bigId, smallId, i.ToString())) + Url + "\">" + i.ToString() + "</a> ";
            }
        }
        if (page > 1)
        {
            Upage = page - 1;
            pageToptext = pageToptext + "<label class=\"page_up\"><a href=\"" + STR.isURL(STR.goURL(bigId, smallId, Upage.ToString())) + Url + "\"><img src=\"../images/page-up.jpg\"/></a></label>";
        }
        else
        {
            pageToptext = pageToptext + "<label class=\"page_up\"><a><img src=\"../images/page-up.jpg\"/></a></label>";
        }
        int NUpage = 0;
        // On the last page the bottom "next" link is omitted, and the top arrow is rendered
        // without a link.
        if (page != allpage)
        {
            NUpage = page + 1;
            pagetext = pagetext + "<a class=\"next-page\" href=\"" + STR.isURL(STR.goURL(bigId, smallId, NUpage.ToString())) + Url + "\">下一页</a>";
            pageToptext = pageToptext + "<label class=\"page_down\"><a href=\"" + STR.isURL(STR.goURL(bigId, smallId, NUpage.ToString())) + Url + "\"><img src=\"../images/page-down.jpg\"/></a></label>";
        }
        else
        {
            pageToptext = pageToptext + "<label class=\"page_down\"><a><img src=\"../images/page-down.jpg\"/></a></label>";
        }

        return pagetext;
    }

    #region 成员页属性声明区

    /// <summary>
    /// Repeater that ProcedurePage binds to the rows from SP_Pagination.
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater cpdata1;
    #endregion
}
