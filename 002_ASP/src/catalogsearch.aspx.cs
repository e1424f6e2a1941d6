/*
 * Renders one page of product search results. On first load, Page_Load reads the page number, the
 * sort mode P5 and the search text P4 from the query string. It turns them into a filter fragment
 * (public_where) and an ORDER BY list (public_order), then calls ProcedurePage. ProcedurePage
 * counts the matching rows, gets the pager HTML from goPage, and binds 16 rows from SP_Pagination
 * to cpdata1. The fields P4, P5, public_where and public_order must be set before ProcedurePage
 * runs, because the count query, the procedure call and the pager links all read them.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
public partial class aspx_catalogsearch : System.Web.UI.Page
{
    protected string public_order;
    /// <summary>
    /// Fragment that starts with " and" because it is appended after the fixed conditions s_ck='1'
    /// and score='0' in both the count query and the procedure filter.
    /// </summary>
    protected string public_where;
    protected string public_title;
    protected string pageToptext;
    protected string pagetext;
    /// <summary>
    /// Sort bar HTML. The active option is plain text with class pro_px1 and the other two are
    /// links.
    /// </summary>
    protected string TJ_P5;
    /// <summary>
    /// Set only when no rows match; it holds the empty-result message.
    /// </summary>
    protected string isFoundFlase;
    protected string P4;
    protected string P5;
    protected string PageCount;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            P5 = "0";
            P4 = "";
            PageCount = "0";
            // Kept as a string. A result of "0" is mapped to page 1 just below, so a request
            // without a page parameter opens page 1.
            PageCount = STR.StrToInt(Request.QueryString["page"]);
            if (PageCount == "0")
            {
                PageCount = "1";
            }
            if (STR.ContactKey(Request.QueryString.AllKeys, "P5"))
            {
                P5 = STR.StrToInt(Request.QueryString["P5"]);
            }
            if (STR.ContactKey(Request.QueryString.AllKeys, "P4"))
            {
                P4 = STR.GetText(Request.QueryString["P4"]);
            }
            // With no search text the filter matches only a row whose id is 0, so an empty search
            // normally shows the empty-result message.
            public_where = " and id=0";
            if (!string.IsNullOrEmpty(P4))
            {
                // Single quotes are doubled so the text stays inside the LIKE literal. For
                // example, a'b becomes a''b and matches names containing a'b.
                public_where = " and s_mc like '%" + P4.Replace("'", "''") + "%'";
                // The title is HTML-encoded from the raw text before P4 is replaced by its
                // URL-encoded form. From here on, P4 is only used inside links.
                public_title = HttpUtility.HtmlEncode(P4);
                P4 = Server.UrlEncode(P4);
            }
            public_order = "hits desc,addtime desc,id desc";
            // A P5 value other than 0, 1 or 2 matches no case. TJ_P5 then stays null and the
            // popularity order from the line above applies.
            switch (P5)
            {
                case "0":
                    TJ_P5 = "<label class='pro_px1'>人气</label><label class='pro_px2'><a href='" + STR.isURL(STR.goURL("catalogsearch", PageCount)) + "P4=" + P4 + "&P5=1'>价格由低到高</a></label>";
                    TJ_P5 += "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("catalogsearch", PageCount)) + "P4=" + P4 + "&P5=2'>价格由高到低</a></label>";
                    public_order = "hits desc,addtime desc,id desc";
                    break;
                case "1":
                    TJ_P5 = "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("catalogsearch", PageCount)) + "P4=" + P4 + "&P5=0'>人气</a></label><label class='pro_px1'>价格由低到高</label>";
                    TJ_P5 += "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("catalogsearch", PageCount)) + "P4=" + P4 + "&P5=2'>价格由高到低</a></label>";
                    public_order = "s_jg asc,addtime desc,id desc";
                    break;
                case "2":
                    TJ_P5 = "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("catalogsearch", PageCount)) + "P4=" + P4 + "&P5=0'>人气</a></label>";
                    TJ_P5 += "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("catalogsearch", PageCount)) + "P4=" + P4 + "&P5=1'>价格由低到高</a></label><label class='pro_px1'>价格由高到低</label>";
                    public_order = "s_jg desc,addtime desc,id desc";
                    break;
            }
            // PageCount holds digits here, so int.Parse receives a number string.
            ProcedurePage(int.Parse(PageCount));
        }

    }

    private void ProcedurePage(int PageIndex)
    {
        int ee = 0;
        // Uses the same conditions as the procedure filter, so the page count in the pager matches
        // the rows the procedure can return.
        ee = DB.Query("select Id from cp where s_ck='1' and score='0'" + public_where).Tables[0].Rows.Count;
        if (ee > 0)
        {
            // The page size of 16 must equal @PageSize below, or the pager and the bound rows will
            // disagree.
            pagetext = goPage("list", PageIndex, ee, 16);
            SqlParameter[] parameters = {
            new SqlParameter("@TableNames", SqlDbType.VarChar, 200),
			new SqlParameter("@PrimaryKey", SqlDbType.VarChar, 100),
			new SqlParameter("@Order", SqlDbType.VarChar, 200),
			new SqlParameter("@CurrentPage", SqlDbType.Int),
			new SqlParameter("@PageSize", SqlDbType.Int),
			new SqlParameter("@Fields", SqlDbType.VarChar, 200),
			new SqlParameter("@Filter", SqlDbType.VarChar, 200),
			new SqlParameter("@Group", SqlDbType.VarChar, 200)};
            parameters[0].Value = "cp";
            parameters[1].Value = "id";
            parameters[2].Value = public_order;
            // The procedure receives a zero-based page index: page 3 in the URL is sent as 2.
            parameters[3].Value = PageIndex - 1;
            parameters[4].Value = 16;
            parameters[5].Value = "id,s_mc,s_logo,addtime,s_jg1,s_jg,s_buy,s_dw,taobao,p1";
            // Same conditions as the count query, without the leading " and".
            parameters[6].Value = "s_ck='1' and score='0'" + public_where;
            parameters[7].Value = "";
            cpdata1.DataSource = DB.RunProcedure("SP_Pagination", parameters);
            cpdata1.DataBind();
        }
        else
        {
            isFoundFlase = "<li class=\"notice-msg\"><ul><li><span>很报歉，没有找到与<span class=\"green\">" + public_title + "</span>相关的商品。</span></li></ul></li>";
        }
    }
    /// <summary>
    /// Builds the numbered pager and fills pageToptext as it goes. The parameter PageCount is the
    /// page size and hides the field of the same name. The page total is rounded up: 33 rows at 16
    /// per page gives 2 with remainder 1, so 3 pages. Links cover at most 6 pages on each side of
    /// the current one: page 10 of 30 lists 4 to 16.
    /// </summary>
    private string goPage(string url, int page, int allCount, int PageCount)
    {
        string pagestr = "";
        if (page <= 0)
        {
            page = 1;
        }
        int all_page = 0;
        if (allCount % PageCount > 0)
        {
            all_page = allCount / PageCount + 1;
        }
        else
        {
            all_page = allCount / PageCount;
        }
        if (all_page == 0)
        {
            all_page = 1;
        }
        int p1 = page - 6;
        int p2 = page + 6;
        if (p1 < 1)
        {
            p1 = 1;
        }
        if (p2 > all_page)
        {
            p2 = all_page;
        }
        // Base link for every pager entry; the page number is appended as &page=n.
        string url0 = STR.isURL(STR.goURL("catalogsearch", "1")) + "P4=" + P4 + "&P5=" + P5 + "";
        pagestr = "<span class=\"all-page\">共<span class=\"num\">" + all_page + "</span>页</span>";
        // These placeholder arrows are discarded when the loop reaches the current page, because
        // that branch assigns pageToptext instead of appending to it.
        pageToptext += "<label class=\"page_up\"><a href=\"#\"><img src=\"../images/page-up.jpg\"/></a></label>";
        pageToptext += "<label class=\"page_down\"><a href=\"#\"><img src=\"../images/page-down.jpg\"/></a></label>";
        if (page != 1)
        {
            pagestr = pagestr + "<a href=\"" + url0 + "&page=1\">首页</a>";
        }
        for (int ap = p1; ap <= p2; ap++)
        {
            if (ap == page)
            {
                pagestr += "<span class=\"now-page\">" + ap + "</span>";
                pageToptext = "<label class=\"page_con\"><span class=\"now-page\">" + ap.ToString() + "</span>/<span class=\"all-page\">" + all_page + "</span></label>";
            }
            else
            {
                pagestr += "<a href=\"" + url0 + "&page=" + ap.ToString() + "\">" + ap + "</a> ";
            }
        }
        int page_up = 0;
        // On page 1 the previous arrow is an anchor with no href.
        if (page > 1)
        {
            page_up = page - 1;
            pageToptext += "<label class=\"page_up\"><a href=\"" + url0 + "&page=" + page_up.ToString() + "\"><img src=\"../images/page-up.jpg\"/></a></label>";
        }
        else
        {
            pageToptext += "<label class=\"page_up\"><a><img src=\"../images/page-up.jpg\"/></a></label>";
        }

        int page_down = 0;
        // On the last page no next link is added and the down arrow has no href.
        if (page != all_page)
        {
            page_down = page + 1;
            pagestr += "<a class=\"next-page\" href=\"" + url0 + "&page=" + page_down.ToString() + "\">下一页</a>";
            pageToptext += "<label class=\"page_down\"><a href=\"" + url0 + "&page=" + page_down.ToString() + "\"><img src=\"../images/page-down.jpg\"/></a></label>";
        }
        else
        {
            pageToptext += "<label class=\"page_down\"><a><img src=\"../images/page-down.jpg\"/></a></label>";
        }
        return pagestr;
    }

    #region 成员页属性声明区

    /// <summary>
    /// Receives the rows of the current page from ProcedurePage.
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater cpdata1;
    #endregion
}
