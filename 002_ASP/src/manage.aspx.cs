/*
 * Lists news for a logged-in administrator, filtered by category and by text in s_mc, one page at
 * a time, with a bulk delete. The category dropdown is built once from the newsc tree, with an
 * extra entry "0" for all categories. ProcedurePage turns the selection into the SQL fragment kept
 * in LAB_WHERE, counts the matches and fills only the current page, newest Addtime first. Deleting
 * a row also removes its recorded image file.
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
using System.Data.OleDb;    //access
using System.IO;
using Wuqi.Webdiyer;

public partial class admin_news_manage : System.Web.UI.Page
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);	//检查管理员是否登陆
        if (!IsPostBack)
        {
            GetAllArticleClass();
            ProcedurePage();
            Button1.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的记录吗？')");//删除的时候要警告
        }
    }
    public int num;
    public void GetAllArticleClass()
        {
        // The first entry has the value "0", which makes ProcedurePage drop the category
        // condition.
        s_lb.Items.Add(new ListItem("查看所有分类新闻", "0"));
            string sSql = "select * from newsc where upid=0 order by sort";
            foreach (DataRow dr in DB.GetTable(sSql).Rows)
            {
                // Unlike the add and edit form, every top-level category here uses its own id as
                // the value, whether or not it has children.
                s_lb.Items.Add(new ListItem(dr["Name"].ToString(), dr["ID"].ToString()));
                num = 0;
                GetChildArticleClass(dr["ID"].ToString());
            }
        }
        private void GetChildArticleClass(string id)
        {
            string sSql = "select * from newsc where upid=" + id+" order by sort";
            foreach (DataRow dr in DB.GetTable(sSql).Rows)
            {
                // The indent comes from the row's depth column through stradd. The depth-first
                // recursion keeps each subtree directly below its parent.
                s_lb.Items.Add(new ListItem(stradd(int.Parse(dr["depth"].ToString())) + dr["Name"].ToString(), dr["ID"].ToString()));
                GetChildArticleClass(dr["ID"].ToString());
            }
        }
        /// <summary>
        /// Uses the same prefix rule as the edit page: depth 2 gives "│  ├", and depth 0 gives an
        /// empty string.
        /// </summary>
        private string stradd(int num)
        {
            String Str = "";
            for (int i = 0; i < num; i++)
            {
                if (num == 1 || num - i == 1)
                {
                    Str = Str + "├";
                }
                else
                {
                    Str = Str + Server.HtmlDecode("│&nbsp;&nbsp;");
                }
            }
            return Str;
        }
    //分页部分
    private void ProcedurePage()
    {
        if (s_lb.SelectedValue == "0")
        {
            LAB_WHERE.Text = "";
        }
        else
        {
            // Counts the direct children of the chosen category. With none, only news filed under
            // that exact category match. With some, only news filed under one of those direct
            // children match, so news filed under the chosen category itself or under deeper
            // descendants falls outside the set. For example, category 5 with children 7 and 8
            // matches s_lb 7 or 8 only.
            String ys=DB.Readzid("select count(id) as ts from newsc where upid=" + s_lb.SelectedValue, "ts");
            if (ys == "0")
            {
                LAB_WHERE.Text = " and News.s_lb=" + s_lb.SelectedValue;//CP后加“s”没有子类的直接显示类别内容
            }
            else
            {
                LAB_WHERE.Text = " and News.s_lb in (select id from newsc where upid=" + s_lb.SelectedValue + ")";//CP后加“s”没有子类的直接显示类别内容
            }
        }
 
        Pager1.RecordCount = DB.Query("select ID from news where s_mc like '%" + STR.GetText(s_mc.Text) + "%'" + LAB_WHERE.Text).Tables[0].Rows.Count;
        if (Pager1.RecordCount > 0)
        {
            String strSql = "select * from news where s_mc like '%" + STR.GetText(s_mc.Text) + "%'" + LAB_WHERE.Text + " order by Addtime Desc";
            SqlDataAdapter _adapter = new SqlDataAdapter(strSql,DB.connectionString);
            DataSet _ds = new DataSet();

            _adapter.Fill(_ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "news");
            data1.DataSource = _ds.Tables["news"];
            data1.DataBind();

            nodata1.Visible = false;
            data1.Visible = true;
            Button1.Enabled = true;
        }
        else
        {
            nodata1.Visible = true;
            data1.Visible = false;
            Button1.Enabled = false;
        }
    }
    protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
    {
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }

    protected void Button1_Click(object sender, System.EventArgs e)
    {
        foreach (DataGridItem Item in data1.Items)
        {
            CheckBox cb = (CheckBox)Item.FindControl("CheckBox1");
            if (cb.Checked == true)
            {
                string strid = "";
                strid = strid + System.Convert.ToInt32(Item.Cells[0].Text) + ",";
                strid = strid.Substring(0, strid.Length - 1);

                // The image path is read before the row is deleted, because it cannot be looked up
                // once the row is gone.
                String S_old_pic = DB.Readzid("select s_logo from news where id=" + strid, "s_logo");//读取图片路径。
                if (S_old_pic + "a" != "a")
                {
                    S_old_pic = STR.ToText(S_old_pic);
                    try
                    {
                        // The stored path is resolved two folders above this page, and a file is
                        // deleted only when it exists.
                        if (File.Exists(Server.MapPath("../../"+S_old_pic)))
                        {
                            File.Delete(Server.MapPath("../../" + S_old_pic));//删除原来图片
                        };
                    }
                    catch
                    {
                        // When deleting the file throws, its path is recorded in the up table
                        // instead. The news row below is deleted either way.
                        DB.ExecuteSql("insert into up(s_mc) values('" + S_old_pic + "')");//增加到未触及的文件库中
                    }
                }
                DB.ExecuteSql("delete from news where id=" + strid);
            }
        }
        ProcedurePage();
    }
    protected void btn_search_Click(object sender, System.EventArgs e)
    {
        ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.DropDownList s_lb;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.Label LAB_WHERE;
    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.DataGrid data1;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    protected global::System.Web.UI.WebControls.Button Button1;
    #endregion
}
