/*
 * Lets a logged-in administrator add a news item or edit an existing one. Page_Load fills the
 * category dropdown from the newsc tree through GetAllArticleClass and GetChildArticleClass. When
 * the query string carries an Id, it then loads that news row into the form. The labels LAB_ID and
 * LAB_STATE carry the row id and the add or edit mode across the postback, and btn_ok_Click reads
 * the mode to choose between an insert and an update.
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
using System.Data.Odbc;     //mysql

public partial class admin_news_edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);	//检查管理员是否登陆
        if (!IsPostBack)
        {
            // The dropdown must be filled before the row is loaded, because the loop below selects
            // the saved category by matching s_lb against these items.
            GetAllArticleClass();
            if (Request.QueryString.Count > 0 && STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                LAB_ID.Text = STR.StrToInt(Request.QueryString["Id"]);
                DataTable dt = DB.GetTable("select * from news where id=" + LAB_ID.Text);
                foreach (DataRow dr in dt.Rows)
                {
                    s_mc.Text = dr["s_mc"].ToString();
                    s_details.Value = STR.ToText(dr["s_details"].ToString());
                    s_ly.Text = dr["s_ly"].ToString();
                    for (int i = 0; i < s_lb.Items.Count; i++)
                    {
                        if (s_lb.Items[i].Value == dr["s_lb"].ToString())
                        {
                            s_lb.Items[i].Selected = true;
                            break;
                        }

                    }
                    if (dr["recommend"].ToString() == "1") { recommend.Checked = true; }
                    if (dr["home"].ToString() == "1") { home.Checked = true; }
                };
                LAB_STATE.Text = "2"; //编辑
            }
            else
            {
                LAB_STATE.Text = "1";//添加
                LAB_ID.Text = "0";
            };
        };
    }
    public int num;

    public void GetAllArticleClass()
    {
        string sSql = "select * from newsc where upid=0 order by sort";
        foreach (DataRow dr in DB.Query(sSql).Tables[0].Rows)
        {
            // One more query per top-level row checks for children. A category with none is listed
            // with its own id as the value. One with children gets the value "optgroup" instead of
            // an id, and its children follow it.
            if (DB.Query("select * from  newsc where upid=" + dr["id"].ToString()).Tables[0].Rows.Count == 0)
            {
                s_lb.Items.Add(new ListItem(dr["Name"].ToString(),dr["id"].ToString()));//有子类或面面的分了！
            }
            else
            {
                s_lb.Items.Add(new ListItem(dr["Name"].ToString(), "optgroup"));//有子类或面面的分类
            }
            num = 0;
            GetChildArticleClass(dr["ID"].ToString());
        }
    }
    /// <summary>
    /// Adds each category under the given id in sort order and recurses into it before moving on.
    /// This depth-first walk places every subtree directly under its parent. The indent comes from
    /// the row's depth column, not from the recursion level.
    /// </summary>
    private void GetChildArticleClass(string id)
    {
        String sSql = "select * from newsc where upid=" + id+" order by sort";
        foreach (DataRow dr in DB.Query(sSql).Tables[0].Rows)
        {
            s_lb.Items.Add(new ListItem(stradd(int.Parse(dr["depth"].ToString())) + dr["Name"].ToString(), dr["ID"].ToString()));
            GetChildArticleClass(dr["ID"].ToString());
        }
    }
    /// <summary>
    /// Builds the tree prefix for a depth. Every position but the last adds a bar and two
    /// non-breaking spaces decoded from the entities, and the last adds "├". Depth 3 gives "│  │
    /// ├", depth 1 gives "├", and depth 0 or less gives an empty string.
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
    
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        try
        {
            String[] cp = new String[]{ "", "", "", "", "", "" ,""};
            if (recommend.Checked)
            {
                cp[0] = "1";
            }
            else
            {
                cp[0] = "0";
            }
            if (home.Checked)
            {
                cp[6] = "1";
            }
            else
            {
                cp[6] = "0";
            }
            cp[1] = s_lb.SelectedValue;//s_lb
            cp[2] = STR.GetStr(s_mc.Text, 200);
            cp[4] = STR.GetText(s_details.Value);
            cp[5] = STR.GetStr(s_ly.Text, 100);
            // Appending "a" makes both null and empty strings compare equal to "a", so this tests
            // for a missing value in either form.
            if (cp[5] + "a" == "a")
            {
                cp[5] = "本站";
            }

            if (cp[2] + "a" != "a" && cp[4] + "a" != "a" && cp[1] + "a" != "a")
            {
                // Mode "1" inserts a new row. Any other mode updates the row in LAB_ID, and that
                // update also resets addtime to the current time. Because manage.aspx orders by
                // Addtime descending, an edited item then moves to the top of that list.
                if (LAB_STATE.Text == "1")
                {
                    DB.ExecuteSql("insert into news(s_lb,s_mc,s_ly,s_logo,s_details,recommend,home) values(" + cp[1] + ",'" + cp[2] + "','" + cp[5] + "','','" + cp[4] + "','" + cp[0] + "','" + cp[6] + "')");
                    // The page reloads without an Id, so the form comes back empty and in add mode
                    // for the next item.
                    Response.Write("<script>alert('添加新闻成功!');location.href='edit.aspx';</script>");
                }
                else
                {
                    //更新文章信息
                    DB.ExecuteSql("update news set s_lb=" + cp[1] + ",s_mc='" + cp[2] + "',s_ly='" + cp[5] + "',s_logo='',s_details='" + cp[4] + "',addtime=getdate(),recommend='" + cp[0] + "',home='" + cp[6] + "' where id=" + LAB_ID.Text);
                    PowerCheck.Msg("更新新闻成功!", "管理新闻", "manage.aspx", this.Page);

                };
            }
            else
            {
                PowerCheck.Msg("请填写完整!", "管理新闻", "manage.aspx", this.Page);
            }
        }
        catch (Exception err)
        {
            Response.Write(err.Message);
        };


    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Label LAB_ID;
    protected global::System.Web.UI.WebControls.Label LAB_STATE;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea s_details;
    protected global::System.Web.UI.WebControls.TextBox s_ly;
    protected global::System.Web.UI.WebControls.DropDownList s_lb;
    protected global::System.Web.UI.WebControls.CheckBox recommend;
    protected global::System.Web.UI.WebControls.CheckBox home;
    #endregion
}
