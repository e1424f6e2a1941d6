/*
 * Lists the reviews for product PID, eight per page, through the SP_Pagination stored procedure.
 * It also shows three averaged ratings and up to five reviewer names. The page number comes from
 * the page query value, and "0" is treated as page 1. ProcedurePage counts the matching reviews
 * first. That count drives the rating averages, the pager from goPage and the stored procedure
 * call. With no reviews, it sets zero ratings and an empty-state message instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public class tool_Evaluate : System.Web.UI.Page
{
    protected global::System.Web.UI.WebControls.Repeater cpdata1;
    public string PID;//产品编号
    public string PageCount;
    public string isFoundFlase;
    public string pagetext;
    public string RecordCounts;
    public string Sta1;//商品评价
    public string Sta2;//服务态度
    public string Sta3;//卖家速度
    public string pUser;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        this.PID ="0";//产品编号
        this.PageCount = "0";

        this.PageCount = STR.StrToInt(this.Request.QueryString["page"]);
        if (this.PageCount == "0")
        {
            this.PageCount = "1";
        }
        // Postbacks skip the queries, so the repeater keeps its data only through view state.
        if (this.IsPostBack)
        {
            return;
        }
        if (STR.ContactKey(this.Request.QueryString.AllKeys, "Id"))
        {
           this.PID = STR.StrToInt(this.Request.QueryString["Id"]);
        }
        this.ProcedurePage(int.Parse(this.PageCount));
    }

    private void ProcedurePage(int PageIndex)
    {
        int recordCount = 0;
        // The count covers reviews with a non-empty pa joined to an existing user row; it is also
        // the divisor for the averages below.
        recordCount = DB.Query("select cpos.Id from cpos,u where cpos.uid=u.id and cpos.pa<>'' and cpos.pid=" + PID).Tables[0].Rows.Count;
        RecordCounts = recordCount.ToString();
        if (recordCount > 0)
        {
            int _pa = 0;
            int _pb = 0;
            int _pc = 0;
            DataTable sd = DB.GetTable("select sum(pa) as pa1,sum(pb) as pb1,sum(pc) as pc1 from cpos where pa>0 and pid=" + PID);
            foreach (DataRow drd in sd.Rows)
            {
                _pa = int.Parse(drd["pa1"].ToString());
                _pb = int.Parse(drd["pb1"].ToString());
                _pc = int.Parse(drd["pc1"].ToString());
            }
            // Integer division truncates, so a pa sum of 23 over 5 reviews gives 4.
            _pa = _pa / recordCount;
            _pb = _pb / recordCount;
            _pc = _pc / recordCount;
            Sta1 = _pa.ToString();
            Sta2 = _pb.ToString();
            Sta3 = _pc.ToString();
            // Names are not filtered on pa, so reviewers without a rating can appear too.
            DataTable users = DB.GetTable("select distinct top 5 b.username from cpos a,u b where a.uid=b.id and a.pid=" + PID);
            foreach (DataRow drd2 in users.Rows)
            {
                this.pUser += "<span>" + drd2["username"].ToString() + "</span>";
            }
            // Page size 8 here must match values[4], or the pager and the rows disagree.
            this.pagetext = this.goPage("list", PageIndex, recordCount, 8);
            SqlParameter[] values = new SqlParameter[]
				{
               new SqlParameter("@TableNames", SqlDbType.VarChar, 200),
               new SqlParameter("@PrimaryKey", SqlDbType.VarChar, 100),
               new SqlParameter("@Order", SqlDbType.VarChar, 200),
               new SqlParameter("@CurrentPage", SqlDbType.Int),
               new SqlParameter("@PageSize", SqlDbType.Int),
               new SqlParameter("@Fields", SqlDbType.VarChar, 200),
               new SqlParameter("@Filter", SqlDbType.VarChar, 200),
               new SqlParameter("@Group", SqlDbType.VarChar, 200)
				};
            values[0].Value = "cpos,u";//表名称
            values[1].Value = "cpos.id";//主键
            values[2].Value = "cpos.ptime desc";//排序
            // The procedure receives PageIndex - 1, so page 1 sends 0.
            values[3].Value = PageIndex - 1;//页码
            values[4].Value = 8;//页面记录数
            values[5].Value = "cpos.*,u.username";//字段显示
            // The filter repeats the counting condition, so the rows shown match the total used by
            // the pager.
            values[6].Value = "cpos.uid=u.id and cpos.pa<>'' and cpos.pid=" + PID;//判断条件
            values[7].Value = "";
            this.cpdata1.DataSource = DB.RunProcedure("SP_Pagination", values);
            this.cpdata1.DataBind();

        }
        else
        {
            Sta1 = "0";
            Sta2 = "0";
            Sta3 = "0";
            this.isFoundFlase = "<li class=\"notice-msg\"><ul><li><span>暂无该商品的相关评价。</span></li></ul></li>";
        }
    }
    /// <summary>
    /// Total pages are allCount divided by PageCount, rounded up, with a minimum of 1. For example,
    /// 20 records at 8 per page gives 20 % 8 = 4 and so 3 pages. A window of page ±6 is clamped to
    /// 1..allpage. Here PageCount is the page-size parameter, which hides the field of the same
    /// name. Every link carries the current PID.
    /// </summary>
    private string goPage(string url, int page, int allCount, int PageCount)
    {
        string pagestr = "";
        if (page <= 0)
        {
            page = 1;
        }
        int allpage = 0;
        if (allCount % PageCount > 0)
        {
            allpage = allCount / PageCount + 1;
        }
        else
        {
            allpage = allCount / PageCount;
        }
        if (allpage == 0)
        {
            allpage = 1;
        }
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
        pagestr = "<span class=\"all-page\">共<span class=\"num\">" + allpage + "</span>页</span>";
       
        // The first-page link is omitted on page 1, and the next link is omitted on the last page.
        if (page != 1)
        {
            pagestr += "<a href=\"?Id=" + PID + "&page=1\">首页</a>";
        }
        for (int i = first; i <= last; i++)
        {
            if (i == page)
            {
                pagestr = pagestr + "<span class=\"now-page\">" + i + "</span>";
            }
            else
            {
                pagestr = pagestr + "<a href=\"?Id=" + PID + "&page=" + i.ToString() + "\">" + i + "</a> ";
            }
        }
		int nextPage = 0;
		if (page != allpage)
		{
			nextPage = page + 1;
			pagestr = pagestr+ "<a class=\"next-page\" href=\"?Id=" + PID + "&page=" + nextPage.ToString() + "\">下一页</a>";
		}

        return pagestr;
    }
}
