/*
 * Lists points-redeemable products (cp rows with s_ck='1' and score='1') 16 per page, with three
 * sort orders to choose from. Page_Load binds every ul row to data1 and reads the page number from
 * the Id query value and the sort choice from P5. It then builds the sort links in TJ_P5 and the
 * matching ORDER BY text in public_order, and calls ProcedurePage. ProcedurePage counts the
 * matching rows, has goPage build the pager HTML, and fetches one page through the SP_Pagination
 * stored procedure into cpdata1. The generated HTML is kept in protected string fields, and P5
 * also flows into every pager link.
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

public partial class aspx_Integration : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            data1.DataSource = DB.Query("select * from ul where 1=1 order by id asc");
            data1.DataBind();
            // P5 holds the sort choice. PageCount holds the requested 1-based page number taken
            // from the Id query value.
            P5 = "0";
            PageCount = "0";
            PageCount = STR.StrToInt(Request.QueryString["Id"]);
            // A page value of "0" is replaced by 1, so paging starts at the first page.
            if (PageCount == "0") { PageCount = "1"; }
            // P5 keeps its "0" default unless the query string carries a P5 key.
            if (STR.ContactKey(Request.QueryString.AllKeys, "P5")) { P5 = STR.StrToInt(Request.QueryString["P5"]); }
            public_order = "hits desc,addtime desc,id desc";
            // Each case shows the active sort as plain text with class pro_px1 and renders the
            // other two sorts as links that keep the current page. A P5 value other than 0, 1 or 2
            // matches no case, which leaves TJ_P5 null and keeps the order set just above.
            switch (P5)
            {
                case "0":
                    TJ_P5 = "<label class='pro_px1'>人气</label><label class='pro_px2'><a href='" + STR.isURL(STR.goURL("Integration", PageCount)) + "P5=1'>积分由低到高</a></label>";
                    TJ_P5 = TJ_P5 + "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("Integration", PageCount)) + "P5=2'>积分由高到低</a></label>";
                    public_order = "hits desc,addtime desc,id desc";
                    break;
                case "1":
                    TJ_P5 = "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("Integration", PageCount)) + "P5=0'>人气</a></label><label class='pro_px1'>积分由低到高</label>";
                    TJ_P5 = TJ_P5 + "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("Integration", PageCount)) + "P5=2'>积分由高到低</a></label>";
                    public_order = "scores asc,addtime desc,id desc";
                    break;
                case "2":
                    TJ_P5 = "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("Integration", PageCount)) + "P5=0'>人气</a></label>";
                    TJ_P5 = TJ_P5 + "<label class='pro_px2'><a href='" + STR.isURL(STR.goURL("Integration", PageCount)) + "P5=1'>积分由低到高</a></label><label class='pro_px1'>积分由高到低</label>";
                    public_order = "scores desc,addtime desc,id desc";
                    break;
            }
            ProcedurePage(int.Parse(PageCount));
        }
    }
    /// <summary>
    /// 存储过程分页
    /// </summary>
    /// <param name="PageIndex"></param>
    private void ProcedurePage(int PageIndex)
    {
        //记录总数
        int i = 0;
        // Only the row count of this query is used, and it sizes the pager. public_where is
        // appended both here and in the procedure filter, so the count and the fetched page select
        // the same rows.
        i = DB.Query("select Id from cp where s_ck='1' and score='1'" + public_where).Tables[0].Rows.Count;
        // With no matching rows, cpdata1 is not bound and the not-found notice is built instead.
        if (i > 0)
        {
            //生成分页
            pagetext = goPage("list", PageIndex, i, 16); //每页显示16条记录
            SqlParameter[] parms ={
                   new SqlParameter("@TableNames",SqlDbType.VarChar, 200),
                   new SqlParameter("@PrimaryKey", SqlDbType.VarChar, 100),
                   new SqlParameter("@Order", SqlDbType.VarChar, 200),            
                   new SqlParameter("@CurrentPage",SqlDbType.Int),
                   new SqlParameter("@PageSize", SqlDbType.Int),
                   new SqlParameter("@Fields", SqlDbType.VarChar,200),
                   new SqlParameter("@Filter", SqlDbType.VarChar, 200),
                   new SqlParameter("@Group", SqlDbType.VarChar, 200)
                               };
            parms[0].Value = "cp";
            parms[1].Value = "id";
            parms[2].Value = public_order;
            // The procedure receives the page number minus one, so page 1 is sent as 0 and page 3
            // as 2.
            parms[3].Value = PageIndex - 1;
            // This must match the 16 passed to goPage, or the pager and the fetched rows will
            // disagree.
            parms[4].Value = 16;
            parms[5].Value = "id,s_mc,s_logo,addtime,s_jg,scores,s_buy,s_dw,taobao";
            parms[6].Value = "s_ck='1' and score='1'" + public_where;
            parms[7].Value = "";
            cpdata1.DataSource = DB.RunProcedure("SP_Pagination", parms);
            cpdata1.DataBind();
        }
        else
        {
            isFoundFlase = "<li class=\"notice-msg\"><ul><li><span>很报歉，没有找到与<span class=\"green\">" + public_title + "</span>相关的商品。</span></li></ul></li>";
        }
    }
    /// <summary>
    /// 生成分页链接
    /// </summary>
    /// <param name="url">链接地址</param>
    /// <param name="page">当前页数</param>
    /// <param name="allCount">总记录数</param>
    /// <param name="PageCount">每页记录数</param>
    /// <returns>分页内容</returns>
    private string goPage(string url, int page, int allCount, int PageCount)
    {
        string htm = "";
        if (page <= 0)
            page = 1;
        int pagecount = 0; //算出总页数
        // This is ceiling division. For example, 35 rows at 16 per page gives 35 / 16 = 2, plus 1
        // for the remainder of 3, so 3 pages; 32 rows gives exactly 2.
        if (allCount % PageCount > 0)
        {
            pagecount = allCount / PageCount + 1;
        }
        else
        {
            pagecount = allCount / PageCount;
        }
        // Keeps at least one page even when allCount is 0.
        if (pagecount == 0)
            pagecount = 1;
        // Shows up to six page numbers on each side of the current page, clipped to the range 1 to
        // pagecount. On page 5 of 20 this lists pages 1 through 11.
        int endpage = page - 6;
        int i;
        int forpage = page + 6;
        if (endpage < 1)
            endpage = 1;
        if (forpage > pagecount)
            forpage = pagecount;
        // Every link ends with the current sort choice, so moving between pages keeps the order.
        string PageP5 = "P5=" + P5;
        htm = "<span class=\"all-page\">共<span class=\"num\">" + pagecount + "</span>页</span>";
        // Besides the returned pager, this method fills pageToptext as a side effect. It holds a
        // compact current/total label and image links for the previous and next page.
        if (page != 1)
        {
            htm = htm + "<a href=\"" + STR.isURL(STR.goURL("Integration", "1")) + PageP5 + "\">首页</a>";
        }
        // 插入分页及跳转连接
        for (i = endpage; i <= forpage; i++)
        {
            if (i == page)
            {
                htm = htm + "<span class=\"now-page\">" + i + "</span>";
                pageToptext = "<label class=\"page_con\"><span class=\"now-page\">" + i.ToString() + "</span>/<span class=\"all-page\">" + pagecount + "</span></label>";
            }
            else
            {
                htm = htm + "<a href=\"" + STR.isURL(STR.goURL("Integration", i.ToString())) + PageP5 + "\">" + i + "</a> ";
            }
        }
        int pageup = 0;
        // On page 1 the previous-page image is rendered without an href, so it stays visible but
        // does nothing.
        if (page > 1)
        {
            pageup = page - 1;
            pageToptext = pageToptext + "<label class=\"page_up\"><a href=\"" + STR.isURL(STR.goURL("Integration", pageup.ToString())) + PageP5 + "\"><img src=\"../images/page-up.jpg\"/></a></label>";
        }
        else
        {
            pageToptext = pageToptext + "<label class=\"page_up\"><a><img src=\"../images/page-up.jpg\"/></a></label>";
        }
        int pagedown = 0;
        // On the last page, the next-page link is left out of htm and the next-page image in
        // pageToptext gets no href.
        if (page != pagecount)
        {
            pagedown = page + 1;
            htm = htm + "<a class=\"next-page\" href=\"" + STR.isURL(STR.goURL("Integration", pagedown.ToString())) + PageP5 + "\">下一页</a>";
            pageToptext = pageToptext + "<label class=\"page_down\"><a href=\"" + STR.isURL(STR.goURL("Integration", pagedown.ToString())) + PageP5 + "\"><img src=\"../images/page-down.jpg\"/></a></label>";
        }
        else
        {
            pageToptext = pageToptext + "<label class=\"page_down\"><a><img src=\"../images/page-down.jpg\"/></a></label>";
        }
        return htm;
    }
    protected string public_order,public_where,public_title,pageToptext;
    protected string pagetext;
    protected string TJ_P5;
    protected string isFoundFlase;
    protected string P5, PageCount;

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Repeater cpdata1;
    protected global::System.Web.UI.WebControls.Repeater data1;
    #endregion
}
