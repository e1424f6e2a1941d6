/*
 * Lists the articles of one news category in pages of 10. The Id query parameter selects the
 * category, and its name is read from newsc into tit. An empty name stops everything, so nothing
 * is bound and no pager is built. ProcedurePage counts the articles and binds the current page to
 * cpdata1. goPage builds the pager links from PID.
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
public partial class aspx_news : System.Web.UI.Page
{
    public string PID;
    public string PageCount;
    public string tit;
    public string pagetext;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            PageCount = "0";
            // A result of "0" is mapped to page 1, so a request without a page parameter shows the
            // first page.
            PageCount = STR.StrToInt(Request.QueryString["page"]);
            if (PageCount == "0")
            {
                PageCount = "1";
            }
            tit = "";

            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // PID is spliced into every query on this page, so it must hold digits.
                PID = STR.StrToInt(Request.QueryString["Id"]);
                tit = DB.Readzid("select name from newsc where id=" + PID, "name");
            }
            // A missing or unknown Id leaves tit empty, so nothing is listed and pagetext stays
            // null.
            if (!string.IsNullOrEmpty(tit))
            {
                ProcedurePage(int.Parse(PageCount));

            }
           
        }

    }
    private void ProcedurePage(int PageIndex)
    {
        int ee = 0;
        // Same condition as the procedure filter below, so the page total matches the rows the
        // procedure can return.
        ee = DB.Query("select id from news where s_lb=" + PID ).Tables[0].Rows.Count;
        if (ee > 0)
        {
            // The page size of 10 must equal @PageSize below.
            pagetext = goPage("list", PageIndex, ee, 10);
            SqlParameter[] parameters = {
            new SqlParameter("@TableNames", SqlDbType.VarChar, 200),
			new SqlParameter("@PrimaryKey", SqlDbType.VarChar, 100),
			new SqlParameter("@Order", SqlDbType.VarChar, 200),
			new SqlParameter("@CurrentPage", SqlDbType.Int),
			new SqlParameter("@PageSize", SqlDbType.Int),
			new SqlParameter("@Fields", SqlDbType.VarChar, 200),
			new SqlParameter("@Filter", SqlDbType.VarChar, 200),
			new SqlParameter("@Group", SqlDbType.VarChar, 200)};
            parameters[0].Value = "news";
            parameters[1].Value = "id";
            parameters[2].Value = "addtime desc";
            // Zero-based index: page 2 in the URL is sent as 1.
            parameters[3].Value = PageIndex - 1;
            parameters[4].Value = 10;
            parameters[5].Value = "id,s_mc,addtime";
            parameters[6].Value = "s_lb="+PID;
            parameters[7].Value = "";
            cpdata1.DataSource = DB.RunProcedure("SP_Pagination", parameters);
            cpdata1.DataBind();
        }
    }
    /// <summary>
    /// Same paging arithmetic as the search page: the total is rounded up and links cover up to 6
    /// pages on each side of the current page. Here there is no top pager, and links are built from
    /// the category id.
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
        pagestr = "<span class=\"all-page\">共<span class=\"num\">" + all_page + "</span>页</span>";
        // The first-page link is added on every page except page 1.
        if (page != 1)
        {
            pagestr = pagestr + "<a href=\"" + STR.isURL(STR.goURL("news", PID)) + "page=1\">首页</a>";
        }
        for (int ap = p1; ap <= p2; ap++)
        {
            if (ap == page)
            {
                pagestr += "<span class=\"now-page\">" + ap + "</span>";
            }
            else
            {
                pagestr += "<a href=\"" + STR.isURL(STR.goURL("news", PID)) + "page=" + ap.ToString() + "\">" + ap + "</a> ";
            }
        }
        int page_down = 0;
        // On the last page no next link is added.
        if (page != all_page)
        {
            page_down = page + 1;
            pagestr += "<a class=\"next-page\" href=\"" + STR.isURL(STR.goURL("news", PID)) + "page=" + page_down.ToString() + "\">下一页</a>";
        }
        return pagestr;
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Repeater cpdata1;
    #endregion
}
