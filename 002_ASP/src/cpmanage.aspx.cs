/*
 * Admin list of products whose s_ck is '1', filtered by category and by a name substring, paged
 * with AspNetPager, with a batch action that deletes the selected rows or sets their s_ck to '0'.
 * On the first load, Page_Load checks the admin login, fills the category dropdown by walking the
 * cpc tree, and calls ProcedurePage. ProcedurePage rebuilds the category clause into lab_where,
 * counts the matches to size the pager, and loads only the current page into the repeater. The
 * pager, search and batch handlers all end by calling ProcedurePage, so the list always follows
 * the current filter and page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;

public partial class admin_shop_cpmanage : System.Web.UI.Page
{
    public int num;
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            lab_where.Text = "";
            GetAllArticleClass();
            // The client-side confirm returns false when the admin cancels, which stops the
            // postback, so btn_ok_Click never runs.
            btn_ok.Attributes.Add("onclick", "return confirm('您确定要执行批量操作吗？')");
            ProcedurePage();
        }
    }

    /// <summary>
    /// Adds the value "0" first as the all-categories entry, then each top-level category (upid=0),
    /// each followed depth-first by its descendants, so the dropdown order follows the tree.
    /// </summary>
    public void GetAllArticleClass()
    {
        s_lb.Items.Add(new ListItem("所有分类", "0"));
        string sql = "select * from cpc where upid=0 order by sort";
        DataTable dt = DB.GetTable(sql);
        foreach (DataRow dr in dt.Rows)
        {
            s_lb.Items.Add(new ListItem(dr["Name"].ToString(), dr["ID"].ToString()));
            num = 0;
            GetArticleClass(dr["ID"].ToString());
        }
    }

    /// <summary>
    /// Recurses on upid and adds each child right after its parent; the indent comes from the row's
    /// stored depth column, not from how deep the recursion is.
    /// </summary>
    void GetArticleClass(string id)
    {
        string sql = "select * from cpc where upid=" + id + " order by sort";
        DataTable dt = DB.GetTable(sql);
        foreach (DataRow dr in dt.Rows)
        {
            s_lb.Items.Add(new ListItem(stradd(int.Parse(dr["depth"].ToString())) + dr["Name"].ToString(), dr["ID"].ToString()));
            GetArticleClass(dr["ID"].ToString());
        }
    }

    /// <summary>
    /// Builds the tree prefix: every position but the last gets a bar and two spaces, and the last
    /// gets the branch mark. For num=3 the loop adds bar, bar, branch; num=1 gives only the branch,
    /// and num=0 gives an empty string.
    /// </summary>
    string stradd(int num)
    {
        string str = "";
        for (int i = 0; i < num; i++)
        {
            if (num == 1 || (num - i) == 1)
            {
                str += "├";
            }
            else
            {
                // HtmlDecode turns the entities into real non-breaking space characters, so the
                // item text holds spaces rather than entity text.
                str += Server.HtmlDecode("│&nbsp;&nbsp;");
            }
        }
        return str;
    }


    //*******************分页函数*********************
    void ProcedurePage()
    {

        //文章分类选择
        string lbid;
        // "0" is the all-categories value added by GetAllArticleClass, so no category clause is
        // added.
        if (s_lb.SelectedValue == "0")
        {
            lab_where.Text = "";
        }
        else
        {
            // Counts the direct children of the selected category. With none, products must have
            // exactly that s_lb; otherwise they must sit in one of its direct children, one level
            // down only.
            lbid = DB.Readzid("select count(id) as ts from cpc where upid=" + s_lb.SelectedValue, "ts");
            if (lbid == "0")
            {
                lab_where.Text = " and s_lb=" + s_lb.SelectedValue;
            }
            else
            {
                lab_where.Text = " and s_lb in (select id from cpc where upid=" + s_lb.SelectedValue + ")";
            }
        }
        // The total comes from counting every matching id row. Apostrophes in the search text are
        // doubled before they go into the LIKE pattern.
        Pager1.RecordCount = DB.Query("select id from cp where s_ck='1' and s_mc like '%" + s_mc.Text.Replace("'", "''") + "%'" + lab_where.Text).Tables[0].Rows.Count;
        // With no matches, the no-data row shows, the repeater hides, and the batch button is
        // disabled.
        if (Pager1.RecordCount <= 0)
        {
            nodata1.Visible = true;
            data1.Visible = false;
            btn_ok.Enabled = false;
            return;
        }
        string sql = "select * from cp where s_ck='1' and s_mc like '%" + s_mc.Text.Replace("'", "''") + "%'" + lab_where.Text + " order by addtime desc,id desc";
        SqlDataAdapter ad = new SqlDataAdapter(sql, DB.connectionString);
        DataSet ds = new DataSet();
        // Fill skips PageSize*(CurrentPageIndex-1) rows and takes PageSize; for example, a page
        // size of 20 on page 3 skips 40 rows and keeps rows 41 to 60. The index is 1-based.
        ad.Fill(ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "news");

        data1.DataSource = ds.Tables["news"];
        data1.DataBind();
        nodata1.Visible = false;
        data1.Visible = true;
        btn_ok.Enabled = true;
    }
    protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
    {
        // The new index has to be set before the rebuild, or Fill would read the old page.
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        ProcedurePage();
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        // Checkboxes that share the name select1 post their values joined by commas. Appending "a"
        // makes null and empty both compare equal to "a", so nothing runs when no row is checked.
        string id = Request.Form["select1"];
        if (id + "a" != "a")
        {
            string[] ids = id.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                // Each id is passed through STR.StrToInt and trimmed before the ids are joined
                // back into the IN list.
                ids[i] = STR.StrToInt(ids[i].Trim());
            }
            id = string.Join(",", ids);
            // "0" deletes the rows; "1" sets s_ck to '0', which drops them from this list. Any
            // other value changes nothing.
            switch (plstj.SelectedValue)
            {
                case "0":	//删除
                    DB.ExecuteSql("delete from cp where Id in (" + id + ")");
                    break;
                case "1":	//取消审核
                    DB.ExecuteSql("update cp set s_ck='0' where Id in (" + id + ")");
                    break;
            }
        }
        ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.Button btn_ok;
    protected global::System.Web.UI.WebControls.Repeater data1;
    protected global::System.Web.UI.WebControls.Label lab_where;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    protected global::System.Web.UI.WebControls.DropDownList plstj;
    protected global::System.Web.UI.WebControls.DropDownList s_lb;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    #endregion
}
