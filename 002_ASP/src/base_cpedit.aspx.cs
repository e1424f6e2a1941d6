/*
 * Admin form for adding or editing a product category in table cpc. The table is a tree linked by
 * upid, with 0 for top level, and each row stores its depth. The parent dropdown is built
 * recursively: GetAllArticleClass adds top-level rows with the value "id|1", and ab walks each
 * subtree in sort order, indenting names with stradd and using the value "id|depth". On save, the
 * selected value is split back: its first part becomes upid and its depth plus one becomes the
 * saved depth, so the top-level choice "0|0" yields depth 1. The edited row's id lives in lab_id,
 * with "0" for new.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class admin_base_cpedit : System.Web.UI.Page
{
    public int num;

    protected void Page_Load(object sender, EventArgs e)
    {
		PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            GetAllArticleClass();
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                foreach (DataRow dr in DB.GetTable("select * from cpc where id=" + lab_id.Text).Rows)
                {
                    s_mc.Text = dr["name"].ToString();
                   sort.Text  =dr["sort"].ToString();
                    if (dr["upid"].ToString() != "0")
                    {//选择归属
                        for (int i = 0; i < s_lb.Items.Count; i++)
                        {
                            // Item values are "id|depth", so only the id part is compared with
                            // upid.
                            string[] fat = s_lb.Items[i].Value.Split('|');
                            if (fat[0] == dr["upid"].ToString())
                            {
                                s_lb.Items[i].Selected = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                lab_id.Text = "0";
            }
        }
    }
    //取出所有分类
    public void GetAllArticleClass()
    {
        s_lb.Items.Add(new ListItem("作为顶级目录","0|0"));
        DataSet xmldata = DB.Query("select * from cpc where upid=0 order by sort");
        foreach (DataRow dr in xmldata.Tables[0].Rows)
        {
            // Top-level items always get depth 1 in their value, whatever their depth column
            // holds.
            s_lb.Items.Add(new ListItem(dr["Name"].ToString(), dr["ID"].ToString() + "|1"));
            num = 0;
            ab(dr["ID"].ToString());
        }
    }
    //添加菜单地址,id-父ID
    void ab(string id)
    {
        DataSet xmldata = DB.Query("select * from cpc where upid=" + id + " order by sort");
        foreach (DataRow dr in xmldata.Tables[0].Rows)
        {
            // The prefix depends on the child's depth: depth 1 gives "├Name", and depth 2 gives
            // "│", two non-breaking spaces, then "├Name".
            s_lb.Items.Add(new ListItem(stradd(int.Parse(dr["depth"].ToString())) + dr["Name"].ToString(), dr["ID"].ToString() + "|"+dr["depth"].ToString()));
            // The recursion has no depth limit, so it relies on the upid links forming a tree
            // without cycles.
            ab(dr["ID"].ToString());
        }
    }
    string stradd(int num)
    {
        string tmp = "";
        for (int i = 0; i < num; i++)
        {
            // Only the last position gets "├"; each earlier level gets a vertical bar and two
            // decoded non-breaking spaces.
            if (num == 1 || (num - i) == 1) tmp += "├";
            else tmp += Server.HtmlDecode("│&nbsp;&nbsp;");
        }
        return tmp;
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        if (IsValid == true)
        {
            string[] artc = {"","","","",""};
            // A non-numeric id part becomes "0", which saves the row as top level.
            artc[1] = STR.StrToInt(s_lb.SelectedValue.Split('|')[0]);
            artc[2] = STR.GetStr(s_mc.Text, 50).Replace("'", "''");
            artc[3] = STR.StrToInt(sort.Text);
            int l=0;
            // For example, the parent value "12|2" gives upid 12 and depth "3"; int.Parse throws
            // if the value has no "|" part.
            l=int.Parse(s_lb.SelectedValue.Split('|')[1])+1;
            artc[4] = l.ToString();
            if (lab_id.Text == "0")
            {
                // Depth is written as a quoted string literal, while upid and sort are numeric
                // literals.
                DB.ExecuteSql("insert into cpc(upid,name,sort,depth) values(" + artc[1] + ",'" + artc[2] + "'," + artc[3] + ",'" + artc[4] + "')");
            }
            else
            {
                DB.ExecuteSql("update cpc set upid=" + artc[1] + ",name='" + artc[2] + "',sort=" + artc[3] + ",depth='" + artc[4] + "' where id=" + lab_id.Text);
            }
            PowerCheck.Msg("编辑成功!", "管理产品栏目", "cpmanage.aspx", this.Page);
        }
    }

    #region Web 窗体设计器生成的代码
    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.DropDownList s_lb;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.TextBox sort;
    protected global::System.Web.UI.WebControls.Button btn_ok;
    protected global::System.Web.UI.WebControls.Label lab_id;    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    new protected global::ASP.global_asax ApplicationInstance {
        get {
            return (global::ASP.global_asax)(Context.ApplicationInstance);
        }
    }
    new protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
        }
    }
    #endregion
    #endregion
}
